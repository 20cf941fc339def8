// Stand-in for ActiveReports' viewer (DataDynamics.ActiveReports.Viewer): a tool of the viewer's
// toolbar (a button or a separator).
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Viewer
{
	public class Tool
	{
		private readonly ToolStripItem item;

		internal Tool(ToolStripItem item)
		{
			this.item = item;
		}

		internal ToolStripItem Item
		{
			get { return item; }
		}

		public string Caption
		{
			get { return item.Text; }
			set { item.Text = value; }
		}

		public string ToolTip
		{
			get { return item.ToolTipText; }
			set { item.ToolTipText = value; }
		}

		public bool Visible
		{
			get { return item.Available; }
			set { item.Available = value; }
		}
	}
}
