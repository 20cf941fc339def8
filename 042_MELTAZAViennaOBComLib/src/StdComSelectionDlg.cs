/*
 * Shows a connection setup dialog for one OBComModul, lets the user pick the link type, connect
 * method, port and baud rate, and starts or ends a connection. The constructor fills the controls
 * from the module's PortSettings and subscribes to its ConnectionStateChanged event. The Connect
 * button writes the controls back into PortSettings before calling Connect. State-change events
 * then update the button caption, the status and version labels, and may start a timer that closes
 * the dialog once connected. FormClosed unsubscribes from the module again and returns OK if the
 * module is connected.
 */
#region Using directives

using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using MELTAZA.Vienna.OBComLib;
using MELTAZA.Vienna.OBComLib.Common;

#endregion

namespace MELTAZA.Vienna.OBComLib
{
  /// <summary>
  /// Connection dialog bound to one OBComModul. The Connect button's caption doubles as its
  /// state: a click acts by comparing that caption with buttonText.
  /// </summary>
  public class StdComSelectionDlg : System.Windows.Forms.Form
  {
    /// <summary>
    /// The module this dialog reads settings from, writes them into and drives; it stays null when
    /// the parameterless constructor is used.
    /// </summary>
    protected OBComModul comModul;

    #region Private Declarations
    /// <summary>
    /// Tab indexes follow the order in which InitializeComponent adds the pages: Bluetooth first,
    /// RS232 / USB second.
    /// </summary>
    private const int TAB_INDEX_BLUETOOTH = 0;
    private const int TAB_INDEX_USB_LWL = 1;
    /// <summary>
    /// Indexes into buttonText; the button caption is set from these slots and compared against
    /// them on click.
    /// </summary>
    private const int BTN_TEXT_IDX_CONNECT = 0;
    private const int BTN_TEXT_IDX_CANCEL = 1;
    private const int BTN_TEXT_IDX_DISCONNECT = 2;

    /// <summary>
    /// Pixels removed or restored when the Additional Settings checkbox is hidden or shown.
    /// </summary>
    private const int DLG_HEIGHT_DIFF = 20;
    private enum DialogLayout
    {
      Normal = 0,
      Reduced = 1
    }
    /// <summary>
    /// Starts as Normal (enum value 0), which matches the designer layout where the checkbox is
    /// visible.
    /// </summary>
    private DialogLayout dialogLayout;

    private bool fullStateInfo = false;
    private System.Windows.Forms.Timer closeDlgTimer;

    private bool closeOnConnection = true;
    /// <summary>
    /// Only the caption shown on the button is compared on click, so replacing these texts also
    /// changes what counts as Connect.
    /// </summary>
    private string[] buttonText = new string[3] { "Connect", "Cancel", "Disconnect" };
    private bool additionalSettingsEnabled = true;
    #endregion

    #region Components
    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.TabControl tabControl1;
    protected System.Windows.Forms.TabPage tabPage1;
    protected System.Windows.Forms.TabPage tabPage2;
    protected System.Windows.Forms.Panel panel1;
    protected System.Windows.Forms.ComboBox cmbSpeed;
    protected System.Windows.Forms.ComboBox cmbPort;
    protected System.Windows.Forms.RadioButton radioManualConnect;
    protected System.Windows.Forms.RadioButton radioAutoConnect;
    protected System.Windows.Forms.Button btnConnect;
    protected System.Windows.Forms.Label lblConnectionSpeed;
    protected System.Windows.Forms.Label lblStatus;
    protected System.Windows.Forms.Label lblVersion;
    protected System.Windows.Forms.GroupBox groupBox1;
    protected System.Windows.Forms.GroupBox groupBox2;
    protected System.Windows.Forms.CheckBox chkAdditionSettings;
    protected System.Windows.Forms.CheckBox chkInquiry;
    #endregion

    /// <summary>
    /// Builds only the controls: comModul stays null and closeDlgTimer is not created.
    /// </summary>
    public StdComSelectionDlg()
    {
      InitializeComponent();

    }

    public StdComSelectionDlg(OBComModul comModul)
    {
      InitializeComponent();

      this.BackColor = panel1.BackColor;
      lblVersion.Text = "";
      lblStatus.Text = "";
      closeDlgTimer = new System.Windows.Forms.Timer();
      closeDlgTimer.Interval = 2000;
      closeDlgTimer.Tick += new EventHandler(closeDlgTimer_Tick);
      // Splits the tab strip into two equal tabs, e.g. a width of 328 gives tabs 162 pixels wide.
      tabControl1.ItemSize = new Size((tabControl1.Width / 2) - 2, tabControl1.ItemSize.Height);
      
      this.comModul = comModul;

      // Preselects the module's current port when it is in the list, otherwise the first entry.
      cmbPort.Items.AddRange(OBComModul.AvailablePortsShortNames);
      if (cmbPort.Items.IndexOf(comModul.PortSettings.PortName) != -1)
        cmbPort.SelectedIndex = cmbPort.Items.IndexOf(comModul.PortSettings.PortName);
      else
        cmbPort.SelectedIndex = 0;

      // Speeds are stored as strings, so the current baud rate is matched by its ToString form.
      for (int i = 0; i < OBComModul.StdBaudRates.Length; ++i)
        cmbSpeed.Items.Add(OBComModul.StdBaudRates[i].ToString());
      if (cmbSpeed.Items.IndexOf(comModul.PortSettings.BaudRate.ToString()) != -1)
        cmbSpeed.SelectedIndex = cmbSpeed.Items.IndexOf(comModul.PortSettings.BaudRate.ToString());
      else
        cmbSpeed.SelectedIndex = 0;

      // Setting either radio fires its CheckedChanged handler, which already updates the port,
      // speed and inquiry controls.
      if (comModul.PortSettings.ConnectionMethod == MELTAZA.Vienna.OBComLib.Common.ConnectionMethod.Bluetooth)
        radioAutoConnect.Checked = true;
      else
        radioManualConnect.Checked = true;

      // Any connection type other than Bluetooth selects the RS232 / USB tab.
      if (comModul.PortSettings.ConnectionType == MELTAZA.Vienna.OBComLib.Common.ConnectionType.Bluetooth)
        tabControl1.SelectedIndex = 0;
      else
        tabControl1.SelectedIndex = 1;

      UpdateButtonText();

      // The handler is removed again in StdComSelectionDlg_FormClosed.
      comModul.ConnectionStateChanged += new OBComLib.ConnectionStateChangedEventHandler(comModul_ConnectionStateChanged);

      CheckInquiryPossible();
    }

    public bool ShowFullStatusInfo
    {
      get
      {
        return fullStateInfo;
      }
      set
      {
        fullStateInfo = value;
      }
    }

    public bool CloseOnConnection
    {
      get
      {
        return closeOnConnection;
      }
      set
      {
        closeOnConnection = value;
      }
    }

    public Color DialogColor
    {
      get
      {
        return this.BackColor;
      }
      set
      {
        this.BackColor = value;
        panel1.BackColor = value;
      }

    }

    public string Title
    {
      get
      {
        return this.Text;
      }
      set
      {
        this.Text = value;
      }
    }

    public string[] ButtonText
    {
      get
      {
        return buttonText;
      }
      set
      {
        // Arrays of any other length are ignored, so the three caption slots always exist.
        if (value.Length == 3)
        {
          buttonText = value;
          UpdateButtonText();
        }
      }
    }
    public Color ConnectButtonColor
    {
      get
      {
        return btnConnect.BackColor;
      }
      set
      {
        btnConnect.BackColor = value;
      }
    }
    public bool AdditionalSettingsEnabled
    {
      get
      {
        return additionalSettingsEnabled;
      }
      set
      {
        // AdjustDialogSize only resizes on a change, so setting the same value twice has no
        // effect.
        additionalSettingsEnabled = value;
        AdjustDialogSize();
      }
    }

    /// <summary>
    /// Collapses detailed module states into a few captions; all Bluetooth setup steps read as
    /// Connecting and the teardown steps as Closing Connection. A state not listed gives an empty
    /// string.
    /// </summary>
    private string TranslateConnectionState(ConnectionState cs)
    {
      string tmp = "";
      switch (cs)
      {
        case ConnectionState.Disconnected:
          tmp = "Disconnected";
          break;
        case ConnectionState.BT_ConnectingDongle:
        case ConnectionState.BT_ClosingOldConnection:
        case ConnectionState.BT_ConfigureDongle:
        case ConnectionState.BT_Inquiry:
        case ConnectionState.BT_CancelInquiry:
        case ConnectionState.BT_GetNames:
        case ConnectionState.BT_ResettingDongle:
        case ConnectionState.BT_SelectDevice:
        case ConnectionState.BT_CallingDevice:
        case ConnectionState.BT_BluetoothUp:
        case ConnectionState.BT_BluetoothDown:
        case ConnectionState.BT_HoldingConnection:
        case ConnectionState.BT_SwitchingToDataMode:
        case ConnectionState.Connecting:
          tmp = "Connecting";
          break;
        case ConnectionState.BT_CancelGetNames:
        case ConnectionState.BT_CancelCallDevice:
        case ConnectionState.BT_SwitchingToCmdMode:
        case ConnectionState.BT_ClosingBluetooth:
          tmp = "Closing Connection";
          break;
        case ConnectionState.Connected:
          tmp = "Connected";
          break;
        case ConnectionState.DeviceLost:
          tmp = "DeviceLost";
          break;
        case ConnectionState.Reconnecting:
          tmp = "Reconnecting";
          break;
      }
      return tmp;
    }

    private void UpdateButtonText()
    {
      // Every state other than Disconnected and Connected, including Reconnecting and DeviceLost,
      // shows the Cancel caption.
      switch (comModul.ConnectionState)
      {
        case ConnectionState.Disconnected:
          btnConnect.Text = buttonText[BTN_TEXT_IDX_CONNECT];
          break;
        case ConnectionState.Connected:
          btnConnect.Text = buttonText[BTN_TEXT_IDX_DISCONNECT];
          break;
        default:
          btnConnect.Text = buttonText[BTN_TEXT_IDX_CANCEL];
          break;
      }
    }

    private void CheckInquiryPossible()
    {
      // Inquiry is offered only on the Bluetooth tab and only when automatic connection is chosen
      // or the port box holds the automatic Bluetooth port name.
      if ((tabControl1.SelectedIndex == TAB_INDEX_BLUETOOTH)
          && (radioAutoConnect.Checked || ((cmbPort.Text != "") && (cmbPort.Text == OBComModul.AutoBluetoothPortShortName))))
      {
        chkInquiry.Visible = true;
      }
      else
      {
        chkInquiry.Visible = false;
      }

      // The speed box is locked whenever the inquiry checkbox is shown.
      if (chkInquiry.Visible)
      {
        cmbSpeed.Enabled = false;
      }
      else
      {
        cmbSpeed.Enabled = true;
      }
    }

    private void AdjustDialogSize()
    {
      // Acts only when the requested setting differs from the current layout, so the 20-pixel
      // shift is never applied twice in the same direction.
      if ((additionalSettingsEnabled == true) && (dialogLayout == DialogLayout.Reduced))
      {
        dialogLayout = DialogLayout.Normal;

        this.Height += DLG_HEIGHT_DIFF;
        panel1.Height += DLG_HEIGHT_DIFF;
        groupBox2.Height += DLG_HEIGHT_DIFF;
        btnConnect.Top += DLG_HEIGHT_DIFF;
        chkInquiry.Top += DLG_HEIGHT_DIFF;
        chkAdditionSettings.Visible = true;
      }
      else if ((additionalSettingsEnabled == false) && (dialogLayout == DialogLayout.Normal))
      {
        dialogLayout = DialogLayout.Reduced;

        this.Height -= DLG_HEIGHT_DIFF;
        panel1.Height -= DLG_HEIGHT_DIFF;
        groupBox2.Height -= DLG_HEIGHT_DIFF;
        btnConnect.Top -= DLG_HEIGHT_DIFF;
        chkInquiry.Top -= DLG_HEIGHT_DIFF;
        chkAdditionSettings.Visible = false;
      }
    }

    #region Events

    protected virtual void btnConnect_Click(object sender, EventArgs e)
    {
      Button tmpButton = (Button)sender;
      // Only the Connect caption starts a connection; a Cancel or Disconnect caption both lead to
      // Disconnect below.
      if (tmpButton.Text == ButtonText[BTN_TEXT_IDX_CONNECT])
      {
        if (radioAutoConnect.Checked)
        {
          comModul.PortSettings.ConnectionMethod = MELTAZA.Vienna.OBComLib.Common.ConnectionMethod.Bluetooth;
        }
        else if (radioManualConnect.Checked)
        {
          comModul.PortSettings.ConnectionMethod = MELTAZA.Vienna.OBComLib.Common.ConnectionMethod.Usb;
        }

        // The link type is chosen by the selected tab's caption text, so any tab not labelled
        // exactly "Bluetooth" is treated as COM.
        if (tabControl1.TabPages[tabControl1.SelectedIndex].Text == "Bluetooth")
        {
          comModul.PortSettings.ConnectionType = MELTAZA.Vienna.OBComLib.Common.ConnectionType.Bluetooth;
        }
        else
        {
          comModul.PortSettings.ConnectionType = MELTAZA.Vienna.OBComLib.Common.ConnectionType.COM;
        }
        // A speed box holding text that is not a number stops the connect attempt.
        int baudRate;
        if (!Int32.TryParse(cmbSpeed.Text, out baudRate))
        {
          MessageBox.Show("Selected speed is not valid", "GarsaNixLib: ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        comModul.PortSettings.PortName = cmbPort.Text;
        comModul.PortSettings.BaudRate = baudRate;
        
        // The module skips the last used device only when the inquiry box is both shown and
        // checked; in every other case it tries that device first.
        if (chkInquiry.Visible)
        {
          if (chkInquiry.Checked)
          {
            comModul.TryLastDeviceFirst = false;
          }
          else
          {
            comModul.TryLastDeviceFirst = true;
          }
        }
        else
        {
          comModul.TryLastDeviceFirst = true;
          
        }
        // On success the caption becomes Cancel at once, before any state event arrives, so a
        // second click cancels the attempt. Other error codes leave the caption unchanged.
        OBComModul.ErrorCode returnCode = comModul.Connect();
        switch (returnCode)
        {
          case OBComModul.ErrorCode.NoError:
            tmpButton.Text = ButtonText[BTN_TEXT_IDX_CANCEL];
            break;
          case OBComModul.ErrorCode.BluetoothAdapterNotAvailable:
            MessageBox.Show("Automatic Bluetooth Connection not possible!\nFabrikam Bluetooth Adapter not found!",
                            "GarsaNixLIb: ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            break;
          case OBComModul.ErrorCode.SelectedComPortNotAvailable:
            MessageBox.Show("Selected port is not available", "GarsaNixLib: ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            break;
          default:
            break;
        }
      }
      else
      {
        comModul.Disconnect();
      }
    }

    protected virtual void StdComSelectionDlg_FormClosed(object sender, FormClosedEventArgs e)
    {
      // A new delegate for the same method and target removes the earlier subscription, so the
      // module no longer calls into the closed form.
      comModul.ConnectionStateChanged -= new OBComLib.ConnectionStateChangedEventHandler(comModul_ConnectionStateChanged);
      if (this.comModul.ConnectionState == ConnectionState.Connected)
      {
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
      }
    }

    protected virtual void StdComSelectionDlg_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Runs on each module state change. It refreshes the caption and status text, fills the
    /// version label once connected, and re-selects the port and speed the module uses. The dialog
    /// is then closed through the timer rather than directly.
    /// </summary>
    protected virtual void comModul_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
    {
      UpdateButtonText();
      // The raw enum name is shown when full status info is on; otherwise the shorter caption from
      // TranslateConnectionState.
      if (fullStateInfo)
        lblStatus.Text = e.NewState.ToString();
      else
        lblStatus.Text = TranslateConnectionState(e.NewState);

      if (e.NewState == ConnectionState.Connected)
      {
        lblVersion.Text = comModul.ProductVersion;
        int idx = cmbPort.Items.IndexOf(comModul.PortSettings.PortName);
        if (idx != -1)
        {
          cmbPort.SelectedIndex = idx;
        }
      }
      else if (e.NewState == ConnectionState.BT_ConnectingDongle)
      {
        int idx = cmbPort.Items.IndexOf(comModul.PortSettings.PortName);
        if (idx != -1)
        {
          cmbPort.SelectedIndex = idx;
        }
        idx = cmbSpeed.Items.IndexOf(comModul.PortSettings.BaudRate.ToString());
        if (idx != -1)
        {
          cmbSpeed.SelectedIndex = idx;
        }
      }
      else if (e.NewState == ConnectionState.Disconnected)
      {
        lblVersion.Text = "";
      }
      // Checks the module's current state, not e.NewState, before arming the close timer.
      if ((closeOnConnection == true) && (comModul.ConnectionState == ConnectionState.Connected))
      {
        closeDlgTimer.Enabled = true;
      }
    }

    protected virtual void lblStatus_MouseDown(object sender, MouseEventArgs e)
    {
      // A right-button double click toggles between raw and short status text, which applies from
      // the next state change.
      if ((e.Button == MouseButtons.Right) && (e.Clicks > 1))
      {
        fullStateInfo = !fullStateInfo;
      }
    }

    protected virtual void closeDlgTimer_Tick(object sender, EventArgs e)
    {
      // The condition is checked again after the 2000 ms delay, so a connection lost in between
      // keeps the dialog open. The timer is not stopped, so it keeps ticking and closes the form
      // at the first tick where both conditions hold.
      if ((closeOnConnection == true) && (comModul.ConnectionState == ConnectionState.Connected))
      {
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
      }
    }

    private void chkAdditionalSettings_CheckedChanged(object sender, EventArgs e)
    {
      // The checkbox acts as a button: it opens the extra settings dialog only while disconnected
      // and is then unchecked again. That second CheckedChanged call finds Checked false and does
      // nothing.
      if (chkAdditionSettings.Checked)
      {
        if (comModul.ConnectionState == ConnectionState.Disconnected)
        {
          // The settings dialog is given the module and the current dialog and button colours.
          AdditionalSettingsDlg addSetDlg = new AdditionalSettingsDlg(comModul);
          addSetDlg.StartPosition = FormStartPosition.CenterParent;
          addSetDlg.DialogColor = DialogColor;
          addSetDlg.ButtonColor = ConnectButtonColor;
          addSetDlg.ShowDialog();
        }
        else
        {
          MessageBox.Show("You must close the connection first!", "Additional Settings ...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        chkAdditionSettings.Checked = false;
      }
    }

    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      CheckInquiryPossible();
    }

    private void radioAutoConnect_CheckedChanged(object sender, EventArgs e)
    {
      // Runs CheckInquiryPossible first; the speed-box lines below then set the final enabled
      // state.
      CheckInquiryPossible();
      if (radioAutoConnect.Checked)
      {
        // In automatic mode the port is not chosen by hand.
        cmbPort.Enabled = false;
      }
      else
      {
        cmbPort.Enabled = true;
      }
      // The speed box is disabled only for automatic connection on the Bluetooth tab.
      if ((tabControl1.SelectedIndex == TAB_INDEX_BLUETOOTH) && radioAutoConnect.Checked)
      {
        cmbSpeed.Enabled = false;
      }
      else
      {
        cmbSpeed.Enabled = true;
      }
    }

    private void radioManualConnect_CheckedChanged(object sender, EventArgs e)
    {
      CheckInquiryPossible();
    }

    private void cmbPort_SelectedIndexChanged(object sender, EventArgs e)
    {
      CheckInquiryPossible();
    }
    #endregion

    #region Windows-Generated Code
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: the tab pages have zero height, so the tab strip works only as a selector
    /// above panel1. Manual connection starts checked until the constructor applies the module's
    /// settings.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.panel1 = new System.Windows.Forms.Panel();
      this.chkInquiry = new System.Windows.Forms.CheckBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.chkAdditionSettings = new System.Windows.Forms.CheckBox();
      this.radioAutoConnect = new System.Windows.Forms.RadioButton();
      this.lblConnectionSpeed = new System.Windows.Forms.Label();
      this.radioManualConnect = new System.Windows.Forms.RadioButton();
      this.cmbSpeed = new System.Windows.Forms.ComboBox();
      this.cmbPort = new System.Windows.Forms.ComboBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lblStatus = new System.Windows.Forms.Label();
      this.lblVersion = new System.Windows.Forms.Label();
      this.btnConnect = new System.Windows.Forms.Button();
      this.tabControl1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Location = new System.Drawing.Point(0, 3);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(328, 24);
      this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.tabControl1.TabIndex = 0;
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // tabPage1
      // 
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(320, 0);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "Bluetooth";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // tabPage2
      // 
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(320, 0);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "RS232 / USB";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.SystemColors.Window;
      this.panel1.Controls.Add(this.chkInquiry);
      this.panel1.Controls.Add(this.groupBox2);
      this.panel1.Controls.Add(this.groupBox1);
      this.panel1.Controls.Add(this.btnConnect);
      this.panel1.Location = new System.Drawing.Point(0, 25);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(328, 239);
      this.panel1.TabIndex = 1;
      // 
      // chkInquiry
      // 
      this.chkInquiry.AutoSize = true;
      this.chkInquiry.Location = new System.Drawing.Point(238, 213);
      this.chkInquiry.Name = "chkInquiry";
      this.chkInquiry.Size = new System.Drawing.Size(57, 17);
      this.chkInquiry.TabIndex = 10;
      this.chkInquiry.Text = "Inquiry";
      this.chkInquiry.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.chkAdditionSettings);
      this.groupBox2.Controls.Add(this.radioAutoConnect);
      this.groupBox2.Controls.Add(this.lblConnectionSpeed);
      this.groupBox2.Controls.Add(this.radioManualConnect);
      this.groupBox2.Controls.Add(this.cmbSpeed);
      this.groupBox2.Controls.Add(this.cmbPort);
      this.groupBox2.Location = new System.Drawing.Point(9, 71);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(310, 130);
      this.groupBox2.TabIndex = 9;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Settings";
      // 
      // chkAdditionSettings
      // 
      this.chkAdditionSettings.AutoSize = true;
      this.chkAdditionSettings.Location = new System.Drawing.Point(67, 98);
      this.chkAdditionSettings.Name = "chkAdditionSettings";
      this.chkAdditionSettings.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.chkAdditionSettings.Size = new System.Drawing.Size(125, 17);
      this.chkAdditionSettings.TabIndex = 6;
      this.chkAdditionSettings.Text = "Additional Settings ...";
      this.chkAdditionSettings.UseVisualStyleBackColor = true;
      this.chkAdditionSettings.CheckedChanged += new System.EventHandler(this.chkAdditionalSettings_CheckedChanged);
      // 
      // radioAutoConnect
      // 
      this.radioAutoConnect.AutoSize = true;
      this.radioAutoConnect.Location = new System.Drawing.Point(51, 17);
      this.radioAutoConnect.Name = "radioAutoConnect";
      this.radioAutoConnect.Size = new System.Drawing.Size(129, 17);
      this.radioAutoConnect.TabIndex = 1;
      this.radioAutoConnect.Text = "Automatic Connection";
      this.radioAutoConnect.UseVisualStyleBackColor = true;
      this.radioAutoConnect.CheckedChanged += new System.EventHandler(this.radioAutoConnect_CheckedChanged);
      // 
      // lblConnectionSpeed
      // 
      this.lblConnectionSpeed.AutoSize = true;
      this.lblConnectionSpeed.Location = new System.Drawing.Point(67, 73);
      this.lblConnectionSpeed.Name = "lblConnectionSpeed";
      this.lblConnectionSpeed.Size = new System.Drawing.Size(95, 13);
      this.lblConnectionSpeed.TabIndex = 5;
      this.lblConnectionSpeed.Text = "Connection Speed";
      // 
      // radioManualConnect
      // 
      this.radioManualConnect.AutoSize = true;
      this.radioManualConnect.Checked = true;
      this.radioManualConnect.Location = new System.Drawing.Point(51, 40);
      this.radioManualConnect.Name = "radioManualConnect";
      this.radioManualConnect.Size = new System.Drawing.Size(117, 17);
      this.radioManualConnect.TabIndex = 2;
      this.radioManualConnect.TabStop = true;
      this.radioManualConnect.Text = "Manual Connection";
      this.radioManualConnect.UseVisualStyleBackColor = true;
      this.radioManualConnect.CheckedChanged += new System.EventHandler(this.radioManualConnect_CheckedChanged);
      // 
      // cmbSpeed
      // 
      this.cmbSpeed.FormattingEnabled = true;
      this.cmbSpeed.Location = new System.Drawing.Point(195, 69);
      this.cmbSpeed.Name = "cmbSpeed";
      this.cmbSpeed.Size = new System.Drawing.Size(65, 21);
      this.cmbSpeed.TabIndex = 4;
      // 
      // cmbPort
      // 
      this.cmbPort.FormattingEnabled = true;
      this.cmbPort.Location = new System.Drawing.Point(195, 39);
      this.cmbPort.Name = "cmbPort";
      this.cmbPort.Size = new System.Drawing.Size(65, 21);
      this.cmbPort.TabIndex = 3;
      this.cmbPort.SelectedIndexChanged += new System.EventHandler(this.cmbPort_SelectedIndexChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.lblStatus);
      this.groupBox1.Controls.Add(this.lblVersion);
      this.groupBox1.Location = new System.Drawing.Point(9, 5);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(310, 60);
      this.groupBox1.TabIndex = 8;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Status";
      // 
      // lblStatus
      // 
      this.lblStatus.AutoSize = true;
      this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblStatus.Location = new System.Drawing.Point(70, 12);
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(64, 25);
      this.lblStatus.TabIndex = 6;
      this.lblStatus.Text = "label1";
      this.lblStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblStatus_MouseDown);
      // 
      // lblVersion
      // 
      this.lblVersion.AutoSize = true;
      this.lblVersion.Location = new System.Drawing.Point(72, 37);
      this.lblVersion.Name = "lblVersion";
      this.lblVersion.Size = new System.Drawing.Size(35, 13);
      this.lblVersion.TabIndex = 7;
      this.lblVersion.Text = "label1";
      // 
      // btnConnect
      // 
      this.btnConnect.Location = new System.Drawing.Point(106, 207);
      this.btnConnect.Name = "btnConnect";
      this.btnConnect.Size = new System.Drawing.Size(117, 23);
      this.btnConnect.TabIndex = 0;
      this.btnConnect.Text = "Connect";
      this.btnConnect.UseVisualStyleBackColor = true;
      this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
      // 
      // StdComSelectionDlg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(327, 262);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.tabControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "StdComSelectionDlg";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Connection Setup";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StdComSelectionDlg_FormClosed);
      this.Load += new System.EventHandler(this.StdComSelectionDlg_Load);
      this.tabControl1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

   }
}
