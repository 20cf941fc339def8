/*
 * A Windows Forms user control that draws a battery gauge: an outline with a clamp and five bars
 * filled according to a byte charge value. Setting Value maps the byte to an eBatteryState band,
 * and the control repaints only when that band changes. ShowLarge and NotApplicable also repaint
 * on change, and the Paint handler redraws everything from these fields. On an enabled control,
 * NotApplicable replaces the bars with a bitmap in the large layout and leaves the outline empty
 * in the small one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlteRix
{
	/// <summary>
	/// Summary description for BatteryCtrl.
	/// </summary>
	public class BatteryStateCtrl : System.Windows.Forms.UserControl
	{
        #region Private Members
        /// <summary>
        /// Starts at eBsEmpty, the enum default of 0, which matches the initial Value of 0, so the
        /// two fields agree before any assignment.
        /// </summary>
        private eBatteryState m_eState;
        /// <summary>
        /// A byte, so 0 to 255; every value from 80 upward maps to eBsFull.
        /// </summary>
        private byte m_byValue = 0;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imlNA;
        private bool m_bShowLarge = true;
        private bool m_bNotApplicable = false;
        private Bitmap _oBmpNA = null;
        #endregion

        #region Initialize and disposal
        public BatteryStateCtrl()
		{
			// This call is required by the designer.
			InitializeComponent();

            this.SizeChanged += new EventHandler(this.BatteryStateCtrl_SizeChanged);
            this.Paint +=new PaintEventHandler(BatteryStateCtrl_Paint);
            this.EnabledChanged += new EventHandler(this.BatteryStateCtrl_EnabledChanged);

            // Must follow InitializeComponent, which creates imlNA; index 1 is the second image
            // loaded into the list.
            _oBmpNA = (Bitmap)this.imlNA.Images[1];
		}

		#endregion

        #region Events
        private void BatteryStateCtrl_EnabledChanged(object sender, EventArgs e)
        {
            // The Paint brushes depend on Enabled, so a repaint is needed for the colours to
            // follow the new state.
            this.Invalidate();
        }

        private void BatteryStateCtrl_Paint(object sender, PaintEventArgs e)
        {
            // Both offsets stay zero, so the gauge is always drawn from the control's top-left
            // corner whatever its size.
            int iTop = 0, iLeft = 0;
            Rectangle rectSource = this.ClientRectangle;
            Graphics gr = e.Graphics;
            // When disabled, the frame and the filled bars use the same colour as the empty bars,
            // so every bar looks the same regardless of charge.
            SolidBrush oBackBrush = new SolidBrush((this.Enabled ? Color.FromArgb(255, 255, 255, 255) 
                                                    : Color.FromArgb(255, 211, 223, 237)));
            SolidBrush oEmptyBrush = new SolidBrush(Color.FromArgb(255, 211, 223, 237));
            // Filled bars share the frame's brush, so a full bar and the outline are always the
            // same colour.
            SolidBrush oContentBrush = oBackBrush;

            // Small layout: an 18x10 body with a 1-pixel clamp at x=18 (19 pixels wide), and bars
            // 2 pixels wide at x=2, 5, 8, 11 and 14.
            if (!m_bShowLarge)
            {
                #region Small
                // Top
                gr.FillRectangle(oBackBrush, new Rectangle(iLeft, iTop, 18, 1 ));
                // Left
                gr.FillRectangle(oBackBrush, new Rectangle(iLeft, iTop, 1, 10));
                // Right
                gr.FillRectangle(oBackBrush, new Rectangle(17 + iLeft, iTop, 1, 10));
                // Bottom
                gr.FillRectangle(oBackBrush, new Rectangle(iLeft, 9 + iTop, 18, 1));
                // Clamp
                gr.FillRectangle(oBackBrush, new Rectangle(18 + iLeft, 3 + iTop, 1, 4));

                // Returning here leaves the interior unpainted, so only the outline over the
                // control's BackColor shows.
                if (this.Enabled && (NotApplicable))
                    return;

                // Bars
                gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs01to19) ? oContentBrush : oEmptyBrush, new Rectangle(2 + iLeft, 2 + iTop, 2, 6 ));
                // Bars fill cumulatively, since each one tests state against its own band; for
                // example, Value 45 gives eBs40to59, so the first three bars are filled and the
                // last two are empty.
                gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs20to39) ? oContentBrush : oEmptyBrush, new Rectangle(5 + iLeft, 2 + iTop, 2, 6));
                gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs40to59) ? oContentBrush : oEmptyBrush, new Rectangle(8 + iLeft, 2 + iTop, 2, 6));
                gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs60to79) ? oContentBrush : oEmptyBrush, new Rectangle(11 + iLeft, 2 + iTop, 2, 6));
                gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBsFull) ? oContentBrush : oEmptyBrush, new Rectangle(14 + iLeft, 2 + iTop, 2, 6));
                #endregion
            }
            else
            {
                #region Large
                // Top
                gr.FillRectangle(oBackBrush, new Rectangle(iLeft, iTop, 25, 2));
                // Left
                gr.FillRectangle(oBackBrush, new Rectangle(iLeft, iTop, 2, 14));
                // Right
                gr.FillRectangle(oBackBrush, new Rectangle(23 + iLeft, iTop, 2, 14));
                // Bottom
                gr.FillRectangle(oBackBrush, new Rectangle(iLeft, 12 + iTop, 25, 2));
                // Clamp
                gr.FillRectangle(oBackBrush, new Rectangle(25 + iLeft, 4 + iTop, 2, 6));
                
                // Large layout: a 25x14 body with a 2-pixel clamp at x=25 (27 pixels wide), and
                // bars 3 pixels wide at x=3, 7, 11, 15 and 19.
                if (this.Enabled && (NotApplicable))
                {
                    if (_oBmpNA != null)
                    {
                        Rectangle rDest = new Rectangle(2 , 2 , 21, 10);
                        // Drawn at its own size and clipped to the 21x10 interior inside the
                        // 2-pixel frame.
                        e.Graphics.DrawImageUnscaledAndClipped(_oBmpNA, rDest);
                    }
                }
                else
                {
                    //  Bars
                    gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs01to19) ? oContentBrush : oEmptyBrush, new Rectangle(3 + iLeft, 3 + iTop, 3, 8));
                    gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs20to39) ? oContentBrush : oEmptyBrush, new Rectangle(7 + iLeft, 3 + iTop, 3, 8));
                    gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs40to59) ? oContentBrush : oEmptyBrush, new Rectangle(11 + iLeft, 3 + iTop, 3, 8));
                    gr.FillRectangle(((int)m_eState >= (int)eBatteryState.eBs60to79) ? oContentBrush : oEmptyBrush, new Rectangle(15 + iLeft, 3 + iTop, 3, 8));
                    // Equality gives the same result as >= here, because eBsFull is the highest
                    // band.
                    gr.FillRectangle((m_eState == eBatteryState.eBsFull) ? oContentBrush : oEmptyBrush, new Rectangle(19 + iLeft, 3 + iTop, 3, 8));
                }
                #endregion
            }
        }

        private void BatteryStateCtrl_SizeChanged(object sender, System.EventArgs e)
        {
            ResizeMe();
        }

        private void ResizeMe()
		{
		}
        #endregion

		#region Properties
        #region Colors
        public bool ShowLarge
        {
            get
            {
                return m_bShowLarge;
            }
            set
            {
                // Skipping equal assignments avoids needless repaints.
                if (m_bShowLarge != value)
                {
                    m_bShowLarge = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Settings
        public bool NotApplicable 
        {
            get
            {
                return m_bNotApplicable;
            }
            set
            {
                if (m_bNotApplicable != value)
                {
                    m_bNotApplicable = value;
                    this.Invalidate();
                }            
            }
        }

        public byte Value
        {
            get
            {
                return m_byValue;
            }
            set
            {
                if (m_byValue != value)
                {
                    m_byValue = value;

                    // Only a change of band repaints. For example, 21 to 35 stays in eBs20to39 and
                    // draws nothing new, while 19 to 20 moves from eBs01to19 to eBs20to39 and
                    // invalidates.
                    eBatteryState eState = GetBeamByValue100(m_byValue);
                    if (eState != m_eState)
                    {
                        m_eState = eState;
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Tests the upper bounds in ascending order, so the first match wins; for example, 0 gives
        /// eBsEmpty, 39 gives eBs20to39, and anything from 80 up keeps the eBsFull default.
        /// </summary>
        private eBatteryState GetBeamByValue100(byte byValue100)
        {
            eBatteryState eState = eBatteryState.eBsFull;
            if (byValue100 == 0)
                eState = eBatteryState.eBsEmpty;
            else if (byValue100 < 20) 
                eState = eBatteryState.eBs01to19;
            else if (byValue100 < 40) 
                eState = eBatteryState.eBs20to39;
            else if (byValue100 < 60) 
                eState = eBatteryState.eBs40to59;
            else if (byValue100 < 80) 
                eState = eBatteryState.eBs60to79;

            return eState;
        }
        #endregion
        #endregion
        
        #region Code generated
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// The container owns imlNA, which InitializeComponent creates with it.
					components.Dispose();
				}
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatteryStateCtrl));
            this.imlNA = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imlNA
            // 
            this.imlNA.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlNA.ImageStream")));
            this.imlNA.TransparentColor = System.Drawing.Color.Transparent;
            this.imlNA.Images.SetKeyName(0, "na-XL.bmp");
            this.imlNA.Images.SetKeyName(1, "na-XL-2.bmp");

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(212)), ((System.Byte)(233)));
            this.Name = "BatteryStateCtrl";
            this.ResumeLayout(false);
		}
		#endregion
        #endregion
    }

    /// <summary>
    /// Paint compares these members by integer value, so the bands must stay in ascending order
    /// from empty to full.
    /// </summary>
    public enum eBatteryState
    {
        eBsEmpty = 0, 
        eBs01to19, 
        eBs20to39, 
        eBs40to59,
        eBs60to79,
        eBsFull
    }
}
