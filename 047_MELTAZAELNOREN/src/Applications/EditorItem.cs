/*
 * State of one editor entry in a job type's list: its current checked, enabled and visible flags,
 * the default for each, a tab position, an indent level and three requirement lists named after
 * those flags. The constructor gives each list its own empty ArrayList, so callers can add to them
 * without a null check unless a setter later replaces them. Checked, Enabled and Visible wrap
 * private fields, while the defaults, id, version and tab position are plain public fields.
 */
namespace MELTAZA.ELNOREN.Applications
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using MELTAZA.ELNOREN.Editors;

	/// <summary>
	/// Summary description for EditorItem.
	/// </summary>
	[Serializable()]
	[DebuggerStepThrough()]
	public class EditorItem 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public EditorItem()
		{
			this.id = "";
			// -1 means no tab position has been assigned.
			this.tabPosition = -1;
			this.checkedByDefault = false;
			this.enabledByDefault = true;
			this.visibleByDefault = true;
			// The @ prefix is needed because checked is a C# keyword.
			this.@checked = false;
			this.enabled = true;
			this.visible = true;
			this.version = "";
			this.forceCheckType = false;
			this.indentLevel = 0;
			// These lists hold untyped elements, and nothing here checks what goes into them.
			this.requirementsForEnablement = new ArrayList();
			this.requirementsForVisible = new ArrayList();
			this.requirementsForCheck = new ArrayList();
		}


		public bool Checked
		{
			set{ this.@checked = value;	}
			get{return this.@checked; }
		}
		public bool Enabled
		{
			set{this.enabled = value;	}
			get{return this.enabled; }
		}
		public bool Visible
		{
			set{this.visible = value;	}
			get{return this.visible;}
		}
		public ArrayList RequirementsForCheck
		{
			set{this.requirementsForCheck = value;	}
			get{return this.requirementsForCheck; }
		}
		public ArrayList RequirementsForVisible
		{
			set{this.requirementsForVisible = value;	}
			get{return this.requirementsForVisible; }
		}
		public ArrayList RequirementsForEnablement
		{
			set{this.requirementsForEnablement = value;	}
			get{return this.requirementsForEnablement; }
		}
		/// <summary>
		/// This stays null until it is set, because the constructor does not create an
		/// EditorDetails.
		/// </summary>
		private EditorDetails editorDetails;
		public EditorDetails EditorDetails
		{
			set{editorDetails = value;}
			get{return editorDetails;}

		}

		private ArrayList requirementsForCheck;
		private ArrayList requirementsForVisible;
		private ArrayList requirementsForEnablement;

		private bool @checked;
		private bool visible;
		private bool enabled;

		public string id;
		public string version;
		public int tabPosition;

          
        
		public bool checkedByDefault;
		public bool visibleByDefault;
		public bool enabledByDefault;


		public bool forceCheckType;			// when true, the editor has the same informationtype
											// as the editor above
		public int indentLevel;				// shows, how many levels the editor is indentet in the tree
		/// <summary>
		/// The constructor does not set group, so it stays null until assigned.
		/// </summary>
		public MELTAZA.ELNOREN.Editors.JobTypeOptionGroup group;
	}
}
