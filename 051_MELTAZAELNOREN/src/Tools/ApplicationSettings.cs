using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Configuration.Assemblies;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// The ApplicationSettings class provides access to all configuration settings in the systems.
	/// They can be differentiated between user specific or machine specific. The settings can be stored
	/// in wrong position, eg. a user setting can be stored as a system setting, and the other way
	/// around.
	/// Changes made to the configuration settings are kept in memory and the instance of ApplicationSettings.
	/// The settings is only saved to file when WriteSettings() is performed.
	/// 
	/// To access the settings the name of the setting and the type of data must be correct.
	/// If an element with name that doesn't exist is accessed, or the type of data can't be casted,
	/// the default value will returned
	/// </summary>
	/// 
	/// <example>
	/// Example of configuration file necessary for ApplicationSettings to work
	/// 
	/// <code>
	/// <?xml version="1.0" encoding="utf-8" ?>
	/// <AppSettings>
    ///      <MachineSettings>
	///          <SQLLogin>sa</SQLLogin>
  	///          <SQLPassword>PASSWORD_PLACEHOLDER</SQLPassword>
 	///          <SQLServer>(local)</SQLServer>
	///         <SQLDatabase>SampleDatabase</SQLDatabase>
	///     </MachineSettings>
	/// </AppSettings>
	/// </code>
	/// </example>
	/// 
	/// 
	/// <remarks>
	/// The following code shows how to use the ApplicationSettings class to
	/// access the elements SQLLogin and SQLPassword
	/// <code>
	///	   ApplicationSettings appSettings = new ApplicationSettings(Assembly.GetExecutingAssembly().GetName())
	///	   		appSettings.ReadSettings();
	///		    
	///    // Read the setting SQLLogin with default-value
	///    string theValue = appSettings.GetMachineSetting("SQLLogin", "sa");
	///    
	///    // Read the setting SQLPassword the string is always blank, so
	///    // the string will alway be MachineSetting
	///    string theValue = appSettings.GetMachineSetting("SQLPassword");
	///    
	///    // Change the value of the setting SQLPassword
	///    appSettings.SetMachineSetting("SQLPassword", "MyNewSecretPassword");
	///    
	/// </code>
	/// </remarks>
	public class ApplicationSettings : IApplicationSettings
	{
        /// <summary>
        /// Machine settings live in the all-user DataSet and user settings in the current-user
        /// DataSet. Each holds one table per section, with one column per setting. Only row 0 of a
        /// section table is ever read or written.
        /// </summary>
        private string allUserConfigFilePath;
        private string currentUserConfigFilePath;
		private string currentUserPath;
		private string allUsersPath;
		private DataSet allUserConfig;
		private DataSet currentUserConfig;
		/// <summary>
		/// Set to the invariant culture (new CultureInfo("")), so values are formatted and parsed
		/// the same way on every machine. For example, 1.5 is stored as "1.5" and never "1,5", and
		/// true is stored as "True".
		/// </summary>
		private IFormatProvider internationalFormat;
		/// <summary>
		/// This file is migrated from older version folders next to the all-user config, but it is
		/// never read into either DataSet here.
		/// </summary>
		const string importConfig = "DBUpdate.config";
		
        /// <summary>
		/// The two type of settings stored in the both config files
		/// </summary>
		private enum settingsSection {MachineSettings,UserSettings};

		/// <summary>
		/// Initialises a ApplicationSetting to be able to read/write to the current user configuration
		/// and all users configuration.
		/// The files used to read and write from are located in Application.CommonAppDataPath and 
		/// Application.UserAppDataPath.
		/// </summary>
		public ApplicationSettings(AssemblyName assemblyName, string configFilename) 
		{
            // These paths end in the product name and full product version.
            // LoadApplicationSettings climbs two levels above them and appends the assembly name
            // and its major.minor version instead.
            DirectoryInfo allUserDI = new DirectoryInfo(Application.CommonAppDataPath);
            DirectoryInfo currentUserDI = new DirectoryInfo(Application.UserAppDataPath);
            LoadApplicationSettings(assemblyName, configFilename, allUserDI, currentUserDI);
        }

        public ApplicationSettings(Assembly assembly)
        {
            string eratorSettingsPath = EvvoDorSettingsPath(assembly.GetName().Name);
            string version = assembly.GetName().Version.ToString(2);
            string commonAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            commonAppDataFolder = System.IO.Path.Combine(commonAppDataFolder, eratorSettingsPath);
            commonAppDataFolder = System.IO.Path.Combine(commonAppDataFolder, version);

            string userAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            userAppDataFolder = System.IO.Path.Combine(userAppDataFolder, eratorSettingsPath);
            userAppDataFolder = System.IO.Path.Combine(userAppDataFolder, version);
            DirectoryInfo allUserDI = new DirectoryInfo(commonAppDataFolder);
            DirectoryInfo currentUserDI = new DirectoryInfo(userAppDataFolder);

            // The file name is fixed here and does not depend on the assembly.
            LoadApplicationSettings(assembly.GetName(), @"DataStation.config", allUserDI, currentUserDI);
        }

        /// <summary>
        /// Loads the configfile with filename:
        /// <code>assemblyName.Name</code>.config
        /// </summary>
        /// <param name="assemblyName">The assembly use fields Name</param>
        public ApplicationSettings(AssemblyName assemblyName)
            : this(assemblyName, assemblyName.Name + ".config")
        {
        }

        /// <summary>
		/// Initialises a ApplicationSetting to be able to read/write to the current user configuration
		/// and all users configuration.
		/// </summary>
		/// <param name="configFileName">The filename of the configuration file located in path </param>
		public ApplicationSettings(string configFileName) 
		{
			// This constructor neither climbs nor appends the name and version, so the files sit
			// directly in the Application data folders. PathCurrentUser and PathAllUsers stay
			// null, because only LoadApplicationSettings sets them.
			this.allUserConfig = new DataSet("AppSettings");
			this.allUserConfigFilePath	= Path.GetFullPath(Application.CommonAppDataPath)
															+ System.IO.Path.DirectorySeparatorChar
															+ configFileName;
			
			this.currentUserConfig = new DataSet("AppSettings");
			this.currentUserConfigFilePath	= Path.GetFullPath(Application.UserAppDataPath)
														 + System.IO.Path.DirectorySeparatorChar
														 + configFileName;
			
			this.internationalFormat = new CultureInfo("");
			
			// Only FileNotFoundException is caught. When the all-user file is missing, the
			// current-user read is skipped as well. Other errors, such as malformed XML, leave the
			// constructor.
			try
			{	
				allUserConfig.ReadXml(allUserConfigFilePath,XmlReadMode.Auto);
				currentUserConfig.ReadXml(currentUserConfigFilePath,XmlReadMode.Auto);	
			}
			catch(FileNotFoundException)
			{ }		
		}

        #region Private initialise read settings
        /// <summary>
        /// Returns a path to the settings folder of the assembly
        /// </summary>
        /// <param name="assemblyName">The name of the assembly</param>
        /// <returns>the path</returns>
        static private string EvvoDorSettingsPath(string assemblyName)
        {
            // The backslash keeps EvvoDor as a folder of its own. Without it, the two Parent steps
            // in LoadApplicationSettings would climb above it and drop it from the final path.
            string appDataPath = @"EvvoDor\" + assemblyName;            
            return appDataPath;
        }

        /// <summary>
        /// Initializes the ApplicationSettings by loading two xml-file containing the system settings / datastation..
        /// The information is stored as new tables in a dataset.
        /// </summary>
        /// <param name="assemblyName">The assembly whose name and version select the settings folder</param>
        /// <param name="configFilename">The two xml filenames containing the application settings</param>
        private void LoadApplicationSettings(AssemblyName assemblyName, string configFilename, DirectoryInfo allUserDI, DirectoryInfo currentUserDI)
        {
            currentUserPath = String.Empty;
            allUsersPath = String.Empty;
            allUserConfig = new DataSet("AppSettings");
            // With an invariant locale, comparisons and conversions inside the DataSet do not vary
            // with the user's culture.
            allUserConfig.Locale = CultureInfo.InvariantCulture;
            if (allUserDI != null)
            {
                // The two Parent steps drop the last two folders of the incoming path. A path with
                // fewer levels leaves the directory null and the file path empty.
                allUserDI = allUserDI.Parent;
                if (allUserDI != null)
                    allUserDI = allUserDI.Parent;
            }
            string strAllUserRootFullPath = "";
            string strDbUpdatePath = string.Empty;
            if (allUserDI != null)
            {
                strAllUserRootFullPath = Path.Combine(allUserDI.FullName, assemblyName.Name);
                strAllUserRootFullPath = Path.Combine(strAllUserRootFullPath, assemblyName.Version.ToString(2));
                // The importConfig file is expected in the same versioned folder as the all-user
                // config file.
                strDbUpdatePath = Path.Combine(strAllUserRootFullPath, importConfig);
                strAllUserRootFullPath = Path.Combine(strAllUserRootFullPath, configFilename);
                
            }
            currentUserConfig = new DataSet("AppSettings");
            currentUserConfig.Locale = CultureInfo.InvariantCulture;
            if (currentUserDI != null)
            {
                currentUserDI = currentUserDI.Parent;
                if (currentUserDI != null)
                    currentUserDI = currentUserDI.Parent;
            }
            string strCurrentUserRootFullPath = "";
            if (currentUserDI != null)
            {
                strCurrentUserRootFullPath = Path.Combine(currentUserDI.FullName, assemblyName.Name);
                strCurrentUserRootFullPath = Path.Combine(strCurrentUserRootFullPath, assemblyName.Version.ToString(2));
                strCurrentUserRootFullPath = Path.Combine(strCurrentUserRootFullPath, configFilename);
            }
	

            internationalFormat = new CultureInfo("");

            // Migration runs before the reads, so a file copied from an older version folder is
            // loaded in this same call. Only missing files are migrated; an existing file is never
            // replaced.
            if (!File.Exists(strAllUserRootFullPath))
            {
                CheckForPreviousConfigs(allUserDI.FullName, assemblyName, configFilename, strAllUserRootFullPath);
            }

            // Only the all-user folder receives importConfig; the current-user folder does not.
            if (!File.Exists(strDbUpdatePath))
            {
                CheckForPreviousConfigs(allUserDI.FullName, assemblyName, importConfig, strDbUpdatePath);
            }

            if (!File.Exists(strCurrentUserRootFullPath))
            {
                CheckForPreviousConfigs(currentUserDI.FullName, assemblyName, configFilename, strCurrentUserRootFullPath);
            }
            
			// A missing folder or malformed XML is ignored here. Lookups then return their
			// defaults for anything not loaded from that file.
			try
			{
				if(File.Exists(strAllUserRootFullPath))
					allUserConfig.ReadXml(strAllUserRootFullPath, XmlReadMode.Auto);	
			}
			catch(FileNotFoundException)
			{ }
			catch(DirectoryNotFoundException)
			{ }
			catch(XmlException)
			{		
			}
			
			try
			{
				if(File.Exists(strCurrentUserRootFullPath))
					currentUserConfig.ReadXml(strCurrentUserRootFullPath, XmlReadMode.Auto);
			}
			catch(FileNotFoundException)
			{ }
			catch(DirectoryNotFoundException)
			{ }
			catch(XmlException)
			{	
			}
			
			// The paths are kept even when no file exists. WriteSettings then creates the file in
			// the current version folder, never in the folder a config was migrated from.
			this.currentUserConfigFilePath	  = strCurrentUserRootFullPath;
			this.allUserConfigFilePath		  = strAllUserRootFullPath;
			// These directories are what PathCurrentUser and PathAllUsers report.
			currentUserPath = Path.GetDirectoryName(currentUserConfigFilePath);
			allUsersPath = Path.GetDirectoryName(allUserConfigFilePath);
		}
        #endregion


        #region Local
        /// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
		public bool GetUserSettingBool(string setting, bool defaultValue)
		{
			try
			{
				// The default is turned into text with the same format and parsed back, so a
				// missing setting returns defaultValue unchanged. Convert.ToBoolean accepts only
				// "True" or "False" in any letter case; "1" or "yes" throws FormatException and
				// yields the default.
				return System.Convert.ToBoolean(this.GetUserSetting(setting,defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public long GetUserSettingLong(string setting, long defaultValue)
		{
			try
			{
				return System.Convert.ToInt64(this.GetUserSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public int GetUserSettingInt(string setting, int defaultValue)
		{
			try
			{
				// Only FormatException is caught. "3000000000" is a valid number, but it is out of
				// range for Int32, so OverflowException leaves the method. The same applies to the
				// other numeric getters.
				return System.Convert.ToInt32(this.GetUserSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public float GetUserSettingFloat(string setting, float defaultValue)
		{
			try
			{
				return System.Convert.ToSingle(this.GetUserSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public double GetUserSettingDouble(string setting, double defaultValue)
		{
			try 
			{
				return System.Convert.ToDouble(this.GetUserSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public Guid GetUserSettingGUID(string setting, Guid defaultValue)
		{
			try
			{
				// A value stored as "{}" comes back from GetSetting as "". Guid("") then throws
				// FormatException, so defaultValue is returned.
				return new Guid(this.GetUserSetting(setting, defaultValue.ToString()));
			}
			catch(FormatException)
			{
				return defaultValue;
			}			
		}
		
		
		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// a blank string is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		public string GetUserSetting(string setting)
		{
			// With "" as the default, a missing setting and an empty one both return "".
			return this.GetUserSetting(setting,"");
		}

		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
		public string GetUserSetting(string setting, string defaultValue)
		{
			try
			{
				return this.GetSetting(setting, defaultValue, settingsSection.UserSettings);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Writes a new value to a setting stored as a user setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetUserSetting(string setting, int newValue)
		{
			// Numbers are written with the invariant format, so the matching getters can parse
			// them back on any culture.
			return this.SetUserSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a user setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetUserSetting(string setting, long newValue)
		{
			return this.SetUserSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a user setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetUserSetting(string setting, float newValue)
		{
			return this.SetUserSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a user setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetUserSetting(string setting, double newValue)
		{
			return this.SetUserSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a user setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetUserSetting(string setting, bool newValue)
		{
			return this.SetUserSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a user setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
		public bool SetUserSetting(string setting, string newValue)
		{
			// This changes memory only. The value reaches the file when WriteSettings runs, or
			// through the overload with writeSettingImmediately set to true.
			return this.SetSetting(setting, newValue, settingsSection.UserSettings, false);
		}
		
		/// <summary>
		/// Writes a new value to a setting stored as a user setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <param name="writeSettingImmediately">Flag indicating whether to write setting immidiately or not</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetUserSetting(string setting, string newValue, bool writeSettingImmediately)
		{
			return this.SetSetting(setting, newValue, settingsSection.UserSettings, writeSettingImmediately);
		}
		
		
		
		/// <summary>
		/// Reads and returns a setting stored as a user setting or, if no correct setting is found
		/// a blank string is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		public string GetMachineSetting(string setting)
		{
			return this.GetMachineSetting(setting,"");
		}

		/// <summary>
		/// Reads and returns a setting stored as a machine setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
		public string GetMachineSetting(string setting, string defaultValue)
		{
			return this.GetSetting(setting, defaultValue, settingsSection.MachineSettings);
		}

		/// <summary>
		/// Reads and returns a setting stored as a machine setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <returns>Returns true if the machine setting exist in config if not return false </returns>
		public bool MachineSettingExist(string setting)
		{
			// Returns true when either file has a column of that name in the machine section, even
			// if its value is empty.
			return this.SettingExist(setting, settingsSection.MachineSettings);
		}


		/// <summary>
		/// Reads and returns a setting stored as a machine setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public long getMachineSettingLong(string setting, long defaultValue)
		{
			try
			{
				return System.Convert.ToInt64(this.GetMachineSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a machine setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public bool getMachineSettingBoolean(string setting, bool defaultValue)
		{
			try
			{
				return System.Convert.ToBoolean(this.GetMachineSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a machine setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public int getMachineSettingInt(string setting, int defaultValue)
		{
			try
			{
				return System.Convert.ToInt32(this.GetMachineSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a machine setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public float getMachineSettingFloat(string setting, float defaultValue)
		{
			try
			{
				return System.Convert.ToSingle(this.GetMachineSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads and returns a setting stored as a machine setting or, if no correct setting is found
		/// the defaultValue is returned
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The default value that will be returned if no settings value is found</param>
		/// <returns></returns>
        public double getMachineSettingDouble(string setting, double defaultValue)
		{
			try
			{
				return System.Convert.ToDouble(this.GetMachineSetting(setting, defaultValue.ToString(internationalFormat)), internationalFormat);
			}
			catch(FormatException)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Writes a new value to a setting stored as a machine setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetMachineSetting(string setting, int newValue)
		{
			return this.SetMachineSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a machine setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetMachineSetting(string setting, long newValue)
		{
			return this.SetMachineSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a machine setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetMachineSetting(string setting, float newValue)
		{
			return this.SetMachineSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a machine setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetMachineSetting(string setting, double newValue)
		{
			return this.SetMachineSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Writes a new value to a setting stored as a machine setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetMachineSetting(string setting, bool newValue)
		{
			return this.SetMachineSetting(setting, newValue.ToString(internationalFormat));
		}

		/// <summary>
		/// Delete a has machine setting if exist.
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <returns>Returns void</returns>
		public void DeleteMachineSetting(string setting)
		{
			this.DeleteSetting(setting, settingsSection.MachineSettings);
		}

		/// <summary>
		/// Delete a has user setting if exist.
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <returns>Returns void</returns>
		public void DeleteUserSetting(string setting)
		{
			this.DeleteSetting(setting, settingsSection.UserSettings);
		}

		/// <summary>
		/// Writes a new value to a setting stored as a machine setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <returns>Returns true if the value is stored successfull</returns>
		public bool SetMachineSetting(string setting, string newValue)
		{
			return this.SetSetting(setting, newValue, settingsSection.MachineSettings, false);
		}

		/// <summary>
		/// Writes a new value to a setting stored as a machine setting
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="newValue">The value that the systems stores as a settings value, if the settings exists</param>
		/// <param name="writeSettingImmediately">Flag indicating whether to write setting immidiately or not</param>
		/// <returns>Returns true if the value is stored successfull</returns>
        public bool SetMachineSetting(string setting, string newValue, bool writeSettingImmediately)
		{
			return this.SetSetting(setting, newValue, settingsSection.MachineSettings, writeSettingImmediately);
		}
		
		/// <summary>
		/// This method re-reads the settings from file and clears any changes made to the settings
		/// </summary>
		public void ReadSettings()
		{
			// Any changes not yet written are discarded.
			this.ReadSettings(true);
		}
		
		/// <summary>
		/// This method re-reads the settings from file.
		/// </summary>
		/// <param name="clearExistingSettings">
		///	True: The new settings will replace any existing settings. Any Changes made og read from file will be deleted
		/// False: The current settings will get overwritten with settings read from file
		/// </param>
        public void ReadSettings(bool clearExistingSettings)
		{
			// With false, the file is read into the existing DataSet instead of a fresh one, so
			// sections and settings absent from the file remain. Unlike the constructors, a
			// malformed file here throws out of the method.
			if(clearExistingSettings || this.allUserConfig == null)
				this.allUserConfig = new DataSet("AppSettings");
			
			if(clearExistingSettings || this.currentUserConfig == null)
				this.currentUserConfig = new DataSet("AppSettings");
			
			if(System.IO.File.Exists(this.allUserConfigFilePath))
				this.allUserConfig.ReadXml(this.allUserConfigFilePath,XmlReadMode.Auto);	
			
			if(System.IO.File.Exists(this.currentUserConfigFilePath))
				this.currentUserConfig.ReadXml(this.currentUserConfigFilePath,XmlReadMode.Auto);	
		}

		/// <summary>
		/// Prepares a path before writing. It clears the read-only flag on an existing file, or
		/// creates the missing folder, because WriteXml does neither. The XOR runs only when the
		/// flag is set, so it always clears it.
		/// </summary>
		private void EnsureFileWritable(string path) 
		{
			if(File.Exists(path)) 
			{
				FileAttributes attr = File.GetAttributes(path);
				if((attr & FileAttributes.ReadOnly) != 0)		//If readonly remove it.
				{
					attr = attr ^ FileAttributes.ReadOnly;		//Remove readonlu attribute. (We need to be able to save the document.
					File.SetAttributes(path, attr);
				}
			} 
			else 
			{
				if(!Directory.Exists(System.IO.Path.GetDirectoryName(path)))
					Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
				
			}
		}
		
		/// <summary>
		/// Writes the settings to file.
		/// </summary>
		public void WriteSettings()
		{		
			try
			{
				// Each file is written in its own try block, so an IOException on one still lets
				// the other be written. Errors go only to the console; the caller is not told.
				// Other exception types are not caught here.
				EnsureFileWritable(allUserConfigFilePath);
				// IgnoreSchema writes data only. DataSet keeps no XML comments, so this rewrite
				// drops the note that CheckForPreviousConfigs appends.
				allUserConfig.WriteXml(allUserConfigFilePath,XmlWriteMode.IgnoreSchema);
				// This is applied only to the all-user file, and only after WriteXml has created
				// it.
				OBFileUtilities.SetAllUserAccessRights(allUserConfigFilePath);
			}
			catch(IOException e)
			{
				Console.WriteLine(e.ToString());	
			}
			
			try
			{
				EnsureFileWritable(this.currentUserConfigFilePath);
				currentUserConfig.WriteXml(currentUserConfigFilePath,XmlWriteMode.IgnoreSchema);
			}
			catch(IOException e)
			{
				Console.WriteLine(e.ToString());	
			}
		}

        #endregion


        #region public
		public bool ConfigFileExistAllUser()
		{
			return ConfigFileExist(allUserConfigFilePath);
		}

		public bool ConfigFileExistcurrentUser() 
		{
			return ConfigFileExist(currentUserConfigFilePath);
		}
		#endregion


        #region Private
		/// <summary>
		/// Searches for the setting in both the all user configuration and the current user configuration
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <returns></returns>
		private bool SettingExist(string setting, settingsSection section)
		{
			bool settingExist = false;
			string mySection = GetSection(section);
			
			// Both files are checked for either section, since a setting may be stored in the file
			// of the other kind.
			foreach(DataSet config in new DataSet[]{currentUserConfig, allUserConfig})
			{
				if(config.Tables.Contains(mySection) && config.Tables[mySection].Columns.Contains(setting))
				{
					settingExist = true;
				}
			}
							
			return settingExist;
		}

		/// <summary>
		/// Searches for the setting in both the all user configuration and the current user configuration
		/// <para>Fores both lookup a setting by MachineSettings and UserSetting
		/// <para>If the setting,section combination can't be found, defaultvalue is returned
		/// <para></para></para></para>
		/// </summary>
		/// <param name="setting">The name of the used setting</param>
		/// <param name="defaultValue">The value to be returned if the settings cannot be found</param>
		/// <param name="section">The machine or user setting flag</param>
		/// <returns></returns>
		private string GetSetting(string setting, string defaultValue, settingsSection section)
		{
			string togetherValue = "";
			string mySection = GetSection(section);
			
			// The current-user file is searched first, so its value overrides the all-user file.
			// The search stops at the first file with the column, even when the value is empty;
			// the default is then returned without consulting the other file. A table with no rows
			// makes Rows[0] throw, and the search moves on to the next file.
			foreach(DataSet config in new DataSet[]{currentUserConfig, allUserConfig})
			{
				if(config.Tables.Contains(mySection) && config.Tables[mySection].Columns.Contains(setting))
				{
					try
					{
						togetherValue = config.Tables[mySection].Rows[0][setting].ToString();
						break;
					}
					catch{ continue; }
						}
			}
			// "{}" marks a deliberately empty value. A stored "{}" returns "", while a stored ""
			// or a missing setting returns defaultValue.
			if(togetherValue == "{}")
			{
				togetherValue = "";
			}
			else if(togetherValue == "")
				togetherValue = defaultValue;
									
			return togetherValue;
		}
		
		/// <summary>
		/// Returns the xml element under which the value will be stored or read
		/// </summary>
		/// <param name="section">The machine/user section</param>
		/// <returns></returns>
		private string GetSection(settingsSection section)
		{
			switch(section)
			{
				case settingsSection.MachineSettings :
					return "MachineSettings";
				case settingsSection.UserSettings :
					return "UserSettings";
			}
			return String.Empty;
		}

		/// <summary>
		/// The element specified by setting and section will be removed from the configuration
		/// </summary>
		/// <param name="setting">The name of the element to be removed</param>
		/// <param name="section">The user/machine section</param>
		private void DeleteSetting(string setting, settingsSection section)
		{
			// GetConfig adds the section table when it is missing, so Tables[mySection] exists
			// below. The column is removed only from the file mapped to the section. A column of
			// the same name in the other file still answers GetSetting. The removal stays in
			// memory until WriteSettings runs.
			DataSet configSet = GetConfig(section);
			if(configSet != null)
			{
				string mySection = GetSection(section);
				if(configSet.Tables[mySection].Columns.Contains(setting))
				{
					configSet.Tables[mySection].Columns.Remove(setting);
				}
			}			
		}

		/// <summary>
		/// The configuration where the specified section are located is returned
		/// </summary>
		/// <param name="section">The machine/user section</param>
		/// <returns>The configuration</returns>
		private DataSet GetConfig(settingsSection section)
		{
			string mySection = GetSection(section);
			DataSet config = null;
			
			switch(section)
			{
				case settingsSection.MachineSettings :	config = allUserConfig;		break;
				case settingsSection.UserSettings :		config = currentUserConfig;	break;
			}
			
			// Side effect: even a read through this method adds an empty section table, which is
			// then written out by WriteSettings.
			if(config != null && !config.Tables.Contains(mySection))
				config.Tables.Add(mySection);
			
			return config;
		}

		/// <summary>
		/// Stores a value under the element specified by the setting and section parameters
		/// </summary>
		/// <param name="setting">The name of the element where the value will be stored</param>
		/// <param name="newValue">The new value</param>
		/// <param name="section">The machine/user section</param>
		/// <param name="writeSettingImmediately">Flag indicating whether to write setting immidiately or not</param>
		/// <returns>Return true if the value was stored</returns>
		private bool SetSetting(string setting, 
								string newValue, 
								settingsSection section,
                                bool writeSettingImmediately)
		{
			string mySection = this.GetSection(section);
			DataSet myConfig = new DataSet();
			
			switch(section)
			{
				// Machine settings are always written to the all-user file and user settings to
				// the current-user file, whichever file the value was read from.
				case settingsSection.MachineSettings :	myConfig = allUserConfig;							break;
				case settingsSection.UserSettings :		myConfig = currentUserConfig;						break;
				default :																					return false;
			}

			if(!myConfig.Tables.Contains(mySection))
				myConfig.Tables.Add(mySection);
			
			try
			{
				// The column is added as a string column when it is missing. Only row 0 holds
				// values, and it is created when the table has no rows.
				if(!myConfig.Tables[mySection].Columns.Contains(setting))
					myConfig.Tables[mySection].Columns.Add(setting,typeof(string));		
				if(myConfig.Tables[mySection].Rows.Count == 0)
				{
					DataRow row = myConfig.Tables[mySection].NewRow();
					row[setting] = newValue;
					myConfig.Tables[mySection].Rows.Add(row);
				}
				else
				{
					myConfig.Tables[mySection].Rows[0][setting] = newValue;
				}
			}
			catch(ArgumentException)
			{
				MessageBox.Show("The element \"" + setting + "\" isn't specified in " + mySection + ". It should be added to the Project File Settings.xsd.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
          
            if (writeSettingImmediately)
            {
                // This writes both files, not only the one that was changed.
                WriteSettings();
            }
			            return true;
		}

		/// <summary>
		/// This looks for config files of previous versions
		/// <para>Copies the one of the latest version found</para>
		/// </summary>
		/// <param name="rootPath">Filepath</param>
		/// <param name="assemblyName">Filename</param>
		/// <param name="targetConfigFilename"></param>
		/// <param name="targetConfigPath"></param>
		private void CheckForPreviousConfigs(string rootPath, 
												AssemblyName assemblyName, 
												string targetConfigFilename, 
												string targetConfigPath)
		{
            // rootPath is the folder above the assembly-name folder; the version folders sit under
            // rootPath\Name.
            string basicPath = System.IO.Path.Combine(rootPath, assemblyName.Name);
            Version currentVersion = assemblyName.Version; //The new version

            DirectoryInfo directoryInfo = new DirectoryInfo(System.IO.Path.Combine(rootPath, assemblyName.Name));
			
            if (directoryInfo.Exists)
            {
                DirectoryInfo[] di = directoryInfo.GetDirectories();    //Inside are the folders with Version No.
                SortedList sortedVersions = new SortedList();

                //Versions deeper in the configfiles than the current version.avoid reading a corresponding file.
                foreach (DirectoryInfo versionDirectory in di)
                {
                    Version directoryVersion = null;
                    /**
                     * The CompareTo method returns an integer describing the relationship between the sorting order of the current instance and the value parameter. The sign of this integer indicates one of three possible relationships: if the method returns a value less than zero, 
                     * then the current object precedes the value object in the sort order; if the method returns zero, then the current instance occurs in the same position in the sort order as the value parameter; and, if the method returns a value greater than zero, then 
                     * the current instance follows the value object in the sort order. For example, if objects in the sort order are arranged from first to last, then:
                     * 
                     * If the return value is -1, the current instance precedes value.
                     * If the return value is 0, the current instance occurs in the same position in the sort order as value.
                     * If the return value is 1, the current instance follows value.
                     */
                    try
                    {
                        // Folder names that are not a version, such as "backup", throw and are
                        // skipped. "3.2" parses with build and revision left undefined.
                        directoryVersion = new Version(versionDirectory.Name);
                    }
                    catch (Exception) { }

                    if (directoryVersion != null && currentVersion.CompareTo(directoryVersion) >= 0)
                    {
                        // Two folders that parse to the same version, such as "3.2" and "3.02",
                        // make Add throw ArgumentException. It is not caught here and leaves the
                        // constructor.
                        sortedVersions.Add(directoryVersion, directoryVersion);
                    }
                }
				
                if (sortedVersions.Count > 0)
                {
                    IList sortedKeyList = sortedVersions.GetValueList();
                    // Walks from the newest candidate down and copies from the first folder that
                    // holds the file.
                    for (int i = sortedKeyList.Count - 1; i >= 0; i--)
                    {
                        // The folder path is rebuilt from major.minor, not taken from the folder
                        // name. A folder named "3.1.5" is therefore looked up as "3.1".
                        string versionDirectorySearchPattern = ((Version)sortedKeyList[i]).ToString(2);
                        string versionDirectoryPath = System.IO.Path.Combine(basicPath, versionDirectorySearchPattern);
                        versionDirectoryPath = System.IO.Path.Combine(versionDirectoryPath, targetConfigFilename);
                        if (File.Exists(versionDirectoryPath))
                        {
                            try
                            {
                                if (!Directory.Exists(System.IO.Path.GetDirectoryName(targetConfigPath)))
                                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetConfigPath));
                                // Overwrite is false; the caller only gets here when the target
                                // file is missing.
                                System.IO.File.Copy(versionDirectoryPath, targetConfigPath, false);

                                // A comment after the root element is still valid XML, so ReadXml
                                // loads the copied file. The date uses the current culture.
                                string infoStr = "Config file copied from " + versionDirectoryPath + " to " + targetConfigPath + ": " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                                StreamWriter sw = System.IO.File.AppendText(targetConfigPath);
                                sw.WriteLine();
                                sw.WriteLine();
                                sw.WriteLine("<!-- " + infoStr + " -->");
                                sw.Flush();
                                sw.Close();
			    	
                                Console.WriteLine(infoStr);
                            }
                            catch (Exception)
                            {
                            }
                            // The break runs whether or not the copy succeeded, so a failed copy
                            // does not fall back to an older version.
                            break;
                        }
                    }
                }
            }
        }

        #endregion


		private bool ConfigFileExist(string fullFilePath)
		{
			return System.IO.File.Exists(fullFilePath);
		}


		/// <summary>
		///Returns the pathname to the path where the currentUserConfig is located 
		/// </summary>
		public string PathCurrentUser
		{
			get
			{
				return this.currentUserPath;
			}
		}

		/// <summary>
		///Returns the pathname to the path where the allUserConfigFilePath is located 
		/// </summary>
		public string PathAllUsers
		{
			get
			{
				return this.allUsersPath;
			}
		}


	}
}
