using System;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// The base of the notes controls that belong to a patient or a job: a note with photos that
	/// tells its owner about the user's changes (NoteModified), asks it for the new name of a
	/// renamed image (SetTabPageText), and can show the text alone (ShowTextOnly).
	/// </summary>
	public class ZensaRexNote : OBNote
	{
		#region member variables
		private object dataLayerObject;
		private int ownerID = -1;
		private bool showTextOnly;
		private bool imageListModified;
		#endregion

		#region events
		public event EventHandler<NoteModifiedEventArgs> NoteModified;
		public event OnSetTabPageText SetTabPageText;
		#endregion

		#region properties
		/// <summary>
		/// The object (patient or job) the note belongs to.
		/// </summary>
		public object DataLayerObject
		{
			get { return dataLayerObject; }
			set { dataLayerObject = value; }
		}

		/// <summary>
		/// The id of the object the note belongs to, -1 when none.
		/// </summary>
		public int OwnerID
		{
			get { return ownerID; }
			set { ownerID = value; }
		}

		/// <summary>
		/// Shows the note text only, without the image tabs and the add photo button.
		/// </summary>
		public bool ShowTextOnly
		{
			get { return showTextOnly; }
			set
			{
				showTextOnly = value;
				buttonAddPhoto.Visible = !value;
				ShowDetails();
			}
		}

		/// <summary>
		/// Whether the user added, deleted or renamed an image.
		/// </summary>
		public bool ImageListModified
		{
			get { return imageListModified; }
			set { imageListModified = value; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Sets the texts of the control in the current language; overridden by the controls that
		/// know a translation.
		/// </summary>
		protected virtual void TranslateUI()
		{
		}

		protected override bool ImagesShown
		{
			get { return !showTextOnly; }
		}

		protected virtual void RaiseNoteModified()
		{
			NoteModifiedEventArgs args = new NoteModifiedEventArgs();
			args.Note = txtNote.Text;
			args.Images = imageList;
			args.ObjectID = ownerID;
			ExecuteNoteModified(args);
		}

		protected void ExecuteNoteModified(NoteModifiedEventArgs args)
		{
			if (NoteModified != null)
			{
				NoteModified(this, args);
			}
		}

		protected override void OnNoteChanged()
		{
			base.OnNoteChanged();
			RaiseNoteModified();
		}

		protected override void OnImagesChanged()
		{
			imageListModified = true;
			base.OnImagesChanged();
		}

		protected override string RenameImage(string tabPageText)
		{
			if (SetTabPageText != null)
			{
				SetTabPageText(this, ref tabPageText);
			}
			return tabPageText;
		}
		#endregion
	}
}
