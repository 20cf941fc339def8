// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): a chart's areas.
using System.Collections.Generic;

namespace DataDynamics.ActiveReports.Chart
{
	public class ChartAreaCollection
	{
		private readonly List<ChartArea> areas = new List<ChartArea>();

		public int Count
		{
			get { return areas.Count; }
		}

		public ChartArea this[int index]
		{
			get { return areas[index]; }
		}

		public void Add(ChartArea area)
		{
			areas.Add(area);
		}
	}
}
