/*
 * Runs the data layer against real database files in the temporary folder, each test making its
 * own file, so no rows are shared between tests. NewDatabaseFile builds the file from the schema
 * given by AlveRixSchema.Load through DBConfigureCE, and Open then points a new AlveRix at it by
 * folder and file name. Most tests add companies, groups, patients, jobs, orders, images,
 * technicians or library value sets through AlveRix and read them back. A few change the schema or
 * go straight to OBDA to see how status checks, key violations and concurrent updates are
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// The data layer (040 AlveRix on 046 OBDA) on a fresh database file that 034's DBConfigureCE
	/// creates from the schema, through the SQL Server Compact stand-in.
	/// </summary>
	public class DatabaseTests
	{
		static string NewDatabaseFile()
		{
			// A GUID in the name gives every call a new, empty file, so each test starts with no
			// rows.
			string file = Path.Combine(Path.GetTempPath(), "ds-test-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			// EnsureDBStatus must return true for the file just named; the helper returns only the
			// path, and each test opens the file itself.
			Assert.True(new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus());
			return file;
		}

		static AlveRix Open(string file)
		{
			AlveRix alveRix = new AlveRix();
			// The DBMS is given by the name of DbmsSys.pocketpc, with the file split into folder
			// and name, followed by two empty strings; the assert makes a test stop at once if
			// opening fails.
			Assert.True(alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", ""));
			return alveRix;
		}

		[Fact]
		public void AnExistingDatabaseFileIsFoundUpToDate()
		{
			string file = NewDatabaseFile();
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			DBConfigureCE c = new DBConfigureCE(connection, AlveRixSchema.Load());
			// On a file just built from the same schema the check reports true, and ensuring it
			// again still returns true.
			Assert.True(c.CheckDBStatus());
			Assert.True(c.EnsureDBStatus());
		}

		[Fact]
		public void ACheckOfRowsWhoseSpecificationKeyDoesNotFitTheFilesReportsTheTableAsOutOfDate()
		{
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = NewDatabaseFile();
			DataSet schema = AlveRixSchema.Load();
			// Dropping the DataTypes key, and then keying it on DataTypeName alone, both make the
			// check fail, so the primary key takes part in the comparison and not only the
			// columns.
			schema.Tables["DataTypes"].PrimaryKey = new DataColumn[0];
			Assert.False(new DBConfigureCE(connection, schema).CheckDBStatus());
			schema.Tables["DataTypes"].PrimaryKey = new[] { schema.Tables["DataTypes"].Columns["DataTypeName"] };
			Assert.False(new DBConfigureCE(connection, schema).CheckDBStatus());
		}

		[Fact]
		public void ATableWithoutAKeyIsCreated()
		{
			DataSet schema = new DataSet();
			// A one-table schema with a single 50-character string column and no primary key;
			// creating the file must still succeed.
			schema.Tables.Add("Notes").Columns.Add("Text", typeof(string)).MaxLength = 50;
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = Path.Combine(Path.GetTempPath(), "ds-test-" + Guid.NewGuid().ToString("N") + ".sdf");
			Assert.True(new DBConfigureCE(connection, schema).EnsureDBStatus());
		}

		[Fact]
		public void CompanyGroupAndPatientAreStoredAndReadBack()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			company.CustomerNumber = "4711";
			// The asserts take any non-negative result as the new row's ID, which later objects
			// use to point at this company.
			int companyID = alveRix.CompanyAdd(company, alveRix.AddressNew(), false);
			Assert.True(companyID >= 0);

			IGroupDetails group = alveRix.GroupNew();
			group.GroupName = "Knees";
			group.CompanyID = companyID;
			int groupID = alveRix.GroupAdd(group, false);
			Assert.True(groupID >= 0);

			IPatientDetails patient = alveRix.PatientNew();
			patient.FirstName = "Anna";
			patient.LastName = "Berger";
			patient.CompanyID = companyID;
			patient.Gender = PatientGender.Female;
			patient.DateOfBirth = new DateTime(1960, 5, 17);
			int patientID = alveRix.PatientAdd(patient, alveRix.AddressNew(), false);
			Assert.True(patientID >= 0);
			// The group is read back by ID before the link is made; GroupGet returns an array,
			// hence the index 0.
			Assert.True(alveRix.GroupAddPatient(alveRix.GroupGet(groupID)[0], patient));

			// The new file holds just this company, so the first entry returned is the one added
			// above.
			ICompanyDetails readCompany = alveRix.CompanyGet(null)[0];
			Assert.Equal("Orthopaedie Nord", readCompany.CompanyName);
			Assert.Equal(companyID, readCompany.CompanyID);
			Assert.Equal("Knees", alveRix.GroupGet(groupID)[0].GroupName);
			IPatientDetails read = alveRix.PatientGet(alveRix.GroupGet(groupID)[0], DateTime.MinValue)[0];
			Assert.Equal("Berger", read.LastName);
			Assert.Equal(PatientGender.Female, read.Gender);
			Assert.Equal(new DateTime(1960, 5, 17), read.DateOfBirth);
			Assert.Equal(companyID, read.CompanyID);
		}
	
		[Fact]
		public void AGroupSearchedByItsNameAloneIsFoundWhateverItsCompany()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			IGroupDetails group = alveRix.GroupNew();
			group.GroupName = "Knees";
			group.CompanyID = alveRix.CompanyAdd(company, alveRix.AddressNew(), false);
			int groupID = alveRix.GroupAdd(group, false);

			// The search object has only GroupName set and no CompanyID, yet exactly the one group
			// comes back, so the unset field does not narrow the search.
			IGroupDetails byName = alveRix.GroupNew();
			byName.GroupName = "Knees";
			IGroupDetails[] found = alveRix.GroupGet(byName);
			Assert.NotNull(found);
			Assert.Equal(new[] { groupID }, found.Select(g => g.GroupID));
		}

		/// <summary>
		/// Each call adds a new company as well, so two calls give two companies with one patient
		/// each; the production search test relies on that when it expects a single patient under
		/// the found patient's company.
		/// </summary>
		static int AddPatient(AlveRix alveRix, string lastName)
		{
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			IPatientDetails patient = alveRix.PatientNew();
			patient.LastName = lastName;
			patient.CompanyID = alveRix.CompanyAdd(company, alveRix.AddressNew(), false);
			return alveRix.PatientAdd(patient, alveRix.AddressNew(), false);
		}

		[Fact]
		public void JobWithBlobValuesAndAnImageIsStoredAndReadBack()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			IJobIndex job = alveRix.JobNew();
			job.PatientID = AddPatient(alveRix, "Berger");
			job.CustomersJobRef = "J-17";
			job.JobType = "Knee";
			DataBlob blob = new DataBlob();
			blob.SetJobValue("Weight", 72.5, Category.JobPublic, "test");
			blob.SetJobValue("Side", "left", Category.JobPublic, "test");
			blob.SetJobValue("Steps", 12, Category.JobPublic, "test");
			Images image = new Images();
			image.Name = "knee.png";
			image.ImageByte = new byte[] { 1, 2, 3 };
			image.Status = ImageStatus.Added;
			// The image goes into the blob as a list under the state value JobLevel_Images, marked
			// Added; after JobAdd stores the job, ImageGet on the read job must return the same
			// three bytes.
			blob.SetStateValue("JobLevel_Images", new List<IImages> { image }, Category.JobPrivate, "test");
			int jobID = alveRix.JobAdd(job, blob, false, false);
			Assert.True(jobID >= 0);

			DataBlob read = new DataBlob();
			// JobGet fills the blob passed in with the stored job values while returning the job
			// rows; the values come back as double, string and int, as they were set.
			IJobIndex[] jobs = alveRix.JobGet(jobID, read, JobSort.NoSort);
			Assert.Equal("J-17", jobs[0].CustomersJobRef);
			Assert.Equal(72.5, read.GetJobValue("Weight"));
			Assert.Equal("left", read.GetJobValue("Side"));
			Assert.Equal(12, read.GetJobValue("Steps"));
			Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])alveRix.ImageGet(jobs[0])[0].ImageByte);
		}

		[Fact]
		public void AJobWithTwoOrdersIsListedOnceForItsPatient()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			IPatientDetails patient = alveRix.PatientGet(AddPatient(alveRix, "Berger"), DateTime.MinValue)[0];
			IJobIndex job = alveRix.JobNew();
			job.PatientID = patient.PatientID;
			job.CustomersJobRef = "J-17";
			// This JobAdd overload takes the patient instead of a blob.
			int jobID = alveRix.JobAdd(job, patient, false, false);
			for (int i = 0; i < 2; i++) {
				IOrders order = alveRix.OrderNew();
				order.JobID = jobID;
				alveRix.OrderAdd(order);
			}
			Assert.Equal(2, alveRix.OrderGet(job, null).Length);
			// Two orders exist for the job, yet the patient's job list holds its ID once, so the
			// orders must not repeat the job row.
			Assert.Equal(new[] { jobID }, alveRix.JobGet(patient, null, JobSort.NoSort).Select(j => j.JobID));
		}

		[Fact]
		public void AnUpdateOfDataChangedSinceItWasReadIsRefused()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			IGroupDetails group = alveRix.GroupNew();
			group.GroupName = "Knees";
			// first and second are separate reads of the same row; GroupAdd on an object that
			// already has an ID changes that row.
			IGroupDetails first = alveRix.GroupGet(alveRix.GroupAdd(group, false))[0];
			IGroupDetails second = alveRix.GroupGet(first.GroupID)[0];

			first.GroupName = "Knees and hips";
			alveRix.GroupAdd(first, false);
			second.GroupName = "Hips";
			// first's save has already changed the row, so second, still holding the old state, is
			// refused, and the stored name stays first's.
			Assert.Throws<DBConcurrencyException>(() => alveRix.GroupAdd(second, false));
			Assert.Equal("Knees and hips", alveRix.GroupGet(first.GroupID)[0].GroupName);
		}

		[Fact]
		public void AnUpdateWhoseInsertBreaksTheKeyIsReportedAsFailed()
		{
			string file = NewDatabaseFile();
			OBDA obda = new OBDA();
			obda.InitObDataAdapter(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", "");
			Assert.True(obda.Open());
			// QueryDT returns the link rows as a table; the pair (1, 2) is added twice, so
			// inserting the second breaks the key and Update must return false rather than throw.
			DataTable links = obda.QueryDT("SELECT * FROM luPatientGroups", true);
			links.Rows.Add(1, 2);
			links.Rows.Add(1, 2);
			System.Data.SqlClient.SqlCommand insert = new System.Data.SqlClient.SqlCommand("INSERT INTO luPatientGroups (PatientID, GroupID) VALUES (@PatientID, @GroupID)");
			// Each parameter takes its value from the column of the same name in the row being
			// inserted.
			insert.Parameters.Add("@PatientID", SqlDbType.Int, 4, "PatientID");
			insert.Parameters.Add("@GroupID", SqlDbType.Int, 4, "GroupID");
			Assert.False(obda.Update(links, null, null, insert));
			obda.Close();
		}

		[Fact]
		public void ProductionSearchFindsAPatientByName()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			AddPatient(alveRix, "Berger");
			int patientID = AddPatient(alveRix, "Huber");

			DataSet search = alveRix.ProductionSearchGet();
			// The pattern with * wildcards finds Huber from lower-case text because DataTable
			// comparisons ignore case unless CaseSensitive is set.
			DataRow[] found = search.Tables["PatientDetails"].Select("LastName LIKE '*hub*'");
			Assert.Equal(patientID, (int)found[0]["PatientID"]);
			// The found patient's company has exactly one child through CompanyPatients, because
			// AddPatient gave each patient a company of its own.
			Assert.Single(found[0].GetParentRow("CompanyPatients").GetChildRows("CompanyPatients"));
		}

		[Fact]
		public void LibraryValueSetIsSavedAndLoaded()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			LibraryValueSet set = new LibraryValueSet();
			set.LibraryValueSetType = "Alignment";
			set.LibraryValueSetName = "Standard";
			// One set holds a double and a string; the save request must succeed, and a load
			// request for the same set must return it with both values and their types.
			set.SetValue("Angle", 7.5);
			set.SetValue("Note", "keep");
			LibraryValueSetQueryEventArgs save = new LibraryValueSetQueryEventArgs();
			save.LibraryValueSetsToProcess.Add(set);
			Assert.True(alveRix.LibraryValueSetSaveRequired(save));

			LibraryValueSetQueryEventArgs load = new LibraryValueSetQueryEventArgs();
			load.LibraryValueSetsToProcess.Add(set);
			Assert.True(alveRix.LibraryValueSetLoadRequired(load));
			ILibraryValueSet loaded = load.LibraryValueSetsReturned[0];
			Assert.Equal(7.5, loaded.GetValue("Angle"));
			Assert.Equal("keep", loaded.GetValue("Note"));
		}
	
		// The stand-in's dialect rules that the jobs rest on.

		[Fact]
		public void TechnicianCommandsNamingTheDboSchemaRun()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			ITechnicianDetails technician = alveRix.TechnicianNew();
			technician.LastName = "Maier";
			// The ID from the first add is stored on the object, so the second call updates that
			// row and TechnicianGet still finds one technician, now Meier.
			technician.TechnicianID = alveRix.TechnicianAdd(technician, alveRix.AddressNew(), false);
			technician.LastName = "Meier";
			alveRix.TechnicianAdd(technician, alveRix.AddressNew(), false);
			Assert.Equal("Meier", alveRix.TechnicianGet(null)[0].LastName);
			alveRix.TechnicianDelete(technician);
			// Once the only technician is deleted, the get returns null, not an empty array.
			Assert.Null(alveRix.TechnicianGet(null));
		}

		[Fact]
		public void PatientImagesAreFoundThroughAUnicodeLiteralAndTheGuid()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			IPatientDetails patient = alveRix.PatientGet(AddPatient(alveRix, "Berger"), DateTime.MinValue)[0];
			IImages image = alveRix.ImageNew();
			// The image is tied to the patient only through Owner and OwnerID, which is how
			// ImageGet on the patient finds it.
			image.Owner = "Patient";
			image.OwnerID = patient.PatientID;
			image.ImageByte = new byte[] { 4, 5 };
			Assert.Equal(1, alveRix.ImageAdd(image, false));
			Assert.Equal(new byte[] { 4, 5 }, (byte[])alveRix.ImageGet(patient)[0].ImageByte);
		}

		[Fact]
		public void TextComparesWithoutCaseAsInCompact()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			IJobIndex job = alveRix.JobNew();
			job.PatientID = AddPatient(alveRix, "Berger");
			job.CustomersJobRef = "J-17";
			alveRix.JobAdd(job, alveRix.PatientGet(job.PatientID, DateTime.MinValue)[0], false, false);
			// The job was stored as J-17; the lower-case j-17 must still count as an existing
			// reference, so the check matches without regard to case.
			job.CustomersJobRef = "j-17";
			Assert.True(alveRix.JobRefExists(job));
		}
	}
}
