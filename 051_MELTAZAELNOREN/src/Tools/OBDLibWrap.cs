/*
 * Loads a native library from a path, binds its DllCheckPassWord export to a delegate, and
 * forwards CheckPassword calls to it with the program key cut to at most four characters. Without
 * a loaded library or without the export, CheckPassword returns -1. Dispose unbinds the delegate
 * and frees the module once.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace MELTAZA.ELNOREN.Tools
{
    public class OBDLibWrap : IDisposable
    {
        //OBDLib Dll Methoden
        private delegate int DelCheckPassWord(string appName, string progKey, string userName,
                                    string obTp);

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        static extern IntPtr LoadLibrary(string dllname);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        static extern IntPtr GetProcAddress(IntPtr hModule, string procname);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        static extern int FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Stays IntPtr.Zero unless LoadLibrary succeeded in the path constructor, and
        /// GetCheckPassword binds nothing while it is zero.
        /// </summary>
        private IntPtr pOBDLib;

        private DelCheckPassWord CheckPassWordDll;
        private bool disposed;
        
        public OBDLibWrap()
        {
            disposed = false;
        }

        public OBDLibWrap(string dllPath)
        {
            disposed = false;
            if (File.Exists(dllPath))
            {
                pOBDLib = LoadLibrary(dllPath);
                GetCheckPassword();
            }
        }

        /// <summary>
        /// Check if the given user members to the given application
        /// </summary>
        /// <param name="appName">the application name</param>
        /// <param name="progKey">the application key</param>
        /// <param name="userName">the user name</param>
        /// <param name="obTp">obtype (not used)</param>
        /// <returns></returns>
        public int CheckPassword(string appName, string progKey, string userName,
                                            string obTp)
        {
            int nRC = -1;
            if (CheckPassWordDll != null)
            {
                string sKey = progKey;
                // Only the first four characters reach the native call: "ABCDEFG" becomes "ABCD",
                // while "AB" passes unchanged. Once the delegate is bound, a null progKey throws
                // here.
                if (progKey.Length > 4)
                {
                    sKey = progKey.Substring(0,4);
                }
                nRC = CheckPassWordDll(appName, sKey, userName, obTp);
            }
            return nRC;
        }

        #region private methods

        private void GetCheckPassword()
        {
            // Reset first, so the delegate is bound only when both the handle and the export
            // address are non-zero.
            CheckPassWordDll = null;
            if (pOBDLib != IntPtr.Zero)
            {
                IntPtr pFunc = GetProcAddress(pOBDLib, "DllCheckPassWord");
                if (pFunc != IntPtr.Zero)
                {
                    CheckPassWordDll = (DelCheckPassWord)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(DelCheckPassWord));
                }
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            if (!this.disposed)
            {
                if (pOBDLib != IntPtr.Zero)
                {
                    // Clearing the delegate before FreeLibrary means that later CheckPassword
                    // calls return -1 instead of calling into the unloaded module.
                    CheckPassWordDll = null;
                    FreeLibrary(pOBDLib);
                }
                this.disposed = true;
            }
        }
        #endregion

        #endregion
    }
}
