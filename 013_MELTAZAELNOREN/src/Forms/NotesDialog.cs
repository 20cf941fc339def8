/*
 * Hosts a note-and-image editor control and a Close button in a dialog, and writes the edited
 * notes and images back into a data blob when the dialog closes. The constructor that takes a
 * translation object translates the captions and attaches the tab-rename handler to the editor.
 * The public properties pass straight through to the editor, so they act on the same state the
 * save step reads. When the dialog closes, the images are saved first and then the note text, both
 * under the current ParentDataLevel. Datablob is expected to be set before closing, because
 * closing always reads from it or writes to it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Forms
{
	public class NotesDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnClose;
        private ZensaRexNoteBlob zensaRexNote;
		private MELTAZA.ELNOREN.Data.OBTranslation obTrans;

        /// <summary>
        /// Kept in step with the editor's own flag. When true, notes go to the parent-level "Notes"
        /// value; when false, they go to the job value "JobNote".
        /// </summary>
        private bool useParentDataValue = true;
        /// <summary>
        /// Runs InitializeComponent through this() first, so zensaRexNote exists before the translation
        /// and rename handler are attached to it.
        /// </summary>
        public NotesDialog(MELTAZA.ELNOREN.Data.OBTranslation dsTrans)
            : this()
        {
            obTrans = dsTrans;
            TranslateUI(dsTrans);

            zensaRexNote.ObTranslation = dsTrans;
            zensaRexNote.SetTabPageText += new OnSetTabPageText(zensaRexNote_SetTabPageText);
        }


        /// <summary>
        /// Lets the user rename an image tab through the ref parameter. If the box is cancelled or
        /// left blank, tabPageText keeps its old value. The box is disposed by hand because
        /// ShowDialog does not dispose it.
        /// </summary>
        void zensaRexNote_SetTabPageText(object sender, ref string tabPageText)
        {
            DialogFormOneTextbox dlgBox = new DialogFormOneTextbox();
            dlgBox.ShowInTaskbar = false;
            dlgBox.ShowIcon = false;
            dlgBox.Text = GetTrans(10000, "EvvoDor Data Station");
            dlgBox.LabelText = GetTrans(21015, "Rename Image");
            dlgBox.TextBoxText = tabPageText;
            if (dlgBox.ShowDialog(this) == DialogResult.OK)
            {
                if (dlgBox.TextBoxText.Length > 0)
                {
                    tabPageText = dlgBox.TextBoxText;
                }
            }
            dlgBox.Dispose();
        }

		/// <summary>
		/// Returns defVal when there is no translation object, which is the case for a dialog built
		/// with the parameterless constructor.
		/// </summary>
		private string GetTrans(int id, string defVal)
		{
			string retVal = defVal;
			if (this.obTrans != null)
				retVal = this.obTrans.GetTranslation(id, defVal);
			return retVal;
		} 


		/// <summary>
		/// Used alone, this leaves obTrans null, so the captions keep their designer text and no
		/// rename handler is attached.
		/// </summary>
		public NotesDialog()
		{
			InitializeComponent();
		}

		public MELTAZA.ELNOREN.Data.ParentDataLevel PaDataLvl
		{
			get
			{
                return this.zensaRexNote.ParentDatLvl;
			}
			set
			{
                this.zensaRexNote.ParentDatLvl = value;
			}
		}

		public MELTAZA.ELNOREN.Data.IDataAccessible Datablob
		{
			get
			{
                return this.zensaRexNote.DataBlob;
			}
			set
			{
                this.zensaRexNote.DataBlob = value;
			}
		}

        public ZensaRexNoteBlob ObNote
        {
            get
            {
                return this.zensaRexNote;
            }
        }
        public bool ShowTextOnly
        {
            get
            {
                return this.zensaRexNote.ShowTextOnly;
            }
            set
            {
                this.zensaRexNote.ShowTextOnly = value;
            }
        }
        [DefaultValue(true)]
        public bool UseParentDataValue
        {
            get
            {
                return this.useParentDataValue;
            }
            set
            {
                this.useParentDataValue = value;
                // Also pushed to the editor so that it and the save logic below use the same
                // storage mode.
                this.zensaRexNote.UseParentDataValue = value;
            }
        }


		/// <summary>
		/// In text-only mode, the editor stops 10 px above the Close button. Otherwise it reaches
		/// 10 px above the bottom of the client area and covers the button row. With the designer
		/// sizes, that is 305 - 12 - 10 = 283 px, or 340 - 12 - 10 = 318 px.
		/// </summary>
		protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent) 
		{
			base.OnLayout (levent);
			if (this.zensaRexNote.ShowTextOnly)
			{
                this.zensaRexNote.Height = this.btnClose.Top - this.zensaRexNote.Top - 10;
			}
			else
			{
				this.zensaRexNote.Height = this.ClientSize.Height - this.zensaRexNote.Top - 10;
			}
		}


		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Both save steps check ImageListModified, so the image step runs first and the note
            // step then follows it.
            AddImagesToBlob();
            AddCustomerNoteToBlob();
        }


        private void AddImagesToBlob()
        {
            // The blob is left alone unless the images were edited. A null or empty list removes
            // the stored key instead of saving an empty list.
            if (this.zensaRexNote.ImageListModified)
            {
                // The key comes from the enum name, e.g. "JobLevel_Images" for ParentDataLevel.JobLevel.
                string varName = this.PaDataLvl.ToString() + "_Images";
                if (this.zensaRexNote.ImageList != null &&
                    this.zensaRexNote.ImageList.Count > 0)
                {
                    this.Datablob.SetStateValue(varName, this.zensaRexNote.ImageList, MELTAZA.ELNOREN.Data.Category.USER_DEFINED, "noeditor");
                }
                else
                {
                    this.Datablob.DeleteStateValue(varName);
                }
            }
        }


        private void AddCustomerNoteToBlob()
        {
            // After an image edit, the note text is saved whether or not it changed. In parent
            // mode, the value is first set to empty and then to the text.
            if (this.zensaRexNote.ImageListModified)
            {
                if (this.UseParentDataValue == true)
                {
                    this.Datablob.SetParentValue(this.PaDataLvl, "Notes", String.Empty);
                    this.Datablob.SetParentValue(this.PaDataLvl, "Notes", this.zensaRexNote.NotesText);
                }
                else
                {
                    this.Datablob.SetJobValue("JobNote", this.zensaRexNote.NotesText, MELTAZA.ELNOREN.Data.Category.USER_DEFINED, "noeditor", "EmbeddedPackages", "JobNotePackage");
                }
        
            }
			else
			{
                // With no image edit, the stored text is written only if it differs. The compare
                // ignores case, so changing "abc" to "ABC" is not saved. A null stored value
                // counts as a change only when the new text is not empty.
                string oldText;

                if (this.UseParentDataValue == true)
                {
                    oldText = this.Datablob.GetParentValue(this.PaDataLvl, "Notes") as string;
                }
                else
                {
                    oldText = this.Datablob.GetJobValue("JobNote", String.Empty, "EmbeddedPackages", "JobNotePackage") as string;
                }

				bool TextHasChanged = false;
				if (oldText != null)
				{
					if (String.Compare(oldText, this.zensaRexNote.NotesText, StringComparison.OrdinalIgnoreCase) != 0)
					{
						TextHasChanged = true;
					}
				}
				else if (this.zensaRexNote.NotesText.Length>0)
				{
					TextHasChanged = true;
				}

				if (TextHasChanged)
				{
                    if (this.UseParentDataValue == true)
                    {
                        this.Datablob.SetParentValue(this.PaDataLvl, "Notes", this.zensaRexNote.NotesText);
                    }
                    else
                    {
                        this.Datablob.SetJobValue("JobNote", this.zensaRexNote.NotesText, MELTAZA.ELNOREN.Data.Category.USER_DEFINED, "noeditor", "EmbeddedPackages", "JobNotePackage");
                    }
				}
			}
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void TranslateUI(MELTAZA.ELNOREN.Data.OBTranslation dsTrans)
		{
			if (dsTrans != null)
			{
				// The title falls back to an empty string if id 21110 has no translation.
				this.Text = dsTrans.GetTranslation(21110, String.Empty);
				this.btnClose.Text = dsTrans.GetTranslation(21008, "close");
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnClose = new System.Windows.Forms.Button();
            this.zensaRexNote = new MELTAZA.ELNOREN.Forms.ZensaRexNoteBlob();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(11, 305);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // zensaRexNote
            // 
            this.zensaRexNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.zensaRexNote.DataBlob = null;
            this.zensaRexNote.FileDialogFilter = "Image Files (*.jpg, *.bmp, *.gif, *.wmf)|*.jpg;*.bmp;*.gif;*.wmf|All Files (*.*)|*" +
                ".*";
            this.zensaRexNote.Location = new System.Drawing.Point(12, 12);
            this.zensaRexNote.MinimumSize = new System.Drawing.Size(204, 122);
            this.zensaRexNote.Name = "zensaRexNote";
            this.zensaRexNote.NotesText = "";
            this.zensaRexNote.ObTranslation = null;
            this.zensaRexNote.ParentDatLvl = MELTAZA.ELNOREN.Data.ParentDataLevel.JobLevel;
            this.zensaRexNote.Size = new System.Drawing.Size(391, 320);
            this.zensaRexNote.TabIndex = 2;
            // 
            // NotesDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(415, 340);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.zensaRexNote);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(242, 209);
            this.Name = "NotesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NotesDialog";
            this.ResumeLayout(false);

        } 
		#endregion
	}
}
