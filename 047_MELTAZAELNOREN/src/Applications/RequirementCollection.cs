/*
 * Serializable wrapper around a single untyped ArrayList of requirements. The list starts empty,
 * and the setter can replace it, including with null.
 */
namespace MELTAZA.ELNOREN.Applications
{
	using System;
	using System.Collections;
	using MELTAZA.ELNOREN.Editors;

	/// <summary>
	/// Summary description for RequirementCollection.
	/// </summary>
	[Serializable]
	public class RequirementCollection
	{
		ArrayList requirements;
		
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public RequirementCollection()
		{
			this.requirements = new ArrayList();
		}
		#endregion // Constructor
			
		#region Public properties
		/// <summary>
		/// The getter returns the live list, so changes made by callers also change this
		/// collection.
		/// </summary>
		public ArrayList Requirements
		{
			get{ return this.requirements;}
			set{ this.requirements = value;}
		}
		#endregion // Public properties
	}
}
