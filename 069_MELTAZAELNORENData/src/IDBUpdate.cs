/*
 * Declares the contract for an updater that moves data from a source data adapter to a target and
 * exposes the job types it can import. Its results go back to callers through events typed by the
 * delegates declared below. Both adapters are typed as object, so each implementation chooses the
 * concrete types it accepts.
 */
using System;
using System.Collections;

namespace MELTAZA.ELNOREN.Data {
	public interface IDBUpdate {
		event OnImportProgress ImportProgress;
		event OnEnsureCompatible EnsureCompatible;
		event OnAskUser AskUser;
		event OnGetTranslation GetTranslation;
		event OnGetEditorPath GetEditorPath;

		object DataAdapterSource { get; set; }

		object DataAdapterTarget { get; set; }

		string ImportDbGuid { get; set; }

		Guid HomeCompanyGUID { get; set; }

		int HomeCompanyID { get; set; }

		string MyName { get; }

		void GetJobs();

		void GetJobData();

		void GetAddressDetails();

		void GetCompanyDetails();

		void GetGroupDetails();

		void GetPatientDetails();

		void GetOrders();

		bool CheckImportAbility();

		int ICanUpdateThis { get; }

		ArrayList JobTypesToImport { get; set; }

		ArrayList JobTypesAvailable { get; }

		bool CancelImport{get;set;}
	}
}

namespace MELTAZA.ELNOREN.Data {
	public delegate void OnImportProgress(object sender, ImportProgressEventArgs e);

	public delegate void OnEnsureCompatible(object sender, EnsureCompatibleEventArgs e);

	public delegate void OnAskUser(object sender, object patientDetails, object frm);

	/// <summary>
	/// The text is passed by ref, so a handler can replace the caller's string for the given
	/// numeric id.
	/// </summary>
	public delegate void OnGetTranslation(object sender, int id, ref string txt);

	public delegate void OnGetEditorPath(object sender, GetEditorPathEventArgs e);

}
