/*
 * A Windows Forms setup tab built on EdElbBASE that shows a battery indicator, a connection
 * progress control, program caption and name labels, an EMG window, a signal-dump button and a
 * wizard-continue button. Base-class notifications such as connection changes, battery
 * percentages, settings changes and wizard open or close are routed into EdElbSetup_Paint,
 * PaintBattCtrl or BtnWizardDlgOpenShow, which refresh these controls. When the window handle is
 * created, the EMG window and dump button handles are passed to m_oElb under codes 2 and 4, and
 * zero handles replace them when it is destroyed. EdElbSetup_Resize lays out the labels relative
 * to the battery control.
 */
namespace MELTAZA.ELNOREN.Editors
{
    using MELTAZA.TORTALIN.ValvoVik.Editors;
    using MELTAZA.Vienna.ElbSftCommon;
    using MELTAZA.Vienna.OBUICtrls.ConnectionProgress;
    using AlteRix;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [LoadableEditor(true)]
    public class EdElbSetup : EdElbBASE
    {
        private Container components;
        private Button btnEMGstartStop;
        private Button btnWzrdContinue;
        private BatteryStateCtrl m_oBattCtrl;
        private Label m_oLblProgCaption;
        private ConnProgCtrl connProgCtrl1;
        private Label m_oLblProgName;
        private IntPtr m_ptr;

        /// <summary>
        /// InitializeComponent must run first because it creates the buttons and connProgCtrl1 used
        /// below. The light-blue background replaces the dark blue set there, and 0x210 by 0x128
        /// (528 by 296) replaces its 460 by 343 size. Resize is subscribed only after both labels
        /// exist, because EdElbSetup_Resize sizes them; the Size set earlier therefore triggers no
        /// handler.
        /// </summary>
        public EdElbSetup() : base(4, "ValvoVik Setup Tab", "Setup", 0xd794, true)
        {
            this.m_ptr = IntPtr.Zero;
            this.InitializeComponent();
            this.m_oBattCtrl = new BatteryStateCtrl();
            this.Controls.Add(this.m_oBattCtrl);
            this.m_oBattCtrl.Enabled = false;
            this.connProgCtrl1.BkgrClrDraveLia = ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_LightBlue;
            this.ConnProgCtrl = this.connProgCtrl1;
            this.Name = "EdElbSetup";
            this.Size = new Size(0x210, 0x128);
            this.m_oLblProgCaption = new Label();
            this.Controls.Add(this.m_oLblProgCaption);
            this.m_oLblProgName = new Label();
            this.Controls.Add(this.m_oLblProgName);
            this.m_bWzrdDlgOpacity = true;
            this.Resize += new EventHandler(this.EdElbSetup_Resize);
            this.HandleCreated += new EventHandler(this.EdElbSetup_HandleCreated);
            this.HandleDestroyed += new EventHandler(this.EdElbSetup_HandleDestroyed);
            this.btnWzrdContinue.Click += new EventHandler(this.btnWzrdContinue_Click);
            this.btnEMGstartStop.Font = OBCI.OBStdFont;
            this.btnWzrdContinue.Font = OBCI.OBStdFont;
        }

        private void btnEMGstartStop_Click_1(object sender, EventArgs e)
        {
            // Each click flips the base SignalDump flag, so the same button both starts and stops
            // the dump.
            base.SignalDump = !base.SignalDump;
        }

        private void btnWzrdContinue_Click(object sender, EventArgs e)
        {
            this.WizardReOpen();
        }

        public override void BatteryStatePercentageReceived(byte byPercentage)
        {
            this.PaintBattCtrl(this.m_oBattCtrl, false, true, byPercentage);
        }

        public override void BecomActiveEx(string previousActiveTabName)
        {
            base.BecomActiveEx(previousActiveTabName);
            // The paint handler ignores its arguments, so it is called directly with nulls to
            // refresh the tab whenever it becomes active.
            this.EdElbSetup_Paint(null, null);
        }

        /// <summary>
        /// Enables or disables the button rather than hiding it.
        /// </summary>
        public void BtnWizardDlgOpenShow(bool bShow)
        {
            this.btnWzrdContinue.Enabled = bShow;
        }

        public override void ConnectionEstablished()
        {
            this.PaintBattCtrl(this.m_oBattCtrl, true);
            this.EdElbSetup_Paint(null, null);
        }

        public override void ConnectionSuspended()
        {
            this.PaintBattCtrl(this.m_oBattCtrl, true);
            this.EdElbSetup_Paint(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void DynamicArmsSettingsChanged()
        {
            IniProgBtnStates states = new IniProgBtnStates();
            base.IniProgramButtonStatesGet(ref states);
            base.ProgramNameGet(ref this.m_oLblProgCaption, ref this.m_oLblProgName);
        }

        private void EdElbSetup_HandleCreated(object sender, EventArgs e)
        {
            // The EMG window handle goes to m_oElb under code 2 and the dump button handle under
            // code 4; the button stays disabled while a motion dump is running.
            base.m_oElb.WndCtrlPass(2, this.emgWindow1.Handle);
            this.btnEMGstartStop.Enabled = !base.m_oElb.MotionDumpRunning();
            base.m_oElb.WndCtrlPass(4, this.btnEMGstartStop.Handle);
            this.EdElbSetup_Paint(null, null);
        }

        private void EdElbSetup_HandleDestroyed(object sender, EventArgs e)
        {
            IntPtr ptr = IntPtr.Zero;
            // Both registrations are replaced with zero handles, in the reverse order of
            // HandleCreated.
            base.m_oElb.WndCtrlPass(4, ptr);
            base.m_oElb.WndCtrlPass(2, ptr);
        }

        private void EdElbSetup_Paint(object sender, PaintEventArgs e)
        {
            // When the base suppresses derived painting, nothing on this tab is refreshed.
            if (!base.SuppressPaintOfDerivedClass)
            {
                base.OnDrawEx(ref this.btnWzrdContinue);
                // Closes a wizard that is still open after m_oElb reports it is no longer wanted.
                if (base.WizardOpened && !base.m_oElb.WizardWantedStateGet())
                {
                    base.WizardClose();
                }
                base.PaintBattCtrl(this.m_oBattCtrl, false);
                // The continue button is usable only while no wizard is open.
                this.BtnWizardDlgOpenShow(!base.WizardOpened);
                base.ProgramNameGet(ref this.m_oLblProgCaption, ref this.m_oLblProgName);
                this.btnEMGstartStop.Enabled = !base.m_oElb.MotionDumpRunning();
                this.DynamicArmsSettingsChanged();
            }
        }

        private void EdElbSetup_Resize(object sender, EventArgs e)
        {
            base.ResizeEdElbBASE(base.m_nTabCode, base.ClientRectangle.Width, base.ClientRectangle.Height);
            if (this.m_oBattCtrl != null)
            {
                this.m_oBattCtrl.Width = 0x1b;
                this.m_oBattCtrl.Height = 14;
                this.m_oBattCtrl.Top = 0x10;
                // Right-aligns the indicator 116 pixels from the right edge: with a 528-pixel
                // client width, 528 - 27 - 100 - 16 = 385, before the base offset is added.
                this.m_oBattCtrl.Left = ((base.ClientRectangle.Width - this.m_oBattCtrl.Width) - 100) - 0x10;
                this.m_oBattCtrl.Left += base.m_nOffsetBattCtrl_Left;
                this.m_oBattCtrl.Invalidate();
            }
            this.m_oLblProgCaption.Height = base.ProgramLabelHeigth;
            this.m_oLblProgCaption.Left = base.ProgramLabelLeft;
            this.m_oLblProgCaption.Top = base.ProgramLabelTop;
            // Leaves 88 pixels before the battery control: with the battery at 385 and a label
            // left of 10, the width is 385 - 10 - 8 - 80 = 287.
            this.m_oLblProgCaption.Width = ((this.m_oBattCtrl.Left - base.ProgramLabelLeft) - 8) - 80;
            this.m_oLblProgName.Height = 30;
            this.m_oLblProgName.Left = this.m_oLblProgCaption.Left;
            // The name label sits 4 pixels below the caption and matches its left edge and width.
            this.m_oLblProgName.Top = this.m_oLblProgCaption.Bottom + 4;
            this.m_oLblProgName.Width = this.m_oLblProgCaption.Width;
        }

        public override void EMGsetBtnText(string str)
        {
            this.btnEMGstartStop.Text = str;
        }

        public override void EMGstartStop(bool bStart)
        {
            this.emgWindow1.Start = bStart;
        }

        public override void FetchSignalDumpData(byte[] byaBuffer)
        {
            // Bytes 4 to 7 hold a little-endian 32-bit length; for example 0x20, 0x01, 0, 0 gives
            // 288.
            int nLength = (((byaBuffer[7] << 0x18) | (byaBuffer[6] << 0x10)) | (byaBuffer[5] << 8)) | byaBuffer[4];
            // Buffers of 10 or fewer bytes are dropped and not passed to the base.
            if (nLength > 10)
            {
                // EMG samples begin at offset 8, right after the length field.
                this.emgWindow1.DrawEMGData(byaBuffer, 8, nLength);
                base.FetchSignalDumpData(byaBuffer);
            }
        }

        /// <summary>
        /// Creates and places the buttons and the connection control, and wires the dump button's
        /// Click and the tab's Paint handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnEMGstartStop = new Button();
            this.btnWzrdContinue = new Button();
            this.connProgCtrl1 = new ConnProgCtrl();
            base.SuspendLayout();
            this.btnEMGstartStop.Location = new Point(0xcf, 0x10a);
            this.btnEMGstartStop.Name = "btnEMGstartStop";
            this.btnEMGstartStop.Size = new Size(0x57, 0x1a);
            this.btnEMGstartStop.TabIndex = 1;
            this.btnEMGstartStop.Text = "[dump]";
            this.btnEMGstartStop.UseVisualStyleBackColor = true;
            this.btnEMGstartStop.Click += new EventHandler(this.btnEMGstartStop_Click_1);
            this.btnWzrdContinue.Location = new Point(0xcf, 0xea);
            this.btnWzrdContinue.Name = "btnWzrdContinue";
            this.btnWzrdContinue.Size = new Size(0x66, 0x1a);
            this.btnWzrdContinue.TabIndex = 2;
            this.btnWzrdContinue.Text = "[wizard-continue]";
            this.btnWzrdContinue.UseVisualStyleBackColor = true;
            this.connProgCtrl1.BkgrClrDraveLia = ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue;
            this.connProgCtrl1.ConnectionState = eConnectionState.eCsDisconnected;
            this.connProgCtrl1.Location = new Point(0x182, 0x2c);
            this.connProgCtrl1.Name = "connProgCtrl1";
            this.connProgCtrl1.Size = new Size(30, 11);
            this.connProgCtrl1.TabIndex = 3;
            this.connProgCtrl1.TimerIntervallMS = 500;
            this.connProgCtrl1.ToolTipText = "";
            this.Controls.Add(this.connProgCtrl1);
            this.Controls.Add(this.btnWzrdContinue);
            this.Controls.Add(this.btnEMGstartStop);
            this.Name = "EdElbSetup";
            this.Size = new Size(460, 0x157);
            this.Paint += new PaintEventHandler(this.EdElbSetup_Paint);
            base.ResumeLayout(false);
        }

        protected override void OnSetEMGStruct()
        {
            if (this.m_bEMG)
            {
                // Applies only when m_bEMG is set; a null shared buffer is passed with length 0.
                this.emgWindow1.SetEMGStruct(EdElbBASE.m_byaEMG, (EdElbBASE.m_byaEMG != null) ? EdElbBASE.m_byaEMG.Length : 0, 10, 20.0);
                this.emgWindow1.SetEMGDumpType(this.emgWindow1.Index, 0x79);
            }
        }

        protected override void OnUnsetEMGStruct()
        {
            // Clears the EMG window's buffer by passing null with zero length and parameters.
            this.emgWindow1.SetEMGStruct(null, 0, 0, 0.0);
        }

        public override void OfflineDataProgramNameDisplay()
        {
            base.OfflineDataProgramNameDisplay(ref this.m_oLblProgCaption, ref this.m_oLblProgName);
        }

        public override void OnWizardDlgClosed()
        {
            this.BtnWizardDlgOpenShow(true);
        }

        public override void OnWizardDlgOpened()
        {
            this.BtnWizardDlgOpenShow(false);
        }

        public override void PaintBattCtrl(bool bForcePaint)
        {
            base.PaintBattCtrl(this.m_oBattCtrl, bForcePaint);
        }

        public override void ProgramNameDisplay()
        {
            base.ProgramNameGet(ref this.m_oLblProgCaption, ref this.m_oLblProgName);
        }

        protected override void TranslateUI()
        {
            base.TranslateUI();
            base.EMGbuttonTextChanged();
            byte btnPercentage = 0;
            if (this.m_oBattCtrl != null)
            {
                // The tooltip reuses the indicator's current value, or 0 when there is no
                // indicator.
                btnPercentage = this.m_oBattCtrl.Value;
            }
            base.SetToolTip4BatteryState(this.m_oBattCtrl, btnPercentage);
            base.OnDrawEx(ref this.btnWzrdContinue);
            base.ProgramNameGet(ref this.m_oLblProgCaption, ref this.m_oLblProgName);
        }

        /// <summary>
        /// Leaves rect unchanged, so the caller's rectangle is kept.
        /// </summary>
        public override void WizardDlgSize(int nWizardStepCode, int nCodeDetail, string strTextBody, ref Rectangle rect)
        {
        }

        public override int WizardGetDlgWidth()
        {
            // The wizard dialog width is a fixed 300 on this tab.
            return 300;
        }

        public override IntPtr HWND
        {
            get
            {
                // Exposes this control's own window handle.
                return base.Handle;
            }
        }
    }
}
