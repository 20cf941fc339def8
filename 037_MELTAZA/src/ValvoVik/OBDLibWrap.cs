/*
 * Loads a native library from a given path at run time, finds its password-check export and
 * exposes it as a managed method. The constructor loads the library and turns the export's address
 * into a delegate. CheckPassword forwards calls to that delegate, and Dispose frees the library
 * once. If the file or the export is missing, the delegate stays null and CheckPassword returns
 * -1.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace ValvoVik
{
    /// <summary>
    /// DLL entry points defined in OBDLib.dll
    /// </summary>
    /// 
    public class OBDLibWrap : IDisposable
    {
        //2、调用Dll导出函数LoadLibrary,GetProcAddress,FreeLibrary
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllname);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procname);

        [DllImport("kernel32.dll")]
        private static extern int FreeLibrary(IntPtr hModule);

        private IntPtr pOBDLib;
        
        //3、定义Dll导出函数定义
        private delegate int DelCheckPassWord(string appName, string progKey, string userName, string obTp);
        /// <summary>
        /// Stays null unless the export was found; CheckPassword tests it before each call.
        /// </summary>
        private DelCheckPassWord CheckPassWordDll;//OBDLib.dll

        private bool disposed = false;
        /// <summary>
        /// Loads nothing, so CheckPassword on this instance returns -1.
        /// </summary>
        public OBDLibWrap()
        {
        }
        public OBDLibWrap(string dllPath)
        {
            // When the file is absent, pOBDLib stays zero and no delegate is created.
            if (File.Exists(dllPath))
            {
                pOBDLib = LoadLibrary(dllPath);
                GetCheckPassword();
            }
        }

        public int CheckPassword(string appName, string progKey, string userName, string obTp)
        {
            int outCheck = -1;
            if (CheckPassWordDll != null)
            {
                string encryKey = progKey;
                // Only the first four characters are passed on, so "ABCDEFG" becomes "ABCD";
                // shorter keys pass unchanged.
                if (progKey.Length > 4)
                {
                    encryKey = progKey.Substring(0,4);
                }
                outCheck = CheckPassWordDll(appName, encryKey, userName, obTp);
            }
            return outCheck;
        }

        private  void GetCheckPassword()
        {
            //4、调用函数获取函数指针
            CheckPassWordDll = null;
            //5、将指针转化为可调用函数
            if (pOBDLib.ToInt32() > 0)//如果OBDLib.dll已加载
            {
                IntPtr pOBDCheckPsw = GetProcAddress(pOBDLib, "DllCheckPassWord");
                // A zero address means the library has no export by that name.
                if (pOBDCheckPsw.ToInt32() > 0)
                {
                    CheckPassWordDll = (DelCheckPassWord)Marshal.GetDelegateForFunctionPointer(pOBDCheckPsw, typeof(DelCheckPassWord));
                }
            }
        }
        #region IDispose members

        public void Dispose()
        {
            if (!disposed)
            {
                if (pOBDLib.ToInt32() > 0)
                {
                    // Clearing the delegate before freeing makes later CheckPassword calls return
                    // -1 instead of calling into the unloaded library.
                    CheckPassWordDll = null;
                    FreeLibrary(pOBDLib);
                }
                // Set even when nothing was loaded, so repeated Dispose calls do nothing.
                disposed = true;
            }
        }
        #endregion

    }
}
