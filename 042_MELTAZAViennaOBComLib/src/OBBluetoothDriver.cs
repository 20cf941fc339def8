/*
 * Drives a device link over a serial port, either opened directly or through a Bluetooth adapter
 * that is steered with text commands, and reports each step through ConnectionState and its
 * events. In adapter mode, reply bytes reach ProcessDongleFeedback through OnProtocolReceived.
 * That method is a state machine keyed on connectionState and on the status of the single pending
 * command held in dongleCmd, and each step sends the next adapter command with SendCmdToBTDongle.
 * dongleCmd_CmdTimeoutTick retries, falls back or cancels from the same states when no usable
 * reply comes in time. A typical run lists and closes old adapter links, sets authentication, then
 * either calls a stored address or runs an inquiry with a name lookup, calls the chosen device and
 * hands the port over with InitForDataMode. Start must run first, since it picks dongleChannel,
 * and Disconnect and ProcessDongleFeedback share a lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Collections;

using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.PETS.OBDeviceRemoting.OBCommPort;

using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    public class OBBluetoothDriver : VirtualDevice
    {
        /// <summary>
        /// Sentinel for callRepeatCntMax: while the limit equals -1, failed calls of a device are
        /// resent without being counted, so repeats never end the attempt.
        /// </summary>
        private const int DEF_MAX_REPEAT_CNT_INFINIT = -1;
        /// <summary>
        /// Buffer size given to each channel in OnInitChannelBluetoothDriver.
        /// </summary>
        private const int BLUETOOTH_DRV_BUFF_SIZE = 5000;
        public const string OB_BLUETOOTH_DONGLE_NAME = "EvvoDor USB Bluetooth Adapter";
        public const int STD_ALIVE_CMD_INTERVAL = 500;

        //
        // Event stuff
        //
        #region Event definitions
        public event ProtocolReceivedEventHandler ProtocolReceived;
        /// <summary>
        /// Raised in OnProtocolReceived with the raw adapter bytes, after ProcessDongleFeedback has
        /// already acted on them, and only while adapter parsing is enabled.
        /// </summary>
        public event ProtocolReceivedEventHandler DongleProtocolReceived;
        /// <summary>
        /// Raised from HandlePortStatusChange when a port fails to open in AnyCOM mode or in
        /// adapter mode, carrying the short port name taken from the source name.
        /// </summary>
        public event PortOpenFailedEventHandler PortOpenFailed;
        /// <summary>
        /// Raised by SetConnectionState on every state change, repeats of the same state included,
        /// and by Suspend to re-report the current state.
        /// </summary>
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
        /// <summary>
        /// Raised with the adapter's pin status on every report, and with a default status when the
        /// port is paused.
        /// </summary>
        public event PortPinStatusChangedEventHandler PortPintStatusChanged;
        public event EventHandler AutoDisconnectOnRequestStarted; 
        #endregion Event definitions

        //
        // Private members
        //
        #region Private members
        private Queue<string[]> feedbackDongle = new Queue<string[]>();

        /// <summary>
        /// The started channel whose first protocol carries adapter commands; chosen by
        /// GetBluetoothDongleChannel in Start and null until then.
        /// </summary>
        private Channel dongleChannel;
        /// <summary>
        /// Last DSR level reported by the adapter; HandleBluetoothStatusChange runs only when a new
        /// report differs from this value.
        /// </summary>
        private bool dsrStatus = false;
        private ComPortSettings portSettings;
        private DeviceConfig deviceSettings;
        public ComPortLines portLines = new ComPortLines();
        private bool isConnected;
        /// <summary>
        /// Current step of the connection; writes should go through SetConnectionState so that
        /// listeners, the alive-command flag and the log follow the change.
        /// </summary>
        protected ConnectionState connectionState;
        private ArrayList buffer = new ArrayList();
        private string connectedPort = "";
        private string connectedPortFriendlyName = "";
        /// <summary>
        /// When set and a Bluetooth address is stored in the port settings, the configure step
        /// calls or names that address before any inquiry.
        /// </summary>
        private bool tryLastDeviceFirst = false;
        /// <summary>
        /// When the name lookup yields exactly one matching device, call it at once instead of
        /// offering it in BT_SelectDevice.
        /// </summary>
        private bool connectIfOnlyOneDevice = true;
        /// <summary>
        /// Set once a call has been tried or accepted; after that a failed call is resent instead
        /// of falling back to a new inquiry. Cleared by CloseConnection.
        /// </summary>
        private bool lastDeviceTried = false;
        /// <summary>
        /// Inverted DSR level, set by HandleBluetoothStatusChange: DSR false reads as up.
        /// </summary>
        private bool bluetoothUp = false;
        private DongleCmd dongleCmd = new DongleCmd(DongleCommands.NoCmd, DongleCmdStatus.None);
        private List<BluetoothDevice> availableBluetoothDevices = new List<BluetoothDevice>();
        /// <summary>
        /// Selects adapter mode; most branches of Disconnect, Suspend, the port handlers and the
        /// DSR handler act only when it is set.
        /// </summary>
        protected bool connectingViaDongle = false;
        /// <summary>
        /// Set by Disconnect while a call, name lookup or inquiry is running; the state machine
        /// checks it at the next reply or timeout and then disconnects from a cancel state. Cleared
        /// by CloseConnection.
        /// </summary>
        private bool cancelRequest;
        /// <summary>
        /// Search interval restored in OnDeviceConnectionStateInternal once the device reports
        /// Connected.
        /// </summary>
        private int aliveCmdIntervalBackup;
        /// <summary>
        /// When set, the link list step reuses an address read from the last list line and switches
        /// the adapter straight to data mode. Cleared once used and by CloseConnection.
        /// </summary>
        private bool resume;
        /// <summary>
        /// When set, the link list step closes the adapter's link while keeping the port, or
        /// disconnects at once when the list reply already matches its expected feedback. Cleared
        /// once used and by CloseConnection.
        /// </summary>
        private bool closeSusp;
        /// <summary>
        /// When set, the stored address is called without inquiry even if its name fails the
        /// filter, failed calls are resent, and an empty name lookup still calls the stored
        /// address; together with resume it ends the list step with Disconnect.
        /// </summary>
        private bool noInquiry;
        /// <summary>
        /// When DSR reports the Bluetooth link down while connecting, connected or lost, call the
        /// stored address again instead of disconnecting.
        /// </summary>
        private bool autoReconnect = true;
        /// <summary>
        /// Upper bound on resends of a failed call; -1 means no bound.
        /// </summary>
        private int callRepeatCntMax = DEF_MAX_REPEAT_CNT_INFINIT;
        /// <summary>
        /// Resends counted against callRepeatCntMax; reset by CloseConnection.
        /// </summary>
        private int callRepeatCnt = 0;
        
        /// <summary>
        /// Setting: look up the stored address's name before calling it.
        /// </summary>
        private bool getNameBeforeConnectEnabled;
        /// <summary>
        /// Per-attempt flag set when the stored address goes through the name lookup; it lets a
        /// single found device be called even when connectIfOnlyOneDevice is false.
        /// </summary>
        private bool getNameBeforeConnect;
        /// <summary>
        /// Set by Start for a direct Bluetooth port and cleared when the port becomes ready or, in
        /// AnyCOM or adapter mode, fails to open; while set, Start returns early and Disconnect
        /// does not close the connection.
        /// </summary>
        private bool openingPortForAnyCom = false;
        /// <summary>
        /// Set by callers; when a direct Bluetooth port becomes ready while it is set, the flag is
        /// cleared and the connection is closed at once.
        /// </summary>
        private bool disconnectRequeseted = false;

        /// <summary>
        /// Static, so one value is shared by every driver instance.
        /// </summary>
        private static int obBluetoothDongleSpeed = 115200;
        #endregion Private members

        //
        // Constructor/Destructor
        //
        #region Constructor/Destructor
        public OBBluetoothDriver()
        {

            // The command timeout drives the retry and fallback steps in dongleCmd_CmdTimeoutTick;
            // the matching removal is in DisposeEx.
            dongleCmd.CmdTimeoutTick += new EventHandler(dongleCmd_CmdTimeoutTick);
        }

        public override void DisposeEx()
        {
            base.DisposeEx();

            // A new delegate for the same instance and method compares equal to the one added in
            // the constructor, so this removes that subscription.
            dongleCmd.CmdTimeoutTick -= new EventHandler(dongleCmd_CmdTimeoutTick);
        }
        #endregion Constructor/Destructor


        //
        // Public methods
        //
        #region Public methods
        public bool DongleProtocolEnabled
        {
            // Reads the Enabled flag of the first protocol on dongleChannel; when that protocol is
            // not an OBBluetoothProtocol the result is false.
            get 
            { 
                bool ret = false;
                OBBluetoothProtocol proto = dongleChannel.Protocols[0] as OBBluetoothProtocol;
                if (proto != null)
                {
                    ret = proto.Enabled;
                }
                return ret; 
            }
            // Toggling the flag moves the channel between adapter reply parsing and device data;
            // the receive state of Channel is then reset so no partly parsed bytes carry over.
            // dongleChannel must already be chosen by Start.
            set 
            {
                OBBluetoothProtocol proto = dongleChannel.Protocols[0] as OBBluetoothProtocol;
                if (proto != null)
                {
                    proto.Enabled = value;
                }
                if (Channel != null)
                {
                    Channel.ResetReceiveAndProtocol();
                    StdLogFile.LogFile.Log("Reset Channel");
                }
            }
        }

        public bool DSRStausLine
        {
            get
            {
                return dsrStatus;
            }
        }

        public ComPortSettings PortSettings
        {
            get { return portSettings; }
            set { portSettings = value; }
        }

        public ComPortLines PortLines
        {
            get { return portLines; }
        }

        public DeviceConfig DeviceSettings
        {
            get { return deviceSettings; }
            set { deviceSettings = value; }
        }

        public bool IsConnected
        {
            get { return isConnected; }
        }

        public string ConnectedPortShortName
        {
            get { return connectedPort; }
        }

        public string ConnectedPortFriendlyName
        {
            get { return connectedPortFriendlyName; }
        }

        /// <summary>
        /// Setting goes through SetConnectionState, so listeners are notified even when the value
        /// does not change.
        /// </summary>
        public ConnectionState ConnectionState
        {
            get { return connectionState; }
            set 
            {  
                connectionState = value;
                SetConnectionState(connectionState);
            }
        }

        public bool TryLastDeviceFirst
        {
            get { return tryLastDeviceFirst; }
            set { tryLastDeviceFirst = value; }
        }

        public bool ConnectIfOnlyOneDevice
        {
            get { return connectIfOnlyOneDevice; }
            set { connectIfOnlyOneDevice = value; }
        }

        public List<BluetoothDevice> AvailableBluetoothDevices
        {
            get { return availableBluetoothDevices; }
        }

        public int AliveCmdIntervalBackup
        {
            get { return aliveCmdIntervalBackup; }
            set { aliveCmdIntervalBackup = value; }
        }

        public bool ConnectingViaDongle
        {
            get { return connectingViaDongle; }
            set { connectingViaDongle = value; }
        }

        public bool Resume
        {
            get { return resume; }
            set { resume = value; }
        }

        public bool CloseSusp
        {
            get { return closeSusp; }
            set { closeSusp = value; }
        }

        public bool NoInquiry
        {
            get { return noInquiry; }
            set { noInquiry = value; }
        }

        public bool AutoReconnect
        {
            get { return autoReconnect; }
            set { autoReconnect = value; }
        }

        public int CallRepeatCntMax
        {
            get { return callRepeatCntMax; }
            set { callRepeatCntMax = value; }
        }

        public int CallRepeatCnt
        {
            get { return callRepeatCnt; }
        }

        public static int OBBluetoothDongleSpeed
        {
            get { return OBBluetoothDriver.obBluetoothDongleSpeed; }
            set { OBBluetoothDriver.obBluetoothDongleSpeed = value; }
        }

        public bool OpeningPortForAnyCom
        {
            get { return openingPortForAnyCom; }
        }

        public bool DisconnectRequested
        {
            get { return disconnectRequeseted; }
            set { disconnectRequeseted = value; }
        }

        public bool RetrieveBluetoothNameBeforeConnect
        {
            get { return getNameBeforeConnectEnabled; }
            set { getNameBeforeConnectEnabled = value; }
        }


        /// <summary>
        /// Sends text through the first protocol of the adapter channel with a plain CmdTag;
        /// nothing is sent before Start has chosen dongleChannel. Unlike SendCmdToBTDongle it
        /// neither touches the pending-command status nor arms a timeout.
        /// </summary>
        public void SendCmdBTDongle(string cmd)
        {
            if (dongleChannel != null)
            {
                Protocol proto = dongleChannel.Protocols[0];

                if (proto != null)
                {
                    proto.Send(cmd, new CmdTag());
                }
            }
        }

        /// <summary>
        /// Passes text to SendTransparent; the cast relies on the first protocol being the
        /// OBBluetoothProtocol that OnInitChannelBluetoothDriver adds.
        /// </summary>
        public void SendCmdBTDongleTransparent(string cmd)
        {
            if (dongleChannel != null)
            {
                Protocol proto = dongleChannel.Protocols[0];

                if (proto != null)
                {
                    ((OBBluetoothProtocol)proto).SendTransparent(cmd);
                }
            }
        }

        /// <summary>
        /// Encodes the level as one byte, 0x01 for high and 0x00 for low, and sends it tagged with
        /// DTRCtrlCmdTag so the protocol treats it as a line control rather than payload.
        /// </summary>
        public void SwitchDTR(bool high)
        {
            byte[] data = new byte[1];

            if (high)
            {
                data[0] = 0x01;
            }
            else
            {
                data[0] = 0x00;
            }

            if ((Channel != null) || (dongleChannel != null))
            {
                Protocol proto;

                // The adapter channel is preferred whenever it exists; Channel is used only before
                // Start has chosen one.
                if (dongleChannel != null)
                {
                    proto = dongleChannel.Protocols[0];
                }
                else
                {
                    proto = Channel.Protocols[0];
                }

                if (proto != null)
                {
                    proto.Send(data, new DTRCtrlCmdTag());
                }
            }
        }

        /// <summary>
        /// Same one-byte encoding as SwitchDTR, tagged with RTSCtrlCmdTag, but sent only through
        /// Channel.
        /// </summary>
        public void SwitchRTS(bool high)
        {
            byte[] data = new byte[1];

            if (high)
            {
                data[0] = 0x01;
            }
            else
            {
                data[0] = 0x00;
            }

            if (Channel != null)
            {
                Protocol proto = Channel.Protocols[0];

                if (proto != null)
                {
                    proto.Send(data, new RTSCtrlCmdTag());
                }
            }
        }

        /// <summary>
        /// In direct Bluetooth mode a second Start while a port is still being opened returns
        /// without opening another port; HandlePortStatusChange releases the guard again.
        /// </summary>
        public override void Start()
        {
            // Prevent from opening mulitple ports for a bluetooth connection without the adapter. 
            if ((connectingViaDongle == false) &&
                (ConnectionType.Bluetooth == this.portSettings.ConnectionType))
            {
                if (this.openingPortForAnyCom)
                {
                    return;
                }
                else
                {
                    this.openingPortForAnyCom = true;
                }
            }

            // base.Start starts the channels, and only after that can GetBluetoothDongleChannel
            // find a started one.
            base.Start();

            // In adapter mode this throws unless exactly one channel is started.
            dongleChannel = GetBluetoothDongleChannel();

            if (connectingViaDongle)
            {
                StdLogFile.LogFile.Log("OB BT Adapter: " + dongleChannel.Source.Name);
            }
        }

        /// <summary>
        /// One command at a time: the call is ignored while a command is pending. On send it
        /// records the command, marks it sent and arms its timeout, so ProcessDongleFeedback and
        /// the timeout handler know which reply to await.
        /// </summary>
        public void SendCmdToBTDongle(DongleCommand cmd)
        {
            if (dongleCmd.Status == DongleCmdStatus.None)
            {
                SendCmdBTDongle(cmd.Cmd);

                dongleCmd.LastCmd = cmd;

                dongleCmd.Status = DongleCmdStatus.CmdSent;

                dongleCmd.SetCmdTimeout(cmd.Timeout);
            }
        }

        /// <summary>
        /// Enters command mode by pulling DTR low for 100 ms and then high; no text is sent. The
        /// pending command is recorded as already accepted with its timeout armed, so the caller's
        /// state waits only for the expected feedback or the timeout.
        /// </summary>
        public void SwitchToCmdMode()
        {
            dongleCmd.LastCmd = DongleCommands.SwitchToCmdMode;

            dongleCmd.Status = DongleCmdStatus.CmdAccepted;

            dongleCmd.SetCmdTimeout(DongleCommands.SwitchToCmdMode.Timeout);

            SwitchDTR(false);

            Thread.Sleep(100);

            SwitchDTR(true);
        }

        /* This function is called either interactively by the user or automatically if the server replies with
         * DSR LOW (meaning, not ready that could mean here 'not connected' or 'not active' or 'not whatever')
         * Then the connection setup procedure for authentication and auto-pairing is executed:
         * 1. Check of the current connection state
         * 1.1 No connection is currently setup then exit procedure. Stop communication (VirtualDevice->Stop()).
         * 1.2 If a connection is either setup, establishing or heartbeat lost -> go to COMMAND MODE and send close bluetooth command
         *     Set connectionState -> BT_SwitchingToCmdMode
         * 1.3. Currently listing devices -> Go to COMMAND MODE and send cancel inquiry Command 
         *     Set connectionState -> BT_CancelInquiry
         * 1.4 BT_GetNames, or BT_CallingDevice states 
         *     Set cancelRequest flag */

        public void Disconnect()
        {
            // The lock is shared with ProcessDongleFeedback; the state machine calls Disconnect
            // from inside that lock, and the same thread re-enters a Monitor lock without
            // blocking.
            lock (this)
            {
                // Nothing was ever started, or nothing is started (a connect that failed before
                // the search), so only the Disconnected state is reported and no port is stopped.
                if (connectionState == ConnectionState.None || connectionState == ConnectionState.Disconnected)
                {
                    SetConnectionState(ConnectionState.Disconnected);
                    return;
                }

                // Cleared before any branch, so IsConnected reads false even while the teardown is
                // still a sequence of adapter commands.
                isConnected = false;

                // Switching to cmd mode is only required in OB Bluetooth mode
                if ((connectingViaDongle) &&
                   ((connectionState == ConnectionState.Connecting) ||
                   (connectionState == ConnectionState.Connected) ||
                   (connectionState == ConnectionState.DeviceLost)))
                {

                    // Device protocols and monitoring go off and adapter parsing on before the DTR
                    // pulse, so the adapter's reply is read as a command reply. The machine then
                    // runs BT_SwitchingToCmdMode and BT_ClosingBluetooth and calls Disconnect
                    // again, which reaches the last branch and closes the port.
                    InitForCmdMode();

                    SetConnectionState(ConnectionState.BT_SwitchingToCmdMode);

                    SwitchToCmdMode();
                }
                // Canceling Inquiry is only required in OB Bluetooth mode
                else if ((connectingViaDongle) &&
                 (connectionState == ConnectionState.BT_Inquiry))
                {
                    // Clears the pending command so InquiryCancel can be sent; the reply leads
                    // through BT_ResettingDongle, where cancelRequest makes the machine call
                    // Disconnect instead of starting a new inquiry.
                    dongleCmd.Reset();

                    SetConnectionState(ConnectionState.BT_CancelInquiry);

                    SendCmdToBTDongle(DongleCommands.InquiryCancel);

                    cancelRequest = true;
                }
                else if ((connectionState == ConnectionState.BT_CallingDevice) ||
                  (connectionState == ConnectionState.BT_GetNames))
                {
                    // These steps are not interrupted here; the flag is checked at their next
                    // reply or timeout, which then calls Disconnect from a cancel state.
                    cancelRequest = true;
                }
                else if (!(openingPortForAnyCom))
                {
                    // Every other state, including the cancel and closing states the machine sets
                    // before calling back in, stops the port unless a direct Bluetooth port is
                    // still being opened.
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Acts only in adapter mode. From Connected it closes the port through the Suspending
        /// state; from None or Suspended it re-raises the current state so listeners can move their
        /// own state on; any other state is left alone.
        /// </summary>
        public void Suspend()
        {
            if (connectingViaDongle)
            {
                if (connectionState == ConnectionState.Connected)
                {
                    isConnected = false;

                    SetConnectionState(ConnectionState.Suspending);

                    CloseConnection();
                }
                else if ((connectionState == ConnectionState.None) ||
                    (connectionState == ConnectionState.Suspended))
                {
                    //to be able to set the connection states in our state machine
                    if (ConnectionStateChanged != null)
                    {
                        ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(connectionState));
                    }
                }
            }
        }

        /// <summary>
        /// Used after BT_SelectDevice: the device is accepted only when an entry in
        /// availableBluetoothDevices matches both name and address, then it is called and true
        /// returned. Outside BT_SelectDevice, or with no match, nothing is sent and false is
        /// returned.
        /// </summary>
        public bool CallBluetoothDevice(BluetoothDevice device)
        {
            bool ret = false;

            if (connectionState == ConnectionState.BT_SelectDevice)
            {
                foreach (BluetoothDevice d in availableBluetoothDevices)
                {
                    if ((device.Name == d.Name) && (device.Address == d.Address))
                    {
                        ret = true;

                        break;
                    }
                }

                if (ret)
                {
                    SetConnectionState(ConnectionState.BT_CallingDevice);

                    DongleCommand cmd = DongleCommands.CallAddress;

                    // The command text carries the placeholder word BluetoothAddress, which is
                    // replaced by the device's address; the other address-bearing commands and
                    // expected replies in this class use the same pattern.
                    cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", device.Address);

                    // Kept so the calling step can check the reply against this address and the
                    // settings can cache it once connected.
                    dongleCmd.SelectedDevice = device;

                    SendCmdToBTDongle(cmd);
                }
            }

            return ret;
        }

        /// <summary>
        /// Takes the text in the last "(" ... ")", e.g. "USB Serial (COM7)" gives "COM7" and
        /// "(/dev/ttyS0)" gives "/dev/ttyS0". It throws if either marker is missing.
        /// </summary>
        public static string ExtractPortShortName(string longName)
        {
            // With no "(" LastIndexOf gives -1, so start becomes 0 and the search for ")" begins
            // at the first character; otherwise the search starts after the chosen "(", so an
            // earlier ")" is skipped.
            int start = longName.LastIndexOf("(") + 1;
            int stop = longName.IndexOf(")", start);
            string shortName = longName.Substring(start, stop - start);

            return shortName;
        }
        #endregion Public methods


        //
        // Private methods
        //
        #region Private methods

        private string GetConnectedPortNameShortName(Channel channel)
        {
            // Unlike ExtractPortShortName this takes the first "(" and the first ")": "Serial
            // (COM3)" gives "COM3", while "Port (A) (COM3)" gives "A".
            string name = channel.Source.Name;

            int start = name.IndexOf('(');
            int stop = name.IndexOf(')');

            name = name.Substring(start + 1, stop - start - 1);

            return name;
        }

        /// <summary>
        /// Handles two kinds of adapter event; the result is true only for adapter data that was
        /// processed, and false for status events, disabled parsing and any other event.
        /// </summary>
        protected override Boolean OnProtocolReceived(ProtocolEvent ev)
        {
            bool ret = false;

            if (ev is DongleStatusInfoProtocolEvent)
            {
                // Pin status is forwarded on every report, but the DSR handler runs only on a
                // change of level.
                OBCommPort.PortStatus1 ps = (OBCommPort.PortStatus1)((DongleStatusInfoProtocolEvent)ev).StatusInfo;

                if (PortPintStatusChanged != null)
                {
                    PortPintStatusChanged(this, new PortPinStatusChangedEventArgs(ps));
                }

                if (dsrStatus != ps.DSR)
                {
                    dsrStatus = ps.DSR;

                   HandleBluetoothStatusChange(dsrStatus);
                }
            }
            else if (ev is DongleProtocolEvent)
            {
                // While parsing is disabled the bytes belong to device data mode, so they are not
                // read as adapter replies.
                if (!DongleProtocolEnabled)
                {
                    ret = false;
                    StdLogFile.LogFile.Log("--");
                    return ret;
                }
                System.IO.MemoryStream stream = ev.Data;
                BinaryReader rdr = new BinaryReader(stream);

                rdr.BaseStream.Position = 0;

                // ISO-8859-1 maps each byte to one character, so the log shows the reply byte for
                // byte; the stream is then rewound and read again for the state machine.
                string sReceive = System.Text.Encoding.GetEncoding("iso-8859-1").GetString(rdr.ReadBytes((int)stream.Length));
                StdLogFile.LogFile.Log(sReceive, false);


                byte[] data = new byte[stream.Length];

                rdr.BaseStream.Position = 0;

                data = rdr.ReadBytes((int)stream.Length);

                // The state machine runs before DongleProtocolReceived is raised, so listeners see
                // the state already advanced by this reply.
                ProcessDongleFeedback(data);

                if (DongleProtocolReceived != null)
                {
                    DongleProtocolReceived(this, new ProtocolReceivedEventArgs(data));
                }

                ResetRelaxedDeviceTimeout();

                ret = true;
            }

            return ret;
        }

        protected override void OnInitChannel(ChannelContainer sender, Channel channel)
        {
            OnInitChannelBluetoothDriver(channel);
        }

        protected void OnInitChannelBluetoothDriver(Channel channel)
        {
            // Each channel passed here gets its own OBBluetoothProtocol, the protocol the adapter
            // and line-control methods reach as Protocols[0]. Parsing starts enabled only when the
            // channel is set up while the state is BT_ConnectingDongle, so a directly opened port
            // starts in device data mode.
            OBBluetoothProtocol p = new OBBluetoothProtocol();
            channel.Protocols.Add(p);

            if (connectionState == ConnectionState.BT_ConnectingDongle)
            {
                p.Enabled = true;
            }
            else
            {
                p.Enabled = false;
            }

            // Port status drives HandlePortStatusChange, where open failures, readiness and the
            // first adapter command are handled.
            channel.OnStatusChange += new Del_OnChannelStatusChange(channel_OnStatusChange);
            channel.OnChannelException += new Del_OnChannelException(channel_OnChannelException);

            channel.BufferSize = BLUETOOTH_DRV_BUFF_SIZE;
        }

        /// <summary>
        /// Counts the started channels and returns the last one seen. In adapter mode exactly one
        /// must be started, otherwise the exception ends Start; in direct mode null comes back when
        /// none is started.
        /// </summary>
        private Channel GetBluetoothDongleChannel()
        {
            Channel channel = null;
            int channelCnt = 0;

            foreach (Channel c in this.ChannelContainer.Channels)
            {
                if (c.Started)
                {
                    channel = c;
                    channelCnt++;
                }
            }

            if (connectingViaDongle)
            {
                if (channelCnt != 1) // Hard to think of a reason why there should be more than one.
                {
                    channel = null;

                    throw new ApplicationException("Illegal state! Exactly one channel must be started for a connectin via OB BT adapter");
                }
            }

            return channel;
        }

        /// <summary>
        /// Raises ProtocolReceived for derived drivers and returns whether any listener was
        /// attached, so a caller can tell whether the data was delivered.
        /// </summary>
        protected bool SendProtocolReceivedEvent(object sender, ProtocolReceivedEventArgs e)
        {
            bool ret = false;

            if (ProtocolReceived != null)
            {
                ProtocolReceived(sender, e);
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Each reply chunk is stored in dongleCmd's feedback and handled by the branch for the
        /// current connectionState and the pending command's status. A branch usually checks the
        /// reply, resets the pending command, sets the next state and sends the next command; a
        /// mismatching reply usually resends the last command. Each branch handles only the
        /// statuses it lists, so other chunks wait for more data or a timeout.
        /// </summary>
        private void ProcessDongleFeedback(byte[] data)
        {
            lock (this)
            {
                if (data == null)
                {
                    return;
                }

                // The chunk becomes the latest feedback; the branches below read its fields
                // through Feedback.Tmp.
                dongleCmd.Feedback.StoreTemp(data);


                // While a command is only sent, the chunk is first checked for the command's echo.
                // For commands whose acceptance does not follow the echo directly, handling of
                // that chunk ends here and the state branches run on later chunks.
                if (dongleCmd.Status == DongleCmdStatus.CmdSent)
                {
                    switch (dongleCmd.Status)
                    {
                        case DongleCmdStatus.CmdSent:
                            dongleCmd.CheckCmdEcho();
                            break;
                    }

                    if (dongleCmd.LastCmd.AcceptedAfterEcho == false)
                    {
                        return;
                    }
                }

                // Outer switch on the connection step; the inner switches go by the pending
                // command's status.
                switch (connectionState)
                {
                    // Reading the adapter's list of open links. A reply matching the expected
                    // feedback moves on to authentication; a reply announcing a count of links
                    // makes CmdAccepted count the following lines.
                    case ConnectionState.BT_ConnectingDongle:

                        switch (dongleCmd.Status)
                        {
                            case DongleCmdStatus.CmdEchoReceived:
                                if (dongleCmd.CheckCmdAccepted())
                                {
                                    if (dongleCmd.CheckFeedback())
                                    {
                                        dongleCmd.Reset();

                                        // With closeSusp, or with resume plus noInquiry, setup
                                        // ends here; Disconnect then closes the port, since it
                                        // unwinds this state by stopping the port rather than
                                        // through adapter commands.
                                        if(closeSusp)
                                        {
                                            this.Disconnect();

                                            break;
                                        }

                                        if (resume && noInquiry)
                                        {
                                            Disconnect();

                                            break;
                                        }

                                        SetConnectionState(ConnectionState.BT_ConfigureDongle);

                                        // An empty PIN turns authentication off; otherwise the
                                        // placeholder word Pin in the command text is replaced by
                                        // the configured PIN.
                                        if (portSettings.BluetoothAuthPin == "")
                                        {
                                            SendCmdToBTDongle(DongleCommands.AuthentificationOff);
                                        }
                                        else
                                        {
                                            DongleCommand cmd = DongleCommands.AuthentificationPin;

                                            cmd.Cmd = cmd.Cmd.Replace("Pin", portSettings.BluetoothAuthPin);

                                            SendCmdToBTDongle(cmd);
                                        }

                                        // Overwriting the status right after sending makes the
                                        // BT_ConfigureDongle branch handle the next chunk with
                                        // CheckCmdEcho, skipping the generic echo check at the
                                        // top.
                                        dongleCmd.Status = DongleCmdStatus.CmdEchoReceived;
                                    }
                                    else
                                    {
                                        // A reply such as LIST 2 sets TmpCnt1 to 2 lines to count;
                                        // a count of 0 or any other reply waits for more data.
                                        if ((dongleCmd.Feedback.Tmp[0] == "LIST") &&
                                        (Convert.ToInt32(dongleCmd.Feedback.Tmp[1]) > 0))
                                        {
                                            dongleCmd.TmpCnt1 = Convert.ToInt32(dongleCmd.Feedback.Tmp[1]);

                                            dongleCmd.TmpCnt2 = 0;

                                            dongleCmd.Status = DongleCmdStatus.CmdAccepted;
                                        }
                                        else
                                        {
                                            //wait for further data
                                        }
                                    }
                                }
                                else
                                {
                                    // Reset precedes each resend, as SendCmdToBTDongle ignores
                                    // calls while a command is pending.
                                    dongleCmd.Reset();
                                    //send again
                                    SendCmdToBTDongle(dongleCmd.LastCmd);
                                }

                                break;

                            // Each further chunk adds one; with TmpCnt1 = 2 the second chunk makes
                            // TmpCnt2 equal 2, and only then is the link reused for resume, closed
                            // for closeSusp, or closed as an old link.
                            case DongleCmdStatus.CmdAccepted:
                                dongleCmd.TmpCnt2++;
                                if (dongleCmd.TmpCnt2 == dongleCmd.TmpCnt1)
                                {
                                    if (resume) // If called from suspended mode, the address is not in the list and we cannot do GetName.
                                    {
                                        // The address is read from field index 10 of the last list
                                        // line; the name comes from the stored settings.
                                        dongleCmd.SelectedDevice = new BluetoothDevice(PortSettings.BluetoothName, dongleCmd.Feedback.Tmp[10]);
                                        SetConnectionState(ConnectionState.BT_SwitchingToDataMode);
                                        dongleCmd.Reset();
                                        SendCmdToBTDongle(DongleCommands.SwitchToDataMode);
                                        resume = false;

                                        break;
                                    }
                                    else if (closeSusp)
                                    {
                                        //to close the connection, except dongle
                                        dongleCmd.Reset();
                                        SetConnectionState(ConnectionState.BT_ClosingBluetooth);
                                        SendCmdToBTDongle(DongleCommands.CloseConnection);
                                        closeSusp = false;

                                        break;
                                    }
                                    else
                                    {
                                        // Normal path: close the listed link, after which
                                        // BT_ClosingOldConnection reads the list again.
                                        SetConnectionState(ConnectionState.BT_ClosingOldConnection);
                                        dongleCmd.Reset();
                                        SendCmdToBTDongle(DongleCommands.CloseConnection);
                                    }
                                }
                                break;
                        }
                        break;

                    // On a matching close reply the list is read again, so listing and closing
                    // repeat until the list reply matches directly; a mismatch resends the close.
                    case ConnectionState.BT_ClosingOldConnection:
                        switch (dongleCmd.Status)
                        {
                            case DongleCmdStatus.CmdEchoReceived:
                                if (dongleCmd.CheckFeedback(dongleCmd.LastCmd.ExpectedFb, 2))
                                {
                                    dongleCmd.Reset();
                                    SetConnectionState(ConnectionState.BT_ConnectingDongle);
                                    SendCmdToBTDongle(DongleCommands.List);
                                }
                                else
                                {
                                    dongleCmd.Reset();
                                    SendCmdToBTDongle(dongleCmd.LastCmd);
                                }
                                break;
                        }
                        break;

                    case ConnectionState.BT_ForceCmdMode:

                        /*Not in command mode
                         We have to switch DTR, but this is not sufficient, so we have to reset the device with a One&One, 
                         then SwitchToCmdMode
                         */
                        if ((dongleCmd.Status == DongleCmdStatus.CmdAccepted) &&
                            (dongleCmd.CheckFeedback(dongleCmd.LastCmd.ExpectedFb)))
                        {
                            // After the forced switch to command mode, setup restarts from the
                            // link list.
                            dongleCmd.Reset();
                            SetConnectionState(ConnectionState.BT_ConnectingDongle);
                            SendCmdToBTDongle(DongleCommands.List);
                        }
                        break;

                    // Authentication is set, and the next step is chosen here. With a stored
                    // address and tryLastDeviceFirst, a name that passes the filter, resume or
                    // noInquiry lead to calling the address or first looking up its name; anything
                    // else starts an inquiry.
                    case ConnectionState.BT_ConfigureDongle:
                        switch (dongleCmd.Status)
                        {
                            case DongleCmdStatus.CmdEchoReceived:
                                if (dongleCmd.CheckCmdEcho())
                                {
                                    dongleCmd.Reset();

                                    // call device or pair device
                                    if ((PortSettings.BluetoothAddress != null) && (PortSettings.BluetoothAddress != "") && 
                                        (tryLastDeviceFirst))
                                    {
                                        // CompareBluetoothName accepts any name when no ID strings
                                        // are configured.
                                        if (CompareBluetoothName(PortSettings.BluetoothName) || resume || noInquiry)
                                        {
                                            if (!getNameBeforeConnectEnabled)
                                            {
                                                getNameBeforeConnect = false;

                                                dongleCmd.SelectedDevice = new BluetoothDevice(PortSettings.BluetoothName, PortSettings.BluetoothAddress);

                                                SetConnectionState(ConnectionState.BT_CallingDevice);
                                                DongleCommand cmd = DongleCommands.CallAddress;

                                                cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", PortSettings.BluetoothAddress);

                                                SendCmdToBTDongle(cmd);
                                            }
                                            else
                                            {
                                                // The lookup is set up like a one-address inquiry
                                                // result, so BT_GetNames treats it like any other:
                                                // with AddressesProcessed = 1 and one address, the
                                                // first reply completes the list.
                                                getNameBeforeConnect = true;

                                                SetConnectionState(ConnectionState.BT_GetNames);
                                                dongleCmd.BluetoothAddrs.Clear();
                                                dongleCmd.BluetoothAddrs.Add(PortSettings.BluetoothAddress);
                                                dongleCmd.BluetoothDevices.Clear();
                                                dongleCmd.AddressesProcessed = 1;

                                                DongleCommand cmd = DongleCommands.GetName;

                                                cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", dongleCmd.BluetoothAddrs[0]);

                                                SendCmdToBTDongle(cmd);
                                            }
                                        }
                                        else
                                        {
                                            // PrepareInquiry clears the offered device list and
                                            // dongleCmd's inquiry state before each new inquiry.
                                            PrepareInquiry();
                                            SetConnectionState(ConnectionState.BT_Inquiry);
                                            getNameBeforeConnect = false;

                                            SendCmdToBTDongle(DongleCommands.InquiryAddress);
                                        }
                                    }
                                    else
                                    {
                                        PrepareInquiry();
                                        SetConnectionState(ConnectionState.BT_Inquiry);
                                        getNameBeforeConnect = false;

                                        SendCmdToBTDongle(DongleCommands.InquiryAddress);
                                    }
                                }
                                else
                                {
                                    dongleCmd.Reset();
                                    SendCmdToBTDongle(dongleCmd.LastCmd);
                                }
                                break;
                        }
                        break;

                    /* Step 3 - Performing inquiry 
                     * We get the bluetooth address, filter it by the bluetooth ID String from the Device bluetooth 
                     * parameters, if the address is valid and included it will be requested 
                     */
                    case ConnectionState.BT_Inquiry:
                        // Every chunk re-arms the command timeout, so the timeout fires only after
                        // that long a silence.
                        dongleCmd.SetCmdTimeout(dongleCmd.LastCmd.Timeout);
                        switch (dongleCmd.Status)
                        {
                            //the command was successfully echoed
                            case DongleCmdStatus.CmdEchoReceived:
                                // Partial result lines that arrive before acceptance is seen are
                                // already counted in TmpCnt1.
                                if (dongleCmd.CheckCmdAccepted())
                                {
                                    if (dongleCmd.Feedback.Tmp[0] == "INQUIRY_PARTIAL")
                                    {
                                        dongleCmd.TmpCnt1++;
                                    }
                                }
                                else
                                {
                                    dongleCmd.Reset();
                                    SendCmdToBTDongle(dongleCmd.LastCmd);
                                }
                                break;

                            //inquiry accepted, process phase start
                            case DongleCmdStatus.CmdAccepted:
                                // ProcessingState 0 counts INQUIRY_PARTIAL lines until the summary
                                // line INQUIRY n arrives; state 1 reads one INQUIRY result line
                                // per chunk and keeps the addresses whose class field passes the
                                // filter.
                                switch (dongleCmd.ProcessingState)
                                {
                                    case 0:
                                        if (dongleCmd.Feedback.Tmp[0] == "INQUIRY_PARTIAL")
                                        {
                                            dongleCmd.TmpCnt1++;
                                        }
                                        else if (dongleCmd.Feedback.Tmp[0] == "INQUIRY")
                                        {
                                            dongleCmd.ProcessingState = 1;

                                            // A summary count that differs from the counted
                                            // partial lines is only logged; the loop below still
                                            // compares TmpCnt2 with TmpCnt1.
                                            if (dongleCmd.TmpCnt1 != Convert.ToInt32(dongleCmd.Feedback.Tmp[1]))
                                            {
                                                StdLogFile.LogFile.Log("Inconsistent result of INQUIRY");
                                            }
                                        }

                                        // Runs on each chunk in state 0, so the address list is
                                        // empty when the result lines start.
                                        dongleCmd.BluetoothAddrs.Clear();
                                        dongleCmd.AddressesProcessed = 0;

                                        break;

                                    case 1:
                                        if (dongleCmd.Feedback.Tmp[0] == "INQUIRY")
                                        {
                                            string tmp = "";

                                            // Only three-field lines are counted: INQUIRY, the
                                            // address and a hexadecimal field. For a field
                                            // "5A020C", 0x5A020C & 0x1FFF keeps the low 13 bits,
                                            // 0x020C = 524, which is then looked up in the
                                            // configured numbers; Int32.Parse throws on a field
                                            // that is not hexadecimal.
                                            if (dongleCmd.Feedback.Tmp.Length == 3)
                                            {
                                                dongleCmd.TmpCnt2++;
                                                tmp = dongleCmd.Feedback.Tmp[2];

                                                int mac = Int32.Parse(tmp, System.Globalization.NumberStyles.HexNumber);
                                                mac &= 0x00001FFF;

                                                if (CompareBluetoothAssignedNum(mac))
                                                {
                                                    dongleCmd.BluetoothAddrs.Add(dongleCmd.Feedback.Tmp[1]);
                                                }
                                            }
                                        }

                                        // Once as many result lines as partial lines have been
                                        // read, names are looked up one address at a time; with no
                                        // accepted addresses the inquiry is simply repeated.
                                        if (dongleCmd.TmpCnt2 == dongleCmd.TmpCnt1) //INQUIRY received
                                        {
                                            if (dongleCmd.BluetoothAddrs.Count > 0)
                                            {
                                                SetConnectionState(ConnectionState.BT_GetNames);

                                                dongleCmd.Reset();

                                                DongleCommand cmd = DongleCommands.GetName;

                                                cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", dongleCmd.BluetoothAddrs[0]);
                                                dongleCmd.AddressesProcessed = 1;
                                                SendCmdToBTDongle(cmd);
                                            }
                                            else
                                            {
                                                dongleCmd.Reset();
                                                PrepareInquiry();
                                                SetConnectionState(ConnectionState.BT_Inquiry);

                                                SendCmdToBTDongle(DongleCommands.InquiryAddress);
                                            }
                                        }
                                        break;
                                }
                                break;

                            default:
                                break;
                        }
                        break;

                    /* Inquirying has been stopped successfully, now get the name. For complete description of this
                     * dongle command see documentation. Feedback included is:
                     * Tmp[0] -> "NAME"
                     * Tmp[1] -> "BluetoothAddress"
                     * Tmp[2] -> "NameOfTheDevice" or "Cancelled"
                     * Devices are called to connect after feedback of the result of GetName.
                     */
                    case ConnectionState.BT_GetNames:
                        // Same re-arming of the timeout on every chunk as during the inquiry.
                        dongleCmd.SetCmdTimeout(dongleCmd.LastCmd.Timeout);
                        if (dongleCmd.Status == DongleCmdStatus.CmdEchoReceived)
                        {
                            // The expected reply contains the address being looked up, at index
                            // AddressesProcessed - 1; while AddressesProcessed is 1 that is the
                            // first address.
                            string fb = dongleCmd.LastCmd.ExpectedFb;
                            fb = fb.Replace("BluetoothAddress", dongleCmd.BluetoothAddrs[dongleCmd.AddressesProcessed - 1]);

                            if (dongleCmd.CheckFeedback(fb, 2))
                            {
                                string devName = "";

                                // Fields "My and Dev" give "My " after the first pass and "My Dev
                                // " after the second, because quotes are trimmed from the running
                                // text before each space is added; the trailing space stays in the
                                // name.
                                for (int i = 2; i < dongleCmd.Feedback.Tmp.Length; i++)
                                {
                                    devName += dongleCmd.Feedback.Tmp[i];
                                    devName = devName.Trim(new char[1] { '"' });
                                    devName += " ";
                                }

                                // Names that fail the ID filter are dropped, so an empty result
                                // below can start a new inquiry.
                                if (CompareBluetoothName(devName))
                                {
                                    dongleCmd.BluetoothDevices.Add(new BluetoothDevice(devName, dongleCmd.Feedback.Tmp[1]));
                                }
                            }
                            // A cancel is honoured after each reply, before the next address is
                            // asked.
                            if (cancelRequest)
                            {
                                SetConnectionState(ConnectionState.BT_CancelGetNames);
                                Disconnect();
                                break;
                            }

                            // All addresses done: no match repeats the inquiry, or calls the
                            // stored address when noInquiry is set; one match is called or
                            // offered; several matches are offered through BT_SelectDevice, where
                            // CallBluetoothDevice picks one.
                            if (dongleCmd.AddressesProcessed == dongleCmd.BluetoothAddrs.Count)
                            {
                                //if we got no devices in the inquiry
                                if ((dongleCmd.BluetoothDevices.Count == 0) && (noInquiry == false))
                                {
                                    dongleCmd.Reset();
                                    getNameBeforeConnect = false;

                                    PrepareInquiry();
                                    SetConnectionState(ConnectionState.BT_Inquiry);

                                    SendCmdToBTDongle(DongleCommands.InquiryAddress);
                                }
                                else if ((dongleCmd.BluetoothDevices.Count == 0) && (noInquiry == true))
                                {
                                    // This placeholder name is what gets cached in the settings
                                    // with the address once the call connects.
                                    dongleCmd.SelectedDevice = new BluetoothDevice("BT Name Invalid", PortSettings.BluetoothAddress);

                                    dongleCmd.Reset();

                                    SetConnectionState(ConnectionState.BT_CallingDevice);
                                    DongleCommand cmd = DongleCommands.CallAddress;

                                    cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", PortSettings.BluetoothAddress);

                                    SendCmdToBTDongle(cmd);
                                }
                                else if (dongleCmd.BluetoothDevices.Count == 1)
                                {
                                    if ((connectIfOnlyOneDevice) || (getNameBeforeConnect))
                                    {
                                        SetConnectionState(ConnectionState.BT_CallingDevice);
                                        dongleCmd.SelectedDevice = dongleCmd.BluetoothDevices[0];

                                        dongleCmd.Reset();

                                        DongleCommand cmd = DongleCommands.CallAddress;

                                        cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", dongleCmd.SelectedDevice.Address);

                                        SendCmdToBTDongle(cmd);
                                    }
                                    else
                                    {
                                          // Found devices are appended to the list PrepareInquiry
                                          // cleared, then sorted by BluetoothDevice's own
                                          // ordering.
                                          this.availableBluetoothDevices.AddRange(this.dongleCmd.BluetoothDevices);
                                          this.availableBluetoothDevices.Sort();
                                          dongleCmd.Reset();
                                          SetConnectionState(ConnectionState.BT_SelectDevice);
                                    }
                                }
                                else
                                {
                                    this.availableBluetoothDevices.AddRange(this.dongleCmd.BluetoothDevices);
                                    this.availableBluetoothDevices.Sort();

                                    dongleCmd.Reset();

                                    // Now we want to do some user interaction..
                                    SetConnectionState(ConnectionState.BT_SelectDevice);
                                }
                            }
                            else
                            {
                                // The counter rises before use, so the lookup goes to index
                                // AddressesProcessed - 1, for example index 1 when the counter
                                // becomes 2.
                                dongleCmd.Reset();

                                DongleCommand cmd = DongleCommands.GetName;

                                dongleCmd.AddressesProcessed++;

                                cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", dongleCmd.BluetoothAddrs[dongleCmd.AddressesProcessed - 1]);

                                SendCmdToBTDongle(cmd);
                            }
                        }
                        else
                        {
                            switch (dongleCmd.Status)
                            {
                                // A syntax error during the name lookup sends InquiryCancel while
                                // the state stays BT_GetNames.
                                case DongleCmdStatus.SyntaxError:
                                    dongleCmd.Reset();
                                    SendCmdToBTDongle(DongleCommands.InquiryCancel);
                                    break;
                            }
                        }
                        break;

                    /* In case of a syntax error, resend
                     * Command accepted trigger reset and set state to BT_Resetting
                     */
                    case ConnectionState.BT_CancelInquiry:
                        // Any echo of the cancel leads to an adapter reset; a syntax error resends
                        // the cancel.
                        switch (dongleCmd.Status)
                        {
                            case DongleCmdStatus.CmdEchoReceived:
                                dongleCmd.Reset();
                                SetConnectionState(ConnectionState.BT_ResettingDongle);
                                SendCmdToBTDongle(DongleCommands.Reset);
                                break;

                            case DongleCmdStatus.SyntaxError:
                                dongleCmd.Reset();
                                SendCmdToBTDongle(DongleCommands.InquiryCancel);
                                break;
                        }
                        break;

                    /* Command accepted trigger reset and set state to BT_Inquiry and returns to the state process of
                     * transaction. Then send Inquiry
                     */
                    case ConnectionState.BT_ResettingDongle:
                        // After the reset reply a pending cancel ends in Disconnect, otherwise a
                        // fresh inquiry starts.
                        if ((dongleCmd.Status == DongleCmdStatus.CmdEchoReceived) &&
                            (dongleCmd.CheckFeedback(dongleCmd.LastCmd.ExpectedFb, 1)))
                        {
                            dongleCmd.Reset();

                            if (cancelRequest)
                            {
                                Disconnect();
                            }
                            else
                            {
                                PrepareInquiry();
                                SetConnectionState(ConnectionState.BT_Inquiry);
                                SendCmdToBTDongle(DongleCommands.InquiryAddress);
                            }
                        }
                        break;

                    // The call command must first be accepted; then in ProcessingState 0 the reply
                    // must carry the selected address, and state 1 waits up to 1000 ms for the
                    // text bionic_link before handing over to data mode.
                    case ConnectionState.BT_CallingDevice:
                        switch (dongleCmd.Status)
                        {
                            case DongleCmdStatus.CmdEchoReceived:
                                if (dongleCmd.CheckCmdAccepted())
                                {
                                    dongleCmd.Status = DongleCmdStatus.CmdAccepted;
                                }
                                else
                                {
                                    // A rejected call is resent unless a cancel is pending.
                                    if (cancelRequest)
                                    {
                                        SetConnectionState(ConnectionState.BT_CancelCallDevice);
                                        Disconnect();
                                    }
                                    else
                                    {
                                        dongleCmd.Reset();
                                        SendCmdToBTDongle(dongleCmd.LastCmd);
                                    }
                                }
                                break;

                            case DongleCmdStatus.CmdAccepted:
                                switch (dongleCmd.ProcessingState)
                                {
                                    case 0:
                                        string tmp = dongleCmd.LastCmd.ExpectedFb;

                                        tmp = tmp.Replace("BluetoothAddress", dongleCmd.SelectedDevice.Address);

                                        if (dongleCmd.CheckFeedback(tmp))
                                        {
                                            // Marks the call as tried, so later failures resend it
                                            // instead of starting an inquiry.
                                            lastDeviceTried = true;
                                            dongleCmd.ProcessingState = 1;

                                            dongleCmd.SetCmdTimeout(1000);
                                        }
                                        else
                                        {
                                            if (cancelRequest)
                                            {
                                                SetConnectionState(ConnectionState.BT_CancelCallDevice);
                                                Disconnect();

                                                break;
                                            }

                                            // A failed call is resent once a call has been tried
                                            // or when noInquiry is set. With callRepeatCntMax = 3,
                                            // the fourth failed reply raises the count to 4, above
                                            // the limit, and the call is cancelled after that
                                            // resend was sent; with -1 there is no limit.
                                            if ((lastDeviceTried == true) || (noInquiry))
                                            {
                                                dongleCmd.Reset();
                                                SendCmdToBTDongle(dongleCmd.LastCmd);

                                                if (callRepeatCntMax != DEF_MAX_REPEAT_CNT_INFINIT)
                                                {
                                                    callRepeatCnt++;

                                                    if (callRepeatCnt > callRepeatCntMax)
                                                    {
                                                        SetConnectionState(ConnectionState.BT_CancelCallDevice);
                                                        Disconnect();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The first failure, before any call counted as
                                                // tried, falls back to a full inquiry.
                                                lastDeviceTried = true;

                                                dongleCmd.Reset();

                                                PrepareInquiry();
                                                SetConnectionState(ConnectionState.BT_Inquiry);
                                                SendCmdToBTDongle(DongleCommands.InquiryAddress);
                                            }
                                        }
                                        break;

                                    case 1:
                                        // Passing through BT_BluetoothUp to Connecting lets
                                        // Disconnect take its switch-to-command-mode branch, since
                                        // Connecting is a state it unwinds through the adapter.
                                        if (cancelRequest)
                                        {
                                            SetConnectionState(ConnectionState.BT_BluetoothUp);
                                            SetConnectionState(ConnectionState.Connecting);

                                            Disconnect();

                                            break;
                                        }

                                        // The link counts as up only when CheckFeedbackFullString
                                        // finds this text in the reply; other replies keep
                                        // waiting, and a timeout in this phase is handled as
                                        // success by the timeout handler.
                                        string id = "bionic_link";

                                        if (dongleCmd.CheckFeedbackFullString(id))
                                        {
                                            dongleCmd.Reset();
                                            SetConnectionState(ConnectionState.BT_BluetoothUp);
                                            SetConnectionState(ConnectionState.Connecting);

                                            //cache last cached bluetooth name and address for connecting via 1&1. 

                                            portSettings.BluetoothAddress = dongleCmd.SelectedDevice.Address;
                                            // The working address and name are cached in the port
                                            // settings, where tryLastDeviceFirst and autoReconnect
                                            // read them on later attempts.
                                            portSettings.BluetoothName = dongleCmd.SelectedDevice.Name;
                                            InitForDataMode();
                                        }
                                        break;
                                }
                                break;
                        }
                        break;

                    // Reached after the DTR pulse of SwitchToCmdMode; once in command mode, the
                    // Bluetooth link is closed.
                    case ConnectionState.BT_SwitchingToCmdMode:
                        if ((dongleCmd.Status == DongleCmdStatus.CmdAccepted) &&
                            (dongleCmd.CheckFeedback(dongleCmd.LastCmd.ExpectedFb)))
                        {
                            dongleCmd.Reset();

                            SetConnectionState(ConnectionState.BT_ClosingBluetooth);
                            SendCmdToBTDongle(DongleCommands.CloseConnection);
                        }
                        break;

                    case ConnectionState.BT_ClosingBluetooth:
                        if (dongleCmd.Status == DongleCmdStatus.CmdEchoReceived)
                        {
                            // A matching close reply calls Disconnect again, which now stops the
                            // port; a mismatch resends the close.
                            if (dongleCmd.CheckFeedback(dongleCmd.LastCmd.ExpectedFb, 2))
                            {
                                dongleCmd.Reset();
                                Disconnect();
                            }
                            else
                            {
                                dongleCmd.Reset();
                                SendCmdToBTDongle(dongleCmd.LastCmd);
                            }
                        }
                        break;

                    // Entered from HandleAbnormalPortClose, which records a Reset as accepted;
                    // once its feedback arrives the adapter goes back to data mode.
                    case ConnectionState.BT_HoldingConnection:
                        if ((dongleCmd.Status == DongleCmdStatus.CmdAccepted) &&
                            (dongleCmd.CheckFeedbackFullString(dongleCmd.LastCmd.ExpectedFb)))
                        {
                            dongleCmd.Reset();

                            SetConnectionState(ConnectionState.BT_SwitchingToDataMode);
                            SendCmdToBTDongle(DongleCommands.SwitchToDataMode);

                        }
                        break;

                    // The echo alone completes the switch to data mode.
                    case ConnectionState.BT_SwitchingToDataMode:
                        if (dongleCmd.Status == DongleCmdStatus.CmdEchoReceived)
                        {
                            dongleCmd.Reset();
                            SetConnectionState(ConnectionState.BT_BluetoothUp);
                            SetConnectionState(ConnectionState.Connecting);
                            InitForDataMode();
                        }
                        break;

                    case ConnectionState.BT_SelectDevice:
                        //this is user interaction. Nothing to do here
                        break;

                    case ConnectionState.BT_BluetoothUp:
                        //this is transient
                        break;

                    case ConnectionState.Connecting:
                        //this is handled elswhere
                        break;

                    case ConnectionState.Connected:
                        //this is handled elswhere
                        break;

                    // States with no branch here, such as Disconnected, Suspending or the cancel
                    // states, count as invalid when adapter data arrives and end in Disconnect.
                    default:
                        StdLogFile.LogFile.Log("Invalid state while setting up bluetooth connection");
                        Disconnect();
                        break;
                }
            }
        }

        /// <summary>
        /// Clears both the device list offered for selection and dongleCmd's inquiry state, so
        /// results of earlier inquiries do not mix in.
        /// </summary>
        private void PrepareInquiry()
        {
            this.availableBluetoothDevices.Clear();
            this.dongleCmd.PrepareInquiry();
        }

        /// <summary>
        /// Runs when the pending command gets no usable reply in time. The armed timeout is cleared
        /// first; then the current state decides whether to retry, fall back to an inquiry, or
        /// cancel and disconnect.
        /// </summary>
        private void dongleCmd_CmdTimeoutTick(object sender, System.EventArgs e)
        {
            dongleCmd.ClearCmdTimeout();

            StdLogFile.LogFile.Log(connectionState.ToString() + ": Timeout (Cmd: " + dongleCmd.LastCmd.Cmd + ", State: " + dongleCmd.Status + ", Proc: " + dongleCmd.ProcessingState.ToString() + ")");

            switch (connectionState)
            {
                /* The timeout must be due an invalid reply from Brics Firmware (DSR apparently plays role in this state)
                           if a timeout occures, switch dongle into command mode. Then reconnect */
                case ConnectionState.BT_ConnectingDongle:
                    // No reply to the link list: force command mode with the DTR pulse; if that
                    // also times out, the list is sent again.
                    SetConnectionState(ConnectionState.BT_ForceCmdMode);
                    SwitchToCmdMode();
                    break;

                case ConnectionState.BT_ForceCmdMode:
                    SetConnectionState(ConnectionState.BT_ConnectingDongle);
                    dongleCmd.Reset();
                    SendCmdToBTDongle(DongleCommands.List);
                    break;

                case ConnectionState.BT_CallingDevice:
                    // In ProcessingState 1 the call was already accepted, so a missing link text
                    // is taken as success unless a cancel is pending; in state 0 an unechoed call
                    // is resent; any other case arms no new timeout.
                    if (dongleCmd.ProcessingState == 1)
                    {
                        if (cancelRequest)
                        {
                            SetConnectionState(ConnectionState.BT_BluetoothUp);
                            SetConnectionState(ConnectionState.Connecting);

                            Disconnect();

                            break;
                        }

                        //there are feedbacks that may not be sent from brics. I think that we should ignore them
                        //and connect anyway, because we wanted to give a change here
                        dongleCmd.Reset();
                        SetConnectionState(ConnectionState.BT_BluetoothUp);
                        SetConnectionState(ConnectionState.Connecting);
                        InitForDataMode();
                    }
                    else if ((dongleCmd.Status == DongleCmdStatus.CmdSent) && (dongleCmd.ProcessingState == 0))
                    {
                        //the command hasnt been echoed or accepted 
                        dongleCmd.Reset();
                        SendCmdToBTDongle(dongleCmd.LastCmd);
                    }

                    break;

                case ConnectionState.BT_SwitchingToCmdMode:
                    /* Try agaian to close the connection, swich to cmd and close again... maybe doesn't 
                     * get imported do this option
                     */
                    dongleCmd.Reset();
                    SetConnectionState(ConnectionState.BT_ClosingBluetooth);
                    SendCmdToBTDongle(DongleCommands.CloseConnection);
                    break;

                case ConnectionState.BT_ClosingBluetooth:
                    dongleCmd.Reset();
                    Disconnect();
                    break;

                /* When timeout occues for commands, reset the connection and start again with the command
                   NO DSR changes */
                case ConnectionState.BT_Inquiry:
                    // A silent inquiry is cancelled, and BT_CancelInquiry then resets the adapter
                    // and starts over.
                    dongleCmd.Reset();
                    SetConnectionState(ConnectionState.BT_CancelInquiry);
                    SendCmdToBTDongle(DongleCommands.InquiryCancel);
                    break;

                // A silent name lookup drops the collected names and restarts the inquiry.
                case ConnectionState.BT_GetNames:
                    dongleCmd.Reset();
                    PrepareInquiry();
                    SetConnectionState(ConnectionState.BT_Inquiry);
                    SendCmdToBTDongle(DongleCommands.InquiryAddress);
                    break;

                /* Since the state required (going to choose an address from list), canceling the operation is
                 * not connected direclty, return to the original comunication state, please select again option
                 * of BT and proceed
                 */
                case ConnectionState.BT_CancelCallDevice:
                    dongleCmd.Reset();
                    Disconnect();
                    break;

                default:
                    /* On any timeout do
                       Reset Timeout strat the command again.*/
                    dongleCmd.Reset();
                    SendCmdToBTDongle(dongleCmd.LastCmd);
                    break;
            }
        }

        /// <summary>
        /// Stops the port and clears the per-attempt state, so the next Start begins afresh.
        /// Disconnecting is reported only in direct mode; in adapter mode the state set by the
        /// caller stays.
        /// </summary>
        private void CloseConnection()
        {
            if (!connectingViaDongle)
            {
                SetConnectionState(ConnectionState.Disconnecting);
            }

            // The port is stopped first, then the call blocks for 1000 before the fields are
            // reset.
            base.Stop();

            Misc.WaitBlocking(1000);

            // Cleared so ConnectedPortShortName and ConnectedPortFriendlyName read empty after a
            // close.
            connectedPort = "";
            connectedPortFriendlyName = "";
            dongleCmd.Reset();
            dongleCmd.SelectedDevice = null;
            cancelRequest = false;
            lastDeviceTried = false;
            closeSusp = false;
            resume = false;
            callRepeatCnt = 0;
        }

        /// <summary>
        /// Stores the state, asks the base device to force alive commands in every state but
        /// Connected when a channel exists, logs the state and raises ConnectionStateChanged.
        /// Setting None also closes the log file.
        /// </summary>
        protected virtual void SetConnectionState(ConnectionState newState)
        {
            connectionState = newState;

            if (Channel != null)
            {
                if (connectionState != ConnectionState.Connected)
                {
                    bForceAliveCmd = true;
                }
                else
                {
                    bForceAliveCmd = false;
                }
            }
            
            StdLogFile.LogFile.Log(connectionState.ToString());

            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(connectionState));
            }

            if (connectionState == ConnectionState.None)
            {
                StdLogFile.LogFile.Close();
            }
        }

        /// <summary>
        /// True for None and for every state whose numeric value is below 20; in those states
        /// OnDeviceConnectionStateInternal ignores device-level connection reports.
        /// </summary>
        private bool IsDongleState()
        {
            bool ret = false;

            // First time connecting, Disconnected
            if ((connectionState == ConnectionState.None) ||

                  // All connection states the dongle. if inactive Go for data mode
                  ((int)connectionState < 20))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Hands the port to the device: adapter parsing off, device search and connection
        /// monitoring on; the base device later reports Connected through
        /// OnDeviceConnectionStateInternal.
        /// </summary>
        private void InitForDataMode()
        {
            DongleProtocolEnabled = false;
            DisableDeviceSearch = false;

            DeviceSettings.ConnectionMonitoring = true;
        }

        /// <summary>
        /// Reverse of InitForDataMode: monitoring off and adapter parsing on; when this instance is
        /// a CLegDriver, its two protocol flags are cleared as well.
        /// </summary>
        private void InitForCmdMode()
        {
            if (this is CLegDriver)
            {
                ((CLegDriver)this).CLegProtocolEnabled = false;

                ((CLegDriver)this).CLegDumpProtocolEnabled = false;
            }

            deviceSettings.ConnectionMonitoring = false;

            DongleProtocolEnabled = true;
        }

        /// <summary>
        /// Substring match against each configured ID string; a null or empty list accepts every
        /// name. With IDs "AB" and "CD", the name "Dev AB 1 " matches and "Other " does not.
        /// </summary>
        private bool CompareBluetoothName(string name)
        {
            bool ret = false;

            if ((deviceSettings.BluetoothIdString == null) ||
                (deviceSettings.BluetoothIdString.GetLength(0) == 0))
            {
                ret = true;
            }
            else
            {
                foreach (string id in deviceSettings.BluetoothIdString)
                {
                    if (name.IndexOf(id) != -1)
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Exact match of the masked inquiry class value against the configured numbers; a null or
        /// empty list accepts every value.
        /// </summary>
        private bool CompareBluetoothAssignedNum(int num)
        {
            bool ret = false;

            if (deviceSettings.BluetoothAssignedNum == null ||
                deviceSettings.BluetoothAssignedNum.GetLength(0) == 0)
            {
                ret = true;
            }
            else
            {
                foreach (int an in deviceSettings.BluetoothAssignedNum)
                {
                    if (an == num)
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }
        #endregion Private methods


        //
        // Event handlers
        //
        #region Event handlers
        protected void channel_OnChannelException(Channel Channel, Channel.ChannelException ex)
        {
        }

        /// <summary>
        /// Three independent checks run on each port status: open failure, readiness, and the
        /// current adapter setup state.
        /// </summary>
        private void HandlePortStatusChange(Channel channel, Channel.ChannelStatusChange status)
        {
            // Error handling when opening the port
            if (this.PortSettings.ConnectionMethod == ConnectionMethod.AnyCOM || this.connectingViaDongle)
            {
                // Only in AnyCOM or adapter mode: the open guard is released, listeners get the
                // short port name, and Disconnect runs; ExtractPortShortName needs a ")" in the
                // source name.
                if (status.SourceStatus == DataSourceStatus.OpenFailed)
                {
                    this.openingPortForAnyCom = false;

                    if (PortOpenFailed != null)
                    {
                        PortOpenFailed(channel,
                          new PortOpenFailedEventArgs(ExtractPortShortName(status.Source.Name)));
                    }

                    StdLogFile.LogFile.Log("PortOpen failed");

                    this.Disconnect();
                }
            }

            // Successully opened the port
            if (status.SourceStatus == DataSourceStatus.Ready)
            {
                // A ready direct port switches device search and monitoring on at once, with no
                // adapter steps.
                if (!this.ConnectingViaDongle)
                {
                    DisableDeviceSearch = false;

                    DeviceSettings.ConnectionMonitoring = true;

                    StdLogFile.LogFile.Log("Mon = " + DeviceSettings.ConnectionMonitoring.ToString());
                }
               
                // Close the port if it has been requested due to SetPosition or a request. 
                if (!connectingViaDongle && portSettings.ConnectionType == ConnectionType.Bluetooth && disconnectRequeseted)
                {
                    // The request flag is cleared before closing, so one request closes the port
                    // once.
                    disconnectRequeseted = false;
                    
                    if (this.AutoDisconnectOnRequestStarted != null)
                    {
                        this.AutoDisconnectOnRequestStarted(this, new EventArgs());
                    }
                    this.CloseConnection(); 
                }
                // Released for every ready port, whatever the mode.
                this.openingPortForAnyCom = false;   
            }

            //connection state machine for state connection dongle   
            if (connectionState == ConnectionState.BT_ConnectingDongle)
            {
                // The first adapter command, the link list, goes out only once the port is ready;
                // the port name is cached in the settings for the next run.
                if (status.SourceStatus == DataSourceStatus.Ready)
                {
                    connectedPort = GetConnectedPortNameShortName(channel);
                    portSettings.PortName = connectedPort;
                    connectedPortFriendlyName = channel.Source.Name;
                    SendCmdToBTDongle(DongleCommands.List);

                    // Read the connection state and notify to change cursor to working..
                    SetConnectionState(connectionState);
                }
            }
            else if (connectionState == ConnectionState.BT_ForceCmdMode)
            {
                // In BT_ForceCmdMode, readiness leads to the DTR pulse instead, and that state
                // then waits for the command-mode feedback.
                if (status.SourceStatus == DataSourceStatus.Ready)
                {
                    // correctly cashing the port now
                    connectedPort = GetConnectedPortNameShortName(channel);
                    portSettings.PortName = connectedPort;
                    connectedPortFriendlyName = channel.Source.Name;
                    InitForCmdMode();
                    SwitchToCmdMode();

                    // Read the connection state and notify to change cursor to working..
                    SetConnectionState(connectionState);
                }
            }

            else if (status.SourceStatus == DataSourceStatus.Paused)
            {
                // Checked only outside the two setup states above: a paused port reports a default
                // pin status.
                if (PortPintStatusChanged != null)
                {
                    PortPintStatusChanged(this, new PortPinStatusChangedEventArgs(new OBCommPort.PortStatus1()));
                }
            }

            return;
        }

        /// <summary>
        /// Device-level reports from the base class; they are ignored while IsDongleState holds, so
        /// adapter setup states never turn into Connected, DeviceLost or Disconnected here.
        /// </summary>
        protected override void OnDeviceConnectionStateInternal(Channel channel, DeviceConnectionState state)
        {
            if (IsDongleState())
            {
                return;
            }

            if (state == DeviceConnectionState.Connected)
            {
                isConnected = true;

                // Set new timings. Bluetooth needs longer alive search interval
                if (portSettings.ConnectionType == ConnectionType.Lwl)
                {
                    // Lwl connections take their timeout from the Lwl timings, every other
                    // connection type from the Bluetooth timings.
                    DeviceTimeout = deviceSettings.Timings.Lwl.ConnectionTimeout;
                }
                else
                {
                    DeviceTimeout = deviceSettings.Timings.Bluetooth.ConnectionTimeout;
                }

                connectedPort = GetConnectedPortNameShortName(channel);
                connectedPortFriendlyName = channel.Source.Name;

                // Cache the port name so that the connection can be made the next time with that port
                portSettings.PortName = connectedPort;

                // Without a selected device, for example on a direct port, the stored address and
                // name stay as they are.
                if (dongleCmd.SelectedDevice != null) //in GetNames, we dont have SelectedDevice...
                {
                    portSettings.BluetoothAddress = dongleCmd.SelectedDevice.Address;
                    portSettings.BluetoothName = dongleCmd.SelectedDevice.Name;
                }

                //set alive search interval to standard value, which has been overwritten by suspendmode
                //needed, because alive search interval is "random" set anywhere
                SearchInterval = aliveCmdIntervalBackup;

                SetConnectionState(ConnectionState.Connected);
            }
            else if (state == DeviceConnectionState.Timeout)
            {
                // A timeout while suspending or suspended is not reported as DeviceLost.
                if ((connectionState != ConnectionState.Suspended) &&
                    (connectionState != ConnectionState.Suspending))
                {
                    SetConnectionState(ConnectionState.DeviceLost);
                }
            }
            else
            {
                // Any other report clears the cached port names and reports Disconnected.
                isConnected = false;
                connectedPort = "";
                connectedPortFriendlyName = "";
                SetConnectionState(ConnectionState.Disconnected);
            }
        }

        /* In the current state status ConnectingDongle, this function checks for DSR status */
        private void HandleBluetoothStatusChange(bool dsrStatus)
        {
            // DSR high is read as the Bluetooth link being down, DSR low as up.
            bluetoothUp = !dsrStatus;

            if (connectingViaDongle)
            {
                StdLogFile.LogFile.Log("DSR = " + dsrStatus.ToString());

                switch (connectionState)
                {

                    case ConnectionState.Connecting:
                    case ConnectionState.Connected:
                    case ConnectionState.DeviceLost:
                        // Only while connecting, connected or lost: the port returns to adapter
                        // parsing, then the stored address is called again when autoReconnect is
                        // set, or the call is cancelled and Disconnect runs.
                        if (!bluetoothUp)
                        {
                            InitForCmdMode();

                            if (autoReconnect)
                            {
                                SetConnectionState(ConnectionState.BT_BluetoothDown);
                                // BT_BluetoothDown is reported first, so listeners see the drop
                                // before the new call state.
                                SetConnectionState(ConnectionState.BT_CallingDevice);

                                DongleCommand cmd = DongleCommands.CallAddress;

                                cmd.Cmd = cmd.Cmd.Replace("BluetoothAddress", PortSettings.BluetoothAddress);

                                dongleCmd.Reset();
                                SendCmdToBTDongle(cmd);
                            }
                            else
                            {

                                SetConnectionState(ConnectionState.BT_CancelCallDevice);
                                Disconnect();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Handle the connection in case someone is writing direct bytes or strings to the port.
        /// </summary>
        private void HandleAbnormalPortClose()
        {
            // In adapter mode, switches to adapter parsing and records a Reset as accepted without
            // sending it and with no timeout armed, so BT_HoldingConnection waits for the Reset
            // feedback and then switches back to data mode.
            if (this.ConnectingViaDongle)
            {
                InitForCmdMode();

                dongleCmd.Reset();
                dongleCmd.LastCmd = DongleCommands.Reset;
                dongleCmd.Status = DongleCmdStatus.CmdAccepted;
                dongleCmd.ClearCmdTimeout();
                SetConnectionState(ConnectionState.BT_HoldingConnection);                
            }
        }

        /// <summary>
        /// Subscribed in OnInitChannelBluetoothDriver for each channel it sets up.
        /// </summary>
        protected void channel_OnStatusChange(Channel channel, Channel.ChannelStatusChange status)
        {
            HandlePortStatusChange(channel, status);
        }
        #endregion Event handlers
    }
}
