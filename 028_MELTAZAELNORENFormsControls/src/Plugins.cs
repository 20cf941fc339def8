using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    /// <summary>
    /// Provides methods to retreve out plugin dll files.
    /// </summary>
	public static class Plugins
	{
        /// <summary>
        /// Path, where images plugins are installed.
        /// </summary>
        private static string pluginPathImages = @"DataStation\PlugIns\DataStation";
        /// <summary>
        /// Path, where smart group plugins are installed.
        /// </summary>
        private static string pluginPathSmartGroups = @"DataStation\PlugIns\SmartGroups";

        /// <summary>
        /// Collects all available plugins for smart groups
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="companyDetails"></param>
        /// <returns></returns>
        public static ReadOnlyCollection<ISmartGroups> CollectSmartGroupPlugins(string rootPath, ICompanyDetails companyDetails)
        {
            // Stays null when the folder is missing, holds no dll, or no file passes the check.
            // Callers get null rather than an empty collection in those cases.
            List<ISmartGroups> smartGroupPlugins = null;

            string smartGroupsPath = GetSmartGroupPath(rootPath, Plugins.pluginPathSmartGroups);
            if (System.IO.Directory.Exists(smartGroupsPath) == true)
            {
                string[] pluginFiles = GetPluginFileNames(smartGroupsPath);
                if (pluginFiles != null && pluginFiles.Length > 0)
                {
                    PluginManager pm = new PluginManager();
                    // Only files returned by this check are loaded; the rest are never opened with
                    // LoadFrom.
                    string[] checkedPluginFiles = pm.CheckPlugInAssemblies(pluginFiles, typeof(ISmartGroups));
                    if (checkedPluginFiles != null && checkedPluginFiles.Length > 0)
                    {
                        smartGroupPlugins = new List<ISmartGroups>();

                        foreach (string fileName in checkedPluginFiles)
                        {
                            // A failure in one plugin file is written to the console and skipped,
                            // so the remaining files are still tried.
                            try
                            {
                                ISmartGroups sgItem = CreateInstance(fileName, typeof(ISmartGroups)) as ISmartGroups;
                                if (sgItem != null)
                                {
                                    IObPlugin iplugIn = sgItem as IObPlugin;
                                    // A plugin must also implement IObPlugin and report Loadable;
                                    // otherwise it is dropped without a message.
                                    if (iplugIn != null && iplugIn.Loadable == true)
                                    {
                                        // Without company details, HomeCompanyId keeps whatever
                                        // value the plugin set itself.
                                        if (companyDetails != null)
                                            sgItem.HomeCompanyId = companyDetails.CompanyID;

                                        smartGroupPlugins.Add(sgItem);
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                Console.WriteLine(exc.Message);
                            }
                                                        
                        }
                    }
                }
            }

            // An empty collection is returned when files passed the check but none could be
            // created or was loadable.
            return (smartGroupPlugins) == null ? (null) : new ReadOnlyCollection<ISmartGroups>(smartGroupPlugins);
        }


        /// <summary>
        /// Collects all available plugins for images
        /// </summary>
        /// <param name="rootPath"></param>
        /// <returns></returns>
        public static ReadOnlyCollection<IJobTypeDescription> CollectImagesPlugins(string rootPath)
        {
            List<IJobTypeDescription> imagesPlugins = null;

            string jobTypeDescriptionPath = GetJobTypeDescriptionPath(rootPath, Plugins.pluginPathImages);
            if (System.IO.Directory.Exists(jobTypeDescriptionPath) == true)
            {
                string[] pluginFiles = GetPluginFileNames(jobTypeDescriptionPath);
                if (pluginFiles != null && pluginFiles.Length > 0)
                {
                    PluginManager pm = new PluginManager();
                    string[] checkedPluginFiles = pm.CheckPlugInAssemblies(pluginFiles, typeof(IJobTypeDescription));
                    if (checkedPluginFiles != null && checkedPluginFiles.Length > 0)
                    {
                        imagesPlugins = new List<IJobTypeDescription>();

                        foreach (string fileName in checkedPluginFiles)
                        {
                            try
                            {
                                IJobTypeDescription sgItem = CreateInstance(fileName, typeof(IJobTypeDescription)) as IJobTypeDescription;
                                if (sgItem != null)
                                {
                                    IObPlugin iplugIn = sgItem as IObPlugin;
                                    if (iplugIn != null && iplugIn.Loadable == true)
                                    {
                                        imagesPlugins.Add(sgItem);
                                    }
                                }
                            }
                            catch (FileLoadException exc)
                            {
                                Console.WriteLine(exc.Message);
                            }
                            catch (Exception exc)
                            {
                                Console.WriteLine(exc.Message);
                            }

                        }
                    }
                }
            }

            return (imagesPlugins != null) ?
                new ReadOnlyCollection<IJobTypeDescription>(imagesPlugins) :
                (null);
        }

        /// <summary>
        /// Performs the instantiation of an object defined by the type
        /// requiredType. The object located in the dll 'dll'.
        /// </summary>
        /// <param name="dll">Thre dll name, where the object
        /// type can be found.</param>
        /// <param name="requiredType">The required type, which has to 
        /// be instantiated</param>
        /// <returns>An instance of the requiredType</returns>
        private static object CreateInstance(string dll, Type requiredType)
        {
            Object instance = null;
            // An assembly loaded here cannot be unloaded from the AppDomain, and its file stays in
            // use for the life of the process. GetTypes throws if some types fail to load; callers
            // catch this.
            Assembly a = Assembly.LoadFrom(dll);
            Type[] types = a.GetTypes();
            if (types != null)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    // The interface is matched by full name, ignoring case. Only the first
                    // matching type in GetTypes order is created, and it needs a public
                    // parameterless constructor. Null is returned when no type matches.
                    Type foundType = types[i].GetInterface(requiredType.FullName, true);
                    if (foundType != null)
                    {
                        instance = Activator.CreateInstance(types[i]);
                        break;
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Build the path, where out smart group plugins has to be installed
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="pluginPath"></param>
        /// <returns></returns>
        private static string GetSmartGroupPath(string rootPath, string pluginPath)
        {
            // "C:\OB" and "DataStation\PlugIns\SmartGroups" give
            // "C:\OB\DataStation\PlugIns\SmartGroups". An empty rootPath yields a path relative to
            // the current directory, and a null one throws.
            string path = Path.Combine(rootPath, pluginPath);
            return path;
        }

        /// <summary>
        /// Gets all plugin dll's located in the directory 
        /// specified by searchPath;
        /// </summary>
        /// <param name="searchPath"></param>
        /// <returns></returns>
        private static string[] GetPluginFileNames(string searchPath)
        {
            // Subfolders are not searched, so a plugin must sit directly in the plugin folder.
            return Directory.GetFiles(searchPath, "*.dll", SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// Build the path, where images plugins has to be installed.
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="pluginPath"></param>
        /// <returns></returns>
        private static string GetJobTypeDescriptionPath(string rootPath, string pluginPath)
        {
            string path = Path.Combine(rootPath, pluginPath);
            return path;
        }

	}
}
