/*
 * Provides the "Default" country settings plugin, which loads its configuration from a resource
 * embedded in the assembly that holds this code. Every ICountrySettings member is implemented
 * explicitly and forwards unchanged to the matching base-class member, so calls made through the
 * interface and calls made through the base class share the same state.
 */
using System.Reflection;
using System.IO;
using System.Data;
using MELTAZA.ELNOREN.Tools; 


namespace MELTAZA.ELNOREN.Data
{
    public class CountrySettingsDefaultPlugin : CountrySettingsPluginBase, ICountrySettings
    {
	    public CountrySettingsDefaultPlugin() : base("Default")
	    {
		    this.myName = "Country Settings Default Plugin";
		    this.myIdentifier = "58173350-4C5B-4fcf-A284-6E6AB3604F07";
		    this.myLoadable = true;
            // The configuration is loaded in the constructor, so it is in place before any
            // interface member can be called.
            this.LoadEmbeddedResource(Assembly.GetExecutingAssembly(),"MELTAZA.ELNOREN.Data.CountrySettingsDefault.config");
	    }

	    public override string ToString() {
		    return myName;
	    }

        #region [ interface implementation ]

	    /// <summary>
	    /// The caller's objects are passed to the base method unchanged, with no extra logic here.
	    /// </summary>
	    void MELTAZA.ELNOREN.Data.ICountrySettings.GetProductionInfo(string country, string jobtype, ProductionInfo productionInfo)
        {
            base.GetProductionInfo(country, jobtype, productionInfo);
        }
	    void MELTAZA.ELNOREN.Data.ICountrySettings.GetSupportAddress(string country, string jobtype, SupportAddress supportAdress)
	    {
            base.GetSupportAddress(country, jobtype, supportAdress);
	    }
	    void MELTAZA.ELNOREN.Data.ICountrySettings.GetCountrySettings(string country, string jobtype, ProductionInfo productionInfo, SupportAddress supportAdress)
	    {
            base.GetCountrySettings(country, jobtype, productionInfo, supportAdress);
	    }


	    DirectoryInfo MELTAZA.ELNOREN.Data.ICountrySettings.ObRootPath
	    {
		    //import base class set/get into the interface method
          get { return base.ObRootPath; }
          set { base.ObRootPath = value; }
	    }
	    /// <summary>
	    /// Through the interface this property is read-only, because no setter is forwarded.
	    /// </summary>
	    string MELTAZA.ELNOREN.Data.ICountrySettings.SupportedJobType
	    {
		    get { return base.SupportedJobType; }
	    }
	    DataSet MELTAZA.ELNOREN.Data.ICountrySettings.ConfigData
	    {
		    //import base class set/get into the interface method
            get { return base.ConfigData; }
            set { base.ConfigData = value; }   
	    }
	    #endregion
    }	
}
