/*
 * Serializable option group for job types, with a group ID, a header translation text ID, and
 * flags for selected and hidden. The field initializers set the defaults (empty ID, -1, false,
 * false) before the empty constructor runs.
 */
namespace MELTAZA.ELNOREN.Editors
{
	using System;
	using System.Diagnostics;

	/// <summary>
	/// Job type option group.
	/// </summary>
	[Serializable]
	[DebuggerStepThrough()]
	public class JobTypeOptionGroup
	{
		public String GroupID 
		{
			set{ this.groupID = value; }
			get{ return this.groupID; }
		}

		public int HeaderTextID 
		{
			set{ this.headerTextID = value; }
			get{ return this.headerTextID; }
		}

		public bool Selected 
		{
			set{ this.selected = value; }
			get{ return this.selected; }
		}

		public bool HideGroup 
		{
			set{ this.hideGroup = value; }
			get{ return this.hideGroup; }
		}

		private String groupID = "";
		private int headerTextID = -1;
		private bool selected = false;
		private bool hideGroup = false;

		public JobTypeOptionGroup(){}

	}
}
