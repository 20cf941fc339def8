/*
 * Loads each listed DLL inside a throwaway application domain through a PluginLoader proxy, which
 * instantiates the first type implementing the required interface. CheckDBVersions creates the
 * domain and must be followed by Dispose, which unloads it and with it every assembly loaded
 * there.
 */
using System;
using System.Collections;
using System.Security.Policy;

namespace MELTAZA.ELNOREN.Tools {
    internal class DBVersionTester : IDisposable {
        private AppDomain domTemp;
        private ArrayList dlls;
        private Type requiredInterface;
        public DBVersionTester(ArrayList dlls, Type requiredInterface) {
            this.dlls = dlls;
            this.requiredInterface = requiredInterface;
        }
        public ArrayList CheckDBVersions() {
            if (dlls.Count > 0) {
                domTemp = CreateTempDomain();
                // The loader is created from PluginManager.dll inside the new domain, so the DLL
                // loading it does happens there rather than in the caller's domain.
                PluginLoader plugInloader = (PluginLoader)domTemp.CreateInstanceFromAndUnwrap("PluginManager.dll", "MELTAZA.ELNOREN.Tools.PluginLoader");
                foreach (string dll in dlls) {
                    plugInloader.CheckDbVersion(dll, requiredInterface);
                }
            }

            return null;
        }
        private AppDomain CreateTempDomain() {
            AppDomainSetup domSetup = new AppDomainSetup();
            domSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            Evidence domEvidence = AppDomain.CurrentDomain.Evidence;
            Evidence domByIdEvidence = new Evidence(domEvidence);
            AppDomain mDomainTemp = AppDomain.CreateDomain("RatzFatz", domByIdEvidence, domSetup);
            return mDomainTemp;
        }
        #region IDisposable Members

        public void Dispose() {
            // Does nothing when CheckDBVersions never created a domain, as with an empty list.
            if (domTemp != null) AppDomain.Unload(domTemp);
        }

        #endregion
    }
}
