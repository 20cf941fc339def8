// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart.Graphics): a point in the
// chart's values (X along the X axis, Y along the Y axis).
namespace DataDynamics.ActiveReports.Chart.Graphics
{
	public class Point2D
	{
		public Point2D()
		{
		}

		public Point2D(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }
		public float Y { get; set; }
	}
}
