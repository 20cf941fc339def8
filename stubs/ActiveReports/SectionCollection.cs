// Stand-in for ActiveReports (DataDynamics.ActiveReports): a report's sections, by position or
// name.
using System.Collections;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports
{
	public class SectionCollection : IEnumerable
	{
		private readonly List<Section> sections = new List<Section>();

		public int Count
		{
			get { return sections.Count; }
		}

		public Section this[int index]
		{
			get { return sections[index]; }
		}

		/// <summary>
		/// The section of that name, or null.
		/// </summary>
		public Section this[string name]
		{
			get { return sections.Find(delegate(Section s) { return s.Name == name; }); }
		}

		public void Add(Section section)
		{
			sections.Add(section);
		}

		public IEnumerator GetEnumerator()
		{
			return sections.GetEnumerator();
		}
	}
}
