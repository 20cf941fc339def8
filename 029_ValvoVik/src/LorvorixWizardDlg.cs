using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CustomerButtons;

using MELTAZA.Vienna.ElbSftCommon;

namespace ValvoVik
{
	/// <summary>basic form in use by all wizard dialogs
	/// 
	/// this form does not have a border, but has left, top, right color lines to show
	/// that it is 'some kind of' window.
	/// 
	/// The form implement 4 user controls and 1 progress bar (some of which
	/// are turned off when attention dialog mode is active):
	/// 1) cancel dialog button in the upper right corner of the form
	/// 2) left arrow button at the lower right corner of the form
	/// 3) right arrow button at the lower right corner of the form
	/// 4) Caption button in the lower right corder of the form
	/// 5) progress bar in the lower left corder of the form
	/// 
	/// All main dialog controls (cancel arrow left, arrow right, caption)
	/// have tooltips which might explain in more detail what the button,
	/// the arrow or the control means.
	/// 
	/// The control of this dialog (dialog population and react on control value
	/// changes) is done outside of this dialog. The control functions of this
	/// dialog are therefore implemented as events.
	/// </summary>
	public class LorvorixWizardDlg : System.Windows.Forms.Form
	{		
		/// <summary>Draw height space for top and bottom</summary>
		public const int DRHTABH = 31;

		private CustomerButtons.WizardNavBtn	m_oArrBtnLeft = null;
		private CustomerButtons.WizardNavBtn	m_oArrBtnRight = null;
		
		private System.Windows.Forms.Button	m_oBottomBtn;
		private CustomerButtons.WizardCancelBtn	m_oCancelBtn = null;
		private System.Windows.Forms.ProgressBar	m_oProgressbar = null;
		private System.Windows.Forms.ToolTip		m_oTT;

		private System.Windows.Forms.Label	m_oLblTitle;
		private System.Windows.Forms.Label	m_oLblBody;
		private System.Windows.Forms.Label	m_oLblDummy;
		private System.Windows.Forms.Label	m_oLblBottom;

		private System.Drawing.Font	m_oDrawFont;
		private System.Drawing.Font	m_oStdFont;
		private int m_nBtnWidth = 17;
		private int m_nBtnHeigth = 19;

		/// <summary>current state of the wizard</summary>
		public int				m_nCurrentState;		
		
		/// <summary>if this boolean is true, attention only modus is set, else wizard modus is on</summary>
		private bool			m_bAttentionDlgMode = false;

		/// <summary>occrs btter control was clicked</summary>
		public event ButtonClicked BottomBtnClicked;
		/// <summary>occurs when left control was clicked</summary>
		public event ButtonClicked LeftBtnClicked;
		/// <summary>user control connected to button click event</summary>
		public event ButtonClicked RightBtnClicked;
		/// <summary>user control connected to button click event</summary>
		public event ButtonClicked CancelBtnClicked;
		/// <summary>user control connected to checkbox changed event</summary>
		public event StateChanged LastDeviceStateChanged;
		/// <summary>control position</summary>
		private int	m_nThisWizardPosLeft = 0;
		/// <summary>control position</summary>
		private int	m_nThisWizardPosTop = 0;
		/// <summary>If a Control is given this dialog locks itself moves itself relatively to the control</summary>
		private Control controlToLockTo;
		/// <summary>queue the EventHandler, so the component can be disposed after it was handled</summary>
		private EventHandler ownerMoveEventHandler, ownerActivated, ownerDeactivated;

			/// <summary>font for wizard dialogs</summary>
		public static System.Drawing.Font OBStdFont11ex = new System.Drawing.Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		/// <summary>Global static used by all wizard dialogs</summary>
		public static LorvorixWizardDlg m_oWizardDlg = null;

		private System.Windows.Forms.Label		m_oLblLastDevice;
		private System.Windows.Forms.CheckBox	m_oChkLastDevice;
		private bool				m_bChkLastDeviceVisible = false;

		private System.ComponentModel.IContainer components;

		public LorvorixWizardDlg()
		{
			InitializeComponent();

			// remove form from taskbar
			this.ShowInTaskbar = false;
			// prepare tool tips
			m_oTT = new ToolTip();
			// 0x7ffe ms is 32766 ms, so a tip stays up for about 33 seconds. ShowAlways lets tips
			// appear even when this form is not the active window.
			m_oTT.AutoPopDelay = 0x7ffe;
			m_oTT.InitialDelay = 800;
			m_oTT.ReshowDelay = 500;
			m_oTT.ShowAlways = true;
			// unlock font
			m_oDrawFont = new System.Drawing.Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			// create controls and place these on form
			m_oCancelBtn = new CustomerButtons.WizardCancelBtn();
			m_oCancelBtn.m_nBtnWidth = 16;
			m_oCancelBtn.m_nBtnHeigth = 16;
			m_oCancelBtn.TabIndex = 1;
			m_oCancelBtn.Text = "";
			this.Controls.Add(m_oCancelBtn);
			m_oCancelBtn.Click += new System.EventHandler( this.m_oCancelBtn_Click );
			m_oArrBtnLeft = new CustomerButtons.WizardNavBtn(CustomerButtons.WizardNavButtonStyle.eWnbsArrLeft);
			m_oArrBtnLeft.m_nBtnWidth = 17;
			m_oArrBtnLeft.m_nBtnHeigth = 19;
			m_oArrBtnLeft.BtnStlye = CustomerButtons.WizardNavButtonStyle.eWnbsArrLeft;
			m_oArrBtnLeft.TabIndex = 3;
			m_oArrBtnLeft.Text = "";
			this.Controls.Add(m_oArrBtnLeft);
			m_oArrBtnLeft.Click += new System.EventHandler( this.m_oArrBtnLeft_Click );
			m_oArrBtnRight = new CustomerButtons.WizardNavBtn(CustomerButtons.WizardNavButtonStyle.eWnbsArrRight);
			m_oArrBtnRight.m_nBtnWidth = 17;
			m_oArrBtnRight.m_nBtnHeigth = 19;
			m_oArrBtnRight.BtnStlye = CustomerButtons.WizardNavButtonStyle.eWnbsArrRight;
			// Tab order visits the right arrow before the left one.
			m_oArrBtnRight.TabIndex = 2;
			m_oArrBtnRight.Text = "";
			this.Controls.Add(m_oArrBtnRight);
			m_oArrBtnRight.Click += new System.EventHandler( this.m_oArrBtnRight_Click );
			m_oBottomBtn = new System.Windows.Forms.Button();
			m_oBottomBtn.TabIndex = 4;
			m_oBottomBtn.BackColor = SystemColors.Control;
			m_oBottomBtn.Text = "";
			this.Controls.Add(m_oBottomBtn);
			m_oBottomBtn.Click += new System.EventHandler( this.m_oBottomBtn_Click );
			m_oProgressbar = new System.Windows.Forms.ProgressBar();
			m_oProgressbar.Minimum=0;
			m_oProgressbar.Maximum=100;
			m_oProgressbar.Text = "WizardDlgProgressbar";
			this.Controls.Add(m_oProgressbar);
			m_oProgressbar.Enabled = false;
			m_oProgressbar.Visible = false;
			m_oLblTitle = new System.Windows.Forms.Label();
			this.Controls.Add(m_oLblTitle);
			m_oLblTitle.Text = "";
			m_oLblTitle.AutoSize=true;
			m_oLblBottom = new System.Windows.Forms.Label();
			this.Controls.Add(m_oLblBottom);
			m_oLblBottom.Text = "";
			m_oLblBottom.AutoSize = true;
			m_oLblTitle.Font = OBCI.OBStdFontBold;
			m_oLblTitle.BackColor = OBCI.ClrOrangeDark;
			m_oLblTitle.ForeColor = System.Drawing.Color.White;
			m_oLblBottom.Font = OBCI.OBStdFont;
			m_oLblBottom.BackColor = OBCI.ClrOrangeDark;
			m_oLblBottom.ForeColor = System.Drawing.Color.White;
			m_oLblBody = new System.Windows.Forms.Label();
			this.Controls.Add(m_oLblBody);
			m_oLblBody.Text = "";
			m_oLblBody.Font = OBCI.OBStdFont;
			m_oLblBody.AutoSize = true;
			m_oLblBody.BackColor = OBCI.ClrOrange;
			m_oLblBody.ForeColor = System.Drawing.Color.White;
			m_oLblDummy = new System.Windows.Forms.Label();
			this.Controls.Add(m_oLblDummy);
			// manually select font for all labels: get font from dummy
			m_oStdFont = m_oLblDummy.Font;
			m_oLblDummy.Visible = false;
			m_oChkLastDevice = new System.Windows.Forms.CheckBox();
			m_oChkLastDevice.TabIndex = 3;
			m_oChkLastDevice.Enabled=true;
			m_oChkLastDevice.CheckAlign = ContentAlignment.BottomRight;
			m_oChkLastDevice.BackColor = Color.FromArgb(255, 250, 110, 80);
			m_oChkLastDevice.Visible = m_bChkLastDeviceVisible;
			this.Controls.Add(m_oChkLastDevice);
			m_oChkLastDevice.Click += new System.EventHandler (this.m_oChkLastDevice_Click );
			m_oLblLastDevice = new System.Windows.Forms.Label();
			this.Controls.Add(m_oLblLastDevice);
			m_oLblLastDevice.TabIndex = 0;
			m_oLblLastDevice.Font = OBCI.OBStdFont;
			m_oLblLastDevice.Text = "Connect to last device:";
			m_oLblLastDevice.AutoSize = true;
			m_oLblLastDevice.BackColor = Color.FromArgb(255, 250, 110, 80);
			m_oLblLastDevice.ForeColor = System.Drawing.Color.White;
			m_oLblLastDevice.Visible = false;
		}

		#region properties and events

		public int WizardPosLeft 
		{
			get { return m_nThisWizardPosLeft; }
			set { m_nThisWizardPosLeft = value; }
		}

		public int WizardPosTop 
		{
			get { return m_nThisWizardPosTop; }
			set { m_nThisWizardPosTop = value; }
		}

		/// <summary>Set the dialogs modus a to 
		/// - attentionDialog: everything off except title and body
		/// - everything on (used by wizard dialogs)
		/// </summary>
		public bool AttentionDlgMode 
		{
			get { return m_bAttentionDlgMode; }
			// Switching modes only toggles visibility and text alignment, then repaints. Controls
			// are not repositioned until ResizeMe runs again, through a resize or a text or
			// progress setter. Leaving attention mode always makes the progress bar visible and
			// enabled, whatever ProgressBarEnabled was before.
			set {
				if (m_bAttentionDlgMode != value) {
					m_bAttentionDlgMode = value;
					if (value == true) {
						// attentions dialog, use only title and body
						if (m_oLblTitle != null) {
							m_oLblTitle.Visible = false;
						}
						if (m_oLblBottom != null) {
							m_oLblBottom.Visible = false;
						}
						if (m_oProgressbar != null) {
							m_oProgressbar.Enabled = false;
							m_oProgressbar.Visible = false;
						}
						if (m_oCancelBtn != null) {
							m_oCancelBtn.Visible = false;
						}
						if (m_oArrBtnLeft != null) {
							m_oArrBtnLeft.Visible = false;
						}
						if (m_oArrBtnRight != null) {
							m_oArrBtnRight.Visible = false;
						}
						m_oLblBody.TextAlign = ContentAlignment.MiddleCenter;
					}
					else {
						if (m_oLblTitle != null) {
							m_oLblTitle.Visible = true;
						}
						if (m_oLblBottom != null) {
							m_oLblBottom.Visible = true;
						}
						if (m_oProgressbar != null) {
							m_oProgressbar.Enabled = true;
							m_oProgressbar.Visible = true;
						}
						if (m_oCancelBtn != null) {
							m_oCancelBtn.Visible = true;
						}
						if (m_oArrBtnLeft != null) {
							m_oArrBtnLeft.Visible = true;
						}
						if (m_oArrBtnRight != null) {
							m_oArrBtnRight.Visible = true;
						}
						m_oLblBody.TextAlign = ContentAlignment.TopLeft;
					}
					Invalidate();
				}
			}
		}
		#endregion	//properties

		#region update locked position

		/// <summary>If a Control is given given dialog locks itself moves itself relatively to the control</summary>
		public Control ControlToLockTo {
			get { return controlToLockTo; }
			set { controlToLockTo = value; }
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			if (Owner != null) {
				ownerMoveEventHandler = new EventHandler(Owner_Move);
				Owner.Move += ownerMoveEventHandler;
				
			}
			// Positions the dialog once at load, before the owner has moved: at the live
			// ControlToLockTo, else beside the Owner.
			Owner_Move(null, null);
		}

		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);
			if (Owner != null) {
				// Unsubscribes so the owner no longer moves a closed dialog or keeps a reference
				// to it.
				Owner.Move -= ownerMoveEventHandler;
			}
		}

		/// <summary>
		/// Handles the Move event of the Owner control: Sets Position to a defined
		/// relative position to the controlToLockTo. If no control is given the 
		/// dialog ist placed relatively to its owner.
		/// </summary>
		public void Owner_Move(System.Object sender, EventArgs e) {
			if (controlToLockTo != null && !controlToLockTo.IsDisposed) {
				// The offsets are added to the lock control's client origin in screen coordinates.
				// Example: a control origin at screen (300, 200) with WizardPosLeft 20 and
				// WizardPosTop 40 places the dialog at (320, 240).
				Point p = controlToLockTo.PointToScreen(new Point(0, 0));
				this.Top = p.Y + m_nThisWizardPosTop;
				this.Left = p.X + m_nThisWizardPosLeft;
			}  else if (Owner != null) { 
				// Fallback placement: 50 px right of and below the owner's top-left corner. With
				// neither, the dialog keeps the place that Windows Forms gives it.
				this.Top = Owner.Top + 50; 
				this.Left = Owner.Left + 50; 
			}
		}
		#endregion


		#region events
		/// <summary>
		/// raise OnBottomBtnClicked event, to inform the code, that the dialog ist closed with a specific command (Clicked button)
		/// </summary>
		/// <param name="e">event</param>
		public void OnBottomBtnClicked(EventArgs e)
		{
			if (BottomBtnClicked != null)
				BottomBtnClicked (this, e);
			return;
		}

		/// <summary>
		/// raise OnLeftBtnClicked event, to inform the code, that the dialog ist closed with a specific command (Clicked button)
		/// </summary>
		/// <param name="e">event</param>
		public void OnLeftBtnClicked(EventArgs e)
		{
			if (LeftBtnClicked != null)
				LeftBtnClicked (this, e);
			return;
		}

		/// <summary>
		/// raise OnRightBtnClicked event, to inform the code, that the dialog ist closed with a specific command (Clicked button)
		/// </summary>
		/// <param name="e">event</param>
		public void OnRightBtnClicked(EventArgs e)
		{
			if (RightBtnClicked != null)
				RightBtnClicked (this, e);
			return;
		}

		/// <summary>
		/// raise OnCancelBtnClicked event, to inform the code, that the dialog ist closed with a specific command (Clicked button)
		/// </summary>
		/// <param name="e">event</param>
		public void OnCancelBtnClicked(EventArgs e)
		{
			if (CancelBtnClicked != null)
				CancelBtnClicked (this, e);
			return;
		}

		/// <summary>
		/// OnLastDeviceStateChanged
		/// raise OnLastDeviceStateChanged event, to inform the code, that the ckeckbox changed its state
		/// </summary>
		/// <param name="bNewLastDeviceState">new checkbox state</param>
		public void OnLastDeviceStateChanged(bool bNewLastDeviceState)
		{
			if (LastDeviceStateChanged != null)
				LastDeviceStateChanged (bNewLastDeviceState);
			return;
		}
		#endregion	//events

		#region winforms event handlers
		/// <summary>
		/// m_oChkLastDevice_Click
		/// event handler for checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_oChkLastDevice_Click(object sender, System.EventArgs e)
		{
			// This is raised only on a user click. Setting ChkLastDeviceChecked from code changes
			// Checked without raising LastDeviceStateChanged.
			OnLastDeviceStateChanged (m_oChkLastDevice.Checked); 
			// After a click, the bottom button takes over the checkbox's tool-tip text, if one was
			// set. ChkLastDeviceToolTip must not be set to null, because Length is read here.
			if (m_oTT != null && m_oBottomBtn != null
				&& m_strTTWAchkLastDevice.Length >0)
			{
				m_oTT.SetToolTip(m_oBottomBtn, m_strTTWAchkLastDevice);
			}
		}
    // <summary>
		// m_oCancelBtn_Click
		// event handler for cancel button
		// </summary>
		// <param name="sender"></param>
		// <param name="e"></param>
		private void m_oCancelBtn_Click(object sender, System.EventArgs e)
		{
			OnCancelBtnClicked( new EventArgs());
		}

			/// <summary>
		/// m_oBottomBtn_Click
		/// event handler for bottom button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_oBottomBtn_Click(object sender, System.EventArgs e)
		{
			OnBottomBtnClicked( new EventArgs());
		}

			/// <summary>
		/// m_oArrBtnRight_Click
		/// event handler for right arrow button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_oArrBtnRight_Click(object sender, System.EventArgs e)
		{
			OnRightBtnClicked( new EventArgs());
		}

		/// <summary>
		/// m_oArrBtnLeft_Click
		/// event handler for left arrow button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_oArrBtnLeft_Click(object sender, System.EventArgs e)
		{
			OnLeftBtnClicked( new EventArgs());
		}
		#endregion

		#region dlg paint

		/// <summary>
		/// Get minimum with
		/// </summary>
		/// <returns>width in pixle</returns>
		public int Form_GetMinimumWith()
		{
			// An empty title gives 0. Otherwise the measured title width is scaled by a factor
			// that shrinks as the title grows, plus 20 px. Example: a 12-character title measuring
			// 80 px gives 80*1.0+20 = 100. Titles of 3 characters or fewer use factor 2.0.
			int len = m_oLblTitle.Text.Length;

			if (len > 0)
			{
				System.Drawing.SizeF size = this.CreateGraphics().MeasureString(m_oLblTitle.Text, m_oLblTitle.Font);
				double fac = 2.0f;

				if (len > 20)
				{
					fac = 0.6f;
				}
				else if (len > 15)
				{
					fac = 0.8f;
				}
				else if (len > 10)
				{
					fac = 1.0f;
					
				}
				else if (len > 3)
				{
					fac = 1.2f;
                }
				return (int) ((size.Width * fac)+ 20);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// LorvorixWizardDlg_Resize
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LorvorixWizardDlg_Resize(object sender, System.EventArgs e)
		{
			ResizeMe(this.ClientRectangle.Width, this.ClientRectangle.Height);
		}

		/// <summary>
		/// ResizeMe
		/// </summary>
		/// <param name="cx">x</param>
		/// <param name="cy">y</param>
		private void ResizeMe(int cx, int cy)
		{
			ResizeMe(cx, cy, false);
		}

		public void ResizeMeDebugMode()
		{
			ResizeMe(this.ClientRectangle.Width, this.ClientRectangle.Height, true);
		}

		private void ResizeMe(int cx, int cy, bool bDebug)
		{
			// Sets the cancel button to 16x16, 10 px from the top and right edges. In attention
			// mode it is hidden and left where it was.
			if ( m_oCancelBtn != null && !m_bAttentionDlgMode)
			{
				m_oCancelBtn.Top = 10;
				m_oCancelBtn.Width = 16;
				m_oCancelBtn.Left = cx - m_oCancelBtn.Width - 10;
				m_oCancelBtn.Height = 16;
			}
			if ( m_oBottomBtn != null)
			{
				// size and placement for bottom button
				if ( m_oBottomBtn.Text.Length > 0)
				{
					System.Drawing.SizeF size = this.CreateGraphics().MeasureString(m_oBottomBtn.Text, OBCI.OBStdFont);
					m_oBottomBtn.Font = OBCI.OBStdFont;
					// Short captions get more padding. Example: a 2-character caption measuring 15
					// px becomes 30 px wide; a 6-character caption measuring 40 px becomes 56 px
					// wide.
					double fac = m_oBottomBtn.Text.Length < 4 ? 2.0f : 1.4f;
					m_oBottomBtn.Width = (int) (size.Width * fac);
					m_oBottomBtn.Height = 22;
					if (m_bAttentionDlgMode == true)
					{
						// bottom center
						m_oBottomBtn.Top = cy - 4 - m_oBottomBtn.Height;
						m_oBottomBtn.Left = (cx - m_oBottomBtn.Width) / 2;
					}
					else
					{
						// bottom right
						m_oBottomBtn.Top = cy - 4 - m_oBottomBtn.Height - DRHTABH;
						m_oBottomBtn.Left = cx - m_oBottomBtn.Width - 8;
					}
				}
				else
				{
					m_oBottomBtn.Top = 0;
					m_oBottomBtn.Left = 0;
					m_oBottomBtn.Width = 0;
					m_oBottomBtn.Height = 0;
				}
			}
			// The bar is laid out only while it is both enabled and visible. Turning it on must
			// therefore be followed by ResizeMe, which ProgressBarEnabled does.
			if ( m_oProgressbar != null && m_oProgressbar.Enabled == true && m_oProgressbar.Visible == true && m_bAttentionDlgMode == false)
			{
				m_oProgressbar.Height=22;
				// Uses the form's outer Height and Width; with no border these equal the client
				// size cx and cy.
				m_oProgressbar.Top = this.Height - DRHTABH - 4 - m_oProgressbar.Height;
				m_oProgressbar.Left = 8;
				if ( m_oBottomBtn.Text.Length > 0)
				{
					// Leaves an 8 px margin on each side plus an 8 px gap before the bottom
					// button. Example: a 408 px wide form with a 56 px button gives 408-16-56-8 =
					// 328.
					m_oProgressbar.Width = this.Width - 16 - m_oBottomBtn.Width - 8;
				}
				else
				{
					m_oProgressbar.Width = this.Width - 16;
				}
			}
			int hborder = 10;
			if ( m_oArrBtnRight != null && m_bAttentionDlgMode == false)
			{
				// ini
				m_oArrBtnRight.Width = m_nBtnWidth;
				m_oArrBtnRight.Height = m_nBtnHeigth;
				// right arrow: max right corner
				m_oArrBtnRight.Left = cx - m_nBtnWidth - hborder;
				// The arrows sit inside the bottom dark band. With cy 222, Top is 222-8-19 = 195,
				// below the band start at 190. The left arrow goes 4 px to the left of the right
				// one.
				m_oArrBtnRight.Top = cy - 8 - m_oArrBtnRight.Height;
				if (m_oArrBtnLeft != null)
				{
					// align top only
					m_oArrBtnLeft.Top = m_oArrBtnRight.Top;
					// left arrow initialization
					m_oArrBtnLeft.Width = m_nBtnWidth;
					m_oArrBtnLeft.Height = m_nBtnHeigth;
					// left arrow: align bottom
					m_oArrBtnLeft.Left = m_oArrBtnRight.Left - 4 - m_nBtnWidth;
				}
			}
			if (m_oLblBody != null)
			{
				// A Top of 39 places the body below the top band, which covers rows 1..31.
				m_oLblBody.Top = 39;
				m_oLblBody.Left = 10;
				// MaximumSize bounds the auto-sized label so its text wraps inside the form.
				// Example: a 408x222 client area allows at most 388x152.
				Size s = new Size(cx - 20, cy - 62 - 8);					
				m_oLblBody.MaximumSize = s;
			}

			if (m_oLblTitle != null && !m_bAttentionDlgMode)
			{
				m_oLblTitle.Top = 8;
				m_oLblTitle.Left = 10;
			}

			if (m_oLblBottom != null && !m_bAttentionDlgMode)
			{
				// Puts the bottom caption inside the bottom band, which starts 32 px above the
				// lower edge.
				m_oLblBottom.Top = cy - 26;
				m_oLblBottom.Left = 10;
			}

			// align last device checkbox
			if (ChkLastDeviceVisible == true)
			{
				// align checkbox right bottom
				m_oChkLastDevice.Width = 16;
				m_oChkLastDevice.Left = cx - m_oChkLastDevice.Width - 8;
				int nBottom = 0;
				if ( m_oBottomBtn.Text.Length > 0)
				{
					// align checkbox over bottom button
					nBottom = m_oBottomBtn.Top - 8 - m_oChkLastDevice.Height;
				}
				else if (!m_bAttentionDlgMode)
				{
					// self adjust checkbox
					nBottom = cy - 8 - DRHTABH - m_oChkLastDevice.Height;
				}
				else
				{
					// self adjust checkbox (attention mode)
					nBottom = cy - 8 - m_oChkLastDevice.Height;
				}
				m_oChkLastDevice.Top = nBottom;

				m_oLblLastDevice.Left = 8;
				// The label may use the width to the left of the checkbox, minus an 8 px gap. Its
				// bottom is aligned with the checkbox bottom.
				Size s = new Size(m_oChkLastDevice.Left - m_oLblLastDevice.Left - 8, cy - 62 - 8);					
				m_oLblLastDevice.MaximumSize = s;
				m_oLblLastDevice.Top = m_oChkLastDevice.Bottom - m_oLblLastDevice.Height;
				
			}
			Invalidate();
		}

		/// <summary>
		/// LorvorixWizardDlg_Paint
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LorvorixWizardDlg_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;

			// draw background inside outter and inner
			SolidBrush	brushOrg = new SolidBrush(OBCI.ClrOrange);
			e.Graphics.FillRectangle(brushOrg, e.ClipRectangle);
			
			// draw top and bottom dark area
			SolidBrush	 brushDark = new SolidBrush(OBCI.ClrOrangeDark);
			Rectangle r = e.ClipRectangle;
			r.Y = 1;
			r.Height = DRHTABH;
			if (!m_bAttentionDlgMode)
			{
				e.Graphics.FillRectangle(brushDark, r);
			}
			// The bottom band ends one pixel above the lower edge, leaving room for the frame
			// line. With a 222 px high clip rectangle it starts at 222-1-31 = 190. All positions
			// here come from e.ClipRectangle, so they match the form only when the whole client
			// area is repainted.
			r.Y=e.ClipRectangle.Height-1-r.Height;
			if (!m_bAttentionDlgMode)
			{
				e.Graphics.FillRectangle(brushDark, r);
			}

			// draw left and right border
			SolidBrush	brushBlack = new SolidBrush(Color.FromArgb(0xff,0xff,0xff,0xff));
			r = e.ClipRectangle;
			r.Height = 1;
			e.Graphics.FillRectangle(brushBlack, r);
			r.Y=e.ClipRectangle.Height-1;
			e.Graphics.FillRectangle(brushBlack, r);

			r= e.ClipRectangle;
			r.Width = 1;
			e.Graphics.FillRectangle(brushBlack, r);
			r.X=e.ClipRectangle.Width-1;
			e.Graphics.FillRectangle(brushBlack, r);

			// draw round edges
			SolidBrush	brushOrange = new SolidBrush(Color.FromArgb(0xff,0xff,0xff,0xff));
			r = e.ClipRectangle;
			LUERD( e.Graphics, e.ClipRectangle, brushOrange, 0,0, 6);
			LUERD( e.Graphics, e.ClipRectangle, brushOrange, 0,1, 6);
			LUERD( e.Graphics, e.ClipRectangle, brushOrange, 0,2, 4);
			LUERD( e.Graphics, e.ClipRectangle, brushOrange, 0,3, 4);
			LUERD( e.Graphics, e.ClipRectangle, brushOrange, 0,4, 2);
			LUERD( e.Graphics, e.ClipRectangle, brushOrange, 0,5, 2);

			// Lime is the form's TransparencyKey, so these runs make corner pixels see-through and
			// give the borderless form rounded edges. They must be drawn after the white runs
			// above, which they partly overwrite. On row 0, white covers x 0..5 and lime covers x
			// 0..4, which leaves one white rim pixel at x 5.
			SolidBrush	brushlime = new SolidBrush(Color.FromArgb(0xff,0x00,0xff,0x00));
			LUERD( e.Graphics, e.ClipRectangle, brushlime, 0,0, 5);
			LUERD( e.Graphics, e.ClipRectangle, brushlime, 0,1, 3);
			LUERD( e.Graphics, e.ClipRectangle, brushlime, 0,2, 3);
			LUERD( e.Graphics, e.ClipRectangle, brushlime, 0,3, 1);
			LUERD( e.Graphics, e.ClipRectangle, brushlime, 0,4, 1);
		}

		/// <summary>
		/// LUERD
		/// </summary>
		/// <param name="g">graphics interface</param>
		/// <param name="rBase">draw dimension</param>
		/// <param name="brush">draw color</param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="len"></param>
		private void LUERD(System.Drawing.Graphics g, Rectangle rBase, SolidBrush brush, int x, int y, int len)
		{
			Rectangle	rDraw;

			rDraw = new Rectangle();
			// x start (left upper corner, right upper corner, right bottom corner, left bottom corner)
			rDraw.X = x;
			// y start
			rDraw.Y = y;
			// width (as the pixel value is used for x and y we need a 1 in height or width)
			rDraw.Width = len;
			rDraw.Height = 1;

			// left upper corner: draw from top to bottom
			g.FillRectangle(brush, rDraw);

			// left bottom corner: draw from bottom to top
			rDraw.Y = rBase.Height - 1 - y;
			g.FillRectangle(brush, rDraw);

			// right upper corner: draw from top to bottom
			rDraw.Y = y;
			rDraw.X = rBase.Width - len - x;
			g.FillRectangle(brush, rDraw);

			// right bottom corner: draw from bottom to top
			rDraw.Y = rBase.Height - 1 - y;
			g.FillRectangle(brush, rDraw);
		}

		#endregion

		#region properties

		/// <summary>Gets and sets the text (caption) of the user control of the main wizard area</summary>
		public string BottomBtn 
		{
			get { return m_oBottomBtn.Text; }
			set {
				// Only a changed caption triggers relayout; setting an empty string collapses the
				// button.
				if (m_oBottomBtn.Text != value)
				{
					m_oBottomBtn.Text = value;
					// update visual
					m_oBottomBtn.Invalidate();
					ResizeMe (this.ClientRectangle.Width, this.ClientRectangle.Height);
				}
			}
		}

		/// <summary>Sets the tool-tip text of the user control of the main wizard area</summary>
		public string BottomBtnToolTipText 
		{
			set {
				if (m_oTT != null && m_oBottomBtn != null)
				{
					m_oTT.SetToolTip(m_oBottomBtn, value);
				}
			}
		}

		/// <summary>Gets and sets the state (enabled or disabled) of the user control of the main wizard area</summary>
		public bool BottomBtnEnabled  
		{
			get { return m_oBottomBtn != null && m_oBottomBtn.Enabled; }
			set {
				if (m_oBottomBtn != null)
				{
					m_oBottomBtn.Enabled = value;
					m_oBottomBtn.Invalidate();
				}
			}
		}

		/// <summary>Gets and sets the text (caption) of the label at the dialog top</summary>
		public string TextTitle  
		{
			get { return m_oLblTitle.Text; }
			set {
				m_oLblTitle.Text = value;
				ResizeMe (this.ClientRectangle.Width, this.ClientRectangle.Height);
			}
		}

		/// <summary>Gets and sets the text (caption) of the label at the dialog bottom</summary>
		public string TextBottom  
		{
			set {
				if (m_oLblBottom != null)
				{
					m_oLblBottom.Text = value;
					ResizeMe (this.ClientRectangle.Width, this.ClientRectangle.Height);
				}
			}
		}

		/// <summary>Gets and sets the text (caption) of the main wizard body</summary>
		public string TextBody  
		{
			get { return m_oLblBody.Text;}
			set {
				m_oLblBody.Text = value;
				ResizeMe (this.ClientRectangle.Width, this.ClientRectangle.Height);
			}
		}
		
		/// <summary>Gets and sets the state (enabled or disabled) of the left arrow user control in the main wizard area</summary>
		public bool TopArrBtnLeftEnabled 
		{
			get { return m_oArrBtnLeft.Enabled; }
			set {
				m_oArrBtnLeft.Enabled = value;
				m_oArrBtnLeft.Invalidate();
			}
		}

		/// <summary>Sets the tool-tip text of the left arrow user control in the main wizard area</summary>
		public string TopArrBtnLeftToolTipText  
		{
			set {
				if (m_oTT != null)
					m_oTT.SetToolTip(m_oArrBtnLeft, value);
			}
		}
		
		/// <summary>Gets and sets the state (enabled or disabled) of the cancel dialog user control of the main wizard area</summary>
		public bool CancelBtnEnabled  
		{
			get { return m_oCancelBtn != null && m_oCancelBtn.Enabled; }
			set {
				if (m_oCancelBtn != null)
				{
					m_oCancelBtn.Enabled = value;
					// update visual
					m_oCancelBtn.Invalidate();
				}
			}
		}

		/// <summary>Sets the tool-tip text of the cancel dialog user control of the main wizard area</summary>
		public string CancelBtnToolTipText  
		{
			set {
				if (m_oTT != null)
				{
					m_oTT.SetToolTip(m_oCancelBtn, value);
				}
			}
		}
		
		/// <summary>Empty routine to be overwritten by child classes</summary>
		public virtual void WizardMove(int nX, int nY)
		{
			return;
		}

		/// <summary>Gets and sets the state (enabled or disabled) of the right arrow user control in the main wizard area</summary>
		public bool TopArrBtnRightEnabled  
		{
			get { return m_oArrBtnRight.Enabled; }
			set {
				m_oArrBtnRight.Enabled = value;
				m_oArrBtnRight.Invalidate();
			}
		}

		/// <summary>Sets the tool-tip text of the right arrow user control in the main wizard area</summary>
		public string TopArrBtnRightToolTipText  
		{
			set {
				if (m_oTT != null)
				{
					m_oTT.SetToolTip(m_oArrBtnRight, value);
				}
			}
		}
		
		/// <summary>Gets and sets the state (enabled or disabled) of the progress bar in the main wizard area</summary>
		public bool ProgressBarEnabled  
		{
			get { return m_oProgressbar.Enabled; }
			set {
				// Visible and Enabled are set together because ResizeMe and the attention-mode
				// switch both test both flags.
				m_oProgressbar.Visible = value;
				m_oProgressbar.Enabled = value;
				// update visual
				m_oProgressbar.Invalidate();
				// update ogerall form
				ResizeMe (this.ClientRectangle.Width, this.ClientRectangle.Height);
			}
		}

		/// <summary>Gets and sets the progress bar value</summary>
		public int ProgressBarValue 
		{
			get { return m_oProgressbar.Value; }
			set {
				// Clamps to the bar's 0..100 range, since ProgressBar.Value throws outside
				// Minimum..Maximum. For example, 150 becomes 100 and -5 becomes 0.
				if (value > m_oProgressbar.Maximum)
				{
					m_oProgressbar.Value = m_oProgressbar.Maximum;
				}
				else if (value < m_oProgressbar.Minimum)
				{
					m_oProgressbar.Value = m_oProgressbar.Minimum;
				}
				else
				{
					m_oProgressbar.Value = value;
				}
			}
		}

		/// <summary>Sets the tool-tip text of the last device checkbox user in the main wizard area</summary>
		public string ChkLastDeviceToolTip  
		{
			set {
				m_strTTWAchkLastDevice = value;
				if (m_oTT != null && m_oChkLastDevice != null)
				{
					m_oTT.SetToolTip(m_oChkLastDevice, value);
				}
			}
		}

		/// <summary>Gets and sets the checked state of the last device checkbox user in the main wizard area</summary>
		public bool ChkLastDeviceChecked 
		{
			get { return m_oChkLastDevice.Checked; }
			set {
				m_oChkLastDevice.Checked = value;
			}
		}

		/// <summary>Gets and sets the visibility of the last device checkbox user & label in the main wizard area</summary>
		public bool ChkLastDeviceVisible 
		{
			get { return m_bChkLastDeviceVisible; }
			set {
				if (m_bChkLastDeviceVisible != value)
				{
					m_bChkLastDeviceVisible = value;
					// The label follows the checkbox's visibility, and the relayout places both.
					m_oChkLastDevice.Visible = m_bChkLastDeviceVisible;
					m_oLblLastDevice.Visible = value;
					ResizeMe (this.ClientRectangle.Width, this.ClientRectangle.Height);
				}
			}
		}

		/// <summary>Gets and sets the state (enabled or disabled) of the last device checkbox user control in the main wizard area</summary>
		public bool ChkLastDeviceEnabled  
		{
			get { return m_oChkLastDevice.Enabled; }
			set {
				if (value != m_oChkLastDevice.Enabled)
				{
					m_oChkLastDevice.Enabled  = value;
				}
			}
		}

		public string ChkLastDeviceText 
		{
			get { return m_oLblLastDevice.Text; }
			set {
				if (value != m_oLblLastDevice.Text)
				{
					m_oLblLastDevice.Text = value;
					// A text change affects layout only while the checkbox is shown.
					if (m_oChkLastDevice.Visible == true)
					{
						ResizeMe (this.ClientRectangle.Width, this.ClientRectangle.Height);
					}
				}
			}
		}

		private string	m_strTTWAchkLastDevice = "";
		#endregion		// properties

		#region UI Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion

		/// <summary>
		/// The form is borderless with Lime as its transparency key, which the corner drawing in
		/// the paint handler relies on. AutoScaleMode None keeps the pixel layout unscaled.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LorvorixWizardDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(74)), ((System.Byte)(35)));
			this.ClientSize = new System.Drawing.Size(408, 222);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "LorvorixWizardDlg";
			this.TransparencyKey = System.Drawing.Color.Lime;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.LorvorixWizardDlg_Paint);
			this.Resize += new System.EventHandler(this.LorvorixWizardDlg_Resize);
			this.ResumeLayout(false);

		}
	}
}
