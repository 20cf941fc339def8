using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Tools;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// Job files (057 importers picked by ImportBdxFactory, ExportBdxFiles, 032's BD4 reader) through
	/// the main window's import and export, and the old-database import (030 with the DBUpdate
	/// plug-ins). Message boxes are answered as they show, their texts kept.
	/// </summary>
	public class ImportTests
	{
		static AlveRix NewDatabase()
		{
			string file = Path.Combine(Path.GetTempPath(), "ds-import-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus();
			AlveRix alveRix = new AlveRix();
			alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", "");
			return alveRix;
		}

		static string TempFile(string extension)
		{
			return Path.Combine(Path.GetTempPath(), "ds-job-" + Guid.NewGuid().ToString("N") + extension);
		}

		/// <summary>
		/// Runs an action of the main window (shown) on the database, closing each dialog it shows
		/// (on a new database first the home company's; file dialogs are left to ChooseFile) and
		/// returning the message boxes' texts.
		/// </summary>
		static string[] WithMainWindow(AlveRix alveRix, Action<frmMain> action)
		{
			var messages = new System.Collections.Generic.List<string>();
			Timer dialogs = new Timer();
			dialogs.Interval = 100;
			dialogs.Tick += delegate {
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name != "DialogForm").ToList()) {
					if (f.GetType().Name == "MessageBoxForm") {
						messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
					}
					f.Close();
				}
			};
			dialogs.Start();
			using (frmMain form = new frmMain(alveRix))
			{
				form.Show();
				Application.DoEvents();
				action(form);
			}
			dialogs.Dispose();
			return messages.ToArray();
		}

		/// <summary>
		/// A saved knee job of Anna Berger at Orthopaedie Nord, with values and editors.
		/// </summary>
		static IJobIndex SavedJob(AlveRix alveRix)
		{
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			company.CustomerNumber = "40711";
			IAddressDetails address = alveRix.AddressNew();
			address.City = "Hamburg";
			IPatientDetails patient = alveRix.PatientNew();
			patient.FirstName = "Anna";
			patient.LastName = "Berger";
			patient.Gender = PatientGender.Female;
			patient.CompanyID = alveRix.CompanyAdd(company, address, false);
			patient = alveRix.PatientGet(alveRix.PatientAdd(patient, alveRix.AddressNew(), false), DateTime.MinValue)[0];
			IJobIndex job = alveRix.JobNew();
			job.PatientID = patient.PatientID;
			job.JobType = "C-Soft";
			job.CustomersJobRef = "K-17";
			job.Notes = "left knee";
			DataBlob blob = new DataBlob();
			blob.NewJob = true;
			alveRix.SetDataBlobHeadData(job, blob, patient.CompanyID);
			blob.SetJobValue("Serialnumber", "000300", Category.Job, "ConnectionEditor");
			blob.SetJobValue("StanceFlexion", 31, Category.Job, "ConfigurationEditor");
			blob.AddOwner("ConnectionEditor", "1.5", Guid.Empty);
			Assert.True(alveRix.JobAdd(job, blob, false, false) >= 0);
			return job;
		}

		static DataBlob Stored(AlveRix alveRix, IJobIndex job)
		{
			DataBlob blob = new DataBlob();
			alveRix.JobGet(job, blob, JobSort.NoSort);
			return blob;
		}

		[Fact]
		public void AJobExportedAsObdAndBd4IsImportedBackUnderItsPatientWithItsValues()
		{
			AlveRix source = NewDatabase();
			IJobIndex job = SavedJob(source);
			string obd = TempFile(".obd");
			string bd4 = TempFile(".bd4");
			Assert.Empty(WithMainWindow(source, form => {
				Assert.True(form.ExportJobFile(job, "obd", obd));
				Assert.True(form.ExportJobFile(job, "bd4", bd4));
			}));

			// Into another database: the company, the patient and the job come along.
			AlveRix target = NewDatabase();
			int obdJob = -1, bd4Job = -1;
			Assert.Empty(WithMainWindow(target, form => {
				obdJob = form.ImportJobFile(obd);
				bd4Job = form.ImportJobFile(bd4);
			}));
			IPatientDetails patient = target.PatientGet(null, DateTime.MinValue).Single();
			Assert.Equal("Berger", patient.LastName);
			Assert.Equal(PatientGender.Female, patient.Gender);
			Assert.Equal("Orthopaedie Nord", target.CompanyGet(patient).Single().CompanyName);
			// The job of the same GUID is the one job, imported twice.
			Assert.Equal(obdJob, bd4Job);
			IJobIndex imported = target.JobGet(patient, null, JobSort.NoSort).Single();
			Assert.Equal("K-17", imported.CustomersJobRef);
			Assert.Equal("C-Soft", imported.JobType);
			DataBlob blob = Stored(target, imported);
			Assert.Equal("000300", blob.GetJobValue("Serialnumber", null));
			Assert.Equal("31", Convert.ToString(blob.GetJobValue("StanceFlexion", null)));
			Assert.Contains(blob.GetOwnersList().Cast<DataBlobOwner>(), o => o.Name == "ConnectionEditor");
			// The BD4 file carries the job's order.
			Guid order = source.OrderGet(job, null).Single().OrderGUID;
			Assert.Contains(target.OrderGet(imported, null), o => o.OrderGUID == order);
		}

		/// <summary>
		/// Writes a BD4 file as 032 reads it: the row count, then each row as four VB variants
		/// (entry, property, unused, value); strings are type 8 with a 16-bit length.
		/// </summary>
		static string Bd4File(params string[] rows)
		{
			string file = TempFile(".bd4");
			using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
			{
				writer.Write(rows.Length);
				foreach (string row in rows)
				{
					foreach (string part in row.Split('|'))
					{
						writer.Write((short)8);
						writer.Write((short)part.Length);
						writer.Write(Encoding.ASCII.GetBytes(part));
					}
				}
			}
			return file;
		}

		[Fact]
		public void AnOriginalBd4FileDroppedOnThePatientsScreenBecomesAJobOfItsClinicAndPatient()
		{
			string file = Bd4File(
				"TFSocketJob|Liner||early row before ExtraTable",
				"JobIndex|JobType||TFSocket",
				"JobIndex|CustomersJobRef||S-9",
				"PatientDetails|LastName||Huber",
				"PatientDetails|Sex||male",
				"ClinicDetails|ClinicName||Sanitaetshaus Sued",
				"ClinicDetails|CustomerNumber||30155",
				"ClinicDetails|BilClinicAddress1||Hauptplatz 1",
				"ClinicDetails|BilClinicAddress2||, Stiege 2",
				"GroupDetails|GroupIdentifier||Prothesen",
				"TFSocketExtra|Length||999",
				"TFSocketJob|Circumference||41",
				"TFSocketJob|ExtraTable||TFSocketExtra",
				"TFSocketExtra|Length||287");
			AlveRix alveRix = NewDatabase();
			IJobIndex selected = null;
			// Dropped on the patients screen, which selects the job imported.
			Assert.Empty(WithMainWindow(alveRix, form => {
				PatientDetails patients = form.Controls.Find("PatientDetails", true).OfType<PatientDetails>().Single();
				DataObject drop = new DataObject(DataFormats.FileDrop, new[] { file });
				typeof(PatientDetails).GetMethod("BD4DragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(patients, new object[] { new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
				selected = patients.CurrentlySelectedJob;
			}));

			IPatientDetails patient = alveRix.PatientGet(null, DateTime.MinValue).Single();
			Assert.Equal(PatientGender.Male, patient.Gender);
			ICompanyDetails company = alveRix.CompanyGet(patient).Single();
			Assert.Equal("Sanitaetshaus Sued", company.CompanyName);
			// The billing lines are joined as they come.
			Assert.Equal("Hauptplatz 1, Stiege 2", alveRix.AddressGet(company.AddressID).Single().Address);
			IGroupDetails group = alveRix.GroupGet(null).Single();
			Assert.Equal("Prothesen", group.GroupName);
			Assert.Equal("Huber", alveRix.PatientGet(group, DateTime.MinValue).Single().LastName);

			IJobIndex job = alveRix.JobGet(patient, null, JobSort.NoSort).Single();
			Assert.Equal(job.JobID, selected.JobID);
			Assert.Equal("TF", job.JobType);
			Assert.Equal("S-9", job.CustomersJobRef);
			DataBlob blob = Stored(alveRix, job);
			Assert.Equal("41", blob.GetJobValue("Circumference", null));
			// The entry that ExtraTable names is stored from there on (its earlier rows fall
			// through); rows of the job entry come along wherever they stand.
			Assert.Equal("287", blob.GetJobValue("Length", null));
			Assert.Equal("early row before ExtraTable", blob.GetJobValue("Liner", null));
		}

		[Fact]
		public void TheJobListsImportBd4ItemImportsTheBd4FileChosen()
		{
			string file = Bd4File("JobIndex|JobType||TFSocket", "JobIndex|CustomersJobRef||S-9", "PatientDetails|LastName||Huber", "ClinicDetails|ClinicName||Sued");
			AlveRix alveRix = NewDatabase();
			string filter = null;
			IJobIndex selected = null;
			Assert.Empty(WithMainWindow(alveRix, form => {
				PatientDetails patients = form.Controls.Find("PatientDetails", true).OfType<PatientDetails>().Single();
				MenuItem import = (MenuItem)typeof(PatientDetails).GetField("mnuContextJobImportBd4", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(patients);
				ChooseFile(file, f => filter = f);
				import.PerformClick();
				selected = patients.CurrentlySelectedJob;
			}));
			Assert.StartsWith("BD4 files", filter);
			Assert.Equal("S-9", selected.CustomersJobRef);
		}

		/// <summary>
		/// Answers the next file dialog with a file, handing on the kind of file it offers.
		/// </summary>
		static void ChooseFile(string file, Action<string> kind)
		{
			Timer chooser = new Timer();
			chooser.Interval = 20;
			chooser.Tick += delegate {
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
				if (dialog != null) {
					chooser.Dispose();
					ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().ToArray();
					kind(boxes.First(b => b.DropDownStyle == ComboBoxStyle.DropDownList).Text);
					boxes.Single(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
				}
			};
			chooser.Start();
		}

		static string FileWith(string extension, byte[] content)
		{
			string file = TempFile(extension);
			File.WriteAllBytes(file, content);
			return file;
		}

		[Fact]
		public void TheImporterIsPickedByTheFilesVersionAndKind()
		{
			DataSet ds = new DataSet("obd");
			ds.Tables.Add("JobFile");
			string version2 = TempFile(".obd");
			EncryptTextFile.EncryptDataSet(version2, ds);
			Assert.Equal("ImportBdxFilesV2", ImportBdxFactory.CreateImporter(version2).GetType().Name);
			string bd5 = Path.ChangeExtension(version2, ".bd5");
			File.Copy(version2, bd5);
			Assert.Equal("ImportBD5Files", ImportBdxFactory.CreateImporter(bd5).GetType().Name);
			string bd4 = Path.ChangeExtension(version2, ".bd4");
			File.Copy(version2, bd4);
			Assert.Equal("ImportBdxFilesV2", ImportBdxFactory.CreateImporter(bd4).GetType().Name);

			Assert.Equal("ImportBd4Files", ImportBdxFactory.CreateImporter(Bd4File("JobIndex|JobType||TF")).GetType().Name);
			IImportBdx version1 = ImportBdxFactory.CreateImporter(FileWith(".bdx", Encoding.ASCII.GetBytes("BDX-File:XML:<xml/>")));
			Assert.Equal("ImportBdxFilesV1", version1.GetType().Name);
			Assert.Equal("bdx", version1.FileType);
		}

		[Fact]
		public void FilesThatNoImporterReadsAreRefusedWithTheReason()
		{
			AlveRix alveRix = NewDatabase();
			// Version 1: plain XML goes to an ADO recordset, which no provider here opens; the
			// encrypted kind needs the native OBCryptSystem.dll, which is not there.
			string plain = FileWith(".bdx", Encoding.ASCII.GetBytes("BDX-File:XML:<xml/>"));
			string encrypted = FileWith(".obd", new byte[] { 66, 68, 88, 45, 70, 105, 108, 101, 1, 2, 3, 4, 5, 6, 7, 8 });
			// Version 2 with another key: the text does not decrypt.
			byte[] other = Encoding.UTF8.GetBytes("BD4XFile").Concat(new EncryptTextFile { Key = "OTHERKEY" }.EncryptWithKey("<obd/>")).ToArray();
			string otherKey = FileWith(".obd", other);
			string[] messages = WithMainWindow(alveRix, form => {
				Assert.Equal(-1, form.ImportJobFile(plain));
				Assert.Equal(-1, form.ImportJobFile(encrypted));
				Assert.Equal(-1, form.ImportJobFile(otherKey));
			});
			Assert.Equal(3, messages.Length);
			Assert.All(messages, m => Assert.Contains("could not be imported as a job", m));
			Assert.Null(alveRix.JobGet(null, null, JobSort.NoSort));
		}

		[Fact]
		public void TheDatabaseImportDialogShowsTheSourceAndThePluginThatTakesAVersion4Database()
		{
			AlveRix alveRix = NewDatabase();
			string shownSource = null;
			Timer dialogs = new Timer();
			dialogs.Interval = 100;
			dialogs.Tick += delegate {
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name == "DBUpdateManUI").ToList()) {
					shownSource = f.Controls.Find("textLocalDatabase", true).Single().Text;
					f.Close();
				}
			};
			dialogs.Start();
			using (frmMain form = new frmMain(alveRix))
			{
				MenuStrip menu = form.Controls.OfType<MenuStrip>().Single();
				ToolStripMenuItem database = (ToolStripMenuItem)((ToolStripMenuItem)menu.Items["mnuDebug"]).DropDownItems["mnuDebugDB"];
				database.DropDownItems["mnuDebugDBImport"].PerformClick();
			}
			dialogs.Dispose();
			Assert.EndsWith("dmjobs.dat", shownSource);

			// The plug-ins beside the program, tried in turn on a source that opens (a database of
			// this program here, whose version is set to 4).
			AlveRix versionFour = NewDatabase();
			IVersionDB version = versionFour.VersionDBNew();
			version.OBCCVersionMajor = 4;
			versionFour.VersionDBAdd(version);
			using (UpdateManager manager = new UpdateManager())
			{
				manager.OBRootPath = Application.StartupPath;
				FieldInfo source = typeof(UpdateManager).GetField("obdaSource", BindingFlags.NonPublic | BindingFlags.Instance);
				source.SetValue(manager, versionFour.DataAdapter);
				MethodInfo load = typeof(UpdateManager).GetMethod("LoadUpdateDll", BindingFlags.NonPublic | BindingFlags.Instance);
				IDBUpdate plugin = (IDBUpdate)load.Invoke(manager, null);
				Assert.Equal("DBUpdateV4", plugin.MyName);
				Assert.Equal(new[] { "DBUpdateUL.dll", "DBUpdateV4.dll" }, ((ArrayList)typeof(UpdateManager).GetMethod("FindUpdateDlls",
					BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null)).Cast<string>().Select(Path.GetFileName).OrderBy(n => n).ToArray());
			}
		}

		[Fact]
		public void ABd4FileImportedAgainKeepsItsJobWithTheOneOrder()
		{
			AlveRix source = NewDatabase();
			IJobIndex job = SavedJob(source);
			string bd4 = TempFile(".bd4");
			Assert.Empty(WithMainWindow(source, form => Assert.True(form.ExportJobFile(job, "bd4", bd4))));

			AlveRix target = NewDatabase();
			Assert.Empty(WithMainWindow(target, form => Assert.Equal(form.ImportJobFile(bd4), form.ImportJobFile(bd4))));
			// The patient's job list (a row per order) shows the job once.
			IJobIndex imported = target.JobGet(target.PatientGet(null, DateTime.MinValue).Single(), null, JobSort.NoSort).Single();
			Assert.Equal(source.OrderGet(job, null).Single().OrderGUID, target.OrderGet(imported, null).Single().OrderGUID);
		}
	}
}
