// Stand-in for ActiveReports (DataDynamics.ActiveReports.Document): the pages of a document.
using System.Collections.Generic;

namespace DataDynamics.ActiveReports.Document
{
	public class PagesCollection
	{
		private readonly List<Page> pages = new List<Page>();

		public int Count
		{
			get { return pages.Count; }
		}

		public Page this[int index]
		{
			get { return pages[index]; }
		}

		public void Add(Page page)
		{
			pages.Add(page);
		}

		public void Clear()
		{
			pages.Clear();
		}
	}
}
