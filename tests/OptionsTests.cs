/*
 * Exercises the options dialog, the database backup dialog and the country-settings plug-ins
 * against a fresh store for each test. The constructor creates an SQL CE database named after the
 * per-test name and adds a home company with country AT. It also opens ApplicationSettings on a
 * config file of the same name, and Dispose removes those files again. Dialog tests open
 * OptionsDialog through Open or Reopen and drive it inside Run, whose timers act once the dialog
 * is visible and collect the text of each message box. Plug-in tests load the plug-ins found in
 * the base directory through CountrySettingsPluginHandler and read their results back into
 * ProductionInfo objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// Extras > Options on a fresh database with a home company in Austria, settings in a file of
	/// their own, and the country-settings plug-ins built beside the program.
	/// </summary>
	public class OptionsTests : IDisposable
	{
		/// <summary>
		/// Loaded once for all tests from DataStationText.dat in the base directory, in English;
		/// every dialog opened here is translated from this one instance.
		/// </summary>
		static readonly OBTranslation texts = new OBTranslation(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataStationText.dat"), "English", true);
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own name; it keys the
		/// database file, the settings config file and the temporary folders.
		/// </summary>
		readonly string name = "ds-test-" + Guid.NewGuid().ToString("N");
		readonly string databaseFile;
		readonly AlveRix alveRix = new AlveRix();
		/// <summary>
		/// Not readonly because Reopen replaces it with settings read again from the files.
		/// </summary>
		ApplicationSettings settings;

		public OptionsTests()
		{
			// InitDatabase below takes the folder and the file name separately, so both are built
			// from the same temp path and name.
			databaseFile = Path.Combine(Path.GetTempPath(), name + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = databaseFile;
			// EnsureDBStatus creates the database file from the schema before InitDatabase opens
			// it.
			Assert.True(new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus());
			Assert.True(alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetTempPath(), name + ".sdf", "", ""));
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			company.CustomerNumber = "47110";
			company.CountryID = "AT";
			IAddressDetails address = alveRix.AddressNew();
			address.Address = "Hauptstrasse 1";
			address.City = "Wien";
			address.Country = "AT";
			address.Email = "info@example.org";
			address.AddressType = 2;
			// This is the only company, so Open's CompanyGet(null)[0] and the checks that read the
			// first company all mean this one.
			alveRix.CompanyAdd(company, address, false);
			settings = new ApplicationSettings(typeof(OptionsDialog).Assembly.GetName(), name + ".config");
			// The user country settings file has one fixed path for all tests, not keyed by name.
			// It is deleted here and in Dispose so each test starts without it; File.Delete does
			// not throw when the file is missing.
			File.Delete(UserCountrySettingsFile);
		}

		public void Dispose()
		{
			// The config file is removed from both the all-users and the current-user folders, as
			// the settings may have written to either.
			File.Delete(Path.Combine(settings.PathAllUsers, name + ".config"));
			File.Delete(Path.Combine(settings.PathCurrentUser, name + ".config"));
			File.Delete(UserCountrySettingsFile);
			File.Delete(databaseFile);
		}

		static string UserCountrySettingsFile
		{
			get { return Path.Combine(Application.UserAppDataPath, "CountrySettingsUser.config"); }
		}

		/// <summary>
		/// The options as the main window opens them, with C-Soft as a job type that is ordered.
		/// </summary>
		OptionsDialog Open()
		{
			// The one job type handed to the dialog; it is the C-Soft type whose order address the
			// Email tests edit and the plug-in tests look up.
			JobTypeGroup cSoft = new JobTypeGroup();
			cSoft.JobTypeName = "C-Soft";
			cSoft.Orderable = true;
			return new OptionsDialog(alveRix, settings, texts, alveRix.CompanyGet(null)[0], AppDomain.CurrentDomain.BaseDirectory, new ArrayList { cSoft });
		}

		/// <summary>
		/// The options opened again on the settings as their files now hold them.
		/// </summary>
		OptionsDialog Reopen()
		{
			// A new ApplicationSettings reads the config files again, so the reopened dialog shows
			// what was written to disk, not what a live object still holds.
			settings = new ApplicationSettings(typeof(OptionsDialog).Assembly.GetName(), name + ".config");
			return Open();
		}

		/// <summary>
		/// Shows the dialog modally and does what the user does in it; it is cancelled if still open
		/// then. Returns the texts of the message boxes shown meanwhile (each is closed).
		/// </summary>
		static List<string> Run(Form dialog, Action<Form> user)
		{
			// ShowDialog blocks in a modal message loop, and both timers tick inside that loop.
			List<string> shown = new List<string>();
			using (Timer boxes = new Timer())
			using (Timer start = new Timer())
			{
				boxes.Interval = 50;
				// Each tick records and closes at most one visible message box. Its text is read
				// from the private msgbox_text field because the form offers no public way to get
				// it.
				boxes.Tick += delegate {
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
					if (box != null) {
						shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
						box.Close();
					}
				};
				start.Interval = 50;
				start.Tick += delegate {
					if (dialog.Visible) {
						// Stopped before the user action runs, so the action runs only once even
						// though its clicks pump messages and the timer could tick again.
						start.Stop();
						user(dialog);
						// If the action did not close the dialog, Close ends ShowDialog. A modal
						// form closed this way gets DialogResult.Cancel, which the validation test
						// expects.
						if (dialog.Visible && dialog.DialogResult == DialogResult.None)
							dialog.Close();
					}
				};
				boxes.Start();
				start.Start();
				dialog.ShowDialog();
			}
			return shown;
		}

		static T Find<T>(Control c, string name) where T : Control
		{
			// The search is recursive through nested controls and takes the first match; First
			// throws if nothing has that name.
			return (T)c.Controls.Find(name, true).First();
		}

		static void Tab(Form dialog, string page)
		{
			TabControl tabs = Find<TabControl>(dialog, "tabControlOptions");
			tabs.SelectedTab = Find<TabPage>(dialog, page);
		}

		static void OK(Form dialog)
		{
			Find<Button>(dialog, "buttonOK").PerformClick();
		}

		[Fact]
		public void TheCompanyTabSavesTheHomeCompanyInTheDatabase()
		{
			using (OptionsDialog dialog = Open())
			{
				// An empty list means OK closed the dialog without showing any message box.
				Assert.Empty(Run(dialog, d => { Find<TextBox>(d, "textBoxCompanyName").Text = "Orthopaedie Sued"; OK(d); }));
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
			Assert.Equal("Orthopaedie Sued", alveRix.CompanyGet(null)[0].CompanyName);
			using (OptionsDialog dialog = Reopen())
				Assert.Equal("Orthopaedie Sued", Find<TextBox>(dialog, "textBoxCompanyName").Text);
		}

		[Fact]
		public void TheEmailTabKeepsTheUsersOrderAddressOfAJobTypeAndTheMapiChoice()
		{
			using (OptionsDialog dialog = Open())
			{
				Run(dialog, d => {
					Tab(d, "tabPageEmail");
					// The address box is edited only after buttonEditAddress has been clicked.
					Find<Button>(d, "buttonEditAddress").PerformClick();
					Find<TextBox>(d, "textBoxEmailAddress").Text = "orders@example.org";
					Find<RadioButton>(d, "radioButtonNonMapi").PerformClick();
					OK(d);
				});
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
			// Saving the Email page is what creates the per-user country settings file.
			Assert.True(File.Exists(UserCountrySettingsFile));
			using (OptionsDialog dialog = Reopen())
			{
				Assert.Equal("orders@example.org", Find<TextBox>(dialog, "textBoxEmailAddress").Text);
				Assert.False(Find<OBEmail>(dialog, "obEmail").MapiUsed);
			}
		}

		[Fact]
		public void AnAddressEditedOnTheEmailTabKeepsTheJobTypesOrderConfirmation()
		{
			// The user plug-in is seeded with a saved AT row for C-Soft before the dialog opens.
			// The last string is the order-confirmation value that the assert below reads back as
			// "true".
			IUserCountrySettings user = (IUserCountrySettings)CountrySettingsPluginHandler.SelectPlugin("UserSettings", CountrySettingsPluginHandler.CollecCountrySettingsPlugins(AppDomain.CurrentDomain.BaseDirectory));
			user.AddSettings("C-Soft", "AT", "DigitalAndPrint", "Orders", "orders@example.at", "", "", "false", "true");
			user.SaveConfigData();
			using (OptionsDialog dialog = Open())
				Run(dialog, d => {
					Tab(d, "tabPageEmail");
					Find<Button>(d, "buttonEditAddress").PerformClick();
					Find<TextBox>(d, "textBoxEmailAddress").Text = "new@example.at";
					OK(d);
				});
			// A fresh plug-in collection reads the saved file, so the check sees what the dialog
			// wrote. The Deliverables value matches the seeded row's DigitalAndPrint.
			ProductionInfo saved = new ProductionInfo();
			saved.Deliverables = DeliverablesType.DigitalAndPrint;
			((IUserCountrySettings)CountrySettingsPluginHandler.SelectPlugin("UserSettings", CountrySettingsPluginHandler.CollecCountrySettingsPlugins(AppDomain.CurrentDomain.BaseDirectory))).GetSettings("AT", "C-Soft", saved, new SupportAddress());
			Assert.Equal("new@example.at", saved.EmailAddress);
			// The comparison ignores case, so any casing of "true" that the plug-in writes passes.
			Assert.Equal("true", saved.OrderConfirmation, true);
		}

		[Fact]
		public void TheDatabaseTabNamesTheDatabaseOfTheNextStart()
		{
			// The file need not exist; only the name stored for the next start is checked.
			string other = Path.Combine(Path.GetTempPath(), name + "-other.sdf");
			using (OptionsDialog dialog = Open())
				Run(dialog, d => { Tab(d, "tabPageDatabase"); Find<TextBox>(d, "textBoxSqlCEFileName").Text = other; OK(d); });
			using (OptionsDialog dialog = Reopen())
				Assert.Equal(other, Find<TextBox>(dialog, "textBoxSqlCEFileName").Text);
			Assert.Equal(other, Program.DatabaseConnection(settings).DatabaseFilename);
			// Program.DatabaseConnection builds its parameters from the stored settings, and a
			// stored SqlCe file name makes the system SqlServerCe.
			Assert.Equal((int)DbmsSys.SqlServerCe, Program.DatabaseConnection(settings).DatabaseSystem);
		}

		[Fact]
		public void MistakesAreShownByThePagesThatCheckThemAndNothingIsSaved()
		{
			List<string> shown;
			using (OptionsDialog dialog = Open())
			{
				// OK fails because of the bad name and e-mail, so the dialog stays open and the
				// Database page can still be used. Testing a missing file and then an existing
				// file shows one box each.
				shown = Run(dialog, d => {
					Find<TextBox>(d, "textBoxCompanyName").Text = " A ";
					Find<TextBox>(d, "textBoxEmail").Text = "info@example";
					OK(d);
					Tab(d, "tabPageDatabase");
					Find<TextBox>(d, "textBoxSqlCEFileName").Text = databaseFile + ".missing";
					Find<Button>(d, "buttonTestConnection").PerformClick();
					Find<TextBox>(d, "textBoxSqlCEFileName").Text = databaseFile;
					Find<Button>(d, "buttonTestConnection").PerformClick();
				});
				Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
			}
			Assert.Equal(3, shown.Count);
			// Both codes sit in the first box: one message reports every mistake found on the
			// company page.
			Assert.Contains("11105", shown[0]);
			Assert.Contains("30208", shown[0]);
			Assert.Contains("13139", shown[1]);
			Assert.Contains("13138", shown[2]);
			Assert.Equal("Orthopaedie Nord", alveRix.CompanyGet(null)[0].CompanyName);
			// An empty SqlCeFilename machine setting shows that the failed OK saved nothing.
			Assert.Equal("", settings.GetMachineSetting("SqlCeFilename"));
		}

		[Fact]
		public void TheLocalDatabaseIsBackedUpAndRestored()
		{
			string backup = Path.Combine(Path.GetTempPath(), name + ".bak");
			{
				// The settings hold no SqlCe file name yet, so the connection's file name is set
				// to this test's database by hand. The dialog is shown modelessly, so each button
				// click runs to the end before the next line.
				DataBaseBackup dialog = new DataBaseBackup(Program.DatabaseConnection(settings), settings);
				dialog.ConnectionParameter.DatabaseFilename = databaseFile;
				dialog.TranslateUI();
				dialog.Show();
				Find<TextBox>(dialog, "textBoxBackupFile").Text = backup;
				Find<Button>(dialog, "buttonBackup").PerformClick();
				Assert.True(File.Exists(backup));

				ICompanyDetails later = alveRix.CompanyNew();
				later.CompanyName = "Added after the backup";
				later.CustomerNumber = "12345";
				alveRix.CompanyAdd(later, alveRix.AddressNew(), false);
				// Two companies now, so after the restore a single company proves that the
				// backup's contents came back.
				Assert.Equal(2, alveRix.CompanyGet(null).Length);

				Find<Button>(dialog, "buttonRestore").PerformClick();
				dialog.Dispose();
			}
			Assert.Equal("Orthopaedie Nord", alveRix.CompanyGet(null).Single().CompanyName);
			// The restore leaves a .bak copy of the replaced database beside it, which the test
			// removes.
			Assert.True(File.Exists(Path.ChangeExtension(databaseFile, ".bak")));
			File.Delete(backup);
			File.Delete(Path.ChangeExtension(databaseFile, ".bak"));
		}

		[Fact]
		public void CompanyNameCustomerNumberAndEmailFollowTheCompanyRules()
		{
			using (OptionsDialog dialog = Open())
			{
				CompanyDetailsControl company = Find<CompanyDetailsControl>(dialog, "companyDetailsControl");
				// Fills the three boxes and returns how many mistakes CompanyDetailsControlValid
				// reports. Each bad case below breaks exactly one rule: surrounding spaces, nine
				// digits where eight pass, a mail domain without a dot, or an empty e-mail.
				Func<string, string, string, int> mistakes = (companyName, number, email) => {
					Find<TextBox>(company, "textBoxCompanyName").Text = companyName;
					Find<TextBox>(company, "textBoxCustomerNumber").Text = number;
					Find<TextBox>(company, "textBoxEmail").Text = email;
					return company.CompanyDetailsControlValid().Count;
				};
				Assert.Equal(0, mistakes("AB", "12345", "a.b@example.org"));
				Assert.Equal(0, mistakes("AB", "12345678", "a@b.example.at"));
				Assert.Equal(1, mistakes(" A ", "12345", "a.b@example.org"));
				Assert.Equal(1, mistakes("AB", " 1234 ", "a.b@example.org"));
				Assert.Equal(1, mistakes("AB", "123456789", "a.b@example.org"));
				Assert.Equal(1, mistakes("AB", "12345", "info@example"));
				Assert.Equal(1, mistakes("AB", "12345", ""));
			}
		}

		[Fact]
		public void TheEmailPageShowsTheSettingsOfTheCountryChosenOnTheCompanyPage()
		{
			string[] seen = new string[2];
			using (OptionsDialog dialog = Open())
			{
				Action<string> country = id => {
					Tab(dialog, "tabPageCompany");
					ComboBox countries = Find<ComboBox>(dialog, "comboBoxCountry");
					// After the RegionInfo item is selected, OnLeave is raised by reflection as if
					// focus had moved off the box. DoEvents then lets the queued work run before
					// the Email page is shown.
					countries.SelectedItem = countries.Items.Cast<System.Globalization.RegionInfo>().First(r => r.TwoLetterISORegionName == id);
					typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(countries, new object[] { EventArgs.Empty });
					Application.DoEvents();
					Tab(dialog, "tabPageEmail");
				};
				Run(dialog, d => {
					Tab(d, "tabPageEmail");
					Find<Button>(d, "buttonEditAddress").PerformClick();
					Find<TextBox>(d, "textBoxEmailAddress").Text = "orders@example.at";
					country("DE");
					seen[0] = Find<TextBox>(d, "textBoxEmailAddress").Text;
					country("AT");
					seen[1] = Find<TextBox>(d, "textBoxEmailAddress").Text;
				});
			}
			// The edited AT address is kept in memory while DE shows none. Switching back to AT
			// brings the edit back.
			Assert.Equal(new[] { "", "orders@example.at" }, seen);
			// Cancelled: nothing of it was written.
			Assert.False(File.Exists(UserCountrySettingsFile));
		}

		[Fact]
		public void CountrySettingsPlugInsAreChosenByTheirJobType()
		{
			var plugins = CountrySettingsPluginHandler.CollecCountrySettingsPlugins(AppDomain.CurrentDomain.BaseDirectory);
			// Exactly three plug-ins are built beside the program, listed here by job type.
			Assert.Equal(new[] { "Compatibility", "Default", "UserSettings" }, plugins.Select(p => p.SupportedJobType).OrderBy(t => t));
			// "DEFAULT" finds the Default plug-in, so the job type is matched without regard to
			// case; C-Soft has no plug-in of its own.
			Assert.Equal("Default", CountrySettingsPluginHandler.SelectPlugin("DEFAULT", plugins).SupportedJobType);
			Assert.Null(CountrySettingsPluginHandler.SelectPlugin("C-Soft", plugins));

			ICountrySettings user = CountrySettingsPluginHandler.SelectPlugin("UserSettings", plugins);
			((IUserCountrySettings)user).AddSettings("C-Soft", "AT", "DigitalAndPrint", "Orders", "orders@example.at", "", "", "true", "False");
			ProductionInfo forAustria = new ProductionInfo();
			forAustria.Deliverables = DeliverablesType.DigitalAndPrint;
			ProductionInfo forGermany = new ProductionInfo();
			forGermany.Deliverables = DeliverablesType.DigitalAndPrint;
			CountrySettingsPluginHandler.FromUserSettingsPlugin(user, new SupportAddress(), forAustria, "C-Soft", "AT");
			// No DE row exists, so Germany gets an empty address and a fax value of "false".
			CountrySettingsPluginHandler.FromUserSettingsPlugin(user, new SupportAddress(), forGermany, "C-Soft", "DE");
			Assert.Equal("orders@example.at", forAustria.EmailAddress);
			Assert.Equal("true", forAustria.SendOrderAsFax);
			Assert.Equal("", forGermany.EmailAddress);
			Assert.Equal("false", forGermany.SendOrderAsFax);
			// RejectChanges drops the row added in memory; nothing was saved to the file.
			user.ConfigData.RejectChanges();
		}

		[Fact]
		public void TheFaxSettingOfTheCountrysRowIsTakenForTheOrders()
		{
			ICountrySettings defaults = CountrySettingsPluginHandler.SelectPlugin("Default", CountrySettingsPluginHandler.CollecCountrySettingsPlugins(AppDomain.CurrentDomain.BaseDirectory));
			// The Default plug-in's data nests JobType, then Country, then an OTS element holding
			// the address and the fax flags.
			defaults.ConfigData.ReadXml(new StringReader("<CountrySettings><JobType Type=\"Default\"><Country ID=\"AT\"><OTS><emailAddress>orders@example.at</emailAddress>"
				+ "<FaxAllowed>true</FaxAllowed><SendOrderAsFax>true</SendOrderAsFax></OTS></Country></JobType></CountrySettings>"));
			ProductionInfo forAustria = new ProductionInfo();
			CountrySettingsPluginHandler.FromDefaultPlugin(defaults, new SupportAddress(), forAustria, "AT");
			Assert.Equal("orders@example.at", forAustria.EmailAddress);
			Assert.Equal("true", forAustria.SendOrderAsFax);
		}

		[Fact]
		public void TheOrderConfirmationOfTheCountrysRowIsTakenForTheOrders()
		{
			string root = Path.Combine(Path.GetTempPath(), name);
			Directory.CreateDirectory(root);
			try
			{
				// The Compatibility plug-in reads CountrySettings.config from its ObRootPath, with
				// Country outside JobType and deliverables as an attribute.
				File.WriteAllText(Path.Combine(root, "CountrySettings.config"), "<CountrySettings><Country ID=\"AT\"><JobType Type=\"C-Soft\" deliverables=\"ots\">"
					+ "<emailAddress>orders@example.at</emailAddress><orderConfirmation>true</orderConfirmation></JobType></Country></CountrySettings>");
				ICountrySettings older = CountrySettingsPluginHandler.SelectPlugin("Compatibility", CountrySettingsPluginHandler.CollecCountrySettingsPlugins(AppDomain.CurrentDomain.BaseDirectory));
				older.ObRootPath = new DirectoryInfo(root);
				ProductionInfo forAustria = new ProductionInfo();
				CountrySettingsPluginHandler.FromCompatibilityPlugin(older, new SupportAddress(), forAustria, "C-Soft", "AT");
				Assert.Equal("orders@example.at", forAustria.EmailAddress);
				Assert.Equal("true", forAustria.OrderConfirmation);
			}
			finally
			{
				// Runs even when an assert fails, so the temporary root folder never stays behind.
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void ATruncatedFileOfTheUsersCountrySettingsLeavesTheUserPlugInLoaded()
		{
			File.WriteAllText(UserCountrySettingsFile, "<CountrySettings><Settings><JobType>C-So");
			var plugins = CountrySettingsPluginHandler.CollecCountrySettingsPlugins(AppDomain.CurrentDomain.BaseDirectory);
			// Loading the broken XML does not remove the UserSettings plug-in from the collection.
			Assert.NotNull(CountrySettingsPluginHandler.SelectPlugin("UserSettings", plugins));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ABackupIntoAFolderThatCannotBeMadeFailsOnTheResultLine(bool refused)
		{
			using (DataBaseBackup dialog = new DataBaseBackup(Program.DatabaseConnection(settings), settings))
			{
				dialog.ConnectionParameter.DatabaseFilename = databaseFile;
				dialog.TranslateUI();
				dialog.Show();
				// The folder would lie under the database file, or under /sys, where the system
				// refuses to make a folder even for root.
				Find<TextBox>(dialog, "textBoxBackupFile").Text = Path.Combine(Path.Combine(refused ? "/sys/" + name : databaseFile, "Backup"), name + ".bak");
				Find<Button>(dialog, "buttonBackup").PerformClick();
				// The failure is reported on the result label, not in a message box.
				Assert.StartsWith("Failed: backup", Find<Label>(dialog, "labelResult").Text);
			}
		}
	}
}
