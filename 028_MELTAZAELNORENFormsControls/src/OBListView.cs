/*
 * Keeps list items flagged as always checked from being unchecked, by forcing the new check state
 * to Checked before the base check handling runs.
 */
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	public class OBListView : System.Windows.Forms.ListView
	{
		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			if (ice.Index >= 0)
			{
				SmartGroupListViewItem item = this.Items[ice.Index] as SmartGroupListViewItem;
				if (item != null)
				{
					if (item.ItemAlwaysChecked == true)
					{
						ice.NewValue = CheckState.Checked;
					}
				}
			}
			base.OnItemCheck (ice);
		}

		public OBListView()
		{
		}
	}
}
