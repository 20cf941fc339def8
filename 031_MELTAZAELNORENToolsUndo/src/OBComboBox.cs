/*
 * Combo box that snapshots its selected item, value and item list when it gains focus or when
 * StoreCurrentValue is called directly, and exposes that snapshot read-only for undo.
 */
using System.Windows.Forms;
using System;

namespace MELTAZA.ELNOREN.Tools.Undo
{
	public class OBComboBox: System.Windows.Forms.ComboBox
	{
		private object prevSelectionValue, prevSelectionItem;
		private object[] prevObjectCollection;
		public OBComboBox(): base()
		{
		}

		protected override void OnGotFocus(EventArgs e)
		{
			StoreCurrentValue();
			base.OnGotFocus(e);
		}

		public void StoreCurrentValue()
		{
			prevSelectionValue = this.SelectedValue;
			prevSelectionItem = this.SelectedItem;
			// A fresh array sized to the current count means later item changes don't alter the
			// snapshot.
			prevObjectCollection = new object[Items.Count];
			this.Items.CopyTo(prevObjectCollection,0);
		}

		public object PreviousSelectedItem
		{
			get
			{
				return prevSelectionItem;
			}
		}

		public object PreviousSelectedValue
		{
			get
			{
				return prevSelectionValue;
			}
		}

		public object[] PreviousObjectCollection
		{
			get
			{
				return prevObjectCollection;
			}
		}
	}
}
