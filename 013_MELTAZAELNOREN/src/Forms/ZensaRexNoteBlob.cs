/*
 * Shows and edits one note and its image list for either a job or a patient, read from a data
 * blob. Setting DataBlob resolves the object ID and loads the note text and the image list for the
 * current level, storing a new empty list in the blob's state when none is there, so later image
 * edits land in that shared list. ParentDatLvl and UseParentDataValue are read during that
 * assignment, so they must be set first. RaiseNoteModified packages the current text, images, ID
 * and level for the base class's event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Forms = System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Forms
{
    public class ZensaRexNoteBlob : ZensaRexNote
    {
        /// <summary>
        /// Set to -1 when no usable ID is found; refreshed on each non-null DataBlob assignment.
        /// </summary>
        int objectID;
        private IDataAccessible dataBlob;
        private IOBTranslation obTranslation;
        private ParentDataLevel parentDatLvl;
        /// <summary>
        /// True reads the note from parent data at the chosen level under Notes; false reads
        /// JobNote from the job's embedded package.
        /// </summary>
        private bool useParentDataValue = true;

        #region Constructors

        public ZensaRexNoteBlob()
        {
            // Defaults to job level; imageList starts empty so RaiseNoteModified has a list before
            // any blob is set.
            this.parentDatLvl = ParentDataLevel.JobLevel;
            this.imageList = new List<IImages>();
        }

        #endregion

        #region Properties

        public string NotesText
        {
            get { return this.txtNote.Text; }
            set { this.txtNote.Text = value; }
        }
                
        [DefaultValue(true)]
        public bool UseParentDataValue
        {
            get { return this.useParentDataValue; }
            set { this.useParentDataValue = value; }
        }

        public IDataAccessible DataBlob
        {
            get
            {
                return this.dataBlob;
            }
            set
            {
                // Assigning null only replaces the field; the note text, objectID and images stay
                // as they were.
                this.dataBlob = value;

                if (this.dataBlob != null)
                {
                    this.objectID = this.GetObjectID(this.dataBlob);
                    // Cleared first so that a missing note, null or not a string after the as
                    // cast, leaves the box empty instead of keeping the previous blob's text.
                    this.txtNote.Text = string.Empty;

                    string note;
                    if (this.UseParentDataValue)
                    {
                        note = this.dataBlob.GetParentValue(this.parentDatLvl, "Notes") as string;
                    }
                    else
                    {
                        note = this.dataBlob.GetJobValue("JobNote", string.Empty, "EmbeddedPackages", "JobNotePackage") as string;
                    }

                    if (note != null)
                    {
                        this.txtNote.Text = note;
                    }

                    // The key follows the level, e.g. "JobLevel_Images" or "PatientLevel_Images", so each
                    // level keeps its own image list in the blob's state.
                    string imagesKey = this.parentDatLvl.ToString() + "_Images";
                    object o = this.dataBlob.GetStateValue(imagesKey);
                    // A stored list is reused by reference, so images added later also change the
                    // blob's state; otherwise a new empty list is created and stored under the
                    // key.
                    if (o is List<IImages>)
                    {
                        this.imageList = o as List<IImages>;
                        this.ShowDetails();
                    }
                    else
                    {
                        this.imageList = new List<IImages>();
                        this.dataBlob.SetStateValue(imagesKey, this.imageList, Category.StateValue, "noeditor");
                    }
                }

            }
        }

        public IOBTranslation ObTranslation
        {
            get { return this.obTranslation; }
            // Setting it retranslates at once; with null, TranslateUI changes nothing.
            set
            {
                this.obTranslation = value;
                this.TranslateUI();
            }
        }

        public ParentDataLevel ParentDatLvl
        {
            get { return this.parentDatLvl; }
            // Not applied until the next DataBlob assignment; RaiseNoteModified also sends it,
            // cast to int.
            set { this.parentDatLvl = value; }
        }


        #endregion

        #region Methods

        protected override void RaiseNoteModified()
        {
            NoteModifiedEventArgs args = new NoteModifiedEventArgs();
            // The event carries the live image list, not a copy.
            args.Images = this.imageList;
            args.Note = this.txtNote.Text;
            args.ObjectID = this.objectID;
            args.ParentDataLevel = (int)this.parentDatLvl;
            base.ExecuteNoteModified(args);
        }

        protected override void TranslateUI()
        {
            if (this.obTranslation != null)
            {
                base.TranslateUI();
                // set the localized text for the notes tab page
                if (this.tabControl1.TabPages.ContainsKey("tabPageNote"))
                {
                    // Each text is requested by number with its current English wording as the
                    // second argument; the file filter passes its present value there.
                    this.tabControl1.TabPages["tabPageNote"].Text = this.obTranslation.GetTranslation(10130, "Notes");
                }
                // set the translated strings for the context menu
                this.buttonAddPhoto.Text = this.obTranslation.GetTranslation(21006, "add photo");
                this.deleteImageToolStripMenuItem.Text = this.obTranslation.GetTranslation(21010, "delete image");
                this.renameImageToolStripMenuItem.Text = this.obTranslation.GetTranslation(21015, "rename image");
                this.showImageToolStripMenuItem.Text = this.obTranslation.GetTranslation(21013, "export image");
                this.FileDialogFilter = this.obTranslation.GetTranslation(21014, this.FileDialogFilter);
            }
        }

        private int GetObjectID(IDataAccessible dataBlob)
        {
            // -1 is returned for a null blob, for a level other than patient or job, or when the
            // stored ID is not a boxed int.
            int retVal = -1;
            if (dataBlob != null)
            {
                if (this.parentDatLvl == ParentDataLevel.PatientLevel)
                {
                    object o = this.dataBlob.GetParentValue(this.parentDatLvl, "PatientID");
                    if (o is int)
                    {
                        retVal = (int)o;
                    }
                }
                else if (this.parentDatLvl == ParentDataLevel.JobLevel)
                {
                    object o = this.dataBlob.GetParentValue(this.parentDatLvl, "JobID");
                    if (o is int)
                    {
                        retVal = (int)o;
                    }
                }
            }

            return retVal;
        }

        #endregion
    }
}
