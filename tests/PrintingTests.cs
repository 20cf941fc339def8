using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Printing;
using MELTAZA.TORTALIN.ValvoVik.Editors;
using MELTAZA.TORTALIN.PRINTING.EMG;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// Printing a job's reports: the print host of the main window, the generators (PrintDS's
	/// headers and footers, the knee's PrintZenvaLia, the elbow's EMG report, PrintJob's B1 order
	/// items) filling the layouts beside the program through ARPrinting, read back with
	/// ARPrinting's own listing of a report's label texts.
	/// </summary>
	public class PrintingTests
	{
		/// <summary>
		/// The values a connected knee device of the second-mode kind leaves in a job.
		/// </summary>
		public static readonly Dictionary<string, object> KneeValues = new Dictionary<string, object> {
			{ "CLegType", "CLeg2ndMode" }, { "Serialnumber", "000300" }, { "Ruleset", "rul408" }, { "Electronic", "V:CP620300" },
			{ "MaxToeHeelLoad", 200 }, { "StanceFlexion", 31 }, { "StanceExtension", 32 }, { "SwingExtension", 33 }, { "InitialSwingFlex", 34 },
			{ "KneeAngleThres", 35 }, { "DynamicFactor", 36 }, { "BasicFlexion*2", 37 }, { "IncreasedDamping*2", 38 }, { "PatientWeight", "72 kg" } };

		static T Find<T>(Control root) where T : Control
		{
			return root.Controls.OfType<T>().FirstOrDefault() ?? root.Controls.Cast<Control>().Select(c => Find<T>(c)).FirstOrDefault(c => c != null);
		}

		static string[] Labels(ARPrinting printer, string report)
		{
			string file = Path.GetTempFileName();
			printer.ReportSetCurrent(report);
			Assert.Equal(ARPrinting.ALL_OK, printer.LabelsTextSave(file));
			string[] labels = File.ReadAllLines(file);
			File.Delete(file);
			return labels;
		}

		/// <summary>
		/// A new database with the company Orthopaedie Nord and its patient Anna Berger, and a new
		/// job of hers with its head data in a blob, as the patients screen gives it.
		/// </summary>
		static DataBlob NewJob(out AlveRix alveRix, out IPatientDetails patient)
		{
			string file = Path.Combine(Path.GetTempPath(), "ds-print-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus();
			alveRix = new AlveRix();
			alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", "");
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			patient = alveRix.PatientNew();
			patient.FirstName = "Anna";
			patient.LastName = "Berger";
			patient.Gender = PatientGender.Female;
			patient.DateOfBirth = new DateTime(1961, 2, 3);
			patient.CompanyID = alveRix.CompanyAdd(company, alveRix.AddressNew(), false);
			IAddressDetails address = alveRix.AddressNew();
			address.Address = "Ringstrasse 5";
			address.City = "Wien";
			patient = alveRix.PatientGet(alveRix.PatientAdd(patient, address, false), DateTime.MinValue)[0];
			IJobIndex job = alveRix.JobNew();
			job.PatientID = patient.PatientID;
			DataBlob blob = new DataBlob();
			alveRix.SetDataBlobHeadData(job, blob, patient.CompanyID);
			return blob;
		}

		[Fact]
		public void PrintPreviewsTheOpenJobsChosenReportWithItsValuesBetweenHeaderAndFooter()
		{
			AlveRix alveRix;
			IPatientDetails patient;
			NewJob(out alveRix, out patient);
			string folder = Path.Combine(Path.GetTempPath(), "ds-defs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string definitions = Path.Combine(folder, "Knee.pkd");
			File.WriteAllText(definitions, "<OBDefinition><Application><id>Knee</id></Application><JobTypeDefinition><id>SampleJobType</id></JobTypeDefinition>" +
				"<EditorDefinition><id>Knee</id><version>1.0</version><editorDLL>Tests.dll</editorDLL><editorClassName>DataStation.Tests.KneeReportEditor</editorClassName></EditorDefinition>" +
				"<JobTypeConfiguration><id>Knee</id><applicationID>Knee</applicationID><jobTypeID>SampleJobType</jobTypeID><preferenceForDefault>0</preferenceForDefault>" +
				"<JobTypeConfigurationItem><id>Knee</id><editorID>Knee</editorID><editorVersion>1.0</editorVersion><displayOrder>0</displayOrder></JobTypeConfigurationItem>" +
				"</JobTypeConfiguration></OBDefinition>");

			List<string> preview = new List<string>();
			Timer dialogs = new Timer();
			dialogs.Interval = 100;
			dialogs.Tick += delegate {
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) {
					ARPrinting printer = f as ARPrinting;
					if (f is PrintReportSelection) {
						f.DialogResult = DialogResult.OK;
					} else if (printer != null) {
						preview.AddRange(Labels(printer, "Printout"));
						printer.Close();
					}
				}
			};
			dialogs.Start();
			using (frmMain form = new frmMain(alveRix))
			{
				ToolStripItem print = ((ToolStripMenuItem)form.Controls.OfType<MenuStrip>().Single().Items["mnuFile"]).DropDownItems["mnuFilePrint"];
				Assert.False(print.Enabled);

				form.JobTypeSelection.AddDefinitionFile(definitions);
				form.JobTypeSelection.Initialise();
				PatientDetails patients = Find<PatientDetails>(form);
				patients.CurrentPatient = patient;
				((MenuItem)typeof(PatientDetails).GetField("mnucontextJobNew", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(patients)).PerformClick();
				Control handle = form.JobTypeSelection.Controls.Find("handleSampleApp", true).Single();
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handle, new object[] { EventArgs.Empty });
				Assert.True(print.Enabled);

				print.PerformClick();
			}
			dialogs.Dispose();
			// The header's patient, the knee's values (from the device, as the editor left them),
			// the footer's line of the production reference (empty outside SynoRa).
			Assert.Contains("Berger", preview);
			Assert.Contains("Anna", preview);
			Assert.Contains("000300", preview);
			Assert.Contains("200", preview);
			Assert.Contains("72 kg", preview);
			Assert.Contains("37", preview);
			Assert.DoesNotContain("ValueMaxLoad", preview);
			Assert.DoesNotContain("ValueLocalizedCompanyAddress", preview);
		}

		[Fact]
		public void HeadersAndFootersCarryTheJobsPatientAndOnlyAFinalPrintoutShowsTheConfidentialDetails()
		{
			AlveRix alveRix;
			IPatientDetails patient;
			DataBlob blob = NewJob(out alveRix, out patient);
			string birthday = new DateTime(1961, 2, 3).ToShortDateString();
			foreach (PrintoutType type in new[] { PrintoutType.Final, PrintoutType.TrainingFile })
			{
				using (ARPrinting printer = new ARPrinting())
				{
					PrintDS bands = new PrintDS("English");
					bands.DataBlob = blob;
					bands.ARPrinting = printer;
					bands.PrintoutType = type;
					bands.CustomFooter = "Orthopaedie Nord, Wien";
					bands.PatientAddressDetails = alveRix.AddressGet(patient.AddressID)[0];
					ArrayList reports = bands.PrepareReports();

					Assert.Equal(new[] { "DSFirstPageHeader", "DSFirstPageFooter", "DSFollowingPageHeader", "DSFollowingPageFooter" },
						reports.Cast<ReportDetails>().Select(r => r.ReportName).ToArray());
					string[] header = Labels(printer, "DSFirstPageHeader");
					Assert.Contains("Berger", header);
					Assert.Contains("Orthopaedie Nord", header);
					// Birthday and address only on a final printout (the company header); other
					// printouts take the order header, which has neither.
					Assert.Equal(type == PrintoutType.Final, header.Contains(birthday));
					Assert.Equal(type == PrintoutType.Final, header.Contains("Ringstrasse 5"));
					Assert.Contains("Berger", Labels(printer, "DSFollowingPageHeader"));
					Assert.Contains("Orthopaedie Nord, Wien", Labels(printer, "DSFollowingPageFooter"));
				}
			}
		}

		/// <summary>
		/// The knee report of a job of the device kind given, changed as given, filled into the
		/// printer (the current report).
		/// </summary>
		static string KneeReport(ARPrinting printer, string type, Action<DataBlob> change)
		{
			DataBlob blob = new DataBlob();
			foreach (KeyValuePair<string, object> value in KneeValues)
			{
				blob.SetJobValue(value.Key, value.Value, Category.InternalParameters, "Knee");
			}
			blob.SetJobValue("CLegType", type, Category.InternalParameters, "Knee");
			blob.SetPrintValue("IncludeJobReport-ZenvaLia", true);
			change(blob);
			PrintZenvaLia generator = new PrintZenvaLia();
			generator.DataBlob = blob;
			generator.ARPrinting = printer;
			ReportDetails report = (ReportDetails)generator.PrepareReports().Cast<object>().Single();
			printer.ReportSetCurrent(report.ReportName);
			return report.ReportName;
		}

		static string[] ZenvaLia(string type, Action<DataBlob> change)
		{
			using (ARPrinting printer = new ARPrinting())
			{
				return Labels(printer, KneeReport(printer, type, change));
			}
		}

		[Fact]
		public void AReportPrintsOnTheDefaultPrinterPageByPageWithItsTexts()
		{
			Assert.True(new PrinterSettings().IsValid, "no default printer (.ci/run adds the PDF queue)");
			// The PDF queue (cups-pdf) writes each job into ~/PDF.
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
			using (ARPrinting printer = new ARPrinting())
			{
				KneeReport(printer, "CLeg2ndMode", b => { });
				Assert.Equal(ARPrinting.ALL_OK, printer.Print(false));
				Assert.True(printer.DocumentPrintedOK);
			}
			string pdf = "";
			for (int i = 0; i < 300 && !pdf.TrimEnd().EndsWith("%%EOF"); i++)
			{
				System.Threading.Thread.Sleep(100);
				string file = Directory.Exists(folder) ? Directory.GetFiles(folder).Except(before).FirstOrDefault() : null;
				pdf = file == null ? "" : Encoding.ASCII.GetString(File.ReadAllBytes(file));
			}
			Assert.Single(Regex.Matches(pdf, @"/Type\s*/Page\b"));
			Assert.Contains("/BaseFont", pdf);	// text is drawn, not only the lines
		}

		/// <summary>
		/// The knee report previewed on the page given; the first page, and where its ink begins
		/// (hundredths of an inch from the paper's corner).
		/// </summary>
		static Point PreviewInk(PrintDocument page, out DataDynamics.ActiveReports.Document.Page first)
		{
			using (ARPrinting printer = new ARPrinting())
			using (Timer close = new Timer())
			{
				printer.PrintDocument = page;
				KneeReport(printer, "CLeg2ndMode", b => { });
				close.Interval = 100;
				close.Tick += delegate { printer.Close(); };
				close.Start();
				printer.Preview();
				first = ((DataDynamics.ActiveReports.Viewer.Viewer)printer.Controls["Viewer"]).Document.Pages[0];
			}
			using (Bitmap paper = new Bitmap((int)(first.Width * 100), (int)(first.Height * 100)))
			{
				using (Graphics g = Graphics.FromImage(paper))
				{
					g.Clear(Color.White);
					first.Draw(g, PointF.Empty, 100);
				}
				Point ink = new Point(paper.Width, paper.Height);
				for (int y = 0; y < paper.Height; y++)
				{
					for (int x = 0; x < Math.Min(ink.X, paper.Width); x++)
					{
						if (paper.GetPixel(x, y).R < 128)
						{
							ink = new Point(Math.Min(ink.X, x), Math.Min(ink.Y, y));
						}
					}
				}
				return ink;
			}
		}

		[Fact]
		public void PageSetupsPaperAndMarginsShapeTheNextPreview()
		{
			// As the Page Setup dialog leaves the page: a paper of the printer's list (under Mono
			// each is a custom paper) and the margins in hundredths of an inch.
			PrintDocument page = new PrintDocument();
			page.DefaultPageSettings.PaperSize = page.PrinterSettings.PaperSizes.Cast<PaperSize>().First(p => p.PaperName == "A4");
			DataDynamics.ActiveReports.Document.Page first;
			Point wide = PreviewInk(page, out first);
			Assert.Equal(11.69, first.Height, 2);
			page.DefaultPageSettings.Margins = new Margins(40, 100, 20, 100);
			Point narrow = PreviewInk(page, out first);
			Assert.Equal(new Point(wide.X - 60, wide.Y - 80), narrow);
		}

		[Fact]
		public void TheKneeReportShowsTheRowsOfTheDevicesKindAndBlanksTheValuesWhenOneIsMissing()
		{
			string[] secondMode = ZenvaLia("CLeg2ndMode", b => { });
			Assert.Contains("31", secondMode);
			Assert.Contains("72 kg", secondMode);
			Assert.Contains("--", secondMode);	// no foot size in the job

			string[] brace = ZenvaLia("CBrace", b => {
				b.SetJobValue("StanceFlexionPlus", 41, Category.InternalParameters, "Knee");
				b.SetJobValue("StanceFlexionPlusTime", 42, Category.InternalParameters, "Knee");
				b.SetJobValue("StanceFunctionTimer", 43, Category.InternalParameters, "Knee");
				b.SetJobValue("SecureMode", "0", Category.InternalParameters, "Knee");
			});
			Assert.Contains("43", brace);
			Assert.DoesNotContain("--", brace);	// a brace has no foot

			// A job without one of its kind's values leaves the values from there on blank, and no
			// placeholder of the layout on the page.
			string[] incomplete = ZenvaLia("CLeg2ndMode", b => b.DeleteJobValue("SwingExtension"));
			Assert.DoesNotContain("34", incomplete);
			Assert.DoesNotContain(incomplete, l => l.StartsWith("Value"));
			Assert.Contains("000300", incomplete);
		}

		[Fact]
		public void TheMyoSignalReportDrawsTheChosenRangeOnceAndKeepsItsNoteWithTheJob()
		{
			AlveRix alveRix;
			IPatientDetails patient;
			DataBlob blob = NewJob(out alveRix, out patient);
			blob.SetPrintValue("myoNote", "strong signal");
			blob.SetPrintValue("CH1Setting", 1.5);
			blob.SetPrintValue("CH2Setting", 2.0);
			blob.SetPrintValue("BoostCH1", 200);
			blob.SetPrintValue("BoostCH2", 100);
			blob.SetPrintValue("OnTH", 65);
			blob.SetPrintValue("HiTH", 230);
			// Blocks of 10 samples: channel 1 at 6, channel 2 at 5.
			byte[] samples = new byte[120];
			for (int i = 0; i < samples.Length; i += 10)
			{
				samples[i + 6] = 200;
				samples[i + 5] = 40;
			}
			ElbowEditor.DLLSetEMGPrintBuffer(0, samples, samples.Length, 10, 20);
			int from = 0, to = 100, colour = 1, side = 0;
			ValvoVikPrinting.DLLSetEMGPrintParam(ref from, ref to, ref colour, ref side);

			using (ARPrinting printer = new ARPrinting())
			{
				ValvoVikPrinting generator = new ValvoVikPrinting();
				generator.DataBlob = blob;
				generator.ARPrinting = printer;
				Assert.Equal("ValvoVikReport", ((ReportDetails)generator.PrepareReports()[0]).ReportName);
				string[] labels = Labels(printer, "ValvoVikReport");
				Assert.Contains("CH1 = 1.5", labels);
				Assert.Contains("strong signal", labels);
				DataDynamics.ActiveReports.ChartControl chart = printer.GetChartControl("myoChart");
				// 100 .. 0 in steps of 10; channel 1 boosted to 200 % is held at the chart's top.
				Assert.Equal(11, chart.Series["CH1"].Points.Count);
				Assert.Equal(255f, chart.Series["CH1"].Points[0].Y);
				Assert.Equal(40f, chart.Series["CH2"].Points[0].Y);
				Assert.Contains("strong signal", (string)blob.GetParentValue(ParentDataLevel.JobLevel, "Notes"));

				// The range is handed back once drawn: printing again has nothing to draw.
				Assert.Null(new ValvoVikPrinting { DataBlob = blob, ARPrinting = printer }.PrepareReports());
			}
		}

		[Fact]
		public void ACopiedChartIsANewChartAtTheOffsetAndTheSourceChartStaysWhereItWas()
		{
			OBActiveReport source = new OBActiveReport();
			DataDynamics.ActiveReports.ChartControl chart = new DataDynamics.ActiveReports.ChartControl();
			chart.Name = "myoChart";
			chart.Location = new PointF(0.25f, 1f);
			chart.Size = new SizeF(7f, 3f);
			chart.ChartAreas.Add(new DataDynamics.ActiveReports.Chart.ChartArea());
			source.Sections["Detail"].Controls.Add(chart);
			OBActiveReport target = new OBActiveReport();
			Assert.Equal(OBActiveReport.ALL_OK, target.DetailSectionCopy(source, 2, -1, -1));
			Assert.Equal(OBActiveReport.ALL_OK, target.DetailSectionCopy(source, 6, -1, -1));

			Assert.Equal(1f, chart.Top);
			DataDynamics.ActiveReports.ChartControl[] copies = target.Sections["Detail"].Controls.Cast<DataDynamics.ActiveReports.ChartControl>().ToArray();
			Assert.Equal(new[] { 3f, 7f }, copies.Select(c => c.Top));
			Assert.All(copies, c => Assert.Equal(1, c.ChartAreas.Count));
		}

		static DataTable OrderableItems(params object[] articlesAndQuantities)
		{
			DataTable items = new DataTable("AZU_OBCD_OrderableItems");
			items.Columns.Add("ItemArticleNumber", typeof(string));
			items.Columns.Add("ItemDefaultQuantity", typeof(int));
			for (int i = 0; i < articlesAndQuantities.Length; i += 2)
			{
				items.Rows.Add(articlesAndQuantities[i], articlesAndQuantities[i + 1]);
			}
			return items;
		}

		static ArrayList PrintOrder(DataTable items, ARPrinting printer)
		{
			DataBlob blob = new DataBlob();
			DataSet imported = new DataSet();
			imported.Tables.Add(items);
			blob.SetAdditionalDataSet(imported);
			blob.SetPrintValue("IncludeJobReport-Order", true);
			OrderPrinting generator = new OrderPrinting();
			generator.DataBlob = blob;
			generator.ARPrinting = printer;
			return generator.PrepareReports();
		}

		[Fact]
		public void AnImportedB1OrderPrintsItsItemsInTheirOrderAndNothingWithoutQuantities()
		{
			using (ARPrinting printer = new ARPrinting())
			{
				ReportDetails report = (ReportDetails)PrintOrder(OrderableItems("4R52", 2, "2R57", 1), printer)[0];
				Assert.True(report.RequiresFullHeader);
				// Header row, column heads, then quantity, article, name a line.
				string[] labels = Labels(printer, "OrderReport");
				Assert.Equal(new[] { "2", "4R52", "", "1", "2R57", "" }, labels.Skip(labels.Length - 6).ToArray());
				Assert.Equal(0.35 + 2 * 0.22 + 0.15, report.ReportLength, 6);
			}
			using (ARPrinting printer = new ARPrinting())
			{
				DataTable withoutQuantities = OrderableItems();
				withoutQuantities.Columns.Remove("ItemDefaultQuantity");
				Assert.Empty(PrintOrder(withoutQuantities, printer));
			}
		}
	}

	/// <summary>
	/// A job type's printing on PrintJob: its texts in the program's text table.
	/// </summary>
	public class OrderPrinting : PrintJob
	{
		public OrderPrinting()
		{
			obTranslation = new OBTranslation(Path.Combine(Application.StartupPath, "DataStationText.dat"), "English", true);
		}
	}

	/// <summary>
	/// A knee job's editor of the tests: it leaves the connected device's values in the job and
	/// offers the knee report, which it prepares as the knee's expert editor does.
	/// </summary>
	[LoadableEditor(true)]
	public class KneeReportEditor : Editor
	{
		public override string MyName
		{
			get { return "Knee"; }
		}

		public override bool ControlValuesToJobData()
		{
			foreach (KeyValuePair<string, object> value in PrintingTests.KneeValues)
			{
				SetJobValue(value.Key, value.Value);
			}
			return base.ControlValuesToJobData();
		}

		public override PrintableReportDetails[] GetPrintableReportDetails()
		{
			return new[] { new PrintableReportDetails(this, "ZenvaLiaReport", "ZenvaLia-Report") };
		}

		public override bool PreparePrintableReport(PrintableReportDetails reportDetails)
		{
			MyDataBlob.SetPrintValue("IncludeJobReport-ZenvaLia", true);
			return true;
		}
	}
}
