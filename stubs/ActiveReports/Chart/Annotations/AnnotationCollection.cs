// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart.Annotations): a series'
// annotations, by name.
using System.Collections;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports.Chart.Annotations
{
	public class AnnotationCollection : IEnumerable
	{
		private readonly List<AnnotationBase> annotations = new List<AnnotationBase>();

		/// <summary>
		/// The annotation of that name, or null.
		/// </summary>
		public AnnotationBase this[string name]
		{
			get { return annotations.Find(delegate(AnnotationBase a) { return a.Name == name; }); }
		}

		public void Add(AnnotationBase annotation)
		{
			annotations.Add(annotation);
		}

		public void Remove(AnnotationBase annotation)
		{
			annotations.Remove(annotation);
		}

		public IEnumerator GetEnumerator()
		{
			return annotations.GetEnumerator();
		}
	}
}
