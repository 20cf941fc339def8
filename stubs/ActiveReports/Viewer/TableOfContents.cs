// Stand-in for ActiveReports' viewer (DataDynamics.ActiveReports.Viewer): the viewer's table of
// contents pane (the stand-in's reports have no contents to list).
namespace DataDynamics.ActiveReports.Viewer
{
	public class TableOfContents
	{
		public string Text { get; set; }
		public int Width { get; set; }
	}
}
