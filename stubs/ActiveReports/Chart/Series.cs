// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart): a series drawn as a line
// through its points; Properties["Line"] (a Line) gives its colour, width and style.
using System.Collections;
using DataDynamics.ActiveReports.Chart.Annotations;

namespace DataDynamics.ActiveReports.Chart
{
	public class Series
	{
		private readonly DataPointsCollection points = new DataPointsCollection();
		private readonly AnnotationCollection annotations = new AnnotationCollection();
		private readonly Hashtable properties = new Hashtable();

		public string Name { get; set; }

		public DataPointsCollection Points
		{
			get { return points; }
		}

		public AnnotationCollection Annotations
		{
			get { return annotations; }
		}

		public Hashtable Properties
		{
			get { return properties; }
		}
	}
}
