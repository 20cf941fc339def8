using System;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Represents an event that fires whenever some value changes on a country. 
	/// This subclasses System.EventArgs and allows the specification of the property name that changed (if any) 
	/// and the current value.
	/// </summary>
	public class OBPropertyChangedEventArgs : System.EventArgs
	{
		private string propertyName;

		/// <summary>This gives the property or field that changed (if available)</summary>
		public virtual string PropertyName { get { return propertyName; } }

		private object propertyValue;

		public OBPropertyChangedEventArgs(string propertyName)
		{
			this.propertyName = propertyName;
		}

		/// <summary>
		/// The value is optional; with the single-argument constructor PropertyValue stays null.
		/// </summary>
		public OBPropertyChangedEventArgs(string propertyName, object propertyValue) : this(propertyName)
		{ 
			this.propertyValue  = propertyValue; 
		}

		/// <summary>This gives the current value of the changed property</summary>
		public virtual object PropertyValue
		{
			get { return propertyValue; }
		}
	}

	/// <summary>
	/// This class encapsulates the event parameters that are tunneled to the MELTAZA.ELNOREN.Data.ICountrySettings 
	/// class by the GUI.
	/// </summary>
	public class CountrySettingsEventArgs : EventArgs
	{
		private bool clearUserSttings = false;
		private DeliverablesType deliverables;
		private ProductionInfo prodInf;
		private SupportAddress suppAddr;
		private string jobType;
		private string countryID;

		public CountrySettingsEventArgs()
		{
			jobType = "Default";
			countryID = "Default";

			// Deliverables default to e-mail unless a caller supplies another value through the
			// full constructor or the setter.
			deliverables		= DeliverablesType.Email;

			// Fresh objects are created so the properties are never null after the parameterless
			// constructor runs.
			prodInf = new ProductionInfo();
			suppAddr = new SupportAddress();
		}
		
		/// <summary>
		/// Chaining to the parameterless constructor keeps the e-mail deliverable and the empty
		/// production and support objects, while only the job type and country are replaced.
		/// </summary>
		public CountrySettingsEventArgs(string jobType, string countryID) : this()
		{
			this.jobType	= jobType;
			this.countryID	= countryID;
		}

		/// <summary>
		/// Chaining runs the defaults first, so null production or support arguments overwrite the
		/// fresh objects and leave the properties null.
		/// </summary>
		public CountrySettingsEventArgs(string jobType, string countryID, DeliverablesType deliverables, ProductionInfo prodInf, SupportAddress suppAddr) : this()
		{
			this.deliverables	= deliverables;
			this.jobType		= jobType;
			this.countryID		= countryID;
			this.prodInf		= prodInf; 
			this.suppAddr		= suppAddr;
		}

		/// <summary>
		/// Defaults to false, so the settings are kept unless a caller asks for them to be cleared.
		/// </summary>
		public bool ClearUserSettings
		{
			get { return this.clearUserSttings; }
			set { this.clearUserSttings = value; }
		}

		public DeliverablesType Deliverables
		{ 
			get { return deliverables; } 
			set { this.deliverables = value; }
		}

		public SupportAddress SuppAddr
		{
			get { return suppAddr; }
			set { this.suppAddr = value; }
		}

		public ProductionInfo ProdInf
		{ 
			get { return prodInf; }
			set { this.prodInf = value; }
		}

		public string JobType
		{
			get { return jobType; }
			set { this.jobType = value; }
		}

		public string CountryID
		{
			get { return countryID; }
			set { this.countryID = value; }
		}
	}
}
