using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Communication;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Shows the connection state of the knee device (Value): a lamp, green when connected,
    /// yellow while connecting or reconnecting, red when lost or timed out, grey when
    /// disconnected; the state's name beside it.
    /// </summary>
    public class ConnectionState : UserControl
    {
        private ZenvaLiaConnectionState value = ZenvaLiaConnectionState.Disconnected;

        public ConnectionState()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public ZenvaLiaConnectionState Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color lamp = value == ZenvaLiaConnectionState.Connected ? Color.LimeGreen
                : value == ZenvaLiaConnectionState.Disconnected ? Color.Gray
                : value == ZenvaLiaConnectionState.DeviceLost || value == ZenvaLiaConnectionState.Timeout ? Color.Red : Color.Gold;
            int d = System.Math.Max(4, Height - 6);
            using (Brush brush = new SolidBrush(lamp))
            {
                e.Graphics.FillEllipse(brush, 2, 3, d, d);
            }
            TextRenderer.DrawText(e.Graphics, value.ToString(), Font, new Rectangle(d + 6, 0, Width - d - 6, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
