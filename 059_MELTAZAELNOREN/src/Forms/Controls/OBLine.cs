using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A straight line from Point1 to Point2 (in the parent's coordinates), drawn in BackColor.
	/// The control covers only the line itself, so what lies beside the line stays visible.
	/// </summary>
	public class OBLine : Control
	{
		private const int Thickness = 2;
		private Point point1;
		private Point point2;

		public Point Point1
		{
			get { return point1; }
			set { point1 = value; PlaceLine(); }
		}

		public Point Point2
		{
			get { return point2; }
			set { point2 = value; PlaceLine(); }
		}

		/// <summary>
		/// Takes the bounds of the two points and cuts the control down to the line.
		/// </summary>
		private void PlaceLine()
		{
			Rectangle bounds = Rectangle.FromLTRB(Math.Min(point1.X, point2.X) - Thickness, Math.Min(point1.Y, point2.Y) - Thickness,
				Math.Max(point1.X, point2.X) + Thickness, Math.Max(point1.Y, point2.Y) + Thickness);
			Bounds = bounds;
			// The line's outline: both ends moved half the thickness to either side.
			float dx = point2.X - point1.X;
			float dy = point2.Y - point1.Y;
			float length = Math.Max(1f, (float)Math.Sqrt(dx * dx + dy * dy));
			float nx = -dy / length * Thickness / 2f;
			float ny = dx / length * Thickness / 2f;
			float x1 = point1.X - bounds.X;
			float y1 = point1.Y - bounds.Y;
			float x2 = point2.X - bounds.X;
			float y2 = point2.Y - bounds.Y;
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(new PointF[] { new PointF(x1 + nx, y1 + ny), new PointF(x2 + nx, y2 + ny), new PointF(x2 - nx, y2 - ny), new PointF(x1 - nx, y1 - ny) });
				Region = new Region(path);
			}
			Invalidate();
		}
	}
}
