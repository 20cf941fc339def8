using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Applications
{
   public class ZensaRexNoteObj : MELTAZA.ELNOREN.Forms.Controls.ZensaRexNote
   {
      private IOBTranslation obTranslation;
      /// <summary>
      /// At most one of these is in use. DataLayerObject gives patientDetails priority if both are
      /// set.
      /// </summary>
      private IJobIndex jobIndex;
      private IPatientDetails patientDetails;

      /// Simple constructor 
      public ZensaRexNoteObj()
      {
         this.patientDetails = null;
         this.jobIndex = null;
         InitializeComponent();
      }

      /// The text that appears in the Notes field
      public string NotesText
      {
         get
         {
            return this.txtNote.Text;
         }
         set
         {
            this.txtNote.Text = value;
         }
      }

      /// Delegate method to use for localization
      public IOBTranslation ObTranslation
      {
         get
         {
            return obTranslation;
         }
         set
         {
            // Setting the translator relabels the UI at once; a null translator leaves the labels
            // unchanged.
            this.obTranslation = value;
            TranslateUI();
         }
      }

      /// A reference to an IJobIndex or IPatient Details object must be set before the note block
      /// can show an image.
      public new object DataLayerObject
      {
         get
         {
            if (patientDetails != null)
            {
               return this.patientDetails;
            }
            else if (jobIndex != null)
            {
               return this.jobIndex;
            }
            else
            {
               return null;
            }
         }
         set
         {
            // A job is checked first. Setting a value that is neither type, or null, leaves the
            // notes, images and any earlier patientDetails unchanged.
            this.jobIndex = value as IJobIndex;
            if (jobIndex != null)
            {
               this.patientDetails = null;
               this.txtNote.Text = jobIndex.Notes;
               this.imageList = jobIndex.ImageList;

               //
               // Display the details of the job item we are showing
               //
               ShowDetails();
            }
            else
            {
               this.patientDetails = value as IPatientDetails;
               if (patientDetails != null)
               {
                  this.txtNote.Text = patientDetails.Notes;
                  this.imageList = patientDetails.ImageList;

                  //
                  // Display the details of the patient we are showing
                  //
                  ShowDetails();
               }
            }
         }
      }

      protected override void TranslateUI()
      {
         if (obTranslation != null)
         {
            base.TranslateUI();

            if (this.tabControl1.TabPages.ContainsKey("tabPageNote"))
            {
               // The numbers are translation keys, and the second argument is the text used when
               // no translation is found.
               this.tabControl1.TabPages["tabPageNote"].Text = obTranslation.GetTranslation(10130,"Notes");
            }
            this.buttonAddPhoto.Text = obTranslation.GetTranslation(21006, "add photo");

            this.deleteImageToolStripMenuItem.Text = obTranslation.GetTranslation(21010, "delete image");
            this.renameImageToolStripMenuItem.Text = obTranslation.GetTranslation(21015, "rename image");
            this.showImageToolStripMenuItem.Text = obTranslation.GetTranslation(21013, "export image");

            // The current filter is passed as the fallback, so a failed lookup keeps it.
            FileDialogFilter = obTranslation.GetTranslation(21014, FileDialogFilter);
         }
      }

      private System.ComponentModel.IContainer components = null;

      /// Clean up any resources being used.
      /// true if managed resources should be disposed; otherwise, false.
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // buttonAddPhoto
         // 
         this.buttonAddPhoto.Location = new System.Drawing.Point(223, 292);
         this.buttonAddPhoto.Size = new System.Drawing.Size(179, 23);
         // 
         // ZensaRexNoteObj
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.Name = "ZensaRexNoteObj";
         this.ResumeLayout(false);

      }

      #endregion
   }
}
