// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): a chart area's axes, by
// name (AxisX, AxisY and custom axes).
using System.Collections;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports.Chart
{
	public class AxisCollection : IEnumerable
	{
		private readonly List<AxisBase> axes = new List<AxisBase>();

		/// <summary>
		/// The axis of that name, or null.
		/// </summary>
		public AxisBase this[string name]
		{
			get { return axes.Find(delegate(AxisBase a) { return a.Name == name; }); }
		}

		public void Add(AxisBase axis)
		{
			axes.Add(axis);
		}

		public IEnumerator GetEnumerator()
		{
			return axes.GetEnumerator();
		}
	}
}
