// Stand-in for ActiveReports' viewer (DataDynamics.ActiveReports.Viewer): the tools of the
// toolbar, by position; removing one takes it off the toolbar.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Viewer
{
	public class ToolsCollection
	{
		private readonly List<Tool> tools = new List<Tool>();
		private readonly ToolStrip strip;

		internal ToolsCollection(ToolStrip strip)
		{
			this.strip = strip;
		}

		public int Count
		{
			get { return tools.Count; }
		}

		public Tool this[int index]
		{
			get { return tools[index]; }
		}

		internal void Add(Tool tool)
		{
			tools.Add(tool);
			strip.Items.Insert(tools.Count - 1, tool.Item);
		}

		public void RemoveAt(int index)
		{
			strip.Items.Remove(tools[index].Item);
			tools.RemoveAt(index);
		}
	}
}
