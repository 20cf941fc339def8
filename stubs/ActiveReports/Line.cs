// Stand-in for ActiveReports (DataDynamics.ActiveReports): a line, both the report control (end
// points X1/Y1, X2/Y2 in inches) and the line of a chart (colour, width, Style), which 063 creates
// as new Line(color, width, style) with both namespaces in use.
using System.Drawing;

namespace DataDynamics.ActiveReports
{
	public class Line : ARControl
	{
		private float x1, y1, x2, y2;
		private Color lineColor = Color.Black;
		private float lineWeight = 1f;
		private LineStyle lineStyle = LineStyle.Solid;

		public Line()
		{
		}

		/// <summary>
		/// A chart's line: colour, width (points) and style.
		/// </summary>
		public Line(Color color, int width, LineStyle style)
		{
			lineColor = color;
			lineWeight = width;
			lineStyle = style;
		}

		public float X1 { get { return x1; } set { x1 = value; } }
		public float Y1 { get { return y1; } set { y1 = value; } }
		public float X2 { get { return x2; } set { x2 = value; } }
		public float Y2 { get { return y2; } set { y2 = value; } }
		public Color LineColor { get { return lineColor; } set { lineColor = value; } }
		public float LineWeight { get { return lineWeight; } set { lineWeight = value; } }
		public LineStyle LineStyle { get { return lineStyle; } set { lineStyle = value; } }
		public bool AnchorBottom { get; set; }

		/// <summary>
		/// The style of a chart's line (the report line's LineStyle).
		/// </summary>
		public LineStyle Style { get { return lineStyle; } set { lineStyle = value; } }

		// A line's position is its end points: Left/Top/Width/Height read and move them.
		public override float Left
		{
			get { return System.Math.Min(x1, x2); }
			set { float d = value - Left; x1 += d; x2 += d; }
		}

		public override float Top
		{
			get { return System.Math.Min(y1, y2); }
			set { float d = value - Top; y1 += d; y2 += d; }
		}

		public override float Width
		{
			get { return System.Math.Abs(x2 - x1); }
			set { if (x2 >= x1) x2 = x1 + value; else x1 = x2 + value; }
		}

		public override float Height
		{
			get { return System.Math.Abs(y2 - y1); }
			set { if (y2 >= y1) y2 = y1 + value; else y1 = y2 + value; }
		}

		internal override void Draw(Graphics g, PointF origin, float scale)
		{
			if (lineStyle == LineStyle.Transparent)
			{
				return;
			}
			using (Pen pen = MakePen(lineColor, lineWeight, lineStyle, scale))
			{
				g.DrawLine(pen, origin.X + x1 * scale, origin.Y + y1 * scale, origin.X + x2 * scale, origin.Y + y2 * scale);
			}
		}
	}
}
