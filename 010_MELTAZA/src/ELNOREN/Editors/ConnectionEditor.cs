/*
 * Runs the connection tab: the user opens or closes a device link from a Bluetooth page or a USB
 * page, each with an optional manual COM port, and the labels, buttons and progress bars mirror
 * the shared BackgroundEditor.Me state. Initialise subscribes to the background editor's events
 * once, while BecomeActive and BecomeInactive add and remove the battery and last-modifier
 * handlers as the tab is shown and left. Me_ConnectionChanged reacts to each
 * ZenvaLiaConnectionState, and the flags connectPressed and isBTFindNewDevice tell it whether the
 * user started the attempt. Button captions double as state, and PrepareForClose tears the link
 * down and disposes the background editor.
 */
using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.Vienna.Forms.Controls;
using MELTAZA.Vienna.OBComLib;
using MELTAZA.Vienna.OBComLib.Common;
using ErrorCode = MELTAZA.Vienna.OBComLib.OBComModul.ErrorCode;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Communication;
using MELTAZA.ELNOREN.License;
namespace MELTAZA.ELNOREN.Editors
{
    /// <summary>
    /// Builds on BaseEditor, whose GetTranslation, GetJobValue, MyDataBlob and OnTabSwitchRequest
    /// members are used throughout; the constructor only builds the controls.
    /// </summary>
    [LoadableEditor(true)]
    public class ConnectionEditor : BaseEditor
    {
        /// <summary>
        /// Set after a connect click returns NoError, or by a Disconnected event during a Bluetooth
        /// re-search. While it is set, the next Connected event counts as user-started: that event
        /// resets the buttons, clears the flag and jumps to the calibration tab.
        /// </summary>
        bool connectPressed = false;
        /// <summary>
        /// True from a btnReconnectBT click until the next Connected or Disconnected event. While
        /// it is set, a Disconnected event leaves the connect UI and the current tab alone instead
        /// of resetting them.
        /// </summary>
        bool isBTFindNewDevice = false;
        public ConnectionEditor()
        {
            // All event wiring is done inside InitializeComponent, so every handler below is live
            // as soon as the constructor returns.
            InitializeComponent();
        }

        #region members
        private System.ComponentModel.IContainer components;
        private Panel pnLeft;
        private ShadowBorder shadowBorder1;
        private Panel pnRight;
        private Panel pnMiddleBluetooth;
        private AutoSizeLabel lblHeader;
        private AutoSizeLabel lblText;
        private AutoSizeLabel lbButtonText;
        private Button btnConn;
        private ExpandBox ebManual;
        private ComboBox cbManualCom;
        private ProgressBar pbConnectionProgress;
        private Label lbl_x_Serialnumber;
        private Label lbl_x_lastModifier;
        private Label lblLastModifier;
        private Label lblSerialnumber;
        private Panel pInfo;
        private BatteryState batteryState;
        private PictureBox pbHelp;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState connectionState;
        /// <summary>
        /// Both dialogs are created once and reused: box_info has only an OK button for notices,
        /// and box_warning has OK and Cancel for confirmations. Each caller sets MessageText right
        /// before ShowDialog, so a stale text never carries over.
        /// </summary>
        private FrmSafetyCritical box_info = new FrmSafetyCritical(SafetyCriticalDialogType.OKOnly);
        private FrmSafetyCritical box_warning = new FrmSafetyCritical(SafetyCriticalDialogType.OKCancel);

        private OBSubTab ciSubTab1;
        private OBSubTabPage ciSubTabPage1;
        
        private OBSubTabPage ciSubTabPage2;
        private Panel panel2;
        private Panel panel1;

        private Panel pnMiddleUSB;
        private ProgressBar pbConnectionProgress2;
        private ExpandBox ebManual2;
        private ComboBox cbManualCom2;
        private Button btnConn2;
        private AutoSizeLabel lbButtonText2;
        private AutoSizeLabel lblText2;
        private AutoSizeLabel lblHeader2;
        private Panel panel3;
        private Label lblLastModifier2;
        private Label lblSerialnumber2;
        private Label lbl_x_lastModifier2;
        private Label lbl_x_Serialnumber2;
        private ShadowBorder shadowBorder2;
        private Button btnReconnectBT;
        private PictureBox pictureBox2;
        private Timer tmr_deviceLost;
        private Timer tmr_reconnect;
        private CLegPictureBox cpbConnection;
        #endregion
        #region Properties

        public override string MyDisplayName
        {
            // The display name comes from the text database, so it follows the active language.
            get { return GetTranslation(100L); }
            //Name des Editors
        }

        public override string MyName
        {
            get { return "Connection Editor"; }
        }

        protected override string TextDBFilename
        {
            get
            {
                // The same two CBrace types also hide the manual port box and the USB page
                // elsewhere in this class, so all these checks must change together.
                if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
                {
                    return "CBraceText.dat";
                }
                return "ZenvaLiaText.dat";
            }
        }
        public override bool EditorTabVisible
        {
            get
            {
                // The tab is hidden while the license job is invalid; Me_SetCLegType also sends
                // the user to another tab in that case.
                if (BackgroundEditor.Me.LJob == LicenseJob.invalid)
                {
                    return false;
                }
                return true;
            }
        }
        protected override bool TextDBXML
        {
            get
            {
                return true;
            }
        }

        #endregion
        /// <summary>
        /// Fills every caption from the text database, and both pages share the same texts. The
        /// connect buttons are the exception and get separate captions while not connected.
        /// btnConn_Click compares these captions to decide what a click means, so the keys here
        /// must stay in step with it.
        /// </summary>
        protected override void TranslateUI()
        {
            base.TranslateUI();
            string header = GetTranslation(100L);
            lblHeader.Text = lblHeader2.Text = header;
            string BTTabPageTitle = GetTranslation(101L);
            string USBTabPageTitle = GetTranslation(102L);
            btnReconnectBT.Text = GetTranslation(111L);
            lblText.Text = lblText2.Text = GetTranslation(104L);
            lbButtonText.Text = lbButtonText2.Text = GetTranslation(105L);
            
            // When connected, both buttons get key 121. Otherwise the Bluetooth button gets 123
            // and the USB button 122, and btnConn_Click reads either of these as a connect
            // request.
            if (BackgroundEditor.Me.ConnectionState == ZenvaLiaConnectionState.Connected)
                btnConn.Text = btnConn2.Text = GetTranslation(121L);
            else
            {
                btnConn.Text = GetTranslation(123L);
                btnConn2.Text = GetTranslation(122L);
            }

            ebManual.HeaderText = ebManual2.HeaderText = GetTranslation(107L);
            lbl_x_Serialnumber.Text = lbl_x_Serialnumber2.Text = GetTranslation(117L);
            lbl_x_lastModifier.Text = lbl_x_lastModifier2.Text = GetTranslation(118L);
            ciSubTabPage1.Text = BTTabPageTitle;
            ciSubTabPage2.Text = USBTabPageTitle;


            // Re-runs the Bluetooth layout so the stacked positions follow the label heights after
            // their texts changed.
            pnMiddleBluetooth_SizeChanged(this, null);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }


        /// <summary>
        /// Stacks the Bluetooth page controls from y = 50 downward with 20-pixel gaps, and 5 pixels
        /// under the button. Example: a 15-pixel header puts lblText at 85; with 15-pixel text
        /// labels, lbButtonText lands at 120 and btnConn at 155. A 29-pixel button then puts the
        /// progress bar at 189 and, with a 14-pixel bar, the expand box at 223.
        /// </summary>
        private void pnMiddleBluetooth_SizeChanged(object sender, EventArgs e)
        {
            // position all labels to the middle content part
            int top = 50;
            lblHeader.Top = top;
            top += lblHeader.Height + 20;
            lblText.Top = top;
            // Subtracting 20 from the panel width keeps a right margin on the wrapped labels.
            lblText.Width = pnMiddleBluetooth.Width - 20;
            top += lblText.Height + 20;
            lbButtonText.Top = top;
            lbButtonText.Width = pnMiddleBluetooth.Width - 20;
            top += lbButtonText.Height + 20;
            btnConn.Top = top;
            btnReconnectBT.Top = top;
            // The re-search button sits 10 pixels right of btnConn; btnConn_SizeChanged repeats
            // this whenever the auto-sized button changes width.
            btnReconnectBT.Left = btnConn.Left + btnConn.Width + 10;
            top += btnConn.Height + 5;
            pbConnectionProgress.Top = top;
            pbConnectionProgress.Width = btnConn.Width;
            top += pbConnectionProgress.Height + 20;
            ebManual.Top = top;
            ebManual.Width = pnMiddleBluetooth.Width - 20;
            // For CBrace types the manual port box is hidden, so the user cannot pick a port on
            // this page.
            if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
            {
                ebManual.Visible = false;
            }
        }
        /// <summary>
        /// Same stacking as the Bluetooth page, without the re-search button.
        /// </summary>
        private void pnMiddleUSB_SizeChanged(object sender, EventArgs e)
        {
            int top = 50;
            lblHeader2.Top = top;
            top += lblHeader2.Height + 20;
            lblText2.Top = top;
            lblText2.Width = pnMiddleUSB.Width - 20;
            top += lblText2.Height + 20;
            lbButtonText2.Top = top;
            lbButtonText2.Width = pnMiddleUSB.Width - 20;
            top += lbButtonText2.Height + 20;
            btnConn2.Top = top;
            top += btnConn2.Height + 5;
            pbConnectionProgress2.Top = top;
            pbConnectionProgress2.Width = btnConn2.Width;
            top += pbConnectionProgress2.Height + 20;
            ebManual2.Top = top;
            ebManual2.Width = pnMiddleUSB.Width - 20;
        }

        public override bool UseDefaultValidationIcons
        {
            get
            {
                return true;
            }//wir verwenden die Standard-Validierungs-Icons
        }

        /// <summary>
        /// These subscriptions are made once and do not depend on the tab being active, unlike the
        /// battery and modifier handlers added in BecomeActive.
        /// </summary>
        public override bool Initialise()
        {
            BackgroundEditor.Me.SerialNumberChanged += new BackgroundEditor.SerialNumberChangedDelegate(Me_SerialNumberChanged);
            BackgroundEditor.Me.CLegTypeChanged += new BackgroundEditor.CLegTypeChangedDelegate(Me_CLegTypeChanged);
            BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
            BackgroundEditor.Me.PortOpenFailed += new BackgroundEditor.PortOpenFailedDelegate(Me_PortOpenFailed);
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            BackgroundEditor.Me.LoginFinished += new BackgroundEditor.LoginFinishedDelegate(Me_SetCLegType);
            return base.Initialise();
        }

        /// <summary>
        /// Closes any link that is not yet fully disconnected before showing the failure notice, so
        /// the buttons are reset by the resulting Disconnected event.
        /// </summary>
        private void Me_PortOpenFailed()
        {
            if (BackgroundEditor.Me.ConnectionState != ZenvaLiaConnectionState.Disconnected)
            {
                BackgroundEditor.Me.CloseConnection();
            }
            box_info.MessageText = GetTranslation(3006L);
            box_info.ShowDialog(this);
        }

        /// <summary>
        /// On system suspend, an open or pending link is closed and this tab is requested, so after
        /// resume the user starts from the connect page.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (e.Mode == Microsoft.Win32.PowerModes.Suspend && BackgroundEditor.Me.ConnectionState != ZenvaLiaConnectionState.Disconnected)
            {
                BackgroundEditor.Me.CloseConnection();
                OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Connection Editor"));
            }
        }

        /// <summary>
        /// Compares the new type's enum name with the type stored in the job data, and acts only
        /// when a stored value exists and differs. Example: stored "CBrace" and new CBraceUndefined
        /// give different strings, so the link is closed, the user is told and the re-search button
        /// appears.
        /// </summary>
        private void Me_CLegTypeChanged(cLegTypes newCLegType)
        {
            if (MyDataBlob.JobValueExists("CLegType"))
            {
                if (!newCLegType.ToString().Equals(GetJobValue("CLegType")))
                {
                    BackgroundEditor.Me.CloseConnection();
                    box_info.MessageText = GetTranslation(3017L);
                    box_info.ShowDialog(this);
                    btnReconnectBT.Visible = true;
                }
            }
        }

        /// <summary>
        /// While connected, a serial change shows a modal notice first and closes the link only
        /// after it is dismissed. Otherwise, both pages' serial labels take the new value.
        /// </summary>
        private void Me_SerialNumberChanged(string serialNumber)
        {
            if (BackgroundEditor.Me.ConnectionState == ZenvaLiaConnectionState.Connected)
            {
                box_info.MessageText = GetTranslation(3004L);
                box_info.ShowDialog(this);
                BackgroundEditor.Me.CloseConnection();
            }
            else
                lblSerialnumber.Text = lblSerialnumber2.Text = serialNumber;
        }


        /// <summary>
        /// Runs when login finishes: it picks the picture for the type and removes the USB page for
        /// CBrace types. With an invalid license it moves to the overview tab, since
        /// EditorTabVisible hides this one.
        /// </summary>
        private void Me_SetCLegType()
        {
            if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
            {
                this.cpbConnection.PictureType = PictureType.CBrace;
                this.ciSubTab1.HideTabPage(this.ciSubTabPage2);
            }
            else
            {
                this.cpbConnection.PictureType = PictureType.Standard;

            }
            if (BackgroundEditor.Me.LJob == LicenseJob.invalid)
            {
                OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Overview Editor"));
            }
        }

        public override void BecomeActive()
        {
            // Hier müssen wir die Eventhandler anhängen
            BackgroundEditor.Me.BatteryChanged += new BackgroundEditor.BatteryChangedDelegate(Me_BatteryChanged);
            BackgroundEditor.Me.LastModifierChanged += new BackgroundEditor.LastModifierChangedDelegate(Me_LastModifierChanged);
            // Repeats the type setup from Me_SetCLegType, because the type can be known before
            // this tab is first shown.
            if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
            {
                this.cpbConnection.PictureType = PictureType.CBrace;
                this.ciSubTab1.HideTabPage(this.ciSubTabPage2);
            }
            else
            {
                this.cpbConnection.PictureType = PictureType.Standard;

            }
            // Select SubTab under Connection (BT or USB)
            if(OBComModul.AutoBluetoothConnectionPossible || (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined))
            {
                this.ciSubTab1.SelectedIndex = 0;
            }
            else
            {
                // switch to to last connection type
                if ((ConnectionType)BackgroundEditor.Me.LastConnectionSettings == ConnectionType.Bluetooth)
                {
                    this.ciSubTab1.SelectedIndex = 0;
                    if (BackgroundEditor.Me.LastConnectionPort != null)
                    {
                        this.ebManual.Expanded = true;
                        this.cbManualCom.SelectedItem = BackgroundEditor.Me.LastConnectionPort;
                    }
                }
                else
                {
                    this.ciSubTab1.SelectedIndex = 1;
                    if (BackgroundEditor.Me.LastConnectionPort != null)
                    {
                        this.ebManual2.Expanded = true;
                        this.cbManualCom2.SelectedItem = BackgroundEditor.Me.LastConnectionPort;
                    }
                } 
            }
            // Dialog captions are set on every activation, so language changes reach them; an
            // empty cancel text is used on the notice dialog.
            box_info.CancelButtonText = "";
            box_info.CustomHeaderText = GetTranslation(3001L);
            box_warning.CustomHeaderText = GetTranslation(3014L);
            box_warning.Width = 450;
            base.BecomeActive();
        }
        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal by target and
        /// method. The guard skips the removal once PrepareForClose has disposed the background
        /// editor.
        /// </summary>
        public override void BecomeInactive()
        {
            base.BecomeInactive();
            if (!BackgroundEditor.IsDispoded)
            {
                BackgroundEditor.Me.BatteryChanged -= new BackgroundEditor.BatteryChangedDelegate(Me_BatteryChanged);
                BackgroundEditor.Me.LastModifierChanged -= new BackgroundEditor.LastModifierChangedDelegate(Me_LastModifierChanged);
            }
        }

        private void Me_LastModifierChanged(string modName)
        {
            lblLastModifier.Text = lblLastModifier2.Text = modName;
        }

        private void Me_BatteryChanged(int batteryValue)
        {
            batteryState.Value = batteryValue;
        }

        /// <summary>
        /// Central reaction to link state: it first updates the status control, then adjusts the
        /// buttons, dialogs and tab for the new state.
        /// </summary>
        private void Me_ConnectionChanged(ZenvaLiaConnectionState conState)
        {
            connectionState.Value = conState;
            switch (conState)
            {
                case ZenvaLiaConnectionState.Connected:
                    // A DeviceLostTime other than MaxValue marks a link that came back after a
                    // loss. tmr_reconnect moves the reconnect confirmation out of this event into
                    // its tick handler, which clears the marker.
                    if (BackgroundEditor.Me.DeviceLostTime != DateTime.MaxValue)
                    {
                        tmr_reconnect.Start();
                    }
                    else
                    {
                        // Only a user-started connect or a re-search resets the buttons and jumps
                        // to calibration; a connection started elsewhere just updates the status.
                        if (connectPressed || isBTFindNewDevice)
                        {
                            pbConnectionProgress.Visible = pbConnectionProgress2.Visible = false;
                            btnConn.Text = btnConn2.Text = GetTranslation(121L);
                            btnReconnectBT.Visible = btnReconnectBT.Enabled = true;
                            connectPressed = false;
                            OnTabSwitchRequest(new TabSwitchRequestedEventArgs("CalibrationEditor"));
                        }
                        // Closes any notice still open, such as the lost-device one from
                        // tmr_deviceLost, and restores the shared OK caption.
                        box_info.Hide();
                        RoundedRectangleForm.OKText = GetTranslation(3018L);
                        isBTFindNewDevice = false;
                    }
                    break;
                case ZenvaLiaConnectionState.Disconnected:
                    // Re-enables the buttons that a disconnect click disabled.
                    btnConn2.Enabled = btnConn.Enabled = true;
                    // Outside a re-search, the captions, progress bars and re-search button are
                    // reset and this tab is requested. During a re-search, the flag moves to
                    // connectPressed instead, so the following Connected event is handled as
                    // user-started.
                    if (!isBTFindNewDevice)
                    {
                        pbConnectionProgress.Visible = pbConnectionProgress2.Visible = false;
                        btnConn.Text = GetTranslation(123L);
                        btnConn2.Text = GetTranslation(122L);
                        btnReconnectBT.Visible = false;
                        OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Connection Editor"));//jump to Connection Editor
                    }
                    else
                    {
                        btnConn.Enabled = true;
                        isBTFindNewDevice = false;
                        connectPressed = true;
                    }
                    break;
                case ZenvaLiaConnectionState.DeviceLost:
                case ZenvaLiaConnectionState.Reconnecting:
                    // OKText is set on the type, so the changed caption applies to these dialogs
                    // until a later handler restores key 3018. The timer moves the lost-device
                    // notice out of this event.
                    RoundedRectangleForm.OKText = GetTranslation(121L);
                    this.tmr_deviceLost.Start();
                    break;
                // After the timeout notice, only the captions and progress bars are reset; the
                // buttons' enabled state stays unchanged.
                case ZenvaLiaConnectionState.Timeout:
                    box_info.MessageText = GetTranslation(3003L);
                    box_info.ShowDialog(this);
                    pbConnectionProgress.Visible = pbConnectionProgress2.Visible = false;
                    btnConn.Text = GetTranslation(123L);
                    btnConn2.Text = GetTranslation(122L);
                    break;
                // The device list dialog must return OK with a device, and the warning must then
                // be confirmed, before CallBluetoothDevice runs. Every other outcome closes the
                // connection.
                case ZenvaLiaConnectionState.BT_SelectDevice:
                    StdSelectDeviceDlg myDlg = new StdSelectDeviceDlg(BackgroundEditor.Me.com);
                    DialogResult res = myDlg.ShowDialog();
                    if (res == DialogResult.OK && myDlg.SelectedDevice != null)
                    {
                        box_warning.MessageText = GetTranslation(3021L);
                        if (this.box_warning.ShowDialog(this) == DialogResult.OK)
                        {
                            BackgroundEditor.Me.com.CallBluetoothDevice(myDlg.SelectedDevice);
                        }
                        else
                        {
                            BackgroundEditor.Me.CloseConnection();
                        }
                    }
                    else
                    {
                        BackgroundEditor.Me.CloseConnection();
                    }
                    break;
                case ZenvaLiaConnectionState.Disconnecting:
                case ZenvaLiaConnectionState.Connecting:
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Shared by btnConn and btnConn2. A caption equal to text 122 or 123 means "connect" and
        /// starts a confirmed connection attempt. Any other caption, such as 121 or 112, means the
        /// click closes the link.
        /// </summary>
        private void btnConn_Click(object sender, EventArgs e)
        {
            Button btnTmp = (Button)sender;
            // Starts as ControllerNotFoundError, but every confirmed branch overwrites it before
            // it is read.
            ErrorCode conRes = ErrorCode.ControllerNotFoundError;
            if (btnTmp.Text == GetTranslation(122L) || btnTmp.Text == GetTranslation(123L))
            {
                box_warning.MessageText = GetTranslation(3021L);
                if (this.box_warning.ShowDialog(this) == DialogResult.OK)
                {
                    // Index 0 is the Bluetooth page and index 1 the USB page, with type Lwl. A
                    // collapsed box or an empty port choice gives the search-only call; otherwise
                    // the chosen port name is passed.
                    if (ciSubTab1.SelectedIndex == 0)
                    {
                        if (!ebManual.Expanded || cbManualCom.SelectedItem == null)
                        {
                            // search if only bluetooth is possible (no paramters delivered)
                            conRes = BackgroundEditor.Me.OpenConnection(ConnectionMethod.Bluetooth, ConnectionType.Bluetooth);
                        }
                        else
                        {
                            // search for the connection by comport name delivered, with second search by connection type if searching by Port didn't work
                            conRes = BackgroundEditor.Me.OpenConnection(ConnectionMethod.Usb, ConnectionType.Bluetooth, cbManualCom.SelectedItem.ToString(), true);
                        }
                    }
                    else
                    {
                        if (!ebManual2.Expanded || cbManualCom2.SelectedItem == null)
                        {
                            conRes = BackgroundEditor.Me.OpenConnection(ConnectionMethod.Bluetooth, ConnectionType.Lwl);
                        }
                        else
                        {
                            // search for the connection by comport name delivered, with second search by connection type if searching by Port didn't work
                            conRes = BackgroundEditor.Me.OpenConnection(ConnectionMethod.Usb, ConnectionType.Lwl, cbManualCom2.SelectedItem.ToString(), true);
                        }
                    }
                    // The bars are shown before the result is checked, and the failure branch
                    // hides them again.
                    pbConnectionProgress.Visible = pbConnectionProgress2.Visible = true;
                    // NoError only means the attempt started. The caption changes to 112, and the
                    // finished link is reported later through a Connected event, which checks
                    // connectPressed.
                    if (conRes == ErrorCode.NoError)
                    {
                        btnTmp.Text = GetTranslation(112L);
                        connectPressed = true;
                    }
                    else
                    {
                        pbConnectionProgress.Visible = pbConnectionProgress2.Visible = false;
                        BackgroundEditor.Me.CloseConnection();  // stopt proccessing
                        btnConn.Text = GetTranslation(123L);
                        btnConn2.Text = GetTranslation(122L);

                        if (conRes == ErrorCode.ControllerNotFoundError)
                        {
                            box_info.MessageText = GetTranslation(3006L);
                            box_info.ShowDialog(this);
                            return;
                        }
                        if (conRes == ErrorCode.Timeout)
                        {
                            box_info.MessageText = GetTranslation(3007L);
                            box_info.ShowDialog(this);
                            return;
                        }
                    }
                }
            }
            else
            {
                // Both buttons stay disabled until the Disconnected event re-enables them; the
                // captions are reset at once.
                pbConnectionProgress.Visible = pbConnectionProgress2.Visible = true;
                btnConn.Enabled = btnConn2.Enabled = false;
                BackgroundEditor.Me.CloseConnection();// stopt proccessing
                btnConn.Text = GetTranslation(123L);
                btnConn2.Text = GetTranslation(122L);
            }
        }
        /// <summary>
        /// Both boxes share this handler, and any expansion refills both combos from the current
        /// port list and preselects the first port. Collapsing does nothing, and btnConn_Click then
        /// ignores the old selection.
        /// </summary>
        private void expandBox_ExpandedChanged(bool e)
        {
            if (e)
            {
                // get all available COM-Ports
                this.cbManualCom.Items.Clear();
                this.cbManualCom2.Items.Clear();
                this.cbManualCom.Items.AddRange(OBComModul.AvailablePortsShortNames);
                this.cbManualCom2.Items.AddRange(OBComModul.AvailablePortsShortNames);
                if (this.cbManualCom.Items.Count > 0)
                    this.cbManualCom.SelectedIndex = 0;
                if (this.cbManualCom2.Items.Count > 0)
                    this.cbManualCom2.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Leaving either page collapses both boxes, so a manual port applies only while its box is
        /// open on the current page.
        /// </summary>
        private void ciSubTabPage_Leave(object sender, EventArgs e)
        {
            this.ebManual.Expanded = ebManual2.Expanded = false;
        }

        private void pbHelp_Click(object sender, EventArgs e)
        {
            // Opens the help entry for this tab.
            ZenvaLiaShowHelp(1009L);
        }

        /// <summary>
        /// The flag is set before FindNewBTConnection, so any state events raised by the search
        /// already see it. btnConn stays disabled until a Disconnected event re-enables it.
        /// </summary>
        private void btnReconnectBT_Click(object sender, EventArgs e)
        {
            isBTFindNewDevice = true;
            this.pbConnectionProgress.Visible = true;
            this.btnReconnectBT.Enabled = false;
            this.btnConn.Text = GetTranslation(112L);
            this.btnConn.Enabled = false;
            BackgroundEditor.Me.FindNewBTConnection();
        }

        /// <summary>
        /// Keeps the re-search button and the progress bar aligned with the auto-sized btnConn
        /// whenever its caption changes its width.
        /// </summary>
        private void btnConn_SizeChanged(object sender, EventArgs e)
        {
            this.btnReconnectBT.Left = btnConn.Left + btnConn.Width + 10;
            pbConnectionProgress.Width = btnConn.Width;
        }

        /// <summary>
        /// Page switching is allowed only in the Disconnected and Timeout states, so the transport
        /// cannot change while a link is open or pending.
        /// </summary>
        private void ciSubTab1_SelectedIndexChanging(object sender, CISubTabEventArgs e)
        {
            // cancel the tab swithing when machine is still connected or a timeout
            if (BackgroundEditor.Me.ConnectionState != ZenvaLiaConnectionState.Disconnected && BackgroundEditor.Me.ConnectionState != ZenvaLiaConnectionState.Timeout)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stopping first makes each Start show the notice at most once. If box_info is already
        /// open, nothing more is shown. Pressing OK closes the link and clears the loss marker, and
        /// the shared OK caption is restored either way.
        /// </summary>
        private void tmr_deviceLost_Tick(object sender, EventArgs e)
        {
            this.tmr_deviceLost.Stop();
            ZenvaLiaMsgBox.Hide();
            if (!box_info.Visible)
            {
                box_info.MessageText = GetTranslation(3008L);
                if (box_info.ShowDialog(this) == DialogResult.OK)
                {
                    BackgroundEditor.Me.CloseConnection();
                    BackgroundEditor.Me.DeviceLostTime = DateTime.MaxValue;
                }
                RoundedRectangleForm.OKText = GetTranslation(3018L);
            }
        }

        /// <summary>
        /// Hides any open notice, stops the timer and clears the loss marker before asking. OK
        /// resumes by sending the header; Cancel sets ConClose, requests this tab and then closes
        /// the link.
        /// </summary>
        private void tmr_reconnect_Tick(object sender, EventArgs e)
        {
            box_info.Hide();
            this.tmr_reconnect.Stop();
            RoundedRectangleForm.OKText = GetTranslation(3018L);
            BackgroundEditor.Me.DeviceLostTime = DateTime.MaxValue;
            box_warning.MessageText = this.GetTranslation(3021L);
            if (this.box_warning.ShowDialog(this) == DialogResult.OK)
            {
                BackgroundEditor.Me.SendHeader();
            }
            else
            {
                //third case: user cancel
                BackgroundEditor.Me.ConClose = true;
                OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Connection Editor"));
                BackgroundEditor.Me.CloseConnection();
            }
        }

        /// <summary>
        /// Validation fails whenever the link is not Connected, so nothing can be saved without a
        /// connection.
        /// </summary>
        public override ValidStatus ControlValuesValid(IInvalidElementCollection controls)
        {
            if (BackgroundEditor.Me.ConnectionState != ZenvaLiaConnectionState.Connected)
            {
                // cant save because there is no xml data to save (no connection)
                controls.AddInvalidElement(GetTranslation(3019L));
                return ValidStatus.Invalid;
            }
            return base.ControlValuesValid(controls);
        }

        /// <summary>
        /// Before closing, a confirmation is shown when SecondMode is on and a link exists, and OK
        /// switches the mode. The code then pumps messages, closes the link, waits one second and
        /// disposes the background editor, after which BecomeInactive skips unsubscribing.
        /// </summary>
        public override bool PrepareForClose()
        {
            if (BackgroundEditor.Me.SecondMode && BackgroundEditor.Me.ConnectionState != ZenvaLiaConnectionState.Disconnected)
            {
                box_warning.MessageText = GetTranslation(3016L);
                box_warning.CancelButtonText = "";
                if (box_warning.ShowDialog(this) == DialogResult.OK)
                {
                    BackgroundEditor.Me.SwitchMode(1);
                }
                //wait
                for (int i = 0; i < 4; i++)
                {
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }

            }
            BackgroundEditor.Me.CloseConnection();
            // Blocks the UI thread for 1000 ms between closing the link and disposing the
            // background editor.
            System.Threading.Thread.Sleep(1000);
            BackgroundEditor.Me.Dispose();
            return base.PrepareForClose();
        }

        /// <summary>
        /// Builds the layout: a 270-pixel info panel docked right, and a sub-tab that fills the
        /// rest with the Bluetooth and USB pages, each a left picture panel and a middle panel.
        /// Both connect buttons share btnConn_Click, both expand boxes share
        /// expandBox_ExpandedChanged, and both pages share the Leave handler. The two timers use a
        /// 1 ms interval, so their ticks run on the UI thread almost at once after Start.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionEditor));
            this.pnRight = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pInfo = new System.Windows.Forms.Panel();
            this.batteryState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState();
            this.pbHelp = new System.Windows.Forms.PictureBox();
            this.connectionState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ciSubTab1 = new MELTAZA.Vienna.Forms.Controls.OBSubTab(this.components);
            this.ciSubTabPage1 = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
            this.pnMiddleBluetooth = new System.Windows.Forms.Panel();
            this.btnReconnectBT = new System.Windows.Forms.Button();
            this.pbConnectionProgress = new System.Windows.Forms.ProgressBar();
            this.ebManual = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox();
            this.cbManualCom = new System.Windows.Forms.ComboBox();
            this.btnConn = new System.Windows.Forms.Button();
            this.lbButtonText = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.lblText = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.lblHeader = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.pnLeft = new System.Windows.Forms.Panel();
            this.cpbConnection = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
            this.lblLastModifier = new System.Windows.Forms.Label();
            this.lblSerialnumber = new System.Windows.Forms.Label();
            this.lbl_x_lastModifier = new System.Windows.Forms.Label();
            this.lbl_x_Serialnumber = new System.Windows.Forms.Label();
            this.shadowBorder1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
            this.ciSubTabPage2 = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
            this.pnMiddleUSB = new System.Windows.Forms.Panel();
            this.pbConnectionProgress2 = new System.Windows.Forms.ProgressBar();
            this.ebManual2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox();
            this.cbManualCom2 = new System.Windows.Forms.ComboBox();
            this.btnConn2 = new System.Windows.Forms.Button();
            this.lbButtonText2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.lblText2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.lblHeader2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblLastModifier2 = new System.Windows.Forms.Label();
            this.lblSerialnumber2 = new System.Windows.Forms.Label();
            this.lbl_x_lastModifier2 = new System.Windows.Forms.Label();
            this.lbl_x_Serialnumber2 = new System.Windows.Forms.Label();
            this.shadowBorder2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
            this.tmr_deviceLost = new System.Windows.Forms.Timer(this.components);
            this.tmr_reconnect = new System.Windows.Forms.Timer(this.components);
            this.pnRight.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
            this.ciSubTab1.SuspendLayout();
            this.ciSubTabPage1.SuspendLayout();
            this.pnMiddleBluetooth.SuspendLayout();
            this.ebManual.SuspendLayout();
            this.pnLeft.SuspendLayout();
            this.ciSubTabPage2.SuspendLayout();
            this.pnMiddleUSB.SuspendLayout();
            this.ebManual2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnRight
            // 
            this.pnRight.Controls.Add(this.panel2);
            this.pnRight.Controls.Add(this.panel1);
            this.pnRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnRight.Location = new System.Drawing.Point(583, 0);
            this.pnRight.Name = "pnRight";
            this.pnRight.Size = new System.Drawing.Size(270, 586);
            this.pnRight.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 26);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(270, 560);
            this.panel2.TabIndex = 14;
            // 
            // pInfo
            // 
            this.pInfo.Controls.Add(this.batteryState);
            this.pInfo.Controls.Add(this.pbHelp);
            this.pInfo.Controls.Add(this.connectionState);
            this.pInfo.Location = new System.Drawing.Point(31, 3);
            this.pInfo.Name = "pInfo";
            this.pInfo.Size = new System.Drawing.Size(213, 38);
            this.pInfo.TabIndex = 13;
            // 
            // batteryState
            // 
            this.batteryState.Location = new System.Drawing.Point(69, 10);
            this.batteryState.Name = "batteryState";
            this.batteryState.Size = new System.Drawing.Size(40, 20);
            this.batteryState.TabIndex = 2;
            this.batteryState.Value = -1;
            // 
            // pbHelp
            // 
            this.pbHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHelp.Image = ((System.Drawing.Image)(resources.GetObject("pbHelp.Image")));
            this.pbHelp.Location = new System.Drawing.Point(3, 8);
            this.pbHelp.Name = "pbHelp";
            this.pbHelp.Size = new System.Drawing.Size(25, 25);
            this.pbHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbHelp.TabIndex = 1;
            this.pbHelp.TabStop = false;
            this.pbHelp.Click += new System.EventHandler(this.pbHelp_Click);
            // 
            // connectionState
            // 
            this.connectionState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.connectionState.Location = new System.Drawing.Point(143, 10);
            this.connectionState.Margin = new System.Windows.Forms.Padding(6);
            this.connectionState.Name = "connectionState";
            this.connectionState.Size = new System.Drawing.Size(70, 20);
            this.connectionState.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 26);
            this.panel1.TabIndex = 11;
            // 
            // ciSubTab1
            // 
            this.ciSubTab1.ArrowIndent = 10;
            this.ciSubTab1.BorderColor = System.Drawing.Color.FromArgb(197, 212, 232);
            this.ciSubTab1.Controls.Add(this.ciSubTabPage1);
            this.ciSubTab1.Controls.Add(this.ciSubTabPage2);
            this.ciSubTab1.CustomBackColor = System.Drawing.Color.White;
            this.ciSubTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ciSubTab1.FocusColor = System.Drawing.Color.Black;
            this.ciSubTab1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.ciSubTab1.ItemSize = new System.Drawing.Size(0, 24);
            this.ciSubTab1.Location = new System.Drawing.Point(0, 0);
            this.ciSubTab1.Name = "ciSubTab1";
            this.ciSubTab1.Padding = new System.Drawing.Point(15, 3);
            this.ciSubTab1.Radius = 10;
            this.ciSubTab1.SelectedColor = System.Drawing.Color.FromArgb(197, 212, 232);
            this.ciSubTab1.SelectedIndex = 0;
            this.ciSubTab1.ShowFocus = false;
            this.ciSubTab1.Size = new System.Drawing.Size(583, 586);
            this.ciSubTab1.TabColor = System.Drawing.Color.White;
            this.ciSubTab1.TabFontColor = System.Drawing.Color.FromArgb(0, 30, 150);
            this.ciSubTab1.TabIndex = 0;
            this.ciSubTab1.SelectedIndexChanging += new MELTAZA.Vienna.Forms.Controls.CISubTabEventHandler(this.ciSubTab1_SelectedIndexChanging);
            // 
            // ciSubTabPage1
            // 
            this.ciSubTabPage1.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Button;
            this.ciSubTabPage1.BackColor = System.Drawing.Color.FromArgb(197, 212, 232);
            this.ciSubTabPage1.Controls.Add(this.pnMiddleBluetooth);
            this.ciSubTabPage1.Controls.Add(this.pnLeft);
            this.ciSubTabPage1.Location = new System.Drawing.Point(4, 28);
            this.ciSubTabPage1.Name = "ciSubTabPage1";
            this.ciSubTabPage1.Size = new System.Drawing.Size(575, 554);
            this.ciSubTabPage1.TabIndex = 0;
            this.ciSubTabPage1.Text = "strBluetooth";
            this.ciSubTabPage1.Leave += new System.EventHandler(this.ciSubTabPage_Leave);
            // 
            // pnMiddleBluetooth
            // 
            this.pnMiddleBluetooth.Controls.Add(this.btnReconnectBT);
            this.pnMiddleBluetooth.Controls.Add(this.pbConnectionProgress);
            this.pnMiddleBluetooth.Controls.Add(this.ebManual);
            this.pnMiddleBluetooth.Controls.Add(this.btnConn);
            this.pnMiddleBluetooth.Controls.Add(this.lbButtonText);
            this.pnMiddleBluetooth.Controls.Add(this.lblText);
            this.pnMiddleBluetooth.Controls.Add(this.lblHeader);
            this.pnMiddleBluetooth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMiddleBluetooth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnMiddleBluetooth.Location = new System.Drawing.Point(304, 0);
            this.pnMiddleBluetooth.Name = "pnMiddleBluetooth";
            this.pnMiddleBluetooth.Size = new System.Drawing.Size(271, 554);
            this.pnMiddleBluetooth.TabIndex = 3;
            this.pnMiddleBluetooth.SizeChanged += new System.EventHandler(this.pnMiddleBluetooth_SizeChanged);
            // 
            // btnReconnectBT
            // 
            this.btnReconnectBT.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnReconnectBT.AutoSize = true;
            this.btnReconnectBT.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReconnectBT.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnReconnectBT.Location = new System.Drawing.Point(95, 113);
            this.btnReconnectBT.Name = "btnReconnectBT";
            this.btnReconnectBT.Size = new System.Drawing.Size(149, 29);
            this.btnReconnectBT.TabIndex = 11;
            this.btnReconnectBT.Text = "btnReconnectBT";
            this.btnReconnectBT.UseVisualStyleBackColor = true;
            this.btnReconnectBT.Visible = false;
            this.btnReconnectBT.Click += new System.EventHandler(this.btnReconnectBT_Click);
            // 
            // pbConnectionProgress
            // 
            this.pbConnectionProgress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbConnectionProgress.Location = new System.Drawing.Point(3, 148);
            this.pbConnectionProgress.Name = "pbConnectionProgress";
            this.pbConnectionProgress.Size = new System.Drawing.Size(86, 14);
            this.pbConnectionProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbConnectionProgress.TabIndex = 10;
            this.pbConnectionProgress.Visible = false;
            // 
            // ebManual
            // 
            this.ebManual.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ebManual.AutoSize = true;
            this.ebManual.BorderColor = System.Drawing.Color.White;
            this.ebManual.Controls.Add(this.cbManualCom);
            this.ebManual.CornerRadius = 10;
            this.ebManual.Expanded = false;
            this.ebManual.FlowDirection = System.Windows.Forms.FlowDirection.BottomUp;
            this.ebManual.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ebManual.HeaderText = "ExpandBox";
            this.ebManual.Location = new System.Drawing.Point(3, 168);
            this.ebManual.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.ebManual.Name = "ebManual";
            this.ebManual.Padding = new System.Windows.Forms.Padding(5, 0, 10, 10);
            this.ebManual.Size = new System.Drawing.Size(286, 30);
            this.ebManual.TabIndex = 9;
            this.ebManual.TextColor = System.Drawing.Color.White;
            this.ebManual.WrapContents = false;
            this.ebManual.ExpandedChanged += new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox.ExpandedEvent(this.expandBox_ExpandedChanged);
            // 
            // cbManualCom
            // 
            this.cbManualCom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbManualCom.FormattingEnabled = true;
            this.cbManualCom.Location = new System.Drawing.Point(8, 27);
            this.cbManualCom.Name = "cbManualCom";
            this.cbManualCom.Size = new System.Drawing.Size(121, 23);
            this.cbManualCom.TabIndex = 0;
            // 
            // btnConn
            // 
            this.btnConn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnConn.AutoSize = true;
            this.btnConn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnConn.Location = new System.Drawing.Point(3, 113);
            this.btnConn.Name = "btnConn";
            this.btnConn.Size = new System.Drawing.Size(86, 29);
            this.btnConn.TabIndex = 8;
            this.btnConn.Text = "btnConn";
            this.btnConn.UseVisualStyleBackColor = true;
            this.btnConn.Click += new System.EventHandler(this.btnConn_Click);
            this.btnConn.SizeChanged += new System.EventHandler(this.btnConn_SizeChanged);
            // 
            // lbButtonText
            // 
            this.lbButtonText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbButtonText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbButtonText.Location = new System.Drawing.Point(0, 81);
            this.lbButtonText.Name = "lbButtonText";
            this.lbButtonText.Size = new System.Drawing.Size(271, 15);
            this.lbButtonText.TabIndex = 7;
            this.lbButtonText.Text = "lbButtonText";
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblText.Location = new System.Drawing.Point(0, 64);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(271, 15);
            this.lblText.TabIndex = 6;
            this.lblText.Text = "lblText";
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(0, 40);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(61, 15);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "lblHeader";
            // 
            // pnLeft
            // 
            this.pnLeft.Controls.Add(this.cpbConnection);
            this.pnLeft.Controls.Add(this.lblLastModifier);
            this.pnLeft.Controls.Add(this.lblSerialnumber);
            this.pnLeft.Controls.Add(this.lbl_x_lastModifier);
            this.pnLeft.Controls.Add(this.lbl_x_Serialnumber);
            this.pnLeft.Controls.Add(this.shadowBorder1);
            this.pnLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnLeft.Location = new System.Drawing.Point(0, 0);
            this.pnLeft.Name = "pnLeft";
            this.pnLeft.Size = new System.Drawing.Size(304, 554);
            this.pnLeft.TabIndex = 1;
            // 
            // cpbConnection
            // 
            this.cpbConnection.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpbConnection.CBraceImage")));
            this.cpbConnection.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpbConnection.CLegImage")));
            this.cpbConnection.CompactImage = null;
            this.cpbConnection.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpbConnection.FaceliftImage")));
            this.cpbConnection.Location = new System.Drawing.Point(33, 51);
            this.cpbConnection.Margin = new System.Windows.Forms.Padding(4);
            this.cpbConnection.Name = "cpbConnection";
            this.cpbConnection.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.PictureType.Standard;
            this.cpbConnection.Size = new System.Drawing.Size(240, 490);
            this.cpbConnection.TabIndex = 5;
            // 
            // lblLastModifier
            // 
            this.lblLastModifier.AutoSize = true;
            this.lblLastModifier.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLastModifier.ForeColor = System.Drawing.Color.White;
            this.lblLastModifier.Location = new System.Drawing.Point(167, 25);
            this.lblLastModifier.Name = "lblLastModifier";
            this.lblLastModifier.Size = new System.Drawing.Size(25, 15);
            this.lblLastModifier.TabIndex = 4;
            this.lblLastModifier.Text = "- - -";
            // 
            // lblSerialnumber
            // 
            this.lblSerialnumber.AutoSize = true;
            this.lblSerialnumber.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSerialnumber.ForeColor = System.Drawing.Color.White;
            this.lblSerialnumber.Location = new System.Drawing.Point(167, 7);
            this.lblSerialnumber.Name = "lblSerialnumber";
            this.lblSerialnumber.Size = new System.Drawing.Size(25, 15);
            this.lblSerialnumber.TabIndex = 3;
            this.lblSerialnumber.Text = "- - -";
            // 
            // lbl_x_lastModifier
            // 
            this.lbl_x_lastModifier.AutoSize = true;
            this.lbl_x_lastModifier.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_x_lastModifier.ForeColor = System.Drawing.Color.White;
            this.lbl_x_lastModifier.Location = new System.Drawing.Point(29, 25);
            this.lbl_x_lastModifier.Name = "lbl_x_lastModifier";
            this.lbl_x_lastModifier.Size = new System.Drawing.Size(102, 15);
            this.lbl_x_lastModifier.TabIndex = 2;
            this.lbl_x_lastModifier.Text = "lbl_x_lastModifier";
            // 
            // lbl_x_Serialnumber
            // 
            this.lbl_x_Serialnumber.AutoSize = true;
            this.lbl_x_Serialnumber.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_x_Serialnumber.ForeColor = System.Drawing.Color.White;
            this.lbl_x_Serialnumber.Location = new System.Drawing.Point(29, 7);
            this.lbl_x_Serialnumber.Name = "lbl_x_Serialnumber";
            this.lbl_x_Serialnumber.Size = new System.Drawing.Size(114, 15);
            this.lbl_x_Serialnumber.TabIndex = 1;
            this.lbl_x_Serialnumber.Text = "lbl_x_Serialnumber";
            // 
            // shadowBorder1
            // 
            this.shadowBorder1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.shadowBorder1.BorderColorEnabled = System.Drawing.Color.White;
            this.shadowBorder1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.shadowBorder1.Location = new System.Drawing.Point(32, 50);
            this.shadowBorder1.Name = "shadowBorder1";
            this.shadowBorder1.Size = new System.Drawing.Size(247, 497);
            this.shadowBorder1.TabIndex = 0;
            // 
            // ciSubTabPage2
            // 
            this.ciSubTabPage2.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Button;
            this.ciSubTabPage2.BackColor = System.Drawing.Color.FromArgb(197, 212, 232);
            this.ciSubTabPage2.Controls.Add(this.pnMiddleUSB);
            this.ciSubTabPage2.Controls.Add(this.panel3);
            this.ciSubTabPage2.Location = new System.Drawing.Point(4, 28);
            this.ciSubTabPage2.Name = "ciSubTabPage2";
            this.ciSubTabPage2.Size = new System.Drawing.Size(192, 68);
            this.ciSubTabPage2.TabIndex = 1;
            this.ciSubTabPage2.Text = "strUSB";
            this.ciSubTabPage2.Leave += new System.EventHandler(this.ciSubTabPage_Leave);
            // 
            // pnMiddleUSB
            // 
            this.pnMiddleUSB.Controls.Add(this.pbConnectionProgress2);
            this.pnMiddleUSB.Controls.Add(this.ebManual2);
            this.pnMiddleUSB.Controls.Add(this.btnConn2);
            this.pnMiddleUSB.Controls.Add(this.lbButtonText2);
            this.pnMiddleUSB.Controls.Add(this.lblText2);
            this.pnMiddleUSB.Controls.Add(this.lblHeader2);
            this.pnMiddleUSB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMiddleUSB.Location = new System.Drawing.Point(304, 0);
            this.pnMiddleUSB.Name = "pnMiddleUSB";
            this.pnMiddleUSB.Size = new System.Drawing.Size(0, 68);
            this.pnMiddleUSB.TabIndex = 4;
            this.pnMiddleUSB.SizeChanged += new System.EventHandler(this.pnMiddleUSB_SizeChanged);
            // 
            // pbConnectionProgress2
            // 
            this.pbConnectionProgress2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbConnectionProgress2.Location = new System.Drawing.Point(3, -95);
            this.pbConnectionProgress2.Name = "pbConnectionProgress2";
            this.pbConnectionProgress2.Size = new System.Drawing.Size(86, 14);
            this.pbConnectionProgress2.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbConnectionProgress2.TabIndex = 10;
            this.pbConnectionProgress2.Visible = false;
            // 
            // ebManual2
            // 
            this.ebManual2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ebManual2.AutoSize = true;
            this.ebManual2.BorderColor = System.Drawing.Color.White;
            this.ebManual2.Controls.Add(this.cbManualCom2);
            this.ebManual2.CornerRadius = 10;
            this.ebManual2.Expanded = false;
            this.ebManual2.FlowDirection = System.Windows.Forms.FlowDirection.BottomUp;
            this.ebManual2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ebManual2.HeaderText = "ExpandBox";
            this.ebManual2.Location = new System.Drawing.Point(3, 168);
            this.ebManual2.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.ebManual2.Name = "ebManual2";
            this.ebManual2.Padding = new System.Windows.Forms.Padding(5, 0, 10, 10);
            this.ebManual2.Size = new System.Drawing.Size(15, 30);
            this.ebManual2.TabIndex = 9;
            this.ebManual2.TextColor = System.Drawing.Color.White;
            this.ebManual2.WrapContents = false;
            this.ebManual2.ExpandedChanged += new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox.ExpandedEvent(this.expandBox_ExpandedChanged);
            // 
            // cbManualCom2
            // 
            this.cbManualCom2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbManualCom2.FormattingEnabled = true;
            this.cbManualCom2.Location = new System.Drawing.Point(8, 27);
            this.cbManualCom2.Name = "cbManualCom2";
            this.cbManualCom2.Size = new System.Drawing.Size(121, 23);
            this.cbManualCom2.TabIndex = 0;
            // 
            // btnConn2
            // 
            this.btnConn2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnConn2.AutoSize = true;
            this.btnConn2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConn2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnConn2.Location = new System.Drawing.Point(3, -131);
            this.btnConn2.Name = "btnConn2";
            this.btnConn2.Size = new System.Drawing.Size(95, 29);
            this.btnConn2.TabIndex = 8;
            this.btnConn2.Text = "btnConn2";
            this.btnConn2.UseVisualStyleBackColor = true;
            this.btnConn2.Click += new System.EventHandler(this.btnConn_Click);
            // 
            // lbButtonText2
            // 
            this.lbButtonText2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbButtonText2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbButtonText2.Location = new System.Drawing.Point(0, -163);
            this.lbButtonText2.Name = "lbButtonText2";
            this.lbButtonText2.Size = new System.Drawing.Size(0, 15);
            this.lbButtonText2.TabIndex = 7;
            this.lbButtonText2.Text = "lbButtonText2";
            // 
            // lblText2
            // 
            this.lblText2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblText2.Location = new System.Drawing.Point(0, -178);
            this.lblText2.Name = "lblText2";
            this.lblText2.Size = new System.Drawing.Size(0, 15);
            this.lblText2.TabIndex = 6;
            this.lblText2.Text = "lbl_text2";
            // 
            // lblHeader2
            // 
            this.lblHeader2.AutoSize = true;
            this.lblHeader2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblHeader2.Location = new System.Drawing.Point(0, 40);
            this.lblHeader2.Name = "lblHeader2";
            this.lblHeader2.Size = new System.Drawing.Size(74, 15);
            this.lblHeader2.TabIndex = 5;
            this.lblHeader2.Text = "lbl_header2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pictureBox2);
            this.panel3.Controls.Add(this.lblLastModifier2);
            this.panel3.Controls.Add(this.lblSerialnumber2);
            this.panel3.Controls.Add(this.lbl_x_lastModifier2);
            this.panel3.Controls.Add(this.lbl_x_Serialnumber2);
            this.panel3.Controls.Add(this.shadowBorder2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(304, 68);
            this.panel3.TabIndex = 2;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(33, 51);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(240, 490);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 6;
            this.pictureBox2.TabStop = false;
            // 
            // lblLastModifier2
            // 
            this.lblLastModifier2.AutoSize = true;
            this.lblLastModifier2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLastModifier2.ForeColor = System.Drawing.Color.White;
            this.lblLastModifier2.Location = new System.Drawing.Point(167, 25);
            this.lblLastModifier2.Name = "lblLastModifier2";
            this.lblLastModifier2.Size = new System.Drawing.Size(25, 15);
            this.lblLastModifier2.TabIndex = 4;
            this.lblLastModifier2.Text = "- - -";
            // 
            // lblSerialnumber2
            // 
            this.lblSerialnumber2.AutoSize = true;
            this.lblSerialnumber2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSerialnumber2.ForeColor = System.Drawing.Color.White;
            this.lblSerialnumber2.Location = new System.Drawing.Point(167, 7);
            this.lblSerialnumber2.Name = "lblSerialnumber2";
            this.lblSerialnumber2.Size = new System.Drawing.Size(25, 15);
            this.lblSerialnumber2.TabIndex = 3;
            this.lblSerialnumber2.Text = "- - -";
            // 
            // lbl_x_lastModifier2
            // 
            this.lbl_x_lastModifier2.AutoSize = true;
            this.lbl_x_lastModifier2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_x_lastModifier2.ForeColor = System.Drawing.Color.White;
            this.lbl_x_lastModifier2.Location = new System.Drawing.Point(29, 25);
            this.lbl_x_lastModifier2.Name = "lbl_x_lastModifier2";
            this.lbl_x_lastModifier2.Size = new System.Drawing.Size(109, 15);
            this.lbl_x_lastModifier2.TabIndex = 2;
            this.lbl_x_lastModifier2.Text = "lbl_x_lastModifier2";
            // 
            // lbl_x_Serialnumber2
            // 
            this.lbl_x_Serialnumber2.AutoSize = true;
            this.lbl_x_Serialnumber2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_x_Serialnumber2.ForeColor = System.Drawing.Color.White;
            this.lbl_x_Serialnumber2.Location = new System.Drawing.Point(29, 7);
            this.lbl_x_Serialnumber2.Name = "lbl_x_Serialnumber2";
            this.lbl_x_Serialnumber2.Size = new System.Drawing.Size(121, 15);
            this.lbl_x_Serialnumber2.TabIndex = 1;
            this.lbl_x_Serialnumber2.Text = "lbl_x_Serialnumber2";
            // 
            // shadowBorder2
            // 
            this.shadowBorder2.BorderColorDisabled = System.Drawing.Color.Gray;
            this.shadowBorder2.BorderColorEnabled = System.Drawing.Color.White;
            this.shadowBorder2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.shadowBorder2.Location = new System.Drawing.Point(32, 50);
            this.shadowBorder2.Name = "shadowBorder2";
            this.shadowBorder2.Size = new System.Drawing.Size(249, 496);
            this.shadowBorder2.TabIndex = 0;
            // 
            // tmr_deviceLost
            // 
            this.tmr_deviceLost.Interval = 1;
            this.tmr_deviceLost.Tick += new System.EventHandler(this.tmr_deviceLost_Tick);
            // 
            // tmr_reconnect
            // 
            this.tmr_reconnect.Interval = 1;
            this.tmr_reconnect.Tick += new System.EventHandler(this.tmr_reconnect_Tick);
            // 
            // ConnectionEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ciSubTab1);
            this.Controls.Add(this.pnRight);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "ConnectionEditor";
            this.Size = new System.Drawing.Size(853, 586);
            this.pnRight.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pInfo.ResumeLayout(false);
            this.pInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
            this.ciSubTab1.ResumeLayout(false);
            this.ciSubTabPage1.ResumeLayout(false);
            this.pnMiddleBluetooth.ResumeLayout(false);
            this.pnMiddleBluetooth.PerformLayout();
            this.ebManual.ResumeLayout(false);
            this.pnLeft.ResumeLayout(false);
            this.pnLeft.PerformLayout();
            this.ciSubTabPage2.ResumeLayout(false);
            this.pnMiddleUSB.ResumeLayout(false);
            this.pnMiddleUSB.PerformLayout();
            this.ebManual2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
