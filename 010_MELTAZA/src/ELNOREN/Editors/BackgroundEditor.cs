/*
 * Runs the device link for the editors as a single shared control that owns a communication
 * module, five timers and a FIFO of pending commands. OpenConnection configures and connects the
 * module; the first Connected state starts tmrStartUp, which attaches the answer listener and
 * queues the first request. tmrProcessCommand_Tick sends one queued command at a time, and only
 * after the previous answer has arrived. com_ProtocolReceived hands each ASCII answer to a parser
 * chosen by the kind of the last command sent, and each startup parser queues the next step: PW
 * lines, header, ruleset name, slider lines, battery reading, then a reset that finally reports
 * Connected. Once the queue is empty, angle/load polling keeps it busy, and results reach the UI
 * only through the public events and fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using MELTAZA.Vienna.OBComLib;
using MELTAZA.ELNOREN.License;
using ConnectionMethod = MELTAZA.Vienna.OBComLib.Common.ConnectionMethod;
using ConnectionType = MELTAZA.Vienna.OBComLib.Common.ConnectionType;
using ErrorCode = MELTAZA.Vienna.OBComLib.OBComModul.ErrorCode;
using ComConnectionState = MELTAZA.Vienna.OBComLib.ConnectionState;
using MELTAZA.ELNOREN.Communication;

namespace MELTAZA.ELNOREN.Editors
{
    /// <summary>
    /// Used as a singleton: the constructor is private and every caller goes through Me, so all
    /// editors share one connection, one command queue and one set of timers.
    /// </summary>
    public class BackgroundEditor : UserControl, IDisposable
    {
        #region MPI3-Variables
        /// <summary>
        /// Passes through the product version reported by the communication module.
        /// </summary>
        public string MainElectronicNr
        {
            get { return com.ProductVersion; }
        }
        #endregion

        #region Privat Vars
        /// <summary>
        /// Cached by Me and cleared by Dispose, so the next access to Me builds a fresh control
        /// with new timers and a new communication module.
        /// </summary>
        private static BackgroundEditor instance;
        /// <summary>
        /// Maps symbolic names to the command strings sent to the device. The answer parsers
        /// compare lastCommand._basicCommand against these same entries, so changing a value also
        /// changes which branch handles its answer.
        /// </summary>
        private Dictionary<string, string> cLegCommands;
		/// <summary>
		/// Slider number to internal name. setSliderValue uses it to turn the number in an answer
		/// back into a sliderList entry. Number 100 marks the StandMode/SecureMode entry, which is
		/// never read from the slider lines.
		/// </summary>
		private Dictionary<int, string> sliderNameDict = new Dictionary<int, string>();
		/// <summary>
		/// Holds the sliders for the detected device type. Lookups pass a Slider built with number
		/// 0 and the wanted name to IndexOf, so they find an entry only if Slider equality ignores
		/// the number.
		/// </summary>
		private List<Slider> sliderList = new List<Slider>();
		/// <summary>
		/// Counts the battery samples summed while dump frames arrive. At 20 the sum is averaged,
		/// and the value 21 makes later frames be ignored.
		/// </summary>
		private int batteryCounter;
		/// <summary>
		/// Drained one command per tick by tmrProcessCommand_Tick. Parsers and public setters only
		/// enqueue; they never send directly.
		/// </summary>
		private Queue<Command> commandQueue = new Queue<Command>();
		/// <summary>
		/// 31-slot window used by calcSchleppzeiger for the load peak, indexed by peakcount.
		/// </summary>
		private double[] Peakload = new double[31];
		/// <summary>
		/// Same window for the knee angle, used by calcSchleppzeigerWinkl with peakcount2.
		/// </summary>
		private double[] Peakwinkel = new double[31];
		private int peakcount;
        private int peakcount2;
        /// <summary>
        /// Fill index shared by both peak functions. It only lives within one call.
        /// </summary>
        private int pos;
		/// <summary>
		/// Mode stored by SwitchMode until the pump is idle enough to send it.
		/// </summary>
		private int modetoswitch = 1;
		/// <summary>
		/// Set when tmrStartUp_Tick begins the startup chain so the chain runs once per connection.
		/// Cleared by resetValues and tmrResetTimer_Tick.
		/// </summary>
		private bool startingUp = false;
		/// <summary>
		/// Becomes true only in BackgroundEditor_ResetFinished, at the end of the startup chain.
		/// Until then there are no command retries, DeviceLost is not reported, and sendHeader goes
		/// on to read the ruleset.
		/// </summary>
		private bool connectedOnce = false;
		/// <summary>
		/// Set by SwitchMode and consumed on the next idle pump tick.
		/// </summary>
		private bool ModeswitchRequest = false;
        #endregion

        #region Public Vars

        #region Constant string values (Line4 & Line5)

        /// <summary>
        /// Compared with the last modifier read from the device. When the two differ, a successful
        /// zero setting writes this name into the device. SetCurrentUserName replaces it.
        /// </summary>
        private string currentUserName = "ServiceUser";
        /// <summary>
        /// Three offsets computed by writeActualUserToLeg and written as high byte then low byte.
        /// </summary>
        private int[] pwAdressen = new int[3];
        /// <summary>
        /// The three strings written by writeUser: user name, application string and session
        /// string.
        /// </summary>
        private string[] pwLines = new string[3];
        private string appString = "C-SoftV2.4";
        private string sessionNr = "1337";

        #endregion

        #region ZenvaLiaCommands
        /// <summary>
        /// Created in the constructor and never replaced. All sends, settings and state events go
        /// through it.
        /// </summary>
        public OBComModul com;
        /// <summary>
        /// The command sent most recently. Its _complexCommand picks the answer parser, and its
        /// _basicCommand is resent when tmrCommandTimeout fires.
        /// </summary>
        private Command lastCommand;
        /// <summary>
        /// Gate for the pump: true means the next command may go out. It is cleared when sending a
        /// command that waits for an answer, and set again by any received answer, by resets, by
        /// resetValues and by SendHeader.
        /// </summary>
        private bool received = true;
        #endregion

        #region  Ruleset Processing
        /// <summary>
        /// Step of the ruleset read. 0 handles the high byte of the pointer, 1 the low byte, and 2
        /// or more one character of the name each.
        /// </summary>
        private int ruleIncrCounter = 0;
        /// <summary>
        /// Ruleset name read backwards from device memory. sendRuleSet derives CLegType from its
        /// prefix and suffix.
        /// </summary>
        public string Rulseset = "";
        /// <summary>
        /// Characters are inserted at the front because the name is read from the highest address
        /// downward.
        /// </summary>
        StringBuilder ruleName = new StringBuilder();
        /// <summary>
        /// Device memory address of the next ruleset character to read. It starts at 0 after
        /// resetValues.
        /// </summary>
        private int ruleAddress = 0;
        #endregion

        #region InfoLine Informations

        /// <summary>
        /// -1 means unknown. During battery measurement it holds the running sum of samples, then
        /// their average.
        /// </summary>
        public int BatteryValue = -1;
        /// <summary>
        /// Six-digit serial set by sendHeader. "- - -" while no device has been read. SwitchtoMode
        /// parses it back to a number.
        /// </summary>
        public string SerialNumber = "- - -";
        public string LastModifier = "- - -";

        #endregion

        #region ZenvaLia-Events
        public event KneeAngleChangedDelegate KneeAngleChanged;

        public event ToeHeelLoadChangedDelegate ToeHeelLoadChanged;

        public event BatteryChangedDelegate BatteryChanged;

        public event ConnectionChangedDelegate ConnectionChanged;

        public event ZeroSettingChangedDelegate ZeroSettingChanged;

        public event SerialNumberChangedDelegate SerialNumberChanged;

        public event LastModifierChangedDelegate LastModifierChanged;

        public event SliderChangedDelegate SliderChanged;

        public event CLegTypeChangedDelegate CLegTypeChanged;

        public event ResetFinishedDelegate ResetFinished;

        public event ReloadJobValuesDelegate ReloadJobValues;

        public event PortOpenFailedDelegate PortOpenFailed;

        public event LoginFinishedDelegate LoginFinished;
        #endregion

        #region Stand & Secure Mode
        /// <summary>
        /// True after SwitchtoMode sent mode 2 or 3, false after any other mode.
        /// </summary>
        public bool SecondMode;
        #endregion

        #region Current State of functions

        /// <summary>
        /// Written only by the constructor's ConnectionChanged handler, so it follows each state
        /// raised through that event. CloseConnection waits for it to read Disconnected.
        /// </summary>
        public ZenvaLiaConnectionState ConnectionState;
        public ZeroSetting ZeroSetting;
        public double KneeAngle;
        public double ToeHeelLoad;
        /// <summary>
        /// Derived from the MaxToeHeelLoad slider's raw value as raw * 0.787 - 100. For example,
        /// raw 128 gives 0.736.
        /// </summary>
        public double MaxToeHeelLoad;
        public bool LoadDataList = true;
        /// <summary>
        /// Keyed by slider internal name (plus StandMode and SecureMode). WriteJobDataToCleg turns
        /// each entry into queued writes.
        /// </summary>
        public Dictionary<string, Slider> JobDataList = new Dictionary<string, Slider>();
        public cLegTypes CLegType = cLegTypes.Undefined;
        /// <summary>
        /// MaxValue while the device is not lost. On DeviceLost it is set to the current time so a
        /// later Connected can tell how long ago the loss was.
        /// </summary>
        public DateTime DeviceLostTime = DateTime.MaxValue;
        public LicenseJob LJob;
        public bool ConClose;

        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Builds the command table, creates the communication module with its driver and hooks the
        /// module's state and port events. Subscribing its own ConnectionChanged keeps
        /// ConnectionState in step. Because that handler stays attached, ConnectionChanged always
        /// has at least one subscriber when raised.
        /// </summary>
        private BackgroundEditor()
        {
            InitializeComponent();
            //Create new dictionary for the CLeg com commands
            this.cLegCommands = new Dictionary<string, string>();
            #region CLeg-Commands
            this.cLegCommands.Add("StopDump", "2q");
            this.cLegCommands.Add("StartDump", "2\x1b");
            this.cLegCommands.Add("SendVersion", "2v");
            this.cLegCommands.Add("SendAngleLoad", "3ro");
            this.cLegCommands.Add("SendSliderLines", "3rl");
            this.cLegCommands.Add("IncrPTR", "3a+");
            // Callers append the four hex digits of a device address, for example "0204".
            this.cLegCommands.Add("SetPTRHiLo", "7ea");//7e + PTR_Hi + PTR_Lo + hex.31 + hex.33
            this.cLegCommands.Add("DecrPTR", "3a-");
            this.cLegCommands.Add("SendHeader", "3rh");
            this.cLegCommands.Add("SetSliderValue", "7el"); // + 7e + hex.34 + hex.6c + hex.nr + hex.value
            this.cLegCommands.Add("ZeroSetting", "7eo0000"); // + 7e + hex.34 + hex.6f + hex.30 + hex.30 + hex.30 + hex.30
            this.cLegCommands.Add("ResetWD", "2y");//0x32 0x79
            this.cLegCommands.Add("MODEII", "7eh0902");
            this.cLegCommands.Add("MODEI", "7eh0901");
            this.cLegCommands.Add("SendPWLines", "3rp");
            this.cLegCommands.Add("2ndMode", "7er");
            this.cLegCommands.Add("GetStandmode", "2h");
            this.cLegCommands.Add("SetStandmode", "3h");
            // Callers append a two-digit block number such as "04" or "ff".
            this.cLegCommands.Add("JumpToBlock", "7eb00"); // 7e + B + hex.blocknr
            this.cLegCommands.Add("IncrBlock", "3b+");
            // Callers append the byte to write as two hex digits; IncrBlock follows each write.
            this.cLegCommands.Add("WriteToPTR", "7ew55");// 7e + hex.77 + hex.55 + hex.value
            this.cLegCommands.Add("ReadEEFlags", "2l");
            this.cLegCommands.Add("SetEEFlags", "4l");
            #endregion
            // The driver object passed here decides how raw frames become ProtocolReceived data.
            this.com = new OBComModul(new CLegDriver());
            this.com.ConnectionStateChanged += new ConnectionStateChangedEventHandler(com_ConnectionStateChanged);
            this.com.PortOpenFailed += new PortOpenFailedEventHandler(com_PortOpenFailed);
            this.tmrStartUp.Tick += new EventHandler(tmrStartUp_Tick);

            this.ConnectionChanged += new ConnectionChangedDelegate(BackgroundEditor_ConnectionChanged);
            
        }

        /// <summary>
        /// Only mirrors the raised state into the public field; other subscribers see the same
        /// value.
        /// </summary>
        void BackgroundEditor_ConnectionChanged(ZenvaLiaConnectionState connectionState)
        {
            ConnectionState = connectionState;
        }

        /// <summary>
        /// Creates the control on first access and returns the same instance until Dispose clears
        /// it. It also marks IsDispoded false for code that checks whether the singleton exists.
        /// </summary>
        public static BackgroundEditor Me
        {
            get
            {
                if (instance == null)
                {
                    instance = new BackgroundEditor();
                    IsDispoded = false;
                }

                return instance;
            }
        }
        #endregion

        #region Private Ereignismethoden

        /// <summary>
        /// Creates the timers with their intervals: connection timeout 15000 ms, command pump 200
        /// ms, reset wait 750 ms and command retry 1500 ms. tmrStartUp gets no interval here, so it
        /// keeps the Windows Forms default of 100 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStartUp = new System.Windows.Forms.Timer(this.components);
            this.tmrConTimeout = new System.Windows.Forms.Timer(this.components);
            this.tmrProcessCommand = new System.Windows.Forms.Timer(this.components);
            this.tmrResetTimer = new System.Windows.Forms.Timer(this.components);
            this.tmrCommandTimeout = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrStartUp
            // 
            this.tmrStartUp.Tick += new System.EventHandler(this.tmrStartUp_Tick);
            // 
            // tmrConTimeout
            // 
            this.tmrConTimeout.Interval = 15000;
            this.tmrConTimeout.Tick += new System.EventHandler(this.tmrConTimeout_Tick);
            // 
            // tmrProcessCommand
            // 
            this.tmrProcessCommand.Interval = 200;
            this.tmrProcessCommand.Tick += new System.EventHandler(this.tmrProcessCommand_Tick);
            // 
            // tmrResetTimer
            // 
            this.tmrResetTimer.Interval = 750;
            this.tmrResetTimer.Tick += new System.EventHandler(this.tmrResetTimer_Tick);
            // 
            // tmrCommandTimeout
            // 
            this.tmrCommandTimeout.Interval = 1500;
            this.tmrCommandTimeout.Tick += new System.EventHandler(this.tmrCommandTimeout_Tick);
            // 
            // BackgroundEditor
            // 
            this.Name = "BackgroundEditor";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Re-raises the module's port failure as this control's parameterless event, only when
        /// someone listens.
        /// </summary>
        private void com_PortOpenFailed(object sender, PortOpenFailedEventArgs e)
        {
            if (PortOpenFailed != null)
            {
                PortOpenFailed();
            }
        }

        /// <summary>
        /// Connects without a fixed port and tries the last used device first.
        /// </summary>
        public ErrorCode OpenConnection(ConnectionMethod conMethode, ConnectionType conType)
        {
            return OpenConnection(conMethode, conType, "", true);
        }
        /// <summary>
        /// Same as above, but lets the caller choose whether the last device is tried first.
        /// </summary>
        public ErrorCode OpenConnection(ConnectionMethod conMethode, ConnectionType conType, bool tryLastDeviceFirst)
        {
            return OpenConnection(conMethode, conType, "", tryLastDeviceFirst);
        }

        /// <summary>
        /// Resets all device state, arms the connection timeout, fills the module's device and port
        /// settings, then connects. If the startup chain does not reach its MODEI step (or
        /// Bluetooth name lookup) before the timeout, tmrConTimeout_Tick closes the link and
        /// reports Timeout. An exception from Connect closes the connection and returns
        /// PortClosedError.
        /// </summary>
        public ErrorCode OpenConnection(ConnectionMethod conMethode, ConnectionType conType, string portName, bool tryLastDeviceFirst)
        {
			ErrorCode result;

            resetValues();
        
            // MpiC connections get a 15 s overall timeout and a 2 s Lwl connection timeout; all
            // others get 60 s.
            if (conType == ConnectionType.MpiC)
            {
                tmrConTimeout.Interval = 15000;
                this.com.DeviceSettings.Timings.Lwl.ConnectionTimeout = 2000;
            }
            else
            {
                tmrConTimeout.Interval = 60000;
            }
            // Started before Connect so that the whole connection and startup chain falls under
            // this limit.
            this.tmrConTimeout.Start();

			this.com.DeviceSettings.DeviceId = new string[] { "V:CP62" };
			// The version request doubles as the alive command that the module uses for connection
			// monitoring.
			this.com.DeviceSettings.AliveCmd = this.cLegCommands["SendVersion"];
			this.com.DeviceSettings.BluetoothIdString = new string[] { "BionicLink" };
			this.com.DeviceSettings.BluetoothAssignedNum = new int[] { 0x1F00 };
			this.com.UseStandardDlgSelectDevice = false;
			this.com.PortSettings.BluetoothAuthPin = "BLUETOOTH_PIN";
			this.com.PortSettings.BaudRate = 9600;
			this.com.TryLastDeviceFirst = tryLastDeviceFirst;
			this.com.DeviceSettings.ConnectionMonitoring = true;
			this.com.PortSettings.ConnectionMethod = conMethode;
			this.com.PortSettings.ConnectionType = conType;
            // The port name is only applied for USB; other methods keep whatever PortName the
            // settings already hold.
            if (conMethode == ConnectionMethod.Usb)
            {
                this.com.PortSettings.PortName = portName;
            }
            try
            {
                // On success, automatic standby is blocked; CloseConnection allows it again.
                result = this.com.Connect();
                if (result == ErrorCode.NoError)
                {
                    StandbyHandler.PreventAutoStandby();
                }
            }
            catch (Exception)
            {
                this.CloseConnection();
                result = ErrorCode.PortClosedError;
            }

            return result;
        }

        /// <summary>
        /// Clears the queue and all device data, then raises the change events with placeholder
        /// values so listeners show an empty state. It runs before each connect and after each
        /// close.
        /// </summary>
        private void resetValues()
        {
            commandQueue.Clear();
            // complexCommands.None has no case in com_ProtocolReceived, so an answer arriving now
            // is ignored.
            this.lastCommand = new Command("", complexCommands.None);
            this.ZeroSetting = ZeroSetting.NotDone;
			if (this.ZeroSettingChanged != null)
			{
				this.ZeroSettingChanged(this.ZeroSetting);
            }
            this.BatteryValue = -1;
            this.Rulseset = "";
			this.ruleName.Remove(0, ruleName.Length);
			if (this.BatteryChanged != null)
			{
				this.BatteryChanged(this.BatteryValue);
            }
            this.SerialNumber = "- - -";
			if (this.SerialNumberChanged != null)
			{
				this.SerialNumberChanged("- - -");
            }
            this.LastModifier = "- - -";
			if (this.LastModifierChanged != null)
			{
				this.LastModifierChanged("- - -");
            }
            sliderNameDict.Clear();
            sliderList.Clear();
            batteryCounter = 0;
            ruleIncrCounter = 0;
            ruleAddress = 0;
            connectedOnce = false;
            startingUp = false;
            // Lets the first command queued by the next startup go out on the first pump tick.
            received = true;
        }

        /// <summary>
        /// Stops the timers and detaches the answer listener, sends StartDump and waits up to 200
        /// ms, then disconnects. It loops, pumping window messages, until ConnectionState reads
        /// Disconnected; that can only happen through ConnectionChanged raised from
        /// com_ConnectionStateChanged. Only after that does it reset state and allow standby.
        /// </summary>
        public void CloseConnection()
        {
            connectedOnce = false;
            tmrConTimeout.Stop();
            tmrProcessCommand.Stop();
            // Detached first so the StartDump reply is not fed to a parser.
            this.com.ProtocolReceived -= com_ProtocolReceived;
            this.com.SendCmdAndWait(this.cLegCommands["StartDump"], 200);
            this.com.Disconnect();
            while (ConnectionState != ZenvaLiaConnectionState.Disconnected)
            {
                Application.DoEvents();
            }
            resetValues();
            StandbyHandler.AllowautoStandby();
        }
        #endregion


        #region StartUp
        /// <summary>
        /// Runs the startup once per connection, guarded by startingUp. It attaches the answer
        /// listener and queues the PW-lines request, which is the first link of the startup chain,
        /// then waits one second on the UI thread before starting the command pump.
        /// </summary>
        private void tmrStartUp_Tick(object sender, EventArgs e)
        {
            if (!startingUp)
            {
                tmrStartUp.Stop();

                startingUp = true;

                this.com.ProtocolReceived += new ProtocolReceivedEventHandler(com_ProtocolReceived);

                this.received = true;
                commandQueue.Enqueue(
                    new Command(this.cLegCommands["SendPWLines"], complexCommands.PWLines));

                System.Threading.Thread.Sleep(1000);
                tmrProcessCommand.Start();
            }
        }
        #endregion

        #region ComEvents & Answers
        /// <summary>
        /// Maps the module state and acts only when it differs from ConnectionState. On the first
        /// Connected it starts tmrStartUp instead of reporting Connected; that report comes later
        /// from BackgroundEditor_ResetFinished. While startup is running but not finished,
        /// Connected raises nothing.
        /// </summary>
        private void com_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            ZenvaLiaConnectionState newState = mapConnectionState(e.NewState);
			if (newState != this.ConnectionState)
			{
				switch (newState)
				{
					case ZenvaLiaConnectionState.Connected:
						if (!startingUp && !connectedOnce)
						{
							tmrStartUp.Start();
							break;
						}
						else if (connectedOnce)
						{
                            // After a loss, Connected is only reported if the loss was more than 5
                            // s ago. When the loss was more recent, or DeviceLostTime is still
                            // MaxValue, the code falls through, sets received, clears
                            // DeviceLostTime and reports Connected. Example: lost at 10:00:00,
                            // reconnect at 10:00:03, so the fall-through path runs.
                            if (this.DeviceLostTime < DateTime.Now.Subtract(new TimeSpan(0, 0, 5)))
                            {
                                this.ConnectionChanged(newState);
                                break;
                            }
						}
						if (this.connectedOnce)
						{
                            this.received = true;
                            this.DeviceLostTime = DateTime.MaxValue;
                            this.ConnectionChanged(newState);
                        }
                        break;
                    // Stops the connection timeout once Bluetooth name lookup starts; nothing is
                    // reported for this state.
                    case ZenvaLiaConnectionState.BT_GetNames:
						this.tmrConTimeout.Stop();
						break;
					// Losses are only reported after a completed startup. Dump mode is switched
					// off and the time stamped for the 5 s test above.
					case ZenvaLiaConnectionState.DeviceLost:
						if (this.connectedOnce)
						{
                            this.com.CLegDumpProtocolEnabled = false;
							this.ConnectionChanged(newState);
                            this.DeviceLostTime = DateTime.Now;
                            break;
						}
						break;
					default:
						if (this.ConnectionChanged != null && newState != ZenvaLiaConnectionState.Connected)
						{
							this.ConnectionChanged(newState);
						}
						break;
                }
            }
        }

        /// <summary>
        /// One-to-one mapping by name; any module state without a case becomes Disconnected.
        /// </summary>
        private ZenvaLiaConnectionState mapConnectionState(ComConnectionState connectionState)
        {
			switch (connectionState)
			{
				case ComConnectionState.BT_BluetoothDown:
					return ZenvaLiaConnectionState.BT_BluetoothDown;
				case ComConnectionState.BT_BluetoothUp:
					return ZenvaLiaConnectionState.BT_BluetoothUp;
				case ComConnectionState.BT_CallingDevice:
					return ZenvaLiaConnectionState.BT_CallingDevice;
				case ComConnectionState.BT_CancelCallDevice:
					return ZenvaLiaConnectionState.BT_CancelCallDevice;
				case ComConnectionState.BT_CancelGetNames:
					return ZenvaLiaConnectionState.BT_CancelGetNames;
				case ComConnectionState.BT_CancelInquiry:
					return ZenvaLiaConnectionState.BT_CancelInquiry;
				case ComConnectionState.BT_ClosingBluetooth:
					return ZenvaLiaConnectionState.BT_ClosingBluetooth;
				case ComConnectionState.BT_ClosingOldConnection:
					return ZenvaLiaConnectionState.BT_ClosingOldConnection;
				case ComConnectionState.BT_ConfigureDongle:
					return ZenvaLiaConnectionState.BT_ConfigureDongle;
				case ComConnectionState.BT_ConnectingDongle:
					return ZenvaLiaConnectionState.BT_ConnectingDongle;
				case ComConnectionState.BT_ForceCmdMode:
					return ZenvaLiaConnectionState.BT_ForceCmdMode;
				case ComConnectionState.BT_GetNames:
					return ZenvaLiaConnectionState.BT_GetNames;
				case ComConnectionState.BT_HoldingConnection:
					return ZenvaLiaConnectionState.BT_HoldingConnection;
				case ComConnectionState.BT_Inquiry:
					return ZenvaLiaConnectionState.BT_Inquiry;
				case ComConnectionState.BT_ResettingDongle:
					return ZenvaLiaConnectionState.BT_ResettingDongle;
				case ComConnectionState.BT_SelectDevice:
					return ZenvaLiaConnectionState.BT_SelectDevice;
				case ComConnectionState.BT_SwitchingToCmdMode:
					return ZenvaLiaConnectionState.BT_SwitchingToCmdMode;
				case ComConnectionState.BT_SwitchingToDataMode:
					return ZenvaLiaConnectionState.BT_SwitchingToDataMode;
				case ComConnectionState.Connected:
					return ZenvaLiaConnectionState.Connected;
				case ComConnectionState.Connecting:
					return ZenvaLiaConnectionState.Connecting;
				case ComConnectionState.DeviceLost:
					return ZenvaLiaConnectionState.DeviceLost;
				case ComConnectionState.Disconnected:
					return ZenvaLiaConnectionState.Disconnected;
				case ComConnectionState.Disconnecting:
					return ZenvaLiaConnectionState.Disconnecting;
				case ComConnectionState.Reconnecting:
					return ZenvaLiaConnectionState.Reconnecting;
				default:
					return ZenvaLiaConnectionState.Disconnected;
			}
        }

        /// <summary>
        /// Stops the retry timer and decodes the bytes as ASCII. Unless the answer starts with
        /// "Err", it hands the answer to the parser chosen by the last command's kind. Kinds
        /// without a case, such as None, are dropped.
        /// </summary>
        private void com_ProtocolReceived(object sender, ProtocolReceivedEventArgs e)
        {
            this.tmrCommandTimeout.Enabled = false;
            string answer = Encoding.ASCII.GetString(e.Data);
            if (!answer.StartsWith("Err"))
            {
				switch (this.lastCommand._complexCommand)
				{
					case complexCommands.SendAngleLoad:
						sendAngleLoad(this.lastCommand, answer);
						break;
					case complexCommands.SendRuleSet:
						sendRuleSet(this.lastCommand, answer);
						break;
					case complexCommands.SendSliders:
						sendSliders(this.lastCommand, answer);
						break;
					case complexCommands.SetSliderValue:
						setSliderValue(this.lastCommand, answer);
						break;
					case complexCommands.ZeroSetting:
						setZeroSetting(this.lastCommand, answer);
						break;
					case complexCommands.BatteryState:
						setBatteryState(this.lastCommand, answer);
						break;
					case complexCommands.PWLines:
						setPWLines(this.lastCommand, answer);
						break;
					case complexCommands.SendHeader:
						sendHeader(this.lastCommand, answer);
						break;
					case complexCommands.StandMode:
						sendStandmode(this.lastCommand, answer);
						break;
					case complexCommands.SecureMode:
						sendSecuremode(this.lastCommand, answer);
						break;
					case complexCommands.MaxLoadP:
                        sendMaxLoadP(this.lastCommand, answer);
						break;
					case complexCommands.WriteUser:
						writeUser(this.lastCommand, answer);
						break;
				}
			}
            // Set even for "Err" answers and unhandled kinds, so the pump moves on and does not
            // resend that command.
            received = true;
        }

		/// <summary>
		/// Reads the ruleset name one byte at a time. Each answer carries its data byte as hex from
		/// index 5 on. The counter only advances for answers to SetPTRHiLo commands.
		/// </summary>
		private void sendRuleSet(Command lastCommand, string msg)
		{
			if (lastCommand._basicCommand.StartsWith(this.cLegCommands["SetPTRHiLo"]))
			{
				if (ruleIncrCounter == 0)
				{
					// Step 0 is the answer to the read at 0204, which gives the high byte. The
					// read at 0205 is queued for the low byte.
					ruleAddress += int.Parse(msg.Substring(5), System.Globalization.NumberStyles.HexNumber) * 256;
					commandQueue.Enqueue(
						new Command(this.cLegCommands["SetPTRHiLo"] + "0205", complexCommands.SendRuleSet));
				}
				else if (ruleIncrCounter == 1)
				{
					// Step 1 forms the name end address. Example: high 0x12 and low 0x34 give
					// 0x1234; adding 512 and subtracting 1 gives 0x1433, which is the first
					// character read.
					ruleAddress += int.Parse(msg.Substring(5), System.Globalization.NumberStyles.HexNumber);
					ruleAddress += 512;
					ruleAddress--;
					commandQueue.Enqueue(
						new Command(this.cLegCommands["SetPTRHiLo"] + string.Format("{0:x4}", ruleAddress), complexCommands.SendRuleSet));
				}
				else
				{
					msg = msg.Substring(5);
					int num =
						int.Parse(msg, System.Globalization.NumberStyles.HexNumber);
					// A character code of 48 or more is prepended and the next lower address is
					// read. A smaller code ends the name.
					if (num >= 48)
					{
						ruleName.Insert(0, Convert.ToChar(num));
						ruleAddress--;
						commandQueue.Enqueue(
							new Command(this.cLegCommands["SetPTRHiLo"] + string.Format("{0:x4}", ruleAddress), complexCommands.SendRuleSet));
					}
					else
					{
						Rulseset = ruleName.ToString();
                        // If CLegType was already CBrace or CBraceUndefined before the read, only
                        // the "CBR" prefix decides. Otherwise the prefixes basic2, basic3, rul40
                        // and rul41 decide. A rul40 name ending in anything but 0 or 8 leaves
                        // CLegType unchanged.
                        if (CLegType == cLegTypes.CBrace || CLegType == cLegTypes.CBraceUndefined)
                        {
                            if (Rulseset.StartsWith("CBR"))
                            {
                                CLegType = cLegTypes.CBrace;
                                // Types with a secure or stand mode get the extra slider number
                                // 100 and query its state right away.
                                sliderList.Add(new Slider(100, "SecureMode"));
                                sliderNameDict.Add(100, "SecureMode");
                                GetSecureModeStatus();
                            }
                            else
                            {
                                CLegType = cLegTypes.CBraceUndefined;
                            }

                        }
                        else if (Rulseset.StartsWith("basic2"))
                        {
                            CLegType = cLegTypes.CompactBasic;
                        }
                        else if (Rulseset.StartsWith("basic3"))
                        {
                            CLegType = cLegTypes.CompactNeu;
                            sliderList.Add(new Slider(100, "StandMode"));
                            sliderNameDict.Add(100, "StandMode");
                            GetStandModeStatus();
                        }
                        else if (Rulseset.StartsWith("rul40"))
                        {
                            if (Rulseset.EndsWith("0"))
                            {
                                CLegType = cLegTypes.CLegBasic;
                            }
                            else if (Rulseset.EndsWith("8"))
                            {
                                CLegType = cLegTypes.CLeg2ndMode;
                            }
                        }
                        else if (Rulseset.StartsWith("rul41"))
                        {
                            if (Rulseset.EndsWith("0"))
                            {
                                CLegType = cLegTypes.CLeg2ndStandMode;
                            }
                            else
                            {
                                CLegType = cLegTypes.CLegFacelift;
                                sliderList.Add(new Slider(100, "SecureMode"));
                                sliderNameDict.Add(100, "SecureMode");
                                GetSecureModeStatus();
                            }
                        }
                        else
                        {
                            CLegType = cLegTypes.Undefined;
                        }

                        if (this.CLegTypeChanged != null)
						{
							this.CLegTypeChanged(CLegType);
						}
						// Only known types continue to the slider read. For the other two, nothing
						// further is queued, so the battery step and the final reset never run.
						if (CLegType != cLegTypes.Undefined && CLegType != cLegTypes.CBraceUndefined)
						{
							commandQueue.Enqueue(
								new Command(this.cLegCommands["SendSliderLines"], complexCommands.SendSliders));
						}
					}
				}
				ruleIncrCounter++;
			}
		}

        /// <summary>
        /// Parses the slider lines. The slider count is four hex digits taken from characters 0-1
        /// and 5-6. The first (count + 2) * 10 characters are skipped, and the rest is split at
        /// CRLF into count lines. The device type then fixes which slider numbers are used, and
        /// each slider reads line number - 1. At the end, the battery request is queued.
        /// </summary>
        private void sendSliders(Command lastCommand, string msg)
        {
            int anzahlSlider = int.Parse(msg.Substring(0, 2) + msg.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
            // Example: count 0x000C = 12 skips the first 140 characters.
            int start = (anzahlSlider + 2) * 10;
            msg = msg.Substring(start);
            List<string> strList = new List<string>();
            int len;
            // Splits count - 1 lines off the front; whatever remains is the last line.
            for (int i = 1; i < anzahlSlider; i++)
            {
                len = msg.IndexOf("\r\n");
                strList.Add(msg.Substring(0, len));
                msg = msg.Substring(len + 2);
            }
            strList.Add(msg);
            string sliderLine = "";
            sliderNameDict.Clear();

            
            // CPuls and CompactNeu use three sliders, CLegBasic seven, CLegFacelift eleven, CBrace
            // twelve, and any other type nine.
            if (CLegType == cLegTypes.CPuls)
            {
                sliderList.Add(new Slider(15, "MaxToeHeelLoad"));
                sliderNameDict.Add(15, "MaxToeHeelLoad");
                sliderList.Add(new Slider(1, "StanceFlexion"));
                sliderNameDict.Add(1, "StanceFlexion");
                sliderList.Add(new Slider(11, "SwingPhaseDamping"));
                sliderNameDict.Add(11, "SwingPhaseDamping");
            }
            else if (CLegType == cLegTypes.CompactNeu)
            {
                sliderList.Add(new Slider(15, "MaxToeHeelLoad"));
                sliderNameDict.Add(15, "MaxToeHeelLoad");
                sliderList.Add(new Slider(1, "StanceFlexion"));
                sliderNameDict.Add(1, "StanceFlexion");
                sliderList.Add(new Slider(11, "SwingPhaseDamping"));
                sliderNameDict.Add(11, "SwingPhaseDamping");
            }
            else if (CLegType == cLegTypes.CLegBasic)
            {
                sliderList.Add(new Slider(15, "MaxToeHeelLoad"));
                sliderNameDict.Add(15, "MaxToeHeelLoad");
                sliderList.Add(new Slider(1, "StanceFlexion"));
                sliderNameDict.Add(1, "StanceFlexion");
                sliderList.Add(new Slider(2, "StanceExtension"));
                sliderNameDict.Add(2, "StanceExtension");
                sliderList.Add(new Slider(10, "InitialSwingFlex"));
                sliderNameDict.Add(10, "InitialSwingFlex");
                sliderList.Add(new Slider(11, "KneeAngleThres"));
                sliderNameDict.Add(11, "KneeAngleThres");
                sliderList.Add(new Slider(12, "DynamicFactor"));
                sliderNameDict.Add(12, "DynamicFactor");
                sliderList.Add(new Slider(3, "SwingExtension"));
                sliderNameDict.Add(3, "SwingExtension");
            }
            else if (CLegType == cLegTypes.CLegFacelift)
            {
                sliderList.Add(new Slider(15, "MaxToeHeelLoad"));
                sliderNameDict.Add(15, "MaxToeHeelLoad");
                sliderList.Add(new Slider(1, "StanceFlexion"));
                sliderNameDict.Add(1, "StanceFlexion");
                sliderList.Add(new Slider(2, "StanceExtension"));
                sliderNameDict.Add(2, "StanceExtension");
                sliderList.Add(new Slider(10, "InitialSwingFlex"));
                sliderNameDict.Add(10, "InitialSwingFlex");
                sliderList.Add(new Slider(11, "KneeAngleThres"));
                sliderNameDict.Add(11, "KneeAngleThres");
                sliderList.Add(new Slider(12, "DynamicFactor"));
                sliderNameDict.Add(12, "DynamicFactor");
                sliderList.Add(new Slider(3, "SwingExtension"));
                sliderNameDict.Add(3, "SwingExtension");
                sliderList.Add(new Slider(4, "BasicFlexion"));
                sliderNameDict.Add(4, "BasicFlexion");
                sliderList.Add(new Slider(5, "IncreasedDamping"));
                sliderNameDict.Add(5, "IncreasedDamping");
                sliderList.Add(new Slider(6, "BasicFlexion3"));
                sliderNameDict.Add(6, "BasicFlexion3");
                sliderList.Add(new Slider(7, "IncreasedDamping3"));
                sliderNameDict.Add(7, "IncreasedDamping3");
            }
            else if (CLegType == cLegTypes.CBrace)
            {
                sliderList.Add(new Slider(15, "MaxToeHeelLoad"));
                sliderNameDict.Add(15, "MaxToeHeelLoad");
                sliderList.Add(new Slider(1, "StanceFlexion"));
                sliderNameDict.Add(1, "StanceFlexion");
                sliderList.Add(new Slider(2, "StanceExtension"));
                sliderNameDict.Add(2, "StanceExtension");
                sliderList.Add(new Slider(10, "InitialSwingFlex"));
                sliderNameDict.Add(10, "InitialSwingFlex");
                sliderList.Add(new Slider(11, "KneeAngleThres"));
                sliderNameDict.Add(11, "KneeAngleThres");
                sliderList.Add(new Slider(12, "DynamicFactor"));
                sliderNameDict.Add(12, "DynamicFactor");
                sliderList.Add(new Slider(3, "SwingExtension"));
                sliderNameDict.Add(3, "SwingExtension");
                sliderList.Add(new Slider(4, "BasicFlexion"));
                sliderNameDict.Add(4, "BasicFlexion");
                sliderList.Add(new Slider(5, "IncreasedDamping"));
                sliderNameDict.Add(5, "IncreasedDamping");
                sliderList.Add(new Slider(6, "StanceFlexionPlus"));
                sliderNameDict.Add(6, "StanceFlexionPlus");
                sliderList.Add(new Slider(7, "StanceFlexionPlusTime"));
                sliderNameDict.Add(7, "StanceFlexionPlusTime");
                sliderList.Add(new Slider(14, "StanceFunctionTimer"));
                sliderNameDict.Add(14, "StanceFunctionTimer");
            }
            else
            {
                sliderList.Add(new Slider(15, "MaxToeHeelLoad"));
                sliderNameDict.Add(15, "MaxToeHeelLoad");
                sliderList.Add(new Slider(1, "StanceFlexion"));
                sliderNameDict.Add(1, "StanceFlexion");
                sliderList.Add(new Slider(2, "StanceExtension"));
                sliderNameDict.Add(2, "StanceExtension");
                sliderList.Add(new Slider(10, "InitialSwingFlex"));
                sliderNameDict.Add(10, "InitialSwingFlex");
                sliderList.Add(new Slider(11, "KneeAngleThres"));
                sliderNameDict.Add(11, "KneeAngleThres");
                sliderList.Add(new Slider(12, "DynamicFactor"));
                sliderNameDict.Add(12, "DynamicFactor");
                sliderList.Add(new Slider(3, "SwingExtension"));
                sliderNameDict.Add(3, "SwingExtension");
                sliderList.Add(new Slider(4, "BasicFlexion"));
                sliderNameDict.Add(4, "BasicFlexion");
                sliderList.Add(new Slider(5, "IncreasedDamping"));
                sliderNameDict.Add(5, "IncreasedDamping");
            }

            int len1, len2;
            foreach (Slider slider in sliderList)
            {
                // Number 100 is the mode pseudo-slider, which is not in the slider lines.
                if (slider._nr < 100)
                {
                    sliderLine = strList[slider._nr - 1];
                    // Fields are two hex digits each, at fixed offsets: value 3, minimum 6,
                    // maximum 9, step size 12, name length 15.
                    slider._value =
                        int.Parse(sliderLine.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
                    slider._minValue =
                        int.Parse(sliderLine.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                    slider._maxValue =
                        int.Parse(sliderLine.Substring(9, 2), System.Globalization.NumberStyles.HexNumber);
                    slider._stepsize =
                        int.Parse(sliderLine.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
                    len1 =
                        int.Parse(sliderLine.Substring(15, 2), System.Globalization.NumberStyles.HexNumber);
                    // The name occupies len1 * 2 characters from offset 18, with commas removed.
                    // The second length field follows it.
                    slider._name = sliderLine.Substring(18, len1 * 2).Replace(",", "");
                    len2 =
                        int.Parse(sliderLine.Substring(18 + (len1 * 2), 2), System.Globalization.NumberStyles.HexNumber);
                    // A "*2" in the text after the second length field marks a slider as belonging
                    // to the second mode.
                    slider._2ndMode = sliderLine.Substring(18 + (len1 * 2) + 3, len2 * 2).Replace(",", "").Contains("*2");
                    // These six characters are the last six of the name field; "3rd" there marks
                    // the third mode.
                    slider._3rdMode = sliderLine.Substring(18 + ((len1 - 3) * 2), 6).Replace(",", "").Contains("3rd");
                    //at startup the current MTHL value from CLeg must have its value shown in the gui
                    if (slider._internalName == "MaxToeHeelLoad")
                    {
                        // The load maximum is shown at startup. For example, raw 0x80 = 128 gives
                        // 0.736.
                        MaxToeHeelLoad = ((double)(slider._value) * 0.787) - 100;
                        if (this.ToeHeelLoadChanged != null)
                        {
                            this.ToeHeelLoadChanged(0, MaxToeHeelLoad, 0);
                        }
                    }
                }
            }

            //request batterystate
            commandQueue.Enqueue(
                new Command(this.cLegCommands["MODEII"], complexCommands.BatteryState));
        }

        /// <summary>
        /// Reads the slider number from characters 0-1 and the new value from characters 3-4 of the
        /// answer. It updates the stored slider and notifies listeners. The load maximum is
        /// recomputed when that slider changed.
        /// </summary>
        private void setSliderValue(Command lastCommand, string msg)
        {
            int nr =
                int.Parse(msg.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            string name = sliderNameDict[nr];

            int index = sliderList.IndexOf(new Slider(0, name));
            if (index > -1)
            {
                int value =
                    int.Parse(msg.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
                sliderList[index]._value = value;
                if (this.SliderChanged != null)
                {
                    this.SliderChanged(sliderList[index]);
                }

                if (name == "MaxToeHeelLoad")
                {
                    MaxToeHeelLoad = (value * 0.787) - 100;
                    if (this.ToeHeelLoadChanged != null)
                    {
                        this.ToeHeelLoadChanged(0, MaxToeHeelLoad, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Characters 0-1 hold the raw angle and 3-4 the raw load, both hex. The angle becomes (raw
        /// - 16) * 0.7, or * 1.12 for CBrace. Example: raw 0x40 = 64 gives 33.6. The peak is
        /// tracked on the raw value and scaled the same way. A parse failure sets the angle to 0.
        /// Events fire only when a value changed.
        /// </summary>
        private void sendAngleLoad(Command lastCommand, string msg)
        {
            double knee = 0;
            double encKneelowest = 0;
            try
            {
                knee = int.Parse(msg.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                encKneelowest = calcSchleppzeigerWinkl(knee);
                if (CLegType != cLegTypes.CBrace)
                {
                    knee = (knee - 16) * 0.7;
                    encKneelowest = (encKneelowest - 16) * 0.7;
                }
                else
                {
                    knee = (knee - 16) * 1.12;
                    encKneelowest = (encKneelowest - 16) * 1.12;
                }
            }
            catch (Exception)
            {
                knee = 0;
            }

            if (KneeAngle != knee)
            {
                KneeAngle = knee;
                // Example: raw 8 gives (8 - 16) * 0.7 = -5.6, which is below -5, so ZeroSetting
                // becomes KniewiNeg. CBrace uses -9 as its limit.
                if (((CLegType == cLegTypes.CBrace && knee < -9)  || (CLegType != cLegTypes.CBrace && knee < -5)))
                {
                    this.ZeroSetting = ZeroSetting.KniewiNeg;
                    if (this.ZeroSettingChanged != null)
                    {
                        this.ZeroSettingChanged(ZeroSetting.KniewiNeg);
                    }
                }
                if (this.KneeAngleChanged != null)
                {
                    this.KneeAngleChanged(KneeAngle, encKneelowest);
                }
            }

            double heel = 0;
            double enc = 0;
            try
            {
                heel = int.Parse(msg.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
                // A raw load of 0 skips scaling and the peak update, so the value stays exactly 0.
                // That case is reported as DMSLost below. A parse failure also ends up there.
                if (heel > 0)
                {
                enc = calcSchleppzeiger(heel);
                
                    // Same scaling as the load maximum: raw * 0.787 - 100.
                    enc = ((enc * 0.787)- 100);
                    heel = ((heel * 0.787) - 100);
                }
            }
            catch (Exception)
            {
                heel = 0;
            }
            
            if (ToeHeelLoad != heel)
            {
                ToeHeelLoad = heel;
                if (heel == 0)
                {
                    this.ZeroSetting = ZeroSetting.DMSLost;
                    if (this.ZeroSettingChanged != null)
                    {
                        this.ZeroSettingChanged(ZeroSetting.DMSLost);
                    }
                    if (this.ToeHeelLoadChanged != null)
                    {
                        this.ToeHeelLoadChanged(0, MaxToeHeelLoad, enc);
                    }
                }
                else
                {
                    if (this.ToeHeelLoadChanged != null)
                    {
                        this.ToeHeelLoadChanged(ToeHeelLoad, MaxToeHeelLoad, enc);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a load peak over a cycle of slots. An input above the slot it is about to
        /// overwrite fills all 31 slots; otherwise only that slot is overwritten. The index then
        /// advances, wrapping from 30 to 0, and the next slot is returned. Example: slots all 50,
        /// input 80 fills every slot with 80. Later inputs of 60 replace one slot per call, so 80
        /// keeps being returned for the rest of that pass.
        /// </summary>
        private double calcSchleppzeiger(double actualload)
        {
            if (peakcount == 30)
            {
                peakcount = 0;
            }

            if (actualload > Peakload[peakcount])
            {
                pos = 0;
                while (pos < 31)
                {
                    Peakload[pos] = actualload;
                    pos++;
                }
            }
            else
            {
                Peakload[peakcount] = actualload;
            }

            peakcount++;
            return Peakload[peakcount];
        }

        /// <summary>
        /// Same peak hold for the raw knee angle, with its own slots and index.
        /// </summary>
        private double calcSchleppzeigerWinkl(double actualload)
        {
            if (peakcount2 == 30)
            {
                peakcount2 = 0;
            }

            if (actualload > Peakwinkel[peakcount2])
            {
                pos = 0;
                while (pos < 31)
                {
                    Peakwinkel[pos] = actualload;
                    pos++;
                }
            }
            else
            {
                Peakwinkel[peakcount2] = actualload;
            }

            peakcount2++;
            return Peakwinkel[peakcount2];
        }

        /// <summary>
        /// Acts only when ZeroSettingChanged has a subscriber. Characters 1 and 3 both '1' means
        /// success. If the device's last modifier differs from the current user, monitoring is
        /// switched off and the user write starts; OKNoError is then reported by writeUser at the
        /// end of that write.
        /// </summary>
        private void setZeroSetting(Command lastCommand, string msg)
        {
            if (this.ZeroSettingChanged != null)
            {
                if ((msg[1] == '1') && (msg[3] == '1'))
                {
                    if (!this.LastModifier.Equals(this.currentUserName))
                    {
                        //Write Acutal User into CLEG EEPROM
                        com.DeviceSettings.ConnectionMonitoring = false;
                        this.writeActualUserToLeg();
                    }
                    else
                    {
                        this.ZeroSettingChanged(ZeroSetting.OKNoError);
                        ZeroSetting = ZeroSetting.OKNoError;
                    }
                }
                else
                {
                    this.ZeroSettingChanged(ZeroSetting.Error);
                    ZeroSetting = ZeroSetting.Error;
                }
            }
        }

        /// <summary>
        /// Handles two phases. With dump on, each frame carries a battery byte as hex at characters
        /// 12-13; 20 samples are summed, averaged and reported, and MODEI is queued. With dump off,
        /// the MODEII answer triggers a reset that turns dump on. The MODEI answer triggers a final
        /// reset whose completion reports Connected, and it stops the connection timeout.
        /// </summary>
        private void setBatteryState(Command lastCommand, string msg)
        {
            if (com.CLegDumpProtocolEnabled)
            {
                if (batteryCounter < 20)
                {
                    int batTmp = 0;
                    if (int.TryParse(msg.Substring(12, 2), 
                        System.Globalization.NumberStyles.HexNumber, null, 
                        out batTmp))
                    {
                        this.BatteryValue += batTmp;
                        this.batteryCounter++;
                    }
                }
                else if (batteryCounter == 20)
                {
                    // Frames are ignored for TO_STARTUP ms; tmrResetTimer_Tick reattaches the
                    // listener afterwards.
                    this.UnregisterListeners(TO_STARTUP);
                    com.CLegDumpProtocolEnabled = false;
                    System.Threading.Thread.Sleep(TO_STARTUP);
                    this.BatteryValue /= batteryCounter;
                    if (this.BatteryChanged != null)
                    {
                        this.BatteryChanged(this.BatteryValue);
                    }
                    commandQueue.Enqueue(new Command(this.cLegCommands["MODEI"], complexCommands.BatteryState));
                    // Moves the counter to 21 so no later frame reaches either branch.
                    batteryCounter++;
                }
            }
            else
            {
                if (lastCommand._basicCommand.Equals(this.cLegCommands["MODEII"]))
                {
                    // Reset queues ResetWD tagged BatteryState, so dump frames arriving after the
                    // reset come back to this method.
                    this.Reset(complexCommands.BatteryState, true);
                }
                else if (lastCommand._basicCommand.Equals(this.cLegCommands["MODEI"]))
                {
                    // One-shot handler; it removes itself after setting connectedOnce and
                    // reporting Connected.
                    this.ResetFinished += BackgroundEditor_ResetFinished;
                    this.Reset(complexCommands.None, false);
                    this.tmrConTimeout.Stop();
                    this.ConClose = false;
                }
            }

        }
        
        /// <summary>
        /// Splits the answer into non-empty lines and takes the last modifier from the eleventh
        /// line, from character 6 on, with commas removed. A short answer leaves the old value. The
        /// header request is queued in every case so the startup chain continues.
        /// </summary>
        private void setPWLines(Command lastCommand, string msg)
        {
            string strMsg = msg;
            string[] strLines = strMsg.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                LastModifier = strLines[10].Substring(6).Replace(",", "");
                if (this.LastModifierChanged != null)
                {
                    this.LastModifierChanged(LastModifier);
                
                }
            }
            catch (Exception)
            {
                //nothing
            }
            this.commandQueue.Enqueue(new Command(this.cLegCommands["SendHeader"], complexCommands.SendHeader));
        }

        /// <summary>
        /// The serial is hi * 256 + lo, taken as hex from characters 3-4 of the last two lines and
        /// printed as six digits. Example: hi 0x01, lo 0x02 gives "000258". The field is only
        /// updated when a listener exists and the value changed.
        /// </summary>
        private void sendHeader(Command lastCommand, string msg)
        {
            string strMsg = msg;
            string[] strLines = strMsg.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            string tmpSerial = string.Format("{0:000000}", int.Parse(strLines[strLines.Length - 2].Substring(3, 2), 
                System.Globalization.NumberStyles.HexNumber) * 256 +
                int.Parse(strLines[strLines.Length - 1].Substring(3, 2), 
                System.Globalization.NumberStyles.HexNumber));
            if (this.SerialNumberChanged != null && tmpSerial != this.SerialNumber)
            {
                this.SerialNumber = tmpSerial;
                this.SerialNumberChanged(this.SerialNumber);
            }

            // The ruleset read starts only during startup; later header requests through
            // SendHeader stop here.
            if (!connectedOnce)
            {
                commandQueue.Enqueue(new Command(this.cLegCommands["SetPTRHiLo"] + "0204", complexCommands.SendRuleSet));
            }
        }

        /// <summary>
        /// Parses the whole answer as a decimal number, falling back to 0. The StandMode slider
        /// must already exist; sendRuleSet adds it for CompactNeu only.
        /// </summary>
        private void sendStandmode(Command lastCommand, string msg)
        {
            int value;
            Slider slider = sliderList[sliderList.IndexOf(new Slider(0, "StandMode"))];
            if (int.TryParse(msg, out value))
            {
                slider._value = value;
            }
            else
            {
                slider._value = 0;
            }
            if (this.SliderChanged != null)
            {
                this.SliderChanged(slider);
            }
        }

        /// <summary>
        /// Keeps only the lowest bit of the hex byte at characters 4-5. Example: 0x03 gives 1.
        /// </summary>
        private void sendSecuremode(Command lastCommand, string msg)
        {
            Slider slider = sliderList[sliderList.IndexOf(new Slider(0, "SecureMode"))];
            slider._value = int.Parse(msg.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) & 0x01;
            if (this.SliderChanged != null)
            {
                this.SliderChanged(slider);
            }
        }

        /// <summary>
        /// Only 16-character dump frames are processed. They run through the CalcMaxLoadPrecise
        /// steps in this order, then characters 4-5 and 6-7 are rebuilt as "aa bb" so sendAngleLoad
        /// finds them at offsets 0-1 and 3-4.
        /// </summary>
        private void sendMaxLoadP(Command lastCommand, string msg)
        {
            if (msg.Length == 16)
            {
                CalcMaxLoadPrecise.g_max_Hex2Dec(msg);
                CalcMaxLoadPrecise.g_max_Datenuebernahme();
                CalcMaxLoadPrecise.g_MAX_DetermineRuleNr();
                CalcMaxLoadPrecise.g_max_Schrittanalyse();
                sendAngleLoad(null, string.Format("{0:x2} {1:x2}", msg.Substring(4, 2), msg.Substring(6, 2)));
            }
        }

        /// <summary>
        /// The answer to JumpToBlock 04 queues the whole user record, each byte as WriteToPTR plus
        /// two hex digits followed by IncrBlock. The order is 00, 03, three addresses and the end
        /// marker as high/low pairs, then for each line its number 01-03, its length and its
        /// characters, then JumpToBlock ff. The answer to ff restores the normal pump rate and
        /// monitoring and reports OKNoError. Answers to the single byte writes do nothing.
        /// </summary>
        private void writeUser(Command lastCommand, string msg)
        {
            if (lastCommand._basicCommand.StartsWith(this.cLegCommands["JumpToBlock"] + "04"))
            {
                
                string hexVal = "";

                //first comes the length of the name part(0x03)
                userEepromAddress++;
                commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + "00", complexCommands.WriteUser));
                commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));

                userEepromAddress++;
                commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + "03", complexCommands.WriteUser));
                commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));

                //write the adresses
                //write the abdresses with hi first, then lo
                for (int i = 0; i <= 2; i++)
                {
                    // {0:x4} gives four lowercase hex digits, split into the high and low byte.
                    hexVal = string.Format("{0:x4}", this.pwAdressen[i]);
                    userEepromAddress++;
                    commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + hexVal.Substring(0, 2),
                        complexCommands.WriteUser));
                    commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));
                    userEepromAddress++;
                    commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + hexVal.Substring(2, 2),
                        complexCommands.WriteUser));
                    commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));
                }

                //write the endmarker, with hi first, then lo
                hexVal = string.Format("{0:x4}", this.pwEndMarker);
                userEepromAddress++;
                commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + hexVal.Substring(0, 2),
                    complexCommands.WriteUser));
                commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));
                userEepromAddress++;
                commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + hexVal.Substring(2, 2),
                    complexCommands.WriteUser));
                commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));

                //then 0x0001,0x0002,0x0003
                for (int i = 0; i < 3; i++)
                {
                    userEepromAddress++;
                    commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + string.Format("{0:x2}", i + 0x01), complexCommands.WriteUser));
                    commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));

                    //then length of data string
                    userEepromAddress++;
                    commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] + string.Format("{0:x2}", pwLines[i].Length),
                        complexCommands.WriteUser));
                    commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));

                    //then data
                    for (int j = 0; j < pwLines[i].Length; j++)
                    {
                        userEepromAddress++;
                        // Each character is written as its character code in two hex digits.
                        commandQueue.Enqueue(new Command(cLegCommands["WriteToPTR"] +
                            string.Format("{0:x2}", (int)(pwLines[i][j])), complexCommands.WriteUser));
                        commandQueue.Enqueue(new Command(cLegCommands["IncrBlock"], complexCommands.WriteUser));
                    }
                }


                //then close the job with block ff
                commandQueue.Enqueue(new Command(cLegCommands["JumpToBlock"] + "ff",
                    complexCommands.WriteUser));
            }
            else if (lastCommand._basicCommand.StartsWith(this.cLegCommands["JumpToBlock"] + "ff"))
            {
                this.tmrProcessCommand.Interval = 200;
                this.com.DeviceSettings.ConnectionMonitoring = true;
                this.userEepromAddress = 0;

                this.LastModifier = this.currentUserName;

                // No null check is needed here because this path is reached only from
                // setZeroSetting, which requires a subscriber.
                this.ZeroSettingChanged(ZeroSetting.OKNoError);
                ZeroSetting = ZeroSetting.OKNoError;
                
            }
        }
        #endregion


        #region Timers
        /// <summary>
        /// Sends only while dump mode is off and the previous answer has arrived. An empty queue on
        /// a connected link gets either the pending mode switch, which is sent directly and not
        /// queued, or an angle/load poll. Then one command is dequeued and sent. The retry timer is
        /// armed only for commands that wait for an answer, and only after startup has completed.
        /// </summary>
        private void tmrProcessCommand_Tick(object sender, EventArgs e)
        {
            if (!this.com.CLegDumpProtocolEnabled && this.received)
            {
                if (this.commandQueue.Count == 0)
                {
                    if (this.ConnectionState == ZenvaLiaConnectionState.Connected)
                    {
                        if (this.ModeswitchRequest)
                        {
                            SwitchtoMode(this.modetoswitch);
                            this.ModeswitchRequest = false;
                        }
                        else
                        {
                            commandQueue.Enqueue(new Command(this.cLegCommands["SendAngleLoad"], complexCommands.SendAngleLoad));
                        }
                    }
                }

                if (this.commandQueue.Count > 0)
                {
                    this.lastCommand = this.commandQueue.Dequeue();
                    if (this.lastCommand._waitForAnswer)
                    {
                        this.received = false;
                    }
                    this.com.SendCmd(this.lastCommand._basicCommand);
                    this.tmrCommandTimeout.Enabled = false;
                    if (this.lastCommand._waitForAnswer && this.connectedOnce)
                    {
                        this.tmrCommandTimeout.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Resends the same command every 1500 ms until an answer stops the timer; nothing is
        /// resent before startup completes.
        /// </summary>
        private void tmrCommandTimeout_Tick(object sender, EventArgs e)
        {
            this.tmrCommandTimeout.Enabled = false;
            if (this.lastCommand._waitForAnswer && this.connectedOnce)
            {
                this.com.SendCmd(this.lastCommand._basicCommand);
                this.tmrCommandTimeout.Enabled = true;
            }
        }

        /// <summary>
        /// Fires when the connection or startup did not finish in time. It closes the link and
        /// reports Timeout.
        /// </summary>
        private void tmrConTimeout_Tick(object sender, EventArgs e)
        {
            this.CloseConnection();
            this.tmrConTimeout.Stop();
            if (this.ConnectionChanged != null)
            {
                this.ConnectionChanged(ZenvaLiaConnectionState.Timeout);
            }
        }
        #endregion

        /// <summary>
        /// Lays out the user record. With the default strings ("ServiceUser" 11, "C-SoftV2.4" 10,
        /// "1337" 4), the addresses are 10, 23 and 35 and the end marker is 41. The pump is sped up
        /// to 10 ms for the many single-byte writes; writeUser sets it back to 200 ms.
        /// </summary>
        private void writeActualUserToLeg()
        {
            pwLines[0] = this.currentUserName;
            pwLines[1] = this.appString;                
            pwLines[2] = this.sessionNr;

            this.pwAdressen[0] = 10;
            this.pwAdressen[1] = 10 + pwLines[0].Length + 2;
            this.pwAdressen[2] = 10 + this.pwLines[0].Length + this.pwLines[1].Length + 4;

            this.pwEndMarker = 10 + this.pwLines[0].Length + this.pwLines[1].Length + this.pwLines[2].Length + 6;

            this.tmrProcessCommand.Interval = 10;
            this.commandQueue.Enqueue(new Command(cLegCommands["JumpToBlock"] + "04", complexCommands.WriteUser));

        }

        public void SendReloadJob()
        {
            if (this.ReloadJobValues != null)
            {
                this.ReloadJobValues();
            }
        }

        /// <summary>
        /// Reopens with the same method, type and port but does not try the last device first.
        /// </summary>
        public void FindNewBTConnection()
        {
            this.CloseConnection();
            this.OpenConnection(this.com.PortSettings.ConnectionMethod, this.com.PortSettings.ConnectionType, 
                this.com.PortSettings.PortName, false);
        }

        /// <summary>
        /// Queues a write of slider number and value as two hex digits each. Example: slider 15
        /// with value 200 appends "0f" and "c8". Unknown names are ignored. setSliderValue updates
        /// the stored slider when the answer arrives.
        /// </summary>
        public void SetSliderValue(string slidername, int value)
        {
            int index = sliderList.IndexOf(new Slider(0, slidername));
            if (index > -1)
            {
                Slider slider = sliderList[index];
                if (slider != null)
                {
                    commandQueue.Enqueue(
                        new Command(this.cLegCommands["SetSliderValue"] + string.Format("{0:x2}", slider._nr) + string.Format("{0:x2}", value), complexCommands.SetSliderValue));
                }
            }
        }

        /// <summary>
        /// Ignores answers for the given time. The reset timer's tick reattaches the listener,
        /// raises ResetFinished, sets received and clears startingUp.
        /// </summary>
        public void UnregisterListeners(int milliseconds)
        {
            this.com.ProtocolReceived -= com_ProtocolReceived;

            tmrResetTimer.Interval = milliseconds;

            tmrResetTimer.Start();
        }

        /// <summary>
        /// Redirects all following answers to the MaxLoadP parser by changing the current
        /// lastCommand in place, then turns dump frames on.
        /// </summary>
        public void StartDump()
        {
            lastCommand._basicCommand = "";
            lastCommand._complexCommand = complexCommands.MaxLoadP;
            this.com.CLegDumpProtocolEnabled = true;
        }

        public void StopDump()
        {
            this.com.CLegDumpProtocolEnabled = false;
        }

        /// <summary>
        /// Pending is reported only when a listener exists, but the command is queued either way.
        /// </summary>
        public void DoZeroSetting()
        {
            if (this.ZeroSettingChanged != null)
            {
                this.ZeroSettingChanged(ZeroSetting.Pending);
                this.ZeroSetting = ZeroSetting.Pending;
            }
            commandQueue.Enqueue(new Command(this.cLegCommands["ZeroSetting"], complexCommands.ZeroSetting));
        }

        /// <summary>
        /// Returns the stored slider. For an unknown name it returns a new Slider that is not in
        /// the list, carrying that name and number 0.
        /// </summary>
        public Slider GetSliderValues(string sliderName)
        {
            Slider foo = new Slider(0, sliderName);
            int index = sliderList.IndexOf(foo);
            if (index > -1)
            {
                return sliderList[index];
            }
            return foo;
        }

        public ConnectionType LastConnectionSettings
        {
            get { return this.com.PortSettings.ConnectionType; }
        }

        /// <summary>
        /// Returns null for Bluetooth; otherwise returns the configured port name.
        /// </summary>
        public string LastConnectionPort
        {
            get
            {
                if (this.com.PortSettings.ConnectionMethod == ConnectionMethod.Bluetooth)
                {
                    return null;
                }
                else
                {
                    return this.com.PortSettings.PortName;
                }
            }
        }

        /// <summary>
        /// Deferred: the switch is sent by the pump once the queue is empty, the link is connected
        /// and no answer is pending.
        /// </summary>
        public void SwitchMode(int mode)
        {
            this.modetoswitch = mode;
            this.ModeswitchRequest = true;
        }

        /// <summary>
        /// Builds a 7-byte line from the serial number split into high and low byte. Example:
        /// "000258" gives hi 1 and lo 2; the placeholder "- - -" gives 0 and 0. The line is sent
        /// directly, without the queue or an awaited answer.
        /// </summary>
        private void SwitchtoMode(int mode)
        {
            int serial = 0;
            int.TryParse(this.SerialNumber, out serial);
            int lo = serial % 256;
            int hi = serial / 256;
            byte[] sendLine = new byte[7];
            sendLine[0] = 0x37; //'7'
            sendLine[1] = 0x65; //'e'
            sendLine[2] = 0x72; //'r'
            sendLine[3] = (byte)hi;
            sendLine[4] = (byte)lo;
            sendLine[5] = 0x30; //'0' for Mode I
            if (mode == 3)
            {
                sendLine[5] = 0x33; //'3'
                sendLine[6] = 0x66; //'f'
                this.com.SendCmd(sendLine);
                this.SecondMode = true;
            }
            else if (mode == 2)
            {
                sendLine[6] = 0x38; //'8' for Mode II
                this.com.SendCmd(sendLine);
                this.SecondMode = true;
            }
            else
            {
                sendLine[6] = 0x61; //'a' for Mode I
                this.com.SendCmd(sendLine);
                this.SecondMode = false;
            }
        }

        /// <summary>
        /// StandMode is written as on for any non-zero value. SecureMode is inverted before
        /// SetSecureMode, so a stored 1 ends up as suffix "01" and a stored 0 as "00". Every other
        /// entry is written by slider name.
        /// </summary>
        public void WriteJobDataToCleg()
        {
            foreach (KeyValuePair<string, Slider> kv in this.JobDataList)
            {
                if (kv.Key == "StandMode")
                {
                    this.SetStandMode(Convert.ToBoolean(kv.Value._value));
                }
                else if (kv.Key == "SecureMode")
                {
                    this.SetSecureMode(!Convert.ToBoolean(kv.Value._value));
                }
                else
                {
                    this.SetSliderValue(kv.Key, kv.Value._value);
                }
            }
        }

        /// <summary>
        /// A null or empty argument keeps the current name.
        /// </summary>
        public void SetCurrentUserName(string encryptedUserName)
        {
            Tools.Crypto oCrypto = new Tools.Crypto();
            if (!string.IsNullOrEmpty(encryptedUserName))
            {
                this.currentUserName = oCrypto.DecryptPwd(encryptedUserName);
            }
        }

        /// <summary>
        /// Returns the field itself, so callers see and can change the live list.
        /// </summary>
        public List<Slider> GetSliderList()
        {
            return this.sliderList;
        }

        /// <summary>
        /// Only CompactNeu has a stand mode; other types queue nothing.
        /// </summary>
        public void GetStandModeStatus()
        {
            if (this.CLegType != cLegTypes.CompactNeu) return;
            commandQueue.Enqueue(new Command(this.cLegCommands["GetStandmode"], complexCommands.StandMode));
        }

        /// <summary>
        /// Stand mode values are queued as "1" or "0"; the answer is parsed by sendStandmode.
        /// </summary>
        public void SetStandMode(bool p)
        {
            if (this.CLegType != cLegTypes.CompactNeu) return;
            if (p)
            {
                commandQueue.Enqueue(new Command(this.cLegCommands["SetStandmode"] + "1", complexCommands.StandMode));
            }
            else
            {
                commandQueue.Enqueue(new Command(this.cLegCommands["SetStandmode"] + "0", complexCommands.StandMode));
            }
        }

        /// <summary>
        /// Only CLegFacelift and CBrace have a secure mode; sendSecuremode reads its bit from the
        /// flags answer.
        /// </summary>
        public void GetSecureModeStatus()
        {
            if (this.CLegType != cLegTypes.CLegFacelift && this.CLegType != cLegTypes.CBrace) return;
            this.commandQueue.Enqueue(new Command(cLegCommands["ReadEEFlags"], complexCommands.SecureMode));
        }

        /// <summary>
        /// true writes flag suffix "00", and false writes "01".
        /// </summary>
        public void SetSecureMode(bool p)
        {
            if (this.CLegType != cLegTypes.CLegFacelift && this.CLegType != cLegTypes.CBrace) return;
            if (p)
            {
                commandQueue.Enqueue(new Command(this.cLegCommands["SetEEFlags"] + "00", complexCommands.SecureMode));
            }
            else
            {
                commandQueue.Enqueue(new Command(this.cLegCommands["SetEEFlags"] + "01", complexCommands.SecureMode));
            }
        }
		
        /// <summary>
        /// Raises LoginFinished for listeners.
        /// </summary>
        public void FireRegFinished()
        {
            if (this.LoginFinished != null)
            {
                this.LoginFinished();
            }
        }

        /// <summary>
        /// Clears the singleton so Me builds a new control, then disposes the base control. The
        /// explicit IDisposable.Dispose below is what runs when the control is disposed through an
        /// IDisposable reference, and that path does not clear the singleton.
        /// </summary>
        public void Dispose()
        {
            instance = null;
            IsDispoded = true;
            base.Dispose();
        }

        /// <summary>
        /// Detaches the answer listener and queues the watchdog reset tagged with the given kind,
        /// so later answers go to that parser. The reset timer is then started: 2500 ms for IrDA,
        /// 1500 ms otherwise. Its Tag tells the tick whether to turn dump mode on.
        /// </summary>
        public void Reset(complexCommands complexCommand, bool startDump)
        {
            this.com.ProtocolReceived -= new ProtocolReceivedEventHandler(com_ProtocolReceived);
            commandQueue.Enqueue(
                new Command(this.cLegCommands["ResetWD"], complexCommand));
            if (this.com.PortSettings.ConnectionType == ConnectionType.Irda)
            {
                this.tmrResetTimer.Interval = 2500;
            }
            else
            {
                this.tmrResetTimer.Interval = 1500;
            }
            this.tmrResetTimer.Tag = startDump;
            this.tmrResetTimer.Start();
        }

        /// <summary>
        /// Ends a reset or a listener pause. It reattaches the listener and enables dump if
        /// requested, then raises ResetFinished and reopens the pump gate.
        /// </summary>
        private void tmrResetTimer_Tick(object sender, EventArgs e)
        {
            this.tmrResetTimer.Stop();
            this.com.ProtocolReceived += new ProtocolReceivedEventHandler(com_ProtocolReceived);
            if (((bool)this.tmrResetTimer.Tag == true))
            {
                this.com.CLegDumpProtocolEnabled = true;
                tmrResetTimer.Tag = false;
            }
            if (this.ResetFinished != null)
            {
                this.ResetFinished();
            }
            this.received = true;
            startingUp = false;
        }

        /// <summary>
        /// Completes the startup chain by reporting Connected and setting connectedOnce, then
        /// unsubscribes itself so later resets don't repeat this.
        /// </summary>
        private void BackgroundEditor_ResetFinished()
        {
            
            if (this.ConnectionChanged != null)
            {
                this.ConnectionChanged(ZenvaLiaConnectionState.Connected);
                this.connectedOnce = true;
            }
            this.ResetFinished -= new ResetFinishedDelegate(BackgroundEditor_ResetFinished);
        }

        void IDisposable.Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Forces the gate open so the header request goes out on the next tick even if an answer
        /// is still pending.
        /// </summary>
        internal void SendHeader()
        {
            this.received = true;
            commandQueue.Enqueue(new Command(this.cLegCommands["SendHeader"], complexCommands.SendHeader));
        }

		/// <summary>
		/// true until Me first creates the instance, and again after Dispose.
		/// </summary>
		public static bool IsDispoded = true;
		/// <summary>
		/// Milliseconds used for both the listener pause and the thread sleep in setBatteryState.
		/// </summary>
		private const int TO_STARTUP = 500;
		private Timer tmrStartUp;
		private IContainer components;
		private Timer tmrConTimeout;
		private Timer tmrProcessCommand;
		private Timer tmrResetTimer;
		private Timer tmrCommandTimeout;
		/// <summary>
		/// Counts the bytes queued for the user record; writeUser sets it back to 0 after block ff.
		/// </summary>
		private int userEepromAddress = 0;
        /// <summary>
        /// Offset written after the three line addresses; computed in writeActualUserToLeg.
        /// </summary>
        private int pwEndMarker;

        public delegate void BatteryChangedDelegate(int batteryValue);

        public delegate void CLegTypeChangedDelegate(cLegTypes newCLegType);

        public delegate void ConnectionChangedDelegate(ZenvaLiaConnectionState connectionState);

        /// <summary>
        /// The second value is the scaled peak from calcSchleppzeigerWinkl.
        /// </summary>
        public delegate void KneeAngleChangedDelegate(double newAngle, double schleppAngle);

        public delegate void LastModifierChangedDelegate(string modName);

        public delegate void LoginFinishedDelegate();

        public delegate void PortOpenFailedDelegate();

        public delegate void ReloadJobValuesDelegate();

        public delegate void ResetFinishedDelegate();

        public delegate void SerialNumberChangedDelegate(string serialNumber);

        public delegate void SliderChangedDelegate(Slider changedSlider);

        /// <summary>
        /// Current load, load maximum from the slider, and scaled load peak.
        /// </summary>
        public delegate void ToeHeelLoadChangedDelegate(double newLoad, double maxLoad, double schleppLoad);

        public delegate void ZeroSettingChangedDelegate(ZeroSetting zeroState);
    }
}
