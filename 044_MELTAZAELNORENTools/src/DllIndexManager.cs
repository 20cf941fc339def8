/*
 * Builds one DllIndex from the machine settings and a root folder, then runs its DoIndex on a
 * single background thread. The constructor does the setup that indexing depends on: setting
 * RootPath scans the folder tree at once on the calling thread, and the index file name is fixed
 * for this process. StartIndexer launches the thread only while myThread is null, and StopIndexer
 * waits up to one second before aborting it. IsExecuting reports whether that thread is still
 * alive.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Globalization;


namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Runs the DLL index on a background thread and manages its index file.
	/// </summary>
	public class DllIndexManager
	{
        const string DLLINDEXFILENAME = "DllIndex";
        
        private string dllIndexFileName;

        private DllIndex indexer;

        private Thread myThread;
        ThreadStart myThreadStart;

        ReaderWriterLock myLock;

        #region "Constructors, Destructors, and Public Interfaces"
		public DllIndexManager(IApplicationSettings appSettings, DirectoryInfo obRootDir)
		{
            myLock = new ReaderWriterLock();

            indexer = new DllIndex();
            this.indexer = new DllIndex();
            // don't need to encrypt it, and it helps us debug it.
            this.indexer.DoEncrypt = false;
            // Setting RootPath walks every subfolder and fills the DllList table synchronously, so
            // construction takes longer as the number of DLLs grows; DoIndex later reads the
            // version info of those rows.
            this.indexer.RootPath = DllIndexRootPath(obRootDir);
            this.dllIndexFileName = DllIndexFilename(appSettings);
            this.indexer.IndexFileName = this.dllIndexFileName;
            // Each of these flags stays false when the machine setting is absent.
            this.indexer.WriteIndexToFile = appSettings.getMachineSettingBoolean("WriteIndexToFile", false);
            this.indexer.UseSessionCache = appSettings.getMachineSettingBoolean("UseSessionCache", false);
            this.indexer.UseExclusions = appSettings.getMachineSettingBoolean("UseExclusions", false);
            this.indexer.UseLatestDllVersion = appSettings.getMachineSettingBoolean("UseLatestDll", false);

            // The delegate is bound once here, so every thread that StartIndexer creates runs
            // DoIndex on this same indexer.
            this.myThreadStart = new ThreadStart(this.indexer.DoIndex);
		}
        
        public void StartIndexer()
        {
            // Only Abort sets myThread back to null; a thread that ends on its own leaves the
            // field set, so a later call starts nothing.
            if (this.myThread == null)
            {
                myThread = new Thread(myThreadStart);
                myThread.IsBackground = true;
                myThread.Start(); 
            }
        }

        public void StopIndexer()
        {
            if (this.myThread != null)
            {
                // Join waits at most 1000 ms, and a thread still alive after that is aborted.
                this.myThread.Join(1000);
                if (this.myThread.IsAlive)
                {
                    this.Abort();
                }
            }
        }

        public void Abort()
        {
            if (this.myThread != null)
            {
                this.myThread.Abort();
            }
            // Clearing the field lets StartIndexer create a new thread afterwards.
            this.myThread = null;
        }

        public bool IsExecuting
        {
            get
            {
                bool returnBoolean = false;
                lock (this)
                {
                    if (this.myThread != null)
                    {
                        // Waits at most ten seconds for the reader lock; ReaderWriterLock throws
                        // if the timeout passes.
                        this.myLock.AcquireReaderLock(10000);

                        returnBoolean = this.myThread.IsAlive;

                        this.myLock.ReleaseLock();
                    }
                }
                return returnBoolean;
            }
        }
        
        public DllIndex DllIndexer
        {
            get
            {
                return this.indexer;
            }
        }

        public void DeleteIndexfile()
        {
            // A null or empty name means there is nothing to delete, and delete failures are only
            // written to the console.
            if (this.DllIndexFileName != null && this.DllIndexFileName.Length > 0)
            {
                if (File.Exists(this.DllIndexFileName))
                {
                    try
                    {
                        File.Delete(this.DllIndexFileName);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }

            }
        }

        public void ClearSessionCache()
        {
            if (this.DllIndexer != null)
            {
                this.DllIndexer.ClearSessionCache();
            }
        }

		public string DllIndexFileName
		{
			get { return this.dllIndexFileName; }
		}
        #endregion

		#region "Private Methods"
		private static string DllIndexRootPath(DirectoryInfo obRootDir)
        {
            string path = obRootDir.FullName;
            return path;
        }

        private static string DllIndexFilename(IApplicationSettings appSettings)
        {
            int processID = DllIndexManager.ProcessID();

            // For example, process id 4321 gives "DllIndex4321.xml" under the current-user path,
            // so two running processes get separate files.
            string fileOnly = DLLINDEXFILENAME + processID.ToString(CultureInfo.InvariantCulture) + ".xml";
            return Path.Combine(appSettings.PathCurrentUser, fileOnly);
        }

        private static int ProcessID()
        {
            Process process = Process.GetCurrentProcess();
            return process.Id; 
        }
		#endregion
    }
}
