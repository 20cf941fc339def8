// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): a chart's series, by
// name.
using System.Collections;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports.Chart
{
	public class SeriesCollection : IEnumerable
	{
		private readonly List<Series> series = new List<Series>();

		/// <summary>
		/// The series of that name, or null.
		/// </summary>
		public Series this[string name]
		{
			get { return series.Find(delegate(Series s) { return s.Name == name; }); }
		}

		public void Add(Series item)
		{
			series.Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return series.GetEnumerator();
		}
	}
}
