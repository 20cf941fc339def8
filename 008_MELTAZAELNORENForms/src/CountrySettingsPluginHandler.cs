/*
 * Finds and loads country-settings plugins from a plugin folder under a root path, then provides
 * static helpers that ask a chosen plugin for support-address and production details.
 * CollecCountrySettingsPlugins lists the top-level DLLs and has PluginManager keep those that
 * expose ICountrySettings. It then creates the first matching type in each file by reflection and
 * gives each instance the root directory. SelectPlugin picks a loaded plugin by job type. The
 * From* methods call GetCountrySettings with fixed sequences of country and job-type keys that
 * fall back to "Default". The user-settings helpers act only when the plugin also implements
 * IUserCountrySettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;

using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Keeps no instance state; the only shared value is the relative plugin folder that
	/// CollecCountrySettingsPlugins combines with the caller's root.
	/// </summary>
	public sealed class CountrySettingsPluginHandler
	{
        #region constructor

        /// <summary>
        /// Don't allow for instantiation: all members are static
        /// </summary>
        private CountrySettingsPluginHandler() { }

        #endregion

        /// <summary>
        /// Built with Path.Combine, so the separator matches the platform; for example, root
        /// "C:\App" gives "C:\App\DataStation\Plugins\DataStation".
        /// </summary>
        static string pluginPathCountrySettings = Path.Combine(Path.Combine("DataStation", "Plugins"), "DataStation");
        
        #region
        
        #region Addin Management
        /// <summary>
		/// list the candidate plugin assemblies in the search path
		/// </summary>
        /// <param name="searchPath"></param>
        /// <returns></returns>
        static string[] GetPluginFileNames(string searchPath)
        {

            // Only the folder itself is searched, so DLLs in subfolders are ignored; GetFiles
            // throws on a missing folder, which the caller prevents with Directory.Exists.
            return Directory.GetFiles(searchPath, "*.dll", System.IO.SearchOption.TopDirectoryOnly);

        }
        static string GetCountrySettingsPath(string rootPath, string pluginPath)
        {
            string path = Path.Combine(rootPath, pluginPath);
            return path;
        }
        /// <summary>
        /// Returns null rather than an empty collection in several cases: the folder is missing, it
        /// has no DLLs, none pass the check, or no instance could be created. Callers must test for
        /// null before passing the result to SelectPlugin, whose foreach would throw on null.
        /// </summary>
        public static ReadOnlyCollection<ICountrySettings> CollecCountrySettingsPlugins(string rootPath)
        {
            ReadOnlyCollection<ICountrySettings> coll = null;

            List<ICountrySettings> lstCountrySettings = null;
            string path = GetCountrySettingsPath(rootPath, CountrySettingsPluginHandler.pluginPathCountrySettings);
            if (Directory.Exists(path) == true)
            {
                string[] files = GetPluginFileNames(path);
                if (files != null && files.Length > 0)
                {
                    PluginManager pluginManager = new PluginManager();
                    pluginManager.PrivateBinPath = "";

                    // this is the interface type that were looking for in our assemblies
                    Type interfaceType = typeof(ICountrySettings);

                    // now call our plugin loader passing the filenames and interface
                    string[] okFiles = pluginManager.CheckPlugInAssemblies(files, interfaceType);
                    if (okFiles != null && okFiles.Length > 0)
                    {
                        lstCountrySettings = new List<ICountrySettings>();
                        for (int j = 0; j < okFiles.Length; j++)
                        {
                            // A failure loading or constructing one file is printed to the console
                            // with its inner message and skipped, so the remaining files still
                            // load.
                            try
                            {
                                // create an instance of our dynamically loaded object
                                // and use it through our interface
                                ICountrySettings cs = CreateInstance(okFiles[j], typeof(ICountrySettings)) as ICountrySettings;
                                if (cs != null)
                                {
                                    // Each plugin gets the root passed in, not the plugin folder
                                    // computed from it.
                                    cs.ObRootPath = new DirectoryInfo(rootPath);
                                    lstCountrySettings.Add(cs);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                                if (ex.InnerException != null)
                                {
                                    Console.WriteLine(ex.InnerException.Message);
                                }
                            }
                        }
                    }
                }
            }
            if (lstCountrySettings != null && lstCountrySettings.Count > 0)
            {
                coll = new ReadOnlyCollection<ICountrySettings>(lstCountrySettings);
            }

            return coll;
        }

        /// <summary>
        /// Returns an instance of the first type, in GetTypes order, that implements an interface
        /// whose full name matches requiredType's, compared ignoring case. Returns null if no type
        /// matches. Exceptions from LoadFrom, GetTypes or the type's parameterless constructor are
        /// not caught here and reach the caller's catch.
        /// </summary>
        static object CreateInstance(string dll, Type requiredType)
        {
            object createdInstance = null;

            {
                // load the assembly and retreive its class and interfaces definitions
                // via reflection
                System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(dll);

                // iterate the types defined in our dll until we find one that implemented
                // the expected interface
                Type[] types = asm.GetTypes();
                if (types != null)
                {
                    for (int i = 0; i < types.Length; i++)
                    {
                        // get the expected interface if the class we're checking supports it
                        Type interfaceType = types[i].GetInterface(requiredType.FullName, true);
                        // if this type implements our interface
                        if (interfaceType != null)
                        {
                            // then create an instance of our dynamically loaded object
                            // using the default (empty) constructor via System.Activator
                                createdInstance = Activator.CreateInstance(types[i]);
                            // exit our for() loop once we have found a compatible type
                            break;
                        }
                    }
                }
            }
            return createdInstance;
        }
        /// <summary>
        /// Queries the same plugin four times, from most to least specific: country plus job type,
        /// country plus Default, Default plus job type, then Default plus Default. Every call
        /// writes into the same productionInfo and supportAddress, so the plugin's
        /// GetCountrySettings decides whether later, broader calls overwrite or only fill gaps.
        /// </summary>
        public static void FromCompatibilityPlugin(ICountrySettings cs, SupportAddress supportAddress, ProductionInfo productionInfo, string jobType, string countryID)
        {
            if (cs == null) return;

            cs.GetCountrySettings(countryID, jobType, productionInfo,supportAddress);
            cs.GetCountrySettings(countryID, "Default", productionInfo, supportAddress);
            cs.GetCountrySettings("Default", jobType, productionInfo, supportAddress);
            cs.GetCountrySettings("Default", "Default", productionInfo, supportAddress);
        }

        /// <summary>
        /// Uses only the Default job type, first for the given country and then for the Default
        /// country.
        /// </summary>
        public static void FromDefaultPlugin(ICountrySettings cs, SupportAddress supportAddress, ProductionInfo productionInfo, string countryID)
        {
            if (cs == null) return;

            cs.GetCountrySettings(countryID, "Default", productionInfo, supportAddress);
            cs.GetCountrySettings("Default", "Default", productionInfo, supportAddress);
        }
        /// <summary>
        /// Copies all nine listed fields only when the target has no contact name; a target with a
        /// contact name is left unchanged even if its other fields are empty.
        /// </summary>
        private static void MergeSupportAddresses(SupportAddress supportAddress, SupportAddress mergeSupportAddress)
        {
            if (String.IsNullOrEmpty(supportAddress.ContactName) == true)
            {
                supportAddress.Address1 = mergeSupportAddress.Address1;
                supportAddress.Address2 = mergeSupportAddress.Address2;
                supportAddress.Address3 = mergeSupportAddress.Address3;
                supportAddress.ContactName = mergeSupportAddress.ContactName;
                supportAddress.CountryID = mergeSupportAddress.CountryID;
                supportAddress.Deliverables = mergeSupportAddress.Deliverables;
                supportAddress.Email = mergeSupportAddress.Email;
                supportAddress.Fax = mergeSupportAddress.Fax;
                supportAddress.Telephone = mergeSupportAddress.Telephone;
            }
        }

        /// <summary>
        /// Keeps the given job type and widens only the country, from countryID to Default.
        /// </summary>
        public static void FromJobTypePlugin(ICountrySettings cs, SupportAddress supportAddress, ProductionInfo productionInfo, string jobType, string countryID)
        {
            if (cs == null) return;

            cs.GetCountrySettings(countryID, jobType, productionInfo, supportAddress);
            cs.GetCountrySettings("Default", jobType, productionInfo, supportAddress);
        }

        public static void FromUserSettingsPlugin(ICountrySettings cs, SupportAddress supportAddress, ProductionInfo productionInfo, string jobType, string countryID)
        {
            // A null cs or a plugin without IUserCountrySettings makes this a no-op; the as cast
            // does not throw.
            IUserCountrySettings ucs = cs as IUserCountrySettings;
            if (ucs != null)
            {
                ucs.GetSettings(countryID, jobType, productionInfo, supportAddress);
            }
        }

        public static void UserSettingsPluginSave(ICountrySettings cs, CountrySettingsEventArgs e)
        {
            IUserCountrySettings ucs = cs as IUserCountrySettings;

            if (ucs != null)
            {
                // AddSettings takes the job type before the country, the reverse of GetSettings,
                // and receives the deliverables as text via ToString.
                ucs.AddSettings(e.JobType, e.CountryID,e.Deliverables.ToString(),
                                e.ProdInf.EmailAlias,e.ProdInf.EmailAddress,e.ProdInf.EmailAliasCC,e.ProdInf.EmailAddressCC,
                            e.ProdInf.SendOrderAsFax,e.ProdInf.OrderConfirmation);
            }
        }
        /// <summary>
        /// Returns the first plugin, in collection order, whose SupportedJobType equals jobType
        /// under an ordinal case-insensitive comparison, so "Survey" matches "SURVEY". Returns null
        /// if none match. string.Compare treats two nulls as equal, so a null jobType matches a
        /// plugin with a null SupportedJobType.
        /// </summary>
        public static ICountrySettings SelectPlugin(string jobType, ReadOnlyCollection<ICountrySettings> countrySettingsPlugIns)
        {
            ICountrySettings cs = null;

            foreach (ICountrySettings csb in countrySettingsPlugIns)
		    {
			    if (string.Compare(csb.SupportedJobType, jobType, StringComparison.OrdinalIgnoreCase) == 0)
			    {
				    cs = csb;
				    break;
			    }
		    }
            return cs;
        }   
		#endregion
	    #endregion
	}
}
