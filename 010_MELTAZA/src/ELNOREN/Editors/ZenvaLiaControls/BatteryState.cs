using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Shows the battery charge of the knee device (Value, 0 to 100; -1 unknown): a battery filled
    /// to the charge, red below 20, and the value beside it ("- - -" when unknown).
    /// </summary>
    public class BatteryState : UserControl
    {
        private int value = -1;

        public BatteryState()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle body = new Rectangle(2, 3, System.Math.Max(10, Width / 2), System.Math.Max(6, Height - 7));
            e.Graphics.DrawRectangle(Pens.Black, body);
            e.Graphics.FillRectangle(Brushes.Black, body.Right, body.Top + body.Height / 3, 3, body.Height / 3);
            if (value >= 0)
            {
                int width = (body.Width - 2) * System.Math.Min(100, value) / 100;
                e.Graphics.FillRectangle(value < 20 ? Brushes.Red : Brushes.LimeGreen, body.Left + 1, body.Top + 1, width, body.Height - 1);
            }
            string text = value >= 0 ? value + " %" : "- - -";
            TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(body.Right + 6, 0, Width - body.Right - 6, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
