/*
 * Hosts the elbow calibration tab. A start/stop button toggles calibration on the elbow object
 * m_oElb. While the motion dump runs, each FetchMotionDumpData call pulls an angle byte, feeds it
 * to an ExtensionAngle tracker and redraws the WDyaVideo animation frame that the tracker returns.
 * Stopping calibration starts a one-shot 500 ms timer whose tick reads back the calibration state,
 * logs it and repaints. Paint keeps the wizard dialog, button captions and battery indicator in
 * step, and ResizeMe centres the animation but pushes it right of the wizard dialog when needed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using MELTAZA.Vienna.ElbSftCommon;
using MELTAZA.Vienna.OBUICtrls.ConnectionProgress;
namespace MELTAZA.ELNOREN.Editors
{

  /// <summary>
  /// Summary description for EdElbCalibration
  /// </summary>
  /// 
  [LoadableEditor( true )]
  public class EdElbCalibration : EdElbBASE, ValvoVik.IBeMoTranslation
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnStartStop;
    private ValvoVik.WDyaVideo wDyaVideo1;
    private System.Windows.Forms.Button btnWzrdContinue;
    private ValvoVik.ExtensionAngle m_oETA;
    private MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl connProgCtrl1;
    private AlteRix.BatteryStateCtrl m_oBattCtrl;
    private static System.Windows.Forms.Timer m_oTimerCalibState;
    private IntPtr m_ptr = new IntPtr( 0 );


    public EdElbCalibration()
      : base( 2, "ValvoVik Calibration Tab", "Calibration", 55186, false )
    {

      InitializeComponent();

      // The battery indicator is created in code rather than by InitializeComponent, so it is
      // added to Controls by hand and positioned later by ResizeMe.
      m_oBattCtrl = new AlteRix.BatteryStateCtrl();
      Controls.Add( m_oBattCtrl );
      m_oBattCtrl.Enabled = false;

      connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_LightBlue;
      ConnProgCtrl = connProgCtrl1;

      Name = "EdElbCalibration";
      Size = new System.Drawing.Size( 528, 296 );


      // Lays out the child controls once for the size just set, because SizeChanged is only hooked
      // on the next line.
      EdElbCalibration_SizeChanged( null, null );
      this.SizeChanged += new EventHandler( EdElbCalibration_SizeChanged );

      // A calibration mode change raised through the base event is routed to the same toggle as a
      // button click.
      CalibrationModeChanged += new CalibModeChanged( EdElbCalibration_CalibrationModeChanged );

      btnWzrdContinue.Click += new EventHandler( btnWzrdContinue_Click );

      this.Paint += new PaintEventHandler( EdElbCalibration_Paint );
      this.HandleCreated += new EventHandler( EdElbCalibration_HandleCreated );

      m_oETA = new ValvoVik.ExtensionAngle();

      // The animation value range is 1..250; ExtensionAngle scales measured angles into it and
      // clamps to these ends.
      m_oETA.m_byUICtrlMin = 1;
      m_oETA.m_byUICtrlMax = 250;


      m_oTimerCalibState = null;
      m_oTimerCalibState = new Timer();
      // The interval is the delay between sending the stop command and reading back the
      // calibration state, since the tick handler stops the timer at once.
      m_oTimerCalibState.Interval = 500;
      m_oTimerCalibState.Tick += new EventHandler( m_oTimerCalibState_Tick );


      btnStartStop.Font = OBCI.OBStdFont;
      btnWzrdContinue.Font = OBCI.OBStdFont;
    }




    #region M_O_TIMER_CALIB_STATE_TICK_0000000004

    void m_oTimerCalibState_Tick( object sender, EventArgs e )
    {
      // Stopped first so each started timer produces a single state check and log entry.
      m_oTimerCalibState.Stop();

      bool bCalibrated = m_oElb.CalibrationStateGet( false );

      String strMsgA = "";

      if ( bCalibrated == true )
      {
        strMsgA = "CALIBRATION: the elbow has changed to state: CALIBRATED.";
      }
      else
      {
        strMsgA = "CALIBRATION: the elbow has been left at state: NOT Calibrated.";
      }

      m_oElb.Log( strMsgA );

      Invalidate();
    }
    #endregion M_O_TIMER_CALIB_STATE_TICK_0000000004


    #region EVENTS-HANDLERS_000000001
    void EdElbCalibration_HandleCreated( object sender, EventArgs e )
    {
      EdElbCalibration_Paint( null, null );
    }
    void btnWzrdContinue_Click( object sender, EventArgs e )
    {
      WizardReOpen();
    }

    #region EdElbCalibration_Paint-0000000001

    /// <summary>
    /// Runs on every paint: it closes an open wizard once m_oElb no longer wants it, refreshes
    /// captions and the battery display, and enables the start/stop and continue buttons only while
    /// no wizard is open.
    /// </summary>
    void EdElbCalibration_Paint( object sender, PaintEventArgs e )
    {
      OnDrawEx( ref btnWzrdContinue );
      if ( WizardOpened == true )
      {
        if ( m_oElb.WizardWantedStateGet() == false )
        {
          WizardClose();
        }
      }

      TranslateUIex();
      PaintBattCtrl( m_oBattCtrl, false );
      StartStopBtnShow( !WizardOpened );
      BtnWizardDlgOpenShow( !WizardOpened );
    }
    #endregion EdElbCalibration_Paint-0000000001
    #endregion EVENTS-HANDLERS_000000001

    #region CONNECTION_000000001
    public override void ConnectionEstablished()
    {

      PaintBattCtrl( m_oBattCtrl, true );
    }
    public override void ConnectionSuspended()
    {
      PaintBattCtrl( m_oBattCtrl, true );

      TranslateUIex();
      Invalidate();
    }
    public override void BatteryStatePercentageReceived( Byte byPercentage )
    {
      PaintBattCtrl( m_oBattCtrl, false, true, byPercentage );
    }
    #endregion CONNECTION_000000001

    private void EdElbCalibration_SizeChanged( object sender, EventArgs e )
    {
      ResizeMe( this.ClientRectangle.Width, this.ClientRectangle.Height );
    }


    // Dialog size is now same for all dialog page types
    public override void WizardDlgSize( int nWizardStepCode, int nCodeDetail, String strTextBody, ref System.Drawing.Rectangle rect )
    {
    }
    public override int WizardGetDlgWidth()
    {
      return 300;
    }
    private void ResizeMe( int cx, int cy )
    {
      // Centres the animation horizontally; for example, client width 528 and video width 300 give
      // 264 - 150 = 114.
      int nNewLeft = cx / 2 - wDyaVideo1.Width / 2;

      // This is the room the wizard dialog needs on the left: its 300 px width plus a margin on
      // each side. If that exceeds the centred position, the video is moved right to clear the
      // dialog.
      int nWiz = WizardGetDlgWidth() + (2 * m_nWizardStdLeft);

      if ( nWiz > nNewLeft )
      {
        nNewLeft = nWiz;
      }

      wDyaVideo1.Top = Height / 2 - wDyaVideo1.Height / 2;
      wDyaVideo1.Left = nNewLeft;

      // The start/stop button sits 8 px right of the video, with its bottom edge aligned to the
      // video's bottom edge.
      btnStartStop.Left = nNewLeft + wDyaVideo1.Width + 8;

      btnStartStop.Top = wDyaVideo1.Top + wDyaVideo1.Height - btnStartStop.Height;

      btnStartStop.Width = 96;

      if ( m_oBattCtrl != null )
      {
        m_oBattCtrl.Width = 27;
        m_oBattCtrl.Height = 14;

        m_oBattCtrl.Top = 16;
        // The indicator is kept 16 px from the right edge, shifted by the base's
        // m_nOffsetBattCtrl_Left.
        m_oBattCtrl.Left = cx - m_oBattCtrl.Width - 16 + m_nOffsetBattCtrl_Left;
      }

      ResizeEdElbBASE( m_nTabCode, cx, cy );
    }


    public override IntPtr HWND
    {
      get
      {
        return this.Handle;
      }
    }



    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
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
      this.btnStartStop = new System.Windows.Forms.Button();
      this.wDyaVideo1 = new ValvoVik.WDyaVideo();
      this.btnWzrdContinue = new System.Windows.Forms.Button();
      this.connProgCtrl1 = new MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl();
      this.SuspendLayout();
      // 
      // btnStartStop
      // 
      this.btnStartStop.Location = new System.Drawing.Point(594, 394);
      this.btnStartStop.Name = "btnStartStop";
      this.btnStartStop.Size = new System.Drawing.Size(92, 36);
      this.btnStartStop.TabIndex = 0;
      this.btnStartStop.Text = "[start/stop]";
      this.btnStartStop.UseVisualStyleBackColor = true;
      this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
      // 
      // wDyaVideo1
      // 
      this.wDyaVideo1.Location = new System.Drawing.Point(26, 53);
      this.wDyaVideo1.Name = "wDyaVideo1";
      this.wDyaVideo1.Size = new System.Drawing.Size(300, 432);
      this.wDyaVideo1.TabIndex = 2;
      // 
      // btnWzrdContinue
      // 
      this.btnWzrdContinue.Location = new System.Drawing.Point(594, 338);
      this.btnWzrdContinue.Name = "btnWzrdContinue";
      this.btnWzrdContinue.Size = new System.Drawing.Size(103, 28);
      this.btnWzrdContinue.TabIndex = 3;
      this.btnWzrdContinue.Text = "[wizard-continue]";
      this.btnWzrdContinue.UseVisualStyleBackColor = true;
      // 
      // connProgCtrl1
      // 
      this.connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue;
      this.connProgCtrl1.ConnectionState = MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsDisconnected;
      this.connProgCtrl1.Location = new System.Drawing.Point(553, 91);
      this.connProgCtrl1.Name = "connProgCtrl1";
      this.connProgCtrl1.Size = new System.Drawing.Size(30, 11);
      this.connProgCtrl1.TabIndex = 4;
      this.connProgCtrl1.TimerIntervallMS = 500;
      this.connProgCtrl1.ToolTipText = "";
      // 
      // EdElbCalibration
      // 
      this.Controls.Add(this.connProgCtrl1);
      this.Controls.Add(this.btnWzrdContinue);
      this.Controls.Add(this.wDyaVideo1);
      this.Controls.Add(this.btnStartStop);
      this.Name = "EdElbCalibration";
      this.Size = new System.Drawing.Size(751, 581);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EdElbCalibration_KeyDown);
      this.ResumeLayout(false);

    }
    #endregion




    void EdElbCalibration_KeyDown( object sender, KeyEventArgs e )
    {
      String str = "KeyB=" + e.KeyCode.ToString();
    }


    protected override void TranslateUI()
    {
      base.TranslateUI();

      TranslateUIex();

      // The value stays 0 when no battery control exists, so the tooltip is then built for 0
      // percent.
      Byte byPercentage = 0;

      if ( m_oBattCtrl != null )
        byPercentage = m_oBattCtrl.Value;


      SetToolTip4BatteryState( m_oBattCtrl, byPercentage );

      OnDrawEx( ref btnWzrdContinue );
    }




    #region TRANSLATION_0000000001

    public void TranslateUIex()
    {

      // The caption follows the motion dump state, which the toggle uses as the calibration on/off
      // state, and the base is told the same mode and text.
      if ( m_oElb.MotionDumpRunning() == true )
      {
        btnStartStop.Text = translate( 55200 );

        PassCurrentCalibrationMode( true, btnStartStop.Text );
      }
      else
      {
        btnStartStop.Text = translate( 55041 );

        PassCurrentCalibrationMode( false, btnStartStop.Text );
      }


    }

    public override string translate( long lCode )
    {
      return base.translate( lCode );
    }

    #endregion TRANSLATION_0000000001


    #region CALIBRATION_START_STOP_0000000001

    void EdElbCalibration_CalibrationModeChanged( object sender, EventArgs e )
    {
      btnStartStop_Click( null, null );
    }

    private void btnStartStop_Click( object sender, EventArgs e )
    {
      // Idle checks are held off and the button is disabled while the elbow commands run; both are
      // restored at the end of the method.
      SuspendOnIdleCheck = true;

      btnStartStop.Enabled = false;
      Cursor = Cursors.WaitCursor;

      // A running motion dump means calibration is active, so this branch stops it.
      if ( m_oElb.MotionDumpRunning() == true )
      {
        String strMsgA = "CALIBRATION at C# editor: going to STOP CALIBRATION...";
        m_oElb.Log( strMsgA );

        Boolean bCmdOK = m_oElb.Calibrate( false );


        strMsgA = "CALIBRATION at C# editor: calibration STOP command " + ( bCmdOK == true ? "succeeded" : "FAILED" );
        m_oElb.Log( strMsgA );


        CalibrationMode = false;

        // Half a second later the tick reads the elbow's calibration state and logs whether it
        // ended CALIBRATED.
        m_oTimerCalibState.Start();

      }
      else // START CALIBRATION
      {
        // The angle tracker is reset before the motion dump starts, so its min and max are learned
        // from this run only.
        m_oETA.CalibrationInitialize();
        Boolean bCalibrated = m_oElb.Calibrate( true );

        CalibrationMode = true;

        m_oElb.MotionDumpStart( true );
      }
      TranslateUIex();

      btnStartStop.Enabled = true;
      Cursor = Cursors.Arrow;

      SuspendOnIdleCheck = false;
    }

    public override void FetchMotionDumpData( byte[] byaBuffer )
    {
      int nHeaderLength_DI = 0;

      // Bytes 4..7 hold the header length in little-endian order; for example, 1C 00 00 00 gives
      // 28. Shorter buffers leave the length at 0, which the next test rejects.
      if ( byaBuffer.Length >= 8 )
      {
        nHeaderLength_DI = byaBuffer[7] << 24 | byaBuffer[6] << 16 | byaBuffer[5] << 8 | byaBuffer[4] << 0;
      }

      // The angle record starts at 8 plus the header length beyond 20 within m_byaBUFFER, and this
      // check keeps the angle byte 8 further on inside it. With length 28 the flag is at 16 and
      // the angle at 24, so at least 25 bytes are needed.
      if ( nHeaderLength_DI >= 20 && m_byaBUFFER != null && (long) nHeaderLength_DI - 20 + 8 + 8 < m_byaBUFFER.Length )
      {
        int nOffsetETA = 8 + (nHeaderLength_DI - 20);

        if ( m_byaBUFFER[nOffsetETA] == (Byte) 0xFF ) // ELBOW ANGLE DATA AVAILABLE?
        {
          byte byCurrentETA = m_byaBUFFER[nOffsetETA + 8];

          // MotionNotice returns 0 when the angle is unchanged or no scale is known yet, so only
          // non-zero values redraw a frame.
          byte byR = m_oETA.MotionNotice( byCurrentETA );

          if ( byR > 0 )
          {
            wDyaVideo1.DrawImageEx( byR );
          }
        }
      }

      // The base still receives the buffer after the angle has been handled here.
      base.FetchMotionDumpData( byaBuffer );
    }


    #endregion CALIBRATION_START_STOP_0000000001



    #region WIZARD-DIALOG_0000000001

    public override void OnWizardDlgOpened()
    {
      StartStopBtnShow( false );
      BtnWizardDlgOpenShow( false );
    }
    public override void OnWizardDlgClosed()
    {
      StartStopBtnShow( true );
      BtnWizardDlgOpenShow( true );
    }

    /// <summary>
    /// Visibility and enabled state are set together.
    /// </summary>
    public void StartStopBtnShow( Boolean bShow )
    {
      btnStartStop.Visible = bShow;
      btnStartStop.Enabled = bShow;
    }
    public void BtnWizardDlgOpenShow( Boolean bShow )
    {
      btnWzrdContinue.Enabled = bShow;
    }
    #endregion WIZARD-DIALOG_0000000001


    public override void PaintBattCtrl( Boolean bForcePaint )
    {
      PaintBattCtrl( m_oBattCtrl, bForcePaint );
    }
  }



}
