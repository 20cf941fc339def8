/*
 * Static helpers for the application's file handling. They grant the built-in Users group rights
 * on a file, decide whether the current user can write a path, and register and test
 * file-extension associations in HKEY_CLASSES_ROOT. They also append lines to a shared log, back
 * up a database file, compute relative paths and tell local fixed drives apart from USB drives.
 * Write-access checks go to SecurityFnc, and WriteSDTSLog writes through WriteOBLog only while
 * SDTSLoggingActive is set. CopyDatabase copies through a BackgroundWorker and then waits on the
 * static copyFinished and copyError fields, which are reset before each copy and set by the
 * worker's completion handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Management;

namespace MELTAZA.ELNOREN.Tools
{
	public class OBFileUtilities
	{
        /// <summary>
        /// Set by bw_RunWorkerCompleted. CopyFileAsync keeps waiting until it becomes true.
        /// </summary>
        private static bool copyFinished = false;
        /// <summary>
        /// Holds the exception message from the last copy, or null when the copy succeeded.
        /// CopyDatabase reads it after CopyFileAsync returns.
        /// </summary>
        private static string copyError = null;
        /// <summary>
        /// Backing field of SDTSLoggingActive. While it is false, WriteSDTSLog writes nothing.
        /// </summary>
        private static bool sdsLoggingActive = false;

		public OBFileUtilities()
		{
		}
		
		public static void SetAllUserAccessRights(string path)
		{
			try 
       		{ 
				// Add the FileSecurity object acc to the file specified by path
				SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
				// The built-in Users SID is turned into its account name, whose text depends on
				// the system language, rather than naming the group with a fixed string.
				NTAccount ntacc = sid.Translate(typeof(NTAccount)) as NTAccount; 
				
				FileSecurity acc = File.GetAccessControl(path);

				// Adds an Allow rule with Modify rights (read, write and delete) for Users on this
				// file only. Existing rules stay in place.
				acc.AddAccessRule(new FileSystemAccessRule(ntacc, FileSystemRights.Modify,AccessControlType.Allow));

				File.SetAccessControl(path,acc);
                
                
            } 
            catch (UnauthorizedAccessException e) 
            { 
                // Only this and the platform's lack of ACLs are caught. A missing path or other IO errors
                // propagate to the caller.
                Console.WriteLine("You do not have the authorisation to modify the following file: " 
                                  + path + System.Environment.NewLine + e);          
                      
            }
            catch (PlatformNotSupportedException)
            {
                // Mono has no file ACLs: the file keeps the rights it was written with.
            }
                   
		}

        public static bool UserHasWriteAccess(string path)
        {
            // The user's own rules are checked first, and only when they do not grant read/write
            // are the groups checked. Even when the user's first read/write rule is Deny, a group
            // rule with read and write makes the result true.
            bool hasWriteAccess = false;
            // Falls aktueller User schreibrechte hat, dann zurückgeben
            if (!SecurityFnc.CurrentUserHasReadWriteAccess(path))
            {
                // hat user als Gruppenberechtigung schreibrechte
                if (SecurityFnc.GroupHasReadWriteAccess(path))
                {
                    hasWriteAccess = true;
                }
            }
            else
            {
                hasWriteAccess = true;
            }

            return hasWriteAccess;
        }
       
        public static string AssociateFileExt(string sKeyName, string sKeyValue,string executablePath,
                                              string icon, string ext)
        {
            StringBuilder sReturn = new StringBuilder();

            //create the extension
            RegistryKey Key = Registry.ClassesRoot.CreateSubKey(ext);
            // Example: ext ".xyz" with sKeyName "MyApp.Document" makes HKCR\.xyz point to
            // HKCR\MyApp.Document, and that key's default value then holds sKeyValue.
            Key.SetValue(string.Empty, sKeyName, RegistryValueKind.String);
            //create the file key name
            Key = Registry.ClassesRoot.CreateSubKey(sKeyName);
            Key.SetValue(string.Empty, sKeyValue, RegistryValueKind.String);

            RegistryKey key2 = Key.CreateSubKey(@"shell\open\command");
            // The executable path and the file path are quoted, so paths containing spaces reach
            // the executable as single arguments.
            string quotedExe = executablePath.StartsWith("\"") ? executablePath : "\"" + executablePath + "\"";
            // For executablePath C:\Tools\app.exe the command becomes "C:\Tools\app.exe" "%1", and
            // Windows replaces %1 with the path of the opened file.
            key2.SetValue(string.Empty, quotedExe + " \"%1\"", RegistryValueKind.String);

            // An empty icon string skips the DefaultIcon key, while a null icon throws here.
            if (icon.Length > 0)
            {
                key2 = Key.CreateSubKey(@"DefaultIcon");
                key2.SetValue(string.Empty, icon, RegistryValueKind.String);
            }
            
            // The result is always an empty string, and registry failures surface as exceptions
            // instead.
            return sReturn.ToString();
        }
        
        public static void WriteOBLog(string heading, string logItem)
        {
            try
            {
                string filePath = OBLogPath;
                // Each line reads date, time, " -\t", heading, " -\t", item, with the date and
                // time in the current culture's short date and long time formats.
                string text = DateTime.Now.ToShortDateString() + " "
                              + DateTime.Now.ToLongTimeString()
                              + " -\t" + heading
                              + " -\t" + logItem;

                // AppendAllText opens, appends and closes the file on every call and creates it
                // when missing. Any failure is swallowed, so logging never throws to the caller.
                File.AppendAllText(filePath, text + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        public static void WriteSDTSLog(string heading, string logItem)
        {
            if (SDTSLoggingActive)
            {
                StackTrace stackTrace = new StackTrace();           // get call stack
                // Frame 0 is this method and frame 1 is its caller.
                StackFrame stackFrame = stackTrace.GetFrame(1);  // get method calls (frames)

                var methodMethod = stackFrame.GetMethod();
                // When the call comes through the one-argument overload, frame 1 is that overload,
                // so frame 2 names the real caller.
                if (methodMethod.Name == "WriteSDTSLog")
                {
                    stackFrame = stackTrace.GetFrame(2);
                    methodMethod = stackFrame.GetMethod();
                }
                //File, Row, Method And Class (expensive)
                string usedMethods = "";

                // Only parameter names are listed: a caller Save(string path, int count) in class
                // Ns.Store is logged as Ns.Store.Save(path,count).
                foreach (var paramInfo in methodMethod.GetParameters())
                {
                    if (String.IsNullOrEmpty(usedMethods))
                    {
                        usedMethods = paramInfo.Name;
                    }
                    else
                    {
                        usedMethods = usedMethods + "," + paramInfo.Name;
                    }
                }

                string method = methodMethod.DeclaringType.FullName + "." + methodMethod.Name
                    + "(" + usedMethods + ")";
                // Entries go to the common log with the heading "SDTS", or "SDTS: " followed by
                // the given heading.
                if (String.IsNullOrEmpty(heading))
                {
                    WriteOBLog("SDTS", logItem + " - (" + method + ")");
                }
                else
                {
                    WriteOBLog("SDTS: " + heading, logItem + " - (" + method + ")");
                }
            }
        }

        public static void WriteSDTSLog(string logItem)
        {
            WriteSDTSLog("", logItem);
        }

        public static string OBLogPath
        {
            get
            {
                // The log sits in the application's common data folder, so every user on the
                // machine appends to the same OB.log.
                string filePath = Path.Combine(Application.CommonAppDataPath, "OB.log");

                return filePath;
            }
        }

        public static bool SDTSLoggingActive
        {
            get
            {
                return sdsLoggingActive;
            }
            set
            {
                sdsLoggingActive = value;
            }
        }


        /// <summary>
        /// Returns true only when the extension key exists, its default value equals appAlias
        /// ignoring case, and HKCR also has a key with that name. Example: .xyz with default
        /// MyApp.Document and appAlias "myapp.document" leads to a lookup of HKCR\MyApp.Document.
        /// </summary>
        public static bool IsAssociated(string appAlias, string ext)
        {
            bool retValue = false;

            // Obtain extension regkey
            RegistryKey Key = Registry.ClassesRoot.OpenSubKey(ext);

            if (Key != null) 
            {
                // Extension is present, obtain current association.
                string defaultApp = (string)Key.GetValue(string.Empty, string.Empty);

                // if default app not empty, it is an association
                if (defaultApp.Length > 0)
                {
                    if (string.Compare(appAlias, defaultApp, true, 
                                    System.Globalization.CultureInfo.InvariantCulture) == 0)
                    {

                        // Combine extension with association
                        RegistryKey assocKey =
                            Registry.ClassesRoot.OpenSubKey(defaultApp);

                        if (assocKey != null) 
                        {

                            retValue = true;
                        }
                    }
                }
            }
            return retValue;
        }
        
        /// <summary>
        /// copies database file to all users
        /// </summary>
        /// <param name="dmjobsPath"></param>
        /// <param name="backupFolder"></param>
        /// <returns></returns>
        public static string CopyDatabase(string dmjobsPath, string backupFolder)
        {
            string dmjobsBackupPath = string.Empty;

            ApplicationSettings appSettings = new ApplicationSettings(Assembly.GetExecutingAssembly().GetName());
            if (File.Exists(dmjobsPath))
            {
                // This check repeats the one above. The file can disappear between the check and
                // the copy, and File.Copy then reports that in its result.
                if (File.Exists(dmjobsPath))
                { 
                    // check for space on hard drive 
                    if (EnoughFreeSpace(dmjobsPath))
                    {
                    
                        string dmjobsFilename = Path.GetFileName(dmjobsPath);

                        // The backup target is PathAllUsers\backupFolder\file name. For
                        // D:\data\jobs.mdb and backupFolder "Backup" that is
                        // PathAllUsers\Backup\jobs.mdb.
                        string path2AllUsers = appSettings.PathAllUsers.ToString();

                        dmjobsBackupPath = Path.Combine(path2AllUsers, backupFolder);

                        // CreateDirectory does nothing when the folder already exists.
                        Directory.CreateDirectory(dmjobsBackupPath);

                        dmjobsBackupPath = Path.Combine(dmjobsBackupPath, dmjobsFilename);
                        // copy the file
                        CopyFileAsync(dmjobsPath, dmjobsBackupPath);
                        // CopyFileAsync returns only after the worker has completed, so copyError
                        // already holds this copy's outcome. An existing backup file is
                        // overwritten.
                        if (copyError != null)
                        {
                            dmjobsBackupPath = string.Empty;
                        }
                    }
                }
            }
            // The result is empty when the source is missing, the free-space check fails or the
            // copy fails.
            return dmjobsBackupPath;
        }

        /// <summary>
        /// Walks up from startPath one folder at a time, adding one ..\ per step. For each of these
        /// folders it walks up from targetPath, collecting folder names until it reaches that same
        /// folder. Example: with start C:\a\b and target C:\a\c\d, C:\a\b is not an ancestor of the
        /// target, which adds ..\. C:\a is an ancestor, reached after collecting d and c, so the
        /// result is ..\c\d. Equal paths give an empty string, and so do paths with no common
        /// folder, such as paths on different drives.
        /// </summary>
        public static string FindRelativePath(string startPath, string targetPath)
        {
            DirectoryInfo sourceInfo = new DirectoryInfo(startPath);
            DirectoryInfo targetInfo = new DirectoryInfo(targetPath);

            bool foundDir = false;
            string sourcePath = "";
            string targetFolder = "";
            string relativePath = "";

            DirectoryInfo source = sourceInfo;
            while (source != null && !foundDir)
            {
                sourcePath = "";
                DirectoryInfo target = targetInfo;
                while (target != null && !foundDir)
                {
                    // Full names are compared with ==, so they must match exactly, including case.
                    if (source.FullName == target.FullName)
                    {
                        foundDir = true;
                    }
                    if (!foundDir)
                    {
                        sourcePath = Path.Combine(target.Name, sourcePath);
                        target = target.Parent;
                    }
                }
                if (!foundDir)
                {
                    targetFolder = Path.Combine(targetFolder,"..\\");
                    source = source.Parent;
                }
                
            }
            if (foundDir)
            {
                relativePath = Path.Combine(targetFolder,sourcePath);
            }
            return relativePath;
        }

        /// <summary>
        /// Compares the size of the file at dmjobsPath with the free space on the drive that holds
        /// that file, and returns true only when the size is strictly smaller. Any exception, such
        /// as a missing file or a drive that is not ready, yields false.
        /// </summary>
        private static bool EnoughFreeSpace(string dmjobsPath)
        {
            bool returnValue = false;
            try
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                FileInfo fileInfo = new FileInfo(dmjobsPath);
                
                foreach(DriveInfo drive in drives)
                {
                    // Roots are compared ignoring case, so c:\ and C:\ match, and the loop stops
                    // at the first matching drive.
                    if (string.Compare(drive.RootDirectory.Root.FullName, fileInfo.Directory.Root.FullName, true) == 0)
                    {
                        if (fileInfo.Length < drive.AvailableFreeSpace)
                        {
                            returnValue = true;
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return returnValue;
        }

        private static void CopyFileAsync(string dmjobsPath, string dmjobsBackupPath)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            // Both fields are reset before the worker starts, so values left over from an earlier
            // copy cannot end the wait early or report an old error.
            copyFinished = false;
            copyError = null;

            string[] args = { dmjobsPath, dmjobsBackupPath };
            bw.RunWorkerAsync(args);

            // The loop keeps the Windows Forms message queue running while it waits. When the
            // worker is started from a UI thread, RunWorkerCompleted arrives through that queue
            // and sets copyFinished.
            while (!copyFinished)
            {
                System.Windows.Forms.Application.DoEvents();
            }

        }
        private static void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success the worker leaves Result null, so copyError becomes null.
            copyError = e.Result as string;
            copyFinished = true;
        }

        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument is string[])
            {
                string[] strParam = (string[])e.Argument;
                try
                {
                    // Overwrites an existing destination. A failure is caught, and its message is
                    // handed back as the worker's result.
                    File.Copy(strParam[0], strParam[1], true);
                }
                catch (Exception ex)
                {
                    e.Result = ex.Message;
                }
            }
        }

        /// <summary>
        /// Returns true only when the folder exists and its root, such as E:\, is a fixed drive
        /// that is not on the WMI USB list, because USB hard disks can report themselves as fixed
        /// drives. Network and UNC paths never match a fixed drive, so they give false.
        /// </summary>
        public static bool FolderIsLocal(string folder)
        {
            bool local = false;
            if (folder != null && folder.Length > 0 && Directory.Exists(folder))
            {
                ReadOnlyCollection<string> USBDrives = GetUsbDrives();
                ReadOnlyCollection<string> fixedDrives = GetFixedDrives();
                string pathRoot = Path.GetPathRoot(folder);

                foreach (string fixedDrive in fixedDrives)
                {
                    if(StrEq(pathRoot, fixedDrive))
                    {
                        local = true;
                        foreach (string USBDrive in USBDrives)
                        {
                            if(StrEq(pathRoot,USBDrive))
                            {
                                local = false;
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            return local;
        }

        private static ReadOnlyCollection<string> GetFixedDrives()
        {
            List<string> fixedDrives = new List<string>();
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                if (d.DriveType == DriveType.Fixed)
                {
                    // Names come in the form C:\ with a trailing separator, which matches both
                    // Path.GetPathRoot and the entries GetUsbDrives builds.
                    fixedDrives.Add(d.Name);
                }
            }
            return new ReadOnlyCollection<string>(fixedDrives);
        }

        private static bool StrEq(string s1,  string s2)
        {
            bool equal = false;
            // Ordinal comparison ignoring case, so "e:\" and "E:\" are equal.
            if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                equal = true;
            }
            return equal;
        }

        //  This method returns the USB drive root names as a read-only
        //  collection of strings, formatted like E:\

        private static ReadOnlyCollection<string> GetUsbDrives()
        {
            List<string> usbDrives = new List<string>();
            try
            {
                // Three queries lead from USB disk drives to their partitions and then to the
                // logical disks on those partitions.
                string partQuery = "SELECT Caption, DeviceID FROM Win32_DiskDrive WHERE InterfaceType='USB'";

                ManagementObjectSearcher partitions = new ManagementObjectSearcher(partQuery);
                ManagementObjectCollection usbDiskDrives = partitions.Get();

                foreach (ManagementObject diskDrives in usbDiskDrives)
                {
                    partQuery = "ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + diskDrives["DeviceID"]
                            + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition";

                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(partQuery);

                    foreach (ManagementObject usbDevices in searcher.Get())
                    {
                        partQuery = "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" 
                            + usbDevices["DeviceID"]
                            + "'} WHERE AssocClass = Win32_LogicalDiskToPartition";

                        ManagementObjectSearcher searcher2 = new ManagementObjectSearcher(partQuery);

                        foreach (ManagementObject usbDrive in searcher2.Get())
                        {
                            // Logical disk captions have no trailing separator (E:), so one is
                            // appended to match DriveInfo names.
                            usbDrives.Add(usbDrive["CAPTION"].ToString() + "\\");  // add C:\ style drive name
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A WMI failure is only printed, and the drives found so far are returned. If none
                // were found, FolderIsLocal treats every fixed drive as local.
                System.Console.WriteLine(e.Message);
            }
            // return the read only collection of USB drive names
            return new ReadOnlyCollection<string>(usbDrives);
        }



    }
}
