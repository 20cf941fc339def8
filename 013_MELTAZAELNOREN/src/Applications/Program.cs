using System;
using System.Threading;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Forms;

namespace MELTAZA.ELNOREN.Applications
{
	/// <summary>
	/// The program's start: unhandled exceptions go to CustomExceptionHandler, the splash screen
	/// shows while the main window is built, then the main window runs.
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
			splash.Show();
			splash.ChangeProgress("Loading");

			frmMain mainForm = new frmMain();
			exceptionHandler.OBTranslation = frmMain.DSTranslation;
			splash.ChangeProgress("Starting");
			splash.Close();

			Application.Run(mainForm);
		}
	}
}
