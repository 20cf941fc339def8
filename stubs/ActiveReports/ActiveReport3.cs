// Stand-in for ActiveReports (DataDynamics.ActiveReports): a report. It holds its sections and
// their controls, loads and saves its layout (.rpx, see RpxLayout), and Run lays the sections out
// into the pages of its Document.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DataDynamics.ActiveReports
{
	public class ActiveReport3
	{
		private readonly SectionCollection sections = new SectionCollection();
		private readonly PageSettings pageSettings = new PageSettings();
		private DataDynamics.ActiveReports.Document.Document document = new DataDynamics.ActiveReports.Document.Document("ARNet Document");

		/// <summary>
		/// Raised after LoadLayout has filled the sections.
		/// </summary>
		public event EventHandler LayoutLoaded;

		public string Name { get; set; }

		/// <summary>
		/// Width of the printed area in inches.
		/// </summary>
		public float PrintWidth { get; set; }

		public SectionCollection Sections
		{
			get { return sections; }
		}

		public PageSettings PageSettings
		{
			get { return pageSettings; }
		}

		/// <summary>
		/// The pages of the last Run, and the printer they print on.
		/// </summary>
		public DataDynamics.ActiveReports.Document.Document Document
		{
			get { return document; }
		}

		/// <summary>
		/// The licence owner and key of the library. The stand-in has no licence to give: whatever
		/// is passed, nothing is unlocked by it.
		/// </summary>
		public void SetLicense(string licenseKey)
		{
		}

		/// <summary>
		/// Loads a layout (.rpx) into the report: sections already present (by name) are emptied
		/// and filled, others are added. Raises LayoutLoaded.
		/// </summary>
		public void LoadLayout(string fileName)
		{
			RpxLayout.Load(this, fileName);
			if (LayoutLoaded != null)
			{
				LayoutLoaded(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Writes the report's layout (.rpx).
		/// </summary>
		public void SaveLayout(string fileName)
		{
			RpxLayout.Save(this, fileName);
		}

		/// <summary>
		/// Lays the visible controls out into pages: the sections follow one another; the part of
		/// the paper inside the margins takes as much as fits, and a control goes on the page
		/// where its top lies. There is always at least one page.
		/// </summary>
		public void Run()
		{
			float printable = pageSettings.PaperHeight - pageSettings.Margins.Top - pageSettings.Margins.Bottom;
			if (printable <= 0)
			{
				printable = pageSettings.PaperHeight;
			}
			List<DataDynamics.ActiveReports.Document.Page> pages = new List<DataDynamics.ActiveReports.Document.Page>();
			float sectionTop = 0;
			foreach (Section section in sections)
			{
				foreach (ARControl control in section.Controls)
				{
					if (!control.Visible)
					{
						continue;
					}
					float top = sectionTop + control.Top;
					int index = top > 0 ? (int)(top / printable) : 0;
					while (pages.Count <= index)
					{
						pages.Add(new DataDynamics.ActiveReports.Document.Page(pageSettings.PaperWidth, pageSettings.PaperHeight));
					}
					PointF origin = new PointF(pageSettings.Margins.Left, pageSettings.Margins.Top + sectionTop - index * printable);
					pages[index].Add(control, origin);
				}
				sectionTop += section.Height;
			}
			if (pages.Count == 0)
			{
				pages.Add(new DataDynamics.ActiveReports.Document.Page(pageSettings.PaperWidth, pageSettings.PaperHeight));
			}
			document.Pages.Clear();
			foreach (DataDynamics.ActiveReports.Document.Page page in pages)
			{
				document.Pages.Add(page);
			}
		}
	}
}
