using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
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

			IAboutPlugin[] plugins = loader.LoadPlugIns().OrderBy(p => p.Name).ToArray();

			Assert.Equal(new[] { "Data Station", "ValvoVik" }, plugins.Select(p => p.Name));
			string dataStation = plugins[0].ProvidedUserControl.Controls.OfType<RichTextBox>().Single().Text;
			Assert.Contains("Datastation " + Application.ProductVersion, dataStation);
			Assert.Contains("Manufacturer", dataStation);
			// The elbow plug-in asks the licence library for its product (8): not registered here.
			string elbow = plugins[1].ProvidedUserControl.Controls.OfType<RichTextBox>().Single().Text;
			Assert.Contains("ValvoVik 2010 1.6", elbow);
			Assert.Contains("not registered", elbow);
		}

		[Fact]
		public void AnEnteredLicenceKeyIsRefusedAndTheProgramRunsAsStandardEdition()
		{
			WOBR6RUNT licence = SynoRa.InitWrapper();

			Assert.Equal(eRegValidationResult.eRvrRegistrationFailed, licence.DoValidateRegistration("ABCD-1234-EFGH-5678"));
			Assert.Equal(eRegValidationResult.eRvrRegistrationFailed, licence.DoValidateRegistration(""));
			Assert.NotEqual(LicenceExpiryType.NotExpired, licence.DoCheckLicense());
			Assert.Equal(SoftwareEdition.StandardEdition, SynoRa.ValidSoftwareEdition);
		}

		[Fact]
		public void TheLicenceLibrarysRefusalReachesTheCallerAsItsException()
		{
			OBRegistrationException refusal = Assert.Throws<OBRegistrationProductNotRegisteredException>(
				() => SynoRa.GetLicenceInfo(SynoRa.LicenceInfoType.CompanyName));
			Assert.Contains("not registered", refusal.Message);
		}
	}
}
