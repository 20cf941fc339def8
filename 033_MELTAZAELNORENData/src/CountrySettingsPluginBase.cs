namespace MELTAZA.ELNOREN.Data
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using MELTAZA.ELNOREN.Tools;

    /// <summary>
    /// Child classes should represent country for a specific job type.
    /// </summary>
    public class CountrySettingsPluginBase : ObPlugin, IDisposable
    {
        /// <summary>
        /// If the country settings are not dependent on job type
        /// use "Default" to identify the row in the config file.
        /// Child classes representing country property are called country plugins.
        /// </summary>
        string supportedJobType;
        /// <summary>
        /// Plugin base that owns one config dataset and one ConfigDataHandler, and answers lookups
        /// by country, job type and deliverables kind.
        /// </summary>
        bool isDiposed;
        ConfigDataHandler cdh;

        /// <summary>
        /// Dataset with all country settings.
        /// </summary>
        DataSet configData;
        /// <summary>
        /// The setter of ObRootPath calls FindCountrySettingsConfigFile, so subclasses can load
        /// their file as soon as the root path is assigned.
        /// </summary>
        DirectoryInfo obRootPath;

        /// <summary>
        /// Constructor sets the job type.
        /// </summary>
        /// <param name="supportedJobType"></param>
        public CountrySettingsPluginBase(string supportedJobType)
        {
            this.supportedJobType = supportedJobType;
            this.cdh = new ConfigDataHandler();
        }

        /// <summary>
        /// Constructor with no parameters.
        /// Now it's possible to request all job types.
        /// </summary>
        public CountrySettingsPluginBase()
        {
            this.supportedJobType = string.Empty;
            this.cdh = new ConfigDataHandler();
        }


        /// <summary>
        /// Returns the supported job type.
        /// </summary>
        public string SupportedJobType
        {
            get
            {
                return supportedJobType;
            }
        }

        /// <summary>
        /// Set the configuration data.
        /// </summary>
        public DataSet ConfigData
        {
            get
            {
                return configData;
            }

            set
            {
                configData = value;
            }
        }

        /// <summary>
        /// Get the OB root path.
        /// </summary>
        public DirectoryInfo ObRootPath
        {
            get
            {
                return obRootPath;
            }
            set
            {
                // The path is stored before the virtual hook runs, so an override can read
                // ObRootPath.
                obRootPath = value;

                // find the config file.
                this.FindCountrySettingsConfigFile();
            }
        }

        /// <summary>
        /// String comparer.
        /// </summary>
        /// <param name="s1">String 1</param>
        /// <param name="s2">String 2</param>
        /// <returns>True if they are equal, else false</returns>
        protected static bool StrEq(string s1, string s2)
        {
            bool equal = false;
            
            if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                equal = true;
            }

            return equal;
        }

        /// <summary>
        /// Prints the asemmbly full name.
        /// </summary>
        /// <returns>The assembly full name.</returns>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Initialize the filter to display the content of the specified country only.
        /// </summary>
        /// <param name="countryID">The ID of the country to show content of.</param>
        /// <param name="jobType">Job type</param>
        /// <param name="deliverablesType">Deliverables</param>
        private void InitFilter(string countryID, string jobType, DeliverablesType deliverablesType)
        {
            if (this.cdh != null)
            {
                // A null configData is allowed. The handler then clears all its views and later
                // lookups fill nothing.
                this.cdh.InitFilter(countryID, jobType, deliverablesType, this.configData);
            }
        }

        /// <summary>
        /// Get production info
        /// </summary>
        /// <param name="productionInfo">The production information.</param>
        private void ProductionInfo(ProductionInfo productionInfo)
        {
            if ((productionInfo != null) && (this.cdh != null))
            {
                this.cdh.ProductionInfo(productionInfo);
            }
        }

        /// <summary>
        /// Get the support address.
        /// </summary>
        /// <param name="supportAddress"></param>
        private void SupportAddress(SupportAddress supportAddress)
        {
            if ((supportAddress != null) && (this.cdh != null))
            {
                this.cdh.ContactInfo(supportAddress);
            }
        }


        /// <summary>
        /// Get country settings.
        /// </summary>
        /// <param name="countryID">Country ID to show setting for.</param>
        /// <param name="jobType">Job type</param>
        /// <param name="productionInfo">Production information</param>
        /// <param name="supportAddress">The support address.</param>
        public void GetCountrySettings(string countryID, string jobType, ProductionInfo productionInfo, SupportAddress supportAddress)
        {
            // productionInfo must not be null, because Deliverables is read before any null check.
            // Its kind also decides which branch supplies the support address.
            this.InitFilter(countryID, jobType, productionInfo.Deliverables);
            this.ProductionInfo(productionInfo);
            this.SupportAddress(supportAddress);
        }


        /// <summary>
        /// Get the production info.
        /// </summary>
        /// <param name="countryID">Country ID to show setting for.</param>
        /// <param name="jobType">Job type</param>
        /// <param name="productionInfo">Production information</param>
        public void GetProductionInfo(string countryID, string jobType, ProductionInfo productionInfo)
        {
            // The filter is rebuilt on every call. Interleaved calls with different countries do
            // not share state.
            this.InitFilter(countryID, jobType, productionInfo.Deliverables);
            this.ProductionInfo(productionInfo);
        }

        /// <summary>
        /// Get the support address.
        /// </summary>
        /// <param name="countryID"></param>
        /// <param name="jobType"></param>
        /// <param name="supportAddress"></param>
        public void GetSupportAddress(string countryID, string jobType, SupportAddress supportAddress)
        {
            // supportAddress must not be null, because its Deliverables is read here.
            this.InitFilter(countryID, jobType, supportAddress.Deliverables);
            this.SupportAddress(supportAddress);
        }

        /// <summary>
        /// Loads an config file to the member dataset.
        /// </summary>
        /// <param name="fileName">Path to the config file.</param>
        protected void LoadConfigFile(string fileName)
        {
            if (this.configData != null)
            {
                // The old dataset is disposed, so rows already handed to info objects belong to a
                // disposed set.
                this.configData.Dispose();
                this.configData = null;
            }

            this.configData = new System.Data.DataSet();
            // use the invariant culture.
            this.configData.Locale = CultureInfo.InvariantCulture;

            // When the file is missing, the dataset stays empty and all later lookups find
            // nothing.
            ConfigFileLoader.LoadConfigFile(fileName, this.configData);
            this.configData.AcceptChanges();
        }

        /// <summary>
        /// Loads an embedded resoure to the member dataset. 
        /// </summary>
        /// <param name="execAssembly">Assembly containing the resource.</param>
        /// <param name="resourceName">Resoure name.</param>
        protected void LoadEmbeddedResource(Assembly execAssembly, string resourceName)
        {
            // Any previous dataset is replaced without being disposed, unlike in LoadConfigFile.
            this.configData = new DataSet();
            // use the invariant culture.
            this.configData.Locale = CultureInfo.InvariantCulture;

            // get the type
            Type type = Type.GetType("MELTAZA.ELNOREN.Data.CountrySettingsPluginBase");

            Assembly assembly = Assembly.GetAssembly(type);

            // The template in this base assembly is loaded first, so it provides the table
            // structure the plugin's resource is merged into.
            ConfigFileLoader.LoadEmbeddedResource(assembly, "MELTAZA.ELNOREN.Data.template.config", this.configData);
            this.configData.AcceptChanges();

            DataSet configDataExecAssembly = new DataSet();
            // use the invariant culture.
            configDataExecAssembly.Locale = CultureInfo.InvariantCulture;

            ConfigFileLoader.LoadEmbeddedResource(execAssembly, resourceName, configDataExecAssembly);
            configDataExecAssembly.AcceptChanges();
            
            if ((this.configData != null) && (configDataExecAssembly != null))
            {
                // Rows from the plugin's resource are merged over the template. Rows with matching
                // primary keys take the plugin's values, and rows without keys are appended.
                this.configData.Merge(configDataExecAssembly);
                // Accepting the changes after the merge leaves the dataset unmodified, so only
                // later edits show as changes.
                this.configData.AcceptChanges();
            }
        }

        /// <summary>
        /// Save the config file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected bool SaveConfigFile(string fileName)
        {
            return ConfigFileLoader.SaveConfigFile(fileName, this.configData);
        }

        /// <summary>
        /// Hook run each time ObRootPath is set. The base version does nothing.
        /// </summary>
        protected virtual void FindCountrySettingsConfigFile()
        {
        }

        /// <summary>
        /// Dispose the object, before the object is ready for collection by the garbage collector.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the object, before the object is ready for collection by the garbage collector.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag is set even when disposing is false.
            if (!this.isDiposed)
            {
                if (disposing)
                {
                    if (this.configData != null)
                    {
                        this.configData.Dispose();
                    }

                    if (this.cdh != null)
                    {
                        this.cdh.Dispose();
                    }
                }
            }
            this.isDiposed = true;
        }
    }
}
