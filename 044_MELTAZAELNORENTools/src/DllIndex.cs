using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Tools
{
    public class DllIndex : IDisposable
    {
        private const string myFile = "IndexLog.txt";
        private const string versionSearchSort = "OriginalFilename DESC, Major DESC, Minor DESC, Build DESC, Private DESC";

        Object thisLock = new Object();

        private string indexFileName;
        private string rootPath;
        DataSet dsIndex;

        // sessionDLLs is a list of dlls we've used in this session
        // it is a cache of DLLs we've found.  Using this list is optional through the use of
        // the flag "UseSessionCache"
        Dictionary<string, string> sessionDLLs = new Dictionary<string, string>();

        // if not NULL, this DataSet contains an XML file that lists DLL names that need to be excluded.
        // the exclusion list overrides all other options.
        // for example, systemweb.dll is in the GAC and a local bin.  If you specify the bin version but the app uses
        // the GAC version, we need to be able to exclude this version numnber from our search and go straight to the GAC
        // version.
        private DataSet exclusionsList;

        #region "Private Members"
        // Disposal indicator
        private bool disposed;

        // set once the background indexing has completed
        private bool indexingFinished;

        // if set, make the index approach look for the latest DLL version rather than trying to match a version
        private bool useLatestDllVersion;

        // if true, keep the files encrypted.  False is useful for debugging.
        private bool doEncrypt;

        // if true, write the index to an actual file.  False is useful for fast exits
        private bool writeIndexToFile;

        // if set, when we find a dll, we look up our own internal exclusion list to see if
        // we should redirect the reference somewhere else.
        private bool useExclusions;

        // if true, we're updating a session cache - the list of DLLs found this session
        private bool useSessionCache;

        private DataView dvDllList;
        #endregion

        #region "Public Members"
        public string IndexFileName
        {
            get { return indexFileName; }
            set { indexFileName = value; }
        }
        public string RootPath
        {
            get { return rootPath; }
            set
            {
                rootPath = value;

                DataTable dllList = this.dsIndex.Tables["DllList"];

                DirectoryInfo folder = new DirectoryInfo(rootPath);
                GetAllAssemblies(folder, dllList);
            }
        }

        public bool DoEncrypt
        {
            get { return doEncrypt; }
            set { doEncrypt = value; }
        }

        public bool UseExclusions
        {
            get { return useExclusions; }
            set { useExclusions = value; }
        }

        public bool UseLatestDllVersion
        {
            get { return useLatestDllVersion; }
            set { useLatestDllVersion = value; }
        }

        public bool UseSessionCache
        {
            get { return useSessionCache; }
            set { useSessionCache = value; }
        }

        public bool WriteIndexToFile
        {
            get { return writeIndexToFile; }
            set { writeIndexToFile = value; }
        }

        public DllIndex()
        {
            this.doEncrypt = true;
            this.dsIndex = InitDllListDataSet();
        }

        #endregion

        #region "DLL Search Algorithms"
        private static DataView TempView(DataTable dt, string originalName)
        {
            DataView version;
            lock (dt.Rows.SyncRoot)
            {
                // Matches on OriginalFilename only, doubling single quotes so a name containing an
                // apostrophe can't break the filter expression. A null name becomes an empty
                // filter value. The view is sorted by versionSearchSort, so row 0 is the highest
                // version of that name.
                string criteria = "OriginalFilename='" + (originalName ?? string.Empty).Replace("'", "''") + "'";
                version = new DataView(dt, criteria, versionSearchSort, DataViewRowState.CurrentRows);
            }
            return version;
        }

        /// <summary>
        /// Builds the five-part key (name, major, minor, build, private) that DataView.Find expects
        /// for a view sorted on versionSearchSort. Missing parts default to 0, so "2.1" becomes {
        /// name, 2, 1, 0, 0 }. Extra parts past the fourth are ignored.
        /// </summary>
        private static object[] SplitVersion(string originalName, string version)
        {
            object[] criteria = null;

            char[] separator = { '.' };
            string[] parts = version.Split(separator);
            if (parts != null)
            {
                criteria = new object[5];
                criteria[0] = originalName;
                criteria[1] = 0;
                criteria[2] = 0;
                criteria[3] = 0;
                criteria[4] = 0;

                // fill in the array with the criteria we're searching on.
                if (parts.Length > 0) 
                    criteria[1] = DBUtilities.ConvertToInt(parts[0]);
                if (parts.Length > 1) 
                    criteria[2] = DBUtilities.ConvertToInt(parts[1]);
                if (parts.Length > 2)
                    criteria[3] = DBUtilities.ConvertToInt(parts[2]);
                if (parts.Length > 3)
                    criteria[4] = DBUtilities.ConvertToInt(parts[3]);

            }
            return criteria;
        }

        private string FindExact(string originalName, string version, DataView dv)
        {
            string fileName = string.Empty;
            object[] criteria = SplitVersion(originalName, version);
            if (criteria != null)
            {
                if (criteria.Length == 5) 
                {
                    // Find compares the key against the view's sort columns in order, so the
                    // criteria order must stay in step with versionSearchSort.
                    int rowIndex = dv.Find(criteria);

                    if (rowIndex >= 0)
                    {
                        fileName = dv[rowIndex]["FileName"].ToString();
                        // The file name is returned even when the file no longer exists on disk;
                        // only an existing file is recorded in the loaded list.
                        if (File.Exists(fileName))
                        {
                            AddToLoadedDllsList(dv[rowIndex]);
                        }
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Falls back in three steps: an exact version, then the next higher version from
        /// FindBestMatch, then the first row of the view, which is the highest version present.
        /// </summary>
        private string FindExactOrBest(string originalName, string version, DataView dv)
        {
            string fileName = FindExact(originalName, version, dv);
            if (fileName.Length == 0)
            {
                if (dv != null && dv.Count > 0)
                {
                    fileName = FindBestMatch(originalName, dv, version);
                    if (fileName.Length == 0)
                    {
                        // last ditch effort - return the first version found, rather than
                        // nothing at all
                        fileName = dv[0]["FileName"].ToString();
                    }
                }
            }
            else if (OBFileUtilities.SDTSLoggingActive)
            {
                OBFileUtilities.WriteSDTSLog("DLLIndex", "Exact DLL: " + originalName + " " + version + " " + fileName);
            }
            return fileName;
        }

        /**
         * if the major, minor, build and private are not the same, we'll find
         * the next version higher than we're looking for.
         */
        string FindBestMatch(string originalName, DataView dv, string version)
        {
            bool foundIt = false;
            int index = 0;

            object[] criteria = SplitVersion(string.Empty, version);
            if (criteria != null)
            {
                int major = 0, minor = 0, build = 0, priv = 0;
                if (criteria.Length == 5)
                {
                    major = DBUtilities.ConvertToInt(criteria[1]);
                    minor = DBUtilities.ConvertToInt(criteria[2]);
                    build = DBUtilities.ConvertToInt(criteria[3]);
                    priv = DBUtilities.ConvertToInt(criteria[4]);

                    for (int i = (dv.Count - 1); i >= 0; i--)
                    {
                        DataRowView currRow = dv[i];

                        int versionCandidateMajor = DBUtilities.ConvertToInt(currRow["Major"]);
                        int versionCandidateMinor = DBUtilities.ConvertToInt(currRow["Minor"]);
                        int versionCandidateBuild = DBUtilities.ConvertToInt(currRow["Build"]);
                        int versionCandidatePrivate = DBUtilities.ConvertToInt(currRow["Private"]);
                        if (major == versionCandidateMajor &&
                            minor == versionCandidateMinor &&
                            build == versionCandidateBuild &&
                            priv == versionCandidatePrivate)
                        {
                            foundIt = true;
                            index = i;
                            break;
                        }

                        // can find at least the right major
                        if (major == versionCandidateMajor &&
                            minor == versionCandidateMinor &&
                            build == versionCandidateBuild &&
                            priv < versionCandidatePrivate)
                        {
                            foundIt = true;
                            index = i;
                            break;
                        }

                        // can find at least the right major
                        if (major == versionCandidateMajor &&
                            minor == versionCandidateMinor &&
                            build < versionCandidateBuild)
                        {
                            foundIt = true;
                            index = i;
                            break;
                        }

                        // can find at least the right major
                        if (major == versionCandidateMajor &&
                            minor < versionCandidateMinor)
                        {
                            foundIt = true;
                            index = i;
                            break;
                        }

                        // can find at least the right major
                        if (major < versionCandidateMajor)
                        {
                            foundIt = true;
                            index = i;
                            break;
                        }

                    }
                }
            }


            // When nothing matches, index stays 0, so the row read here is the highest version.
            // foundIt is still false, and the caller treats the result as a fallback.
            string foundFileName = dv[index]["FileName"].ToString();
            string foundFileVersion = dv[index]["FileVersion"].ToString();

            if (foundIt)
            {
                // Looks the matched version up again by its Major to Private columns so that the
                // row also gets added to the loaded list.
                foundFileName = FindExact(originalName, dv[index]["Major"] + "." + dv[index]["Minor"] + "." + dv[index]["Build"] + "." + dv[index]["Private"], dv);
            }

            LogFindBestMatch(foundIt, dv, originalName, version, foundFileVersion, foundFileName, index);
            return foundFileName;
        }

        private static void LogFindBestMatch(bool bestMatchFound, DataView dv, string originalName, string version, string versionFound, string fileName, int rowIndex)
        {
            if (OBFileUtilities.SDTSLoggingActive)
            {
                if (bestMatchFound)
                {
                    OBFileUtilities.WriteSDTSLog("DLLIndex", "Looking for: " + originalName + " " + version + " - Best Found: " + versionFound + " " + fileName);
                }
                else
                {
                    // With no match, FindBestMatch reports row 0, so the log names that version as
                    // the fallback.
                    versionFound = dv[0]["FileVersion"].ToString();
                    OBFileUtilities.WriteSDTSLog("DLLIndex", "Looking for: " + originalName + " " + version + " - No ideal match found, falling back to: " + versionFound + " " + fileName);
                }
            }
        }


        private string FindLatest(string originalName, DataView dv)
        {
            string fileName = string.Empty;
            // the first row is the highest version
            if (dv.Count > 0)
            {
                fileName = dv[0]["FileName"].ToString();
                // add it to the loaded dlls list
                AddToLoadedDllsList(dv[0]);

                if (OBFileUtilities.SDTSLoggingActive)
                {
                    string foundVersion = dv[0]["FileVersion"].ToString();
                    OBFileUtilities.WriteSDTSLog("DLLIndex", "Latest DLL: " + originalName + " " + foundVersion + " " + fileName);
                }
            }
            return fileName;
        }

        // the estimated priority for finding a DLL is:
        // 1. find it in the priority DLLs list
        // 2. find it in the loaded DLLs list
        // 3. find it in the exclusions list (if necessary)
        // 4. find it in the list of session DLLs (if we're using a session cache)
        // 5. find it in the grand index.
        public string GetFileName(string originalName, string version)
        {
            // A single lock serialises every lookup, because the loaded list, the session cache
            // and the shared DllList view are all read and written in here.
            lock (thisLock)
            {
                // The version mapping has to be applied before any list is searched, so that every
                // tier looks for the redirected version.
                version = OSEngineVersionCheat(originalName, version);

                string name = FindInPriorityDllsList(originalName, version);

                if (string.IsNullOrEmpty(name))
                {
                    // if it is empty - the immediate search failed - search the loaded dlls list
                    name = FindInLoadedDllsList(originalName, version);
                    if (string.IsNullOrEmpty(name))
                    {
                        // if it is empty - the immediate search failed.  Search the index in a temp index (we're still indexing)
                        // the indexing priority so that we give preference to any DLLs found in the bin (noted by the session
                        // cache and by the exclusions list)
                        if (this.indexingFinished == false)
                        {
                            // give it a break while indexing is still in progress.
                            // we'll lose our cache and our exclusions, so we'll get the dll
                            // we'd have gotten if we switched off the cache and exclusions

                            OBFileUtilities.WriteSDTSLog("DLL Index", "Indexing not completed - searching source DLL List instead");

                            name = GetFileNameFromTempIndex(originalName, version);
                        }
                        else
                        {
                            bool foundInCache = false;
                            if (this.useExclusions == true && this.exclusionsList != null)
                            {
                                // this should be fairly fast, because if the exclusions list is there, it's a really small file
                                name = FindInExclusionList(originalName);
                            }

                            // When the session cache is on and holds an entry for this name, that
                            // entry is used unless the exclusion list already gave a result.
                            if (this.useSessionCache == true && this.sessionDLLs != null)
                            {
                                string cachedName = FindInSessionCache(originalName);
                                if (string.IsNullOrEmpty(cachedName) == false)
                                {
                                    foundInCache = true;
                                    if (string.IsNullOrEmpty(name))
                                    {
                                        name = cachedName;
                                    }
                                }
                            }

                            // if it is empty - the immediate search failed.  Search the index
                            if (string.IsNullOrEmpty(name))
                            {
                                name = FindInIndex(originalName, version);
                            }

                            if (name.Length == 0)
                            {
                                OBFileUtilities.WriteSDTSLog("DLLIndex", "Not found: " + originalName + " " + version);
                            }
                            else
                            {
                                // An entry that came from the cache is not added again, because
                                // Dictionary.Add would throw on a duplicate key.
                                AddToSessionCache(originalName, name, foundInCache);
                            }
                        }
                    }
                }

                // if, at this point, we haven't found it, it isn't fatal.
                // it could be a GAC assembly or in the path somewhere.  We'll let
                // the subsequent probing methods probe for it.
                return name;
            }
        }

        private static bool StrEq(string s1, string s2)
        {
            bool equal = false;
            if (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                equal = true;
            }
            return equal;
        }

        private string OSEngineVersionCheat(string originalName, string version)
        {
            string newVersion = version;
            // A request for osEngine.dll 1.12.3818.19751 is redirected to version 1.12.3798.19333.
            // We must override the major/minor/build/private numbers here.
            if (StrEq(originalName, "osEngine.dll") && StrEq(version, "1.12.3818.19751"))
            {
                newVersion = "1.12.3798.19333";
                OBFileUtilities.WriteSDTSLog("DLLIndex", "Special Version Mapping: osEngine.dll " + version + " -> " + newVersion);
            }
            return newVersion;
        }
        #endregion

        #region "Indexing Methods"
        private static DataSet InitDllListDataSet()
        {
            DataSet ds = new DataSet();
            ds.Locale = System.Globalization.CultureInfo.InvariantCulture;

			// The embedded XML supplies the table schema (DllList, VersionList, LoadedDllsList,
			// TmpVersionList). If the resource is missing, the DataSet has no tables and later
			// table lookups return null.
			LoadEmbeddedResource(Assembly.GetExecutingAssembly(), "MELTAZA.ELNOREN.Tools.DllIndex.xml", ds);

            return ds;
        }

        private static void LoadEmbeddedResource(Assembly execAssembly, string resourceName, DataSet ds)
        {
            try
            {
                Stream resStream = execAssembly.GetManifestResourceStream(resourceName);
                if (resStream != null)
                {
                    StreamReader sr = new StreamReader(resStream);
                 
                    ds.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
                    // Auto mode uses the schema embedded in the resource, so the column types come
                    // from it.
                    ds.ReadXml(sr, XmlReadMode.Auto);
                    ds.AcceptChanges();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private static void StoreAssemblyInfo(DataTable dt, DataRowView dll)
        {
            string fullPath = dll["FullPath"] as string;
            if (fullPath != null)
            {
                FileVersionInfo fileVersionInfo = GetFileVersionInfo(fullPath);
                if (fileVersionInfo != null)
                {
                    DataRow row;
                    // The table is locked only while the row is built and added, because lookups
                    // may create views over the same table from another thread.
                    lock (dt.Rows.SyncRoot)
                    {
                        row = dt.NewRow();
                        row["FileName"] = fileVersionInfo.FileName;
                        // The key comes from the actual file name on disk, not from the version
                        // resource's OriginalFilename field, so a renamed copy is indexed under
                        // its new name.
                        row["OriginalFilename"] = Path.GetFileName(fileVersionInfo.FileName);
                        row["Major"] = fileVersionInfo.FileMajorPart;
                        row["Minor"] = fileVersionInfo.FileMinorPart;
                        row["Build"] = fileVersionInfo.FileBuildPart;
                        row["Private"] = fileVersionInfo.FilePrivatePart;
                        row["FileVersion"] = fileVersionInfo.FileVersion;
                        dt.Rows.Add(row);
                    }
                }
            }
        }

        private static FileVersionInfo GetFileVersionInfo(String fullName)
        {
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(fullName);
            // Files with no version resource, such as some native DLLs, are dropped rather than
            // being indexed with an empty version.
            if (fvi == null || fvi.FileVersion == null)
            {
                fvi = null;
            }

            return fvi;
        }

        private static void GetAllAssemblies(DirectoryInfo dir, DataTable dlls)
        {

            try
            {
                /**
                 * first, get the DLLs from the specified folder
                 */
                FileInfo[] files = dir.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
                foreach (FileInfo file in files)
                {
                    DllsAdd(dlls, file);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                OBFileUtilities.WriteSDTSLog("DLL Index","Unauthorized Access Exception" + " - " + e.Message);
                return;
            }

            /**
            * now, get all child directories and repeat the process above
            */
            DirectoryInfo[] dirCopy = dir.GetDirectories("*", SearchOption.TopDirectoryOnly);

            foreach (DirectoryInfo copySubDir in dirCopy)
            {
                GetAllAssemblies(copySubDir, dlls);
            }
        }

        
        /**
         * write each DLL to the list of DLLs.
         */
        private static void DllsAdd(DataTable dlls, FileInfo file)
        {
            DataRow row = dlls.NewRow();
            // DllList is keyed on the bare file name, such as "a.dll", which is what the
            // temp-index lookup searches by.
            row["FileName"] = file.Name;
            row["FullPath"] = file.FullName;
            dlls.Rows.Add(row);
        } // private void DllsAdd

        private void AddToLoadedDllsList(DataRowView foundDll)
        {
            DataTable loadDlls = this.dsIndex.Tables["LoadedDllsList"];
            DataRow row;
            lock (loadDlls.Rows.SyncRoot)
            {

                row = loadDlls.NewRow();
                row["OriginalFilename"] = foundDll["OriginalFilename"];
                row["Major"] = foundDll["Major"];
                row["Minor"] = foundDll["Minor"];
                row["Build"] = foundDll["Build"];
                row["Private"] = foundDll["Private"];
                row["FileName"] = foundDll["FileName"];
                row["FileVersion"] = foundDll["FileVersion"];
                loadDlls.Rows.Add(row);

                // Changes are accepted immediately, so the new row counts as a current row for
                // later views.
                loadDlls.AcceptChanges();
            }
        }

        private string FindInPriorityDllsList(string originalName, string version)
        {
            string fileName = string.Empty;
            if (PriorityDlls.Dlls != null)
            {
                DataView initialDlls;
                // The shared priority table is locked for the whole lookup, so the configuration
                // can't change while a view is open over it.
                lock (PriorityDlls.Dlls)
                {
                    initialDlls = TempView(PriorityDlls.Dlls, originalName);
                    fileName = FindExactOrBest(originalName, version, initialDlls);

                    fileName = CheckFile(fileName);
                }
            }
            return fileName;
        }

        private string CheckFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) == false)
            {
                string pathPart = Path.GetDirectoryName(fileName);
                // A bare name in the priority list resolves against PriorityDlls.DataStationBin. A
                // name that doesn't exist there yields empty, so the search moves on to the next
                // tier.
                if (pathPart.Length == 0)
                {
                    // add our path
                    string priorityPath = Path.Combine(PriorityDlls.DataStationBin, fileName);
                    if (File.Exists(priorityPath) == true)
                    {
                        OBFileUtilities.WriteSDTSLog("DLLIndex", "Using priority dll: " + priorityPath);
                        fileName = priorityPath;
                    }
                    else
                    {
                        // can't find it - so we can't use it - return nothing
                        fileName = string.Empty;
                    }
                }
                else
                {
                    // we have a full path in the fileName - check to see if it exists.
                    if (File.Exists(fileName))
                    {
                        // it is there - so we can use it - no changes
                        OBFileUtilities.WriteSDTSLog("DLLIndex", "Using priority dll: " + fileName);
                    }
                    else
                    {
                        // can't find it - so we can't use it - return nothing
                        OBFileUtilities.WriteSDTSLog("DLLIndex", "Priority dll not found: " + fileName);
                        fileName = string.Empty;
                    }
                }
            }
            return fileName;
        }

        private string FindInLoadedDllsList(string originalName, string version)
        {
            string fileName = string.Empty;

            DataTable loadedDlls = this.dsIndex.Tables["LoadedDllsList"];
            if (loadedDlls.Rows.Count > 0)
            {
                DataView dllsTemp = TempView(loadedDlls, originalName);

                // Only exact versions are taken from the loaded list. Anything else falls through
                // to the index, so that it can pick a higher version.
                if (dllsTemp.Count > 0)
                {
                        fileName = FindExact(originalName, version, dllsTemp);
                }
            }
            return fileName;
        }

        private DataView DllListView()
        {
            // The view is created once and reused. Its sort on FileName is what FindRows depends
            // on.
            if (this.dvDllList == null)
            {
				DataTable dllList = this.dsIndex.Tables["DllList"];
				lock (dllList.Rows.SyncRoot)
				{
					DataTable dtDllList = this.dsIndex.Tables["DllList"];
					this.dvDllList = new DataView(dtDllList);
					dvDllList.Sort = "FileName";
				}
            }
            return this.dvDllList;
        }

        private DataRowView[] FindInDllList(string originalName)
        {
            /**
             * Find in the index.  The index is in a DataView, with a sort index on the FileName column.
             */
            DataRowView[] rows = null;
            DataView dvDllList = DllListView();

            lock (dvDllList)
            {
                if (!String.IsNullOrEmpty(dvDllList.Sort))
                {
                    try
                    {
                        // FindRows throws ArgumentException when the key doesn't fit the sort.
                        // That is reported as no rows.
                        rows = dvDllList.FindRows(originalName);
                    }
                    catch (ArgumentException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
            }
            return rows;
        }

        private string FindInExclusionList(string originalName)
        {
            string fileName = string.Empty;

            // This needs the primary key on OriginalFileName that LoadIndex sets. Without it,
            // Rows.Find throws.
            DataRow exclusionRow = this.exclusionsList.Tables[0].Rows.Find(originalName);
            if (exclusionRow != null)
            {
                fileName = exclusionRow["Path"].ToString();

                // if it isn't rooted, we need to translate it into a full path
                if (!Path.IsPathRooted(fileName))
                {
                    // A relative exclusion path is resolved against the entry assembly's folder.
                    fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), fileName);
                    fileName = Path.GetFullPath(fileName);
                }
            }

            return fileName;
        }

        private string FindInIndex(string originalName, string version)
        {
            string fileName = string.Empty;
            /**
            * Find in the index.  The index is in a DataView, filtered on the originalName.
            */

            DataView dvVersions = TempView(dsIndex.Tables["VersionList"], originalName);

            lock (dvVersions)
            {
                if (this.useLatestDllVersion)
                {
                    fileName = FindLatest(originalName, dvVersions);
                }
                else
                {
                    fileName = FindExactOrBest(originalName, version, dvVersions);
                }
            }
            return fileName;
        }

        private string FindInSessionCache(string originalName)
        {
            string cachedFileName = string.Empty;
            // An empty cached path is treated as a miss.
            if (this.sessionDLLs.ContainsKey(originalName))
            {
                // get the entry
                string lastUsedPath = (string)this.sessionDLLs[originalName];
                if (!string.IsNullOrEmpty(lastUsedPath))
                {
                    cachedFileName = lastUsedPath;
                }
            }
            return cachedFileName;
        }

        /**
         * indexing whilst we're indexing - we have to go to our temp index.
         * can't store things in the session cache, or set preferences based on exclusions, etc.
         */
        private string GetFileNameFromTempIndex(string originalName, string version)
        {
            string fileName = string.Empty;
            /**
             * Find in the index.  The index is in a DataView, with a sort index on the FileName column.
             */

            DataRowView[] indexedRows = FindInDllList(originalName);
            if (indexedRows != null && indexedRows.Length > 0)
            {
                // make a temp versionlist
                DataTable dtVersions = ClearTable("TmpVersionList");

                foreach (DataRowView row in indexedRows)
                {
                    // store the info in the versioninfo temp table
                    StoreAssemblyInfo(dtVersions, row);
                }

                // select exactly
                DataView dvVersions = TempView(dtVersions, originalName);

                if (this.UseLatestDllVersion == true)
                {
                    fileName = FindLatest(originalName, dvVersions);
                }
                else
                {
                    fileName = FindExactOrBest(originalName, version, dvVersions);
                }
            }

            return fileName;
        }

        private DataTable ClearTable(string tableName)
        {
            DataTable tb = null;
            if ((this.dsIndex != null) && (this.dsIndex.Tables.Contains(tableName)))
            {
                // get rid of the existing records
                tb = this.dsIndex.Tables[tableName];
                try
                {
                    lock (tb.Rows.SyncRoot)
                    {
                        tb.Clear();
                    }
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine(e.Message);
                }
                catch (NullReferenceException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            return tb;
        }

        /**
         * Main search method
         */
        public void DoIndex()
        {
            try
            {
                OBFileUtilities.WriteSDTSLog("DLLIndex", "DLL Indexing Started");
                // The priority configuration loads before the scan starts, so priority lookups can
                // work during indexing.
                PriorityDlls.LoadPriorityDllsConfig();

                SearchDlls();

                if (this.writeIndexToFile == true)
                {
                    SaveIndexFile(this.indexFileName, this.dsIndex);
                }

                OBFileUtilities.WriteSDTSLog("DLLIndex", "DLL Indexing Finished");
            }
            catch (Exception e)
            {
                OBFileUtilities.WriteSDTSLog("DLLIndex", "Exception thrown during indexing: " + e.Message);
            }
            finally
            {
                // This is set even if indexing failed, so callers stop using the temp index. A
                // partial VersionList then becomes the main index.
                this.indexingFinished = true;
                this.OnIndexFinished();
            }
        }

        private void SearchDlls()
        {
            /*
             * Store the version information of every DLL in the list.
             */
            DataView dvDllList = DllListView();
            DataTable dtVersions = this.dsIndex.Tables["VersionList"];

            foreach (DataRowView row in dvDllList)
            {
                // store the info in the versioninfo table
                StoreAssemblyInfo(dtVersions, row);
            }
        }

        public DataSet LoadIndex()
        {
            /*
             * Load the index and return the DataSet.
             */

            if (File.Exists(this.indexFileName))
            {
                /**
                 * Get rid of what we have;
                 */
                if (this.dsIndex != null)
                {
                    // The DataSet is replaced, so the cached dvDllList still points at the old
                    // table.
                    this.dsIndex.Clear();
                    this.dsIndex.Dispose();
                    this.dsIndex = null;
                }

                /**
                 * Create a new one;
                 */

                this.dsIndex = new DataSet();
                this.dsIndex.Locale = System.Globalization.CultureInfo.InvariantCulture;
                if (this.doEncrypt)
                {
                    Byte[] contents;
                    String tmpXml;

                    contents = File.ReadAllBytes(this.indexFileName);
                    // The encrypted form is the XML text as a whole, mirroring SaveIndexFile.
                    tmpXml = EncryptTextFile.DecryptString(contents);

                    StringReader tmpStream = new StringReader(tmpXml);

                    this.dsIndex.ReadXml(tmpStream, XmlReadMode.ReadSchema);
                }
                else
                {
                    this.dsIndex.ReadXml(this.indexFileName, XmlReadMode.ReadSchema);
                }

                if (this.useExclusions == true)
                {
                    // read the exclusions, too.
                    string fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "exclusions.xml");
                    if (File.Exists(fileName))
                    {
                        this.exclusionsList = new DataSet();
                        this.exclusionsList.Locale = System.Globalization.CultureInfo.InvariantCulture;
                        this.exclusionsList.ReadXml(fileName);
                        // The key makes exclusion lookups a case-sensitive exact match on
                        // OriginalFileName.
                        this.exclusionsList.Tables[0].PrimaryKey = new DataColumn[1] { this.exclusionsList.Tables[0].Columns["OriginalFileName"] };
                    }
                }
            }

            return this.dsIndex;
        }

        public void SaveIndexFile(string fileName, DataSet dsIndex)
        {
            try
            {
                if (this.doEncrypt == true)
                {
                    StringBuilder tmpXml = new StringBuilder();
                    StringWriter tmpStream = new StringWriter(tmpXml, System.Globalization.CultureInfo.InvariantCulture);
                    dsIndex.WriteXml(tmpStream, XmlWriteMode.WriteSchema);

                    Byte[] contents = EncryptTextFile.EncryptString(tmpXml.ToString());

                    using (FileStream fs = File.Create(fileName))
                    {
                        fs.Write(contents, 0, contents.Length);
                        fs.Close();
                    }
                }
                else
                {
                    dsIndex.WriteXml(fileName, XmlWriteMode.WriteSchema);
                }
            }
            catch (Exception e)
            {
                // A failed save only shows a message box. It does not stop indexing.
                MessageBox.Show(e.Message);
            }
        }

        #endregion

        #region "Cache methods"

        public void ClearSessionCache()
        {
            this.sessionDLLs.Clear();
        }

        private void AddToSessionCache(string originalName, string fileName, bool foundInCache)
        {
            // This keeps the first path seen per name until ClearSessionCache runs.
            if (this.useSessionCache == true && foundInCache == false)
            {
                this.sessionDLLs.Add(originalName, fileName);
            }
        }
        #endregion

        #region "Events"
        private EventHandler<DllIndexFinishedEventArgs> IndexFinished;

        public event EventHandler<DllIndexFinishedEventArgs> DllIndexFinished
        {
            add
            {
                IndexFinished += value;
            }
            remove
            {
                IndexFinished -= value;
            }
        }

        private void OnIndexFinished()
        {
            if (IndexFinished != null)
            {
                DllIndexFinishedEventArgs e = new DllIndexFinishedEventArgs(this.indexingFinished);
                IndexFinished(this, e);
            }
        }
        #endregion

        #region "File Version Handlers"

        private static string FileVersion(FileVersionInfo fvi)
        {
            string fileVersion = string.Empty;
            if (fvi != null)
            {
                if (fvi.FileVersion != null)
                {
                    // we need to get the version in the form of A.B.C.D, which, in this particular case, is stored in the file version as 
                    // A, B, C, D
                    fileVersion = Regex.Replace(fvi.FileVersion, @",\s*", ".");
                }
            }
            return fileVersion;
        }
        #endregion

        #region "IDisposable Members"
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only managed resources are released. Calls made after disposal reach a null dsIndex and
        /// throw.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the resource.  
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Explicitly set root references to null to expressly tell the GarbageCollector   
                    // that the resources have been disposed of and its ok to release the memory   
                    // allocated for them.  
                    // call managed dispose here  
                    if (this.dsIndex != null)
                    {
                        dsIndex.Dispose();
                        dsIndex = null;
                    }

                    if (this.exclusionsList != null)
                    {
                        exclusionsList.Dispose();
                        exclusionsList = null;
                    }
                    if (this.dvDllList != null)
                    {
                        dvDllList.Dispose();
                        dvDllList = null;
                    }
                }

                disposed = true;
            }
        }
        #endregion
    }

    #region "Helper Classes"
    /*
     * Provides arguments to the IndexFinished event.
     */
    public class DllIndexFinishedEventArgs : EventArgs
    {
        private bool indexFinished;

        public DllIndexFinishedEventArgs(bool indexFinished)
		{
            this.indexFinished = indexFinished;
		}

        public DllIndexFinishedEventArgs()
        {
        }

        public bool IndexingFinished
        {
            get { return indexFinished; }
        }
    }
    #endregion
}
