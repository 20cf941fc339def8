/*
 * Tests the About plug-ins, the system information form, the refused licence key, the company
 * details in the licence dialog and the licence exception, all with English texts from
 * DataStationText.dat beside the program.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.Vienna.Registration;
using Xunit;

namespace DataStation.Tests
{
	public class HelpTests
	{
		private static OBTranslation Texts()
		{
			return new OBTranslation(Path.Combine(Application.StartupPath, "DataStationText.dat"), "English", true);
		}

		[Fact]
		public void AboutPluginsAreFoundAndBuildTheirDetails()
		{
			AboutPluginLoader loader = new AboutPluginLoader();
			loader.ObRootDir = Application.StartupPath;
			loader.AppDefPath = Application.StartupPath;
			loader.ObTranslation = Texts();

			// Sorting by name fixes the order, so "Data Station" is at index 0 and "ValvoVik" at
			// index 1.
			IAboutPlugin[] plugins = loader.LoadPlugIns().OrderBy(p => p.Name).ToArray();

			Assert.Equal(new[] { "Data Station", "ValvoVik" }, plugins.Select(p => p.Name));
			string dataStation = plugins[0].ProvidedUserControl.Controls.OfType<RichTextBox>().Single().Text;
			// The version shown must be the running application's ProductVersion.
			Assert.Contains("Datastation " + Application.ProductVersion, dataStation);
			Assert.Contains("Manufacturer", dataStation);
			// The elbow plug-in asks the licence library for its product (8): not registered here.
			string elbow = plugins[1].ProvidedUserControl.Controls.OfType<RichTextBox>().Single().Text;
			Assert.Contains("ValvoVik 2010 1.6", elbow);
			Assert.Contains("not registered", elbow);
		}

		[Fact]
		public void SystemInformationListsTheProgramsAssemblies()
		{
			// SystemInfoForm is internal to the program: made by its type, driven through its lists.
			Type formType = typeof(AboutForm).Assembly.GetType("MELTAZA.ELNOREN.Forms.SystemInfoForm");
			// Passing true lets CreateInstance use a non-public constructor. ObTranslation is set
			// before Show.
			using (Form systemInfo = (Form)Activator.CreateInstance(formType, true))
			{
				formType.GetProperty("ObTranslation").SetValue(systemInfo, Texts());
				systemInfo.Show();
				ListView select = (ListView)systemInfo.Controls.Find("listSelect", true).Single();
				ListView info = (ListView)systemInfo.Controls.Find("listInfo", true).Single();

				// Clears the selection, then selects the one entry ending in "Datastation and
				// editors"; listInfo is read after that change. Single throws if there is no such
				// entry or more than one.
				select.SelectedItems.Clear();
				select.Items.Cast<ListViewItem>().Single(i => i.Text.EndsWith("Datastation and editors")).Selected = true;

				string[] assemblies = info.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
				Assert.Contains("DataStation.exe", assemblies);
				Assert.Contains("AssemblyInfo.dll", assemblies);
				Assert.Contains("DataStationDetails.dll", assemblies);
			}
		}

		[Fact]
		public void AnEnteredLicenceKeyIsRefusedAndTheProgramRunsAsStandardEdition()
		{
			WOBR6RUNT licence = SynoRa.InitWrapper();

			// A made-up key and an empty key are both refused.
			Assert.Equal(eRegValidationResult.eRvrRegistrationFailed, licence.DoValidateRegistration("ABCD-1234-EFGH-5678"));
			Assert.Equal(eRegValidationResult.eRvrRegistrationFailed, licence.DoValidateRegistration(""));
			Assert.NotEqual(LicenceExpiryType.NotExpired, licence.DoCheckLicense());
			Assert.Equal(SoftwareEdition.StandardEdition, SynoRa.ValidSoftwareEdition);
		}

		[Fact]
		public void TheLicenceDialogsCompanyDetailsShowTheStoredCompany()
		{
			string file = Path.Combine(Path.GetTempPath(), "ds-help-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			// Both setup steps must report success before a company is added.
			Assert.True(new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus());
			AlveRix alveRix = new AlveRix();
			Assert.True(alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", ""));
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			alveRix.CompanyAdd(company, alveRix.AddressNew(), false);

			// Registration shows the company through this constructor, which reads its address.
			using (CompanyDetailsControl details = new CompanyDetailsControl(alveRix.CompanyGet(null)[0], alveRix, Texts()))
			{
				Assert.Equal("Orthopaedie Nord", details.Controls.Find("textBoxCompanyName", true).Single().Text);
			}
		}

		[Fact]
		public void TheLicenceLibrarysRefusalReachesTheCallerAsItsException()
		{
			// Assert.Throws requires exactly this type, not a subtype of it. It is held in an
			// OBRegistrationException variable, which can hold it only because it derives from
			// that class.
			OBRegistrationException refusal = Assert.Throws<OBRegistrationProductNotRegisteredException>(
				() => SynoRa.GetLicenceInfo(SynoRa.LicenceInfoType.CompanyName));
			Assert.Contains("not registered", refusal.Message);
		}
	}
}
