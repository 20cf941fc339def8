// Stand-in for ActiveReports (DataDynamics.ActiveReports): page margins in inches.
namespace DataDynamics.ActiveReports
{
	public class Margins
	{
		public Margins()
		{
			Left = Right = Top = Bottom = 1f;
		}

		public float Left { get; set; }
		public float Right { get; set; }
		public float Top { get; set; }
		public float Bottom { get; set; }
	}
}
