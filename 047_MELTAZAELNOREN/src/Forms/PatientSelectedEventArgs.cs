/*
 * Event data for choosing a patient. It holds the current and selected patient IDs, both -1 when
 * unset, and a dialog result.
 */
namespace MELTAZA.ELNOREN.Forms
{
	using System;
	using System.Windows.Forms;
	using MELTAZA.ELNOREN.Applications;

	/// <summary>
	/// Summary description for PatientSelectedEventArgs.
	/// </summary>
	public class PatientSelectedEventArgs : EventArgs
	{
		int currentPatientID;
		int selectedPatientID;
		DialogResult dlgResult;
		
		public PatientSelectedEventArgs()
		{
			this.currentPatientID = -1;
			this.selectedPatientID = -1;
			// The result starts as Cancel and stays that way until a handler sets another value.
			this.dlgResult = DialogResult.Cancel;
		}

		public int CurrentPatientID
		{
			set{currentPatientID=value;}
			get{return currentPatientID;}
		}
		public int SelectedPatientID
		{
			set{selectedPatientID=value;}
			get{return selectedPatientID;}
		}
		public DialogResult DlgResult
		{
			set{dlgResult=value;}
			get{return dlgResult;}
		}
	}
}
