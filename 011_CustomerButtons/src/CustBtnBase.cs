/*
 * Draws a Windows Forms button from one of five bitmaps, chosen by a private visual state instead
 * of the standard button look. The constructor wires mouse, focus, keyboard and enabled-change
 * handlers. Each handler updates imgState and calls Invalidate, and the Paint handler maps that
 * state to a bitmap and draws it at the top-left corner. The bitmap fields are public and filled
 * by derived classes. m_bHasFocus and mouseEnter record focus and hover, so the leave and
 * lost-focus handlers can fall back to the right image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using CustomerButtons.Properties;

namespace CustomerButtons
{
	/// <summary>
	/// Summary description for CustBtnBase.
	/// </summary>
	public class CustBtnBase : System.Windows.Forms.Button
	{
		/// <summary>
		/// Set by GotFocus and LostFocus; MouseLeave reads it to return to the focused image
		/// instead of the up image.
		/// </summary>
		private bool m_bHasFocus;
		/// <summary>
		/// True between MouseEnter and MouseLeave; LostFocus reads it to keep the mouse-over image
		/// while the pointer is still on the button.
		/// </summary>
		private bool mouseEnter;
		/// <summary>
		/// Read only by the Paint handler; it starts as BUTTON_UP because an enum field defaults to
		/// 0.
		/// </summary>
		private btnState imgState;

		/// <summary>
		/// Size of the rectangle the bitmap is drawn into, independent of the control's Width and
		/// Height.
		/// </summary>
		public int m_nBtnWidth = 32;
		public int m_nBtnHeigth = 32;

		public bool m_bDebug = false;

		public CustBtnBase()
		{
			// UserPaint routes all drawing through the Paint handler, and AllPaintingInWmPaint
			// with DoubleBuffer draws off-screen to limit flicker when images switch.
			this.SetStyle(ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true); 
			InitializeComponent();
			this.Paint += new PaintEventHandler(CustBtnBase_Paint);
			this.MouseDown += new MouseEventHandler(CustBtnBase_MouseDown);
			this.MouseUp += new MouseEventHandler(CustBtnBase_MouseUp);
			this.GotFocus += new EventHandler(CustBtnBase_GotFocus);
			this.LostFocus += new EventHandler(CustBtnBase_LostFocus);
			this.MouseEnter += new EventHandler(CustBtnBase_MouseEnter);
			this.MouseLeave += new EventHandler(CustBtnBase_MouseLeave);
			this.KeyDown += new KeyEventHandler(CustBtnBase_KeyDown);
			this.KeyUp += new KeyEventHandler(CustBtnBase_KeyUp);
			this.EnabledChanged +=new EventHandler(CustBtnBase_EnabledChanged);
		}

		private enum btnState { BUTTON_UP = 0, BUTTON_DOWN, BUTTON_FOCUSED, 
			BUTTON_MOUSE_ENTER, BUTTON_DISABLED }

		public Bitmap m_oBmpArr_up;
		public Bitmap m_oBmpArr_down;
		public Bitmap m_oBmpArr_focused;
		public Bitmap m_oBmpArr_mouseover;
		public Bitmap m_oBmpArr_disabled;

		private void CustBtnBase_Paint(object sender, PaintEventArgs e)
		{
			Bitmap btmap = null;

			switch( imgState ) 
			{
				case btnState.BUTTON_DOWN:
					btmap = m_oBmpArr_down;
					if(m_bDebug )
						Debug.WriteLine("BUTTON_DOWN");
					break;
				case btnState.BUTTON_FOCUSED:
					btmap = m_oBmpArr_focused;
					if(m_bDebug )
						Debug.WriteLine("BUTTON_FOCUSED");
					break;
				case btnState.BUTTON_MOUSE_ENTER:
					btmap = m_oBmpArr_mouseover;
					if(m_bDebug )
						Debug.WriteLine("BUTTON_MOUSE_ENTER");
					break;
				case btnState.BUTTON_DISABLED:
					btmap = m_oBmpArr_disabled;
					if(m_bDebug )
						Debug.WriteLine("BUTTON_DISABLED");
					break;
				default: // BUTTON_UP is default
					btmap = m_oBmpArr_up;
					if(m_bDebug)
						Debug.WriteLine("BUTTON_UP");
					break;
			}
			// A state whose bitmap was never assigned draws no image.
			if( btmap != null )
			{
				// Draws at the bitmap's own pixel size; with the default 32x32 rectangle, a 48x48
				// bitmap shows only its top-left 32x32 pixels.
				e.Graphics.DrawImageUnscaledAndClipped(btmap, new Rectangle(0, 0, m_nBtnWidth, m_nBtnHeigth));
			}
		}

		private void CustBtnBase_Resize(object sender, System.EventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_Resize");
		}

		// disable button
		private void CustBtnBase_EnabledChanged(object sender, EventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_EnabledChanged");
			// Re-enabling always shows the up image, whether or not the button has focus or the
			// pointer is over it.
			if( this.Enabled )
				imgState = btnState.BUTTON_UP;
			else
				imgState = btnState.BUTTON_DISABLED;
			Invalidate(); // has to redraw explicitly
		}

		private void CustBtnBase_KeyUp(object sender, KeyEventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_KeyUp");
			// KeyData includes modifier keys, so Shift+Space does not match here or in KeyDown.
			if( e.KeyData == Keys.Space )
			{
				if(m_bDebug)
					Debug.WriteLine("BUTTON_UP");
				imgState  = btnState.BUTTON_FOCUSED;
				Invalidate();			
			}
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_KeyUp");
		}

		private void CustBtnBase_KeyDown(object sender, KeyEventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_KeyDown");
			if( e.KeyData == Keys.Space )
			{
				if(m_bDebug)
					Debug.WriteLine("BUTTON_DOWN");
				imgState = btnState.BUTTON_DOWN;
				Invalidate();
			}
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_KeyDown");
		}

		private void CustBtnBase_MouseLeave(object sender, System.EventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_MouseLeave");
			if( this.Enabled )
			{
				// Focus takes priority over the up image; a state already set to focused is kept,
				// and any other state, such as BUTTON_DOWN, becomes BUTTON_UP.
				if( m_bHasFocus )
					imgState = btnState.BUTTON_FOCUSED;
				if( imgState != btnState.BUTTON_FOCUSED )
					imgState = btnState.BUTTON_UP;
			}
			mouseEnter = false;
			Invalidate();
		}

		private void CustBtnBase_MouseEnter(object sender, System.EventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_MouseEnter");
			
			imgState = btnState.BUTTON_MOUSE_ENTER;

			mouseEnter = true;
			Invalidate(); // has to redraw explicitly
		}

		private void CustBtnBase_LostFocus(object sender, System.EventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("BUTTON_UP");
			m_bHasFocus = false;

			// After focus leaves, hover takes priority over the up image.
			if( mouseEnter )
				imgState = btnState.BUTTON_MOUSE_ENTER;
			else
				imgState = btnState.BUTTON_UP;
			Invalidate(); // has to redraw explicitly
		}

		private void CustBtnBase_GotFocus(object sender, System.EventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("CustBtnBase_GotFocus");
			m_bHasFocus = true;
			imgState = btnState.BUTTON_FOCUSED;
			
			Invalidate(); // has to redraw explicitly
		}
		
		private void CustBtnBase_MouseUp(object sender, MouseEventArgs e)
		{
			// A release inside an enabled button shows the mouse-over image; a release outside
			// shows the focused image.
			if(this.MouseOver() )
			{
				if(m_bDebug)
					Debug.WriteLine("CustBtnBase_MouseUp: MouseEnter");
				if( this.Enabled )
					imgState = btnState.BUTTON_MOUSE_ENTER;
			}
			else
			{
				if(m_bDebug)
					Debug.WriteLine("CustBtnBase_MouseUp: Focused");
				imgState = btnState.BUTTON_FOCUSED;
			}
			Invalidate(); // has to redraw explicitly
		}

		private void CustBtnBase_MouseDown(object sender, MouseEventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("BUTTON_DOWN");
			imgState = btnState.BUTTON_DOWN;
			Invalidate(); // has to redraw explicitly
		}

		/// <summary>
		/// Converts the screen-relative MousePosition to client coordinates and tests the half-open
		/// ranges 0..Width and 0..Height; with Width 32, client x 31 is inside and 32 is outside. A
		/// disabled button always returns false.
		/// </summary>
		public bool MouseOver()
		{
			if(this.Enabled ) 
			{
				Point convert =  new Point(MousePosition.X, MousePosition.Y ); //for desktop conversion
				Point pt = PointToClient(convert); // for device version
				if (pt.X >= 0 && pt.X < this.Width && pt.Y >= 0 && pt.Y < this.Height)
					return true;
			}
			return false;
			// translate the mouse position that is relative to the SCREEN
			// into the position that is relative to this BUTTON.
		}

		/// <summary>
		/// Disposes the designer container if it was created, then lets Button release its own
		/// resources.
		/// </summary>
		protected override void Dispose( System.Boolean disposing )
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CustBtnBase
			// 
			this.Name = "CustBtnBase";
			this.Resize += new System.EventHandler(this.CustBtnBase_Resize);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
	}
}
