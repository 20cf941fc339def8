// Stand-in for ActiveReports (DataDynamics.ActiveReports): a text label.
using System.Drawing;

namespace DataDynamics.ActiveReports
{
	public class Label : ARControl
	{
		private string text = "";
		private Font font = new Font("Arial", 10f);
		private Color foreColor = Color.Black;
		private Color backColor = Color.Transparent;
		private TextAlignment alignment = TextAlignment.Left;
		private VerticalTextAlignment verticalAlignment = VerticalTextAlignment.Top;
		private bool wordWrap = true;
		private bool multiLine = true;

		public string Text { get { return text; } set { text = value ?? ""; } }
		public Font Font { get { return font; } set { font = value; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; } }
		public Color BackColor { get { return backColor; } set { backColor = value; } }
		public TextAlignment Alignment { get { return alignment; } set { alignment = value; } }
		public VerticalTextAlignment VerticalAlignment { get { return verticalAlignment; } set { verticalAlignment = value; } }
		public bool WordWrap { get { return wordWrap; } set { wordWrap = value; } }
		public bool MultiLine { get { return multiLine; } set { multiLine = value; } }
		public float Angle { get; set; }
		public string ClassName { get; set; }
		public string HyperLink { get; set; }
		public bool RightToLeft { get; set; }
		public string Style { get; set; }

		internal override void Draw(Graphics g, PointF origin, float scale)
		{
			RectangleF r = Bounds(origin, scale);
			if (backColor.A != 0)
			{
				using (Brush b = new SolidBrush(backColor))
				{
					g.FillRectangle(b, r);
				}
			}
			using (StringFormat format = new StringFormat())
			using (Font f = ScaleFont(font, scale))
			using (Brush brush = new SolidBrush(foreColor))
			{
				// Justify falls through to left alignment here; the library spreads justified text
				// to both edges.
				format.Alignment = alignment == TextAlignment.Right ? StringAlignment.Far
					: alignment == TextAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
				format.LineAlignment = verticalAlignment == VerticalTextAlignment.Bottom ? StringAlignment.Far
					: verticalAlignment == VerticalTextAlignment.Middle ? StringAlignment.Center : StringAlignment.Near;
				if (!wordWrap)
				{
					format.FormatFlags |= StringFormatFlags.NoWrap;
				}
				// Angle, MultiLine and RightToLeft are not applied here, so text always runs
				// horizontally, whereas the library's Label rotates it by Angle.
				g.DrawString(text, f, brush, r, format);
			}
		}
	}
}
