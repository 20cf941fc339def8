// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): an axis and its range;
// with Max not above Min the range follows the points.
namespace DataDynamics.ActiveReports.Chart
{
	public class AxisBase
	{
		public string Name { get; set; }
		public double Min { get; set; }
		public double Max { get; set; }
		public string Title { get; set; }
	}
}
