using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.Vienna.Registration;

namespace MELTAZA.ELNOREN.Applications
{
	/// <summary>
	/// The program's start: unhandled exceptions go to CustomExceptionHandler, the splash screen
	/// (the program's version and licence) shows while the database is opened and the main window
	/// is built, then the main window runs (with its Debug menu when the command line holds the
	/// switch /debug).
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			CustomExceptionHandler exceptionHandler = new CustomExceptionHandler();
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += new ThreadExceptionEventHandler(exceptionHandler.OnThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(exceptionHandler.OnUnhandledException);

			SplashScreen splash = new SplashScreen("DataStation", 2);
			splash.ApplicationVersion = "Version " + Application.ProductVersion;
			ShowLicence(splash);
			splash.Show();
			splash.ChangeProgress("Loading");

			splash.ChangeProgress("Database");
			frmMain mainForm = new frmMain(OpenDatabase());
			mainForm.DebugMenuVisible = Array.Exists(args, delegate(string arg) { return string.Equals(arg, "/debug", StringComparison.OrdinalIgnoreCase); });
			exceptionHandler.OBTranslation = frmMain.DSTranslation;
			splash.ChangeProgress("Starting");
			splash.Close();

			Application.Run(mainForm);
		}

		/// <summary>
		/// The splash screen's licence lines: to whom the licence library says the program is
		/// licensed, or that it is not licensed and why, where the library refuses.
		/// </summary>
		private static void ShowLicence(SplashScreen splash)
		{
			try
			{
				splash.LicencedToName = SynoRa.GetLicenceInfo(SynoRa.LicenceInfoType.UserName);
				splash.LicencedToCompanyName = SynoRa.GetLicenceInfo(SynoRa.LicenceInfoType.CompanyName);
				splash.LicencedToCustomerNumber = SynoRa.GetLicenceInfo(SynoRa.LicenceInfoType.CustomerNumber);
				splash.LicencedTo = "Licensed to";
				splash.LicenceWarning = "";
			}
			catch (OBRegistrationException ex)
			{
				splash.LicencedTo = "Not licensed";
				splash.LicencedToName = "";
				splash.LicencedToCompanyName = "";
				splash.LicencedToCustomerNumber = "";
				splash.LicenceWarning = ex.Message;
			}
		}

		/// <summary>
		/// The SQL Server Compact file that the program uses where the machine settings name none:
		/// DataStation.sdf in EvvoDor\DataBase of the common application data folder.
		/// </summary>
		internal static string DefaultDatabaseFile
		{
			get
			{
				return Path.Combine(Path.Combine(Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "EvvoDor"), "DataBase"), "DataStation.sdf");
			}
		}

		/// <summary>
		/// The data layer on the database that the machine settings name: SQL Server, or by default
		/// the SQL Server Compact file DataStation.sdf in EvvoDor\DataBase of the common application
		/// data folder (where the database options look for it), created or brought up to the schema
		/// first.
		/// </summary>
		private static IAlveRix OpenDatabase()
		{
			DBConnectionParameter connection = DatabaseConnection(new ApplicationSettings(Assembly.GetExecutingAssembly().GetName()));
			string dbType = "sql";
			if (connection.DatabaseSystem != (int)DbmsSys.SqlServer)
			{
				Directory.CreateDirectory(connection.ServerName);
				new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus();
				dbType = DbmsSys.pocketpc.ToString();
			}
			AlveRix alveRix = new AlveRix();
			alveRix.InitDatabase(dbType, connection.ServerName, connection.DatabaseName, connection.DatabaseUser, connection.DatabasePasswordPlain);
			return alveRix;
		}

		/// <summary>
		/// The database that the machine settings name (the options' database page changes them).
		/// </summary>
		public static DBConnectionParameter DatabaseConnection(IApplicationSettings settings)
		{
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseSystem = settings.getMachineSettingInt("DatabaseSystem", (int)DbmsSys.SqlServerCe);
			connection.DatabaseFilename = settings.GetMachineSetting("SqlCeFilename", DefaultDatabaseFile);
			connection.ServerName = settings.GetMachineSetting("SQLServer");
			connection.DatabaseName = settings.GetMachineSetting("SQLDatabase");
			connection.DatabaseUser = settings.GetMachineSetting("SQLLogin");
			connection.DatabasePasswordEncrypted = settings.GetMachineSetting("SQLPassword");
			connection.DataBaseConnectionMethod = settings.getMachineSettingInt("DatabaseConnectionMethod", (int)DbConnectionMethod.DefaultConnection);
			connection.Modified = false;
			return connection;
		}
	}
}
