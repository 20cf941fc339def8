using System;
using System.Collections;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// An importer of a job file (ImportBd4Files, ImportBdxFilesV1, ImportBdxFilesV2,
	/// ImportBD5Files; ImportBdxFactory picks one for a file). DataLayer and DataBlob are set
	/// before Import: the importer creates the job, patient, company, address, group and order
	/// objects through the data layer and fills the job's values into the blob; it stores nothing.
	/// </summary>
	public interface IImportBdx
	{
		/// <summary>
		/// The application definitions named in the file; null when the format carries none.
		/// </summary>
		ArrayList AppDef { get; }

		/// <summary>
		/// The rows of a BD4 file as read (entry, property, -, value); null for other formats.
		/// </summary>
		object[][] DataArray { get; }

		string FileName { get; set; }

		IAddressDetails ShippingAddress { get; set; }

		ITechnicianDetails TechnicianDetails { get; }

		string CurrentLanguage { get; set; }

		/// <summary>
		/// The file's XML as read; empty where the format is not XML.
		/// </summary>
		string XML { get; }

		ArrayList ImageList { get; }

		string OriginalFileName { get; }

		string OBCCVersion { get; }

		string DesignerVersion { get; }

		IJobIndex JobDetails { get; set; }

		ICompanyDetails CompanyDetails { get; set; }

		IAddressDetails CompanyAddressDetails { get; set; }

		/// <summary>
		/// The order (an IOrders) where the file holds one.
		/// </summary>
		object OrderInfo { get; }

		IPatientDetails PatientDetails { get; set; }

		IGroupDetails GroupDetails { get; set; }

		IAlveRix DataLayer { get; set; }

		IDataInspectable DataBlob { get; set; }

		/// <summary>
		/// The kind of file (bd4, bdx, obd, ...), lower case.
		/// </summary>
		string FileType { get; set; }

		bool UseEncryption { set; }

		string EncryptKey { get; set; }

		/// <summary>
		/// Reads the file; false when it could not be read as a job file of the importer's format.
		/// </summary>
		bool Import(string fileName);
	}
}
