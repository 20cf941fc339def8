// Stand-in for ActiveReports (DataDynamics.ActiveReports): a check box with its text.
using System.Drawing;

namespace DataDynamics.ActiveReports
{
	public class CheckBox : ARControl
	{
		private string text = "";
		private Font font = new Font("Arial", 10f);
		private Color foreColor = Color.Black;
		private Color backColor = Color.Transparent;
		private bool wordWrap = true;

		public string Text { get { return text; } set { text = value ?? ""; } }
		public bool Checked { get; set; }
		public Font Font { get { return font; } set { font = value; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; } }
		public Color BackColor { get { return backColor; } set { backColor = value; } }
		public ContentAlignment CheckAlignment { get; set; }
		public bool WordWrap { get { return wordWrap; } set { wordWrap = value; } }
		public string ClassName { get; set; }
		public string Style { get; set; }

		internal override void Draw(Graphics g, PointF origin, float scale)
		{
			RectangleF r = Bounds(origin, scale);
			float box = System.Math.Min(r.Height, 0.13f * scale);
			// The box always sits at the left and BackColor is never painted here, whereas the
			// library places the box by CheckAlignment and fills BackColor.
			RectangleF boxRect = new RectangleF(r.X, r.Y + (r.Height - box) / 2, box, box);
			using (Pen pen = new Pen(foreColor))
			{
				g.DrawRectangle(pen, boxRect.X, boxRect.Y, boxRect.Width, boxRect.Height);
				if (Checked)
				{
					g.DrawLine(pen, boxRect.Left, boxRect.Top, boxRect.Right, boxRect.Bottom);
					g.DrawLine(pen, boxRect.Left, boxRect.Bottom, boxRect.Right, boxRect.Top);
				}
			}
			RectangleF textRect = new RectangleF(r.X + box * 1.5f, r.Y, System.Math.Max(0, r.Width - box * 1.5f), r.Height);
			using (StringFormat format = new StringFormat())
			using (Font f = ScaleFont(font, scale))
			using (Brush brush = new SolidBrush(foreColor))
			{
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(text, f, brush, textRect, format);
			}
		}
	}
}
