using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MELTAZA.Vienna.ElbSftCommon;

namespace MELTAZA.Vienna.OBUICtrls.ConnectionProgress
{
// Das ConnProgrControl (eine Unterklasse von UserControl) ist dazu gedacht, schön anzuzeigen, dass zwischen einem Kommunikationspartner (nicht VIVA) und VIVA eine Verbindung besteht bzw. dabei ist aufgebaut zu werden oder getrennt zu werden.

//! Eine Klasse zur Informationen über den derzeitigen Status einer Verbindung mit einem Kommunikationspartner
//!:
/*! Icons zeigen, ob eine Kommunikation zum Kommunikationspartner
 *! stattfindet.
 *! Es sind im Grunde 3 Zustände vorstellbar:
 *! - Es besteht keine Verbindung
 *! - Es wird eine aufgebaut/getrennt
 *! - Es besteht eine Verbindung
 */

/// Dieses Kontrollelement soll die Verbindung mit einem Kommunikationspartner anzeigen
public class ConnProgCtrl : System.Windows.Forms.UserControl 
{

	public enum eConnProgCtrlBkgrClr 
	{
        eCpcBkgrClr_DarkBlue,
        eCpcBkgrClr_LightBlue
	};

	private enum eConnProgCtrlDisplState 
	{
		eCpcsApart,
		eCpcsMerged
	};

	private const int BMP_WIDTH = 30;
    private const int BMP_HEIGHT = 11;

    int _nTimerIntervallMS = 500;
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.Timer _oTimer;
	private bool _bValidWindow;
	private System.Windows.Forms.ToolTip _oTT = null;
	private eConnProgCtrlBkgrClr _eBkgrClr = eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue;
	private Bitmap _oBmpConnSpoon;
	private eConnProgCtrlDisplState _eDisplState = eConnProgCtrlDisplState.eCpcsApart;
	private eConnectionState _eConnState = eConnectionState.eCsDisconnected;
	private System.Windows.Forms.ImageList imageList1;

	public ConnProgCtrl()
	{
		InitializeComponent();

		_oTimer = new System.Windows.Forms.Timer();

		_oTimer.Interval = _nTimerIntervallMS;
		_oTimer.Tick += new EventHandler(_oTimer_Tick);

		_oTT = new ToolTip();
		_oTT.InitialDelay = 500;

		// Bitmap rausgesucht
		SelectBitmap(_eBkgrClr);

		//Einen Event-Handler für das Paint-Ereignis hinzufügen. Es wird ausgelöst, wenn sich das Kontrollelement ändert.

		Paint += new PaintEventHandler(ConnProgCtrl_Paint);
		HandleCreated += new EventHandler(ConnProgCtrl_HandleCreated);
		HandleDestroyed += new EventHandler(ConnProgCtrl_HandleDestroyed);
		MouseLeave += new EventHandler(ConnProgCtrl_MouseLeave);
	}

	protected override void OnClick(System.EventArgs e)
	{
		// Setting the tooltip text again on a click makes it be re-registered with the ToolTip.
		ToolTipText = ToolTipText;
	}


	public string ToolTipText
	{
		get
		{
			if(_oTT != null)
				return _oTT.GetToolTip(this);

			return "";
		}

		set
		{
			if(_oTT != null)
				_oTT.SetToolTip(this, value);
		}
	}


    private void ConnProgCtrl_MouseLeave(object sender, EventArgs e)
	{
		// The tooltip is hidden only when text is set, since otherwise nothing is showing.
		if(ToolTipText.Length > 0)
			_oTT.Hide(this);
	}

    private void SelectBitmap(eConnProgCtrlBkgrClr eBkgrClr)
	{

		_oBmpConnSpoon = null;
		if(eBkgrClr == eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue)
		{
			// Index 0 holds the dark-background image and index 1 the light one, in the order set
			// in InitializeComponent.
			_oBmpConnSpoon = (Bitmap) imageList1.Images[0];
		}
		else
		{
			_oBmpConnSpoon = (Bitmap) imageList1.Images[1];
		}
	}

	private void ConnProgCtrl_HandleCreated(object sender, EventArgs e)
	{
		_bValidWindow = true;
	}


    private void ConnProgCtrl_HandleDestroyed(object sender, EventArgs e)
	{
		// Resetting to disconnected here stops the timer, so no ticks call Invalidate while the
		// control has no window.
		ConnectionState = eConnectionState.eCsDisconnected;
		_bValidWindow = false;
	}

	private void _oTimer_Tick(object sender, EventArgs e)
	{
		// The timer only toggles the display while the state is working; the other states keep a
		// fixed picture.
		if(_eConnState == eConnectionState.eCsWorking)
			DisplStateShift();
	}

	public int TimerIntervallMS
	{
        get
        {
		    return _nTimerIntervallMS;
        }
        set
        {
		    _nTimerIntervallMS = value;
		    // The stored value changes even when it is zero or negative, but only a positive value
		    // reaches the timer, so the getter can return an interval that is not in effect.
		    if (_oTimer != null && value > 0)
			    _oTimer.Interval = value;
        }
	}


	/// <summary>
	/// The recommended size equals the bitmap size, which is also the control's initial Size.
	/// </summary>
	public int WidthRecommended
	{
		get
		{
			return BMP_WIDTH;
		}
	}

	public int HeightRecommended
	{
        get
        {
		    return BMP_HEIGHT;
        }
	}


	public eConnProgCtrlBkgrClr BkgrClrDraveLia
	{
        get
        {
		    return _eBkgrClr;
        }
        set
        {
            if (value != _eBkgrClr)
		    {
			    _eBkgrClr = value;

			    SelectBitmap(_eBkgrClr);
			    // No repaint is needed before the handle exists; the first paint picks up the new
			    // bitmap anyway.
			    if(_bValidWindow)
				    Invalidate();
            }
		}
	}

	public eConnectionState ConnectionState
	{
        get
        {
		    return _eConnState;
        }
        set
        {
            if (_eConnState != value)
		    {
			    _eConnState = value;
			    switch(_eConnState)
			    {
			    case eConnectionState.eCsDisconnected:
				    if(_oTimer.Enabled == true)
					    _oTimer.Stop();
				    _eDisplState = eConnProgCtrlDisplState.eCpcsApart;
				    break;
			    case eConnectionState.eCsWorking:
				    // Working always starts from the apart picture, so the first tick after this
				    // shows merged.
				    _eDisplState = eConnProgCtrlDisplState.eCpcsApart;
				    if(_oTimer.Enabled == false)
					    _oTimer.Start();
				    break;
			    case eConnectionState.eCsConnected:
				    if(_oTimer.Enabled == true)
					    _oTimer.Stop();
				    _eDisplState = eConnProgCtrlDisplState.eCpcsMerged;
				    break;
			    }
			    // This repaints on every real state change, even one that does not touch the
			    // display state.
			    Invalidate();
            }
		}
	}

	private void DisplStateShift()
	{
		if(_eDisplState == eConnProgCtrlDisplState.eCpcsApart)
			_eDisplState = eConnProgCtrlDisplState.eCpcsMerged;
		else
			_eDisplState = eConnProgCtrlDisplState.eCpcsApart;
		Invalidate();
	}

	private void ConnProgCtrl_Paint(object sender, PaintEventArgs e)
	{
		using (Graphics graphics = CreateGraphics())
		{
			Color solidBrush = (_eBkgrClr == eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue) ? Color.FromArgb(140, 170, 210) : Color.FromArgb(197, 212, 232);  // 8CAAD2 : C5D4E8
			// The fill covers the whole client area so that any part outside the 30x11 bitmap
			// shows the background shade.
			graphics.FillRectangle(new SolidBrush(solidBrush), this.ClientRectangle);

			// The bitmap is drawn with the framework's Graphics: the user32/gdi32 device
			// contexts of PaintDetails(IntPtr, IntPtr) do not exist under Mono.
			PaintDetails(graphics);
		}
	}

	/// <summary>
	/// Draws the same pieces of the bitmap as PaintDetails(IntPtr, IntPtr): the whole 30x11
	/// bitmap when merged, else its halves with a 2 px gap.
	/// </summary>
	public void PaintDetails(Graphics graphics)
	{
		int nWidth = 15;

		if (_eDisplState == eConnProgCtrlDisplState.eCpcsMerged)
		{
			graphics.DrawImage(_oBmpConnSpoon, new Rectangle(0, 0, BMP_WIDTH, BMP_HEIGHT), new Rectangle(0, 0, BMP_WIDTH, BMP_HEIGHT), GraphicsUnit.Pixel);
		}
		else
		{
			graphics.DrawImage(_oBmpConnSpoon, new Rectangle(0, 0, nWidth - 1, BMP_HEIGHT), new Rectangle(1, 0, nWidth - 1, BMP_HEIGHT), GraphicsUnit.Pixel);
			graphics.DrawImage(_oBmpConnSpoon, new Rectangle(nWidth + 1, 0, nWidth - 1, BMP_HEIGHT), new Rectangle(nWidth, 0, nWidth - 1, BMP_HEIGHT), GraphicsUnit.Pixel);
		}
	}


	/*! \param hClientDC I: Screen-/Windows-DC
	 *!\param hDCMem  I: compatibler Memory-DC, Bitmap ist selektiert, 
	 *!                   diesen Raum braucht diese Funktion nicht er-/freigeben
	 *!
	 *!\brief Zu zeichnende Zustände
	 *!
	 *!\return VOID
	 */
	public void PaintDetails(IntPtr hClientDC, IntPtr hDCMem)
	{
		int nWidth = 15;

		if (_eDisplState == eConnProgCtrlDisplState.eCpcsMerged)
		{
			// Merged view copies the whole 30x11 bitmap in one piece at the top-left, regardless
			// of the control's size.
			WGDI.BitBlt( hClientDC, 0            , 0, BMP_WIDTH, BMP_HEIGHT, hDCMem, 0, 0,
					  WGDI.TernaryRasterOperations.SRCCOPY);
		}
		else
		{
			// Apart view: the left half is drawn from source x=1 (14 px wide) and the right half
			// lands at x=16 from source x=15, so the halves are split by a 2 px gap, e.g. 0..13
			// and 16..29 on a 30 px bitmap.
			WGDI.BitBlt( hClientDC,           0, 0, (nWidth-1), BMP_HEIGHT, hDCMem,       1, 0, 
                      WGDI.TernaryRasterOperations.SRCCOPY);
			WGDI.BitBlt( hClientDC,  (nWidth+1),            0, (nWidth-1), BMP_HEIGHT, hDCMem,   nWidth, 0,
					  WGDI.TernaryRasterOperations.SRCCOPY);
		}
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
				_oTimer.Tick -= new EventHandler(_oTimer_Tick);
				Paint -= new PaintEventHandler(ConnProgCtrl_Paint);
				HandleCreated -= new EventHandler(ConnProgCtrl_HandleCreated);
				HandleDestroyed -= new EventHandler(ConnProgCtrl_HandleDestroyed);
				MouseLeave -= new EventHandler(ConnProgCtrl_MouseLeave);

			}
		}
		if(_oTT != null)
		{
			_oTT.Dispose();
		}
		base.Dispose( disposing );
	}


	//Der InitializeComponent-Aufruf ist für den Designer erforderlich.
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnProgCtrl));
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.SuspendLayout();
		// 
		// imageList1
		// 
		this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "ConnProgrSpoons.bmp");
		this.imageList1.Images.SetKeyName(1, "ConnProgrSpoonsLight.bmp");
		// 
		// ConnProgCtrl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Name = "ConnProgCtrl";
		this.Size = new System.Drawing.Size(BMP_WIDTH, BMP_HEIGHT);
		this.ResumeLayout(false);

	}
}
}
