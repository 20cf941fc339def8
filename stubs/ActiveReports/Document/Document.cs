// Stand-in for ActiveReports (DataDynamics.ActiveReports.Document): the pages of a run report.
// Print hands them on to System.Drawing.Printing (a PrintDocument on the Printer's settings, one
// printed page a page).
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Document
{
	public class Document
	{
		private readonly PagesCollection pages = new PagesCollection();
		private readonly Printer printer = new Printer();

		public Document(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public PagesCollection Pages
		{
			get { return pages; }
		}

		public Printer Printer
		{
			get { return printer; }
		}

		/// <summary>
		/// Prints the pages; with showPrintDialog the user chooses the printer first. True when the
		/// pages went to the printer; false when the user cancelled or printing failed (no
		/// printer, for one).
		/// </summary>
		public bool Print(bool showPrintDialog, bool showStatusDialog)
		{
			return Print(showPrintDialog, showStatusDialog, false);
		}

		public bool Print(bool showPrintDialog, bool showStatusDialog, bool usePrintingThread)
		{
			using (PrintDocument printDocument = new PrintDocument())
			{
				printDocument.DocumentName = Name;
				printDocument.PrinterSettings = printer.PrinterSettings;
				if (showPrintDialog)
				{
					using (PrintDialog dialog = new PrintDialog())
					{
						dialog.Document = printDocument;
						dialog.UseEXDialog = true;
						if (dialog.ShowDialog() != DialogResult.OK)
						{
							return false;
						}
					}
				}
				if (!showStatusDialog)
				{
					printDocument.PrintController = new StandardPrintController();
				}
				int next = 0;
				printDocument.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					// Pages are drawn from the paper's corner, in points (Mono's printer graphics place
					// text wrongly in any other unit).
					e.Graphics.PageUnit = GraphicsUnit.Point;
					pages[next].Draw(e.Graphics, new PointF(-e.PageSettings.HardMarginX * 0.72f, -e.PageSettings.HardMarginY * 0.72f), 72f);
					next++;
					e.HasMorePages = next < pages.Count;
				};
				try
				{
					if (pages.Count > 0)
					{
						printDocument.DefaultPageSettings.PaperSize = Paper(printDocument.PrinterSettings, pages[0]);
						printDocument.Print();
					}
					return pages.Count > 0;
				}
				catch (InvalidPrinterException)
				{
					return false;
				}
				catch (System.ComponentModel.Win32Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// The printer's paper of the page's size, else a paper of that size.
		/// </summary>
		private static PaperSize Paper(PrinterSettings settings, Page page)
		{
			int width = (int)Math.Round(page.Width * 100), height = (int)Math.Round(page.Height * 100);
			foreach (PaperSize paper in settings.PaperSizes)
			{
				if (Math.Abs(paper.Width - width) <= 2 && Math.Abs(paper.Height - height) <= 2)
				{
					return paper;
				}
			}
			return new PaperSize("Report", width, height);
		}
	}
}
