using System;
using System.Data;
using System.IO;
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
			string file = Path.Combine(Path.GetTempPath(), "ds-test-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			Assert.True(new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus());
			return file;
		}

		static AlveRix Open(string file)
		{
			AlveRix alveRix = new AlveRix();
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
			Assert.True(c.CheckDBStatus());
			Assert.True(c.EnsureDBStatus());
		}

		[Fact]
		public void CompanyGroupAndPatientAreStoredAndReadBack()
		{
			AlveRix alveRix = Open(NewDatabaseFile());
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			company.CustomerNumber = "4711";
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
			Assert.True(alveRix.GroupAddPatient(alveRix.GroupGet(groupID)[0], patient));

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
	}
}
