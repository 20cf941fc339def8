// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): the points of a series.
using System.Collections.Generic;
using DataDynamics.ActiveReports.Chart.Graphics;

namespace DataDynamics.ActiveReports.Chart
{
	public class DataPointsCollection
	{
		private readonly List<Point2D> points = new List<Point2D>();

		public int Count
		{
			get { return points.Count; }
		}

		public Point2D this[int index]
		{
			get { return points[index]; }
		}

		public void AddXY(double x, double y)
		{
			// Values are held as float here, so doubles are rounded past about seven digits; the
			// library's points keep double values.
			points.Add(new Point2D((float)x, (float)y));
		}
	}
}
