using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Standartkommunikation mit Geräten: C-Legacy, Bluetooth, Direktverkabelung, Simulation
    /// </summary>
    public class CLegDriver : StandardDriver
    {
        private const int CLEG_DRV_BUFF_SIZE = 4096;
        #region Private members
        /// <summary>
        /// Modus Dump aktiv oder nicht.
        /// </summary>
        private bool dumpMode = false;
        #endregion

        #region Constructor
        public CLegDriver() : base()
        {
        }
        #endregion

        #region Public methods and properties

        /// <summary>
        /// Enables or disables the opensense protocol.
        /// </summary>
        public bool CLegProtocolEnabled
        {
            get
            {
                bool enabled = false;
                // Protocol slot 2 is the CLegProtocol added in OnInitChannel. The getter reports
                // false while no channel is bound, such as during device search.
                if (Channel != null)
                {
                    enabled = Channel.Protocols[2].Enabled;
                }
                return enabled;
            }
            set
            {
                // With no bound channel, the value goes to every started channel of the container,
                // so the flag is already in place when one of them turns into the connection. Only
                // the bound-channel branch writes a log line.
                if (Channel != null)
                {
                    Channel.Protocols[2].Enabled = value;
                    StdLogFile.LogFile.Log("CP = " + value.ToString());
                }
                else
                {
                    foreach (Channel channel in ChannelContainer.Channels)
                    {
                        if (channel.Started == true)
                        {
                            channel.Protocols[2].Enabled = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables the opensense-dump protocol.
        /// </summary>
        public bool CLegDumpProtocolEnabled
        {
            get
            {
                bool enabled = false;
                if (Channel != null)
                {
                    enabled = Channel.Protocols[3].Enabled;
                }
                return enabled;
            }
            set
            {
                // Unlike CLegProtocolEnabled, this setter does nothing when no channel is bound.
                // Protocol slot 3 is the CLegDumpProtocol.
                if (Channel != null)
                {
                    Channel.Protocols[3].Enabled = value;
                }
            }
        }

        /// <summary>
        /// Im Dumpmodus (true) kann nur das Dump-Protocol, im Non-Dump-Modus 
        /// kann nur das OpenSense-Protocol verwendet werden!
        /// </summary>
        public bool DumpMode
        {
            get { return dumpMode; }
            set
            {
                // The field is set before the command goes out. sendCommand silently drops the
                // command while disconnected, so the flag can be true even though no dump command
                // reached the device.
                dumpMode = value;
                if (value == true)
                {
                    StartDump();
                }
                else
                {
                    StopDump();
                    StdLogFile.LogFile.Log("StopDump");
                }
            }
        }
        #endregion

        #region Override methods from Base Class

        #region StandardDriver

        /// <summary>
        /// Starte den StandardDriver
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Kommando an Receiver schicken mit Angabe, ob DeviceTimeout verlängert werden soll.
        /// </summary>
        /// <param name="data">das zu sendende Kommando</param>
        /// <param name="relaxedDeviceTo">true: verlänger den DeviceTimeout</param>
        public override void SendCmd(byte[] data, bool relaxedDeviceTo)
        {
            // Without the relaxed flag, the device timeout is left as it is and the command goes
            // out at once.
            if (relaxedDeviceTo == true)
            {
                // P10-55: für rr, rl und rh erhebliche Einlesezeitverlängerung
                if(!((data.Length == 3) && (data[2] == 0x6F) && (data[1] == 0x72)/*ror*/))
                {
                    // The "ror" command skips the relaxed timeout entirely. The three-byte rh, rl
                    // and rr commands get a fixed 10000 ms, and every other command gets the
                    // configured Lwl MaxCmdDelay.
                    if(((data.Length == 3) && (data[2] == 0x68) && (data[1] == 0x72)/*rh*/) || 
                        ((data.Length == 3) && (data[2] == 0x6C) && (data[1] == 0x72)/*rl*/) || 
                        ((data.Length == 3) && (data[2] == 0x72) && (data[1] == 0x72)/*rr*/))
                    {
                        RelaxedDeviceTimeout = 10000;
                    }
                    else
                    {
                        RelaxedDeviceTimeout = DeviceSettings.Timings.Lwl.MaxCmdDelay;
                    }
                    SetRelaxedDeviceTimeout();
                }
            }
            sendCommand(data);
        }

        /// <summary>
        /// Kommando an Receiver schicken (synchron) mit Angabe, ob DeviceTimeout verlängert werden soll.
        /// </summary>
        /// <param name="data">das zu sendende Kommando</param>
        /// <param name="timeout">Anzugebende Wartezeit von Sender bis Antwort empfangen wurde (in ms)</param>
        /// <returns>Empfangene Antwort</returns>
        public override byte[] SendCmdSync(byte[] data, uint timeout)
        {
            // The relaxed timeout is always active while waiting synchronously and is reset
            // afterwards. A null reply, meaning not connected, takes the same path.
            SetRelaxedDeviceTimeout();
            byte[] receiveData = sendCommandSync(data, timeout);
            ResetRelaxedDeviceTimeout();          
            return receiveData;
        }

        #endregion

        #region ProtocolHandling

        /// <summary>
        /// Ein Protocol vom Typ ProtocolEvent wurde Empfangen
        /// </summary>
        /// <param name="ev">kompletter Protocol</param>
        /// <returns>true / false</returns>
        protected override bool OnProtocolReceived(ProtocolEvent ev)
        {
            bool processed = false;
            // Dongle and dongle-status events are left to the base chain, and any other event type
            // stays unprocessed. CsErrorProtocolEvent is therefore not raised as ProtocolError by
            // this driver.
            if (ev is DongleProtocolEvent || ev is DongleStatusInfoProtocolEvent)
            {
                processed = base.OnProtocolReceived(ev);
            }
            else if (ev is StandardProtocolEvent)
            {
                // das abgespeicherte Datum auslesen
                MemoryStream Dat = ev.Data;

                BinaryReader b = new BinaryReader(Dat);

                // am Anfang beginnen
                b.BaseStream.Position = 0;

                // alle Daten auslesen
                String recev = System.Text.Encoding.GetEncoding("iso-8859-1").GetString(b.ReadBytes((int)Dat.Length));

                // wir brauchen das noch zum auspacken
                Byte[] data = new Byte[Dat.Length];

                b.BaseStream.Position = 0;
                data = b.ReadBytes((int)Dat.Length);
                // An empty protocol is reported as not processed.
                if (data.Length == 0)
                {
                    return processed;
                }
                // Only a leading 'V' counts as a version reply here, unlike the base class, which
                // checks against the configured device IDs. A non-matching ID is not reported
                // through VersionStringDoesNotMatchEvent.
                if (data[0] == (byte)'V')
                {
                    if (CompareDeviceId(recev))
                    {
                        versionStr = recev;
                        // The accepted version string decides which protocol is switched on:
                        // command mode enables slot 2, while dump mode enables slot 3 and re-sends
                        // the start-dump command.
                        if (dumpMode == false)
                        {
                            CLegProtocolEnabled = true;
                        }
                        else
                        {
                            CLegDumpProtocolEnabled = true;
                            StartDump();
                        }
                        // when we have to connect via dognle, we need this version string for
                        // device connection. Thus we create a DeviceConnectionState event.
                        if (connectionState == ConnectionState.Connecting
                            && connectingViaDongle == true)
                        {
                            Channel.ChannelStatusChange state = new Channel.ChannelStatusChange();
                            state.SourceStatus = DataSourceStatus.Ready;
                            // The status object built above is never passed on. Only ConnectionOK
                            // is fired.
                            base.fireConnectionState(Channel, DeviceConnectionState.Connected);
                        }
                        processed = true;
                    }
                }
                else if (Connected == true)
                {
                    // Any other reply is forwarded only while connected, and it also ends a
                    // pending relaxed timeout. Data received before the connection is up is
                    // dropped.
                    SendProtocolReceivedEvent(this, new ProtocolReceivedEventArgs(data));
                    ResetRelaxedDeviceTimeout();
                    processed = true;
                }

            }

            return processed;
        }

        #endregion
        #endregion

        #region Abstract methods from Base Class

        #region StandardDriver

        /// <summary>
        /// Send: Alive-Command to the receiver
        /// </summary>
        /// <param name="channel">Channel object</param>
        protected override void OnSendAliveCommand(Channel channel)
        {
            MELTAZA.PETS.OBDeviceRemoting.Protocol protocol = channel.Protocols[1];
            // While dump is active, the keep-alive is replaced by repeating the start-dump
            // command. That command is only sent once connected.
            if (CLegDumpProtocolEnabled == true)
            {
                StartDump();
                return;
            }
            if (protocol != null)
            {
                protocol.Send(aliveCmd,null);
                StdLogFile.LogFile.Log("a");
            }
        }

        /// <summary>
        /// Initialise the channel with the necessary channels (e.g. BlueToothProtocol).
        /// </summary>
        /// <param name="sender">Channel container, which holds the channels.</param>
        /// <param name="channel">Channel to initialise.</param>
        protected override void OnInitChannel(ChannelContainer sender, Channel channel)
        {
            // The order of adding fixes the protocol indices used throughout: slot 2 is
            // CLegProtocol and slot 3 is CLegDumpProtocol. Slots 0 and 1 come from the Bluetooth
            // driver's initialisation and the version protocol added next. Reordering these lines
            // breaks every Protocols[n] access.
            OnInitChannelBluetoothDriver(channel);

            CLegVersionProtocol versionProtocol = new CLegVersionProtocol();
            channel.Protocols.Add(versionProtocol);

            CLegProtocol cleg = new CLegProtocol();
            // Command and dump protocols start disabled and are enabled only after a matching
            // version string arrives.
            cleg.Enabled = false;
            channel.Protocols.Add(cleg);

            CLegDumpProtocol dump = new CLegDumpProtocol();
            dump.Enabled = false;
            channel.Protocols.Add(dump);

            channel.BufferSize = CLEG_DRV_BUFF_SIZE;
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Sende ein Kommando an den Receiver
        /// </summary>
        /// <param name="parameters">das zu sendende Kommando</param>
        private void sendCommand(byte[] parameters)
        {
            // Commands are dropped without error while disconnected or without a bound channel.
            if ((Connected == false) || (Channel == null))
            {
                return;
            }
            MemoryStream data = GetSendStream(parameters);
            Channel.Protocols[2].Send(data,null);
        }

        /// <summary>
        /// Sende ein Kommando an den Receiver synchron
        /// </summary>
        /// <param name="parameters">das zu sendende Kommando</param>
        /// <param name="timeout">Anzugebende Wartezeit von Sender bis Antwort empfangen wurde (in ms)</param>
        /// <returns>Empfangene Antwort</returns>
        private byte[] sendCommandSync(byte[] parameters, uint timeout)
        {
            if ((Connected == false) || (Channel == null))
            {
                return null;
            }
            MemoryStream data = GetSendStream(parameters);
            // This throws if slot 2 is not a CLegProtocol. A null return means not connected.
            return (Channel.Protocols[2] as CLegProtocol).SendSync(data, timeout);
        }
        
        /// <summary>
        /// Dump einschalten
        /// </summary>
        private void StartDump()
        {
            byte[] temp = new byte[2];
            temp[0] = 50;
            temp[1] = 27;
            sendCommand(temp);
        }

        /// <summary>
        /// Dump ausschalten
        /// </summary>
        private void StopDump()
        {
            byte[] temp = new byte[2];
            temp[0] = 50;
            temp[1] = 113;
            sendCommand(temp);
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// DeviceTimeout ist abgelaufen.
        /// </summary>
        /// <param name="sender">Auslöser</param>
        /// <param name="e">Ereignis</param>
        protected override void timerDeviceTimeout_Tick(object sender, EventArgs e)
        {
            // With connection monitoring on, a device timeout during dump disables the dump
            // protocol before the base class handles the timeout.
            if (dumpMode == true && DeviceSettings.ConnectionMonitoring == true)
            {
                CLegDumpProtocolEnabled = false;
            }
            base.timerDeviceTimeout_Tick(sender, e);
        }

        #endregion
    }
}
