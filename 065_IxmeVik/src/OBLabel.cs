/*
 * Draws a label's text over whatever lies behind it, aligned by TextAlign and optionally shrunk
 * until it fits the control. Background painting is suppressed and the control accepts a
 * transparent back color, so only the glyphs are drawn. OnPaint picks the font, through
 * GetFittingFont when AutoSizeFontToFit is on, and builds a StringFormat from the horizontal part
 * of TextAlign. It then measures the text at the available width and places it at the top, middle
 * or bottom according to the vertical part. Changing Text or TextAlign invalidates the control,
 * while the sizing options take effect at the next paint.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxmeVik
{
    /// <summary>
    /// Summary description for OBLabel.
    /// </summary>
    public class OBLabel : System.Windows.Forms.ScrollableControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Backing fields for the public properties. minFontSize is compared with
        /// Font.SizeInPoints, so it is in points whatever unit the font uses.
        /// </summary>
        private ContentAlignment textAlign;
        private bool autoSizeFontToFit;
        private float minFontSize;
        /// <summary>
        /// Space reserved at the right and bottom edges, used while fitting the font; the right
        /// value also narrows OnPaint's width when autosizing.
        /// </summary>
        private int paddingRight;
        private int paddingBottom;

        public OBLabel()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Make theis control transparent, to avoid truncated text
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            
            // Set through the property, which also invalidates; TopLeft matches the DefaultValue
            // on TextAlign.
            TextAlign = ContentAlignment.TopLeft;
            autoSizeFontToFit = false;
            minFontSize = (float)7;	// recommended minimum size for Tahoma
            paddingRight = 0;
            paddingBottom = 0;
        }

        /// <summary>
        /// Invalidates the parent's area under this control, including the parent's children, so
        /// what shows through the label gets repainted. Without a parent there is nothing to
        /// redraw.
        /// </summary>
        protected void InvalidateEx() 
        {
            if (Parent == null)
                return;
            Rectangle rc = new Rectangle(Location, Size);
            Parent.Invalidate(rc, true);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }			
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Each read takes the base creation parameters and adds the 0x20 bit to the extended
        /// window style, which is used when the window handle is created.
        /// </summary>
        protected override CreateParams CreateParams 
        {
            get 
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }
 
        /// <summary>
        /// Left empty, so no background is ever filled and content behind the control stays
        /// visible.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //DO NOTHING. Don't call base.OnPaintBackground return nothing.
        }

        /// <summary>
        /// Returns either Font itself or a new font that the caller must dispose. When Font is
        /// above minFontSize, it clones Font and shrinks the copy by one unit of its own Unit per
        /// pass while the text, wrapped at width minus paddingRight, is taller than the client
        /// height minus paddingBottom. For example, a 12-point font with a minimum of 7 steps 12,
        /// 11 and so on down to 7, and stops at 7 even if the text still overflows.
        /// </summary>
        private Font GetFittingFont(Graphics g)
        {
            bool fontOk = false;
            if (Font.SizeInPoints > minFontSize)
            {
                Font fitFont = (Font) Font.Clone();
                
                // Specify string formatting options
                StringFormat format = (StringFormat)StringFormat.GenericDefault.Clone();
                // Same mapping as in OnPaint: left variants map to Near, center variants to
                // Center, and all others to Far.
                if ((textAlign == ContentAlignment.BottomLeft) ||
                        (textAlign == ContentAlignment.MiddleLeft) ||
                        (textAlign == ContentAlignment.TopLeft))
                {
                    format.Alignment = StringAlignment.Near;
                }
                else if ((textAlign == ContentAlignment.BottomCenter) ||
                        (textAlign == ContentAlignment.MiddleCenter) ||
                        (textAlign == ContentAlignment.TopCenter))
                {
                    format.Alignment = StringAlignment.Center;
                }
                else
                {
                    format.Alignment = StringAlignment.Far;			
                }

                // If we are autosizing, always set the font large then make it smaller
                while (!fontOk)
                {
                    Size textSize;
                    // If the padding leaves no room, the loop ends at once and the unshrunk clone
                    // is returned.
                    if ((ClientRectangle.Width > paddingRight) && 
                            (ClientRectangle.Height > paddingBottom))
                    {
                        textSize = g.MeasureString(Text, fitFont, 
                            ClientRectangle.Width - paddingRight, format).ToSize();
                        if (textSize.Height > (ClientSize.Height - paddingBottom))
                        {
                            // The smaller font replaces the previous copy, which is disposed, so
                            // only one copy is held at a time.
                            Font smallerFont = new Font(fitFont.FontFamily, fitFont.Size-1, fitFont.Style,
                                fitFont.Unit, 0);
                            fitFont.Dispose();
                            fitFont = smallerFont;
                        }
                        else
                        {
                            fontOk = true;
                        }
                    }
                    else
                    {
                        fontOk = true;	// no text to draw
                    }

                    // The loop continues only while the text overflows and the font is still above
                    // the minimum; every other path disposes the format and returns the clone.
                    if (!fontOk && (fitFont.SizeInPoints > minFontSize))
                    {
                        continue;
                    }
                    else
                    {
                        format.Dispose();
                        return fitFont;
                    }
                }
            }
            // A font already at or below the minimum is returned as is, so OnPaint will not
            // dispose it.
            return Font;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // if we want Paint to do something, we gotta call this. Never forget it.
            base.OnPaint(e);

            Rectangle rcText;

            // Must decide font size first to do the measurements.
            Font drawFont;
            // The font has to be settled first, because the text is measured with it.
            if (autoSizeFontToFit)
            {
                drawFont = GetFittingFont(e.Graphics);
            }
            else
            {
                drawFont = Font;
            }
            
            // Specify string formatting options
            StringFormat format = (StringFormat)StringFormat.GenericDefault.Clone();
            if ((textAlign == ContentAlignment.BottomLeft) ||
                (textAlign == ContentAlignment.MiddleLeft) ||
                (textAlign == ContentAlignment.TopLeft))
            {
                format.Alignment = StringAlignment.Near;
            }
            else if ((textAlign == ContentAlignment.BottomCenter) ||
                    (textAlign == ContentAlignment.MiddleCenter) ||
                    (textAlign == ContentAlignment.TopCenter))
            {
                format.Alignment = StringAlignment.Center;
            }
            else
            {
                format.Alignment = StringAlignment.Far;			
            }

            int width;
            // Padding narrows the wrap width only when autosizing and only when some width is
            // left; otherwise the full client width is used.
            if (autoSizeFontToFit && (ClientRectangle.Width > paddingRight))
            {
                width = ClientRectangle.Width - paddingRight;
            }
            else
            {
                width = ClientRectangle.Width;
            }

            // Measure the text
            Size textSize =
                        e.Graphics.MeasureString(Text, drawFont, width, format).ToSize();

            // The rectangle is as tall as the measured text and starts at the top, the middle or
            // the bottom. For a client 30 pixels high and text 14 pixels high, middle gives y =
            // (30 - 14) / 2 = 8 and bottom gives y = 16; text taller than the client gets a
            // negative y.
            if ((textAlign == ContentAlignment.TopCenter) ||
                (textAlign == ContentAlignment.TopLeft) ||
                (textAlign == ContentAlignment.TopRight))
            {
                rcText = new Rectangle(ClientRectangle.X, ClientRectangle.Y, width,
                            textSize.Height);
            }
            else if ((textAlign == ContentAlignment.MiddleCenter) ||
                (textAlign == ContentAlignment.MiddleLeft) ||
                (textAlign == ContentAlignment.MiddleRight))
            {
                rcText = new Rectangle(ClientRectangle.X, 
                    (ClientRectangle.Height - textSize.Height) / 2, width, textSize.Height);
            }
            else
            {
                rcText = new Rectangle(ClientRectangle.X, 
                    ClientRectangle.Height - textSize.Height, width, textSize.Height);
            }

            // Draw the text
            if (Enabled)
            {
                // Enabled labels draw in ForeColor; the brush is disposed right after the single
                // draw.
                using (SolidBrush brTextColor = new SolidBrush(ForeColor))
                {
                    e.Graphics.DrawString(Text, drawFont, brTextColor, rcText, format);
                }
            }
            else
            {
                // Use standard disabled text color
                using (SolidBrush brTextColor = new SolidBrush(OBColor.FaintGray))
                {
                    e.Graphics.DrawString(Text, drawFont, brTextColor, rcText, format);
                }
            }

            // Free resources
            format.Dispose();
            // This is a reference test, so only a font created by GetFittingFont is disposed,
            // never the control's own Font.
            if (drawFont != Font)
                drawFont.Dispose();
        }

        /// <summary>
        /// Text is drawn only in OnPaint, so the setter invalidates to get new text onto the
        /// screen.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        [DefaultValue(ContentAlignment.TopLeft), Browsable(true)]
        public ContentAlignment TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                textAlign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The setter does not invalidate, so a change shows at the next repaint.
        /// </summary>
        [DefaultValue(false), Browsable(true)]
        public bool AutoSizeFontToFit 
        {
            get
            {
                return autoSizeFontToFit;
            }
            set
            {
                autoSizeFontToFit = value;
            }
        }

        /// <summary>
        /// A minimum at or above the font's point size turns shrinking off, because GetFittingFont
        /// then returns Font unchanged.
        /// </summary>
        [DefaultValue(7), Browsable(true)]
        public float MinFontSize 
        {
            get
            {
                return minFontSize;
            }
            set
            {
                minFontSize = value;
            }
        }

        /// <summary>
        /// Subtracted from the client width when fitting and, while autosizing, from the drawing
        /// width as well; it is ignored when it is not smaller than the width.
        /// </summary>
        [DefaultValue(0), Browsable(true)]
        public int AutoSizePaddingRight
        {
            get
            {
                return paddingRight;
            }
            set
            {
                paddingRight = value;
            }
        }

        /// <summary>
        /// Subtracted from the client height only when deciding whether the text fits; placement in
        /// OnPaint still uses the full height.
        /// </summary>
        [DefaultValue(0), Browsable(true)]
        public int AutoSizePaddingBottom
        {
            get
            {
                return paddingBottom;
            }
            set
            {
                paddingBottom = value;
            }
        }
    }
}
