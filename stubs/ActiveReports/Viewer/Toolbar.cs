// Stand-in for ActiveReports' viewer (DataDynamics.ActiveReports.Viewer): the viewer's toolbar.
// Its tools, by position: 0 table of contents, 2 print, 4 copy, 6 find, 8 single page,
// 9 multiple pages, 10 continuous, 12 zoom out, 13 zoom in, 15 first page, 16 previous page,
// 17 next page, 18 last page, 20 back, 21 forward, 23 annotations; the others are separators.
// The stand-in's viewer acts on zoom and paging (12 to 18); the other tools do nothing here.
// After the tools the toolbar shows the page number.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Viewer
{
	public class Toolbar : ToolStrip
	{
		private readonly ToolsCollection tools;
		private readonly ToolStripLabel pageLabel = new ToolStripLabel();

		internal Toolbar(ReportViewer viewer)
		{
			GripStyle = ToolStripGripStyle.Hidden;
			tools = new ToolsCollection(this);
			Items.Add(pageLabel);
			string[] names = { "Table of contents", "-", "Print", "-", "Copy", "-", "Find", "-", "Single page", "Multiple pages", "Continuous", "-",
				"Zoom out", "Zoom in", "-", "First page", "Previous page", "Next page", "Last page", "-", "Back", "Forward", "-", "Annotations" };
			for (int i = 0; i < names.Length; i++)
			{
				ToolStripItem item;
				if (names[i] == "-")
				{
					item = new ToolStripSeparator();
				}
				else
				{
					ToolStripButton button = new ToolStripButton(names[i], Glyph(i));
					button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					button.ToolTipText = names[i];
					EventHandler action = Action(viewer, i);
					if (action != null)
					{
						button.Click += action;
					}
					item = button;
				}
				tools.Add(new Tool(item));
			}
			viewer.PageChanged += delegate(object sender, EventArgs e)
			{
				pageLabel.Text = viewer.PageCount == 0 ? "" : (viewer.CurrentPage + 1) + " / " + viewer.PageCount;
			};
		}

		public ToolsCollection Tools
		{
			get { return tools; }
		}

		public bool DisplayToolTips
		{
			get { return ShowItemToolTips; }
			set { ShowItemToolTips = value; }
		}

		private static EventHandler Action(ReportViewer viewer, int position)
		{
			switch (position)
			{
				case 12: return delegate { viewer.Zoom /= 1.25f; };
				case 13: return delegate { viewer.Zoom *= 1.25f; };
				case 15: return delegate { viewer.CurrentPage = 0; };
				case 16: return delegate { viewer.CurrentPage = viewer.CurrentPage - 1; };
				case 17: return delegate { viewer.CurrentPage = viewer.CurrentPage + 1; };
				case 18: return delegate { viewer.CurrentPage = viewer.PageCount - 1; };
			}
			return null;
		}

		/// <summary>
		/// A small drawn image for the zoom and paging tools (their captions may be cleared).
		/// </summary>
		private static Image Glyph(int position)
		{
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Pen pen = new Pen(Color.Black, 2))
			{
				switch (position)
				{
					case 12:
					case 13:
						g.DrawEllipse(Pens.Black, 1, 1, 10, 10);
						g.DrawLine(pen, 10, 10, 15, 15);
						g.DrawLine(Pens.Black, 3, 6, 9, 6);
						if (position == 13)
						{
							g.DrawLine(Pens.Black, 6, 3, 6, 9);
						}
						break;
					case 15:
					case 16:
						g.FillPolygon(Brushes.Black, new Point[] { new Point(12, 3), new Point(12, 13), new Point(5, 8) });
						if (position == 15)
						{
							g.DrawLine(pen, 3, 3, 3, 13);
						}
						break;
					case 17:
					case 18:
						g.FillPolygon(Brushes.Black, new Point[] { new Point(4, 3), new Point(4, 13), new Point(11, 8) });
						if (position == 18)
						{
							g.DrawLine(pen, 13, 3, 13, 13);
						}
						break;
				}
			}
			return bitmap;
		}
	}
}
