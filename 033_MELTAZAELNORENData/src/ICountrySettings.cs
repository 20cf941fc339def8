namespace MELTAZA.ELNOREN.Data
{
	using System.IO;
	using System.Data;

	/// <summary>
	/// This interface defines the methods a DLL plugin should have in order to supply country settings. 
	///	It gives the caller the ability to:
	///		- retrieve production information from the underlying DLL source for COUNTRYID / JOBTYPE
	///		- retrieve supporting address information the underlying DLL source for COUNTRYID / JOBTYPE
	/// </summary>
	public interface ICountrySettings
	{
		#region Properties
		// Gets or sets the path of the source which contains the country settings data
		DirectoryInfo ObRootPath { get; set; }
		
		/// <summary>
		/// This is read-only, so the job type a plugin handles is fixed by the implementation.
		/// </summary>
		string SupportedJobType { get; }

		DataSet ConfigData { get; set; }
		#endregion

		/// <summary>
		/// The caller supplies the object and the implementation fills it in, which is why nothing
		/// is returned.
		/// </summary>
		void GetProductionInfo(string countryID, string jobType, ProductionInfo productionInfo);
		void GetSupportAddress(string countryID, string jobType, SupportAddress supportAddress);
		/// <summary>
		/// Fills both the production and the support objects for the same country and job type in
		/// one call.
		/// </summary>
		void GetCountrySettings(string countryID, string jobType, ProductionInfo productionInfo, SupportAddress supportAddress);

		string ToString();
	}

	/// <summary>
	/// The following interface's methods need to be implemented in order to be able to save user settings.
	/// </summary>
	public interface IUserCountrySettings
	{
		/// <summary>
		///	This method is used to save user settings into the underlying persistant storage
		/// </summary>
		void AddSettings(string jobType, string countryID, string deliverables, string emailAlias, string emailAddress, string ccEmailAlias, string ccEmailAddress, string sentBy, string orderConfirmation);

		/// <summary>
		/// This method first tries reading user settings for the country settings. If there aren't any user settings in the first place, then we fall back on the country settings and take those.
		/// </summary>
		string GetSettings(string countryID, string jobType, ProductionInfo productionInfo, SupportAddress supportAddress);
	
		/// <summary>
		/// Save writes the current settings to storage, while Reset restores them, so callers can
		/// choose to keep or discard user changes.
		/// </summary>
		void SaveConfigData();
		void ResetConfigData();
	}
}
