/*
 * Pairs an integer ID with a description text as one serializable item. The default constructor
 * uses -1 and an empty string, and both values stay freely settable.
 */
using System;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// Define a basic data object to add
	/// to a Combobox or similar...
	/// </summary>
	[Serializable()]
	public class DataLayerObject
	{
		#region Fields
		private int objectID;
		private string objectDescription;
		#endregion

		#region Constructors
		public DataLayerObject()
		{
			objectID = -1;
			objectDescription = string.Empty;
		}

		public DataLayerObject(int objectID, string objectDescription)
		{
			this.objectID = objectID;
			this.objectDescription = objectDescription;
		}
		#endregion

		#region Public Properties
		public string ObjectDescription
		{
			get { return objectDescription; }
			set { objectDescription = value; }
		}

		public int ObjectId
		{
			get { return objectID; }
			set { objectID = value; }
		}
		#endregion
	}
}
