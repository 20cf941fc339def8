using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms {
	/// <summary>
	/// Job files and old databases: File › Import/Export reads a job file (its importer picked by
	/// ImportBdxFactory) and stores the job, its patient, company and group through the data layer,
	/// or writes the open or selected job to an OBD or BD4 file (ExportBdxFiles); the patients
	/// screen's exports and dropped files come here too. Debug › Import Database opens the update
	/// manager's dialog (030) and Debug › Attach Database attaches a database file to the SQL
	/// Server (015 DBAttacher).
	/// </summary>
	public partial class frmMain {
		#region job files
		private void InitImportExport()
		{
			patientDetails.ExportJob += new EventHandler<JobSelectedEventArgs>(patientDetails_ExportJob);
			patientDetails.ImportedFileNameDropped += new EventHandler<FileNameEventArgs>(patientDetails_ImportedFileNameDropped);
		}

		/// <summary>
		/// Export is offered while there is a job to export: the open job, or the job selected in
		/// the patients screen.
		/// </summary>
		private void EnableImportExportMenus()
		{
			bool job = JobToExport() != null;
			mnuFileImpExpExportOBD.Enabled = job;
			mnuFileImpExpExportBD4.Enabled = job;
		}

		private IJobIndex JobToExport()
		{
			return openJob ?? patientDetails.CurrentlySelectedJob;
		}

		/// <summary>
		/// Lets the user choose a job file (OBD and BDX, or BD4) and imports it; the job is then
		/// selected in the patients screen.
		/// </summary>
		private void ImportJobFileChosen(string fileType)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = fileType == "bd4" ? "BD4 files (*.bd4)|*.bd4|All files (*.*)|*.*"
					: "OBD files (*.obd)|*.obd|BDX files (*.bdx;*.bdd;*.bd5)|*.bdx;*.bdd;*.bd5|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					int jobID = ImportJobFile(dialog.FileName);
					if (jobID >= 0)
					{
						patientDetails.RefreshLists();
						patientDetails.SelectJob(jobID);
					}
				}
			}
		}

		/// <summary>
		/// Imports a job file: the importer that the file's kind and version call for reads it into
		/// the job, patient, company, address and group objects and a new blob (with the head data
		/// of BlobTools); the patient (matched by its GUID), company (by GUID or customer number,
		/// else the home company when the file names none) and group are stored when new, then the
		/// job with its blob. Returns the job's ID, or -1 after telling the user why not.
		/// </summary>
		public int ImportJobFile(string fileName)
		{
			IImportBdx importer = null;
			DataBlob blob = new DataBlob();
			string reason = string.Empty;
			bool imported = false;
			try
			{
				importer = ImportBdxFactory.CreateImporter(fileName);
				BlobTools.InitParentDataSet(blob);
				importer.DataLayer = alveRix;
				importer.DataBlob = blob;
				imported = importer.Import(fileName) && importer.JobDetails != null && importer.PatientDetails != null;
			}
			catch (Exception ex)
			{
				reason = Environment.NewLine + ex.Message;
			}
			int jobID = imported ? StoreImportedJob(importer, blob) : -1;
			if (jobID < 0)
			{
				MessageBox.Show(this, "The file " + fileName + " could not be imported as a job." + reason, Text,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return jobID;
		}

		private int StoreImportedJob(IImportBdx importer, DataBlob blob)
		{
			ICompanyDetails company = StoreImportedCompany(importer);
			IPatientDetails patient = importer.PatientDetails;
			IPatientDetails[] known = patient.PatientGUID != Guid.Empty ? alveRix.PatientGet(patient.PatientGUID, DateTime.MinValue) : null;
			if (known != null && known.Length > 0)
			{
				patient = known[0];
			}
			else
			{
				patient.CompanyID = company.CompanyID;
				patient.PatientID = alveRix.PatientAdd(patient, alveRix.AddressNew(), false);
			}
			if (importer.GroupDetails != null && !String.IsNullOrEmpty(importer.GroupDetails.GroupName))
			{
				StoreImportedGroup(importer.GroupDetails, company, patient);
			}

			IJobIndex job = importer.JobDetails;
			job.PatientID = patient.PatientID;
			if (importer.AppDef != null && importer.AppDef.Count > 0)
			{
				job.Application = Convert.ToString(importer.AppDef[0]);
			}
			BlobTools.Update(blob, company, patient, job, importer.OrderInfo);
			blob.SetParentValue(ParentDataLevel.CompanyLevel, "CompanyID", company.CompanyID);
			blob.SetParentValue(ParentDataLevel.PatientLevel, "PatientID", patient.PatientID);
			blob.NewJob = true;
			return alveRix.JobAdd(job, blob, false, false);
		}

		/// <summary>
		/// The company of an imported job: a stored company of the same GUID or customer number,
		/// else the file's company with its address, stored; the home company when the file names
		/// none.
		/// </summary>
		private ICompanyDetails StoreImportedCompany(IImportBdx importer)
		{
			ICompanyDetails imported = importer.CompanyDetails;
			if (imported == null || String.IsNullOrEmpty(imported.CompanyName))
			{
				return FindHomeCompany();
			}
			ICompanyDetails[] companies = alveRix.CompanyGet(null);
			if (companies != null)
			{
				foreach (ICompanyDetails company in companies)
				{
					if ((imported.CompanyGUID != Guid.Empty && company.CompanyGUID == imported.CompanyGUID) ||
						(!String.IsNullOrEmpty(imported.CustomerNumber) && company.CustomerNumber == imported.CustomerNumber))
					{
						return company;
					}
				}
			}
			imported.CompanyID = alveRix.CompanyAdd(imported, importer.CompanyAddressDetails ?? alveRix.AddressNew(), false);
			return imported;
		}

		/// <summary>
		/// Puts the patient into the group of the imported name, stored first (in the company) when
		/// new.
		/// </summary>
		private void StoreImportedGroup(IGroupDetails imported, ICompanyDetails company, IPatientDetails patient)
		{
			IGroupDetails group = null;
			IGroupDetails[] groups = alveRix.GroupGet(null);
			if (groups != null)
			{
				foreach (IGroupDetails candidate in groups)
				{
					if (candidate.GroupName == imported.GroupName)
					{
						group = candidate;
					}
				}
			}
			if (group == null)
			{
				group = imported;
				group.CompanyID = company.CompanyID;
				group.GroupID = alveRix.GroupAdd(group, false);
			}
			alveRix.GroupAddPatient(group, patient);
		}

		/// <summary>
		/// Lets the user name the file and writes the job to it (fileType obd or bd4).
		/// </summary>
		private void ExportJobChosen(IJobIndex job, string fileType)
		{
			if (job == null)
			{
				return;
			}
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = fileType.ToUpperInvariant() + " files (*." + fileType + ")|*." + fileType;
				dialog.DefaultExt = fileType;
				dialog.FileName = job.CustomersJobRef;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					ExportJobFile(job, fileType, dialog.FileName);
				}
			}
		}

		/// <summary>
		/// Writes a job to a job file of the type (obd or bd4): the open job with the values of its
		/// editors, or a stored job as the database holds it. False, after telling the user, when
		/// the job could not be written.
		/// </summary>
		public bool ExportJobFile(IJobIndex job, string fileType, string fileName)
		{
			DataBlob blob = openJobBlob;
			if (job == openJob)
			{
				CommitShownEditor();
			}
			else
			{
				blob = new DataBlob();
				alveRix.JobGet(job, blob, JobSort.JobTicketNoAscending);
			}
			ExportBdxFiles export = new ExportBdxFiles();
			export.FileType = fileType;
			export.DataLayer = alveRix;
			export.JobDetails = job;
			export.DataBlob = blob;
			export.CurrentLanguage = DSTranslation.CurrentLanguage;
			string reason = string.Empty;
			bool exported = false;
			try
			{
				exported = export.Export(fileName);
			}
			catch (Exception ex)
			{
				reason = Environment.NewLine + ex.Message;
			}
			if (!exported)
			{
				MessageBox.Show(this, "The job could not be written to " + fileName + "." + reason, Text,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return exported;
		}

		private void patientDetails_ExportJob(object sender, JobSelectedEventArgs e)
		{
			ExportJobChosen(e.Job, e.FileType);
		}

		private void patientDetails_ImportedFileNameDropped(object sender, FileNameEventArgs e)
		{
			e.JobID = ImportJobFile(e.FileName);
		}
		#endregion

		#region databases
		/// <summary>
		/// The connection to the program's database, as the machine settings name it (see Program).
		/// </summary>
		private DBConnectionParameter DatabaseConnection()
		{
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseSystem = appSettings.getMachineSettingInt("DatabaseSystem", (int)DbmsSys.SqlServerCe);
			connection.DatabaseFilename = appSettings.GetMachineSetting("SqlCeFilename", Path.Combine(Path.Combine(Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "EvvoDor"), "DataBase"), "DataStation.sdf"));
			connection.ServerName = appSettings.GetMachineSetting("SQLServer");
			connection.DatabaseName = appSettings.GetMachineSetting("SQLDatabase");
			connection.DatabaseUser = appSettings.GetMachineSetting("SQLLogin");
			connection.DatabasePasswordEncrypted = appSettings.GetMachineSetting("SQLPassword");
			return connection;
		}

		/// <summary>
		/// The update manager's dialog: the old database to import (searched for by the user) and
		/// its job types; the DBUpdate plug-ins lie in DataStation\Plugins\DataBaseUpdate of the
		/// program's folder.
		/// </summary>
		private void ImportOldDatabase()
		{
			using (UpdateManager manager = new UpdateManager())
			{
				manager.OBRootPath = Application.StartupPath;
				manager.ConnectionParameter = DatabaseConnection();
				manager.Translation = DSTranslation;
				manager.ParentForm = this;
				manager.ShowProgress = true;
				ICompanyDetails homeCompany = FindHomeCompany();
				manager.HomeCompanyID = homeCompany != null ? homeCompany.CompanyID : -1;
				manager.OpenUI();
			}
			patientDetails.RefreshLists();
		}

		/// <summary>
		/// Attaches a database file that the user chooses to the SQL Server of the machine
		/// settings, under the database name of the settings.
		/// </summary>
		private void AttachDatabase()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Database files (*.mdf;*.dat)|*.mdf;*.dat|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				DBConnectionParameter connection = DatabaseConnection();
				DBAttacher attacher = new DBAttacher();
				attacher.ParentForm = this;
				attacher.DataBaseServer = appSettings.GetMachineSetting("SQLServer");
				attacher.DataBaseName = String.IsNullOrEmpty(connection.DatabaseName) ? Path.GetFileNameWithoutExtension(dialog.FileName) : connection.DatabaseName;
				attacher.DataBaseFile = dialog.FileName;
				attacher.UserName = connection.DatabaseUser;
				attacher.PassWord = connection.DatabasePasswordPlain;
				attacher.UseSqlLogon = !String.IsNullOrEmpty(connection.DatabaseUser);
				bool attached = attacher.AtachDB();
				MessageBox.Show(this, "The database " + dialog.FileName + (attached ? " was attached." : " was not attached."), mnuDebugDBCreateNew.Text,
					MessageBoxButtons.OK, attached ? MessageBoxIcon.Information : MessageBoxIcon.Exclamation);
			}
		}
		#endregion
	}
}
