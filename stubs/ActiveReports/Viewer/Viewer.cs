// Stand-in for ActiveReports' viewer (DataDynamics.ActiveReports.Viewer): a control showing a
// document's pages: a toolbar (zoom, paging) over the page area.
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Viewer
{
	public class Viewer : UserControl
	{
		private readonly ReportViewer reportViewer = new ReportViewer();
		private readonly Toolbar toolbar;
		private readonly TableOfContents tableOfContents = new TableOfContents();

		public Viewer()
		{
			toolbar = new Toolbar(reportViewer);
			reportViewer.Dock = DockStyle.Fill;
			toolbar.Dock = DockStyle.Top;
			Controls.Add(reportViewer);
			Controls.Add(toolbar);
		}

		/// <summary>
		/// The document whose pages are shown (those of its report's last Run).
		/// </summary>
		public DataDynamics.ActiveReports.Document.Document Document
		{
			get { return reportViewer.Document; }
			set { reportViewer.Document = value; }
		}

		public ReportViewer ReportViewer
		{
			get { return reportViewer; }
		}

		public Toolbar Toolbar
		{
			get { return toolbar; }
		}

		public TableOfContents TableOfContents
		{
			get { return tableOfContents; }
		}

		public int TabTitleLength { get; set; }
	}
}
