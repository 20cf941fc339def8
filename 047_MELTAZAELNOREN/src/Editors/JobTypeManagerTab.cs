/*
 * Named tab that holds an untyped list of sections and a translation text ID. Both constructors
 * create an empty section list, and the default one also gives an empty ID.
 */
namespace MELTAZA.ELNOREN.Editors
{
	using System;
	using System.Collections;
	using System.Diagnostics;

	/// <summary>
	/// Summary description for JobTypeManagerTab.
	/// </summary>
	[DebuggerStepThrough()]
	public class JobTypeManagerTab
	{
		public JobTypeManagerTab() : this("")
		{	}
		public JobTypeManagerTab(String id)
		{
			this.sections = new ArrayList();
			// -1 means no translation text ID has been assigned.
			this.displayTextID = -1;
			this.id = id;
		}


		public String ID
		{
			set{this.id = value;}
			get { return this.id; }
		}
		public ArrayList Sections
		{
			set{this.sections = value;}
			get { return this.sections; }
		}
		public int DisplayTextID
		{
			set{this.displayTextID = value;}
			get { return this.displayTextID; }
		}

		String id;
		ArrayList sections;
		int displayTextID;
	}
}
