/*
 * Loads a native library from a path at run time, looks up its exports DoCrypt, FileLength and
 * ReadCryptFile by name, and binds each to a managed delegate with
 * Marshal.GetDelegateForFunctionPointer. The public methods pass their arguments to the bound
 * delegate and return -1 when it is not bound. A delegate stays unbound when the path does not
 * exist, the load fails or the export is missing. The module handle is the state the lookup
 * helpers share, so they only find anything after LoadLibrary has set it, as the path constructor
 * does. Dispose releases the module with FreeLibrary at most once.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace MELTAZA.ELNOREN.Tools
{
    public class OBCryptoSystemWrap : IDisposable
    {
        //OBCryptSystem Dll Methoden
        private delegate int DelDoCrypt(StringBuilder spData, Int32 dataLength, string password);
        /// <summary>
        /// These signatures must match the native exports exactly. Binding does not check parameter
        /// order or types, so a mismatch shows up only when the call is made.
        /// </summary>
        private delegate int DelFileLength(string fileName);
        /// <summary>
        /// The StringBuilder parameters serve as buffers that the native code writes into, so
        /// callers give them enough capacity before the call.
        /// </summary>
        private delegate int DelReadCryptFile(StringBuilder spData, string password, Int32 dataLength, string fileName, Int32 startPos);
        
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        static extern IntPtr LoadLibrary(string dllname);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        static extern IntPtr GetProcAddress(IntPtr hModule, string procname);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        static extern int FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Module handle from LoadLibrary. It is IntPtr.Zero when no library was loaded or the load
        /// failed, and then every lookup leaves its delegate null.
        /// </summary>
        private IntPtr pOBCryptSystem;

        private DelDoCrypt DoCryptDll;
        private DelReadCryptFile ReadCryptFileDll;
        private DelFileLength FileLengthDll;
        
        private bool disposed;
        
        /// <summary>
        /// No module is loaded, so all three wrappers return -1.
        /// </summary>
        public OBCryptoSystemWrap()
        {
            disposed = false;
        }

        public OBCryptoSystemWrap(string dllPath)
        {
            disposed = false;
            // A missing file is not an error here: the object is still created, but nothing is
            // bound.
            if (File.Exists(dllPath)) 
            {
                pOBCryptSystem = LoadLibrary(dllPath);
                GetDoCrypt();
                GetFileLength();
                GetReadCryptFile();
            }

        }

        /// <summary>
        /// get the length of a crypt file
        /// </summary>
        /// <param name="fileName">name of the crypt file</param>
        /// <returns>length of the crypt file</returns>
        public int FileLength(string fileName)
        {
            // -1 is also the result when nothing is bound, so a native function that returns -1
            // cannot be told apart from that case.
            int fileLength = -1;
            if (FileLengthDll != null)
            {
                fileLength = FileLengthDll(fileName);
            }
            return fileLength;
        }

        /// <summary>
        /// get the data from a crypt file
        /// </summary>
        /// <param name="spData">output variable for the data from the crypt file</param>
        /// <param name="password">the password for encrypting</param>
        /// <param name="dataLength">size of the file, result from method FileLength</param>
        /// <param name="fileName">name of the file</param>
        /// <param name="startPos">start position</param>
        /// <returns></returns>
        public int ReadCryptFile(StringBuilder spData, string password, Int32 dataLength, string fileName, Int32 startPos)
        {
            int nRC = -1;
            if (ReadCryptFileDll != null)
            {
                nRC = ReadCryptFileDll(spData, password, dataLength, fileName, startPos);
            }
            return nRC;
        }

        /// <summary>
        /// encryptes the given string with the given password 
        /// </summary>
        /// <param name="spData">the data to encrypt</param>
        /// <param name="dataLength">length of spData</param>
        /// <param name="password">the password for encrypting</param>
        /// <returns>0 if no error</returns>
        public int DoCrypt(StringBuilder spData, Int32 dataLength, string password)
        {
            int nRC = -1;
            if (DoCryptDll != null)
            {
                nRC = DoCryptDll(spData, dataLength, password);
            }
            return nRC;
        }

        #region private methods
        /// <summary>
        /// All three lookup helpers follow one pattern: reset the delegate, then bind it only when
        /// both the module handle and the export address are non-zero.
        /// </summary>
        private void GetFileLength()
        {
            FileLengthDll = null;
            if (pOBCryptSystem != IntPtr.Zero)
            {
                IntPtr pFunc = GetProcAddress(pOBCryptSystem, "FileLength");
                if (pFunc != IntPtr.Zero)
                {
                    FileLengthDll = (DelFileLength)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(DelFileLength));
                }
            }
        }

        private void GetReadCryptFile()
        {
            ReadCryptFileDll = null;
            if (pOBCryptSystem != IntPtr.Zero)
            {
                IntPtr pFunc = GetProcAddress(pOBCryptSystem, "ReadCryptFile");
                if (pFunc != IntPtr.Zero)
                {
                    ReadCryptFileDll = (DelReadCryptFile)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(DelReadCryptFile));
                }
            }
        }

        private void GetDoCrypt()
        {
            DoCryptDll = null;
            if (pOBCryptSystem != IntPtr.Zero)
            {
                IntPtr pFunc = GetProcAddress(pOBCryptSystem, "DoCrypt");
                if (pFunc != IntPtr.Zero)
                {
                    DoCryptDll = (DelDoCrypt)Marshal.GetDelegateForFunctionPointer(pFunc, typeof(DelDoCrypt));
                }
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            // The flag makes repeated Dispose calls harmless, so FreeLibrary runs once per loaded
            // handle.
            if (!this.disposed)
            {
                if (pOBCryptSystem != IntPtr.Zero)
                {
                    FreeLibrary(pOBCryptSystem);
                }
                this.disposed = true;
            }
        }
        #endregion
        #endregion
    }
}
