/*
 * Exercises the elbow job's editors with xUnit: ElbowTests builds the five tabs on one DataBlob in
 * a shown host form for each test, hands them window messages through Native, and answers modal
 * dialogs from a timer through the per-test answer delegate, logging each one's caption and texts.
 * That timer acts only while a message loop runs, so Pump opens a throwaway modal form to give it
 * a turn. ElbowJobTests opens the same job through frmMain over a new database file, and
 * ElbowRuleTests checks the angle-to-frame and signal-to-input rules without a device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;
using PatientProfile;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// The elbow job: its five tabs on one job's data blob, in the job type's order (the MyoTest tab
	/// first, it builds the list the others join), on the native stand-ins. The stand-ins post no
	/// window messages, so where the elbow would answer with one (the connection, the wizard's
	/// steps, its EMG save and load buttons) the test delivers it. Modal dialogs are answered by
	/// answer, or closed.
	/// </summary>
	public class ElbowTests : IDisposable
	{
		/// <summary>
		/// The one data blob shared by all five tabs and read by the assertions.
		/// </summary>
		readonly DataBlob blob = new DataBlob();
		readonly Form host = new Form();
		readonly EdElbBASE myoTest, calibration, selection, setup, customizing;
		/// <summary>
		/// Each answered dialog as its caption, ": " and the non-empty texts of its controls joined
		/// by spaces, for example "Internal Error: OK".
		/// </summary>
		readonly List<string> dialogs = new List<string>();
		/// <summary>
		/// Forms already handled, so a dialog is logged and answered once even while it stays open;
		/// Dispose disposes them.
		/// </summary>
		readonly List<Form> answered = new List<Form>();
		readonly Timer dialogTimer = new Timer();
		/// <summary>
		/// Per-test handler: it returns true when it has dealt with the dialog itself; false, the
		/// default, makes the timer close it.
		/// </summary>
		Func<Form, bool> answer = f => false;
		/// <summary>
		/// Holds the licence failure thrown by a tab's Initialise, for the tests to inspect.
		/// </summary>
		MivaTiaLoadException licence;

		public ElbowTests()
		{
			dialogTimer.Interval = 100;
			dialogTimer.Tick += delegate {
				// Copies the list first because closing forms changes OpenForms; a form is marked
				// answered before answer runs, so a tick that fires while answer shows a nested
				// modal dialog skips the current one and takes only the new one.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList()) {
					dialogs.Add(f.Text + ": " + string.Join(" ", Texts(f)));
					answered.Add(f);
					if (!answer(f))
						f.Close();
				}
			};
			dialogTimer.Start();
			host.Size = new System.Drawing.Size(900, 600);
			myoTest = new EdElbMyoTest();
			calibration = new EdElbCalibration();
			selection = new MELTAZA.ELNOREN.Editors.EdElbSelection();
			setup = new EdElbSetup();
			customizing = new EdElbCustomizing();
			// All tabs share blob and fill the host; they are added before the host is shown and
			// initialised after.
			foreach (EdElbBASE tab in Tabs) {
				tab.SetDataBlob(blob);
				tab.Dock = DockStyle.Fill;
				host.Controls.Add(tab);
			}
			host.Show();
			foreach (EdElbBASE tab in Tabs) {
				try {
					// A licence failure in one tab is kept and does not stop the others from being
					// initialised; only the last such failure is kept.
					tab.Initialise();
				} catch (MivaTiaLoadException e) {
					licence = e;
				}
			}
		}

		/// <summary>
		/// A new array on each read, in the same fixed order.
		/// </summary>
		EdElbBASE[] Tabs { get { return new EdElbBASE[] { myoTest, calibration, selection, setup, customizing }; } }

		public void Dispose()
		{
			// Disconnects the elbow and delivers message 248 itself before the host and its tabs
			// are disposed.
			myoTest.DllWrapper.Disconnect();
			Native(myoTest, 248, 0, 0);
			host.Dispose();
			dialogTimer.Dispose();
			// Closed dialogs that their callers leave undisposed.
			foreach (Form f in answered)
				f.Dispose();
		}

		static IEnumerable<string> Texts(Control c)
		{
			// Depth first, a control's own text before its children's, with empty texts dropped.
			return c.Controls.Cast<Control>().SelectMany(x => new[] { x.Text }.Concat(Texts(x))).Where(t => t.Length > 0);
		}

		static T Find<T>(Control c, string name) where T : Control
		{
			return (T)c.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// What the native library posts to an editor: message 257, the job in wParam's high word.
		/// </summary>
		static void Native(Control tab, int job, int low, int lParam)
		{
			// wParam packs job into the high 16 bits and low into the low 16, so Native(x, 251, 1,
			// 0) gives 251 << 16 | 1 = 16449537; Handle creates the window if needed, and
			// OnMessage hands the message to the control's window procedure synchronously.
			Message m = Message.Create(tab.Handle, 257, (IntPtr)((job << 16) | low), (IntPtr)lParam);
			tab.WindowTarget.OnMessage(ref m);
		}

		/// <summary>
		/// The wizard's connect button calls Connect; the elbow answers with message 251, result 1.
		/// </summary>
		void Connect()
		{
			myoTest.DllWrapper.Connect();
			// This one message to myoTest is enough for the other tabs too: calibration.Connected
			// is checked true after it below.
			Native(myoTest, 251, 1, 0);
		}

		/// <summary>
		/// Runs the message loop for a moment (a dialog that the answering closes).
		/// </summary>
		static void Pump()
		{
			// ShowDialog blocks in a modal loop until the dialog timer's next tick closes this
			// plain form, which no answer handler takes; its caption is empty, so it is logged as
			// ": ".
			using (Form pause = new Form()) {
				pause.ShowInTaskbar = false;
				pause.ShowDialog();
			}
		}

		[Fact]
		public void OpeningAnElbowJobShowsEachTabWithTheLogOnRefused()
		{
			// Gives the timer a turn to answer the dialogs the tabs raised while being
			// initialised.
			Pump();
			Assert.All(Tabs, tab => Assert.True(tab.Visible && tab.IsHandleCreated && tab.DllWrapper.DLLloaded));
			// myoTest, built first, lists all five tabs in Editors.
			Assert.Equal(5, myoTest.Editors.Cast<EdElbBASE>().Count());
			// No user has logged on, so there is no password level: the tabs say so and stay at level 0.
			Assert.Contains("Internal Error: OK", dialogs);
			Assert.False(myoTest.Connected);
		}

		[Fact]
		public void TheMyoTestTabIsRefusedByThePasswordAndTheLicenceCheck()
		{
			blob.SetStateValue("uName", Crypto.EncStr("anna"), Category.Technical, "test");
			blob.SetStateValue("uPass", Crypto.EncStr("secret"), Category.Technical, "test");
			Assert.Throws<OBMedicalDevicePasswordInvalidException>(() => new EdElbMyoTestProtectedLauncher().LaunchEditor(blob));
			// The refusal leaves the user level at -1, and the licence failure caught in the
			// constructor carries its own message.
			Assert.Equal(-1, blob.GetStateValue("uLevel", 0));
			Assert.NotNull(licence);
			Assert.Contains("license check of ValvoVik failed", licence.UserMessage);
		}

		[Fact]
		public void CalibrationStartsAndStopsOnTheConnectedElbow()
		{
			Connect();
			Assert.True(calibration.Connected);
			Button startStop = Find<Button>(calibration, "btnStartStop");
			string idle = startStop.Text;

			// Starting the motion dump changes the button's text and stopping restores it, so idle
			// is the text before any click.
			startStop.PerformClick();
			Assert.True(calibration.DllWrapper.MotionDumpRunning());
			Assert.NotEqual(idle, startStop.Text);

			startStop.PerformClick();
			Assert.False(calibration.DllWrapper.MotionDumpRunning());
			// After the stop, CalibrationStateGet(false) reports true.
			Assert.True(calibration.DllWrapper.CalibrationStateGet(false));
			Assert.Equal(idle, startStop.Text);
		}

		[Fact]
		public void TheEMGDumpStartsAndStopsFromTheCustomizingTab()
		{
			Connect();
			Button dump = Find<Button>(customizing, "btnEMGstartStop");
			string idle = dump.Text;

			dump.PerformClick();
			// The tab's SignalDump flag and the library's running state are both checked, after
			// the start and after the stop.
			Assert.True(customizing.SignalDump);
			Assert.True(customizing.DllWrapper.SignalDumpRunning());
			Assert.NotEqual(idle, dump.Text);

			dump.PerformClick();
			Assert.False(customizing.SignalDump);
			Assert.False(customizing.DllWrapper.SignalDumpRunning());
			Assert.Equal(idle, dump.Text);
		}

		[Fact]
		public void SavingTheEMGDuringTheDumpStopsItAndTheButtonSaysSo()
		{
			Connect();
			Button dump = Find<Button>(customizing, "btnEMGstartStop");
			string idle = dump.Text;
			dump.PerformClick();

			// The elbow's EMG save button; the archive dialog is closed.
			Native(customizing, 815, 0, 0);
			// The default answer closes the archive dialog, yet the dump stays stopped and the
			// button is back at its idle text.
			Assert.False(customizing.DllWrapper.SignalDumpRunning());
			Assert.False(customizing.SignalDump);
			Assert.Equal(idle, dump.Text);
		}

		[Fact]
		public void ChoosingAnInputDeviceAndAProgramUploadsTheProgramToTheElbow()
		{
			Connect();
			Button calibrate = Find<Button>(calibration, "btnStartStop");
			// A full start and stop of the calibration runs first; the signal combo boxes are
			// checked enabled after it.
			calibrate.PerformClick();
			calibrate.PerformClick();
			selection.Refresh();
			ComboBox ch1 = Find<ComboBox>(selection, "cmbSignalCH1"), ch2 = Find<ComboBox>(selection, "cmbSignalCH2");
			Assert.True(ch1.Enabled && ch2.Enabled);

			ch1.SelectedIndex = 4;
			ch2.SelectedIndex = 4;
			IxmeVik.ZenleVia inputs = Find<IxmeVik.ZenleVia>(selection, "obRowSelInputs");
			IxmeVik.ZenleVia programs = Find<IxmeVik.ZenleVia>(selection, "obRowSelPrograms");
			// Both signals high, co-contraction possible: two electrodes, alone or with the linear transducer.
			Find<RadioButton>(selection, "rdbCoCoAbility_YES").PerformClick();
			Assert.True(inputs.Contains("ELE2") && inputs.Contains("ELE2+LT") && !inputs.Contains("ELE2-SW"));
			// NotNull checks that each selection row returned an item for the given name.
			Assert.NotNull(inputs.SelectItem("ELE2+LT"));
			Assert.NotNull(programs.SelectItem("STD_PROG7"));

			int index = 0, stdNo = 0;
			string name = "";
			bool std = false, differ = false;
			// The ref parameters receive the elbow's current program; stdNo 7 and std true confirm
			// that standard program 7 reached it.
			selection.DllWrapper.IniProgramGetCurrent(ref index, ref name, ref std, ref stdNo, ref differ, 0);
			Assert.Equal(7, stdNo);
			Assert.True(std);
			// The upload is kept as the job's offline data.
			Assert.Equal(7, blob.GetJobValue("ESOffDat_STDPROGRNO"));
			Assert.Equal(name, blob.GetJobValue("ESOffDat_INTPROGNAME"));
		}

		[Fact]
		public void TheSelectionRowScrollsRightToAWideLastItem()
		{
			using (Form form = new Form())
			{
				IxmeVik.ZenleVia row = new IxmeVik.ZenleVia();
				form.Controls.Add(row);
				form.Show();
				for (int i = 0; i < 4; i++)
					row.AddItem("program" + i, "Program " + i, new System.Drawing.Bitmap(64, 48), new System.Drawing.Bitmap(64, 48));
				// The last item is wider than the row and starts past its right edge.
				IxmeVik.ZenleViaItem wide = row.AddItem("wide", "Wide", new System.Drawing.Bitmap(400, 48), new System.Drawing.Bitmap(400, 48));
				Control panel = Find<Panel>(row, "panelContents");
				Button right = Find<Button>(row, "btnScrollRight");
				Assert.True(wide.Width > panel.ClientSize.Width && wide.Left >= panel.ClientSize.Width);

				// Clicks right at most five times and stops as soon as the button is disabled.
				for (int i = 0; i < 5 && right.Enabled; i++)
					right.PerformClick();
				// InRange is inclusive, so Left may be 0 up to one less than the panel's client
				// width.
				Assert.InRange(wide.Left, 0, panel.ClientSize.Width - 1);
			}
		}

		[Fact]
		public void SavingTheProgramUnderANewNameAddsItToTheElbowsPrograms()
		{
			Connect();
			// Starts true, so the assertion below passes only if the handler ran and found the
			// save button disabled.
			bool blankSavable = true;
			answer = f => {
				if (!(f is ValvoVik.DlgProgSaveAs))
					return false;
				TextBox name = Find<TextBox>(f, "txtProgName");
				// A name of only spaces must leave Save disabled; the " Anna, day " typed next is
				// stored as "Anna day", trimmed and without the comma, as asserted below.
				name.Text = "   ";
				blankSavable = Find<Button>(f, "btnSave").Enabled;
				name.Text = " Anna, day ";
				Find<Button>(f, "btnSave").PerformClick();
				// Returning true keeps the timer from closing the dialog itself.
				return true;
			};
			// The elbow's save-as button.
			Native(setup, 39, 0, 0);

			Assert.False(blankSavable);
			ElbIniFiles programs = setup.IniFiles;
			// The new program appears among all programs as a non-standard one and becomes the
			// job's program name.
			Assert.Contains(programs.m_oAllPrograms.Cast<EIF_Program>(), p => p.m_csName == "Anna day" && !p.m_bIsStdProg);
			Assert.Equal("Anna day", blob.GetJobValue("ESOffDat_INTPROGNAME"));
		}

		/// <summary>
		/// The names of the job's EMG recordings (the packages of the archive's group).
		/// </summary>
		string[] Recordings()
		{
			// Packages are queried under the archive dialog's class name; each package's name is
			// one recording.
			return blob.QueryPackages(MELTAZA.TORTALIN.ArchiveData.OpenSaveDlg.ArchiveClassName).Cast<IPackage>().Select(p => p.PackageName).ToArray();
		}

		/// <summary>
		/// Edits the label of the selected recording in an archive dialog, as the user does after Rename.
		/// </summary>
		static void EditLabel(Form dialog, string label)
		{
			ListView list = Find<ListView>(dialog, "listFiles");
			// Raises AfterLabelEdit through the protected method, as a finished in-place edit
			// would; SelectedIndices[0] needs an item to be selected.
			typeof(ListView).GetMethod("OnAfterLabelEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(list, new object[] { new LabelEditEventArgs(list.SelectedIndices[0], label) });
		}

		[Fact]
		public void AnEMGRecordingIsArchivedReopenedRenamedAndDeletedInTheJob()
		{
			string[] listed = null;
			// Tells the shared handler what to do in the next archive dialog: save, open, rename
			// or delete.
			string action = "save";
			answer = f => {
				// A message box shown meanwhile gets Yes, which ends it, and true keeps the timer
				// from closing it as well.
				if (f.GetType().Name == "MessageBoxForm") {
					f.DialogResult = DialogResult.Yes;
					return true;
				}
				if (!(f is MELTAZA.TORTALIN.ArchiveData.OpenSaveDlg))
					return false;
				// Captures the files the dialog lists before acting, for the open step's
				// assertion.
				listed = Find<ListView>(f, "listFiles").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
				if (action == "save")
					Find<TextBox>(f, "txtFileName").Text = "Run 1";
				if (action == "rename")
					EditLabel(f, "Run 2");
				if (action == "delete")
					f.BeginInvoke((Action)delegate { Find<Button>(f, "btDelete").PerformClick(); f.Close(); });
				else if (action == "rename")
					f.Close();
				else
					Find<Button>(f, "btOpenSave").PerformClick();
				return true;
			};
			// The elbow's EMG save and load buttons.
			Native(customizing, 815, 0, 0);
			// Saving through message 815 stores exactly one package, named Run 1.
			Assert.Equal(new[] { "Run 1" }, Recordings());
			IPackage run = blob.GetPackage(MELTAZA.TORTALIN.ArchiveData.OpenSaveDlg.ArchiveClassName, "Run 1", "1.0");
			// The recording's EMG signal is kept in its package as a byte array of exactly
			// EMGBUFFERSIZE bytes.
			Assert.Equal(EdElbBASE.EMGBUFFERSIZE, ((byte[])blob.GetJobValue("Valvovik EMG-Signal", null, run)).Length);

			action = "open";
			// Message 816 opens the archive dialog for loading; the rename and delete steps go
			// through it again.
			Native(customizing, 816, 0, 0);
			Assert.Equal(new[] { "Run 1" }, listed);
			action = "rename";
			Native(customizing, 816, 0, 0);
			Assert.Equal(new[] { "Run 2" }, Recordings());
			action = "delete";
			Native(customizing, 816, 0, 0);
			Assert.Empty(Recordings());
		}

		[Fact]
		public void TheWizardLeadsFromConnectingTheElbowToItsSignalLevel()
		{
			// Continue marks the wizard as wanted; the wizard dialog itself is opened by message
			// 850.
			Find<Button>(calibration, "btnWzrdContinue").PerformClick();
			Assert.True(calibration.DllWrapper.WizardWantedStateGet());
			// The elbow asks for the wizard's first step.
			Native(calibration, 850, 0, (1 << 16) | 1);
			ValvoVik.LorvorixWizardDlg wizard = Application.OpenForms.OfType<ValvoVik.LorvorixWizardDlg>().Single();
			Assert.Equal((int)eWizState.eWzrdMyoTestConnection, wizard.m_nCurrentState);
			Assert.False(wizard.TopArrBtnRightEnabled);

			// The bottom button connects the elbow; message 251 with result 1 then reports the
			// connection, and the wizard closes.
			wizard.OnBottomBtnClicked(EventArgs.Empty);
			Assert.True(calibration.DllWrapper.Connected());
			Native(calibration, 251, 1, 0);
			Assert.False(calibration.WizardOpened);

			// Closed on the connection; the user opens it again.
			Find<Button>(calibration, "btnWzrdContinue").PerformClick();
			// With 2 in lParam's high word and 8 in its low, the wizard shows the signal state
			// with its right arrow enabled.
			Native(calibration, 850, 0, (2 << 16) | 8);
			wizard = Application.OpenForms.OfType<ValvoVik.LorvorixWizardDlg>().Single();
			Assert.Equal((int)eWizState.eWzrdMyoTestSignal, wizard.m_nCurrentState);
			Assert.True(wizard.TopArrBtnRightEnabled);
			string connected = wizard.TextTitle;
			// After the right arrow, message 850 with 20 in the low word changes the wizard's
			// title.
			wizard.OnRightBtnClicked(EventArgs.Empty);
			Native(calibration, 850, 0, (2 << 16) | 20);
			Assert.NotEqual(connected, wizard.TextTitle);
		}

		[Fact]
		public void TheWizardShowsWithoutAnOwnerOrAControlToLockTo()
		{
			// A wizard created with no owner and no control to lock to shows without throwing.
			using (ValvoVik.LorvorixWizardDlg wizard = new ValvoVik.LorvorixWizardDlg())
			{
				wizard.Show();
				Assert.True(wizard.Visible);
			}
		}

		[Fact]
		public void TheElbowsSettingsAreKeptInTheJobAndGivenBackOffline()
		{
			ValvoVik.sSettings settings = new ValvoVik.sSettings();
			settings.nBoostElbowCH1 = 150;
			settings.byThreshHIGH = 230;
			settings.bEleOptRightSide = true;
			// Offline data is set in the library before any connection; Connect then copies it
			// into the job values.
			myoTest.DllWrapper.OfflineDataSet(settings, "DynamicArm 7");
			// Connecting keeps the elbow's settings in the job.
			Connect();
			Assert.Equal(150, blob.GetJobValue("ESOffDat_BOOSTELBCH1"));
			// The job keeps the threshold as a boxed byte, so the expected value is cast: a boxed
			// int 230 would not equal it.
			Assert.Equal((byte)230, blob.GetJobValue("ESOffDat_THRESHHI"));

			myoTest.DllWrapper.Disconnect();
			Native(myoTest, 248, 0, 0);
			// Blank settings and an empty name clear the library's offline data, so what
			// OfflineDataGet reads next comes from the job.
			myoTest.DllWrapper.OfflineDataSet(new ValvoVik.sSettings(), "");
			myoTest.OfflineDataLOADfromDB();
			ValvoVik.sSettings offline = new ValvoVik.sSettings();
			myoTest.DllWrapper.OfflineDataGet(ref offline);
			Assert.Equal(150, offline.nBoostElbowCH1);
			Assert.Equal(230, offline.byThreshHIGH);
			Assert.True(offline.bEleOptRightSide);
		}

		[Fact]
		public void ARecordingIsNotRenamedOntoAnotherOrToAnOverlongName()
		{
			string name = "A";
			answer = f => {
				MELTAZA.TORTALIN.ArchiveData.OpenSaveDlg archive = f as MELTAZA.TORTALIN.ArchiveData.OpenSaveDlg;
				if (archive == null)
					return false;
				// Save dialogs receive the current name and save; the open dialog defers two
				// renames and its close through BeginInvoke.
				if (archive.ForSave) {
					Find<TextBox>(f, "txtFileName").Text = name;
					Find<Button>(f, "btOpenSave").PerformClick();
				} else {
					// B is already taken by the other recording and the second name is 129
					// characters long; both are rejected.
					f.BeginInvoke((Action)delegate { EditLabel(f, "B"); EditLabel(f, new string('C', 129)); f.Close(); });
				}
				return true;
			};
			Native(customizing, 815, 0, 0);
			name = "B";
			Native(customizing, 815, 0, 0);
			// shown counts the dialogs before the load; the three added below are the archive
			// dialog itself and the two refusal messages.
			int shown = dialogs.Count;
			Native(customizing, 816, 0, 0);

			// Both recordings are still present under their own names.
			Assert.Equal(new[] { "A", "B" }, Recordings().OrderBy(n => n));
			// Both names are refused with a message.
			Assert.Equal(shown + 3, dialogs.Count);
		}
	}

	/// <summary>
	/// The elbow job as the program opens it: the shipped job type's configuration, its editors
	/// loaded by the editor host, the MyoTest tab behind its log-on.
	/// </summary>
	public class ElbowJobTests
	{
		[Fact]
		public void TheHostOpensTheElbowTabsWithTheMyoTestTabRefusedByThePasswordCheck()
		{
			// A new database file in the temp folder, named with a GUID so runs do not collide.
			string file = Path.Combine(Path.GetTempPath(), "ds-elbow-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			// EnsureDBStatus brings the file to the AlveRix schema before AlveRix opens it.
			new DBConfigureCE(connection, MELTAZA.ELNOREN.DataLayer.AlveRixSchema.Load()).EnsureDBStatus();
			MELTAZA.ELNOREN.DataLayer.AlveRix alveRix = new MELTAZA.ELNOREN.DataLayer.AlveRix();
			// Opens the database with the pocketpc DBMS name, the file's folder and name, and
			// empty user and password.
			alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", "");
			var company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			// A company is stored before the job is created.
			alveRix.CompanyAdd(company, alveRix.AddressNew(), false);
			DataBlob blob = new DataBlob();
			List<Form> answered = new List<Form>();
			List<string> captions = new List<string>();
			using (Timer answer = new Timer())
			using (frmMain main = new frmMain(alveRix))
			{
				answer.Interval = 100;
				answer.Tick += delegate {
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList()) {
						// The log-on is tried once with a user that obdlib's check refuses, then cancelled.
						if (f is LogOnDialog && captions.Count == 0) {
							// Tag marks the try: the first tick posts the log-on through
							// BeginInvoke and later ticks skip the dialog; once the refusal's
							// dialog has been logged, captions is non-empty and the branch below
							// closes the log-on.
							if (f.Tag == null)
								f.BeginInvoke((Action)delegate {
									f.Tag = "tried";
									f.Controls.Find("cboUserName", true)[0].Text = "anna";
									f.Controls.Find("textPassword", true)[0].Text = "secret12";
									f.AcceptButton.PerformClick();
								});
							continue;
						}
						answered.Add(f);
						captions.Add(f.Text);
						f.Close();
					}
				};
				answer.Start();
				main.Show();
				// Initialise loads the job types before the elbow's default configuration is
				// looked up.
				main.JobTypeSelection.Initialise();
				IJobTypeConfiguration elbow = ((ApplicationContentsManager)main.JobTypeSelection.ApplicationContents)
					.GetJobTypeDefinition("ValvoVik").FindDefaultConfiguration();

				// OpenJob succeeds although the MyoTest tab is refused.
				Assert.True(main.OpenJob(alveRix.JobNew(), blob, elbow));
				Assert.Equal(-1, blob.GetStateValue("uLevel", 0));
				// The host reports the refusal under the editor's name.
				Assert.Contains("ValvoVik MyoTest Editor", captions);
				OBHeaderStrip strip = (OBHeaderStrip)main.Controls.Find("obHeaderStrip", true).Single();
				Control screens = main.Controls.Find("pnlMain", true).Single();
				// The refused tab cannot be selected; each other tab can, and its visible editor
				// carries its name.
				Assert.False(strip.SelectTab("ValvoVik MyoTest Tab"));
				foreach (string tab in new[] { "ValvoVik Calibration Tab", "ValvoVik Selection Tab", "ValvoVik Setup Tab", "ValvoVik Customizing Tab" }) {
					Assert.True(strip.SelectTab(tab));
					// Single throws unless exactly one elbow editor in pnlMain is visible.
					Assert.Equal(tab, screens.Controls.OfType<EdElbBASE>().Single(e => e.Visible).MyName);
				}
			}
		}
	}

	/// <summary>
	/// The rules the elbow's jobs rest on.
	/// </summary>
	public class ElbowRuleTests
	{
		[Fact]
		public void TheElbowAngleChoosesTheAnimationFrameWithinTheRangeSeenSoFar()
		{
			ValvoVik.ExtensionAngle angle = new ValvoVik.ExtensionAngle();
			// The frame range runs from 1 to 250, which gives 249 steps.
			angle.m_byUICtrlMin = 1;
			angle.m_byUICtrlMax = 250;
			// One angle is no range yet.
			Assert.Equal(0, angle.MotionNotice(130));
			// A second angle makes a range of 30 to 130, and 30, its low end, gives 1.
			Assert.Equal(1, angle.MotionNotice(30));
			// 60 of the 100 degrees seen: frame 149 of 249 steps.
			Assert.Equal(149, angle.MotionNotice(90));
			// An unchanged angle draws nothing.
			Assert.Equal(0, angle.MotionNotice(90));
			// A new calibration forgets the range.
			angle.CalibrationInitialize();
			// After CalibrationInitialize, 90 is again a first angle with no range, giving 0.
			Assert.Equal(0, angle.MotionNotice(90));
		}

		static eInputDeviceCombi[] Inputs(OBElbPatient patient)
		{
			// The input combinations the patient offers, in the patient's own order.
			return patient.Inputs.Cast<OBInputDevice>().Select(i => i.IDC).ToArray();
		}

		static int[] Programs(OBElbPatient patient)
		{
			return patient.StdPrograms.Cast<OBStdProgram>().Select(p => p.ProgramNo).ToArray();
		}

		[Fact]
		public void TheSignalStrengthsChooseTheInputDevicesAndStandardPrograms()
		{
			// The patient is built with null; the offered lists are read back after each property
			// change and reflect it.
			OBElbPatient patient = new OBElbPatient(null);
			patient.SignalCH1 = eSignalStrength.essHigh;
			patient.SignalCH2 = eSignalStrength.essHigh;
			// Both channels high, before CoCoAbility is set: two electrodes alone or with the
			// linear transducer, and programs 1, 2 and 7.
			Assert.Equal(new[] { eInputDeviceCombi.eIdc2ELE, eInputDeviceCombi.eIdc2ELE1LT }, Inputs(patient));
			Assert.Equal(new[] { 1, 2, 7 }, Programs(patient));

			patient.CoCoAbility = false;
			// Without co-contraction three other combinations and programs 3 to 6 and 8 are
			// offered.
			Assert.Equal(new[] { eInputDeviceCombi.eIdc2ELE1SW, eInputDeviceCombi.eIdc2ELE4ST, eInputDeviceCombi.eIdc2ELE1LT }, Inputs(patient));
			Assert.Equal(new[] { 3, 4, 5, 6, 8 }, Programs(patient));

			patient.SignalCH2 = eSignalStrength.essLow;
			// With channel 2 low, eIdc2ELE1LT and program 8 remain; co-contraction then turns the
			// program into 7.
			Assert.Equal(new[] { eInputDeviceCombi.eIdc2ELE1LT }, Inputs(patient));
			Assert.Equal(new[] { 8 }, Programs(patient));

			patient.CoCoAbility = true;
			Assert.Equal(new[] { 7 }, Programs(patient));
		}

		[Fact]
		public void AChannelWithoutSignalOffersTheSwitchesOrOneElectrode()
		{
			OBElbPatient patient = new OBElbPatient(null);
			patient.CoCoAbility = false;
			// A new patient with no signal set and no co-contraction gets the switch combinations
			// and programs 3, 4, 5 and 8.
			Assert.Equal(new[] { eInputDeviceCombi.eIdc2SW, eInputDeviceCombi.eIdc1SW1LT, eInputDeviceCombi.eIdc1SW4ST }, Inputs(patient));
			Assert.Equal(new[] { 3, 4, 5, 8 }, Programs(patient));

			patient.SignalCH1 = eSignalStrength.essHigh;
			Assert.Equal(new[] { eInputDeviceCombi.eIdc1ELE1LT }, Inputs(patient));
			// One high channel narrows the inputs to eIdc1ELE1LT and the programs to 9.
			Assert.Equal(new[] { 9 }, Programs(patient));
		}
	}
}
