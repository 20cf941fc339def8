namespace MELTAZA.PETS.OBDeviceRemoting
{
	using System;
	using System.Collections;

	public delegate void Del_VCol_ItemChange(IVirtualDataSource source);

	/// <summary>
	/// Raises ItemInserted after every insertion, including inserts through the base IList.
	/// </summary>
	public class VirtualDataSourceCollection : CollectionBase
	{
		/// <summary> 
		/// Wenn sich ein Element ändert ..
		/// </summary>
		public event Del_VCol_ItemChange ItemInserted;

		public void Add(IVirtualDataSource source)
		{
			this.List.Add(source);
		}

		public bool Contains(IVirtualDataSource source)
		{
			return this.List.Contains(source);
		}

		public void Remove(IVirtualDataSource source)
		{
			this.List.Remove(source);
		}

		public IVirtualDataSource this[int index]
		{
			get
			{
				return (IVirtualDataSource)List[index];
			}
			set 
			{
				List[index] = value;
			}
		}

		/// <summary>Wird beim Hinzufügen von Objekten aufgerufuen.
		/// </summary>
		///<param name="index">Index des hinzuzufügenden Eintrags</param>
		/// <param name="value">Zu speichernder Wert (Objekt)</param>
		/// <remarks>Wird aufgrund der Überschreibung von OnInsertComplete ausgelöst</remarks>
		protected override void OnInsertComplete(int index, object value) 
		{
			base.OnInsertComplete(index, value);

			//dispatch event
			if (ItemInserted != null) ItemInserted((IVirtualDataSource)value);
		}


	}
}
