/*
 * Finds and inspects plugin DLLs: FindPlugIns collects every DLL under a directory tree, and the
 * probing methods hand those paths to a PluginLoader created in a temporary application domain,
 * keep the ones containing a type that implements the required interface, then unload the domain.
 * Paths, the required type and the last identifier are held in fields, so PluginPath or BasePath
 * and RequiredType must be set, through a constructor or the properties, before ProbeAssemblies,
 * GetDBVersionInfo or Info are used. Instantiating plugins is delegated to DBVersionTester.
 */
using System;
using System.Collections;
using System.Security.Policy;
using System.Reflection;
using System.IO;

namespace MELTAZA.ELNOREN.Tools {
    public class PluginManager {
        private string identifier;
        private string privateBinPath;
        private string plugInPath;
        private string basePath;

        private Type requiredType;

        /// <summary>
        /// Chains to the parameterless constructor first, whose default BasePath is then
        /// overwritten with the given one.
        /// </summary>
        public PluginManager(string pluginPath, string basePath, string privateBinPath, Type requiredType)
            : this() {
            this.plugInPath = pluginPath;
            this.BasePath = basePath;
            this.PrivateBinPath = privateBinPath;
            this.requiredType = requiredType;
        } // PluginManager

        /// <summary>
        /// BasePath stays the current domain's base directory and PrivateBinPath stays empty, as
        /// set by the parameterless constructor.
        /// </summary>
        public PluginManager(string pluginPath, Type requiredType)
            : this() {
            this.identifier = string.Empty;
            this.plugInPath = pluginPath;
            this.requiredType = requiredType;
        } // PluginManager

        public PluginManager()
            : base() {
            // The default BasePath is the current domain's base directory; plugin path and private
            // bin path start empty and no required type is set.
            this.plugInPath = string.Empty;
            this.BasePath = AppDomain.CurrentDomain.BaseDirectory;
            this.PrivateBinPath = string.Empty;
            this.requiredType = null;
        } // PluginManager

        public string PrivateBinPath { get { return privateBinPath; } set { privateBinPath = value; } }

        public string BasePath { get { return basePath; } set { basePath = value; } }

        public string PluginPath { get { return plugInPath; } set { plugInPath = value;  } }

        public Type RequiredType { get { return requiredType;  } set { requiredType = value;  } }

        #region Event-Handler

        private Assembly domTemp_AssemblyResolve(object sender, ResolveEventArgs args) {
            throw new Exception("The method or operation is not implemented.");
        }

        private Assembly domTemp_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args) {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        /// <summary>
        /// DBVersionTester loads and instantiates each plugin in its own domain; Dispose unloads
        /// that domain after the check.
        /// </summary>
        private ArrayList CheckDBVersion(ArrayList dlls, Type requiredInterface) {
            DBVersionTester dbt = new DBVersionTester(dlls, requiredInterface);
            ArrayList  dbversions =  dbt.CheckDBVersions();
            dbt.Dispose();
            return dbversions;
        }

        /// <summary>
        /// Überprüft die gefundenen Assemblies, ob sie in einem PlugIn-Suchpfad liegen.
        /// </summary>
        /// <param name="dlls"></param>
        /// <param name="requiredType"></param>
        /// <returns></returns>
        private ArrayList CheckPlugInAssemblies(ArrayList dlls, Type requiredType) {
            string fullFileName = string.Empty;
            string directoryLocation = string.Empty;

            ArrayList plugins = new ArrayList();

            // erstelle eiem separate AppDomain
            AppDomainSetup domSetup = new AppDomainSetup();
            domSetup.ApplicationName = "OBPluginManager";
            // Stammverzeichnis
            domSetup.ApplicationBase = this.BasePath;
            // Private AssemblyPath liegt unterhalb vom ApplicationBase-Pfad
            domSetup.PrivateBinPath = this.PrivateBinPath;
            Evidence domEvidence = AppDomain.CurrentDomain.Evidence;
            Evidence domByIdEvidence = new Evidence(domEvidence);

            // The domain's probing base and private bin path come from BasePath and
            // PrivateBinPath, so the PluginManager assembly holding PluginLoader and the plugins'
            // dependencies are resolved from there.
            AppDomain tDomain = AppDomain.CreateDomain("TempDomain", domByIdEvidence, domSetup);

            //  PluginLoader als Proxy verwenden
            PluginLoader pl = (PluginLoader)tDomain.CreateInstanceAndUnwrap(
                "PluginManager",
                "MELTAZA.ELNOREN.Tools.PluginLoader");

            try {
                foreach (string fileName in dlls) {
                    try {
                        // A failure for one file is printed with its name and skipped, so the
                        // remaining files are still checked.
                        if (pl.CheckAssembly(fullFileName, fileName, requiredType)) {
                            plugins.Add(fileName);
                        }
                    }
                    catch (Exception e1) {
                        Console.WriteLine(fileName + ": " + e1.Message);
                    }
                } // foreach
            } // try
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
            finally {
                // Unloading in finally releases every assembly loaded during the check, even when
                // the loop throws; the returned list may be empty but is never null.
                AppDomain.Unload(tDomain);
            }
            return plugins;
        } // CheckPlugInAssemblies

        /// <summary>
        /// Walks depth-first, adding a directory's DLLs before descending into its subdirectories;
        /// for C:\p holding a.dll and sub\b.dll the list becomes C:\p\a.dll, C:\p\sub\b.dll. A
        /// missing directory adds nothing.
        /// </summary>
        private void FindPlugIns(ArrayList list, string dir) {
            if (Directory.Exists(dir)) {
                string[] files = Directory.GetFiles(dir, "*.dll");
                foreach (string file in files) list.Add(file);

                string[] paths = Directory.GetDirectories(dir);
                foreach (string path in paths) FindPlugIns(list, path);
            }
        } // FindPlugIns

        /// <summary>
        /// Here the domain's private bin path is the plugin path rather than PrivateBinPath.
        /// </summary>
        private string GetAssemblyInfo(ArrayList dlls) {
            string info = string.Empty;

            // erstelle eiem separate AppDomain
            AppDomainSetup domSetup = new AppDomainSetup();
            // Stammverzeichnis
            domSetup.ApplicationBase = this.BasePath;
            // Private AssemblyPath liegt unterhalb vom ApplicationBase-Pfad
            domSetup.PrivateBinPath = this.plugInPath;
            Evidence domEvidence = AppDomain.CurrentDomain.Evidence;
            Evidence domByIdEvidence = new Evidence(domEvidence);

            AppDomain tDomain = AppDomain.CreateDomain("TempDomain", domByIdEvidence, domSetup);

            //  PluginLoader als Proxy verwenden
            PluginLoader plugInloader = (PluginLoader)tDomain.CreateInstanceFromAndUnwrap(
                "PluginManager.dll",
                "MELTAZA.ELNOREN.Tools.PluginLoader");

            if (dlls.Count > 0) {
                foreach (string dll in dlls) {
                    try {
                        // Each assembly's full display name is appended on its own line; with an
                        // empty list the result is an empty string.
                        info += plugInloader.InfoAssembly(dll) + Environment.NewLine;
                    }
                    catch (Exception ex1) {
                        // A load failure stops the loop and is rethrown as a FileLoadException
                        // naming the offending file.
                        throw new FileLoadException(ex1.Message, dll, ex1);
                    }
                }
            }

            AppDomain.Unload(tDomain);
            return info;
        } // GetAssemblyInfo

        /// <summary>
        /// prüft im angegebenen Pfad nach Assemblies als PlugIn, wo der Typ requiredType zugeortnet wird
        /// </summary>
        /// <param name="identifier">Bezeichner</param>
        /// <param name="dlls">zu prüfende Assemblies</param>
        /// <param name="requiredType">Typ</param>
        /// <returns>Liste der gefundenen Assemblies, sonst null</returns>
        public string[] CheckPlugInAssemblies(string identifier, string[] dlls, Type requiredType) {
            // Returns null for a null or empty input or when nothing matches; otherwise the
            // matching paths in input order, e.g. a.dll, b.dll with only b.dll matching gives just
            // b.dll.
            string[] files = null;

            if ((dlls != null) && (dlls.Length > 0)) {
                // The identifier and type are kept in fields, replacing values set earlier.
                this.identifier = identifier;
                this.requiredType = requiredType;

                ArrayList dll = new ArrayList();
                foreach (string entry in dlls) {
                    dll.Add(entry);
                }

                ArrayList plugins = CheckPlugInAssemblies(dll, this.requiredType);
                if (plugins != null) {
                    if (plugins.Count > 0) {
                        // The ArrayList is copied element by element into a string array of the
                        // same length.
                        files = new string[plugins.Count];
                        int indx = 0;
                        foreach (string f in plugins) {
                            files[indx] = f;
                            indx++;
                        }
                    } // if
                } // if
            } // if
            return files;
        } // CheckPlugInAssemblies

        public string[] CheckPlugInAssemblies(string[] dlls, Type requiredType) {
            string[] files = null;

            if ((dlls != null) && (dlls.Length > 0)) {
                // Clears the stored identifier instead of taking one.
                this.identifier = string.Empty;
                this.requiredType = requiredType;

                ArrayList dll = new ArrayList();
                foreach (string entry in dlls) {
                    // Paths containing \obj\ are dropped, so a path such as proj\obj\Debug\x.dll
                    // is not probed; if every entry is dropped the result is null.
                    if (!entry.Contains("\\obj\\")) dll.Add(entry);
                }

                ArrayList plugins = CheckPlugInAssemblies(dll, this.requiredType);
                if (plugins != null) {
                    if (plugins.Count > 0) {
                        files = new string[plugins.Count];
                        int indx = 0;
                        foreach (string f in plugins) {
                            files[indx] = f;
                            indx++;
                        }
                    } // if
                } // if
            } // if
            return files;
        } // CheckPlugInAssemblies

        public ArrayList GetDBVersionInfo() {
            ArrayList dbVersions = null;

            ArrayList dlls = new ArrayList();
            // Scans BasePath, not PluginPath, and returns null when that tree holds no DLLs.
            FindPlugIns(dlls, this.basePath);

            if (dlls.Count > 0) {
                dbVersions = CheckDBVersion(dlls, this.requiredType);
            }
            return dbVersions;
        }

        /// <summary>
        /// zeigt die Informationen bezüglich der Assemblys
        /// </summary>
        public string Info(ArrayList dlls) {
            return GetAssemblyInfo(dlls);
        }

        public ArrayList ProbeAssemblies() {
            ArrayList plugins = null;

            ArrayList dlls = new ArrayList();
            // Unlike the public array overloads, this returns an empty list rather than null when
            // DLLs exist but none match; it is null only when PluginPath holds no DLLs.
            FindPlugIns(dlls, this.plugInPath);

            if (dlls.Count > 0) {
                plugins = CheckPlugInAssemblies(dlls, this.requiredType);
            }
            return plugins;
        } // ProbeAssemblies
    } // Class PluginManager
} // Namespace MELTAZA.ELNOREN.Tools
