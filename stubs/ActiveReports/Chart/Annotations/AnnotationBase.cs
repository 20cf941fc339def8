// Stand-in for ActiveReports' chart (DataDynamics.ActiveReports.Chart.Annotations): an annotation
// of a series, found by name.
namespace DataDynamics.ActiveReports.Chart.Annotations
{
	public abstract class AnnotationBase
	{
		public string Name { get; set; }
	}
}
