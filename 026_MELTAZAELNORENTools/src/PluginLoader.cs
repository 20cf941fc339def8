/*
 * Runs inside a temporary application domain as a remoting proxy (it derives from
 * MarshalByRefObject), so the assemblies it loads stay in that domain and are released when the
 * domain is unloaded. CheckAssembly and CheckDbVersion load a file and look for a type
 * implementing an interface matched by its full name, ignoring case; InfoAssembly reports a file's
 * assembly identity.
 */
using System;
using System.Reflection;

namespace MELTAZA.ELNOREN.Tools {
    public sealed class PluginLoader : MarshalByRefObject {
        public PluginLoader() { }

        public Boolean CheckAssembly(string identifier, string fileName, Type reqType) {
            Type[] allTypes = null;
            Boolean isMatched = false;

            try {
                Assembly compileAssemblyName = Assembly.LoadFrom(fileName);
                allTypes = compileAssemblyName.GetTypes();

                if (allTypes != null) {
                    for (int tCnt = 0; tCnt < allTypes.Length; ++tCnt) {
                        // Matching by name rather than by Type identity means an interface with
                        // the same full name counts even though it was loaded separately in this
                        // domain.
                        Type ifds = allTypes[tCnt].GetInterface(reqType.FullName, true);
                        if (ifds == null) continue;
                        int dummy = identifier.Length;
                        isMatched = true;
                        break;
                    } // for
                } // if
            } // try
            catch (Exception ex) {
                // Load or reflection failures, such as a file that is not a managed assembly or a
                // type GetTypes cannot load, are printed and the method returns false.
                Console.WriteLine(ex.Message);
            }

            return isMatched;
        } // CheckAssembly

        public string CheckDbVersion(string dll, Type reqType) {
            try {
                Assembly currentDLL = Assembly.LoadFrom(dll);
                Type[] types = currentDLL.GetTypes();

                foreach (Type classType in types) {
                    if (ImplementsPluginInterface(classType, reqType)) {
                        // An instance is created only for the first matching type and then
                        // discarded; any failure, including a missing parameterless constructor,
                        // is swallowed by the empty catch.
                        object tmp = Activator.CreateInstance(classType);
                        break;
                    }
                }
            }
            catch (Exception) {
            }
            return string.Empty;
        }

        /// <summary>
        /// ermitteln welche Assembliy-Informationen in einem Plugin verwaltet werden.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string InfoAssembly(string fileName) {
            Assembly currentDLL = Assembly.LoadFrom(fileName);
            return currentDLL.FullName;
        } // InfoAssembly

        private Boolean ImplementsPluginInterface(Type someType, Type requiredInterface) {
            Boolean fl = false;

            try {
                Type ft = someType.GetInterface(requiredInterface.FullName, true);
                if (ft != null) {
                    fl = true;
                }
            }
            catch {
                throw;
            }

            return fl;
        }
    } // PluginLoader
} // MELTAZA.ELNOREN.Tools
