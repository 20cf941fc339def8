// Stand-in for ActiveReports (DataDynamics.ActiveReports): the detail section.
namespace DataDynamics.ActiveReports
{
	public class Detail : Section
	{
		internal override string Type
		{
			get { return "Detail"; }
		}
	}
}
