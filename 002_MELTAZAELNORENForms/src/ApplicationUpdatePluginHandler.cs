using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;

using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms
{
  /// <summary>
  /// Manages finding, loading and managing plugins for the desktop applications.
  /// </summary>
  public class ApplicationUpdatePluginHandler
  {
     /// <summary>
     /// Relative to the root folder given by the caller; the backslashes make this a Windows path.
     /// </summary>
     private const string pluginPathApplicationUpdates = @"DataStation\PlugIns\ApplicationUpdates";

     private string defaultDBServer;
     private string defaultDBUser;
     private string defaultDBPassword;

     /// <summary>
     /// The settings are held as given and passed to each plugin only in
     /// CollectPluginsRequiringUpdate; the static collect method never uses them.
     /// </summary>
     public ApplicationUpdatePluginHandler(string defaultDBServer, string defaultDBUser, string defaultDBPassword)
     {
       this.defaultDBServer = defaultDBServer;
       this.defaultDBUser = defaultDBUser;
       this.defaultDBPassword = defaultDBPassword;
     }

     /// <summary>
     /// Find and load all known plugins for app updating.
     /// </summary>
     public static ReadOnlyCollection<Plugins.IApplicationUpdatePlugin> CollectApplicationUpdatePlugins(string rootPath)
     {
        ReadOnlyCollection<Plugins.IApplicationUpdatePlugin> allPlugins = null;
        
        List<Plugins.IApplicationUpdatePlugin> plugins = CollectAllPlugins(rootPath);

        // Returns null instead of an empty collection when no plugin loads, so callers must check
        // for null.
        if (plugins.Count > 0)
        {
          allPlugins = new ReadOnlyCollection<Plugins.IApplicationUpdatePlugin>(plugins);
        }

        return allPlugins;
     }

     /// <summary>
     /// Find and load all known plugins for app updating that still require an update.
     /// </summary>
     public ReadOnlyCollection<Plugins.IApplicationUpdatePlugin> CollectPluginsRequiringUpdate(string rootPath)
     {
        ReadOnlyCollection<Plugins.IApplicationUpdatePlugin> pluginsRequiringUpdate = null;
        
        // Returns an empty list, never null, when the folder or libraries are missing.
        List<Plugins.IApplicationUpdatePlugin> allPlugins = CollectAllPlugins(rootPath);

        List<Plugins.IApplicationUpdatePlugin> plugins = new List<Plugins.IApplicationUpdatePlugin>();

        foreach (Plugins.IApplicationUpdatePlugin plugin in allPlugins)
        {
          plugin.DSDatabaseSettings(this.defaultDBServer, this.defaultDBUser, this.defaultDBPassword);

          // Both a "required" status and any other status besides UPDATED count as needing an
          // update. Settings must be passed in before this check, since the plugin may query the
          // database.
          if (plugin.IsUpdateRequired() != Plugins.ApplicationUpdateStatus.UPDATED)
          {
            plugins.Add(plugin);
          }
        }

        // The null check uses the full list, not the filtered one. With plugins found but none
        // needing an update, this returns an empty collection; with no plugins at all it returns
        // null.
        if (allPlugins.Count > 0)
        {
          pluginsRequiringUpdate = new ReadOnlyCollection<Plugins.IApplicationUpdatePlugin>(plugins);
        }

        return pluginsRequiringUpdate;
     }
     
     /// <summary>
     /// Find and load all known plugins for app updating.
     /// </summary>
     private static List<Plugins.IApplicationUpdatePlugin> CollectAllPlugins(string rootPath)
     {
        List<Plugins.IApplicationUpdatePlugin> plugins = new List<Plugins.IApplicationUpdatePlugin>();
        // get the path to the plugins directory
        string pluginPath = GetPluginPath(rootPath, ApplicationUpdatePluginHandler.pluginPathApplicationUpdates);
        // if the plugin path exists, we can check for plugins inside 
        if (Directory.Exists(pluginPath))
        {
           // get the files as strings
           string[] plugInFiles = GetPluginFileNames(pluginPath);
           // if there are any
           if (plugInFiles != null && plugInFiles.Length > 0)
           {
              PluginManager pluginMgr = new PluginManager();
              // get the plugin assemblies holding types that implement the plugin interface
              string[] plugInClassNames = pluginMgr.CheckPlugInAssemblies(plugInFiles, typeof(Plugins.IApplicationUpdatePlugin));

              // PluginManager returns the library paths whose types implement the interface; these
              // paths are later passed to CreateInstance as file names.
              if (plugInClassNames != null && plugInClassNames.Length > 0)
              {
                 for (int i = 0; i < plugInClassNames.Length; i++)
                 {
                    try
                    {
                       // create an instance
                       Plugins.IApplicationUpdatePlugin plugin = CreateInstance(plugInClassNames[i], typeof(Plugins.IApplicationUpdatePlugin)) as Plugins.IApplicationUpdatePlugin;
                       
                       if (plugin != null)
                       {
                          // set the common path
                          plugin.ObRootPath = new DirectoryInfo(rootPath);
                          // add it to the list
                          plugins.Add(plugin);
                       }
                    }
                    catch (Exception ex)
                    {
                       // write out the message
                       Console.WriteLine(ex.Message);
                    }
                 }
              }
           }
        }
        return plugins;
     }
     /// <summary>
     /// Get the plugin path as combined root and plugin paths.
     /// </summary>
     /// <param name="rootPath"></param>
     /// <param name="pluginPath"></param>
     /// <returns></returns>
     private static string GetPluginPath(string rootPath, string pluginPath)
     {
        // get the PlugIn path
        string fullPath = Path.Combine(rootPath, pluginPath);
        return fullPath;
     }
     /// <summary>
     /// Create an instance of an object from a type.
     /// </summary>
     /// <param name="dll"></param>
     /// <param name="requiredType"></param>
     /// <returns></returns>
     private static object CreateInstance(string dll, Type requiredType)
     {
        // initalize the return object
        object assemblyInstance = null;
        // load the assembly from the path
        Assembly a = Assembly.LoadFrom(dll);
        // get the types
        Type[] fromAssemblyTypes = a.GetTypes();
        
        // Only the first type implementing the interface is created, so a library holding several
        // implementations yields one plugin. The type needs a public parameterless constructor for
        // Activator to succeed.
        for (int i = 0; fromAssemblyTypes != null && i < fromAssemblyTypes.Length; i++)
        {
           //look for the type the instance needs to match to (if you can't cast it, it's not the right type)
           Type interfaceType = fromAssemblyTypes[i].GetInterface(requiredType.FullName, true);
           
           // if we found a cast-able type, this is the one to use for the instance
           if (interfaceType != null)
           {
              // create the instance
              assemblyInstance = Activator.CreateInstance(fromAssemblyTypes[i]);
              // we're done         
              break;
           }
        }
        return assemblyInstance;
     }
     /// <summary>
     /// Return DLL file names within the plugins directory.
     /// </summary>
     /// <param name="searchPath"></param>
     /// <returns></returns>
     private static string[] GetPluginFileNames(string searchPath)
     {
        // Only the plugin folder itself is searched; libraries in subfolders are not loaded.
        return Directory.GetFiles(searchPath, 
           "*.dll", SearchOption.TopDirectoryOnly);
     }
  }
}
