using System;
using System.Collections.Generic;
using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// What a notes control holds after the user changed it: the note text, its images, and the
	/// object (patient or job) and level the note belongs to.
	/// </summary>
	public class NoteModifiedEventArgs : EventArgs
	{
		private string note = string.Empty;
		private List<IImages> images;
		private int objectID = -1;
		private int parentDataLevel;

		public string Note
		{
			get { return note; }
			set { note = value; }
		}

		public List<IImages> Images
		{
			get { return images; }
			set { images = value; }
		}

		public int ObjectID
		{
			get { return objectID; }
			set { objectID = value; }
		}

		public int ParentDataLevel
		{
			get { return parentDataLevel; }
			set { parentDataLevel = value; }
		}
	}
}
