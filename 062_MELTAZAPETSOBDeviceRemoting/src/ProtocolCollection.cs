namespace MELTAZA.PETS.OBDeviceRemoting
{
	using System;
	using System.Collections;

	public delegate void Del_PC_ItemInsertion(Protocol protocol);

	/// <summary>
	/// Keeps a name index alongside the list. Protocols with the same name overwrite each other in
	/// the index, and removing one drops the name for all.
	/// </summary>
	public class ProtocolCollection : CollectionBase
	{
		/// <summary> 
		/// Wenn sich ein Element ändert ..
		/// </summary>
		public event Del_PC_ItemInsertion OnItemInserted;

		public void Add(Protocol prot)
		{
			this.List.Add(prot);
		}

		public bool Contains(Protocol prot)
		{
			return this.List.Contains(prot);
		}

		public void Remove(Protocol prot)
		{
			this.List.Remove(prot);
		}

		/// <summary>Wird beim Hinzufügen von Objekten eines Repositoryclients aufgerufuen.
		/// </summary>
		///<param name="index">Index des hinzuzufügenden Eintrags</param>
		/// <param name="value">Zu speichernder Wert (Objekt)</param>
		/// <remarks>Wird aufgrund der Überschreibung von OnInsertComplete ausgelöst</remarks>
		protected override void OnInsertComplete(int index, object value) 
		{
			base.OnInsertComplete(index, value);
			// The name is captured at insertion. Renaming a protocol later leaves the index on the
			// old name, and a null name throws here.
			HashTable_[((Protocol)value).Name] = value;

			//dispatch event
			if (OnItemInserted != null) OnItemInserted((Protocol)value);
		}

		/// <summary>Wird beim Entfernen von Objekten eines Repositoryclients aufgerufen.
		/// </summary>
		///<param name="index">Position des Eintrags</param>
		/// <param name="value">Entfernter Wert (Objekt)</param>
		/// <remarks>Wird aufgrund der Überschreibung von OnRemoveComplete ausgelöst</remarks>
		protected override void OnRemoveComplete(int index, object value) 
		{
			HashTable_.Remove(((Protocol)value).Name);
			base.OnRemoveComplete(index, value);
		}

		public Protocol this[int index]
		{
			get
			{
				return (Protocol)List[index];
			}
			set 
			{
				List[index] = value;
			}
		}
		private System.Collections.Hashtable HashTable_ = new System.Collections.Hashtable();

		public Protocol this[string name]
		{
			get
			{
				if (!HashTable_.ContainsKey(name))
					return null;
				return (Protocol)HashTable_[name];
			}
		}

		/// <summary>
		/// Linear search over the list. Unlike the indexer, it reflects renames and returns the
		/// first match.
		/// </summary>
		public Protocol FindByName(string name)
		{
			foreach (Protocol prot in this)
			{
				if (prot.Name == name)
					return prot;
			}
			return null;
		}
	}
}
