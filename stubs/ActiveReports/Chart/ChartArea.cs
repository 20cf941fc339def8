// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): the plot area and its
// axes.
namespace DataDynamics.ActiveReports.Chart
{
	public class ChartArea
	{
		private readonly AxisCollection axes = new AxisCollection();

		public AxisCollection Axes
		{
			get { return axes; }
		}
	}
}
