/*
 * Implements the Customizing tab of the elbow editor: it hosts the EMG signal window, a dump
 * start/stop button, a battery indicator, a connection progress control and two program name
 * labels. The constructor builds the controls and hooks resize, handle and paint events. On handle
 * creation the button and EMG window handles are passed to m_oElb, and on destruction zero handles
 * replace them. Connection changes, tab activation and painting all run through one paint handler
 * that refreshes the battery, program name, program button states and dump button. Layout follows
 * a stored EMG width, and dump buffers carry a byte count at offset 4 with data from offset 8.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Editors;
using MELTAZA.Vienna.ElbSftCommon;
using MELTAZA.TORTALIN.ValvoVik;
using MELTAZA.TORTALIN.ValvoVik.Editors;
using MELTAZA.TORTALIN.EMG;
using MELTAZA.Vienna.ELNOREN;

namespace MELTAZA.ELNOREN.Editors
{
	[LoadableEditor(true)]
	public class EdElbCustomizing : EdElbBASE
	{
		private System.ComponentModel.Container components;

        /// <summary>
        /// Last EMG width given to ResizeMeEx, reused by ResizeTab; until PostSizing delivers a
        /// width, layout is computed against 0.
        /// </summary>
        private int _nEMGwidth = 0;

		private IntPtr m_ptr = (IntPtr)0;

		private System.Windows.Forms.Button btnEMGstartStop;
        private AlteRix.BatteryStateCtrl m_oBattCtrl;
        private Label m_oLblProgCaption;
        private MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl connProgCtrl1;
        private Label m_oLblProgName;

		public EdElbCustomizing() : base((int)MELTAZA.TORTALIN.ValvoVik.Editors.ElbowEditor.TabID.tabElbCustomizing, 
			"ValvoVik Customizing Tab", "Customizing", (int)MELTAZA.Vienna.ELNOREN.GUI.GUICode.btnCustomizing, true)
		{
			// Must run first: it creates btnEMGstartStop and connProgCtrl1, which the lines below
			// configure.
			this.InitializeComponent();
            //
            // Battery state control
            //
            m_oBattCtrl = new AlteRix.BatteryStateCtrl();
            this.Controls.Add(m_oBattCtrl);
            m_oBattCtrl.Enabled = false;

            //
            // Connection Progress Control
            //
            connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_LightBlue;
            base.ConnProgCtrl = connProgCtrl1;

			// These replace the designer's name and size, so the tab ends up named "EdElbSetup" at
			// 528x296.
			this.Name = "EdElbSetup";
			this.Size = new System.Drawing.Size(528, 296);

            //
            // Program Name Label
            //
            this.m_oLblProgCaption = new Label();

            this.Controls.Add(this.m_oLblProgCaption);

            this.m_oLblProgName = new Label();
            this.Controls.Add(this.m_oLblProgName);

			this.SizeChanged += new System.EventHandler(this.EdElbCustomizing_SizeChanged);
			this.HandleCreated += new System.EventHandler(this.EdElbCustomizing_HandleCreated);
			this.HandleDestroyed += new System.EventHandler(this.EdElbCustomizing_HandleDestroyed);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.EdElbCustomizing_Paint);
			// Repaints the whole client area on every resize, not only the exposed part.
			this.ResizeRedraw = true;

			btnEMGstartStop.Font = OBCI.OBStdFont;
		}


		/// <summary>
		/// Also called directly with null arguments from several overrides; it reads neither sender
		/// nor e, so that is harmless.
		/// </summary>
		private void EdElbCustomizing_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			base.OnDraw();

            PaintBattCtrl(m_oBattCtrl, false);

            ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);


            this.DynamicArmsSettingsChanged();

            // Possible that we stopped connection during dumping...
            btnEMGstartStop.Enabled = !m_oElb.MotionDumpRunning();
        }


        public override void ConnectionEstablished()
        {
            // Calls the paint handler directly instead of Invalidate, so the refresh happens
            // synchronously on the calling thread.
            this.EdElbCustomizing_Paint(null, null);
        }


        public override void ConnectionSuspended()
        {
            this.EdElbCustomizing_Paint(null, null);
        }



        public override void BatteryStatePercentageReceived(byte byPercentage)
        {
            this.PaintBattCtrl(m_oBattCtrl, false, true, byPercentage);
        }


		private void EdElbCustomizing_HandleCreated(object sender, System.EventArgs e)
		{
			// Inside HandleCreated this tab's handle exists; reading the child Handle properties
			// creates their handles if needed.
			m_oElb.WndCtrlPass((int)ValvoVik.ControlType.ctrlDumpButton, this.btnEMGstartStop.Handle);
			m_oElb.WndCtrlPass((int)ValvoVik.ControlType.ctrlEMGWindow, this.emgWindow1.Handle);

            EdElbCustomizing_Paint(null, null);
		}

		private void EdElbCustomizing_HandleDestroyed(object sender, System.EventArgs e)
		{
			// A zero handle tells m_oElb to stop using the destroyed windows.
			IntPtr ptr = (IntPtr)0;
			m_oElb.WndCtrlPass((int)ValvoVik.ControlType.ctrlDumpButton, ptr);
			m_oElb.WndCtrlPass((int)ValvoVik.ControlType.ctrlEMGWindow, ptr);
		}

		private void EdElbCustomizing_SizeChanged(object sender, System.EventArgs e)
		{
            this.Invalidate();
			// The base class receives this tab's code and the current client size.
			ResizeEdElbBASE(m_nTabCode, ClientRectangle.Width, ClientRectangle.Height);
		}

		public override void PostSizing(int nCode, int nPosLeft)
		{
			// Only the left border of the EMG window matters here; its position is taken as the
			// EMG width.
			if (nCode == (int)GUI.GUICode.elnorenEditorCustomizingPosLeftBorderEMGWindow)
				ResizeMeEx(nPosLeft);
		}

		public override void ResizeTab()
		{
			ResizeMeEx(_nEMGwidth);
		}

		private void ResizeMeEx(int nEMGwidth)
		{
			_nEMGwidth = nEMGwidth;


            if (this.m_oBattCtrl != null)
            {
                this.m_oBattCtrl.Width = 27;
                this.m_oBattCtrl.Height = 14;
                this.m_oBattCtrl.Top = 16;
                // Right-aligns the battery 16 px inside the EMG width, e.g. width 400, offset 0:
                // 400 - 27 - 16 = 357.
                this.m_oBattCtrl.Left = (nEMGwidth - this.m_oBattCtrl.Width - 16) + m_nOffsetBattCtrl_Left;
                this.ResizeProgramNameLabels();
                this.m_oBattCtrl.Invalidate();
            }


			// Define width and height for the progam name label display
			int nLeft = 40;	// The battery control may not be displayed layter, so let us start with some value.
			// A null m_oElb counts as disconnected.
			bool bConnected = ((m_oElb == null) ? false : m_oElb.Connected());
			// Offline data shown while disconnected moves the caption to ProgramLabelLeft;
			// otherwise it starts at 40.
			if (this.OfflineDataAvailable && !bConnected)
				nLeft = this.ProgramLabelLeft;
            this.m_oLblProgCaption.Height = this.ProgramLabelHeigth;
            this.m_oLblProgCaption.Left = nLeft;
            this.m_oLblProgCaption.Top = this.ProgramLabelTop;
            // Caption ends 8 px before the battery, e.g. 357 - 40 - 8 = 309.
            this.m_oLblProgCaption.Width = m_oBattCtrl.Left - nLeft - 8;


            this.m_oLblProgName.Height = 30;    // Twice the height (assumption: csLblMiddle) is required, because of the right margin when TextAlign is centered...
            this.m_oLblProgName.Left = this.m_oLblProgCaption.Left;
            this.m_oLblProgName.Top = this.m_oLblProgCaption.Bottom + 4;

            this.m_oLblProgName.Width = this.m_oLblProgCaption.Width;
            // This replaces the width set just above, so the name label extends to 16 px short of
            // the EMG width, e.g. 400 - 40 - 16 = 344.
            this.m_oLblProgName.Width = nEMGwidth - this.m_oLblProgName.Left - 16;
		}



        public void ResizeProgramNameLabels()
        {
            // When called from ResizeMeEx this runs before the labels are repositioned, so it uses
            // the caption's previous Left; ResizeMeEx then sets both widths again.
            m_oLblProgCaption.Width = m_oLblProgName.Width = m_oBattCtrl.Left - 8 - m_oLblProgCaption.Left;
        }


        public override void WizardDlgSize(int nWizardStepCode, int nCodeDetail, string strTextBody, ref Rectangle rect)
        {
        }

        public override int WizardGetDlgWidth()
        {
            return 300;
        }

		public override IntPtr HWND
		{
			get
			{
				return this.Handle;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        protected override void TranslateUI()
        {
            base.TranslateUI();

            this.EMGbuttonTextChanged();

            // Defaults to 0 when no battery control exists, so the tooltip still gets a value.
            byte by = 0;
            if (m_oBattCtrl != null)
                by = m_oBattCtrl.Value;
            this.SetToolTip4BatteryState(m_oBattCtrl, by);

            this.ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);
        }


        public override void DynamicArmsSettingsChanged()
        {
            IniProgBtnStates oIniProgBtnStates = new IniProgBtnStates();
            // Fills the button state flags from the base class, then forwards them to m_oElb under
            // this tab's ID in the order shown.
            this.IniProgramButtonStatesGet(ref oIniProgBtnStates);

            m_oElb.IniProgramBtnStateSet((int)ElbowEditor.TabID.tabElbCustomizing, oIniProgBtnStates.bBtnEnableProgSave, oIniProgBtnStates.bBtnEnableProgSaveAs, oIniProgBtnStates.bBtnShowProgDelete, oIniProgBtnStates.bBtnShowProgSave, oIniProgBtnStates.bBtnShowProgSaveAs, oIniProgBtnStates.bBtnShowProgDelete);
            this.ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);
            this.ResizeProgramNameLabels();
        }



        public override void OfflineDataProgramNameDisplay()
        {
            base.OfflineDataProgramNameDisplay(ref m_oLblProgCaption, ref m_oLblProgName);
            this.ResizeProgramNameLabels();
        }




		#region Designer Code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnEMGstartStop = new System.Windows.Forms.Button();
            this.connProgCtrl1 = new MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl();
            this.SuspendLayout();
            // 
            // btnEMGstartStop
            // 
            this.btnEMGstartStop.Location = new System.Drawing.Point(148, 306);
            this.btnEMGstartStop.Name = "btnEMGstartStop";
            this.btnEMGstartStop.Size = new System.Drawing.Size(105, 25);
            this.btnEMGstartStop.TabIndex = 1;
            this.btnEMGstartStop.Text = "[dump mode]";
            this.btnEMGstartStop.UseVisualStyleBackColor = true;
            this.btnEMGstartStop.Click += new System.EventHandler(this.btnEMGstartStop_Click);
            // 
            // connProgCtrl1
            // 
            this.connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue;
            this.connProgCtrl1.ConnectionState = MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsDisconnected;
            this.connProgCtrl1.Location = new System.Drawing.Point(510, 51);
            this.connProgCtrl1.Name = "connProgCtrl1";
            this.connProgCtrl1.Size = new System.Drawing.Size(30, 11);
            this.connProgCtrl1.TabIndex = 2;
            this.connProgCtrl1.TimerIntervallMS = 500;
            this.connProgCtrl1.ToolTipText = "";
            this.Controls.Add(this.connProgCtrl1);
            this.Controls.Add(this.btnEMGstartStop);
            this.Name = "EdElbCustomizing";
            this.Size = new System.Drawing.Size(597, 357);
            this.ResumeLayout(false);

		}

		#endregion

		private void btnEMGstartStop_Click(object sender, System.EventArgs e)
		{
			// Toggling the property is the whole click action; the base class handles starting or
			// stopping the dump.
			SignalDump = !SignalDump;
		}

		public override void EMGsetBtnText(string str)
		{
			btnEMGstartStop.Text = str;
		}

		#region OnEMG

		public override void EMGstartStop(bool bStart)
		{
			emgWindow1.Start = bStart;
		}

		public override void FetchSignalDumpData(byte[] byaBuffer)
		{
			// Length of buffer = 8 + NumBytes
			int nNumBytes = (byaBuffer[7] << 24) | (byaBuffer[6] << 16) | (byaBuffer[5] << 8) | (byaBuffer[4]);
            // Bytes 4-7 hold the count little-endian, e.g. 20 00 00 00 gives 32 bytes drawn from
            // offset 8. Buffers with 10 or fewer data bytes are dropped, and the base handling is
            // skipped too.
            if (nNumBytes > 10)
            {
                emgWindow1.DrawEMGData(byaBuffer, 8, nNumBytes);
                base.FetchSignalDumpData(byaBuffer);
            }
		}

		protected override void OnSetEMGStruct()
		{
			// The EMG layout is applied only when m_bEMG is set; a null m_byaEMG is passed with
			// length 0.
			if (m_bEMG)
			{
				emgWindow1.SetEMGStruct(m_byaEMG, (m_byaEMG == null) ? 0 : m_byaEMG.Length, (byte)ValvoVik.CommandType.comMotDmp, 20.0);
				// Sets the dump type of the window's current index to comSuppressMonitorData after
				// the structure is applied.
				emgWindow1.SetEMGDumpType(emgWindow1.Index, (byte)ValvoVik.CommandType.comSuppressMonitorData);
			}
		}

		protected override void OnUnsetEMGStruct()
		{
			// Clears the layout with a null buffer, zero length, command 0 and 0.0.
			emgWindow1.SetEMGStruct(null, 0, (byte)0, 0.0);
		}

		public override void OnResizeEMG()
		{
		}

		public override void OnDraw()
		{
			base.OnDraw();
		}

		#endregion



        public override void BecomActiveEx(string previousActiveTabName)
        {
            base.BecomActiveEx(previousActiveTabName);

            // Activating the tab refreshes it at once through the paint handler.
            this.EdElbCustomizing_Paint(null, null);
        }




        public override void PaintBattCtrl(bool bForcePaint)
        {
            // Uses this tab's own battery control for the base painting routine.
            PaintBattCtrl(m_oBattCtrl, bForcePaint);
        }




        public override void ProgramNameDisplay()
        {
            this.ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);
        }


      }
    }
