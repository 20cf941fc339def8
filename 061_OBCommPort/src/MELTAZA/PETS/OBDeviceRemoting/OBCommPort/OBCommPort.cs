using System;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace MELTAZA.PETS.OBDeviceRemoting.OBCommPort
{
	/// <summary>
	/// Implementation of a OBBinStreamController for comm ports.
	/// </summary>
	public class OBCommPort : OBBinStreamController
	{
        /// <summary>
        /// Class for port settings
        /// </summary>
        public class PortSettings
        {
            private SerialPort port;

            /// <summary>
            /// Standard constructor. 
            /// </summary>
            /// <remarks>
            /// Initializes port to COM1, baud rate to 9600, encoding to iso-8859-1, handshaking to none, 
            /// databits to 8, parity to none, stop bits to 1, DTR and RTS to enabled, 
            /// write timeout to 500 ms.
            /// </remarks>
            public PortSettings(SerialPort port)
            {
                // The settings hold no values of their own; every property reads and writes the
                // wrapped SerialPort directly.
                this.port = port;

                this.PortShortName = "COM1";
                this.Baudrate         = 9600;
                // ISO-8859-1 maps each byte 0x00–0xFF to exactly one character and back. This lets
                // port_DataReceived turn the string from ReadExisting into the original bytes,
                // e.g. 0xE9 → 'é' → 0xE9.
                port.Encoding         = System.Text.Encoding.GetEncoding("iso-8859-1");
                port.Handshake        = Handshake.None;
                port.DataBits         = 8;
                port.Parity           = Parity.None;
                port.StopBits         = StopBits.One;
                port.DtrEnable        = true;
                port.RtsEnable        = true;
                // A write taking longer than 500 ms throws TimeoutException, which OnSendBytes
                // catches and drops.
                port.WriteTimeout     = 500;
            }

            /// <summary>
            /// Port short name, e.g. COM1
            /// </summary>
            public string PortShortName
            {
                get
                {
                    return port.PortName;
                }
                set
                {
                    // SerialPort refuses a new name while the port is open, so set this before
                    // OnStart.
                    port.PortName = value;
                }
            }

            /// <summary>
            /// Port baud rate. 
            /// </summary>
            public int Baudrate
            {
                get
                {
                    return port.BaudRate;
                }
                set
                {
                  port.BaudRate = value;
                }
            }

            /// <summary>
            /// Port hanshake mode
            /// </summary>
            public Handshake Handshake
            {
                get
                {
                    return port.Handshake;
                }
                set
                {
                    port.Handshake = value;
                }
            }

            /// <summary>
            /// RTS Enable
            /// </summary>
            public bool RTS
            {
                get
                {
                    return port.RtsEnable;
                }
                set
                {
                    port.RtsEnable = value;
                }
            }

            /// <summary>
            /// DTR Enable
            /// </summary>
            public bool DTR
            {
                get
                {
                    return port.DtrEnable;
                }
                set
                {
                    port.DtrEnable = value;
                }
            }
        }
        private PortSettings settings;

        /// <summary>
        /// Port settings
        /// </summary>
        public PortSettings Settings
        {
            get
            {
                return settings;
            }
        }
        /// <summary>
        /// Snapshot of the DSR, CTS and CD input lines, filled by port_PinChanged. Every line
        /// setter raises Changed even when the value is the same; OnReceiveStatusInfo clears it.
        /// </summary>
        public class PortStatus1
        {
            public PortStatus1()
            {
            }
            public bool DSR
            {
                get
                {
                    return dsr;
                }
                set
                {
                    dsr = value;
                    changed = true;
                }
            }
            public bool CTS
            {
                get
                {
                    return cts;
                }
                set
                {
                    cts = value;
                    changed = true;
                }
            }
            public bool CD
            {
                get
                {
                    return cd;
                }
                set
                {
                    cd = value;
                    changed = true;
                }
            }
            public bool Changed
            {
                get
                {
                    return changed;
                }
                set
                {
                    changed = value;
                }
            }
            /// <summary>
            /// Starts as unchanged with all lines true. Nothing is reported, and the values are not
            /// the real levels, until the first pin event arrives.
            /// </summary>
            private bool changed = false;
            private bool dsr = true;
            private bool cts = true;
            private bool cd = true;
        } private PortStatus1 portLines;

        /// <summary>
        /// Valid windows handle (variable wins) 
        /// to be uses as destination for the win messages      
        /// </summary>
        public IntPtr WinHandle
        {
            get
            {
                return winHandle;
            }
            set
            {
                winHandle = value;
            }
        }
        private IntPtr winHandle = IntPtr.Zero;

        /// <summary>
        /// Window message for notifications  
        /// typically a user message + a incrementing 
        /// index value for the virutal data source, 
        /// i.e. comm ports in this case. 
        /// </summary>
        public uint WinMsg
        {
            get
            {
                return winMsg;
            }
            set
            {
                winMsg = value;
            }
        }
        private uint winMsg;

        /// <summary>
        /// Created by the field initializer, so it exists before the constructor hands it to
        /// PortSettings.
        /// </summary>
        private SerialPort port = new SerialPort();

        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr 	lParam); 
       
        
        //---------------------------------------------------------

        
        /// <summary>
        /// Standard constructor
        /// </summary>
        public OBCommPort()
		{

            settings = new PortSettings(port);
            portLines = new PortStatus1();

            // SerialPort raises both events on its own worker thread, not on the UI thread.
            port.PinChanged += new SerialPinChangedEventHandler(port_PinChanged);
            port.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
        }
       
        /// <summary>
        /// Handles received serial data: 
        /// - notify observers after received data has been processed 
        /// - post message to registered window
        /// </summary>
        /// <param name="sender">Sender is instance of <see cref="System.IO.Ports.SerialPort"/> class</param>
        /// <param name="e">Standard (empty) class instance, not used here </param>
        /// <remarks>
        /// Executed by thread of SerialPort class
        /// </remarks>
        private void port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            // The event can arrive with nothing left to read; in that case only the window message
            // is posted.
            uint len = (uint)port.BytesToRead;

            if (len > 0)
            {
                string str = port.ReadExisting();

                
                // Uses the same single-byte encoding as the port, so the byte count equals the
                // number of characters read.
                byte[] data = System.Text.Encoding.GetEncoding( "iso-8859-1" ).GetBytes(str);
                

                len = (uint)data.Length;

                // handles bytes received and starts notification of observers
                ProcessData(data, len);
            }
            // PostMessage queues the message and returns at once. wParam and lParam are zero, so
            // the window can tell ports apart only by the message number.
            PostWindowMessage();
        }

        /// <summary>
        /// Line change events handler registered to port
        /// </summary>
        private void port_PinChanged( object sender, System.IO.Ports.SerialPinChangedEventArgs e )
        {
            // Ring and Break events fall through and change nothing.
            if (e.EventType == SerialPinChange.DsrChanged)
            {
                // Stores the current line level rather than toggling it, so the next event for a
                // line corrects a missed one.
                portLines.DSR = port.DsrHolding;
            }
            else if (e.EventType == SerialPinChange.CtsChanged)
            {
                portLines.CTS = port.CtsHolding;
            }
            else if (  e.EventType == SerialPinChange.CDChanged)
            {
                portLines.CD = port.CDHolding;
            }

            return;

        }

        /// <summary>
        /// Closes port intern. 
        /// CAUTION : call <see cref="CloseDevice"/> !
        /// </summary>
        protected override void OnInternalClose()
        {
            // Pending input (if any, see OnStart) is discarded and the call then blocks for one
            // second. A port that is not open is neither closed nor logged.
            if (port.IsOpen)
            {
                if (port.BytesToRead > 0)
                {
                    port.ReadExisting();
                }
                port.Close();
                System.Threading.Thread.Sleep(1000);
                // line count
                MELTAZA.Vienna.OBComLib.Common.StdLogFile.LogFile.Log("Close: " + port.PortName);
            }
        }

        /// <summary>
        /// Receives data from port
        /// </summary>
        /// Caution : on Windows not the method of the comm port, NOT USED! 
        /// <param name="bytes">Pointer to where incoming bytes are stored</param>
        /// <param name="uiSize">Number of bytes received</param>
        /// <returns>True if all ok, false if no data available</returns>
        protected override bool OnReceiveBytes(out byte[] bytes, out uint uiSize)
        {
            // On Windows this always reports no data; received bytes reach observers through
            // ProcessData in port_DataReceived instead. Mono's SerialPort never raises
            // DataReceived, so there the bytes are read by this poll of the controller's thread.
            bool ret = false;
            bytes = null;
            uiSize = 0;
            if (Type.GetType("Mono.Runtime") != null && port.IsOpen && port.BytesToRead > 0)
            {
                bytes = new byte[port.BytesToRead];
                uiSize = (uint)port.Read(bytes, 0, bytes.Length);
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Checks if line has changed -> inform observers via return value
        /// </summary>
        /// <param name="statusInfo">Pointer to status info which is given to observers</param>
        /// <returns>True if commport line has changed, false is nothing has happened</returns>
        protected override bool OnReceiveStatusInfo(out object statusInfo)
        {

                bool ret = false;

                statusInfo = null;
                // check for uncall status change


                if (portLines.Changed)
                {
                    // Cleared before returning, so a burst of pin changes is reported once.
                    // statusInfo is the live PortStatus1 instance, so later pin events change what
                    // observers hold.
                    portLines.Changed = false;
                    statusInfo = portLines;
                    ret = true;
                }

                return ret;
        }

        private static object locker = new object();

        /// <summary>
        /// Called by the controller : data has to be sent to the port
        /// </summary>
        /// <param name="bytes">Pointer to data bytes to be sent</param>
        /// <param name="uiSize">Numbers of bytes to be sent</param>
        /// <param name="info">Pointer to info data</param>
        public override void OnSendBytes(byte[] bytes, uint uiSize, object info)
        {
            // write data to port 

            if (info is DTRCtrlCmdTag) 
            {
                // A line command needs exactly one byte; any other size is ignored without error.
                // 0x00 sets DtrEnable, 0x01 clears it, and any other value leaves the line
                // unchanged.
                if (uiSize != 1)
                {
                    return;
                }

                if (bytes[0] == 0x00)
                {
                    //true:High
                    port.DtrEnable = true;
                }
                else if (bytes[0] == 0x01)
                {
                    //false:Low
                    port.DtrEnable = false;
                }
            }
            else if (info is RTSCtrlCmdTag)
            {
                // Same rules as for DTR: exactly one byte, 0x00 sets RtsEnable, 0x01 clears it,
                // other values are ignored.
                if (uiSize != 1)
                {
                    return;
                }

                if (bytes[0] == 0x00)
                {
                    //true:High
                    port.RtsEnable = true;
                }
                else if (bytes[0] == 0x01)
                {
                    //false:Low
                    port.RtsEnable = false;
                }
            }
            else
            {
                
                // Any other info, including null or CmdTag, sends the bytes as data, and uiSize
                // must not exceed bytes.Length. A timeout is swallowed, possibly after part of the
                // data was written. Other exceptions, such as writing to a closed port, propagate
                // to the caller.
                try
                {
                    port.Write(bytes, 0, (int)uiSize);
          
                }
                catch (TimeoutException)
                {
                }
            }
        
        }


        /// <summary>
        /// Opens port if not already opened
        /// Called after successfull setting the configuration
        /// </summary>
        protected override void OnStart()
        {
            // log line count
            MELTAZA.Vienna.OBComLib.Common.StdLogFile.LogFile.Log("Open s: " + port.PortName);
            // Throws if the port is missing or already in use. On success, the bytes already
            // buffered at open are discarded (only when there are some: Mono's ReadExisting waits
            // for data when there is none).
            port.Open();
            if (port.BytesToRead > 0)
            {
                port.ReadExisting();
            }
            // log line count
            MELTAZA.Vienna.OBComLib.Common.StdLogFile.LogFile.Log("Open e: " + port.PortName);
        }

        /// <summary>
        /// Called after successful stop command
        /// </summary>
        protected override void OnStop()
        {}

        /// <summary>
        /// called after successfull suspend
        /// </summary>
        protected override void OnSuspend()
        {}

        /// <summary>
        /// Closes comm ports if still open
        /// </summary>
        public override void CleanUp()
        {

            // Close is permitted on a port that is already closed. The port is released before the
            // base cleanup runs.
            port.Close();
            port.Dispose();

            base.CleanUp();
        }

        /// <summary>
        /// Sends win message (variable winMsg) 
        /// to registered window handle (variable winHandle)
        /// </summary>
        protected void PostWindowMessage()
        {
            // A zero handle disables notifications.
            if (winHandle != IntPtr.Zero)
            {
                PostMessage(winHandle, winMsg, IntPtr.Zero, IntPtr.Zero);
            }
        }
	}

    /// <summary>
    /// Dummy non-serializeable struct for DTR ctrl command
    /// </summary>
    public class DTRCtrlCmdTag
    {

        /// <summary>
        /// Standard constructor
        /// </summary>
        public DTRCtrlCmdTag() { }
    }

    /// <summary>
    /// Dummy non-serializeable struct for RTS ctrl command
    /// </summary>
    public class RTSCtrlCmdTag
    {

        /// <summary>
        /// Standard constructor
        /// </summary>
        public RTSCtrlCmdTag() { }
    }

    /// <summary>
    /// Dummy non-serializeable struct for cmd
    /// </summary>
    public class CmdTag
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public CmdTag() { }
    }

}
