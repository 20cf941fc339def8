using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataStation.Stubs;
using MELTAZA.ELNOREN.Communication;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib;
using Xunit;
using ConnectionMethod = MELTAZA.Vienna.OBComLib.Common.ConnectionMethod;
using ConnectionType = MELTAZA.Vienna.OBComLib.Common.ConnectionType;

namespace DataStation.Tests
{
	/// <summary>
	/// The knee-device jobs through BackgroundEditor (the editors' device driver) and OBComModul,
	/// with the stand-in at the far end of the line (port STANDIN, App.config), and the rules they
	/// rest on.
	/// </summary>
	public class DeviceTests
	{
		private static bool Pump(Func<bool> done, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			return done();
		}

		private static BackgroundEditor Connect(string ruleSet)
		{
			KneeDeviceStandIn.RuleSet = ruleSet;
			BackgroundEditor device = BackgroundEditor.Me;
			Assert.Equal(OBComModul.ErrorCode.NoError, device.OpenConnection(ConnectionMethod.Usb, ConnectionType.Lwl, "STANDIN", true));
			Assert.True(Pump(() => device.ConnectionState == ZenvaLiaConnectionState.Connected, 40));
			return device;
		}

		private static void Close(BackgroundEditor device)
		{
			device.CloseConnection();
			device.Dispose();
		}

		[Fact]
		public void ConnectionEditorShowsSerialNumberAndBatteryAndDisconnectCloses()
		{
			ConnectionEditor editor = new ConnectionEditor();
			editor.SetDataBlob(new MELTAZA.ELNOREN.Data.DataBlob());
			editor.Initialise();
			editor.BecomeActive();
			BackgroundEditor device = Connect("rul408");
			Assert.Equal("000300", editor.Controls.Find("lblSerialnumber", true)[0].Text);
			Assert.Equal(79, editor.Controls.Find("batteryState", true).OfType<BatteryState>().Single().Value);
			Assert.Equal(cLegTypes.CLeg2ndMode, device.CLegType);
			Assert.Equal("ServiceUser", device.LastModifier);
			device.CloseConnection();
			Assert.Equal(ZenvaLiaConnectionState.Disconnected, device.ConnectionState);
			device.Dispose();
		}

		[Fact]
		public void SliderValueIsWrittenAndReadBackWithinTheDeviceLimits()
		{
			BackgroundEditor device = Connect("rul408");
			try
			{
				device.SetSliderValue("StanceFlexion", 70);
				Assert.True(Pump(() => device.GetSliderValues("StanceFlexion")._value == 70, 10));
				Slider s = device.GetSliderValues("StanceFlexion");
				ColoredSlider slider = new ColoredSlider();
				slider.setValues(s._maxValue, s._minValue, s._value, s._stepsize);
				slider.Value = s._maxValue + 50;
				Assert.Equal(100, slider.Value);
			}
			finally
			{
				Close(device);
			}
		}

		/// <summary>CalcMaxLoadPrecise (internal): its result is g_MAX_AVERAGE, 0 until it is found.</summary>
		private static readonly Type Calc = typeof(BackgroundEditor).Assembly.GetType("CalcMaxLoadPrecise");

		private static object Call(string method, params object[] args)
		{
			return Calc.GetMethod(method).Invoke(null, args);
		}

		private static int MaxLoadResult
		{
			get { return (int)Calc.GetField("g_MAX_AVERAGE").GetValue(null); }
		}

		private static void StartMaxLoad(int maxLoad)
		{
			Calc.GetField("g_MAX_RuleInterpreter").SetValue(null, true);
			Call("g_max_StartAutomatik", maxLoad);
		}

		[Fact]
		public void MaxLoadWizardEndsWithTheStanceLoadOfSteadySteps()
		{
			BackgroundEditor device = Connect("rul408");
			try
			{
				StartMaxLoad(device.GetSliderValues("MaxToeHeelLoad")._value);
				device.StartDump();
				Assert.True(Pump(() => MaxLoadResult != 0, 30));
				device.StopDump();
				Assert.Equal(200, MaxLoadResult);
			}
			finally
			{
				Close(device);
			}
		}

		[Fact]
		public void StandModeIsSwitchedOnTheDevice()
		{
			BackgroundEditor device = Connect("basic3");
			try
			{
				Assert.Equal(cLegTypes.CompactNeu, device.CLegType);
				device.SetStandMode(true);
				Assert.True(Pump(() => device.GetSliderValues("StandMode")._value == 1, 10));
			}
			finally
			{
				Close(device);
			}
		}

		[Fact]
		public void SecondModeIsSwitchedOnTheDevice()
		{
			BackgroundEditor device = Connect("rul408");
			try
			{
				KneeDeviceStandIn standIn = device.com.ChannelContainer.Channels.Cast<Channel>().Select(c => c.Source).OfType<KneeDeviceStandIn>().Single();
				device.SwitchMode(2);
				Assert.True(Pump(() => standIn.Mode == 2, 10));
				Assert.True(device.SecondMode);
			}
			finally
			{
				Close(device);
			}
		}

		[Fact]
		public void JobValuesAreWrittenToTheDeviceAndReadBack()
		{
			BackgroundEditor device = Connect("rul408");
			try
			{
				device.JobDataList.Clear();
				device.JobDataList.Add("StanceFlexion", new Slider(1, "StanceFlexion") { _value = 33 });
				device.JobDataList.Add("SwingExtension", new Slider(3, "SwingExtension") { _value = 44 });
				device.WriteJobDataToCleg();
				Assert.True(Pump(() => device.GetSliderValues("StanceFlexion")._value == 33 && device.GetSliderValues("SwingExtension")._value == 44, 10));
			}
			finally
			{
				Close(device);
			}
		}

		[Fact]
		public void ConnectWithoutDeviceGivesTheLinksErrors()
		{
			BackgroundEditor device = BackgroundEditor.Me;
			try
			{
				Assert.Equal(OBComModul.ErrorCode.SelectedComPortNotAvailable, device.OpenConnection(ConnectionMethod.Usb, ConnectionType.Lwl, "COM99", true));
				device.CloseConnection();
				Assert.Equal(OBComModul.ErrorCode.BluetoothAdapterNotAvailable, device.OpenConnection(ConnectionMethod.Bluetooth, ConnectionType.Bluetooth));
			}
			finally
			{
				Close(device);
			}
		}

		[Fact]
		public void FrameChecksumIsTheWrappedByteSum()
		{
			byte[] frame = Encoding.ASCII.GetBytes("7el0fff");
			CheckSum8ValidatorProtocolItem check = new CheckSum8ValidatorProtocolItem();
			check.Width = 1;
			foreach (byte b in frame)
			{
				check.Listen(b);
			}
			check.Receive((byte)(frame.Sum(b => b) % 256));
			Assert.True(check.IsValid());
			check.Reset();
			foreach (byte b in frame)
			{
				check.Listen(b);
			}
			check.Receive((byte)(frame.Sum(b => b) % 256 + 1));
			Assert.False(check.IsValid());
		}

		/// <summary>Feeds steps of dump samples as BackgroundEditor does; true once a result is found.</summary>
		private static bool Feed(int steps, int swingLoad)
		{
			int[] rule = { 2, 2, 2, 2, 2, 2, 3, 4, 5, 5, 5, 1, 1, 1, 1, 1 };
			int[] knee = { 16, 16, 16, 16, 16, 16, 30, 30, 60, 70, 65, 50, 30, 30, 16, 16 };
			for (int i = 0; i < steps * rule.Length; i++)
			{
				int load = i % 16 < 6 ? 200 : i % 16 < 12 ? swingLoad : 128;
				Call("g_max_Hex2Dec", string.Format("00{0:X2}{1:X2}{2:X2}64005000", rule[i % 16], knee[i % 16], load));
				Call("g_max_Datenuebernahme");
				Call("g_MAX_DetermineRuleNr");
				Call("g_max_Schrittanalyse");
			}
			return MaxLoadResult != 0;
		}

		[Fact]
		public void CalcMaxLoadPreciseNeedsTenSteadyStepsThatUnloadInSwing()
		{
			StartMaxLoad(200);
			Assert.False(Feed(10, 100));
			Assert.True(Feed(2, 100));
			Assert.Equal(200, MaxLoadResult);

			StartMaxLoad(200);
			Assert.False(Feed(20, 130));
		}
	}
}
