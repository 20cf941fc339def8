// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): an extra axis drawn
// across the chart at PlacementLocation on the Y axis.
namespace DataDynamics.ActiveReports.Chart
{
	public class CustomAxis : AxisBase
	{
		public double PlacementLocation { get; set; }
	}
}
