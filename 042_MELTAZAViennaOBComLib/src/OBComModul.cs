/*
 * Connects a host to a device over a serial port, either through a cable or through a Bluetooth
 * adapter, and wraps a StandardDriver (or one of its subclasses) that shares one ChannelContainer
 * with an OBCommBusInitializer. The constructor wires the three together, and InitObComModul fills
 * in any missing settings, restoring port settings from the current user's registry. Connect
 * refreshes port info, installs one channel filter for the chosen port, copies Lwl or Bluetooth
 * timings into the driver and starts it, while Disconnect, Suspend, Resume and DisconnectSuspended
 * route back through the driver. Driver events are re-raised to subscribers, and reconnect flags
 * decide whether a state change is forwarded or replaced by Reconnecting; a one-shot timer calls
 * Connect again after a Disconnected state when a reconnect was requested. DisposeEx must be the
 * last call because it unsubscribes the handlers and sets the driver, container and initializer to
 * null.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Collections;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.Serialization;
using Microsoft.Win32;

using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.PETS.OBDeviceRemoting.OBCommPort;
using MELTAZA.Vienna.OBComLib;
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// An instance is unusable after DisposeEx: nearly every member reads standardDriver1, which
    /// DisposeEx sets to null.
    /// </summary>
    public class OBComModul
    {
        /// <summary>
        /// Returned by LibraryVersion and written to the log on every Connect that passes the
        /// AlreadyConnected check.
        /// </summary>
        private string libraryVersion = "1.12.0.3";
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER where persist writes, and load reads, the serialized
        /// ComPortSettings as the binary value "PortSettings".
        /// </summary>
        private string regLocation = "Software\\EvvoDorAT\\OBComLib";
        /// <summary>
        /// Connect looks for this file, relative to the current working directory, only in
        /// emergency mode with ConnectionType Bluetooth; if it is present with the expected length,
        /// the port is opened without the dongle settings.
        /// </summary>
        private const string FORCE_ANYCON_FILE_NAME = "forceanycomadapter.dat";
        /// <summary>
        /// The file must be exactly this many bytes long; any other size, including an empty file,
        /// counts as if the file were absent.
        /// </summary>
        private const int FORCE_ANYCOM_FILE_LENGTH = 17;
        /// <summary>
        /// Filled by standardDriver1_ProtocolReceived only while it is Enabled and below its
        /// QueueSize; it is emptied only by the caller through Dequeue or Clear.
        /// </summary>
        private OBComModul.ReceiveQueue receiveQueue = new OBComModul.ReceiveQueue();
        private OBComModul.SelectDeviceDlgSettings selectDeviceDlgCfg = new OBComModul.SelectDeviceDlgSettings();
        /// <summary>
        /// Subscribed to the driver's ProtocolError in the constructor through OnError, and also
        /// holds the subscribers of this class's ProtocolError event.
        /// </summary>
        private ProtocolErrorStat protocolErrorStat = new ProtocolErrorStat();
        /// <summary>
        /// Read by AvailableBluetoothDevices to decide whether, and how, device names are
        /// shortened.
        /// </summary>
        private DeviceListOptions deviceListOptions = new DeviceListOptions();
        /// <summary>
        /// Together with winMsg, copied into the bus initializer at each Connect, so changing it
        /// takes effect only on the next Connect.
        /// </summary>
        private IntPtr winHandle = IntPtr.Zero;
        private ConnectionStateChangedEventHandler connectionStateChanged;
        private PortOpenFailedEventHandler portOpenFailed;
        private ProtocolReceivedEventHandler protocolReceived;
        private ChannelContainer channelContainer1;
        private OBCommBusInitializer obCommBusInitializer1;
        protected StandardDriver standardDriver1;
        /// <summary>
        /// Static and shared by all instances: GetPortInfo resets it and sets it again while
        /// enumerating, and Connect overwrites it from portInfo.
        /// </summary>
        private static SerInfo bluetoothDonglePort;
        private bool useStandardDlgSelectDevice;
        /// <summary>
        /// Set after a device timeout, or after a failed port open during a reconnect; when the
        /// Disconnected state arrives it starts reconnectTimer, whose Tick clears it and calls
        /// Connect.
        /// </summary>
        private bool restartConvetionalBT;
        /// <summary>
        /// While set, state changes other than BT_BluetoothDown and Connected are not forwarded to
        /// subscribers, and ConnectionState reports Reconnecting.
        /// </summary>
        private bool tryingToReconnectBT;
        private Timer reconnectTimer;
        /// <summary>
        /// Set when the driver reports BT_BluetoothDown; it is cleared on Connected or by
        /// Disconnect, and ConnectionState uses it together with the driver's call-repeat counters.
        /// </summary>
        private bool tryingToReconnectOBAdapter;
        private bool errCodeIfNoUsbLwlPorts;
        private static bool emergencyMode;
        private PortInfo portInfo;
        /// <summary>
        /// Guard for Disconnect, set at its start and cleared only when the driver reports the
        /// Disconnected state.
        /// </summary>
        private bool disconnecting;
        /// <summary>
        /// True once InitObComModul has subscribed ProtocolReceived and the three container
        /// handlers, so DisposeEx removes those handlers only once.
        /// </summary>
        private bool _bUnsubscribe_Events;
        private uint winMsg;

        /// <summary>
        /// Raised from the driver state handler, sometimes with the driver as sender and sometimes
        /// with this instance as sender (Reconnecting and DeviceLost).
        /// </summary>
        public event ConnectionStateChangedEventHandler ConnectionStateChanged
        {
            add
            {
                connectionStateChanged += value;
            }
            remove
            {
                connectionStateChanged -= value;
            }
        }

        /// <summary>
        /// Driver port-open failures reach these handlers only when no Bluetooth reconnect is in
        /// progress; during a reconnect the failure starts another attempt instead.
        /// </summary>
        public event PortOpenFailedEventHandler PortOpenFailed
        {
            add
            {
                portOpenFailed += value;
            }
            remove
            {
                portOpenFailed -= value;
            }
        }

        /// <summary>
        /// Raised with this instance as sender before the same data is offered to receiveQueue.
        /// </summary>
        public event ProtocolReceivedEventHandler ProtocolReceived
        {
            add
            {
                protocolReceived += value;
            }
            remove
            {
                protocolReceived -= value;
            }
        }

        /// <summary>
        /// Handlers are stored on the driver itself, so this accessor, like the ones below that
        /// forward to the driver, works only before DisposeEx.
        /// </summary>
        public event ProtocolReceivedEventHandler DongleProtocolReceived
        {
            add
            {
                standardDriver1.DongleProtocolReceived += value;
            }
            remove
            {
                standardDriver1.DongleProtocolReceived -= value;
            }
        }

        /// <summary>
        /// Maps onto the driver's PortPintStatusChanged event.
        /// </summary>
        public event PortPinStatusChangedEventHandler PortPinStatusChanged
        {
            add
            {
                standardDriver1.PortPintStatusChanged += value;
            }
            remove
            {
                standardDriver1.PortPintStatusChanged -= value;
            }
        }

        /// <summary>
        /// Handlers are kept only when the driver is an ElbowDriver; for any other driver an add or
        /// remove does nothing. The type check runs at subscription time.
        /// </summary>
        public event ProtocolReceivedEventHandler ElbowDumpProtocolReceived
        {
            add
            {
                if (standardDriver1 is ElbowDriver)
                {
                    ((ElbowDriver)standardDriver1).ElbowDumpProtocolReceived += value;
                }
            }
            remove
            {
                if (standardDriver1 is ElbowDriver)
                {
                    ((ElbowDriver)standardDriver1).ElbowDumpProtocolReceived -= value;
                }
            }
        }

        /// <summary>
        /// Same pattern as ElbowDumpProtocolReceived, but only for a HandDriver; for any other
        /// driver, subscriptions are ignored.
        /// </summary>
        public event ProtocolReceivedEventHandler HandDumpParotocolReceived
        {
            add
            {
                if (standardDriver1 is HandDriver)
                {
                    ((HandDriver)standardDriver1).HandDumpProtocolReceived += value;
                }
            }
            remove
            {
                if (standardDriver1 is HandDriver)
                {
                    ((HandDriver)standardDriver1).HandDumpProtocolReceived -= value;
                }
            }
        }

        /// <summary>
        /// Handlers are stored on protocolErrorStat, which the constructor subscribes to the
        /// driver's ProtocolError, so errors reach subscribers through the statistics object.
        /// </summary>
        public event ProtocolErrorEventHandler ProtocolError
        {
            add
            {
                protocolErrorStat.Error += value;
            }
            remove
            {
                protocolErrorStat.Error -= value;
            }
        }

        public event ProtocolReceivedEventHandler VersionStringDoesNotMatchEvent
        {
            add
            {
                standardDriver1.VersionStringDoesNotMatchEvent += value;
            }
            remove
            {
                standardDriver1.VersionStringDoesNotMatchEvent -= value;
            }
        }

        public event SpecialDumpProtocolEventHandler SpecialDumpEvent
        {
            add
            {
                standardDriver1.SpecialDumpEventDelegate += value;
            }
            remove
            {
                standardDriver1.SpecialDumpEventDelegate -= value;
            }
        }

        /// <summary>
        /// The same channelContainer1 is given to both the bus initializer and the driver, so the
        /// filters Connect places on it govern the driver's device search. portSettings and
        /// deviceSettings may be null; InitObComModul then supplies them.
        /// </summary>
        public OBComModul(StandardDriver driver, ComPortSettings portSettings, DeviceConfig deviceSettings)
        {
            channelContainer1 = new ChannelContainer();
            channelContainer1.CloseUnusedChannelsParallel = true;
            channelContainer1.NumberOfDevicesToSearchFor = 1;

            obCommBusInitializer1 = new OBCommBusInitializer();
            // Start value only; Connect replaces it with PortSettings.BaudRate before every Start.
            obCommBusInitializer1.BaudRate = 115200;
            obCommBusInitializer1.ChannelContainer = channelContainer1;

            standardDriver1 = driver;
            standardDriver1.AutoDeviceTimeoutDetection = true;
            standardDriver1.ChannelContainer = channelContainer1;
            standardDriver1.CheckAliveMethod = CheckAliveMethod.AckFrame;
            standardDriver1.SearchInterval = 350;
            standardDriver1.DeviceTimeout = 700;

            // The settings are assigned while the driver has no container attached and the
            // container is reattached afterwards. SearchInterval 350 and DeviceTimeout 700 are
            // start values that Connect replaces with the Timings of DeviceSettings.
            standardDriver1.ChannelContainer = null;
            standardDriver1.PortSettings = portSettings;
            standardDriver1.DeviceSettings = deviceSettings;
            standardDriver1.AutoDeviceTimeoutDetection = true;
            standardDriver1.ChannelContainer = channelContainer1;
            standardDriver1.CheckAliveMethod = CheckAliveMethod.AckFrame;
            new ComponentResourceManager(typeof(OBComModul));
            standardDriver1.SearchDeviceInformation = new DeviceInformation();
            standardDriver1.SearchInterval = 350;
            standardDriver1.DeviceTimeout = 700;
            // Each subscription here is removed one by one in DisposeEx; any driver event added
            // here needs a matching removal there.
            standardDriver1.ConnectionStateChanged += new ConnectionStateChangedEventHandler(standardDriver1_ConnectionStateChanged);
            standardDriver1.DeviceTimeoutEvent += new EventHandler(standardDriver1_DeviceTimeoutEvent);
            standardDriver1.PortOpenFailed += new PortOpenFailedEventHandler(standardDriver1_PortOpenFailed);
            standardDriver1.ProtocolError += new EventHandler(protocolErrorStat.OnError);
            standardDriver1.AutoDisconnectOnRequestStarted += new EventHandler(standardDriver1_AutoDisconnectStartedOnRequest);

            // Must run after the driver has its settings and container, because it tests
            // DeviceSettings and PortSettings for null and subscribes to the container's events.
            InitObComModul();

            // Created last because it receives this instance; Connect calls its Update on every
            // attempt.
            portInfo = new PortInfo(this);
        }

        /// <summary>
        /// Passes null settings, so InitObComModul creates a DeviceConfig and restores or sets
        /// default port settings.
        /// </summary>
        public OBComModul(StandardDriver driver)
            : this(driver, null, null) { }

        /// <summary>
        /// Uses a plain StandardDriver, so the driver-specific events and CLegDumpProtocolEnabled
        /// have no effect.
        /// </summary>
        public OBComModul()
            : this(new StandardDriver()) { }

        /// <summary>
        /// Completes construction: it supplies missing settings, subscribes the receive and
        /// container handlers, applies the fixed timings and creates the reconnect timer.
        /// </summary>
        private void InitObComModul()
        {
            // The default DeviceConfig is bound to the driver it configures.
            if (standardDriver1.DeviceSettings == null)
            {
                standardDriver1.DeviceSettings = new DeviceConfig(standardDriver1);
            }

            standardDriver1.ProtocolReceived += new ProtocolReceivedEventHandler(standardDriver1_ProtocolReceived);
            _bUnsubscribe_Events = true;

            // die Events des ChannelContainers
            channelContainer1.OnChannelContainerStarted += new OnChannelContainerStarted(channelContainer1_OnChannelContainerStarted);
            channelContainer1.OnDeviceSearchComplete += new OnChannelContainerDeviceSearch(channelContainer1_OnDeviceSearchComplete);
            channelContainer1.OnChannelContainerStopped += new OnChannelContainerStopped(channelContainer1_OnChannelContainerStopped);

            // Only when no port settings were passed: load restores the last settings saved by
            // persist; if nothing usable is stored, the code falls back to COM1 at 9600 over Usb
            // with type Lwl and an empty address.
            if (standardDriver1.PortSettings == null)
            {
                // Portsettings des Treibers wurden vorher nicht gesetzt!
                standardDriver1.PortSettings = new ComPortSettings();
                // BaudrateStandardKonterfei
                if (!load())
                {
                    // die letzen Einstellungen von registry können nicht geladen werden. Die Defaults werden in
                    // die Registry-settings geladen.
                    PortSettings.BaudRate = 9600;
                    // Der Portname des Standardkonterfeis
                    PortSettings.PortName = "COM1";
                    // Der Standardkonterfei wird per Kabel verbunden (keine Bluetooth-Verbindung)
                    PortSettings.ConnectionMethod = MELTAZA.Vienna.OBComLib.Common.ConnectionMethod.Usb;
                    PortSettings.ConnectionType = MELTAZA.Vienna.OBComLib.Common.ConnectionType.Lwl;
                    // In BluetoothAddress steht die Adresse des gewünschten Kopplungspartners.
                    PortSettings.BluetoothAddress = "";
                }
            }

            // Runs unconditionally, so the Timings of a DeviceConfig passed to the constructor are
            // overwritten with these fixed values.
            SetDeviceDefaults();

            // A Windows Forms timer, so Tick runs on the thread that owns the message loop; it is
            // enabled only by the Disconnected branch of the state handler.
            reconnectTimer = new Timer();
            reconnectTimer.Interval = 500;
            reconnectTimer.Tick += reconnectTimer_Tick;
        }

        /// <summary>
        /// One-shot retry: it disables itself first, so each enabling gives at most one Connect,
        /// and it reconnects only if restartConvetionalBT is still set. A Disconnect or an
        /// auto-disconnect in the 500 ms window clears the flag and cancels the retry.
        /// </summary>
        private void reconnectTimer_Tick(object sender, EventArgs e)
        {
            reconnectTimer.Enabled = false;

            LogFile.Log("Reconnectimer");

            if (restartConvetionalBT)
            {
                restartConvetionalBT = false;

                this.Connect();
            }
        }

        /// <summary>
        /// Order matters: handlers are removed and the container is detached from the initializer
        /// and the driver before the driver, initializer and container are disposed and set to
        /// null. Call it once and last.
        /// </summary>
        public void DisposeEx()
        {
            reconnectTimer.Tick -= reconnectTimer_Tick;

            standardDriver1.ConnectionStateChanged -= standardDriver1_ConnectionStateChanged;
            standardDriver1.DeviceTimeoutEvent -= standardDriver1_DeviceTimeoutEvent;
            standardDriver1.PortOpenFailed -= standardDriver1_PortOpenFailed;
            standardDriver1.ProtocolError -= protocolErrorStat.OnError;
            standardDriver1.AutoDisconnectOnRequestStarted -= standardDriver1_AutoDisconnectStartedOnRequest;

            if (_bUnsubscribe_Events)
            {
                _bUnsubscribe_Events = false;
                standardDriver1.ProtocolReceived -= standardDriver1_ProtocolReceived;

                // die Events des ChannelContainers
                channelContainer1.OnChannelContainerStarted -= channelContainer1_OnChannelContainerStarted;
                channelContainer1.OnDeviceSearchComplete -= channelContainer1_OnDeviceSearchComplete;
                channelContainer1.OnChannelContainerStopped -= channelContainer1_OnChannelContainerStopped;
            }
            obCommBusInitializer1.ChannelContainer = null;
            standardDriver1.ChannelContainer = null;

            standardDriver1.DisposeEx();
            standardDriver1.Dispose();
            standardDriver1 = null;

            obCommBusInitializer1.Dispose();
            obCommBusInitializer1 = null;

            channelContainer1.Dispose();
            channelContainer1 = null;
        }

        // nur stay alive
        private void SetDeviceDefaults()
        {
            // Connect copies, for the chosen connection type, IntervalAliveCmd into
            // SearchInterval, ConnectionTimeoutStartup into DeviceTimeout and MaxCmdDelay into
            // RelaxedDeviceTimeout; ConnectionTimeout is not read in this class.
            standardDriver1.DeviceSettings.Timings.Lwl.ConnectionTimeout = 1000;
            standardDriver1.DeviceSettings.Timings.Lwl.ConnectionTimeoutStartup = 1000;
            standardDriver1.DeviceSettings.Timings.Lwl.IntervalAliveCmd = 500;
            standardDriver1.DeviceSettings.Timings.Lwl.MaxCmdDelay = 3000;
            standardDriver1.DeviceSettings.Timings.Bluetooth.ConnectionTimeout = 2000;
            standardDriver1.DeviceSettings.Timings.Bluetooth.ConnectionTimeoutStartup = 5000;
            standardDriver1.DeviceSettings.Timings.Bluetooth.IntervalAliveCmd = 1000;
            standardDriver1.DeviceSettings.Timings.Bluetooth.MaxCmdDelay = 7000;
        }

        public string LibraryVersion
        {
            get { return libraryVersion; }
        }

        public ComPortSettings PortSettings
        {
            get { return standardDriver1.PortSettings; }
        }

        public ComPortLines PortLines
        {
            get { return standardDriver1.PortLines; }
        }


        public DeviceConfig DeviceSettings
        {
            get { return standardDriver1.DeviceSettings; }
        }

        public static string[] AvailablePortsShortNames
        {
            get { return GetPortShortNames(); }
        }

        public static string[] AvailablePortsFriendlyNames
        {
            get { return GetPortFriendlyNames(); }
        }

        /// <summary>
        /// Builds a new array from the BaudeRates enum values in enum order on every access;
        /// ChangeBaudRate reads it again on each loop pass.
        /// </summary>
        public static int[] StdBaudRates
        {
            get
            {
                Array arr = Enum.GetValues(typeof(BaudeRates));
                int[] intArr = new int[arr.Length];

                for (int i = 0; i < intArr.Length; i++)
                {
                    intArr[i] = (int)arr.GetValue(i);
                }

                return intArr;
            }
        }

        // Baudraten für Communikator-USB-Dongle
        public static List<int> StdBaudRatesExt
        {
            // The BaudeRates enum values followed by 230400, 460800 and 921600 in that order; each
            // call returns a new list, so callers may modify it. ChangeBaudRate does not accept
            // the three appended rates.
            get
            {
                List<int> intArr = new List<int>(); ;
                intArr.AddRange((int[])Enum.GetValues(typeof(BaudeRates)));
                intArr.Add(230400);
                intArr.Add(460800);
                intArr.Add(921600);

                return intArr;
            }
        }

        // Die Produktversion
        public string ProductVersion
        {
            get { return standardDriver1.ProductVersion; }
        }

        public bool IsConnected
        {
            get { return standardDriver1.IsConnected; }
        }

        public string ConnectedPortShortName
        {
            get { return standardDriver1.ConnectedPortShortName; }
        }

        public string ConnectedPortFriendlyName
        {
            get { return standardDriver1.ConnectedPortFriendlyName; }
        }


        public ReceiveQueue Queue
        {
            get { return receiveQueue; }
        }

        // Der Verbindungsstatus des OBComModules
        public ConnectionState ConnectionState
        {
            // Reports Reconnecting while a reconnect flag is set, unless an adapter reconnect has
            // used up a finite repeat limit. For example, with CallRepeatCntMax 3, a CallRepeatCnt
            // of 4 yields the driver's own state, a count of 3 still yields Reconnecting, and a
            // limit of -1 keeps Reconnecting until a flag is cleared. While tryingToReconnectBT is
            // set, the result is always Reconnecting.
            get
            {
                ConnectionState cs;

                if (!tryingToReconnectBT && !tryingToReconnectOBAdapter)
                {
                    cs = standardDriver1.ConnectionState;
                }
                else if (tryingToReconnectOBAdapter && standardDriver1.CallRepeatCntMax != -1 && standardDriver1.CallRepeatCnt > standardDriver1.CallRepeatCntMax)
                {
                    cs = standardDriver1.ConnectionState;
                }
                else
                {
                    cs = ConnectionState.Reconnecting;
                }

                return cs;
            }
        }

        // die intern benutzte Hilfsklasse des OBComLibs für die asynchrone Kommunikation mit dem Device
        public ChannelContainer ChannelContainer
        {
            // Connect clears this container's Filters and ListAcceptedNames on every call.
            get { return channelContainer1; }
        }

        // Soll die zuletzt benutzte Bluetooth-Adapter zuerst getestet werden?
        public bool TryLastDeviceFirst
        {
            get { return standardDriver1.TryLastDeviceFirst; }
            set { standardDriver1.TryLastDeviceFirst = value; }
        }

        // Soll immer eine Auswahlliste mit dem Inquiry gestartet werden, auch wenn nur ein Device gefunden wird?
        public bool ForceDeviceListAfterInquiry
        {
            // Stored inverted in the driver's ConnectIfOnlyOneDevice: setting this to true sets
            // that flag to false.
            get { return !standardDriver1.ConnectIfOnlyOneDevice; }
            set { standardDriver1.ConnectIfOnlyOneDevice = !value; }
        }

        public List<BluetoothDevice> AvailableBluetoothDevices
        {
            // With no DeviceListOptions set, the driver's list is returned unchanged; otherwise
            // names are rewritten on the elements of the list the driver returns.
            get
            {
                if (deviceListOptions.SerialNumOnly || deviceListOptions.TrimLeft > 0 || deviceListOptions.TrimRight > 0)
                {
                    List<BluetoothDevice> devices = standardDriver1.AvailableBluetoothDevices;

                    for (int i = 0; i < devices.Count; i++)
                    {
                        // Trimming first keeps trailing blanks from hiding the last separator or
                        // from counting toward TrimRight.
                        devices[i].Name = devices[i].Name.Trim();
                    }
                    List<string> names = new List<string>();
                    string newName;

                    for (int i = 0; i < devices.Count; i++)
                    {
                        if (deviceListOptions.SerialNumOnly)
                        {
                            // Keeps the text after the last blank or underscore; for example "Leg
                            // 12_3456" becomes "3456", and a name with no separator stays whole.
                            // With SerialNumOnly set, TrimLeft and TrimRight are ignored.
                            int index = devices[i].Name.LastIndexOfAny(new char[] { ' ', '_' });

                            if (index != -1)
                            {
                                newName = devices[i].Name.Substring(index + 1);
                            }
                            else
                            {
                                newName = devices[i].Name;
                            }
                        }
                        else
                        {
                            // Each trim applies only if the name is longer than the count. For
                            // example, TrimLeft 4 and TrimRight 2 turn "ABCD1234XY" into "1234",
                            // while a three-letter name with TrimLeft 4 stays as it is.
                            if (deviceListOptions.TrimLeft > 0 && devices[i].Name.Length > deviceListOptions.TrimLeft)
                            {
                                newName = devices[i].Name.Substring(deviceListOptions.TrimLeft);
                            }
                            else
                            {
                                newName = devices[i].Name;
                            }

                            if (deviceListOptions.TrimRight > 0 && newName.Length > deviceListOptions.TrimRight)
                            {
                                newName = newName.Substring(0, newName.Length - deviceListOptions.TrimRight);
                            }
                        }

                        // On a clash, the earlier entry goes back to its trimmed full name and the
                        // current device keeps its full name. For example, "Hand_001" and
                        // "Leg_001" under SerialNumOnly both give "001" and end up listed as
                        // "Hand_001" and "Leg_001".
                        int index2 = names.IndexOf(newName);

                        if (index2 == -1)
                        {
                            names.Add(newName);
                        }
                        else
                        {
                            names[index2] = devices[index2].Name;
                            names.Add(devices[i].Name);
                        }
                    }

                    // names holds exactly one entry per device in the same order, so index j
                    // matches device j.
                    for (int j = 0; j < devices.Count; j++)
                    {
                        devices[j].Name = names[j];
                    }

                    return devices;
                }

                return standardDriver1.AvailableBluetoothDevices;
            }
        }

        // true=Communikatoradapter angeschlossen, false=sonst
        public static bool AutoBluetoothConnectionPossible
        {
            // GetPortInfo enumerates the ports again and sets the static bluetoothDonglePort as a
            // side effect; the result is true only if some friendly name contains the adapter name
            // searched there.
            get
            {
                GetPortInfo();

                if (bluetoothDonglePort != null)
                    return true;
                else
                    return false;
            }
        }

        public static bool AutoUsbLwlConnectionPossible
        {
            // False when there are no ports or emergencyMode is set; otherwise true as soon as one
            // friendly name lacks "Bluetooth" in that exact case.
            get
            {
                bool retVal = false;
                SerInfo[] ports = GetPortInfo();

                if (ports.Length > 0 && !emergencyMode) // > als Standard -com port des PCs
                {
                    foreach (SerInfo p in ports)
                    {
                        // alle ausser bluetooth-Dongle
                        if (p.strFriendlyName.IndexOf("Bluetooth") == -1)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }

                return retVal;
            }
        }

        public static string AutoBluetoothPortFriendlyName
        {
            // Enumerates the ports again; the result is empty when no adapter port is found.
            get
            {
                string retVal = "";
                GetPortInfo();

                if (bluetoothDonglePort != null)
                {
                    retVal = bluetoothDonglePort.strFriendlyName;
                }

                return retVal;
            }
        }

        public static string AutoBluetoothPortShortName
        {
            // Same lookup as AutoBluetoothPortFriendlyName, but returns the short port name.
            get
            {
                string retVal = "";
                GetPortInfo();

                if (bluetoothDonglePort != null)
                {
                    retVal = bluetoothDonglePort.strPortName;
                }

                return retVal;
            }
        }

        public StdLogFile LogFile
        {
            // The single static log shared by every instance; LogExistingPorts closes it.
            get { return StdLogFile.LogFile; }
        }

        public bool UseStandardDlgSelectDevice
        {
            get { return useStandardDlgSelectDevice; }
            set { useStandardDlgSelectDevice = value; }
        }

        public SelectDeviceDlgSettings SelectDeviceDlgCfg
        {
            get { return selectDeviceDlgCfg; }
        }

        public bool CLegDumpProtocolEnabled
        {
            // Reads false for any driver that is not a CLegDriver.
            get
            {
                bool retVal = false;

                if (standardDriver1 is CLegDriver)
                {
                    retVal = ((CLegDriver)standardDriver1).CLegDumpProtocolEnabled;
                }

                return retVal;
            }
            set
            {
                // For a CLegDriver, enabling dump mode turns CLegProtocolEnabled off, and
                // disabling dump mode turns it back on.
                if (standardDriver1 is CLegDriver)
                {
                    ((CLegDriver)standardDriver1).CLegDumpProtocolEnabled = value;
                    ((CLegDriver)standardDriver1).DumpMode = value;

                    if (value)
                    {
                        ((CLegDriver)standardDriver1).CLegProtocolEnabled = false;
                    }
                    else
                    {
                        ((CLegDriver)standardDriver1).CLegProtocolEnabled = true;
                    }
                }

                // The channel is reset whenever one exists, even when the driver is not a
                // CLegDriver and nothing above changed.
                if (standardDriver1.Channel != null)
                {
                    standardDriver1.Channel.ResetChannel();
                }
            }
        }

        public ProtocolErrorStat ProtocolErrorStatistics
        {
            get
            {
                return protocolErrorStat;
            }
        }

        public String DriverName
        {
            get
            {
                // Runtime type name of the wrapped driver, so a subclass such as CLegDriver gives
                // its own name.
                return standardDriver1.GetType().Name;
            }
        }

        /// <summary>
        /// Affects only the Connect path with method Bluetooth and a type other than Bluetooth:
        /// when true, a missing Lwl port returns NoUsbLwlPortsFound; when false, Connect carries on
        /// with the name filter.
        /// </summary>
        public bool ErrCodeIfNoUsbLwlPorts
        {
            get
            {
                return errCodeIfNoUsbLwlPorts;
            }
            set
            {
                errCodeIfNoUsbLwlPorts = value;
            }
        }

        public bool ForwardVersionStr
        {
            get
            {
                return standardDriver1.ForwardVersionStr;
            }
            set
            {
                standardDriver1.ForwardVersionStr = value;
            }
        }

        // Soll der Verbindungsaufbau nur passiv, ohne aktives Starten des AntiCollisionProtokolles ablaufen?
        public bool PassiveConnectionSetup
        {
            get { return standardDriver1.PassiveConnectionSetup; }
            set { standardDriver1.PassiveConnectionSetup = value; }
        }

        public bool ConnectigViaDongle
        {
            get { return standardDriver1.ConnectingViaDongle; }
        }

        public bool NoInquiry
        {
            get { return standardDriver1.NoInquiry; }
            set { standardDriver1.NoInquiry = value; }
        }

        public bool AutoReconnect
        {
            get { return standardDriver1.AutoReconnect; }
            set { standardDriver1.AutoReconnect = value; }
        }

        /// <summary>
        /// Read by ConnectionState: -1 means the adapter reconnect is reported as Reconnecting
        /// however many repeats have occurred.
        /// </summary>
        public int MaxNumCallRepeats
        {
            get { return standardDriver1.CallRepeatCntMax; }
            set { standardDriver1.CallRepeatCntMax = value; }
        }

        public DeviceListOptions DeviceListOptions
        {
            get { return deviceListOptions; }
        }

        /// <summary>
        /// Static on OBBluetoothDriver, so it is shared; Connect copies it into
        /// PortSettings.BaudRate whenever it connects through the dongle.
        /// </summary>
        public int ObBluetoothDongleSpeed
        {
            get { return OBBluetoothDriver.OBBluetoothDongleSpeed; }
            set { OBBluetoothDriver.OBBluetoothDongleSpeed = value; }
        }

        public PortInfo PortInfo
        {
            get { return portInfo; }
        }

        public Queue DumpProtocols
        {
            get { return standardDriver1.DumpProtocols; }
        }

        public bool DumpDirectReceive
        {
            get { return standardDriver1.DumpDirectReceive; }
            set { standardDriver1.DumpDirectReceive = value; }
        }

        public byte[] HeartbeatCmd
        {
            get { return standardDriver1.HeartbeatCmd; }
            set { standardDriver1.HeartbeatCmd = value; }
        }

        // soll der Communikator-Bluetoothname vor dem connect geholt werden?
        public bool RetrieveBluetoothNameBeforeConnect
        {
            get { return standardDriver1.RetrieveBluetoothNameBeforeConnect; }
            set { standardDriver1.RetrieveBluetoothNameBeforeConnect = value; }
        }

        // windows object to be used alternatively instead of callbacks
        public IntPtr WinHandle
        {
            // Handed to the bus initializer in Connect together with WinMsg.
            get { return winHandle; }
            set { winHandle = value; }
        }

        public uint WinMsg
        {
            get { return winMsg; }
            set { winMsg = value; }
        }

        // Stellt die Verbindung zum Device her
        public OBComModul.ErrorCode Connect()
        {
            // bei Auto-Resume kann der Connect auch im ConnectionState.Suspended aufgerufen werden, wenn nach
            // dem Connect im ConnectionState.Suspended ein Connect erfolgt
            // None is the driver's state before its first connection.
            if ((standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Disconnected &&
                standardDriver1.ConnectionState != ConnectionState.Suspended && standardDriver1.ConnectionState != ConnectionState.None) &&
                !(standardDriver1.Resume || standardDriver1.CloseSusp))
            {
                // Refused when the driver is connected, or is in any state other than
                // Disconnected, Suspended or None, unless Resume or CloseSusp is set. Those flags
                // let Resume and DisconnectSuspended pass through here. For example, a state of
                // Connecting with neither flag set returns AlreadyConnected.
                return OBComModul.ErrorCode.AlreadyConnected;
            }

            // in den log-File wird eine neue Zeile geschrieben
            LogFile.Log(" ");
            LogFile.Log(" ");
            LogFile.Log("OBComLibVersion = " + LibraryVersion);

            // Filters and accepted names from an earlier attempt are cleared, and every case below
            // that does not return adds exactly one filter.
            ResetFilters();
            channelContainer1.ListAcceptedNames.Clear();

            // Port data is refreshed before the static adapter field is copied from it, so the
            // checks below use the current port list.
            portInfo.Update();

            bluetoothDonglePort = portInfo.BluetoothDonglePort;

            switch (standardDriver1.PortSettings.ConnectionMethod)
            {
                case Common.ConnectionMethod.Bluetooth:
                    // Method and type both Bluetooth: an adapter port must exist. Resume and
                    // close-suspended are refused when more than one adapter is present, and the
                    // connection then runs through the adapter at its dongle speed, filtered to
                    // that single port.
                    if (standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth)
                    {
                        // ConnectionMethod==Bluetooth and ConnectionType==Bluetooth, Auto-Bluetooth
                        if (!portInfo.AutoBluetoothConnectionPossible)
                        {
                            LogExistingPorts();
                            // The port list is logged for diagnosis, and that closes the log file.
                            return OBComModul.ErrorCode.BluetoothAdapterNotAvailable;
                        }

                        if (standardDriver1.Resume && portInfo.NumAdapters > 1)
                        {
                            return OBComModul.ErrorCode.AutoResumeNotPossible;
                        }

                        if (standardDriver1.CloseSusp && portInfo.NumAdapters > 1)
                        {
                            return OBComModul.ErrorCode.AutoDisconnectSuspendedNotPossible;
                        }

                        standardDriver1.ConnectingViaDongle = true;
                        standardDriver1.PortSettings.BaudRate = OBBluetoothDriver.OBBluetoothDongleSpeed;
                        SetupFilterSinglePort(bluetoothDonglePort.strPortName);
                    }
                    else
                    {
                        //Lwl-Device an USB-Communikator
                        if (!portInfo.AutoUsbLwlConnectionPossible && errCodeIfNoUsbLwlPorts)
                        {
                            return ErrorCode.NoUsbLwlPortsFound;
                        }

                        standardDriver1.ConnectingViaDongle = false;
                        // Matches by name in Max mode with a longer wait of 5000, unlike the
                        // single-port filter, which waits 1000.
                        SetupFilterUsb();
                    }

                    break;
                case Common.ConnectionMethod.Usb:
                case Common.ConnectionMethod.File:
                    // The configured port name must be among the current short names by exact,
                    // case-sensitive comparison; for example, "com3" does not match "COM3".
                    List<string> availablePorts = new List<string>(portInfo.AvailablePortsShortNames);

                    if (availablePorts.IndexOf(standardDriver1.PortSettings.PortName) == -1)
                    {
                        // angegebener COM-Port nicht vorhanden
                        return ErrorCode.SelectedComPortNotAvailable;
                    }

                    // Outside emergency mode, the dongle settings apply only when the type is
                    // Bluetooth, an adapter is present and the chosen port is one of the adapter
                    // ports; in every other case the port is opened plainly.
                    if (!portInfo.EmergencyMode)
                    {
                        if (standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth &&
                            bluetoothDonglePort != null && portInfo.IsObBtAdapterPort(standardDriver1.PortSettings.PortName))
                        {
                            //ConnectionMethod==Usb and ConnectionType==Bluetooth and this port is an OB Bluetooth Adapter
                            standardDriver1.PortSettings.BaudRate = OBBluetoothDriver.OBBluetoothDongleSpeed;
                            standardDriver1.ConnectingViaDongle = true;
                            SetupFilterSinglePort(standardDriver1.PortSettings.PortName);
                        }
                        else
                        {
                            standardDriver1.ConnectingViaDongle = false;
                            SetupFilterSinglePort(standardDriver1.PortSettings.PortName);
                        }
                    }
                    else
                    {
                        if (standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth)
                        {
                            // evtl. manuell Versuch mit LWL-Kabel erzwingen
                            FileInfo fi = new FileInfo(FORCE_ANYCON_FILE_NAME);

                            if (!(fi.Exists && fi.Length == FORCE_ANYCOM_FILE_LENGTH))
                            {
                                standardDriver1.PortSettings.BaudRate = OBBluetoothDriver.OBBluetoothDongleSpeed;
                                standardDriver1.ConnectingViaDongle = true;
                                SetupFilterSinglePort(standardDriver1.PortSettings.PortName);
                            }
                            else
                            {
                                standardDriver1.ConnectingViaDongle = false;
                                SetupFilterSinglePort(standardDriver1.PortSettings.PortName);
                            }
                        }
                        else
                        {
                            standardDriver1.ConnectingViaDongle = false;
                            SetupFilterSinglePort(standardDriver1.PortSettings.PortName);
                        }
                    }

                    break;
            }

            // With the defaults from SetDeviceDefaults, Lwl gives SearchInterval 500,
            // DeviceTimeout 1000 and RelaxedDeviceTimeout 3000, and Bluetooth gives 1000, 5000 and
            // 7000.
            if (standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Lwl)
            {
                standardDriver1.SearchInterval = standardDriver1.DeviceSettings.Timings.Lwl.IntervalAliveCmd;
                standardDriver1.DeviceTimeout = standardDriver1.DeviceSettings.Timings.Lwl.ConnectionTimeoutStartup;
                standardDriver1.RelaxedDeviceTimeout = standardDriver1.DeviceSettings.Timings.Lwl.MaxCmdDelay;
            }
            else
            {
                standardDriver1.SearchInterval = standardDriver1.DeviceSettings.Timings.Bluetooth.IntervalAliveCmd;
                standardDriver1.DeviceTimeout = standardDriver1.DeviceSettings.Timings.Bluetooth.ConnectionTimeoutStartup;
                standardDriver1.RelaxedDeviceTimeout = standardDriver1.DeviceSettings.Timings.Bluetooth.MaxCmdDelay;
            }

            if (standardDriver1.ConnectingViaDongle)
            {
                // Device wird über Bluetooth-Stick angeschlossen.
                standardDriver1.DeviceSettings.ConnectionMonitoring = false;

                standardDriver1.ConnectionState = ConnectionState.BT_ConnectingDongle;
            }
            else
            {
                if (standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Lwl)
                {
                    // Device wird per LWL-Kabel angesteckt
                    standardDriver1.DeviceSettings.ConnectionMonitoring = true;
                }
                else
                {
                    // Device wird direkt vom PC-Bluetooth-Adapter angesteckt
                    standardDriver1.DeviceSettings.ConnectionMonitoring = false;
                }

                standardDriver1.ConnectionState = ConnectionState.Connecting;
            }

            // Saves the interval taken from Timings before the override below may replace it; for
            // method and type Bluetooth, the backup is 1000 while SearchInterval becomes 500.
            standardDriver1.AliveCmdIntervalBackup = standardDriver1.SearchInterval;

            // The test reduces to: type not Bluetooth, or method Bluetooth. Only Usb or File with
            // type Bluetooth keeps the interval taken from Timings.
            if (standardDriver1.PortSettings.ConnectionType != Common.ConnectionType.Bluetooth ||
                (standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth &&
                standardDriver1.PortSettings.ConnectionMethod == Common.ConnectionMethod.Bluetooth))
            {
                // Sonderbehandlung für die Inquirieung des Bluetooth-Treibers mit PC-Adapter und OB-HC Bluetooth Adapter (die liefern sonst mit mittleren Bluetooth-Adaptern falsche Delays bis
                // die gekoppelten Adapter wieder gefunden werden)                              
                standardDriver1.SearchInterval = 500;
            }

            // Also picks up the dongle speed written into PortSettings above.
            obCommBusInitializer1.BaudRate = (uint)standardDriver1.PortSettings.BaudRate;

            if (standardDriver1.ConnectingViaDongle)
            {
                // RTS wird vom Bluetooth-Stick fuer den Data-Send benutzt
                // Der Dongle schaltet ihn auch zurück wenn der Buffer voll ist.
                // Er wird fuer den Hostanschluss genutzt, nicht für die Com/Bus-Adapter-Control-Lines
                obCommBusInitializer1.Handshake = System.IO.Ports.Handshake.RequestToSend;
                obCommBusInitializer1.DtrEnabled = false;
            }
            else
            {
                // Without the dongle, no handshake is used and the DTR and RTS lines mirror the
                // driver's PortLines.
                obCommBusInitializer1.Handshake = System.IO.Ports.Handshake.None;
                obCommBusInitializer1.DtrEnabled = standardDriver1.PortLines.DtrEnabled;
                obCommBusInitializer1.RtsEnabled = standardDriver1.PortLines.RtsEnabled;
            }

            obCommBusInitializer1.WinHandle = winHandle;
            obCommBusInitializer1.WinMsg = winMsg;

            if (standardDriver1.Resume || standardDriver1.CloseSusp)
            {
                // Replaces the Connecting or BT_ConnectingDongle state set above, so that Resume
                // and DisconnectSuspended start from BT_ForceCmdMode.
                standardDriver1.ConnectionState = ConnectionState.BT_ForceCmdMode;
            }

            // Everything above must be set before Start; the only thing changed afterwards is
            // LifeSignObservation.
            standardDriver1.Start();

            // protokoll-handler nicht enablen, da protokoll, der beim filetransfer auftauchen können
            // wegen dem langsamen filetransfer trotzdem irgendwann zurückkommen !
            if (standardDriver1.PortSettings.ConnectionMethod == Common.ConnectionMethod.Usb &&
                 standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth &&
                !standardDriver1.ConnectingViaDongle)
            {
                // Life-sign observation stays off for Usb with type Bluetooth; the Connected
                // branch of the state handler turns it back on only for a direct reconnect or for
                // the dongle in emergency mode.
                standardDriver1.LifeSignObservation = false;
            }
            // im file-transfermode das Antikollisionsprotokoll an den ganzen Knoten abschalten da sonst ein El bereits wieder
            // eine Antwort im Filetransfer generieren kann
            else if (emergencyMode && standardDriver1.PortSettings.ConnectionMethod == Common.ConnectionMethod.Usb &&
                    standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth)
            {
                standardDriver1.LifeSignObservation = false;
            }
            else
            {
                standardDriver1.LifeSignObservation = true;
            }

            return OBComModul.ErrorCode.NoError;
        }

        // Disconnectet vom seriellen Port
        public void Disconnect()
        {
            // While a disconnect is in progress or a port is being opened, a repeated call only
            // flags the open for cancellation, or repeats the driver's Disconnect if
            // this.ConnectionState already reads Disconnected, or returns. Only a dongle
            // connection goes through the full disconnect again.
            if (disconnecting || standardDriver1.OpeningPortForAnyCom)
            {
                if (standardDriver1.OpeningPortForAnyCom)
                {
                    // Disconnect wird gebraucht, wenn User während des DeviceSearchs (Opening Port)
                    // die Verbindung schon wieder zumacht
                    standardDriver1.DisconnectRequested = true;
                    return;
                }
                else if (ConnectionState == ConnectionState.Disconnected)
                {
                    // für den Fall das User das disconnect öfters ruft
                    standardDriver1.Disconnect();
                    return;
                }
                else if (!ConnectigViaDongle)
                {
                    return;
                }
            }

            disconnecting = true;

            // A suspended device is closed through DisconnectSuspended, which runs Connect with
            // CloseSusp set; the reconnect flags are not cleared on that path.
            if (standardDriver1.ConnectionState == ConnectionState.Suspended)
            {
                // Bei einem geparkten Device muß die Verbindung auf jeden Fall mit Parameter true geschlossen werden,
                // da um das Gerät aufzuwecken die Init-Prozedur abgewatet werden muß
                this.DisconnectSuspended();
            }
            else
            {
                // Clearing the flags first stops the Disconnected handler from starting
                // reconnectTimer and lets state changes reach subscribers again.
                restartConvetionalBT = false;
                tryingToReconnectBT = false;
                tryingToReconnectOBAdapter = false;

                this.DisconnectInternal();
            }
        }

        // öffnet die Channel des ChannelContainers, damit die Suspendierten Geräte aufgeweckt werden können und sendet ein GO_TO_CMD, damit der Daemon den Com freigibt
        public void Suspend()
        {
            // Passes straight to the driver; channelContainer1_OnChannelContainerStopped then
            // turns a Suspending state into Suspended.
            standardDriver1.Suspend();
        }

        // Schlieszt die Verbindung zum geparkten Device wie disconnect
        // ist aber auch bei nicht suspendiertem Device möglich
        public ErrorCode DisconnectSuspended()
        {
            // Acts only in Disconnected or Suspended; in any other state it returns NoError
            // without doing anything. Otherwise it returns whatever Connect returns, such as
            // AutoDisconnectSuspendedNotPossible when more than one adapter is present.
            ErrorCode errorCode = ErrorCode.NoError;

            // if (Pets) dazu da, dass Komforthand Akku nicht mehr geladen wird trotzdem ConnectionState.Suspended
            // auftaucht
            if (standardDriver1.ConnectionState == ConnectionState.Disconnected || standardDriver1.ConnectionState == ConnectionState.Suspended)
            {
                standardDriver1.CloseSusp = true;
                errorCode = this.Connect();
            }

            return errorCode;
        }

        // Schlieszt die Verbindung zum geparkten Device wie disconnect und wartet bis aufgewacht
        public ErrorCode Resume()
        {
            // Returns ResumeNotAllowed in any state other than Suspended or Disconnected;
            // otherwise it sets Resume and returns the result of Connect.
            ErrorCode errorCode = ErrorCode.ResumeNotAllowed;

            if (standardDriver1.ConnectionState == ConnectionState.Suspended || standardDriver1.ConnectionState == ConnectionState.Disconnected)
            {
                standardDriver1.Resume = true;
                errorCode = this.Connect();
            }

            return errorCode;
        }

        // stoppt die Datenübertragung und interne Timer, schließt den entachprechenden Port, informiert den User,
        // daß die Verbindung getrennt wurde
        private void DisconnectInternal()
        {
            // Saves the current PortSettings to the registry unless already disconnected, so a
            // later instance built without settings restores them through load.
            if (standardDriver1.ConnectionState != ConnectionState.Disconnected)
            {
                persist();
            }

            // Monitoring and the device search are switched off before the driver disconnects.
            standardDriver1.DeviceSettings.ConnectionMonitoring = false;
            standardDriver1.DisableDeviceSearch = true;
            standardDriver1.Disconnect();
        }

        // routet das Protokoll für das Bluetooth-Device zurück an den OBCOMModul. So hat der
        // Programmierer die Möglichkeit Bluetooth-Devices mit gleichem Namen zu unterscheiden.
        // Gewisse State-Flags müßen auf Standarwerte gesetzt werden, so daß die Kommunikation
        // zwischen PC und Device direkt von nun an ablaufen kann.
        public bool CallBluetoothDevice(BluetoothDevice device)
        {
            // Returns the driver's result unchanged.
            bool retVal = false;
            retVal = standardDriver1.CallBluetoothDevice(device);
            return retVal;
        }

        // sendet eine Ascii-Nachricht an den Device
        public void SendCmd(byte[] data)
        {
            // Outside the Connected state, including while Reconnecting, the data is dropped
            // without any error. The true flag passed to the driver is the one
            // SendCmdNoRelaxedTimeout passes as false.
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                return;
            }

            standardDriver1.SendCmd(data, true);
        }

        // sendet eine Ascii-Nachricht an den Device
        public void SendCmd(byte data)
        {
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                return;
            }

            // A single byte is wrapped in a one-element array and goes through the same checks and
            // driver call.
            byte[] byteArr = new byte[1];
            byteArr[0] = data;

            standardDriver1.SendCmd(byteArr, true);
        }

        // Ascii
        public void SendCmd(params char[] chars)
        {
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                return;
            }

            // ISO-8859-1 gives one byte per char; chars above U+00FF become '?' through the
            // encoding's replacement fallback.
            byte[] byteArr = Encoding.GetEncoding("iso-8859-1").GetBytes(chars);
            standardDriver1.SendCmd(byteArr, true);
        }

        // Ascii, ohne Connectionstate-Check und isConnected-Check (z.B. Beim Forcen des Com-Relay)
        public void SendCmdEx(params char[] chars)
        {
            // Sends whatever the state of the connection, unlike SendCmd(params char[]).
            byte[] byteArr = Encoding.GetEncoding("iso-8859-1").GetBytes(chars);
            standardDriver1.SendCmd(byteArr, true);
        }

        public void SendCmd(byte b, params byte[] data)
        {
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                return;
            }

            // Puts b in front of data; for example, SendCmd(0x02, 0x41, 0x42) sends {0x02, 0x41,
            // 0x42}, and with no further arguments only b is sent.
            byte[] byteArr = new byte[1 + data.Length];
            byteArr[0] = b;

            for (int i = 0; i < data.Length; i++)
            {
                byteArr[i + 1] = data[i];
            }

            standardDriver1.SendCmd(byteArr, true);
        }

        public void SendCmdRaw(byte[] data)
        {
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                return;
            }

            // Same state check as SendCmd, but calls the driver's SendCmdRaw.
            standardDriver1.SendCmdRaw(data, true);
        }

        // sendet direkt einen String, ohne Pufferung an den Device. Kann zu Problemen führen, falls der aktuell gesendete Frame nicht bearbeitet werden
        // kann o.a.
        public void SendDirect(byte[] data)
        {
            // No state check: the bytes go straight to the driver.
            standardDriver1.SendDirect(data);
        }

        // Ascii Variante. Beispiel: SendCmd("@H01A0DF0A");
        public void SendCmd(String cmd)
        {
            // Goes through SendCmd(byte[]), so the same Connected check applies.
            byte[] b = Encoding.GetEncoding("iso-8859-1").GetBytes(cmd);
            SendCmd(b);
        }

        // sendet eine Ascii-Nachricht und wartet die angegebene Zeit synchron
        public void SendCmdAndWait(byte[] data, int waitTime)
        {
            // Waits waitTime through Misc.WaitNonBlocking whether or not SendCmd actually sent
            // anything.
            this.SendCmd(data);
            Misc.WaitNonBlocking(waitTime);
        }

        // sendet Ascii synchron
        public void SendCmdAndWait(String cmd, int waitTime)
        {
            byte[] b = Encoding.GetEncoding("iso-8859-1").GetBytes(cmd);
            SendCmdAndWait(b, waitTime);
        }

        // Ohne den RelaxedDeviceTimeout, z.B. wenn es bewusst provoziert wird, dass nach X Sekunden keine Protokollantwort kommt,
        // und deswegen der Timeout nicht gelten soll.
        public void SendCmdNoRelaxedTimeout(byte[] data)
        {
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                return;
            }

            // false is passed where SendCmd passes true.
            standardDriver1.SendCmd(data, false);
        }

        public void SendCmdNoRelaxedTimeout(String cmd)
        {
            byte[] b = Encoding.GetEncoding("iso-8859-1").GetBytes(cmd);
            SendCmdNoRelaxedTimeout(b);
        }

        // sendet eine Ascii-Nachricht an den Device. Die Funktion wartet auf eine Antwort!
        public byte[] SendCmdSync(byte[] data, uint timeout)
        {
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                // Null here means not connected; a null returned by the driver is passed on, so
                // callers cannot tell the two cases apart.
                return null;
            }

            byte[] b = standardDriver1.SendCmdSync(data, timeout);

            if (b != null)
            {
                // Only the length of the reply is logged.
                LogFile.Log("sync r = " + b.Length);
            }

            return b;
        }

        // sendet eine Ascii-Nachricht an den Device. Die Funktion wartet auf eine Antwort!
        public byte[] SendCmdSyncRaw(byte[] data, uint timeout)
        {
            if (!standardDriver1.IsConnected || standardDriver1.ConnectionState != ConnectionState.Connected)
            {
                return null;
            }

            // Raw variant: same check and logging, but it calls the driver's SendCmdSyncRaw.
            byte[] b = standardDriver1.SendCmdSyncRaw(data, timeout);

            if (b != null)
            {
                LogFile.Log("sync r = " + b.Length);
            }

            return b;
        }

        // Ascii
        public byte[] SendCmdSync(String cmd, uint timeout)
        {
            byte[] retVal = null;

            // Encoded as ISO-8859-1 and then sent through the byte[] overload.
            byte[] b = Encoding.GetEncoding("iso-8859-1").GetBytes(cmd);
            retVal = SendCmdSync(b, timeout);

            return retVal;
        }

        // setzt die Pin, false = low, true = high
        public void SwitchDTR(bool high)
        {
            // false sets the pin low and true sets it high; it does nothing once DisposeEx has
            // cleared the driver.
            if (standardDriver1 != null)
            {
                standardDriver1.SwitchDTR(high);
            }
        }

        public void SwitchRTS(bool high)
        {
            // only in passive lwl mode allowed
            if (PortSettings.ConnectionType != Common.ConnectionType.Lwl || PortSettings.ConnectionMethod != Common.ConnectionMethod.Usb)
                return;

            // Reached only when the method is Usb and the type is Lwl; in any other configuration
            // the call is ignored.
            if (standardDriver1 != null)
            {
                standardDriver1.SwitchRTS(high);
            }
        }

        // muss aufgerufen werden bevor Parkvorgang eingeleitet wird.
        // Wird auch im Connect abgesetzt
        public void SwitchToCmdMode()
        {
            // Passes straight to the driver.
            standardDriver1.SwitchToCmdMode();
        }

        public void ChangeBaudRate(int newBaudRate)
        {
            // Only values from the BaudeRates enum are passed to the driver; others, such as the
            // 921600 listed in StdBaudRatesExt, are ignored without notice.
            bool isStdBaudRate = false;

            for (int i = 0; i < StdBaudRates.Length; i++)
            {
                if (StdBaudRates[i] == newBaudRate)
                {
                    isStdBaudRate = true;
                    break;
                }
            }

            if (isStdBaudRate)
            {
                standardDriver1.ChangeBaudrate(newBaudRate);
            }
        }



        public void ResetBuffer()
        {
            // Passes straight to the driver.
            standardDriver1.ResetBuffer();
        }

        private static string[] GetPortShortNames()
        {
            // Each call enumerates the ports anew, so two calls can differ if ports appear or
            // disappear in between.
            SerInfo[] ports = GetPortInfo();

            string[] shortNames = new string[ports.Length];

            for (int i = 0; i < ports.Length; i++)
            {
                shortNames[i] = ports[i].strPortName;
            }

            return shortNames;
        }

        private static string[] GetPortFriendlyNames()
        {
            // Same fresh enumeration as GetPortShortNames, but collects friendly names.
            SerInfo[] ports = GetPortInfo();

            string[] friendlyNames = new string[ports.Length];

            for (int i = 0; i < ports.Length; i++)
            {
                friendlyNames[i] = ports[i].strFriendlyName;
            }

            return friendlyNames;
        }

        /// <summary>
        /// Enumerates the serial ports and, as a side effect, sets the static bluetoothDonglePort
        /// to the first port whose friendly name contains the adapter name.
        /// </summary>
        private static SerInfo[] GetPortInfo()
        {
            SerialPortEnum spe = new SerialPortEnum();
            SerInfo[] portsInfo = new SerInfo[spe.Count];

            // Reset first so that an adapter that has been removed no longer counts.
            bluetoothDonglePort = null;

            for (int i = 0; i < spe.Count; i++)
            {
                portsInfo[i] = (SerInfo)spe.DeviceInfos[i];

                // Den OB-PETS/HC-Wander-Adapter suchen
                if (portsInfo[i].strFriendlyName.IndexOf("EvvoDor USB Bluetooth Adapter") != -1)
                {
                    // den ersten
                    if (bluetoothDonglePort == null)
                        bluetoothDonglePort = portsInfo[i];
                }
            }

            return portsInfo;
        }

        /// <summary>
        /// Adds one filter to the container's list; ResetFilters clears that list at the start of
        /// each Connect.
        /// </summary>
        private void SetupFilter(string filter, MatchMethod matchMethod, MatchMode matchMode, string name, int waitTime)
        {
            BusFilterItem busFilter = new BusFilterItem();
            busFilter.Filter = filter;
            busFilter.MatchMethod = matchMethod;
            busFilter.MatchMode = matchMode;
            busFilter.WaitTime = waitTime;
            busFilter.Name = name;

            channelContainer1.Filters.Add(busFilter);
        }

        private void SetupFilterSinglePort(string portName)
        {
            // Filter:MatchMethod:MatchMode:Name:Waittime
            SetupFilter("(" + portName + ")", MatchMethod.Names, MatchMode.Single, "(" + portName + ")", 1000);
        }

        private void SetupFilterUsb()
        {
            // Filter:MatchMethod:MatchMode:Name:Waittime
            string filterStr = "BluETooth";          // Entspricht dem Namen des Devices
            // Name match with MatchMode.Max and a wait of 5000.
            SetupFilter(filterStr, MatchMethod.Names, MatchMode.Max, filterStr, 5000);
        }

        private void SetupFilterBluetooth()
        {
            // Filter:MatchMethod:MatchMode:Name:Waittime
            string filter = PortSettings.PortName;      // z.B. "COM5"
            SetupFilter(filter, MatchMethod.Names, MatchMode.Single, filter, 1000);
        }

        private void SetupFilterBluetoothDongle()
        {
            // Filter:MatchMethod:MatchMode:Name:Waittime
            string filterStr = "EvvoDor USB Bluetooth Adapter";          // Entspricht dem Namen des Devices
            SetupFilter(filterStr, MatchMethod.Names, MatchMode.Single, filterStr, 1000);
        }

        private void ResetFilters()
        {
            channelContainer1.Filters.Clear();
        }

        /// <summary>
        /// Serializes PortSettings with BinaryFormatter and writes the bytes to the registry value
        /// "PortSettings". Any exception is swallowed, so a failure leaves the previously stored
        /// value in place.
        /// </summary>
        private void persist()
        {
            try
            {
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey(regLocation);
                MemoryStream memStream = new MemoryStream();
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // ComPortSettings serialisieren
                binFormatter.Serialize(memStream, PortSettings);
                byte[] buffer = memStream.GetBuffer();
                regKey.SetValue("PortSettings", buffer);

                regKey.Close();
            }
            catch { }
        }

        /// <summary>
        /// Returns true only if a non-empty value was deserialized into the driver's PortSettings.
        /// A missing key is created, and a missing value, an empty value or any exception gives
        /// false, which makes InitObComModul fall back to its defaults.
        /// </summary>
        private bool load()
        {
            bool retVal = false;

            try
            {
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey(regLocation);

                byte[] buffer = (byte[])regKey.GetValue("PortSettings");

                if (buffer != null)
                {
                    if (buffer.Length > 0)
                    {
                        MemoryStream mem = new MemoryStream();
                        mem.Write(buffer, 0, buffer.Length);
                        mem.Position = 0;
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                        // The custom Binder resolves the stored type names against the assemblies
                        // already loaded.
                        binaryFormatter.Binder = new Binder();

                        standardDriver1.PortSettings = (ComPortSettings)binaryFormatter.Deserialize(mem);

                        retVal = true;
                    }
                }

                regKey.Close();
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// Matches the stored assembly by its simple name, the text before the first comma, against
        /// the assemblies loaded in the current AppDomain, so version, culture and key in the
        /// stored name need not match. It returns null when no loaded assembly has that name.
        /// </summary>
        private class Binder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type typeToDeserialize = null;

                String exeAssembly = assemblyName.Split(',')[0];
                Assembly[] a;

                a = AppDomain.CurrentDomain.GetAssemblies();

                foreach (Assembly ass in a)
                {
                    if (exeAssembly == ass.FullName.Split(',')[0])
                    {
                        //get the type using the typeName and assemblyName
                        typeToDeserialize = ass.GetType(typeName);
                        break;
                    }
                }

                return typeToDeserialize;
            }
        }

        // Zeigt dem User ein spezielles Suchdialogfenster an
        private void HandleDeviceSelection()
        {
            // Modal dialog shown from the state handler on BT_SelectDevice when
            // UseStandardDlgSelectDevice is set; OK with a selected device calls
            // CallBluetoothDevice, and any other result disconnects.
            StdSelectDeviceDlg dlg = new StdSelectDeviceDlg(this);
            ConfigSelectDeviceDialog(dlg);
            DialogResult dr = dlg.ShowDialog();

            if (dr == DialogResult.OK && dlg.SelectedDevice != null)
            {
                this.CallBluetoothDevice(dlg.SelectedDevice);
            }
            else
            {
                Disconnect();
            }
        }

        private void ConfigSelectDeviceDialog(StdSelectDeviceDlg dlg)
        {
            // Copied each time the dialog is shown, so changes to SelectDeviceDlgCfg apply from
            // the next selection on.
            dlg.Title = selectDeviceDlgCfg.Title;
            dlg.DialogColor = selectDeviceDlgCfg.DialogColor;
            dlg.OkButtonText = selectDeviceDlgCfg.OkButtonText;
            dlg.OkButtonColor = selectDeviceDlgCfg.OkButtonColor;
            dlg.CancelButtonText = selectDeviceDlgCfg.CancelButtonText;
            dlg.CancelButtonColor = selectDeviceDlgCfg.CancelButtonColor;
        }

        private void LogExistingPorts()
        {
            // Logs every friendly port name and then closes the shared log.
            LogFile.Log("Found COM ports:");
            string[] ports = AvailablePortsFriendlyNames;

            foreach (string s in ports)
            {
                LogFile.Log(s);
            }

            StdLogFile.LogFile.Close();
        }

        #region  Private Events
        private void channelContainer1_OnDeviceSearchComplete()
        {
        }

        private void channelContainer1_OnChannelContainerStarted()
        {
            // Lets the driver switch to its protocol size limit for the device search as soon as
            // the container starts.
            standardDriver1.SetMaxProtoSizeDeviceSearch();
        }

        private void channelContainer1_OnChannelContainerStopped()
        {
            // Reads this class's ConnectionState, not the driver's, so while a reconnect flag
            // makes it report Reconnecting, a stop is recorded as Disconnected.
            if (ConnectionState == ConnectionState.Suspending)
            {
                standardDriver1.ConnectionState = ConnectionState.Suspended;
            }
            else
            {
                standardDriver1.ConnectionState = ConnectionState.Disconnected;
            }
        }

        private void standardDriver1_ProtocolReceived(object sender, ProtocolReceivedEventArgs e)
        {
            // The event fires first; the data is then queued only while the queue is enabled and
            // below QueueSize. With the default size of 500, data arriving after the 500th entry
            // is dropped until the caller dequeues.
            if (protocolReceived != null)
            {
                protocolReceived(this, e);
            }

            if (receiveQueue.Enabled && receiveQueue.Count < receiveQueue.QueueSize)
            {
                receiveQueue.Queue.Enqueue(e.Data);
            }
        }

        #endregion

        #region private Events from DataSource/Driver

        private void standardDriver1_ConnectionStateChanged(Object sender, ConnectionStateChangedEventArgs e)
        {
            // BT_BluetoothDown is never passed on as it is: subscribers receive Reconnecting with
            // this instance as sender.
            if (e.NewState == ConnectionState.BT_BluetoothDown)
            {
                // Der Doktor versucht einen Conv.-BT-Device-Reconnect
                tryingToReconnectOBAdapter = true;

                if (connectionStateChanged != null)
                {
                    connectionStateChanged(this, new ConnectionStateChangedEventArgs(ConnectionState.Reconnecting));
                }
            }
            else
            {
                // Im Doktor-Reconnect-Versuch wird das CLOSED nicht an den User weitergereicht
                // Dieses muß später abgefange werden!
                if (!tryingToReconnectBT)
                {
                    // During a Bluetooth reconnect, the interim states are withheld; the Connected
                    // branch below reports the end of the reconnect.
                    if (connectionStateChanged != null)
                    {
                        connectionStateChanged(sender, e);
                    }
                }
            }

            if (e.NewState == ConnectionState.BT_SelectDevice)
            {
                // Only with UseStandardDlgSelectDevice set is the built-in dialog shown; otherwise
                // the caller handles BT_SelectDevice.
                if (useStandardDlgSelectDevice)
                {
                    this.HandleDeviceSelection();
                }
            }
            else if (e.NewState == ConnectionState.Disconnected)
            {
                // Schedules the one-shot reconnect 500 ms later if one was requested, and releases
                // the Disconnect guard.
                if (restartConvetionalBT)
                {
                    reconnectTimer.Enabled = true;
                }

                disconnecting = false;
            }
            else if (e.NewState == ConnectionState.Connected)
            {
                // Turns life-sign observation back on in the cases where Connect switched it off.
                if (standardDriver1.PortSettings.ConnectionMethod == Common.ConnectionMethod.Usb &&
                     standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth &&
                    !standardDriver1.ConnectingViaDongle && tryingToReconnectBT)
                {
                    standardDriver1.LifeSignObservation = true;
                }
                // im file-transfermode das Antikollisionsprotokoll an den ganzen Knoten abschalten da sonst ein El bereits wieder
                // eine Antwort im Filetransfer generieren kann
                else if (emergencyMode && standardDriver1.PortSettings.ConnectionMethod == Common.ConnectionMethod.Usb &&
                        standardDriver1.PortSettings.ConnectionType == Common.ConnectionType.Bluetooth &&
                        standardDriver1.ConnectingViaDongle)
                {
                    standardDriver1.LifeSignObservation = true;
                }

                // With both flags cleared, ConnectionState reports the driver's own state again.
                tryingToReconnectBT = false;
                tryingToReconnectOBAdapter = false;

                if (connectionStateChanged != null)
                {
                    connectionStateChanged(sender, e);
                }
            }
        }

        // Device wurde entfernt oder gefallen?
        private void standardDriver1_DeviceTimeoutEvent(object sender, EventArgs e)
        {
            // A timeout on a direct Bluetooth port with monitoring on starts a reconnect: queued
            // sends are discarded, subscribers receive Reconnecting, and the connection is
            // dropped, so that the resulting Disconnected state starts reconnectTimer.
            if (!standardDriver1.ConnectingViaDongle && PortSettings.ConnectionMethod == Common.ConnectionMethod.Usb
                && PortSettings.ConnectionType == Common.ConnectionType.Bluetooth && DeviceSettings.ConnectionMonitoring)
            {
                LogFile.Log("DT reconn");

                if (standardDriver1.Channel != null)
                {
                    // Life-sign checks stop and the transmit queue is emptied before
                    // disconnecting, so queued commands are not sent on the new connection.
                    standardDriver1.LifeSignObservation = false;
                    standardDriver1.Channel.Source.ClearTransmitQueue();
                }

                restartConvetionalBT = true;
                tryingToReconnectBT = true;

                // User über das Wiederverbinden informieren
                if (connectionStateChanged != null)
                {
                    connectionStateChanged(this, new ConnectionStateChangedEventArgs(ConnectionState.Reconnecting));
                }

                this.DisconnectInternal();
            }
            // For Lwl or the dongle, no reconnect is tried: a monitored, connected device is
            // reported as DeviceLost.
            if (PortSettings.ConnectionType == Common.ConnectionType.Lwl || standardDriver1.ConnectingViaDongle)
            {
                if (DeviceSettings.ConnectionMonitoring && standardDriver1.ConnectionState == ConnectionState.Connected
                         && connectionStateChanged != null)
                {
                    connectionStateChanged(this, new ConnectionStateChangedEventArgs(ConnectionState.DeviceLost));
                }
            }
        }

        private void standardDriver1_PortOpenFailed(object sender, PortOpenFailedEventArgs e)
        {
            // During a Bluetooth reconnect, a failed open is not reported; the connection is
            // dropped and the restart flag set again, so attempts repeat until Disconnect or an
            // auto-disconnect clears the flags.
            if (tryingToReconnectBT)
            {
                this.DisconnectInternal();
                restartConvetionalBT = true;
            }
            else
            {
                if (portOpenFailed != null)
                {
                    portOpenFailed(sender, e);
                }
            }
        }

        // Sonderfall OneFlex: der Dongle wurde abgestöpselt, die normale Bluetooth Verbindung muss nicht reaktiviert werden
        private void standardDriver1_AutoDisconnectStartedOnRequest(object sender, EventArgs e)
        {
            // Clearing both flags stops any pending Tick from calling Connect and lets state
            // changes reach subscribers again.
            restartConvetionalBT = false;
            tryingToReconnectBT = false;
        }
        #endregion

        #region public Classes
        /// <summary>
        /// Optional bounded buffer of received protocol data, filled only by
        /// standardDriver1_ProtocolReceived.
        /// </summary>
        public class ReceiveQueue
        {
            private const int DEF_QUEUE_SIZE = 500;
            private Queue<byte[]> receiveQueue;
            private bool enabled;
            private int queueSize;

            /// <summary>
            /// Starts disabled, with the default size, so nothing is queued until Enabled is set.
            /// </summary>
            internal ReceiveQueue()
            {
                receiveQueue = new Queue<byte[]>();
                enabled = false;
                queueSize = DEF_QUEUE_SIZE;
            }

            public int Count
            {
                get
                {
                    return receiveQueue.Count;
                }
            }

            public int QueueSize
            {
                // Lowering it below Count does not drop entries; it only stops new ones from being
                // added until Count falls below it.
                get { return queueSize; }
                set { queueSize = value; }
            }

            public byte[] Dequeue()
            {
                // Queue<T>.Dequeue throws InvalidOperationException when the queue is empty, so
                // callers should check Count first.
                return receiveQueue.Dequeue();
            }

            /// <summary>
            /// Internal so that only this library can enqueue; callers remove entries through
            /// Dequeue and Clear.
            /// </summary>
            internal Queue<byte[]> Queue
            {
                get
                {
                    return receiveQueue;
                }
            }

            public bool Enabled
            {
                get
                {
                    return enabled;
                }
                set
                {
                    enabled = value;
                }
            }

            public void Clear()
            {
                receiveQueue.Clear();
            }
        }

        /// <summary>
        /// Public fields with default texts and colors; ConfigSelectDeviceDialog copies them into
        /// the dialog each time it is shown.
        /// </summary>
        public class SelectDeviceDlgSettings
        {
            public String Title = "BionikLink";
            public Color DialogColor = Color.White;
            public String OkButtonText = "OK";
            public Color OkButtonColor = Color.White;
            public String CancelButtonText = "Cancel";
            public Color CancelButtonColor = Color.White;
        }
        #endregion

        #region Public Enums
        /// <summary>
        /// Connect returns NoError or one of its refusal codes, DisconnectSuspended passes on
        /// Connect's result, and Resume returns ResumeNotAllowed when the state does not permit it.
        /// </summary>
        public enum ErrorCode
        {
            NoError,
            AlreadyConnected,
            BluetoothAdapterNotAvailable,
            SelectedComPortNotAvailable,
            NoUsbLwlPortsFound,
            ReasonOutsideComLib,
            AutoResumeNotPossible,
            ResumeNotAllowed,
            AutoDisconnectSuspendedNotPossible,
            ControllerNotFoundError,
            Timeout,
            PortClosedError,
        }
        #endregion
    }
}
