// Stand-in for ActiveReports' viewer (DataDynamics.ActiveReports.Viewer): the area of the viewer
// that shows the document's current page on white paper, scrolled and zoomed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Viewer
{
	public class ReportViewer : ScrollableControl
	{
		private const int Gap = 12;
		private DataDynamics.ActiveReports.Document.Document document;
		private int currentPage;
		private int shownPageCount = -1;
		private float zoom = 0.9f;

		internal event EventHandler PageChanged;

		internal ReportViewer()
		{
			AutoScroll = true;
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		public int MultiplePageCols { get; set; }
		public int MultiplePageRows { get; set; }
		public ViewType ViewType { get; set; }
		public DisplayUnits DisplayUnits { get; set; }

		internal DataDynamics.ActiveReports.Document.Document Document
		{
			get { return document; }
			set
			{
				document = value;
				currentPage = 0;
				Refresh();
			}
		}

		internal int PageCount
		{
			get { return document == null ? 0 : document.Pages.Count; }
		}

		/// <summary>
		/// The shown page (from 0), kept within the document's pages.
		/// </summary>
		public int CurrentPage
		{
			get { return currentPage; }
			set
			{
				currentPage = Math.Max(0, Math.Min(value, PageCount - 1));
				AutoScrollPosition = Point.Empty;
				OnPageChanged();
				Invalidate();
			}
		}

		/// <summary>
		/// 1 shows the page at its printed size.
		/// </summary>
		internal float Zoom
		{
			get { return zoom; }
			set
			{
				zoom = Math.Max(0.25f, Math.Min(value, 4f));
				Invalidate();
			}
		}

		private void OnPageChanged()
		{
			if (PageChanged != null)
			{
				PageChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (shownPageCount != PageCount)
			{
				// The document was run since the last paint.
				shownPageCount = PageCount;
				currentPage = Math.Max(0, Math.Min(currentPage, PageCount - 1));
				OnPageChanged();
			}
			if (PageCount == 0)
			{
				return;
			}
			DataDynamics.ActiveReports.Document.Page page = document.Pages[currentPage];
			float scale = e.Graphics.DpiX * zoom;
			Size paper = new Size((int)(page.Width * scale), (int)(page.Height * scale));
			Size needed = new Size(paper.Width + 2 * Gap, paper.Height + 2 * Gap);
			if (AutoScrollMinSize != needed)
			{
				AutoScrollMinSize = needed;
			}
			int x = Math.Max(Gap, (ClientSize.Width - paper.Width) / 2) + AutoScrollPosition.X;
			int y = Gap + AutoScrollPosition.Y;
			e.Graphics.FillRectangle(Brushes.Gray, x + 3, y + 3, paper.Width, paper.Height);
			e.Graphics.FillRectangle(Brushes.White, x, y, paper.Width, paper.Height);
			e.Graphics.SetClip(new Rectangle(x, y, paper.Width, paper.Height));
			page.Draw(e.Graphics, new PointF(x, y), scale);
			e.Graphics.ResetClip();
		}
	}
}
