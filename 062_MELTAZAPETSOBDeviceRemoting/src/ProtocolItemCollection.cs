/*
 * Typed list of ProtocolItem objects over CollectionBase; Protocol keeps its incoming and outgoing
 * item sequences in two of these and steps through them by index.
 */
namespace MELTAZA.PETS.OBDeviceRemoting
{
	using System;
	using System.Collections;

	public class ProtocolItemCollection : CollectionBase
	{
		public void Add(ProtocolItem item)
		{
			this.List.Add(item);
		}

		public bool Contains(ProtocolItem item)
		{
			return this.List.Contains(item);
		}

		public void Remove(ProtocolItem item)
		{
			this.List.Remove(item);
		}

		public ProtocolItem this[int index]
		{
			get
			{
				return (ProtocolItem)List[index];
			}
			set 
			{
				List[index] = value;
			}
		}
	}
}
