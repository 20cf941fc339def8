namespace MELTAZA.PETS.OBDeviceRemoting.OBCommPort
{
    using System;
    using System.IO.Ports;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// Class for initializing serial COM ports
    /// </summary>
    [ToolboxBitmap(typeof(global::ResourceFinder), "OBCommPort.cube_molecule_view.png")]
    public class OBCommBusInitializer : Component
    {
        /// <summary>
        /// Configure port. Called by initialization method
        /// </summary>
        public event ConfigPort OnConfigPort;

        /// <summary>
        /// Baud rate of the serial comm ports
        /// </summary>
        public uint BaudRate
        {
            get
            {
                return BaudRate_;
            }
            set
            {
                BaudRate_ = value;
            }
        }
        /// <summary>
        /// Copied into each port's settings by Init, so changing it afterwards leaves ports that
        /// already exist unchanged.
        /// </summary>
        private uint BaudRate_ = 115200;
        /// <summary>
        /// RTS hand shake option
        /// </summary>
        public Handshake Handshake
        {
            get
            {
                return handshake;
            }
            set
            {
                handshake = value;
            }
        }
        /// <summary>
        /// Defaults to Handshake.None, which is the enum's zero value.
        /// </summary>
        private Handshake handshake;
        /// <summary>
        /// RTS signal state at open
        /// </summary>
        public bool RtsEnabled
        {
            get
            {
                return rtsEnabled;
            }
            set
            {
                rtsEnabled = value;
            }
        }
        /// <summary>
        /// Like the other settings, this is read only when Init builds a port.
        /// </summary>
        private bool rtsEnabled = true;
        /// <summary>
        /// DTR signal state at open
        /// </summary>
        public bool DtrEnabled
        {
            get
            {
                return dtrEnabled;
            }
            set
            {
                dtrEnabled = value;
            }
        }
        private bool dtrEnabled = true;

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
        /// <summary>
        /// Zero means the ports that Init creates post no window messages.
        /// </summary>
        private IntPtr winHandle = IntPtr.Zero;
      
        //---------------------------------------------------------

        private uint winMsg;
        /// <summary>
        /// Holds the child components created in InitializeComponent; they are disposed with this
        /// component.
        /// </summary>
        private System.ComponentModel.IContainer components;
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

        private ChannelContainer ChannelContainer_;
        /// <summary>
        /// Channel container
        /// </summary>
        public ChannelContainer ChannelContainer
        {
            get
            {
                return ChannelContainer_;
            }
            set
            {
                // remove container handler

                if (ChannelContainer_ != null)
                {

                    // Unsubscribe from the previous container first so that only the current one
                    // triggers Init. Assigning the same container again leaves exactly one
                    // subscription.
                    ChannelContainer_.OnChannelContainerStarting -= new OnChannelContainerStarted(ChannelContainer__OnChannelContainerStarting);

                }

                // Null is allowed and simply detaches the initializer from any container.
                ChannelContainer_ = value;

                // add container handler

                if (ChannelContainer_ != null)
                {

                    ChannelContainer_.OnChannelContainerStarting += new OnChannelContainerStarted(ChannelContainer__OnChannelContainerStarting);

                }

            }
        }

        /// <summary>
        /// Initializes channels and channel container
        /// </summary>
        /// <param name="container">Channel container to which comm ports are added</param>
        public void Init(ChannelContainer container)
        {
            // Each call enumerates the ports again and appends channels without clearing the
            // container, so a second call adds another channel per port. On an unsupported OS, or
            // when no ports are found, nothing is added.
            SerialPortEnum serialPortEnum = new SerialPortEnum();

            foreach (SerInfo serInfo in serialPortEnum.DeviceInfos)
            {
                // A stand-in (see DeviceLinkStandIn) takes the place of the comm port in its
                // channel.
                if (serInfo.StandIn != null)
                {
                    Channel standInChannel = new Channel();
                    standInChannel.Source = serInfo.StandIn;
                    container.Channels.Add(standInChannel);
                    continue;
                }

                OBCommPort commPort = new OBCommPort();

                commPort.Settings.PortShortName = serInfo.strPortName;
                commPort.Settings.Baudrate = (int)BaudRate_;
                commPort.Settings.Handshake = handshake;
                commPort.Settings.DTR = dtrEnabled;
                commPort.Settings.RTS = rtsEnabled;
                // All ports share one window handle and one message number. OnConfigPort can set
                // distinct values per port.
                commPort.WinHandle = winHandle;
                commPort.WinMsg = winMsg;

                Channel channel = new Channel();
                channel.Source = commPort;
                // Name and settings are set before the handler runs, so OnConfigPort sees them and
                // may override any of them.
                commPort.Name = serInfo.strFriendlyName;

                // The handler runs before the channel is added, so its changes are already in
                // place when the container receives the channel.
                if (OnConfigPort != null)
                {
                    // configure port using event handler
                    OnConfigPort(this, channel, commPort, serInfo);
                }

                // add (configured) channel to channel container
                container.Channels.Add(channel);
            }
        }

        /// <summary>
        /// Ports are enumerated each time the attached container starts, against whichever
        /// container is assigned at that moment.
        /// </summary>
        private void ChannelContainer__OnChannelContainerStarting()
        {
            Init(ChannelContainer_);
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <remarks>
        /// Standard C# component stuff
        /// </remarks>
        public OBCommBusInitializer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with container
        /// </summary>
        /// <param name="container">Container for this component</param>
        /// <remarks>
        /// Standard C# component stuff
        /// </remarks>
        public OBCommBusInitializer(System.ComponentModel.IContainer container)
        {
            // Adding this component to the container lets the container dispose it along with its
            // other components.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Disposes resources
        /// </summary>
        /// <param name="disposing"></param>
        /// <remarks>
        /// Standard C# component stuff
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Child components are released only on explicit disposal, never from a finalizer.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes components. 
        /// Required method for designer support - do not change the contents of this method!
        /// </summary>
        /// <remarks>
        /// Standard C# designer stuff
        /// </remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }
}
