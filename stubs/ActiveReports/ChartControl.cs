// Stand-in for ActiveReports (DataDynamics.ActiveReports): a chart on a report: a plot area
// with its X and Y axes (AxisX, AxisY), custom axes drawn across it, and series drawn as lines
// with their annotations.
using System;
using System.Collections.Generic;
using System.Drawing;
using DataDynamics.ActiveReports.Chart;
using DataDynamics.ActiveReports.Chart.Annotations;

namespace DataDynamics.ActiveReports
{
	public class ChartControl : ARControl
	{
		private readonly SeriesCollection series = new SeriesCollection();
		private readonly ChartAreaCollection chartAreas = new ChartAreaCollection();

		public SeriesCollection Series
		{
			get { return series; }
		}

		public ChartAreaCollection ChartAreas
		{
			get { return chartAreas; }
		}

		internal override void Draw(Graphics g, PointF origin, float scale)
		{
			RectangleF r = Bounds(origin, scale);
			// Room for the Y axis' values on the left and the X axis' below.
			RectangleF plot = new RectangleF(r.X + 0.4f * scale, r.Y + 0.05f * scale, r.Width - 0.45f * scale, r.Height - 0.3f * scale);
			if (plot.Width <= 0 || plot.Height <= 0)
			{
				return;
			}
			// Only the first chart area's AxisX and AxisY are read and every series is drawn as a
			// plain polyline here, whereas the library draws each chart area and each series type
			// with its own renderer.
			AxisBase axisX = chartAreas.Count > 0 ? chartAreas[0].Axes["AxisX"] : null;
			AxisBase axisY = chartAreas.Count > 0 ? chartAreas[0].Axes["AxisY"] : null;
			double minX, maxX, minY, maxY;
			Range(axisX, true, out minX, out maxX);
			Range(axisY, false, out minY, out maxY);
			Func<double, float> px = delegate(double x) { return plot.X + (float)((x - minX) / (maxX - minX)) * plot.Width; };
			Func<double, float> py = delegate(double y) { return plot.Bottom - (float)((y - minY) / (maxY - minY)) * plot.Height; };

			using (Font font = new Font("Arial", Math.Max(1f, 7f * scale / 72f), FontStyle.Regular, GraphicsUnit.Pixel))
			using (Pen framePen = new Pen(Color.Black))
			using (Pen gridPen = new Pen(Color.Gray))
			{
				gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				g.DrawRectangle(framePen, plot.X, plot.Y, plot.Width, plot.Height);
				StringFormat right = new StringFormat();
				right.Alignment = StringAlignment.Far;
				g.DrawString(minY.ToString("0.##"), font, Brushes.Black, new RectangleF(r.X, plot.Bottom - font.Height, plot.X - r.X - 2, font.Height), right);
				g.DrawString(maxY.ToString("0.##"), font, Brushes.Black, new RectangleF(r.X, plot.Y, plot.X - r.X - 2, font.Height), right);
				g.DrawString(minX.ToString("0.##"), font, Brushes.Black, plot.X, plot.Bottom + 2);
				g.DrawString(maxX.ToString("0.##"), font, Brushes.Black, new RectangleF(plot.X, plot.Bottom + 2, plot.Width, font.Height), right);
				if (axisX != null && !string.IsNullOrEmpty(axisX.Title))
				{
					StringFormat centre = new StringFormat();
					centre.Alignment = StringAlignment.Center;
					g.DrawString(axisX.Title, font, Brushes.Black, new RectangleF(plot.X, plot.Bottom + 2, plot.Width, font.Height), centre);
				}
				if (chartAreas.Count > 0)
				{
					foreach (AxisBase axis in chartAreas[0].Axes)
					{
						CustomAxis custom = axis as CustomAxis;
						if (custom != null && custom.PlacementLocation >= minY && custom.PlacementLocation <= maxY)
						{
							float y = py(custom.PlacementLocation);
							g.DrawLine(gridPen, plot.X, y, plot.Right, y);
							g.DrawString(string.IsNullOrEmpty(custom.Title) ? custom.PlacementLocation.ToString("0.##") : custom.Title,
								font, Brushes.Black, new RectangleF(r.X, y - font.Height / 2, plot.X - r.X - 2, font.Height), right);
						}
					}
				}
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				g.IntersectClip(plot);
				foreach (Series s in series)
				{
					Line style = s.Properties["Line"] as Line ?? new Line(Color.Blue, 1, LineStyle.Solid);
					using (Pen pen = MakePen(style.LineColor, style.LineWeight, style.LineStyle, scale))
					{
						List<PointF> points = new List<PointF>();
						for (int i = 0; i < s.Points.Count; i++)
						{
							points.Add(new PointF(px(s.Points[i].X), py(s.Points[i].Y)));
						}
						if (points.Count > 1)
						{
							g.DrawLines(pen, points.ToArray());
						}
					}
					foreach (AnnotationBase annotation in s.Annotations)
					{
						AnnotationLine line = annotation as AnnotationLine;
						AnnotationTextBar text = annotation as AnnotationTextBar;
						if (line != null)
						{
							using (Pen pen = MakePen(line.Line.LineColor, line.Line.LineWeight, line.Line.LineStyle, scale))
							{
								g.DrawLine(pen, px(line.StartPoint.X), py(line.StartPoint.Y), px(line.EndPoint.X), py(line.EndPoint.Y));
							}
						}
						else if (text != null)
						{
							g.DrawString(text.Text, font, Brushes.Black, px(text.AnchorPoint.X), py(text.AnchorPoint.Y));
						}
					}
				}
				g.Restore(state);
			}
		}

		/// <summary>
		/// The axis' range, or the points' range where the axis gives none.
		/// </summary>
		private void Range(AxisBase axis, bool alongX, out double min, out double max)
		{
			min = axis != null ? axis.Min : 0;
			max = axis != null ? axis.Max : 0;
			if (max > min)
			{
				return;
			}
			bool any = false;
			foreach (Series s in series)
			{
				for (int i = 0; i < s.Points.Count; i++)
				{
					double v = alongX ? s.Points[i].X : s.Points[i].Y;
					min = any ? Math.Min(min, v) : v;
					max = any ? Math.Max(max, v) : v;
					any = true;
				}
			}
			if (max <= min)
			{
				max = min + 1;
			}
		}
	}
}
