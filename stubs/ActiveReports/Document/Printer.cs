// Stand-in for ActiveReports (DataDynamics.ActiveReports.Document): the printer a document prints
// on: System.Drawing.Printing's settings.
using System.Drawing.Printing;

namespace DataDynamics.ActiveReports.Document
{
	public class Printer
	{
		private PrinterSettings printerSettings = new PrinterSettings();

		public PrinterSettings PrinterSettings
		{
			get { return printerSettings; }
			set { printerSettings = value; }
		}

		public string PrinterName
		{
			get { return printerSettings.PrinterName; }
			set { printerSettings.PrinterName = value; }
		}
	}
}
