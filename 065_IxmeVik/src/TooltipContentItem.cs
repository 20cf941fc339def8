/*
 * A record of a name, a description and a note; OBContentsTooltip makes one on each AddContentItem
 * call and keeps it in its Contents list.
 */
namespace IxmeVik
{
	public class TooltipContentItem
	{
		private string itemName;
		private string itemDescription;
		private string itemNote;

		/// <summary>
		/// Values are stored as given, nulls included.
		/// </summary>
		public TooltipContentItem(string itemName, string itemDescription, string itemNote)
		{
			this.itemName = itemName;
			this.itemDescription = itemDescription;
			this.itemNote = itemNote;
		}

		public string Name
		{
			get
			{
				return itemName;
			}
			set
			{
				itemName = value;
			}
		}

		public string Description
		{
			get
			{
				return itemDescription;
			}
			set
			{
				itemDescription = value;
			}
		}

		public string Note
		{
			get
			{
				return itemNote;
			}
			set
			{
				itemNote = value;
			}
		}

	}
}
