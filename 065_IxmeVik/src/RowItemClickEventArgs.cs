/*
 * Immutable click arguments; the group passes the chosen alternative's MoreInfoRequired value
 * here.
 */
namespace IxmeVik
{
	public class RowItemClickEventArgs
	{
		private bool moreInfoRequested;

		public RowItemClickEventArgs(bool moreInfoRequested)
		{
			this.moreInfoRequested = moreInfoRequested;
		}

		public bool MoreInfoRequested
		{
			get
			{
				return this.moreInfoRequested;
			}
		}
	}
}
