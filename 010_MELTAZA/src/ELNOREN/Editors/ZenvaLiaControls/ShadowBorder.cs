/*
 * Draws a half-transparent grey shadow along the bottom and right edges and a one-pixel frame
 * around the panel. It repaints on resize and on Enabled changes, so the frame switches to its
 * disabled colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// A panel framed by a border with a shadow; the border is drawn in BorderColorEnabled, or in
    /// BorderColorDisabled while the panel is disabled.
    /// </summary>
    public class ShadowBorder : Panel
    {
        public ShadowBorder()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            // The wider right and bottom padding keeps docked children clear of both the frame and
            // the 3-pixel shadow strip outside it.
            this.Padding = new Padding(3, 3, 6, 6);
        }

        public Color BorderColorEnabled { get; set; }

        public Color BorderColorDisabled { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The frame is 4 pixels smaller than the panel to leave room for the shadow. For a
            // width of 100 the frame ends at x 96, and the shadow line at x 98 (3 pixels wide,
            // covering about 97 to 99) still falls inside the panel.
            Rectangle r = new Rectangle(0, 0, Width - 4, Height - 4);
            using (Pen shadow = new Pen(Color.FromArgb(80, Color.Gray), 3))
            {
                e.Graphics.DrawLine(shadow, r.Left + 3, r.Bottom + 2, r.Right + 2, r.Bottom + 2);
                e.Graphics.DrawLine(shadow, r.Right + 2, r.Top + 3, r.Right + 2, r.Bottom + 2);
            }
            using (Pen border = new Pen(Enabled ? BorderColorEnabled : BorderColorDisabled))
            {
                e.Graphics.DrawRectangle(border, r);
            }
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            // The invalidate is queued before the base raises EnabledChanged, so the frame is
            // repainted in the new colour.
            Invalidate();
            base.OnEnabledChanged(e);
        }
    }
}
