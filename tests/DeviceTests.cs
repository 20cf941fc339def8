/*
 * Drives the knee device end to end in xUnit tests: each test connects BackgroundEditor to port
 * STANDIN, opens editors on a host form, acts on their controls and waits on the WinForms message
 * loop until the device reports the expected state. Pump, Click, Find and AnswerDialogs are shared
 * helpers, and AnswerDialogs's timer fires only while Pump or another message loop runs, so each
 * wait goes through Pump. Protocol items, the checksum and CalcMaxLoadPrecise are tested without a
 * link, the last through reflection on its static state. ConnectedDevice connects and zeroes one
 * device for all ConnectedDeviceTests, so their writes carry over between them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataStation.Stubs;
using MELTAZA.ELNOREN.Communication;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib;
using Microsoft.Win32;
using Xunit;
using ConnectionMethod = MELTAZA.Vienna.OBComLib.Common.ConnectionMethod;
using ConnectionType = MELTAZA.Vienna.OBComLib.Common.ConnectionType;
using Timer = System.Windows.Forms.Timer;

namespace DataStation.Tests
{
	/// <summary>
	/// The knee-device jobs through the editors, BackgroundEditor (their device driver) and
	/// OBComModul, with the stand-in at the far end of the line (port STANDIN, App.config), and
	/// the rules they rest on. Every safety question of the editors is answered OK.
	/// </summary>
	public class DeviceTests
	{
		/// <summary>
		/// Polls done until it holds or the given seconds pass, calling Application.DoEvents
		/// between checks so timers, control events and the link's callbacks get to run on this
		/// thread; the 5 ms sleep keeps the loop from spinning. The final call to done decides the
		/// result, so a condition met right at the deadline still counts.
		/// </summary>
		internal static bool Pump(Func<bool> done, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return done();
		}

		/// <summary>
		/// Connects to port STANDIN: by cable (Lwl) or, as the Bluetooth tab does, through the
		/// dongle (a port without details, as on Linux, is taken for the dongle).
		/// </summary>
		internal static BackgroundEditor Connect(string ruleSet, ConnectionType type)
		{
			// RuleSet is a static field and is set before the link is opened; every later
			// connection in the process sees the last value assigned.
			KneeDeviceStandIn.RuleSet = ruleSet;
			BackgroundEditor device = BackgroundEditor.Me;
			Assert.Equal(OBComModul.ErrorCode.NoError, device.OpenConnection(ConnectionMethod.Usb, type, "STANDIN", true));
			// Opening only starts the connection; the state reaches Connected later through the
			// message loop, so it is pumped for up to 40 seconds.
			Assert.True(Pump(() => device.ConnectionState == ZenvaLiaConnectionState.Connected, 40));
			return device;
		}

		internal static KneeDeviceStandIn StandIn(BackgroundEditor device)
		{
			// Looks for the KneeDeviceStandIn among the sources of the link's channels; Single
			// throws unless exactly one channel has such a source.
			return device.com.ChannelContainer.Channels.Cast<Channel>().Select(c => c.Source).OfType<KneeDeviceStandIn>().Single();
		}

		internal static void Click(Control control)
		{
			// Calls the protected OnClick through reflection, which raises Click on any Control
			// type, not only on those that offer PerformClick.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		internal static T Find<T>(Control editor, string name) where T : Control
		{
			// Searches all nested controls; Single throws if the name is missing or used more than
			// once, and the cast throws on a control of another type.
			return (T)editor.Controls.Find(name, true).Single();
		}

		/// <summary>Answers every modal dialog with OK and counts them.</summary>
		internal static Timer AnswerDialogs(Action<Form> seen)
		{
			// A WinForms timer ticks on the UI thread and only while messages are processed, such
			// as inside Pump or a modal dialog's own loop.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// Takes only modal forms whose DialogResult is still None, and copies the list
				// first because setting DialogResult ends a modal form and changes OpenForms
				// during the loop; a dialog once answered is therefore passed to seen just once.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
				{
					seen(f);
					f.DialogResult = DialogResult.OK;
				}
			};
			timer.Start();
			// The caller disposes the returned timer to stop the answering.
			return timer;
		}

		[Fact]
		public void ConnectionEditorShowsSerialNumberAndBatteryOverTheDongleAndDisconnectCloses()
		{
			// The editor is initialised and activated before the device connects; the serial
			// number, battery level and modifier checked below are what rul408 reports over the
			// dongle path.
			ConnectionEditor editor = new ConnectionEditor();
			editor.SetDataBlob(new DataBlob());
			editor.Initialise();
			editor.BecomeActive();
			BackgroundEditor device = Connect("rul408", ConnectionType.Bluetooth);
			Assert.True(device.com.ConnectigViaDongle);
			Assert.Equal("000300", editor.Controls.Find("lblSerialnumber", true)[0].Text);
			Assert.Equal(79, editor.Controls.Find("batteryState", true).OfType<BatteryState>().Single().Value);
			Assert.Equal(cLegTypes.CLeg2ndMode, device.CLegType);
			Assert.Equal("ServiceUser", device.LastModifier);
			// CloseConnection leaves the state Disconnected at once, without any pumping.
			device.CloseConnection();
			Assert.Equal(ZenvaLiaConnectionState.Disconnected, device.ConnectionState);
			device.Dispose();
		}

		[Fact]
		public void StandModeIsSwitchedOnTheDevice()
		{
			// The host form is shown before Initialise so the editor and its radio button have
			// window handles.
			Form host = new Form();
			Timer dialogs = AnswerDialogs(f => { });
			StandModeEditor editor = new StandModeEditor();
			editor.SetDataBlob(new DataBlob());
			host.Controls.Add(editor);
			host.Show();
			editor.Initialise();
			BackgroundEditor device = Connect("basic3", ConnectionType.Lwl);
			try
			{
				Assert.Equal(cLegTypes.CompactNeu, device.CLegType);
				// The zero setting is completed on the device before the editor is activated, as
				// ConnectedDevice also does through the CalibrationEditor.
				device.DoZeroSetting();
				Assert.True(Pump(() => device.ZeroSetting == ZeroSetting.OKNoError, 10));
				editor.BecomeActive();
				// Clicking the active-mode radio button writes StandMode to the device
				// asynchronously; the poll waits until the device's slider reads 1.
				Click(Find<RadioButton>(editor, "rb_standModeActive"));
				Assert.True(Pump(() => device.GetSliderValues("StandMode")._value == 1, 10));
			}
			finally
			{
				// Cleanup runs even when an assertion fails, stopping the dialog timer before the
				// link is closed and the host form disposed.
				dialogs.Dispose();
				device.CloseConnection();
				device.Dispose();
				host.Dispose();
			}
		}

		/// <summary>
		/// The link's own errors (a port that is not there, no Bluetooth adapter), and a device of
		/// another type than the job's, whose link ConnectionEditor closes (message 3017).
		/// </summary>
		[Fact]
		public void ConnectIsRefusedWithoutDeviceOrWithAnotherTypeThanTheJobs()
		{
			BackgroundEditor device = BackgroundEditor.Me;
			Form host = new Form();
			int messages = 0;
			Timer dialogs = AnswerDialogs(f => messages++);
			try
			{
				// COM99 is taken as a port that is not there, so the open fails with
				// SelectedComPortNotAvailable; CloseConnection resets the link before the next
				// attempt.
				Assert.Equal(OBComModul.ErrorCode.SelectedComPortNotAvailable, device.OpenConnection(ConnectionMethod.Usb, ConnectionType.Lwl, "COM99", true));
				device.CloseConnection();
				// This overload, given no port, fails with BluetoothAdapterNotAvailable when the
				// machine has no Bluetooth adapter.
				Assert.Equal(OBComModul.ErrorCode.BluetoothAdapterNotAvailable, device.OpenConnection(ConnectionMethod.Bluetooth, ConnectionType.Bluetooth));
				device.CloseConnection();

				DataBlob job = new DataBlob();
				// The job records CompactNeu as its device type, while rul408 reports CLeg2ndMode,
				// so the two disagree.
				job.SetJobValue("CLegType", cLegTypes.CompactNeu.ToString(), Category.InternalParameters, "ConnectionEditor");
				ConnectionEditor editor = new ConnectionEditor();
				editor.SetDataBlob(job);
				host.Controls.Add(editor);
				host.Show();
				editor.Initialise();
				KneeDeviceStandIn.RuleSet = "rul408";
				Assert.Equal(OBComModul.ErrorCode.NoError, device.OpenConnection(ConnectionMethod.Usb, ConnectionType.Lwl, "STANDIN", true));
				// Waits until the link has read the device type and exactly one dialog has been
				// answered; messages counts every modal dialog, so any extra question keeps the
				// condition false until the timeout.
				Assert.True(Pump(() => device.CLegType == cLegTypes.CLeg2ndMode && messages == 1, 20));
				Assert.Equal(ZenvaLiaConnectionState.Disconnected, device.ConnectionState);
			}
			finally
			{
				dialogs.Dispose();
				device.CloseConnection();
				device.Dispose();
				host.Dispose();
			}
		}

		/// <summary>A first start, with no port settings stored, sets the link to a standard baud rate.</summary>
		[Fact]
		public void WithoutStoredPortSettingsTheLinkHasAStandardBaudRate()
		{
			// CreateSubKey opens the key if it exists, and DeleteValue with false does nothing
			// when PortSettings is already absent, so the test starts from no stored settings
			// either way.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\EvvoDorAT\\OBComLib"))
			{
				key.DeleteValue("PortSettings", false);
			}
			// OBComModul is built directly on a CLegDriver, without BackgroundEditor, and released
			// with DisposeEx in finally.
			OBComModul com = new OBComModul(new CLegDriver());
			try
			{
				Assert.Contains(com.PortSettings.BaudRate, OBComModul.StdBaudRates);
			}
			finally
			{
				com.DisposeEx();
			}
		}

		/// <summary>
		/// The link's additional settings refuse assigned numbers of which a later one is not hex:
		/// a warning, and the numbers stay as they were.
		/// </summary>
		[Fact]
		public void AdditionalSettingsRefuseAssignedNumbersThatAreNotHex()
		{
			OBComModul com = new OBComModul(new CLegDriver());
			// The device settings are filled so the dialog has values to show; 0x1F00 is the
			// assigned number that the refused input must leave in place.
			com.DeviceSettings.DeviceId = new string[] { "V:CP62" };
			com.DeviceSettings.AliveCmd = "7v";
			com.DeviceSettings.BluetoothIdString = new string[] { "BionicLink" };
			com.DeviceSettings.BluetoothAssignedNum = new int[] { 0x1F00 };
			com.PortSettings.BluetoothAuthPin = "";
			int messages = 0;
			Timer dialogs = AnswerDialogs(f => messages++);
			AdditionalSettingsDlg settings = new AdditionalSettingsDlg(com);
			try
			{
				settings.Show();
				// The first entry parses as hex and the second does not, as G is no hex digit; the
				// whole input is refused, not just the bad entry.
				Find<TextBox>(settings, "txtAsssignedNumber").Text = "1F00, 1G00";
				Click(Find<Button>(settings, "btnOk"));
				// The one message is the warning, answered by the dialog timer inside the
				// warning's own modal loop.
				Assert.Equal(1, messages);
				Assert.Equal(new int[] { 0x1F00 }, com.DeviceSettings.BluetoothAssignedNum);
			}
			finally
			{
				dialogs.Dispose();
				settings.Dispose();
				com.DisposeEx();
			}
		}

		[Fact]
		public void FrameChecksumIsTheWrappedByteSum()
		{
			// The ASCII bytes sum to 55 + 101 + 108 + 48 + 3 × 102 = 618, and 618 % 256 = 106, so
			// 106 is the valid checksum byte.
			byte[] frame = Encoding.ASCII.GetBytes("7el0fff");
			CheckSum8ValidatorProtocolItem check = new CheckSum8ValidatorProtocolItem();
			// Width is 1, matching the single byte passed to Receive after the frame bytes.
			check.Width = 1;
			foreach (byte b in frame)
			{
				check.Listen(b);
			}
			check.Receive((byte)(frame.Sum(b => b) % 256));
			Assert.True(check.IsValid());
			// Reset clears the running state so the same frame can be listened to again.
			check.Reset();
			foreach (byte b in frame)
			{
				check.Listen(b);
			}
			// 107 is one off the sum and must fail; the +1 comes after the modulo, and 106 + 1
			// still fits in a byte.
			check.Receive((byte)(frame.Sum(b => b) % 256 + 1));
			Assert.False(check.IsValid());
		}

		/// <summary>A protocol of several items holds the channel from its first item and is complete only after its last.</summary>
		[Fact]
		public void ProtocolIsCompleteOnlyAfterItsLastItem()
		{
			// A byte match on 10 followed by a two-byte buffer forms the incoming frame.
			Protocol protocol = new Protocol();
			ByteMatchProtocolItem match = new ByteMatchProtocolItem();
			match.SetMatchBytes(new byte[] { 10 });
			BufferProtocolItem buffer = new BufferProtocolItem();
			buffer.BufferSize = 2;
			protocol.ItemsIn.Add(match);
			protocol.ItemsIn.Add(buffer);
			// Byte 10 matches and starts the frame, 0x37 fills the first buffer slot with the
			// frame still open, and 0x76 fills the second and completes it; a null sender is
			// passed to OnByteReceived.
			Assert.Equal(new[] { StreamControl.FrameStart, StreamControl.FrameStart, StreamControl.FrameOk },
				new byte[] { 10, 0x37, 0x76 }.Select(b => protocol.OnByteReceived(null, b)).ToArray());
		}

		/// <summary>A handler that fails once does not stop the link's later events.</summary>
		[Fact]
		public void TheLinkKeepsDeliveringAfterAHandlerFailedOnce()
		{
			Channel channel = new Channel();
			// A bare Channel with a KneeDeviceStandIn as its source, outside OBComModul.
			channel.Source = new KneeDeviceStandIn();
			int seen = 0;
			bool ready = false;
			channel.OnStatusChange += delegate(Channel c, Channel.ChannelStatusChange status)
			{
				// ready is updated before the throw, so a Ready status in the very first call
				// still counts; seen rises on every call, so just the first call throws.
				ready |= status.SourceStatus == DataSourceStatus.Ready;
				if (seen++ == 0)
					throw new InvalidOperationException();
			};
			channel.Start();
			try
			{
				Assert.True(Pump(() => ready, 10));
			}
			finally
			{
				// Stops the channel, waits until it has stopped, then cleans up, in that order,
				// even when the poll failed.
				channel.Stop();
				channel.WaitTillStopped();
				channel.CleanUp();
			}
		}

		/// <summary>CalcMaxLoadPrecise (internal): its result is g_MAX_AVERAGE, 0 until it is found.</summary>
		private static readonly Type Calc = typeof(BackgroundEditor).Assembly.GetType("CalcMaxLoadPrecise");

		private static object Call(string method, params object[] args)
		{
			// GetMethod finds the public static method by name and Invoke passes null as target;
			// CalcMaxLoadPrecise keeps its state in static fields, so it persists between calls
			// and between tests.
			return Calc.GetMethod(method).Invoke(null, args);
		}

		private static int MaxLoadResult
		{
			// g_MAX_AVERAGE is read as a static field and unboxed as an int.
			get { return (int)Calc.GetField("g_MAX_AVERAGE").GetValue(null); }
		}

		/// <summary>Feeds steps of dump samples as BackgroundEditor does; true once a result is found.</summary>
		private static bool Feed(int steps, int swingLoad)
		{
			// One step is 16 samples; rule gives each sample's rule number and knee its knee
			// value, both indexed by i % 16.
			int[] rule = { 2, 2, 2, 2, 2, 2, 3, 4, 5, 5, 5, 1, 1, 1, 1, 1 };
			int[] knee = { 16, 16, 16, 16, 16, 16, 30, 30, 60, 70, 65, 50, 30, 30, 16, 16 };
			for (int i = 0; i < steps * rule.Length; i++)
			{
				// Samples 0 to 5 of a step carry load 200, samples 6 to 11 the swing load, and
				// samples 12 to 15 load 128.
				int load = i % 16 < 6 ? 200 : i % 16 < 12 ? swingLoad : 128;
				// Each sample is a hex string with rule, knee and load as two hex digits each
				// between fixed digits; sample 6 with swing load 100 gives rule 3, knee 30 and
				// load 100, that is "00031E6464005000".
				Call("g_max_Hex2Dec", string.Format("00{0:X2}{1:X2}{2:X2}64005000", rule[i % 16], knee[i % 16], load));
				// The four static methods run in this order for every sample.
				Call("g_max_Datenuebernahme");
				Call("g_MAX_DetermineRuleNr");
				Call("g_max_Schrittanalyse");
			}
			// Samples accumulate, so the result reflects all samples fed since the last
			// g_max_StartAutomatik, not only those of this call.
			return MaxLoadResult != 0;
		}

		[Fact]
		public void CalcMaxLoadPreciseNeedsTenSteadyStepsThatUnloadInSwing()
		{
			// g_MAX_RuleInterpreter is set to true before the analysis is started with 200.
			Calc.GetField("g_MAX_RuleInterpreter").SetValue(null, true);
			Call("g_max_StartAutomatik", 200);
			// Ten steps are not yet enough; Feed(2, 100) continues the same run, so the result
			// appears after twelve steps in all and equals the stance load 200.
			Assert.False(Feed(10, 100));
			Assert.True(Feed(2, 100));
			Assert.Equal(200, MaxLoadResult);

			Call("g_max_StartAutomatik", 200);
			// A new start with swing load 130 finds nothing in twenty steps, whereas swing load
			// 100 above led to a result.
			Assert.False(Feed(20, 130));
		}

		[Fact]
		public void TheDeviceKeepsWhatWasWrittenToItAcrossAReconnect()
		{
			BackgroundEditor device = Connect("rul408", ConnectionType.Lwl);
			try
			{
				int value = device.GetSliderValues("StanceFlexion")._value;
				// Moves the value 7 toward the middle: 40 becomes 47 and 60 becomes 53.
				int written = value > 50 ? value - 7 : value + 7;
				device.SetSliderValue("StanceFlexion", written);
				// The write reaches the device asynchronously, so it is polled before the link is
				// closed.
				Assert.True(Pump(() => device.GetSliderValues("StanceFlexion")._value == written, 10));
				device.CloseConnection();
				// device is reassigned so that finally closes and disposes the second connection;
				// the value read from it must have survived the reconnect.
				device = Connect("rul408", ConnectionType.Lwl);
				Assert.Equal(written, device.GetSliderValues("StanceFlexion")._value);
			}
			finally
			{
				device.CloseConnection();
				device.Dispose();
			}
		}
	}

	/// <summary>
	/// A knee device (rul408) connected by cable, its zero setting done in the CalibrationEditor,
	/// and a shown form that holds the editors of the tests; every safety question is answered OK.
	/// </summary>
	public class ConnectedDevice : IDisposable
	{
		/// <summary>
		/// Connected once in the constructor and shared by every test of ConnectedDeviceTests.
		/// </summary>
		public readonly BackgroundEditor Device;
		public readonly Form Host = new Form();
		/// <summary>
		/// Field initializers run before the constructor body, so the host form and the dialog
		/// timer exist before the device connects.
		/// </summary>
		private readonly Timer dialogs = DeviceTests.AnswerDialogs(f => { });

		public ConnectedDevice()
		{
			// The host is sized and shown before connecting, so editors opened on it get window
			// handles.
			Host.Size = new System.Drawing.Size(1000, 750);
			Host.Show();
			Device = DeviceTests.Connect("rul408", ConnectionType.Lwl);
			CalibrationEditor calibration = Open(new CalibrationEditor(), new DataBlob());
			Assert.Equal(ZeroSetting.NotDone, Device.ZeroSetting);
			// The calibration editor has a single button, and clicking it leads the device from
			// NotDone to OKNoError, which the poll waits for.
			DeviceTests.Click(calibration.Controls.OfType<Button>().Single());
			Assert.True(DeviceTests.Pump(() => Device.ZeroSetting == ZeroSetting.OKNoError, 10));
		}

		/// <summary>Shows an editor of a job as the job host does.</summary>
		public T Open<T>(T editor, DataBlob job) where T : Editor
		{
			// The job is set before Initialise, and its values are loaded into the controls before
			// BecomeActive; editors are added to Host and not removed, and BringToFront puts the
			// newest on top.
			editor.SetDataBlob(job);
			editor.Dock = DockStyle.Fill;
			Host.Controls.Add(editor);
			editor.BringToFront();
			editor.Initialise();
			editor.JobDataToControlValues();
			editor.BecomeActive();
			return editor;
		}

		public void Dispose()
		{
			// Stops answering dialogs first, then closes the link and disposes the device and the
			// host form.
			dialogs.Dispose();
			Device.CloseConnection();
			Device.Dispose();
			Host.Dispose();
		}
	}

	/// <summary>
	/// xUnit creates one ConnectedDevice for all tests of this class and disposes it after the
	/// last, so values one test writes stay on the device for the others; the tests read starting
	/// values from the device instead of assuming them.
	/// </summary>
	public class ConnectedDeviceTests : IClassFixture<ConnectedDevice>
	{
		private readonly ConnectedDevice connected;
		private readonly BackgroundEditor device;

		public ConnectedDeviceTests(ConnectedDevice connected)
		{
			this.connected = connected;
			device = connected.Device;
		}

		[Fact]
		public void SliderIsMovedInTheConfigurationAndReadBackWithinTheDeviceLimits()
		{
			ConfigurationEditor editor = connected.Open(new ConfigurationEditor(), new DataBlob());
			ColoredSlider slider = DeviceTests.Find<ColoredSlider>(editor, "sldSPR");
			// The slider opens showing the device's current StanceFlexion value.
			Assert.Equal(device.GetSliderValues("StanceFlexion")._value, slider.Value);
			int moved = slider.Value + 1;
			// OnKeyDown with the Right key moves the slider one step up; the slider disables
			// itself while the value is written and is enabled again when the write is done, and
			// the device then holds the moved value.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slider, new object[] { new KeyEventArgs(Keys.Right) });
			Assert.False(slider.Enabled);
			Assert.True(DeviceTests.Pump(() => slider.Enabled, 10));
			Assert.Equal(moved, device.GetSliderValues("StanceFlexion")._value);

			Slider s = device.GetSliderValues("StanceFlexion");
			// Assigning a value beyond the device's maximum leaves the slider at 100.
			slider.Value = s._maxValue + 50;
			Assert.Equal(100, slider.Value);
			editor.BecomeInactive();
		}

		[Fact]
		public void MaxLoadWizardEndsWithTheStanceLoadOfSteadySteps()
		{
			ConfigurationEditor editor = connected.Open(new ConfigurationEditor(), new DataBlob());
			// The tab is left and shown again before the wizard starts.
			editor.BecomeInactive();
			editor.BecomeActive();
			LabelCBG result = DeviceTests.Find<LabelCBG>(editor, "lbValueMLP");
			DeviceTests.Click(DeviceTests.Find<Button>(editor, "btnRestartMLP"));
			// Starting the wizard switches the link to the dump protocol; the device's dump
			// samples then lead to a result of 200.
			Assert.True(device.com.CLegDumpProtocolEnabled);
			Assert.True(DeviceTests.Pump(() => result.CenterLblText == "200", 30));
			// The samples that follow the result leave the wizard ended.
			DeviceTests.Pump(() => false, 1);
			Assert.False(device.com.CLegDumpProtocolEnabled);
			Assert.True(DeviceTests.Find<Button>(editor, "btnConfirmMLP").Enabled);
			editor.BecomeInactive();
		}

		[Fact]
		public void SecondModePresetIsSetInTheSecondModeOfTheDevice()
		{
			KneeDeviceStandIn standIn = DeviceTests.StandIn(device);
			SecondModeEditor editor = connected.Open(new SecondModeEditor(), new DataBlob());
			// Opening the second-mode editor switches the device to mode 2; leaving it switches
			// back to mode 1, checked at the end.
			Assert.True(DeviceTests.Pump(() => standIn.Mode == 2, 10));
			DeviceTests.Click(DeviceTests.Find<Button>(editor, "btnSkate"));
			// The Skate preset writes 75 to BasicFlexion and 30 to IncreasedDamping.
			Assert.True(DeviceTests.Pump(() => device.GetSliderValues("BasicFlexion")._value == 75 && device.GetSliderValues("IncreasedDamping")._value == 30, 10));
			// Exactly these two sliders are marked as second-mode sliders, compared in name order.
			Assert.Equal(new[] { "BasicFlexion", "IncreasedDamping" }, device.GetSliderList().Where(x => x._2ndMode).Select(x => x._internalName).OrderBy(x => x));
			editor.BecomeInactive();
			Assert.True(DeviceTests.Pump(() => standIn.Mode == 1, 10));
		}

		/// <summary>
		/// The device's values saved into the job (with its second mode's under "*2") offer the
		/// Expert report; written back to the device they show as its values in the Overview.
		/// </summary>
		[Fact]
		public void JobIsWrittenToTheDeviceAndReadBackInTheOverview()
		{
			DataBlob job = new DataBlob();
			ExpertEditor expert = connected.Open(new ExpertEditor(), job);
			// The test fails if the editor refuses to save its values into the job.
			Assert.True(expert.ControlValuesToJobData());
			Assert.NotNull(expert.GetPrintableReportDetails());
			int saved = (int)job.GetJobValue("StanceFlexion");
			Assert.True(job.JobValueExists("BasicFlexion*2"));

			// The device now differs from the job by 10, so the Overview can show job and device
			// apart.
			device.SetSliderValue("StanceFlexion", saved + 10);
			Assert.True(DeviceTests.Pump(() => device.GetSliderValues("StanceFlexion")._value == saved + 10, 10));
			device.LoadDataList = true;
			OverviewEditor overview = connected.Open(new OverviewEditor(), job);
			LabelCGBContainer main = DeviceTests.Find<LabelCGBContainer>(overview, "labelCGBContainerMain");
			LabelCBG line = main.Controls.OfType<LabelCBG>().Single(l => l.InternalSliderName == "StanceFlexion");
			// The centre label shows the job's value, not the device's saved + 10.
			Assert.Equal(saved.ToString(), line.CenterLblText);
			// The container is sized to end at the bottom of its lowest child.
			Assert.Equal(main.Controls.Cast<Control>().Max(c => c.Bottom), main.Height);
			DeviceTests.Click(DeviceTests.Find<Button>(overview, "cmdSaveToLeg"));
			// cmdSaveToLeg writes the job to the device; the right label then shows the device
			// value, which has returned to saved.
			Assert.True(DeviceTests.Pump(() => line.RightLblText == saved.ToString(), 10));
			Assert.Equal(saved, device.GetSliderValues("StanceFlexion")._value);
		}
	}
}
