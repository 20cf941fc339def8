// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart.Annotations): a text placed
// at a point in the chart's values.
using DataDynamics.ActiveReports.Chart.Graphics;

namespace DataDynamics.ActiveReports.Chart.Annotations
{
	public class AnnotationTextBar : AnnotationBase
	{
		private Point2D anchorPoint = new Point2D();
		private string text = "";

		public Point2D AnchorPoint { get { return anchorPoint; } set { anchorPoint = value; } }
		public string Text { get { return text; } set { text = value ?? ""; } }
	}
}
