using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.PETS.OBDeviceRemoting.OBCommPort;
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
	/// <summary>
	/// Standardkommunikation: C-Legacy via Kabel, Bluetooth, Direktverkabelung.
	/// </summary>
    public class StandardDriver : OBBluetoothDriver
    {
        // Standardbuffergröße für Driver im SD-Mode (5000 Byte)
        protected const int STD_DRV_BUFF_SIZE = 5000;
        /// <summary>
        /// Versionstring des gefundenen Gerätes (z.B. PTS1/x/x;V:x.x Build xxx;Bl:x.x Build xxx)
        /// </summary>
        protected string versionStr = "000,0.0.0";
        /// <summary>
        /// OnDeviceFound
        /// </summary>
        public event EventHandler DeviceFound;
        /// <summary>
        /// OnDeviceTimeout
        /// </summary>
        public event EventHandler DeviceTimeoutEvent;
        /// <summary>
        /// OnProtocolError
        /// </summary>
        public event EventHandler ProtocolError;
        /// <summary>
        /// Event: Wenn die Versionsstring nicht zu unseren Geräten gehört
        /// </summary>
        public event ProtocolReceivedEventHandler VersionStringDoesNotMatchEvent;
        /// <summary>
        /// Specail Dump handler
        /// </summary>
        public SpecialDumpProtocolEventHandler SpecialDumpEventDelegate = null;
        /// <summary>
        /// Gerätekennung
        /// erlaubte Gerätekennungen
        /// </summary>
        protected string[] deviceId = new string[] {"v001-1"};
        /// <summary>
        /// Lebenszeichen an Gerät senden ?
        /// </summary>
        protected string aliveCmd = null;
        /// <summary>
        /// accept all device id's.
        /// accept all incoming device ID's, if true.
        /// </summary>
        protected bool acceptAll = false;
        /// <summary>
        /// forward the version string of a device ?
        /// If we got a version string that matches one of our versions, then by default
        /// we don't forward it to our caller. 
        /// E.g.: on connection setup we use protocol 1 for searching devices. On incoming
        /// versionstring we switch to protocol 2 (OpenSense) and discard the versionstring.
        /// </summary>
        protected bool forwardVersionStr = false;
        /// <summary>
        /// We accept the 1st incoming protocol only. 
        /// Furhter ones are discarded.
        /// </summary>
        protected bool dumpDirectRecieve = true;
        /// <summary>
        /// Needed for heartbeat to control OB
        /// </summary>
        static byte[] heartBeat = null;

        #region Constructor

        public StandardDriver() : base()
        {
            // Both values are in milliseconds, as the DeviceTimeout of 10000 used for long reads
            // suggests.
            SearchInterval = 350;
            DeviceTimeout = 700;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Product version of the receiver (only available after connection set up)
        /// </summary>
        public string ProductVersion
        {
            get { return versionStr; }
        }

        /// <summary>
        /// Alive-Command, welches Receiver in regelmäßigen Zeitabständen empfängt
        /// </summary>
        public string AliveCmd
        {
            get { return aliveCmd; }
            set { aliveCmd = value; }
        }

        /// <summary>
        /// Erlaubte Gerätekennung(en)
        /// </summary>
        public string[] DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        /// <summary>
        /// accept all device id's.
        /// accept all incoming device ID's, if true.
        /// </summary>
        public bool AcceptAll
        {
            get { return acceptAll; }
            set { acceptAll = value; }
        }

        /// <summary>
        /// if false, observation of LifeSign ist true.
        /// </summary>
        public bool LifeSignObservation
        {
            set
            {
                // when Channel is null it means, that we're doing the device search.
                if (Channel != null)
                {
                    // The value goes only to the bound channel. During search, every channel of
                    // the container is set instead.
                    Channel.Source.LifeSignObservation = value;
                }
                else
                {
                    foreach (Channel channel in ChannelContainer.Channels)
                    {
                        channel.Source.LifeSignObservation = value;
                    }
                }
            }
        }

        /// <summary>
        /// Dump protocols returns the queue with all pending protocols.
        /// </summary>
        public Queue DumpProtocols
        {
            get
            {
                Queue res = null;

                // The queue is only exposed when direct receive is off, because otherwise the
                // protocols are delivered at once. The getter returns null without a bound
                // channel.
                if (dumpDirectRecieve == false
                    && Channel != null)
                {
                    res = Channel.DumpProtocols;
                }
                return res;
            }
        }

        /// <summary>
        /// forward the version string of a device ?
        /// If we got a version string that matches one of our versions, then by default
        /// we don't forward it to our caller. 
        /// E.g.: on connection setup we use protocol 1 for searching devices. On incoming
        /// versionstring we switch to protocol 2 (OpenSense) and discard the versionstring.
        /// </summary>
        public bool ForwardVersionStr
        {
            get { return forwardVersionStr; }
            set { forwardVersionStr = value; }
        }

        /// <summary>
        /// We accept the 1st incoming protocol only. 
        /// Furhter ones are discarded.
        /// </summary>
        public bool DumpDirectReceive
        {
            get { return dumpDirectRecieve; }
            set { dumpDirectRecieve = value; }
        }

        /// <summary>
        /// This is really a sick hack. When connected I change the size of the Protocol
        /// back to 32 Bytes. This is necessary, because the MD has a hardcoded buffer of
        /// 32 Bytes and behaves strangely especially on p11 commands.
        /// </summary>
        /// <param name="newState"></param>
        protected override void SetConnectionState(ConnectionState newState)
        {
            // The base class updates connectionState first, so the check below sees the new state.
            // Slot 1 is limited to 32 bytes in every state except Connected, where 254 bytes are
            // allowed.
            base.SetConnectionState (newState);
            // A container that has stopped has cleared its channels' protocols before it reports
            // the lost device.
            if (Channel != null && Channel.Protocols.Count > 1)
            {
                if (connectionState != ConnectionState.Connected)
                {
                    if (Channel.Protocols[1] is StandardProtocol)
                    {
                        ((StandardProtocol) Channel.Protocols[1]).MaxProtocolSize = 32;
                    }
                }
                else if (Channel.Protocols[1] is StandardProtocol)
                {
                    ((StandardProtocol) Channel.Protocols[1]).MaxProtocolSize = 254;
                }
            }
        }

        /// <summary>
        /// Set Bluetooth Heartbeat cmd on Receiver side.
        /// </summary>
        public byte[] HeartbeatCmd
        {
            // The backing field is static, so setting it on one driver changes the heartbeat of
            // every driver instance.
            set { heartBeat = value; }
            get { return heartBeat; }
        }
        #endregion

        #region Override methods from Base Class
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
        public virtual void SendCmd(byte[] data, bool relaxedDeviceTo)
        {
            if (relaxedDeviceTo == true)
            {
                SetRelaxedDeviceTimeout();
            }
            sendCommand(data);
        }

        /// <summary>
        /// Send cmd to device by using SendRaw.
        /// </summary>
        /// <param name="data">to send</param>
        /// <param name="relaxedDeviceTo">relaxed timeout</param>
        public virtual void SendCmdRaw(byte[] data, bool relaxedDeviceTo)
        {
            if (relaxedDeviceTo == true)
            {
                SetRelaxedDeviceTimeout();
            }
            sendCommandRaw(data);
        }

        /// <summary>
        /// Kommando an Receiver schicken (synchron) mit Angabe, ob DeviceTimeout verlängert werden soll.
        /// </summary>
        /// <param name="data">das zu sendende Kommando</param>
        /// <param name="timeout">Anzugebende Wartezeit von Sender bis Antwort empfangen wurde (in ms)</param>
        /// <returns>Empfangene Antwort</returns>

        public virtual byte[] SendCmdSync(byte[] data, uint timeout)
        {
            SetRelaxedDeviceTimeout();
            byte[] receiveData = sendCommandSync(data, timeout);
            ResetRelaxedDeviceTimeout();            
            return receiveData;
        }

        /// <summary>
        /// Send cmd to device by using SendRaw.
        /// </summary>
        /// <param name="data">to send</param>
        /// <param name="timeout">timeout</param>
        /// <returns>received answer</returns>
        public virtual byte[] SendCmdSyncRaw(byte[] data, uint timeout)
        {
            SetRelaxedDeviceTimeout();
            byte[] receiveData = sendCommandSyncRaw(data, timeout);
            ResetRelaxedDeviceTimeout();            
            return receiveData;
        }

        /// <summary>
        /// Set the max protocol size for the special device search. This
        /// avoids searching for command responses and should result in a
        /// faster scan.
        /// </summary>
        public void SetMaxProtoSizeDeviceSearch()
        {
            foreach (Channel ch in ChannelContainer.Channels)
            {
                foreach (Protocol prot in ch.Protocols)
                {
                    // Switching size limits also clears each channel's receive buffer and partial
                    // protocol, so data received before the switch is discarded.
                    prot.MaxProtocolSize = prot.MaxProtSizeDeviceSearch;
                }
                ch.ResetReceiveAndProtocol();
            }
        }

        /// <summary>
        /// Set the max protocol size for the connected state.
        /// </summary>
        public void SetMaxProtocolSizeConnected()
        {
            foreach (Channel ch in ChannelContainer.Channels)
            {
                foreach (Protocol prot in ch.Protocols)
                {
                    prot.MaxProtocolSize = prot.MaxProtSizeConnected;
                }
                ch.ResetReceiveAndProtocol();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Change the baudrate, but only if we're connecting directly
        /// via RS232 or USB and we're allready connected.
        /// </summary>
        /// <param name="newBaudeRate"></param>
        public void ChangeBaudrate(int newBaudeRate)
        {
            // The cast assumes the source is an OBCommPort. Calls made via dongle, without a
            // channel or before the connection is up are ignored.
            if ((connectingViaDongle == false) && (Channel != null) && (connectionState == ConnectionState.Connected))
            {
                ((MELTAZA.PETS.OBDeviceRemoting.OBCommPort.OBCommPort) Channel.Source).Settings.Baudrate = newBaudeRate;
            }
        }

        /// <summary>
        /// ResetBuffer: reset buffer (if we got a buffer overflow, this function might be usefull).
        /// </summary>
        public void ResetBuffer()
        {
            if (Channel != null)
            {
                Channel.ResetReceiveAndProtocol();
            }
        }

        /// <summary>
        /// send bytes direct to OB.
        /// </summary>
        /// <param name="data">Bytes to send</param>
        public void SendDirect(byte[] data)
        {
            if (Channel != null)
            {
                ((OBBinStreamController)Channel.Source).OnSendBytes(data, (uint)data.Length, null );
            }
        }

        /// <summary>
        /// Received protocol from OB
        /// </summary>
        /// <param name="ev">Received protocol</param>
        protected override bool OnProtocolReceived(ProtocolEvent ev)
        {
            bool processed = false;
            if (ev is StandardProtocolEvent)
            {
                #region Versionsstring empfangen (Device search reply)
                // das abgespeicherte Datum auslesen
                MemoryStream Dat = ev.Data;

                // we  do not use the Default encoding or Unicode, because they do not
                // allow to convert some extra characters like the German "Umlaute".
                // E.g.: "Kühlfühler" will be converted to "KÃ¼hlfÃ¼hler"
                // or "?????f?hler".
                // The incoming MemoryStream data is a Latin1 (aka. iso-8859-1) 
                // encoded string.
                BinaryReader b = new BinaryReader(Dat);
                // The stream is read twice, once as a Latin-1 string for the ID check and once as
                // raw bytes for the event, so the position is rewound before each read.
                b.BaseStream.Position = 0;
                string recev = System.Text.Encoding.GetEncoding("iso-8859-1").GetString(b.ReadBytes((int)(Dat.Length)));
                // wir brauchen das noch zum auspacken
                Byte[] data = new Byte[Dat.Length];

                b.BaseStream.Position = 0;
                data = b.ReadBytes((int)(Dat.Length));
                if (data.Length == 0)
                {
                    return processed;
                }
                // The first byte filters version replies from command replies. It must pass before
                // the ID prefix comparison.
                if (CheckVersionHeader(data[0]) == true)
                {
                    if (CompareDeviceId(recev) == true)
                    {
                        versionStr = recev;
                        processed = true;
                        // when we have to connect via dognle, we need this version string for
                        // device connection. Thus we create a DeviceConnectionState event.
                        if (connectionState == ConnectionState.Connecting
                            && connectingViaDongle == true)
                        {
                            Channel.ChannelStatusChange state = new Channel.ChannelStatusChange();
                            state.SourceStatus = DataSourceStatus.Ready;
                            base.fireConnectionState(Channel, DeviceConnectionState.Connected);
                        }
                    }
                    else
                    {
                        // A non-matching string with a valid header is reported through this event
                        // and is not processed.
                        SendVersionStringDoesNotMatch(this, new ProtocolReceivedEventArgs(data));
                    }
                    // The version string is forwarded whether or not the ID matched.
                    if (forwardVersionStr == true)
                    {
                        SendProtocolReceivedEvent(this, new ProtocolReceivedEventArgs(data));
                    }
                }
                else if (Connected == true)
                {
                    SendProtocolReceivedEvent(this, new ProtocolReceivedEventArgs(data));
                    ResetRelaxedDeviceTimeout();
                    processed = true;
                }
                #endregion
            }
            else if (ev is CsErrorProtocolEvent)
            {
                if (ProtocolError != null)
                {
                    ProtocolError(this, new System.EventArgs());
                }
            }
            else
            {
                // Event types other than StandardProtocolEvent and CsErrorProtocolEvent go to the
                // base driver. A CsErrorProtocolEvent always returns false.
                processed = base.OnProtocolReceived (ev);
            }

            return processed;
        }

        /// <summary>
        /// Send alive command.
        /// </summary>
        /// <param name="channel">Channel instance.</param>
        protected override void OnSendAliveCommand(Channel channel)
        {
            // if we do the connect with dongle, we have to poll for dsr.
            if (ConnectingViaDongle == true
                && DSRStausLine == true)
            {
                return;
            }
            MELTAZA.PETS.OBDeviceRemoting.Protocol protocol = channel.Protocols[1];
            if (protocol != null)
            {
                // The heartbeat replaces aliveCmd only when it is non-empty and the connection is
                // up. Otherwise aliveCmd is sent, and it may be null.
                if (heartBeat != null
                    && heartBeat.Length > 0
                    && connectionState == ConnectionState.Connected
                    )
                {
                    protocol.Send(heartBeat,null);
                }
                else
                {
                    protocol.Send(aliveCmd,null);
                }
                if (ConnectionState != ConnectionState.Connected)
                {
                    StdLogFile.LogFile.Log("a (" + channel.Source.Name);
                }
            }
        }

        /// <summary>
        /// Initialise the channel with the necessary channels (e.g. BlueToothProtocol).
        /// </summary>
        /// <param name="sender">Channel container, which holds the channels.</param>
        /// <param name="channel">Channel to initialise.</param>
        protected override void OnInitChannel(ChannelContainer sender, Channel channel)
        {
            base.OnInitChannel(sender, channel);
            StandardProtocol std = new StandardProtocol();
            // The setting is copied when the channel is created, so changing DumpDirectReceive
            // later does not reach existing protocols.
            std.DumpDirectReceive = dumpDirectRecieve;
            channel.Protocols.Add((Protocol)std);
            channel.BufferSize = STD_DRV_BUFF_SIZE;
            if (SpecialDumpEventDelegate != null)
            {
                // The delegate is attached only to channels initialised after it was assigned.
                channel.SpecialDumpProtocolEvent += SpecialDumpEventDelegate;
            }
        }

        /// <summary>
        /// Sende ein Kommando an den Receiver
        /// </summary>
        /// <param name="parameters">das zu sendende Kommando</param>
        private void sendCommand(byte[] parameters)
        {
            if ((Connected == false) || (Channel == null))
            {
                return;
            }
            MemoryStream data = GetSendStream(parameters);
            Channel.Protocols[1].Send(data,null);
        }

        /// <summary>
        /// Send a command to the receiver using ComAux1 functions.
        /// </summary>
        /// <param name="parameters">parameters</param>
        private void sendCommandRaw(byte[] parameters)
        {
            if ((Connected == false) || (Channel == null))
            {
                return;
            }
            MemoryStream data = GetSendStream(parameters);
            Channel.Protocols[1].SendRaw(data, null);
        }

        /// <summary>
        /// Sende ein Kommando an den Receiver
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
            // This throws if slot 1 is not a StandardProtocol.
            return (Channel.Protocols[1] as StandardProtocol).SendSync(data, timeout);
        }

        /// <summary>
        /// Send a command to the receiver using ComAux1 functions.
        /// </summary>
        /// <param name="parameters">parameters</param>
        /// <param name="timeout">timeout</param>
        /// <returns>received data from Endegrätesteuerung.</returns>
        private byte[] sendCommandSyncRaw(byte[] parameters, uint timeout)
        {
            if ((Connected == false) || (Channel == null))
            {
                return null;
            }
            MemoryStream data = GetSendStream(parameters);
            return (Channel.Protocols[1] as StandardProtocol).SendSyncRaw(data, timeout);
        }

        /// <summary>
        /// Erzeugt aus einem Array vom Typ byte einen Memorystream
        /// </summary>
        /// <param name="data">das zu sendende Kommando</param>
        /// <returns>Memorystream</returns>
        protected MemoryStream GetSendStream(byte[] data)
        {
            // The stream is returned with its position at the end, after the written bytes. Null
            // data throws.
            MemoryStream sdat = new MemoryStream();
            BinaryWriter b = new BinaryWriter(sdat);

            // Bytes schreiben
            for(int i = 0; i < data.Length ; i++)
            {
                b.Write(data[i]);
            }

            return sdat;
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Versionsstring empfangen und sonst keine Probleme
        /// <returns>true wenn appropriate delegate is true. False otherwise.</returns>
        /// </summary>
        protected bool SendDeviceFoundEvent(object sender, EventArgs e)
        {
            bool retVal = false;
            if (DeviceFound != null)
            {
                DeviceFound(sender, e);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Vergleiche nun empfangene DeviceId mit erlaubten Device IDs
        /// </summary>
        /// <param name="deviceId">empfangene Device ID</param>
        /// <returns>true / false</returns>
        protected bool CompareDeviceId(string deviceId)
        {
            bool retValue = false;
            if (acceptAll == true)
            {
                retValue = true;
            }
            else
            {
                // Matching is a case-sensitive prefix test against DeviceSettings.DeviceId, not
                // against the deviceId field. For example, with the ID "v001-1" the reply
                // "v001-1;V:2.0" matches.
                foreach (string s in DeviceSettings.DeviceId)
                {
                    if ((deviceId.Length >= s.Length) && (deviceId.Substring(0, s.Length) == s))
                    {
                        retValue = true;
                        break;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Überprüfe den Versionsstring auf erlaubte Charcaters.
        /// </summary>
        /// <param name="b">erster Character des empfangenen Strings</param>
        /// <returns>true / false</returns>
        protected bool CheckVersionHeader(byte b)
        {
            bool retVal = false;
            if (AcceptAll == true)
            {
                // With AcceptAll set, a header byte of '0' to '9' (48 to 57), 'V' or 'v' is
                // accepted.
                if (((b >= 48) && (b <= 57)) || ((b == 'V') || (b == 'v')))
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }
            else
            {
                foreach (string s in DeviceSettings.DeviceId)
                {
                    // Only the first character of each configured ID is compared. An empty ID
                    // string throws here.
                    if (Convert.ToByte(s[0]) == b)
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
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
            // The first expiry after a relaxed timeout only restores the normal timeout. The
            // device is reported as timed out only on a following expiry.
            if (relaxedDeviceTimoutActive == true)
            {
                relaxedDeviceTimoutActive = false;
                ResetRelaxedDeviceTimeout();
            }
            else
            {
                base.timerDeviceTimeout_Tick(sender, e);
                // In passive connection setup, or with device search disabled, the base handling
                // runs but no DeviceTimeoutEvent is raised.
                if (PassiveConnectionSetup == true)
                {
                    return;
                }
                if (DisableDeviceSearch == true)
                {
                    return;
                }
                if (DeviceTimeoutEvent != null)
                {
                    DeviceTimeoutEvent(sender, new System.EventArgs());
                }
            }
        }
        #endregion
        #region For versions without StandardProtocol.

        /// <summary>
        /// InitBaseProtocolsImpl: Basis-Channel-Protokolle erstellen (kann bei Abgeleiteten Instanzen nicht abgeschaltet werden)
        /// Es kann sowohl OBDirect als auch OBBZF angesprochen werden.
        /// </summary>
        /// <param name="sender">ChannelContainer</param>
        /// <param name="channel">Channel</param>
        protected void InitBaseProtocols(ChannelContainer sender, Channel channel)
        {
            // This skips the StandardProtocol setup of OnInitChannel and adds only the base
            // driver's protocols.
            base.OnInitChannel (sender, channel);
        }

        /// <summary>
        /// Either the CompareDeviceId returned false, or we got an incorrect
        /// header character.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event args.</param>
        protected void SendVersionStringDoesNotMatch(object sender, ProtocolReceivedEventArgs e)
        {
            if (VersionStringDoesNotMatchEvent != null)
            {
                VersionStringDoesNotMatchEvent(this, e);
            }
        }
        #endregion
    }
}
