/*
 * Hosts a myo test tab on top of EdElbBASE, with a battery indicator, two program-name labels, a
 * connection progress control, a wizard-continue button and a dump start/stop button. Once its
 * window handle exists, it passes the handles of emgWindow1 and the dump button to m_oElb under
 * codes 5 and 6, and replaces them with zero handles when the handle is destroyed. Signal dump
 * buffers arrive through FetchSignalDumpData, are drawn in emgWindow1 and are then passed on to
 * the base. Connection, activation and handle-creation events all lead to OnScreenPaint, which
 * syncs the wizard state, battery display, button enabling and program labels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using AlteRix;
using MELTAZA.Vienna.OBUICtrls.ConnectionProgress;
using MELTAZA.TORTALIN.EMG;
using ValvoVik;
using MELTAZA.Vienna.ElbSftCommon;

namespace MELTAZA.ELNOREN.Editors
{
	[LoadableEditor(true)]
	public class EdElbMyoTest : MELTAZA.ELNOREN.Editors.EdElbBASE, ValvoVik.IBeMoTranslation
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button btnDumpStartStop;
		private System.Windows.Forms.Button btnWzrdContinue;
		bool m_bTestDlgShow = true;
		private AlteRix.BatteryStateCtrl m_oBattCtrl;
		private System.Windows.Forms.Label m_oLblProgCaption;
		private ConnProgCtrl connProgCtrl1;
		private System.Windows.Forms.Label m_oLblProgName;
		IntPtr m_ptr = (IntPtr)0;

		public EdElbMyoTest()
			: base(1, "ValvoVik MyoTest Tab", "MyoTest", 55185, true)
		{
			m_oElb.Log("C# Editor: MyoTest construction");

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The battery control and both labels must exist before OnSizeChanged runs, because
			// ResizeMe reads m_oBattCtrl.Left and sizes the labels without null checks.
			m_oBattCtrl = new BatteryStateCtrl();
			this.Controls.Add(m_oBattCtrl);
			m_oBattCtrl.Enabled = false;

			// Replaces the dark blue background set by InitializeComponent with light blue.
			this.connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_LightBlue;
			this.ConnProgCtrl = connProgCtrl1;

			this.Name = "EdElbMyoTest";
			// Overrides the 683x415 size set by InitializeComponent.
			this.Size = new System.Drawing.Size( 528, 296 );

			this.m_oLblProgCaption = new System.Windows.Forms.Label();
			this.Controls.Add( this.m_oLblProgCaption );
			this.m_oLblProgName = new System.Windows.Forms.Label();
			this.Controls.Add( this.m_oLblProgName );
		
			m_bWzrdDlgOpacity = true;
			
			OnSizeChanged( null, null );
			this.SizeChanged += new EventHandler( OnSizeChanged );
			this.HandleCreated += new EventHandler( OnMyCreated );
			this.HandleDestroyed += new EventHandler( OnMyDestr );
			this.Paint += new PaintEventHandler( OnScreenPaint );
			this.btnWzrdContinue.Click += new EventHandler( OnWzrdContinue );
			this.btnDumpStartStop.Font = OBCI.OBStdFont;
			this.btnWzrdContinue.Font = OBCI.OBStdFont;
		}

		void OnWzrdContinue( object sender, System.EventArgs e )
		{
			base.WizardReOpen();
		}

		/// <summary>
		/// Also called directly with null arguments, so it must not use sender or e.
		/// </summary>
		void OnScreenPaint(  object sender, System.Windows.Forms.PaintEventArgs e )
		{
			if ( this.SuppressPaintOfDerivedClass )
				return;

			base.OnDrawEx( ref this.btnWzrdContinue );
			// Closes an open wizard once m_oElb no longer wants it, and only then decides below
			// whether the continue button is enabled.
			if ( WizardOpened && m_oElb.WizardWantedStateGet() == false )
				WizardClose();

			base.PaintBattCtrl( m_oBattCtrl, false );
			BtnWizardDlgOpenShow( WizardOpened == false );
			// The dump button stays disabled while a motion dump is running.
			btnDumpStartStop.Enabled = !m_oElb.MotionDumpRunning();

			base.ProgramNameGet( ref m_oLblProgCaption, ref  m_oLblProgName );
		}

		public override void DynamicArmsSettingsChanged()
		{
			base.ProgramNameGet( ref m_oLblProgCaption, ref  m_oLblProgName );
		}

		public override void ConnectionEstablished()
		{
			base.PaintBattCtrl( m_oBattCtrl, true );
			OnScreenPaint( null, null );
		}

		public override void ConnectionSuspended()
		{
			base.PaintBattCtrl( m_oBattCtrl, true );
			OnScreenPaint( null, null );
		}


		public override void BatteryStatePercentageReceived( byte byPercentage )
		{
			base.PaintBattCtrl( m_oBattCtrl, false, true, byPercentage );
		}

		void OnMyCreated( object sender, System.EventArgs e )
		{
			// Handle code 5 carries the EMG window and code 6 the dump button; OnMyDestr clears
			// both.
			m_oElb.WndCtrlPass( 5, emgWindow1.Handle );
			OnScreenPaint( null, null );
			m_oElb.WndCtrlPass( 6, this.btnDumpStartStop.Handle );
		}

		void OnMyDestr( object sender, System.EventArgs e )
		{
			// Detaches the EMG data first, then gives m_oElb zero handles so it stops using the
			// destroyed windows.
			emgWindow1.SetEMGStruct( null, 0, 0, 0 );
			IntPtr ptr = (IntPtr)0;
			m_oElb.WndCtrlPass( 6, ptr );
			m_oElb.WndCtrlPass( 5, ptr );
		}

		public override IntPtr HWND
		{
			get 
			{
				return this.Handle;
			}
		}

		public override bool DumpData
		{ 
			get 
			{
				// Always true for this tab.
				return true; 
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnDumpStartStop = new System.Windows.Forms.Button();
			this.btnWzrdContinue = new System.Windows.Forms.Button();
			this.connProgCtrl1 = new ConnProgCtrl();
			this.SuspendLayout();
			// 
			// btnDumpStartStop
			// 
			this.btnDumpStartStop.Location = new System.Drawing.Point(232, 368);
			this.btnDumpStartStop.Name = "btnDumpStartStop";
			this.btnDumpStartStop.Size = new System.Drawing.Size(104, 25);
			this.btnDumpStartStop.TabIndex = 1;
			this.btnDumpStartStop.Text = "[dump mode]";
			this.btnDumpStartStop.UseVisualStyleBackColor = true;
			this.btnDumpStartStop.Click += new System.EventHandler(this.btnDumpStartStop_Click_1);
			// 
			// btnWzrdContinue
			// 
			this.btnWzrdContinue.Location = new System.Drawing.Point(232, 265);
			this.btnWzrdContinue.Name = "btnWzrdContinue";
			this.btnWzrdContinue.Size = new System.Drawing.Size(104, 25);
			this.btnWzrdContinue.TabIndex = 2;
			this.btnWzrdContinue.Text = "[wizard-continue]";
			this.btnWzrdContinue.UseVisualStyleBackColor = true;
			// 
			// connProgCtrl1
			// 
			this.connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue;
			this.connProgCtrl1.ConnectionState = MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsDisconnected;
			this.connProgCtrl1.Location = new System.Drawing.Point(422, 176);
			this.connProgCtrl1.Name = "connProgCtrl1";
			this.connProgCtrl1.Size = new System.Drawing.Size(30, 11);
			this.connProgCtrl1.TabIndex = 3;
			this.connProgCtrl1.TimerIntervallMS = 500;
			this.connProgCtrl1.ToolTipText = "";
			this.Controls.Add(this.connProgCtrl1);
			// 
			// EdElbMyoTest
			// 
			this.Controls.Add(this.btnWzrdContinue);
			this.Controls.Add(this.btnDumpStartStop);
			this.Name = "EdElbMyoTest";
			this.Size = new System.Drawing.Size(683, 415);
			this.ResumeLayout(false);
		}		
		#endregion

		void OnSizeChanged( object sender, System.EventArgs e )
		{
			ResizeMe( this.ClientRectangle.Width, this.ClientRectangle.Height );
		}

		void ResizeMe( int cx, int cy )
		{
			base.ResizeEdElbBASE( m_nTabCode, cx, cy );
			if ( m_oBattCtrl != null )
			{
				m_oBattCtrl.Width = 27;
				m_oBattCtrl.Height = 14;
				m_oBattCtrl.Top = 16;
				// With cx = 528 and an offset of 0, Left = 528 - 27 - 100 - 16 = 385.
				m_oBattCtrl.Left = cx - m_oBattCtrl.Width - 100 - 16 + m_nOffsetBattCtrl_Left;
				m_oBattCtrl.Invalidate();
			}
			this.m_oLblProgCaption.Height = ProgramLabelHeigth;
			this.m_oLblProgCaption.Left = ProgramLabelLeft;
			this.m_oLblProgCaption.Top = ProgramLabelTop;
			// The caption ends 88 pixels left of the battery control. With Left = 385 it is 297 -
			// ProgramLabelLeft wide.
			this.m_oLblProgCaption.Width = m_oBattCtrl.Left - ProgramLabelLeft - 8 - 80;
			this.m_oLblProgName.Height = (int)30;
			this.m_oLblProgName.Left = m_oLblProgCaption.Left;
			// The name label sits 4 pixels below the caption and has the same width.
			this.m_oLblProgName.Top = m_oLblProgCaption.Bottom + 4;
			this.m_oLblProgName.Width = this.m_oLblProgCaption.Width;
		}

		public override void WizardDlgSize( int nWizardStepCode, int nCodeDetail, 
										   string strTextBody, ref Rectangle rect )
		{
		
		}

		public override int WizardGetDlgWidth()
		{
			return 300;   
		}
	
		protected override void TranslateUI()
		{
			base.TranslateUI();
			base.EMGbuttonTextChanged();

			// Falls back to 0 for the tooltip if the battery control is missing.
			byte val = 0;
			if ( this.m_oBattCtrl != null )
				val = this.m_oBattCtrl.Value;
			base.SetToolTip4BatteryState( this.m_oBattCtrl, val );
			base.OnDrawEx( ref this.btnWzrdContinue );

			base.ProgramNameGet( ref m_oLblProgCaption, ref  m_oLblProgName );
		}

		public override void OfflineDataProgramNameDisplay()
		{
			base.OfflineDataProgramNameDisplay( ref m_oLblProgCaption, ref  m_oLblProgName );
		}

		public override string translate( long lCode )
		{
			string str = base.translate( lCode );

			return str;
		}

		private void btnDumpStartStop_Click_1( object sender, System.EventArgs e )
		{
			// Each click flips SignalDump.
			this.SignalDump = !this.SignalDump;
		}

		public override void EMGsetBtnText( string str )
		{
			btnDumpStartStop.Text = str;
		}

		public override void EMGstartStop( bool bStart )
		{
			emgWindow1.Start = bStart;
		}

		public override void FetchSignalDumpData( byte[] byaBuffer )
		{
			// Bytes 4 to 7 hold a little-endian 32-bit sample size. For example, 0x20, 0x01, 0x00,
			// 0x00 gives 288. If the high bit of byte 7 is set, size is negative and the buffer is
			// ignored.
			int size = ( (int)byaBuffer[7] ) << 24 |
						( (int)byaBuffer[6] ) << 16 |
							( (int)byaBuffer[5] ) << 8 | 
								(int)byaBuffer[4];
			// Buffers of 10 or fewer bytes are neither drawn nor passed to the base. The data
			// starts at offset 8.
			if ( size > 10 )
			{
				this.emgWindow1.DrawEMGData( byaBuffer, 8, size );
				base.FetchSignalDumpData( byaBuffer );
			}
		}

		protected override void OnSetEMGStruct()
		{
			// Nothing is bound unless m_bEMG is set; a null m_byaEMG is passed with length 0.
			if ( m_bEMG )
			{
				this.emgWindow1.SetEMGStruct( m_byaEMG,
										 m_byaEMG != null?m_byaEMG.Length : 0,
												10, (double) 20  );
				this.emgWindow1.SetEMGDumpType( this.emgWindow1.Index, 121 );
			}
		}

		protected override void OnUnsetEMGStruct()
		{
			this.emgWindow1.SetEMGStruct( null, 0, 0, 0 );
		}

		public override void OnWizardDlgOpened()
		{
			BtnWizardDlgOpenShow( false );
		}
		public override void OnWizardDlgClosed()
		{
			BtnWizardDlgOpenShow( true );
		}

		/// <summary>
		/// The continue button is enabled only while the wizard dialog is closed.
		/// </summary>
		public void BtnWizardDlgOpenShow( bool bShow )
		{
			btnWzrdContinue.Enabled = bShow;
		}

		public override void BecomActiveEx( string previousActiveTabName )
		{
			base.BecomActiveEx( previousActiveTabName );
			this.OnScreenPaint( null, null );
		}

		public override void PaintBattCtrl( bool bForcePaint )
		{
			base.PaintBattCtrl( m_oBattCtrl, bForcePaint );
		}

		public override void ProgramNameDisplay()
		{
			base.ProgramNameGet( ref m_oLblProgCaption, ref  m_oLblProgName );
		}
	}
}
