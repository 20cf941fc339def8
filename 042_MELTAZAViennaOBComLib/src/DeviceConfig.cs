using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Operations for the internal communications timing of a specific device. 
    /// DO NOT USE this object.  It should only be used within this lib assembly.
    /// </summary>
    public class DeviceConfig
    {
        private StandardDriver driver;
        private DeviceTimingStruct timings;
        private string[] bluetoothName;
        private int[] bluetoothAssignedNum;
        /// <summary>
        /// Every member except the timing and Bluetooth arrays reads or writes the given driver
        /// directly, so the driver must not be null.
        /// </summary>
        public DeviceConfig(StandardDriver driver)
        {
            this.driver = driver;
            timings = new DeviceTimingStruct();
        }

        /// <summary>
        /// Gets the struct that holds the timing settings per connection medium. 
        /// </summary>
        public DeviceTimingStruct Timings
        {
            get { return timings; }
        }

        /// <summary>
        /// Gets and sets the device name (ex: ActiWatch_Greenwave)
        /// </summary>
        public string[] BluetoothIdString
        {
            // These arrays start out null until they are set, and they are returned without
            // copying.
            get { return this.bluetoothName; }
            set
            {
                this.bluetoothName = value;
            }
        }

        /// <summary>
        /// Gets and sets the number used to connect to device
        /// </summary>
        public int[] BluetoothAssignedNum
        {
            get { return this.bluetoothAssignedNum; }
            set
            {
                this.bluetoothAssignedNum = value;
            }
        }

        /// <summary>
        /// Gets and sets the device keep alive command (cannot be an empty string)
        /// </summary>
        public string AliveCmd
        {
            get
            {
                return this.driver.AliveCmd;
            }
            
            set
            {
                this.driver.AliveCmd = value; 
            }
        }

        /// <summary>
        /// Gets and sets whether the driver detects device timeouts automatically.
        /// Enabling it is ignored while connecting via the dongle with the DSR status line set.
        /// </summary>
        public bool ConnectionMonitoring
        {
            get
            {
                return driver.AutoDeviceTimeoutDetection;
            }
            set
            {
                // A request to enable monitoring is silently dropped when connecting through the
                // dongle with the DSR status line set. Disabling is always applied.
                if (value
                    && driver.ConnectingViaDongle && driver.DSRStausLine)
                {
                    return;
                }
                driver.AutoDeviceTimeoutDetection = value;
            }
        }

        /// <summary>
        /// Get/set bool-value if all products will be accepted
        /// </summary>
        public bool AcceptAllProducts
        {
            get{
                return driver.AcceptAll;
            }
            set{
                driver.AcceptAll = value;
            }
        }

        /// <summary>
        /// Gets and sets the device Id
        /// </summary>
        public string[] DeviceId
        {
            get { return driver.DeviceId; }
            set { driver.DeviceId = value; }
        }
    }

    /// <summary>
    /// The structure for defining timeouts for a single medium type. 
    /// </summary>
    public class DeviceTiming
    {
        /// <summary>
        /// All timing fields start at 0 here; nothing in this class fills in the DefaultSettings
        /// values.
        /// </summary>
        private int connectionTimeout;
        private int connectionTimeoutStartup;
        private int intervalAliveCmd;
        private int maxCmdDelay;

        /// <summary>
        /// Gets and sets the connection timeout in milliseconds
        /// </summary>
        public int ConnectionTimeout
        {
            get { return this.connectionTimeout; }
            set { this.connectionTimeout = value; }
        }

        /// <summary>
        /// Gets and sets the startup connection timeout in milliseconds
        /// </summary>
        public int ConnectionTimeoutStartup
        {
            get { return this.connectionTimeoutStartup; }
            set { this.connectionTimeoutStartup = value; }
        }

        /// <summary>
        /// Gets and sets the interval for sending the device settable alive command.
        /// </summary>
        public int IntervalAliveCmd
        {
            get { return this.intervalAliveCmd; }
            set { this.intervalAliveCmd = value; }
        }

        /// <summary>
        /// Gets and sets the maximum command delay time in milliseconds
        /// </summary>
        public int MaxCmdDelay
        {
            get { return this.maxCmdDelay; }
            set { this.maxCmdDelay = value; }
        }
    }

    /// <summary>
    /// This encapsulates both medium timing struct types. 
    /// </summary>
    public class DeviceTimingStruct
    {
        private DeviceTiming lwl;
        private DeviceTiming bluetooth;

        /// <summary>
        /// Internal so that only this assembly creates the pair; callers change the values through
        /// the returned objects.
        /// </summary>
        internal DeviceTimingStruct()
        {
            lwl = new DeviceTiming();
            bluetooth = new DeviceTiming();
        }

        /// <summary>
        /// Gets the Lwl timing struct
        /// </summary>
        public DeviceTiming Lwl
        {
            get { return this.lwl; }
        }

        /// <summary>
        /// Gets and Bluetooth timing struct
        /// </summary>
        public DeviceTiming Bluetooth
        {
            get { return this.bluetooth; }
        }
    }
}
