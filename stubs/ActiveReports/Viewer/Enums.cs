// Stand-in for ActiveReports' viewer (DataDynamics.ActiveReports.Viewer): the viewer's settings.
namespace DataDynamics.ActiveReports.Viewer
{
	public enum ViewType { Normal, Continuous, MultiPage }

	/// <summary>Units of the viewer's rulers.</summary>
	public enum DisplayUnits { Inches, Mm }
}
