namespace MELTAZA.ELNOREN.Applications
{
	using System;
	using System.Diagnostics;

	/// <summary>
	/// Summary description for EditorDetails.
	/// </summary>
	[DebuggerStepThrough()]
	public class EditorDetails
	{
		public String id;
		/// <summary>
		/// -1 means no tab position is assigned.
		/// </summary>
		public int tabPosition;			// indicates, where the dynamic tab is placed
		public bool indicatorOnly;		// has no dll loaded only indicates, that editor has info to process for export
		public String dllName;
		public String editorName;
		public String displayID;
		public int displayTextID;			// ID for Translation
		public string version;
		public Guid guid;				
		public string specialisation;
		private string eddefFilename="";
		/// <summary>
		/// id, dllName, editorName and displayID start null, not empty, so check for null before
		/// reading them.
		/// </summary>
		public EditorDetails()
		{
			this.id = null;
			this.indicatorOnly = false;

			this.dllName = null;
			this.editorName = null;
			this.tabPosition = -1;

			this.displayID = null;
			this.displayTextID = -1;
			this.version = "";
			this.guid = Guid.Empty;
			this.specialisation = "";
			this.eddefFilename = "";
		}

		public string ID
		{
			set{this.id = value;}
			get{return this.id;}
		}
		public string EddefFilename
		{
			set{this.eddefFilename = value;}
			get{return this.eddefFilename;}

		}
	}
}
