// Stand-in for ActiveReports (DataDynamics.ActiveReports): the controls of a section, in drawing
// order.
using System.Collections;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports
{
	public class ControlCollection : IEnumerable
	{
		private readonly List<ARControl> controls = new List<ARControl>();

		public int Count
		{
			get { return controls.Count; }
		}

		public ARControl this[int index]
		{
			get { return controls[index]; }
		}

		public void Add(ARControl control)
		{
			controls.Add(control);
		}

		public void Remove(ARControl control)
		{
			controls.Remove(control);
		}

		public void RemoveAt(int index)
		{
			controls.RemoveAt(index);
		}

		internal void Clear()
		{
			controls.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return controls.GetEnumerator();
		}
	}
}
