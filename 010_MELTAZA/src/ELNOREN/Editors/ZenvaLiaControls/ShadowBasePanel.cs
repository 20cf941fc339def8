using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Base of the gauges of the knee-device editors: a framed panel with a shadow (see
    /// ShadowBorder) on which the subclass draws its gauge in OnPaintGauge. PictureType (a value of
    /// a picture-type enum) tells the device kind whose picture is drawn.
    /// </summary>
    public class ShadowBasePanel : Panel
    {
        /// <summary>Picture by device type.</summary>
        public enum CPictureType
        {
            CBrace,
            CLegBasic,
            CLegCompact,
            CLegFacelift
        }

        private Enum pictureType = CPictureType.CLegBasic;

        public ShadowBasePanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public Color BorderColorEnabled { get; set; }

        public Color BorderColorDisabled { get; set; }

        public Enum PictureType
        {
            get { return pictureType; }
            set { pictureType = value; Invalidate(); }
        }

        /// <summary>The area inside the frame.</summary>
        protected Rectangle Inner
        {
            get { return new Rectangle(4, 4, Math.Max(1, Width - 12), Math.Max(1, Height - 12)); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            OnPaintGauge(e.Graphics);
            Rectangle r = new Rectangle(0, 0, Width - 5, Height - 5);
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

        /// <summary>Draws the gauge; the base draws nothing.</summary>
        protected virtual void OnPaintGauge(Graphics g)
        {
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }
    }
}
