/*
 * Loads the About-form plug-ins: it locates a plug-in folder below ObRootDir, collects its DLLs,
 * has a PluginManager check them against IAboutPlugin, and creates an instance from each remaining
 * assembly. Each instance gets a PluginContext holding an .apdef file name (or an empty string)
 * and a DataBlob carrying the translation and root path, and is then added to the returned list.
 * Appdef-compatible plug-ins get one instance per .apdef file found in AppDefPath. ObRootDir and
 * AppDefPath are read during LoadPlugIns, so they should be set before calling it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// Sucht & lädt die AboutFormPlugins
    /// </summary>
    public class AboutPluginLoader
    {
        /// <summary>
        /// Relative folder that is appended to ObRootDir; CheckPluginPath falls back to searching
        /// for it when the combined path does not exist.
        /// </summary>
        const string pluginFolder = @"PlugIns\AboutFormPlugin";

        /// <summary>
        /// Der Editor für die Auswahl des Auftragstyps.
        /// </summary>
        private JobTypeSelectionEditor jobTypeSelectionEditor;
        /// <summary>
        /// Der Editor für die Auswahl des Auftragstyps.
        /// </summary>
        public JobTypeSelectionEditor JobTypeSelection
        {
            get { return jobTypeSelectionEditor; }
            set { jobTypeSelectionEditor = value; }
        }
        
        /// <summary>
        /// Used as the base of the plug-in search, its parent is used to find the Components
        /// folder, and it is stored in the blob under "OBRootPath".
        /// </summary>
        private string obRootDir;
        /// <summary>
        /// Setting the Root directory
        /// </summary>
        public string ObRootDir
        {
            get { return obRootDir; }
            set { obRootDir = value; }
        }

        /// <summary>
        /// Passed to plug-ins only through the blob, under the key "OBTransLation".
        /// </summary>
        private MELTAZA.ELNOREN.Data.IOBTranslation obTranslation;
        /// <summary>
        /// Ermöglicht den Zugriff auf den 
        /// OBTranslation und der damit verbundenen
        /// Daten.
        /// </summary>
        public MELTAZA.ELNOREN.Data.IOBTranslation ObTranslation
        {
            get { return obTranslation; }
            set { obTranslation = value; }
        }

        /// <summary>
        /// If this holds a DataBlob, that same object is filled in and handed to every plug-in;
        /// otherwise each context gets a fresh DataBlob.
        /// </summary>
        private MELTAZA.ELNOREN.Data.IDataAccessible dataBlob;
        /// <summary>
        /// Ermöglicht den Zugriff auf das 
        /// AppmanDatablob und der damit verbundenen
        /// Daten.
        /// </summary>
        public MELTAZA.ELNOREN.Data.IDataAccessible DataBlob
        {
            get { return dataBlob; }
            set { dataBlob = value; }
        }

        /// <summary>
        /// Only the top level of this folder is searched for *.apdef files.
        /// </summary>
        private string appDefPath;
        /// <summary>
        /// Wird benötigt um die .ApdefFiles zu finden.
        /// </summary>
        public string AppDefPath
        {
            get { return appDefPath; }
            set { appDefPath = value; }
        }

        /// <summary>
        /// Find and load plug-ins
        /// </summary>
        /// <returns></returns>
        public List<IAboutPlugin> LoadPlugIns()
        {
            // Null when the folder could not be read; the check further down treats null and empty
            // alike.
            string[] apdefFiles = SeekApDefFiles();

            List<IAboutPlugin> listOfAboutPlugins = 
                new List<IAboutPlugin>();

            string aboutpluginDirectory;
            // This path may be replaced by FindPlugins when a Components\AboutFormPlugins folder
            // exists next to the root.
            aboutpluginDirectory = CheckPluginPath(ObRootDir, pluginFolder);

            string baseFolder = ObRootDir;
            string startupPath = Application.StartupPath;
            Type requiredType = typeof(IAboutPlugin);

            PluginManager pManager = new PluginManager(aboutpluginDirectory, baseFolder, startupPath, requiredType); 
            string[] pluginDlls = FindPlugins(aboutpluginDirectory, ObRootDir);
            string[] plugins = pManager.CheckPlugInAssemblies(pluginDlls, requiredType);

            if (plugins != null && plugins.Length > 0)
            {
                foreach (string s in plugins)
                {
                    // Null when the assembly has no type implementing IAboutPlugin, and such DLLs
                    // are skipped.
                    IAboutPlugin aPlugin = CreateInstance(s, requiredType) as IAboutPlugin;

                    if (aPlugin != null)
                    {
                        // A compatible plug-in yields one instance per .apdef file: with three
                        // files, the first instance gets file 0 and two more instances get files 1
                        // and 2, so three entries are added. With no files, nothing is added for
                        // this plug-in.
                        if (aPlugin.AppdefCompatibility)
                        {
                            if (apdefFiles != null && apdefFiles.Length > 0)
                            {
                                PluginContext pluginContext = new PluginContext();
                                pluginContext.AnyText = apdefFiles[0];
                                pluginContext.AnyObject = GetDataBlob();
                                aPlugin.PerformAction(pluginContext);

                                listOfAboutPlugins.Add(aPlugin);

                                // Starts at 1 because index 0 went to the instance created above.
                                for (int i = 1; i < apdefFiles.Length; i++)
                                {
                                    // A new instance is needed so that each list entry keeps its
                                    // own file name.
                                    aPlugin = CreateInstance(s, requiredType) as IAboutPlugin;

                                    pluginContext = new PluginContext();
                                    pluginContext.AnyText = apdefFiles[i];
                                    // Instances for the second and later files receive the
                                    // data blob, like the first one.
                                    pluginContext.AnyObject = GetDataBlob();
                                    aPlugin.PerformAction(pluginContext);

                                    listOfAboutPlugins.Add(aPlugin);
                                }
                            }
                        }
                        else
                        {
                            PluginContext pluginContext = new PluginContext();
                            // Plug-ins that are not appdef-compatible run once with no file name.
                            pluginContext.AnyText = string.Empty;
                            pluginContext.AnyObject = GetDataBlob();
                            aPlugin.PerformAction(pluginContext);

                            listOfAboutPlugins.Add(aPlugin);
                        }
                    }
                }
            }

            return listOfAboutPlugins;
        }

        private static string CheckPluginPath(string rootPath, string pluginFolder)
        {
            string aboutPluginDirectory;

            aboutPluginDirectory = Path.Combine(rootPath, pluginFolder);

            // Falls der Pfad nicht existiert, schauen, ob es das Verzeichnis
            // "AboutFormPlugin" weiter unten in dem Pfad gibt.
            if (!Directory.Exists(aboutPluginDirectory))
            {
                // Falls das Verzeichniss an anderer Stelle versteckt ist
                string[] f = Directory.GetDirectories(rootPath, "AboutFormPlugin", SearchOption.AllDirectories);
                if (f != null)
                {
                    if (f.Length > 0)
                    {
                        // The first match is taken; if nothing is found, the non-existing combined
                        // path is returned unchanged.
                        aboutPluginDirectory = f[0];
                    }
                }
            }
            return aboutPluginDirectory;
        }

        private DataBlob GetDataBlob()
        {
            // The cast yields null when the property is unset or holds another IDataAccessible
            // implementation.
            DataBlob db = DataBlob as DataBlob;
            if (db == null)
            {
                // Wir nehmen diesen Blob an.
                db = new DataBlob();
            }
            // Written on every call, so a shared blob is overwritten with the current field values
            // each time.
            db.SetStateValue("OBTransLation",
           obTranslation,
            Category.Setting,
           "DataStation");

            db.SetStateValue("OBRootPath",
                       obRootDir,
                       Category.Setting,
                       "DataStation");
            return db;
        }

        private string[] SeekApDefFiles()
        {
            string[] apDefFiles = null;
            try
            {
                // Throws when AppDefPath is null or missing; the catch turns that into a null
                // result.
                apDefFiles =
                 Directory.GetFiles(AppDefPath,
                            "*.apdef",
                            SearchOption.TopDirectoryOnly);
            }
            catch (Exception e)
            {
                // The error is only written to the console and loading continues.
                Console.WriteLine(e.Message);
            }
            return apDefFiles;
        }

        /// <summary>
        /// Prüft ob die DLL vom richtigen Typ ist.
        /// Ist dem so wird die DLL instanziert.
        /// </summary>
        /// <param name="dll">The DLL name</param>
        /// <param name="requiredType">The type used to load the DLL</param>
        /// <returns>Returns the loaded assembly as an instance</returns>
        private static object CreateInstance(string dll, Type requiredType)
        {
            object result = null;
            Assembly assembly = Assembly.LoadFrom(dll);

            Type[] types = assembly.GetTypes();
            if (types != null)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    // Matches the interface by full name, ignoring case, rather than by type
                    // identity.
                    Type type = types[i].GetInterface(requiredType.FullName, true);
                    if (type != null)
                    {
                        // Requires a public parameterless constructor; only the first matching
                        // type in the assembly is used.
                        result = Activator.CreateInstance(types[i]);
                        // Gefundenes erstes PlugIn instanzieren
                        break;
                    }
                }
            }
            return result;
        }

        private static string[] FindPlugins(string baseFolder, string rootDir)
        {
            string[] pluginDlls = null;
            // For a root of Base\Ob this gives Base\Components\AboutFormPlugins.
            string customPluginDir =
               Path.Combine(Directory.GetParent(rootDir).FullName, @"Components\AboutFormPlugins");
            if (Directory.Exists(customPluginDir))
            {
                // This folder takes precedence over the one passed in.
                baseFolder = customPluginDir;
            }
            if (Directory.Exists(baseFolder))
            {
                // Searches subfolders too; if neither folder exists, null is returned.
                pluginDlls = Directory.GetFiles(baseFolder, "*.dll", SearchOption.AllDirectories);
            }
            return pluginDlls;
        }
    }
}
