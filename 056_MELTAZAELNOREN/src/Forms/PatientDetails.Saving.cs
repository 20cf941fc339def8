/*
 * Saves the patient being edited and asks what to do with unsaved edits.
 * ValidateAndSavePatientDetails and the Yes answer of the save question both go through
 * SavePatient, which clears CurrentPatient.Changed only after a successful store. The methods
 * share CurrentPatient's Changed flag, the patientChangedCancel field and the listPatients
 * selection. The file also declares an event-args class that carries a job type id and a JobType.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Forms
{
	public partial class PatientDetails : Editor
	{
		#region Methods
		#region Event Methods
		#endregion
		#region Public Methods
		#endregion

		#region Public Method

		/// <summary>
		/// Valid details that have not changed count as success without being stored, and invalid
		/// details return false before any save is tried.
		/// </summary>
		public bool ValidateAndSavePatientDetails()
		{
			bool patientValid = false;
			if (ValidatePatientDetails())
			{
				if (CurrentPatient.Changed)
				{
					patientValid = SavePatient();
				}
				else
				{
					patientValid = true;
				}
			}
			return patientValid;
		}
		#endregion

		#region Private Method
		private bool SavePatient()
		{
			bool success = false;

			if (CurrentPatient != null)
			{
				UpdatePatientDetails();
				// Details are stored only when the company id is 0 or more. Otherwise one of two
				// error messages, chosen by software edition, is shown and false is returned.
				if (CurrentPatient.CompanyID > -1)	// preserve company id...
				{
					// A negative result from StorePatientDetails counts as failure and leaves
					// Changed set, so the edits stay pending.
					if (StorePatientDetails(CurrentPatient) >= 0)
					{
						AddPatientToGroupList();
						UpdateCurrentPatient(CurrentPatient);
						success = true;
						CurrentPatient.Changed = false;
					}
				}
				else if (CurrentSoftwareEdition() == SoftwareEdition.NonCompanyWithPriceCode)
				{
					MessageBox.Show(this, this.GetTranslation(16008), this.GetTranslation(16009), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(this, this.GetTranslation(16026), this.GetTranslation(16009), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			return success;
		}

		private DialogResult ShowQuestionSavePatientDetails()
		{
			DialogResult dialogResult = PatientDetailsMessageBox(MessageBoxButtons.YesNoCancel);
			switch (dialogResult)
			{
				case DialogResult.Yes:
					if (!SavePatient())
					{
						// A failed save is reported as Cancel, so the caller handles it the same
						// way as the user cancelling.
						dialogResult = DialogResult.Cancel;
					}
					break;
				case DialogResult.No:
					if (listPatients.SelectedIndex >= 0 && listPatients.SelectedIndex < listPatients.Items.Count)
					{
						// set the current listbox as selected, restore old changed values...
						CurrentPatientSelectedItem = (DataRowView)listPatients.Items[listPatients.SelectedIndex];
						UpdatePatientDetails(CurrentPatientSelectedItem);
						CurrentPatient.Changed = false;
					}
					break;
				case DialogResult.Cancel:
					break;
			}
			return dialogResult;
		}

		private DialogResult SavePatientDetails()
		{
			// OK means no question was needed: there is no patient, nothing has changed, or
			// patientChangedCancel suppresses the prompt.
			DialogResult dialogResult = DialogResult.OK;

			if (CurrentPatient != null && CurrentPatient.Changed && !patientChangedCancel)
			{
				dialogResult = ShowQuestionSavePatientDetails();
			}

			return dialogResult;
		}

		private bool SaveCurrentJob()
		{
			bool success = true;

			if (listPatients.SelectedItems != null && listPatients.SelectedItems.Count > 0)
			{
				// get the patient
				IPatientDetails selectedPatient = GetPatientDetails(listPatients.SelectedIndex);
				// Only a switch to a different patient triggers the check, so reselecting the same
				// patient or having no selection returns true.
				if (CurrentPatient != null && CurrentPatient.PatientID != selectedPatient.PatientID)
				{
					// see what to do with any changes...
					success = SelectedPatientSwitchCheck(selectedPatient);
				}
			}
			return success;
		}
		#endregion
		#endregion
	}

	public class RetrieveJobTypeInfoEventArgs : EventArgs
	{
		private string jobTypeID;
		private JobType jobType;
		public RetrieveJobTypeInfoEventArgs(string id)
		{
			jobTypeID = id;
		}
		/// <summary>
		/// Without an id, JobTypeID starts as an empty string rather than null, and JobType stays
		/// null until it is assigned.
		/// </summary>
		public RetrieveJobTypeInfoEventArgs()
		{
			jobTypeID = System.String.Empty;
		}

		public JobType JobType
		{
			get
			{
				return jobType;
			}
			set
			{
				jobType = value;
			}
		}
		public string JobTypeID
		{
			get
			{
				return jobTypeID;
			}
			set
			{
				jobTypeID = value;
			}
		}
	}
}
