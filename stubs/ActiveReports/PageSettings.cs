// Stand-in for ActiveReports (DataDynamics.ActiveReports): a report's paper and margins, in
// inches.
using System.Drawing.Printing;

namespace DataDynamics.ActiveReports
{
	public class PageSettings
	{
		private readonly Margins margins = new Margins();
		private PaperKind paperKind = PaperKind.Letter;

		public PageSettings()
		{
			PaperWidth = 8.5f;
			PaperHeight = 11f;
		}

		public float PaperWidth { get; set; }
		public float PaperHeight { get; set; }
		public bool MirrorMargins { get; set; }
		public float Gutter { get; set; }
		public PaperSourceKind PaperSource { get; set; }

		public Margins Margins
		{
			get { return margins; }
		}

		/// <summary>
		/// Setting a standard paper sets its width and height; other kinds keep them.
		/// </summary>
		public PaperKind PaperKind
		{
			get { return paperKind; }
			set
			{
				paperKind = value;
				switch (value)
				{
					case PaperKind.Letter: PaperWidth = 8.5f; PaperHeight = 11f; break;
					case PaperKind.Legal: PaperWidth = 8.5f; PaperHeight = 14f; break;
					case PaperKind.A4: PaperWidth = 8.27f; PaperHeight = 11.69f; break;
					case PaperKind.A5: PaperWidth = 5.83f; PaperHeight = 8.27f; break;
				}
			}
		}
	}
}
