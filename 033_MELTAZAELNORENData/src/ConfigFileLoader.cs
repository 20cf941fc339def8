namespace MELTAZA.ELNOREN.Data
{
    using System;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    /// <summary>
    /// Loads an the config file or an embedded resource to the specified dataset.
    /// Also a possibility to save the data in dataset to a config file.
    /// </summary>
    public sealed class ConfigFileLoader
    {
        /// <summary>
        /// Just making the constructor private makes it impossible to instantiate the class. 
        /// </summary>
        private ConfigFileLoader()
        {
        }

        /// <summary>
        /// Creates reader settings that do not resolve external resources.
        /// </summary>
        /// <returns>The reader settings.</returns>
        private static XmlReaderSettings CreateReaderSettings()
        {
            // DTDs are ignored and no resolver is set, so reading the file never fetches external
            // entities.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            return settings;
        }

        /// <summary>
        /// Loads the config file to the specified dataset.
        /// </summary>
        /// <param name="fileName">Path to the config file.</param>
        /// <param name="configData">Dataset representing all information in the config file.</param>
        public static void LoadConfigFile(string fileName, DataSet configData)
        {   // if the config file exists
            // A missing file is not an error. The dataset is left unchanged.
            if (File.Exists(fileName))
            {
                try
                {   // if the dataset is not null
                    if (configData != null)
                    {   // read the config file and put data in the dataset
                        // ReadXml adds to the tables already in the dataset, so callers that want
                        // only the file's contents must pass an empty dataset.
                        using (XmlReader xmlReader = XmlReader.Create(fileName, CreateReaderSettings()))
                        {
                            configData.ReadXml(xmlReader);
                        }
                        // accept changes, so the dataset is not dirty.
                        configData.AcceptChanges();
                    }
                }
                catch (System.Security.SecurityException secEx)
                {
                    // Ignore exception.
                    System.Console.WriteLine(secEx.Message);
                }
            }
        }

        /// <summary>
        /// Loads an embedded resource to the specified dataset.
        /// </summary>
        /// <param name="execAssembly">The assembly containing the resource.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="configData">Dataset representing all information in the resource.</param>
        public static void LoadEmbeddedResource(Assembly execAssembly, string resourceName, DataSet configData)
        {
            try
            {   // get the stream.
                // A resource name that is not found gives null, and the method then does nothing.
                Stream manifestResourceStream = execAssembly.GetManifestResourceStream(resourceName);

                if (manifestResourceStream != null)
                {   // put the stream in the reader.
                    StreamReader myReader = new StreamReader(manifestResourceStream);

                    // Let's check if the DataSet is null
                    if (configData == null)
                    {
                        // This new dataset is local only. The caller never receives it, so
                        // anything read from a null argument is lost.
                        configData = new System.Data.DataSet();
                        // use the invariant culture.
                        configData.Locale = System.Globalization.CultureInfo.InvariantCulture;
                    }

                    // make sure the schema is included 
                    configData.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
                    // auto detect the read mode
                    using (XmlReader xmlReader = XmlReader.Create(myReader, CreateReaderSettings()))
                    {
                        // With Auto mode, an inline schema is used when present. Otherwise the
                        // structure is inferred from the data.
                        configData.ReadXml(xmlReader, XmlReadMode.Auto);
                    }
                    configData.AcceptChanges();
                }
            }
            catch (System.Exception genEx)
            {
                // just ignore the exception
                System.Console.WriteLine(genEx.Message);
            }
        }

        /// <summary>
        /// Save the config to file. 
        /// </summary>
        /// <param name="fileName">Config file to save the config to.</param>
        /// <param name="configData">Dataset containing the config data.</param>
        /// <returns>'True', if the file was saved. Otherwise 'false'.</returns>
        public static bool SaveConfigFile(string fileName, System.Data.DataSet configData)
        {
            bool returnValue = false;

            // If a file name has been specified
            if (fileName.Length > 0)
            {
                // get the directory part of the file name.
                string directoryName = System.IO.Path.GetDirectoryName(fileName);
                
                // if the directory exists, and the dataset is not null.
                if (System.IO.Directory.Exists(directoryName) && (configData != null))
                {   // save the file
                    // The schema is left out, so any column types return as inferred strings when
                    // the file is read back.
                    configData.WriteXml(fileName, XmlWriteMode.IgnoreSchema);
                    returnValue = true;
                }
            }

            return returnValue;
        }
    }
}
