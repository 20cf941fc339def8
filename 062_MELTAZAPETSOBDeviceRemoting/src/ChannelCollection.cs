/*
 * Keeps a typed list of Channel objects and raises ItemInserted after each insertion made through
 * Add, so listeners can set up a channel as soon as it joins the list.
 */
using System;

namespace MELTAZA.PETS.OBDeviceRemoting
{

	public class ChannelCollection : System.Collections.CollectionBase
	{
		public void Add(Channel Channel)
		{
			this.List.Add(Channel);
		}
 
		public bool Contains(Channel Channel)
		{
			return List.Contains(Channel);
		}
 
		public void Remove(Channel Channel)
		{
			List.Remove(Channel);
		}
 
		public Channel this[int index]
		{
			get { return (Channel)List[index]; }
			set { List[index] = value; }
		}
 
		/// <summary>
		/// Runs after the base list has stored the item, so handlers already find the channel in
		/// the collection.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete (index, value);
			if(ItemInserted != null)
			{
				ItemInserted((Channel) value);
			}
		}

		public event Del_CC_ItemInsertion ItemInserted;
	}
}
