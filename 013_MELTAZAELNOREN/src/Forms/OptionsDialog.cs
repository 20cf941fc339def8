using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Forms.Tools;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// The program's options (Extras > Options), a tab for each page the program has: the home
	/// company with its address (CompanyDetailsControl), the e-mail and fax choices per job type
	/// (OBEmail, answered by the country-settings plug-ins) and the database (DataBaseOptions). OK
	/// saves every page, the company first, which stays open when its details are not valid; the
	/// database settings take effect at the next start, which reads them.
	/// </summary>
	public class OptionsDialog : DialogFormBase
	{
		/// <summary>
		/// The job types of the plug-ins that OBEmail's lookups ask in turn (008's handler): the
		/// user's own settings, then those of an older installation, then the defaults.
		/// </summary>
		private const string UserSettingsPlugin = "UserSettings";
		private const string CompatibilityPlugin = "Compatibility";
		private const string DefaultPlugin = "Default";

		private IAlveRix alveRix;
		private IApplicationSettings appSettings;
		private OBTranslation translation;
		private ICompanyDetails homeCompany;
		private ReadOnlyCollection<ICountrySettings> countrySettingsPlugins;
		private string emailCountryID;

		private TabControl tabControlOptions;
		private TabPage tabPageCompany;
		private TabPage tabPageEmail;
		private TabPage tabPageDatabase;
		private CompanyDetailsControl companyDetailsControl;
		private OBEmail obEmail;
		private DataBaseOptions dataBaseOptions;

		/// <summary>
		/// The options of the home company (a new one when there is none) in the data layer, of the
		/// settings and of the program's root folder, whose plug-in folder holds the country
		/// settings. jobTypeSummaryTexts lists the job types (JobTypeGroup) for the e-mail page.
		/// </summary>
		public OptionsDialog(IAlveRix alveRix, IApplicationSettings appSettings, OBTranslation translation,
			ICompanyDetails homeCompany, string rootPath, ArrayList jobTypeSummaryTexts)
		{
			InitializeComponent();
			OBLayout.ActivateXPStyle(this);
			this.alveRix = alveRix;
			this.appSettings = appSettings;
			this.translation = translation;
			this.homeCompany = homeCompany != null ? homeCompany : alveRix.CompanyNew();
			countrySettingsPlugins = CountrySettingsPluginHandler.CollecCountrySettingsPlugins(rootPath);

			// The control on the company with its own address rules (phone, mobile and fax optional)
			// and the country it had, which tells whether the address page changed it.
			companyDetailsControl = new CompanyDetailsControl(this.homeCompany, alveRix, translation);
			companyDetailsControl.Location = new Point(8, 8);
			companyDetailsControl.Name = "companyDetailsControl";
			companyDetailsControl.Size = new Size(360, 376);
			companyDetailsControl.TabIndex = 0;
			companyDetailsControl.CompanyTabValidationRequired = true;
			tabPageCompany.Controls.Add(companyDetailsControl);

			obEmail.GetCountrySettings += new EventHandler<CountrySettingsEventArgs>(obEmail_GetCountrySettings);
			obEmail.SaveCountrySettings += new EventHandler<CountrySettingsEventArgs>(obEmail_SaveCountrySettings);
			obEmail.Translation = translation;
			obEmail.HomeCompany = this.homeCompany;
			obEmail.OBRootDir = new DirectoryInfo(rootPath);
			obEmail.JobTypeSummaryTexts = jobTypeSummaryTexts;
			obEmail.MapiUsed = appSettings.GetUserSettingBool("MapiSupport", true);
			InitEmail();

			dataBaseOptions.GetTranslation += new EventHandler<GetTranslationEventArgs>(dataBaseOptions_GetTranslation);
			dataBaseOptions.GetSqlServers += new EventHandler<ListSqlServersEventArgs>(dataBaseOptions_GetSqlServers);
			dataBaseOptions.GetDataBases += new EventHandler<ListSqlServerDatabaseEventArgs>(dataBaseOptions_GetDataBases);
			dataBaseOptions.TestConnection += new EventHandler<TestConnectionEventArgs>(dataBaseOptions_TestConnection);
			dataBaseOptions.AppSettings = appSettings;
			dataBaseOptions.ConnectionParameter = Program.DatabaseConnection(appSettings);
			dataBaseOptions.TranslateUI();
		}

		/// <summary>
		/// Saves every page; false (and the page that is not valid shown) when the company details
		/// are not valid.
		/// </summary>
		private bool SaveOptions()
		{
			if (!companyDetailsControl.SaveCompanyDetails())
			{
				tabControlOptions.SelectedTab = tabPageCompany;
				return false;
			}

			// Reading the flag writes the e-mail fields being edited to the user's settings.
			if (obEmail.SettingsChangedByUser)
			{
				appSettings.SetUserSetting("MapiSupport", obEmail.MapiUsed);
			}
			foreach (ICountrySettings plugin in Plugins())
			{
				IUserCountrySettings userSettings = plugin as IUserCountrySettings;
				if (userSettings != null)
				{
					userSettings.SaveConfigData();
				}
			}

			IDBConnectionParameter connection = dataBaseOptions.ConnectionParameter;
			if (connection.Modified)
			{
				if (connection.DatabaseSystem == (int)DbmsSys.SqlServer)
				{
					appSettings.SetMachineSetting("SQLServer", connection.ServerName);
					appSettings.SetMachineSetting("SQLDatabase", connection.DatabaseName);
				}
				else
				{
					appSettings.SetMachineSetting("SqlCeFilename", connection.DatabaseFilename);
				}
				if (connection.DataBaseConnectionMethod == (int)DbConnectionMethod.SqlConnection)
				{
					appSettings.SetMachineSetting("SQLLogin", connection.DatabaseUser);
					appSettings.SetMachineSetting("SQLPassword", connection.DatabasePasswordEncrypted);
				}
				else if (connection.DataBaseConnectionMethod == (int)DbConnectionMethod.WaConnection)
				{
					appSettings.SetMachineSetting("SQLLogin", "");
					appSettings.SetMachineSetting("SQLPassword", "");
				}
				appSettings.SetMachineSetting("DatabaseSystem", connection.DatabaseSystem);
				appSettings.SetMachineSetting("DatabaseConnectionMethod", connection.DataBaseConnectionMethod);
			}
			appSettings.WriteSettings();
			return true;
		}

		/// <summary>
		/// Fills the e-mail page for the home company's country.
		/// </summary>
		private void InitEmail()
		{
			emailCountryID = homeCompany.CountryID;
			obEmail.InitEmail();
		}

		private ReadOnlyCollection<ICountrySettings> Plugins()
		{
			if (countrySettingsPlugins == null)
			{
				return new ReadOnlyCollection<ICountrySettings>(new ICountrySettings[0]);
			}
			return countrySettingsPlugins;
		}

		private ICountrySettings SelectPlugin(string jobType)
		{
			return CountrySettingsPluginHandler.SelectPlugin(jobType, Plugins());
		}

		/// <summary>
		/// Fills the e-mail page's production info and support address from the plug-ins: each
		/// fills only what is still empty, the plug-in of the job type first, then the one of an
		/// older installation, then the defaults; the user's own settings replace them last. Load
		/// default (ClearUserSettings) deletes the user's settings.
		/// </summary>
		private void obEmail_GetCountrySettings(object sender, CountrySettingsEventArgs e)
		{
			if (e.ClearUserSettings)
			{
				IUserCountrySettings userSettings = SelectPlugin(UserSettingsPlugin) as IUserCountrySettings;
				if (userSettings != null)
				{
					userSettings.ResetConfigData();
				}
				return;
			}
			CountrySettingsPluginHandler.FromJobTypePlugin(SelectPlugin(e.JobType), e.SuppAddr, e.ProdInf, e.JobType, e.CountryID);
			CountrySettingsPluginHandler.FromCompatibilityPlugin(SelectPlugin(CompatibilityPlugin), e.SuppAddr, e.ProdInf, e.JobType, e.CountryID);
			CountrySettingsPluginHandler.FromDefaultPlugin(SelectPlugin(DefaultPlugin), e.SuppAddr, e.ProdInf, e.CountryID);
			CountrySettingsPluginHandler.FromUserSettingsPlugin(SelectPlugin(UserSettingsPlugin), e.SuppAddr, e.ProdInf, e.JobType, e.CountryID);
		}

		private void obEmail_SaveCountrySettings(object sender, CountrySettingsEventArgs e)
		{
			CountrySettingsPluginHandler.UserSettingsPluginSave(SelectPlugin(UserSettingsPlugin), e);
		}

		private void dataBaseOptions_GetTranslation(object sender, GetTranslationEventArgs e)
		{
			if (translation != null)
			{
				e.TransText = translation.GetTranslation(e.TextID, e.TransText);
			}
		}

		/// <summary>
		/// The SQL Servers that SMO finds on the network (none where it cannot look).
		/// </summary>
		private void dataBaseOptions_GetSqlServers(object sender, ListSqlServersEventArgs e)
		{
			try
			{
				DataTable servers = SqlServerUtil.GetServerInfo();
				foreach (DataRow server in servers.Rows)
				{
					e.AddServer(server["Name"].ToString());
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// The databases of a SQL Server, as the page's login sees them.
		/// </summary>
		private void dataBaseOptions_GetDataBases(object sender, ListSqlServerDatabaseEventArgs e)
		{
			IDBConnectionParameter connection = dataBaseOptions.ConnectionParameter;
			string user = "";
			string password = "";
			if (connection.DataBaseConnectionMethod == (int)DbConnectionMethod.SqlConnection)
			{
				user = connection.DatabaseUser;
				password = connection.DatabasePasswordPlain;
			}
			using (SqlServerUtil server = new SqlServerUtil())
			{
				server.InitConnection(e.DataBaseServer, "", user, password);
				if (server.OpenConnection())
				{
					foreach (DataRow database in server.DataBaseList().Rows)
					{
						e.AddDatabase(database["database_name"].ToString());
					}
					server.CloseConnection();
				}
			}
		}

		/// <summary>
		/// Opens the database that the page names through the data layer's adapter.
		/// </summary>
		private void dataBaseOptions_TestConnection(object sender, TestConnectionEventArgs e)
		{
			string dbType = DbmsSys.pocketpc.ToString();
			string user = "";
			string password = "";
			if (e.Dbms == DbmsSys.SqlServer)
			{
				dbType = "sql";
				if (e.ConnectionMethod == DbConnectionMethod.SqlConnection)
				{
					user = e.UserName;
					password = e.PassWord;
				}
			}
			OBDA obda = new OBDA();
			obda.InitObDataAdapter(dbType, e.SqlServerName, e.SqlServerDatabase, user, password);
			e.TestResult = obda.Open();
			obda.Close();
		}

		/// <summary>
		/// The e-mail page follows a country chosen on the company page.
		/// </summary>
		private void tabControlOptions_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControlOptions.SelectedTab == tabPageEmail && homeCompany.CountryID != emailCountryID)
			{
				InitEmail();
			}
		}

		/// <summary>
		/// OK saves; the dialog stays open when that fails. (Mono raises the closing before the
		/// button's Click, .NET after it: both raise it before the dialog is gone.)
		/// </summary>
		private void OptionsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !SaveOptions())
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Closing without OK drops the e-mail choices not yet saved; the plug-ins are let go.
		/// </summary>
		private void OptionsDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			foreach (ICountrySettings plugin in Plugins())
			{
				if (DialogResult != DialogResult.OK && plugin.ConfigData != null)
				{
					plugin.ConfigData.RejectChanges();
				}
				IDisposable disposable = plugin as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			countrySettingsPlugins = null;
		}

		private void InitializeComponent()
		{
			tabControlOptions = new TabControl();
			tabPageCompany = new TabPage();
			tabPageEmail = new TabPage();
			tabPageDatabase = new TabPage();
			obEmail = new OBEmail();
			dataBaseOptions = new DataBaseOptions();
			tabControlOptions.SuspendLayout();
			SuspendLayout();
			// 
			// tabControlOptions
			// 
			tabControlOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabControlOptions.Controls.Add(tabPageCompany);
			tabControlOptions.Controls.Add(tabPageEmail);
			tabControlOptions.Controls.Add(tabPageDatabase);
			tabControlOptions.Location = new Point(8, 8);
			tabControlOptions.Name = "tabControlOptions";
			tabControlOptions.SelectedIndex = 0;
			tabControlOptions.Size = new Size(576, 440);
			tabControlOptions.TabIndex = 0;
			tabControlOptions.SelectedIndexChanged += new EventHandler(tabControlOptions_SelectedIndexChanged);
			// 
			// tabPageCompany
			// 
			tabPageCompany.Name = "tabPageCompany";
			tabPageCompany.Text = "Company";
			// 
			// tabPageEmail
			// 
			tabPageEmail.Controls.Add(obEmail);
			tabPageEmail.Name = "tabPageEmail";
			tabPageEmail.Text = "E-mail";
			// 
			// obEmail
			// 
			obEmail.Location = new Point(4, 4);
			obEmail.Name = "obEmail";
			obEmail.Size = new Size(552, 392);
			obEmail.TabIndex = 0;
			// 
			// tabPageDatabase
			// 
			tabPageDatabase.Controls.Add(dataBaseOptions);
			tabPageDatabase.Name = "tabPageDatabase";
			tabPageDatabase.Text = "Database";
			// 
			// dataBaseOptions
			// 
			dataBaseOptions.Location = new Point(8, 8);
			dataBaseOptions.Name = "dataBaseOptions";
			dataBaseOptions.Size = new Size(400, 355);
			dataBaseOptions.TabIndex = 0;
			// 
			// buttonOK
			// 
			buttonOK.Location = new Point(400, 460);
			// 
			// buttonCancel
			// 
			buttonCancel.Location = new Point(496, 460);
			// 
			// OptionsDialog
			// 
			ClientSize = new Size(592, 496);
			Controls.Add(tabControlOptions);
			Name = "OptionsDialog";
			Text = "Options";
			FormClosing += new FormClosingEventHandler(OptionsDialog_FormClosing);
			FormClosed += new FormClosedEventHandler(OptionsDialog_FormClosed);
			tabControlOptions.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
