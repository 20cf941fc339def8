/*
 * Base component for a device reached over one of the channels of a ChannelContainer. When the
 * container starts, it initializes protocols on each channel and listens on all of them. While
 * searching, it sends alive commands on every started channel not yet accepted by another device.
 * When a subclass recognizes a received protocol and the reported DeviceInformation passes
 * IsValidDevice, the device claims that channel, marks it Accepted, stops listening elsewhere and
 * reports Connected. timerAlive sends alive commands and timerDeviceTimeout resets the connection
 * when no traffic arrives within DeviceTimeout; received traffic restarts both. bConnected,
 * channel and the timers are the state these handlers share.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    [System.Drawing.ToolboxBitmap(typeof(ResourceFinder), "OBDeviceRemoting.bug_green.png")]
    public class VirtualDevice:System.ComponentModel.Component
    {
       /// <summary>
       /// Null until a channel is claimed; while null, alive commands and resets go to every
       /// channel. ResetConnection keeps it, so after a timeout the device waits for traffic on the
       /// same channel.
       /// </summary>
       private Channel channel;
       private ChannelContainer container;


       bool bConnected;
       /// <summary>
       /// While set, received traffic does not restart timerAlive, so alive commands keep going
       /// every SearchInterval.
       /// </summary>
       protected bool bForceAliveCmd;
       /// <summary>
       /// Counts non-null protocol events and is only incremented.
       /// </summary>
       int ProtocolCount;

       private  CheckAliveMethod CheckAliveMethod_;


        #region Properties

        public CheckAliveMethod CheckAliveMethod
        {
            get { return CheckAliveMethod_; }
            set { CheckAliveMethod_ = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public DeviceInformation SearchDeviceInformation
        {
            get { return SearchDeviceInformation_; }
            set { SearchDeviceInformation_ = value; }
        }


        [System.ComponentModel.Browsable(false)]
        public DeviceInformation DeviceInformation
        {
            get { return DeviceInformation_; }
            set { DeviceInformation_ = value; }
        }


        [System.ComponentModel.Browsable(false)]
        public DeviceInformation DeviceInformationOnceConnected
        { get { return DeviceInformationOnceConnected_; } }

        /// <summary>
        /// Copy of the first accepted device's information, with its compare flags widened. A new
        /// device search clears it.
        /// </summary>
        private DeviceInformation DeviceInformationOnceConnected_;

        [System.ComponentModel.Browsable(false)]
        public bool ConnectedOnce
        {
            get
            {

                return (DeviceInformationOnceConnected != null);

            }

        }






        public bool Connected { get { return bConnected; } }


        public event Del_OnDeviceConnectionState OnDeviceConnectionState;

        public ChannelContainer ChannelContainer
        {
            // Detaches from the old container, including removing this device from its Devices,
            // before attaching to the new one. Setting null only detaches, and setting the same
            // container again removes and re-adds this device.
            set
            {
                if (container != null)
                {
                    container.OnChannelContainerStarted -= new OnChannelContainerStarted(container_OnChannelContainerStarted);
                    container.OnChannelContainerStopped -= new OnChannelContainerStopped(container_OnChannelContainerStopped);
                    container.OnBeginDeviceSearch -= new OnChannelContainerDeviceSearch(container_OnBeginDeviceSearch);
                    container.OnInitChannel -= new InitChannel(container_OnInitChannel);
                    container.Devices.Remove(this);
                }


                container = value;
                if (container != null)
                {
                    container.OnChannelContainerStarted += new OnChannelContainerStarted(container_OnChannelContainerStarted);
                    container.OnChannelContainerStopped += new OnChannelContainerStopped(container_OnChannelContainerStopped);
                    container.OnBeginDeviceSearch += new OnChannelContainerDeviceSearch(container_OnBeginDeviceSearch);
                    container.OnInitChannel += new InitChannel(container_OnInitChannel);
                    container.Devices.Add(this);
                }
            }
            get { return container; }
        }

        void container_OnInitChannel(ChannelContainer sender, Channel channel)
        {
            OnInitChannel(sender, channel);
        }

        /// <summary>
        /// Hook for subclasses, called when the container initializes a channel; it does nothing
        /// here.
        /// </summary>
        protected virtual void OnInitChannel(ChannelContainer sender, Channel channel)
        {
            
        }

        void container_OnBeginDeviceSearch()
        {

            // Forgetting the remembered device lets any device that matches
            // SearchDeviceInformation be accepted again.
            this.DeviceInformationOnceConnected_ = null;
        }



        public Channel Channel { get { return channel; } }

        public int SearchInterval
        {
            set { this.timerAlive.Interval = value; }
            get { return this.timerAlive.Interval; }
        }

        private int TimeoutDelay
        {
            // Toggling a running timer zeroes MyTimer's count, so the new delay applies from now.
            set
            {
                this.timerDeviceTimeout.Interval = value;

                if (timerDeviceTimeout.Enabled)
                {
                    timerDeviceTimeout.Enabled = false;
                    timerDeviceTimeout.Enabled = true;
                }


            }
            get { return this.timerDeviceTimeout.Interval; }
        }



        int deviceTimeout;
        /// <summary>
        /// Kept separately so ResetRelaxedDeviceTimeout can restore it after a relaxed period.
        /// </summary>
        public int DeviceTimeout
        {
            set
            {
                this.deviceTimeout = value;

                TimeoutDelay = this.deviceTimeout;
            }
            get { return deviceTimeout; }
        }

        int relaxedDeviceTimeout;
        public int RelaxedDeviceTimeout
        {
            set { this.relaxedDeviceTimeout = value; }
            get { return this.relaxedDeviceTimeout; }
        }

        /// <summary>
        /// While true, received traffic does not restart timerAlive. SetRelaxedDeviceTimeout sets
        /// it and ResetRelaxedDeviceTimeout clears it.
        /// </summary>
        protected bool relaxedDeviceTimoutActive;

        private System.Windows.Forms.Timer timerAlive = new System.Windows.Forms.Timer();
        /// <summary>
        /// A MyTimer, whose disabling clears its count. Its Tick handler is attached only between
        /// container start and stop.
        /// </summary>
        private MyTimer timerDeviceTimeout = new MyTimer();

        /// <summary>
        /// Runs with a 1 ms interval and switches itself off on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer timerAccepted = new System.Windows.Forms.Timer();
         
        private bool AutoDeviceTimeoutDetection_ = true;

        public bool AutoDeviceTimeoutDetection
        {
           
            get { return AutoDeviceTimeoutDetection_; }

            // Turning detection on restarts both timers, and when connected it also sends an alive
            // command at once. Turning it off leaves the timers running, but both tick handlers
            // then return without acting.
            set
            {
                this.AutoDeviceTimeoutDetection_ = value;

                if (value)
                {
                    timerAlive.Enabled = false;
                    timerDeviceTimeout.Enabled = false;

                    if (bConnected)
                    {
                        timerAlive.Enabled = true;
                        timerDeviceTimeout.Enabled = true;
                        this.timerAlive_Tick(this, new EventArgs());
                    }
                    
                    timerDeviceTimeout.Enabled = true;
                    timerAlive.Enabled = true;



                }

            }
        }


        /// <summary>
        /// True by default, so no alive commands are sent and no timeout resets happen until it is
        /// cleared.
        /// </summary>
        private bool disableDeviceSearch = true;

        public bool DisableDeviceSearch
        {
            get
            {
                return disableDeviceSearch;
            }
            set
            {
                this.disableDeviceSearch = value;
                // The timeout timer's Enabled follows the value: setting true starts it, and
                // setting false stops it.
                timerDeviceTimeout.Enabled = value;
            }
        }


    /// <summary>
    /// While true, both tick handlers return at once. No alive commands are sent and nothing times
    /// out, so a connection comes only from received protocols.
    /// </summary>
    private bool passiveConnectionSetup = false;
        public bool PassiveConnectionSetup
        {
            set { this.passiveConnectionSetup = value; }
            get { return passiveConnectionSetup; }
        }
       



        #endregion

        #region Public methods
        /// <summary>
        /// Needs container to be set. Every channel except the claimed one loses this device's
        /// handler.
        /// </summary>
        private void detachUnusedChannels()
        {
            foreach (Channel ch in container.Channels)
            {
                if (ch != channel) ch.OnProtocolReceived -= new ChannelDel_OnProtocolReceived(channel_OnProtocolReceived);
            }

        }


        /// <summary>
        /// Sollte aufgerufen werden, um den Connection-State auf Verbunden zustellen
        /// </summary>
        /// <param name="channel">Channel, auf dem die Antwort kam</param>
        /// <param name="state">DeviceConnectionState</param>
        protected  void fireConnectionState(Channel channel,DeviceConnectionState state)
        {
            OnDeviceConnectionStateInternal(channel,state);

            if (OnDeviceConnectionState != null) OnDeviceConnectionState(channel, this, state);
        }

        protected virtual void OnDeviceConnectionStateInternal(Channel channel, DeviceConnectionState state)
        {
        }

        /// <summary>
        /// Genrell. Sollte aufgerufen werden, wenn Daten vom Gerät empfangen wurden. setzt den Timeout-Counter wieder auf 0
        /// </summary>
        public  void ResetTimeout()
        {
            this.timerDeviceTimeout.Enabled = false;
            this.timerDeviceTimeout.Enabled = true;
        }



        /// <summary>
        /// Once a device is remembered with VerifyCheck in its flags, info must match its serial
        /// number, device ID and class ID, plus the search flags; a mismatch reports WrongDevice.
        /// Otherwise info is tested against SearchDeviceInformation. A pass remembers a copy and
        /// returns true; a failure reports WrongDevice only when the search flags include
        /// VerifyCheck. If the remembered device lacks VerifyCheck, a new match replaces it.
        /// </summary>
        public bool IsValidDevice(Channel channel, DeviceInformation info)
        {

            if ((DeviceInformationOnceConnected != null) && ((DeviceInformationOnceConnected.DeviceInformationCompareMethod & DeviceInformationCompareMethod.VerifyCheck) > 0))
            {

                // Typ und S/N Nr müssen gleich sein
                if (DeviceInformationOnceConnected.CompareTo(info) != 0)
                {
                    fireConnectionState(channel, DeviceConnectionState.WrongDevice);
                    return false;

                }
                else
                {
                    return true;
                }
            }


            // Wurde schon einmal ein Gerät angeschlossen, dann muss das Gerät auch ein Gerät mit der gleichen S/N sein
            if (SearchDeviceInformation.CompareTo(info) == 0)
            {
                // Cloning keeps the remembered copy apart from later changes to the passed object.
                this.DeviceInformationOnceConnected_ = info.Clone() as DeviceInformation;

                // Adding these three flags pins later checks to this exact unit, whatever the
                // search criteria allowed.
                DeviceInformationOnceConnected.DeviceInformationCompareMethod =
                    SearchDeviceInformation.DeviceInformationCompareMethod | DeviceInformationCompareMethod.SerialNumber |
                    DeviceInformationCompareMethod.DeviceID | DeviceInformationCompareMethod.DeviceClassID;

                return true;
            }
            else
            {
                if ((SearchDeviceInformation.DeviceInformationCompareMethod & DeviceInformationCompareMethod.VerifyCheck) > 0)
                {
                    fireConnectionState(channel, DeviceConnectionState.WrongDevice);
                }
                return false;
            }


        }

        /// <summary>
        /// Attached to every channel when the container starts. While connected, any event,
        /// including a null one, restarts the timeout. It also restarts timerAlive unless alive
        /// commands are continuous, forced or relaxed, so alive commands go out only after
        /// SearchInterval of silence. Only events from the claimed channel, or from any channel
        /// while none is claimed, are offered to OnProtocolReceived.
        /// </summary>
        void channel_OnProtocolReceived(object sender, ProtocolEvent ev)
        {

            

            if (ev != null)
            {
                ProtocolCount++;
            }

            if (bConnected)
            {
                if ((this.CheckAliveMethod != CheckAliveMethod.Continous) && (!bForceAliveCmd) && (!relaxedDeviceTimoutActive))
                {
                    timerAlive.Enabled = false;
                    timerAlive.Enabled = true;
                }
                if (this.AutoDeviceTimeoutDetection) this.ResetTimeout();
            }

            // Ev ist null, wenn ChannelContainer.ProtocolRefreash() aufgerufen wird, em ein Protokoll an alle zu verschicken
            if (ev == null) return;



            if ((channel == null) || (ev.Channel == channel))
            {
               if (this.OnProtocolReceived(ev))
                {
                    // Nicht verbunden, aber Gerät will nicht akzeptiert werden, dann beenden
                    if ((!bConnected) && (!IsValidDevice(ev.Channel, this.DeviceInformation))) return;

                    // moment noch nicht verbunden aber passives Setup, dann Vebindung bestätigen
                    if ((!bConnected) && (channel != null))
                    {
                        // The channel is already claimed here, as after ResetConnection, so a
                        // recognized reply on it reconnects without another claim.
                        bConnected = true;
                        fireConnectionState(ev.Channel, DeviceConnectionState.Connected);
                    }

                    // Nicht verbunden, aber noch nicht akzeptiert, dann diesen Channel nehmen
                    if ((!ev.Channel.Accepted) && (channel == null))
                    {
                            // Setting Accepted makes other devices skip this channel in their
                            // alive rounds and refuse to claim it.
                            bConnected = true;
                            channel = ev.Channel;

                            channel.Accepted = true;
                            fireConnectionState(ev.Channel, DeviceConnectionState.Connected);
                            detachUnusedChannels();

                            this.timerAccepted.Enabled = true;
                    }
                }
            }
            
        }


        /// <summary>
        /// Reached when DeviceTimeout passes without traffic. A relaxed timeout is ended first so
        /// the next wait uses DeviceTimeout, then the connection is reset with a Timeout report.
        /// </summary>
        protected virtual void timerDeviceTimeout_Tick(object sender, EventArgs e)
        {
            if (passiveConnectionSetup) return;
            if (disableDeviceSearch) return;
            if (!AutoDeviceTimeoutDetection_) return;

            ResetRelaxedDeviceTimeout();
            ResetConnection(true);
        }


        /// <summary>
        /// Keeps the claimed channel, so a device that answers again reconnects on it. With
        /// feedback false the Timeout report is suppressed. When no channel is claimed,
        /// ChannelContainer must be set, since every one of its channels is reset.
        /// </summary>
        public void ResetConnection(bool feedback)
        {
            this.timerAlive.Enabled = false;

            // Die Verbindung auf dem aktuellen Channel schließen
            if (bConnected)
            {
                timerDeviceTimeout.Enabled = false;

                if (channel != null)
                {
                    channel.ResetReceive();
                }



                bConnected = false;
                if (feedback)
                    fireConnectionState(channel, DeviceConnectionState.Timeout);
            }

            if (channel != null)
            {
                channel.ResetChannel();
            }
            else
            { // Alle Channels resetten, da noch kein Gerät erkannt wurde

                for (int i = 0; i < this.ChannelContainer.Channels.Count; i++) this.ChannelContainer.Channels[i].ResetChannel();
            }

            // Alive starten. Diesen Event cjhne Timeout rufen, damit die Suche schon nach dem ersten AliveTimer beginnt
            timerAlive_Tick(this, new EventArgs());
            timerAlive.Enabled = true;
        }




        /// <summary>
        /// Without a claimed channel, the alive command goes to every started, not stopped channel
        /// that no device has accepted; with one, it goes only to that channel. Enabling the
        /// timeout timer afterwards does not zero an already running count.
        /// </summary>
        private void timerAlive_Tick(object sender, EventArgs e)
        {
            if (passiveConnectionSetup) return;
            if (disableDeviceSearch) return;
            if (!AutoDeviceTimeoutDetection_) return;


            if (this.Channel == null)
            {
                foreach (Channel ch in this.ChannelContainer.Channels)
                {
                    if ((!ch.Accepted) && (!ch.Stopped) && (ch.Started))
                        OnSendAliveCommand(ch);

                }
            }
            else
            {
                OnSendAliveCommand(this.Channel);
            }

            this.timerDeviceTimeout.Enabled = true;


        }

        /// <summary>
        /// This is all timerAccepted does, so it stays on for just one tick after a claim.
        /// </summary>
        private void timerAccepted_Tick(object sender, EventArgs e)
        {
            timerAccepted.Enabled = false;
        }


        /// <summary>
        /// InitializeProtocols runs on each channel before this device listens to it. The timeout
        /// Tick handler is attached here and detached on stop, so a second start without a stop
        /// would attach it twice.
        /// </summary>
        void container_OnChannelContainerStarted()
        {

            foreach (Channel ch in this.ChannelContainer.Channels)
            {
                InitializeProtocols(ch);
                ch.OnProtocolReceived += new ChannelDel_OnProtocolReceived(channel_OnProtocolReceived);
            }

            timerAlive.Enabled = true;

            timerDeviceTimeout.Tick += new EventHandler(timerDeviceTimeout_Tick);
            timerDeviceTimeout.Enabled = true;

        }

        void container_OnChannelContainerStopped()
        {
            timerAlive.Enabled = false;
            timerDeviceTimeout.Enabled = false;

            foreach (Channel ch in this.ChannelContainer.Channels)
                ch.OnProtocolReceived -= new ChannelDel_OnProtocolReceived(channel_OnProtocolReceived);

            bConnected = false;
            // Timeout is reported even when no connection existed, and before channel is cleared,
            // so listeners still get the last channel.
            fireConnectionState(channel, DeviceConnectionState.Timeout);

            channel = null;

            this.timerDeviceTimeout.Tick -= new EventHandler(timerDeviceTimeout_Tick);

        }

        /// <summary>
        /// Aufgerufen, wenn der Aliveteil ausgesendet wird. Das Gerät muss hier einen Task ausführen, um sich dann bei Eingang der Antwort als verbunden zukennzeichnen
        /// </summary>
        protected virtual void OnSendAliveCommand(Channel channel)
        {

        }


        /// <summary>
        /// Subclasses return true when the event comes from their device. Returning false, as here,
        /// means the base class never connects.
        /// </summary>
        protected virtual bool OnProtocolReceived(ProtocolEvent ev)
        {
            return false;

        }

        /// <summary>
        /// Both timers start at 1000 ms until SearchInterval or DeviceTimeout changes them. The
        /// flag lets DisposeEx detach the handlers only once.
        /// </summary>
        private void init()
        {
            timerAlive.Interval = 1000;
            timerDeviceTimeout.Interval = 1000;
            timerAlive.Tick += new EventHandler(timerAlive_Tick);
            timerAccepted.Tick+=new EventHandler(timerAccepted_Tick);
            _bUnsubscribe_TimerEvents = true;
            timerAccepted.Interval = 1;

        }

        public VirtualDevice()
        {
            InitializeComponent();
            init();
        }


        /// <summary>
        /// Disposes all system resources.
        /// </summary>
        public virtual void DisposeEx()
        {
            if (timerDeviceTimeout != null)
                timerDeviceTimeout.DisposeEx();

            if ( _bUnsubscribe_TimerEvents )
            {
                _bUnsubscribe_TimerEvents = false;
                timerAlive.Tick -= new EventHandler( timerAlive_Tick );
                timerAccepted.Tick -= new EventHandler( timerAccepted_Tick );
            }
        }

        bool _bUnsubscribe_TimerEvents;


        public VirtualDevice(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
            init();
        }

        /// <summary>
        /// The timers stop before the container is stopped.
        /// </summary>
        public void Stop()
        {
            timerAlive.Enabled = false;
            timerDeviceTimeout.Enabled = false;
            container.Stop();
        }

        public void PerformDeviceSearch()
        {
            container.Restart();
        }

        public virtual void Start()
        {
            container.Start();
        }

        /// <summary>
        /// Wird aufgerufen, bevor die Verindung mit dem Channel aufgenommen wird. Hier wird das Protokoll vorbereitet
        /// </summary>
        /// <param name="channel">Channel</param>
        public virtual void InitializeProtocols(Channel channel)
        {
        }


        /// <summary>
        /// Example: with DeviceTimeout 3000 and RelaxedDeviceTimeout 30000, the device may stay
        /// silent for 30 s with no alive commands. A relaxed value of 0 makes MyTimer fire on its
        /// first 10 ms tick.
        /// </summary>
        public void SetRelaxedDeviceTimeout()
        {
            timerDeviceTimeout.Enabled = false;
            timerDeviceTimeout.Interval = relaxedDeviceTimeout;
            timerDeviceTimeout.Enabled = true;
            timerAlive.Enabled = false;
            relaxedDeviceTimoutActive = true;
        }


        /// <summary>
        /// Restores DeviceTimeout as the wait and starts both timers, even when not connected.
        /// </summary>
        public void ResetRelaxedDeviceTimeout()
        {
            relaxedDeviceTimoutActive = false;
            timerDeviceTimeout.Enabled = false;
            timerDeviceTimeout.Interval = deviceTimeout;
            timerDeviceTimeout.Enabled = true;
            timerAlive.Enabled = true;
        }
      

 


        #endregion







        /// <summary>
        /// A fresh DeviceInformation has no compare flag set, so until criteria are set every
        /// device passes the search.
        /// </summary>
        DeviceInformation SearchDeviceInformation_ = new DeviceInformation();
        /// <summary>
        /// IsValidDevice checks it when a recognized protocol arrives while disconnected, so it
        /// must describe the responding device by then.
        /// </summary>
        DeviceInformation DeviceInformation_ = new DeviceInformation();



        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion



    }
}
