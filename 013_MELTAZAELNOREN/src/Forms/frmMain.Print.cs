using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Printing;
using MELTAZA.TORTALIN.PRINTING.EMG;

namespace MELTAZA.ELNOREN.Forms {
	/// <summary>
	/// The print host: File › Print, Ctrl+P and the Print icon (enabled while the open job's
	/// editors offer printable reports) let the user choose among those reports; each chosen one is
	/// prepared by its editor and filled by its generator on the job's DataBlob and language, with
	/// the header and footer of PrintDS on every page, and previewed through ARPrinting, from which
	/// the user prints. File › Page Setup sets the page that printing uses.
	/// </summary>
	public partial class frmMain {
		#region member variables
		/// <summary>
		/// The generator of each report, by the ID its editor gives it.
		/// </summary>
		private static readonly Dictionary<string, Type> reportGenerators = new Dictionary<string, Type> {
			{ "ZenvaLiaReport", typeof(PrintZenvaLia) },
			{ "MyoSignalReport", typeof(ValvoVikPrinting) }
		};

		/// <summary>
		/// Name of the report into which the pages are put together.
		/// </summary>
		private const string PrintoutReportName = "Printout";

		/// <summary>
		/// The page (paper, margins, printer) that printing uses.
		/// </summary>
		private readonly PrintDocument printPage = new PrintDocument();
		#endregion

		#region print host
		private void InitPrintHost() {
			mnuFilePrint.Click += new EventHandler(mnuFilePrint_Click);
			mnuIconPrint.Click += new EventHandler(mnuFilePrint_Click);
			mnuFile.DropDownOpening += new EventHandler(printHost_MenusOpening);
			obHeaderStrip.TabChanged += new SelectedTabChanged(printHost_TabChanged);
			UpdatePrintMenus();
		}

		/// <summary>
		/// Print and the Print icon serve an open job whose editors have reports to print.
		/// </summary>
		private void UpdatePrintMenus() {
			bool printable = openJob != null && PrintableReports().Count > 0;
			mnuFilePrint.Enabled = printable;
			mnuIconPrint.Enabled = printable;
		}

		/// <summary>
		/// The reports the open job's editors offer and a generator fills, in their display order.
		/// </summary>
		private List<PrintableReportDetails> PrintableReports() {
			List<PrintableReportDetails> reports = new List<PrintableReportDetails>();
			foreach (Editor editor in jobEditors) {
				PrintableReportDetails[] offered = editor.GetPrintableReportDetails();
				if (offered != null) {
					foreach (PrintableReportDetails report in offered) {
						if (reportGenerators.ContainsKey(report.ReportID)) {
							reports.Add(report);
						}
					}
				}
			}
			reports.Sort(delegate(PrintableReportDetails a, PrintableReportDetails b) { return a.SelectionDisplayOrder.CompareTo(b.SelectionDisplayOrder); });
			return reports;
		}

		/// <summary>
		/// Prints the reports of the open job that the user chooses: each is prepared by its editor
		/// (which may ask the user for its settings) and its generator run; the preview shows
		/// them, and the user prints from there. Changing the page in the preview previews again.
		/// </summary>
		public void PrintJobReports() {
			CommitShownEditor();
			List<PrintableReportDetails> reports = PrintableReports();
			if (reports.Count == 0) {
				return;
			}
			List<PrintableReportDetails> chosen;
			using (PrintReportSelection selection = new PrintReportSelection(reports, mnuFilePrint.Text)) {
				if (selection.ShowDialog(this) != DialogResult.OK) {
					return;
				}
				chosen = selection.SelectedReports;
			}
			bool pageChanged;
			do {
				pageChanged = false;
				List<Type> generators = new List<Type>();
				string language = DSTranslation.CurrentLanguage;
				foreach (PrintableReportDetails report in chosen) {
					if (report.Prepare() && !generators.Contains(reportGenerators[report.ReportID])) {
						generators.Add(reportGenerators[report.ReportID]);
						language = report.ResponsibleEditor.Language;
					}
				}
				if (generators.Count == 0) {
					return;
				}
				using (ARPrinting printer = new ARPrinting()) {
					printer.PrintDocument = printPage;
					if (PreparePrintout(printer, generators, language)) {
						printer.PreviewCaptionTranslate(mnuFilePrint.Text);
						printer.Preview();
						pageChanged = printer.PageSettingsChanged;
					}
					else {
						MessageBox.Show(this, "There is nothing to print.", mnuFilePrint.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			} while (pageChanged);
		}

		/// <summary>
		/// Fills the job's reports with the generators given and PrintDS's headers and footers,
		/// and puts them together, page by page, into the printer's current report. False when
		/// the generators gave no report.
		/// </summary>
		private bool PreparePrintout(ARPrinting printer, List<Type> generators, string language) {
			ArrayList reports = new ArrayList();
			foreach (Type type in generators) {
				IPrintDataBlob generator = (IPrintDataBlob)Activator.CreateInstance(type);
				generator.Language = language;
				generator.DataBlob = openJobBlob;
				generator.ARPrinting = printer;
				ArrayList generated = generator.PrepareReports();
				if (generated != null) {
					reports.AddRange(generated);
				}
			}
			if (reports.Count == 0) {
				return false;
			}
			PrintDS bands = new PrintDS(language);
			bands.DataBlob = openJobBlob;
			bands.ARPrinting = printer;
			bands.PrintoutType = PrintoutType.Final;
			bands.PatientAddressDetails = ParentAddress(ParentDataLevel.PatientLevel);
			bands.CompanyAddressDetails = ParentAddress(ParentDataLevel.CompanyLevel);
			bands.PrepareReports();
			CollatePrintout(printer, bands, reports, PageLength(printer));
			return true;
		}

		/// <summary>
		/// The printable length of a page in inches: the paper within the margins of the printer
		/// (the whole paper where there is no printer, as ARPrinting prints then).
		/// </summary>
		private double PageLength(ARPrinting printer) {
			double length = printer.PaperHeight;
			if (printer.PrintDriverInstalled()) {
				length -= (printPage.DefaultPageSettings.Margins.Top + printPage.DefaultPageSettings.Margins.Bottom) / 100d;
			}
			return length;
		}

		/// <summary>
		/// Puts the reports one below the other into a new current report, below the first page's
		/// header and above its footer; a report that does not fit below the others goes onto the
		/// next page, under the following pages' header. Each page ends with its footer.
		/// </summary>
		private static void CollatePrintout(ARPrinting printer, PrintDS bands, ArrayList reports, double pageLength) {
			printer.ReportCreate(PrintoutReportName);
			printer.ReportSetCurrent(PrintoutReportName);
			int page = 0;
			double pageTop = 0;
			printer.CopyAll(bands.FirstPageHeader.ReportName, pageTop);
			double next = pageTop + bands.FirstPageHeader.ReportLength;
			double firstOnPage = next;
			foreach (ReportDetails report in reports) {
				ReportDetails footer = page == 0 ? bands.FirstPageFooter : bands.FollowingPageFooter;
				if (next > firstOnPage && next + report.ReportLength > pageTop + pageLength - footer.ReportLength) {
					printer.CopyAll(footer.ReportName, pageTop + pageLength - footer.ReportLength);
					page++;
					pageTop = page * pageLength;
					printer.CopyAll(bands.FollowingPageHeader.ReportName, pageTop);
					next = pageTop + bands.FollowingPageHeader.ReportLength;
					firstOnPage = next;
				}
				printer.CopyAll(report.ReportName, next);
				next += report.ReportLength;
			}
			ReportDetails lastFooter = page == 0 ? bands.FirstPageFooter : bands.FollowingPageFooter;
			printer.CopyAll(lastFooter.ReportName, pageTop + pageLength - lastFooter.ReportLength);
		}

		/// <summary>
		/// The stored address of the job's patient or company, or null.
		/// </summary>
		private IAddressDetails ParentAddress(ParentDataLevel level) {
			object addressID = openJobBlob.GetParentValue(level, "AddressID");
			if (alveRix == null || !(addressID is int) || (int)addressID < 0) {
				return null;
			}
			IAddressDetails[] addresses = alveRix.AddressGet((int)addressID);
			return addresses != null && addresses.Length == 1 ? addresses[0] : null;
		}

		/// <summary>
		/// Lets the user set the page that printing uses (where a printer is installed).
		/// </summary>
		private void ShowPageSetup() {
			if (PrinterSettings.InstalledPrinters.Count == 0) {
				MessageBox.Show(this, "No printer is installed.", mnuFilePageSetup.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			try {
				using (PageSetupDialog dialog = new PageSetupDialog()) {
					dialog.EnableMetric = true;
					dialog.Document = printPage;
					dialog.AllowOrientation = false;
					dialog.AllowMargins = true;
					dialog.AllowPaper = true;
					dialog.AllowPrinter = true;
					dialog.ShowDialog(this);
				}
			}
			catch (InvalidPrinterException ex) {
				MessageBox.Show(this, ex.Message, mnuFilePageSetup.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion

		#region print host events
		private void mnuFilePrint_Click(object sender, EventArgs e) {
			PrintJobReports();
		}

		private void printHost_MenusOpening(object sender, EventArgs e) {
			UpdatePrintMenus();
		}

		private void printHost_TabChanged(object sender, string tabName) {
			UpdatePrintMenus();
		}
		#endregion
	}
}
