namespace MELTAZA.ELNOREN.Editors
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;
	using MELTAZA.ELNOREN.Applications;
    using MELTAZA.ELNOREN.Data;
	using System.Collections.Generic;

	/// <summary>
	/// Job type.
	/// </summary>
	[Serializable]
	[DebuggerStepThrough()]
	public class JobType
	{

		/// <summary>
		/// The constructor sets every string field to empty rather than null, so callers can read
		/// Length without a null check.
		/// </summary>
		public string id;  
		public ArrayList EditorCheckBoxGroup;
		public Hashtable  clickLogicSetGroups;
		public string printDLLName;
		public string compatibilityDLLName;
		public Point imageTargetCoordinates;
		public Point handleCoordinates;			// where TMS-image is displayed
		public string displayID;				// Display Name
		public string jtdefFileName;
		public string compatibleID;				// id of JobType used for printing
		public Image selectedImage;				// image is set when jobtype is selected on application level
		public int displayTextID;			// id for translation of displayID
		public int summaryTextID;				// id for translation of Summary
		public bool suppressEditorChoice;		// unterdrueckt das Anfuegen von Editors an den Trenn-Editor
		public bool isProtected;				// cannot be deleted or changed
		public DeliverablesType[] allowedDeliverables;
		public string directoryName;
		private bool import;					// not  selectable - can just export existing jobs with this jobtype
		public int handleHeight;				// height of the handle bar, where selected Jobtypenames version 
												// is displayed
		public bool forImportOnly;

		// Values needed for E-Mail
		// Recipients
		public string emailAddress;
		public string emailAlias;
		public string emailAddressCC;
		public string emailAliasCC;
		
		// When sending order confirm E-Mail to customer
		public bool orderConfirm;
		// Send E-Mail with MAPI support
		public bool mapiSupport;

		// b1 job type info
		private B1JobType b1JobType;

		private List<string> jtdefFilenames;


		public JobType()
		{
			id="";
			EditorCheckBoxGroup= null;
			clickLogicSetGroups = null;
			printDLLName="";
			compatibilityDLLName = "";
			imageTargetCoordinates= new Point(0, 0);
			handleCoordinates= new Point(0, 0);
			displayID = "";
			// -1 marks a job type with no translation id.
			displayTextID = -1;
			summaryTextID = -1;
			suppressEditorChoice=false;
			isProtected = false;
			allowedDeliverables = null;
			directoryName = "";
			import = false;
			jtdefFileName="";
			compatibleID = "";
			selectedImage=null;
			emailAddress = String.Empty;
			emailAlias = String.Empty;
			emailAddressCC = String.Empty;
			emailAliasCC = String.Empty;
			// Both e-mail flags start true, so a job type sends order confirmations and uses MAPI
			// unless told otherwise.
			orderConfirm = true;
			mapiSupport = true;
            this.JTDefFilenames = new List<string>();
			forImportOnly = false;
            // Never null after construction, so ToString only meets null if a caller sets
            // B1JobType to null.
            b1JobType = new B1JobType();
		}
		public string ID
		{
			set
			{	id=value;}
			get
			{	return id;}
		}


		public bool Import
		{
			get{	return import;	}
			set{	import = value;	}
		}
        public B1JobType B1JobType
        {
            get
            {  
                return b1JobType; }
            set { b1JobType = value; }

        }
		/// <summary>
		/// as there might be different JobTypes used for import and export we need a List<> of 
		/// JTDefs
		/// </summary>
		public List<string> JTDefFilenames
		{
			get
			{
				return this.jtdefFilenames;
			}
			set
			{
				this.jtdefFilenames = value;
			}
		}
		public string JTDefFilename
		{
			set
			{	jtdefFileName=value;}
			get
			{	return jtdefFileName;}

		}

		/// <summary>
		/// Example: id "AK" with code "M", level "2" and the rest empty gives "AK (B1 JobType:
		/// M-2---)". B1SeatingSupply is not part of the text.
		/// </summary>
		public override string ToString()
		{
			if (this.b1JobType != null && this.b1JobType.B1JobTypeCode != "")
			{
				return this.id + " (B1 JobType: " + this.B1JobType.B1JobTypeCode + "-" + this.B1JobType.B1Level + "-" + this.B1JobType.B1SystemType + "-" + this.B1JobType.B1SocketSupply + "-" + this.B1JobType.B1CosmesisSupply + ")";
			}
			return this.id;
		}


		/// <summary>
		/// Determines if the job type contains the specified
		/// editor.
		/// </summary>
		/// <param name="editorID">The editor id.</param>
		/// <returns>
		/// 	<c>true</c> if [contains editor] [the specified editor id]; otherwise, <c>false</c>.
		/// </returns>
		public bool ContainsEditor(string editorID)
		{
			// EditorCheckBoxGroup is null after construction, so this throws until a list is
			// assigned; each entry must be an EditorItem or the cast fails.
			foreach (MELTAZA.ELNOREN.Applications.EditorItem current in this.EditorCheckBoxGroup)
			{
				if (current.id == editorID)
				{
					return true;
				}
			}
			return false;
		}
	}
}
