// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart.Annotations): a line drawn
// between two points in the chart's values.
using System.Drawing;
using DataDynamics.ActiveReports.Chart.Graphics;

namespace DataDynamics.ActiveReports.Chart.Annotations
{
	public class AnnotationLine : AnnotationBase
	{
		private Line line = new Line(Color.Black, 1, LineStyle.Solid);
		private Point2D startPoint = new Point2D();
		private Point2D endPoint = new Point2D();

		public Line Line { get { return line; } set { line = value; } }
		public Point2D StartPoint { get { return startPoint; } set { startPoint = value; } }
		public Point2D EndPoint { get { return endPoint; } set { endPoint = value; } }
	}
}
