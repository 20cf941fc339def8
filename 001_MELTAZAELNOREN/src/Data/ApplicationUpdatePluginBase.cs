using System;
using System.IO;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Plugins;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Base class for an Application Update Plugin that can be used to update Databases to their version.
    /// It allows to set server and authentication information via Datasource properties and will in the current 
    /// version just be able to perform this update with SQL files as an input.
    /// </summary>
    public abstract class ApplicationUpdatePluginBase : ObPlugin, IApplicationUpdatePlugin
    {
        /// <summary>
        /// Datasource property: Name of the server to connect to
        /// </summary>
        protected string server;
        /// <summary>
        /// Datasource property: Username to connect to server. If empty, integrated security (AD) will be used.
        /// </summary>
        protected string username;
        /// <summary>
        /// Datasource property: Password to connect to server. Will not be used if username is empty.
        /// </summary>
        protected string password;
        /// <summary>
        /// Path to the data folder
        /// </summary>
        protected DirectoryInfo obRootPath;
        /// <summary>
        /// In this implementation: Path to where the SQL update scripts are stored. Path to All User Database settings in extended implementation
        /// to find base name of the update files
        /// </summary>
        protected string scriptsPath;
        /// <summary>
        /// If not null, DB is curently connected. Set to null if no connection needed. Please use Close() to close well
        /// </summary>
        protected SqlConnection dbCon;
        /// <summary>
        /// Provides access to application settings
        /// </summary>
        protected IApplicationSettings appSettings;

        /// <summary>
        /// Overridable function to be more DataSource specific with settings
        /// </summary>
        /// <param name="defaultServer"></param>
        /// <param name="defaultUsername"></param>
        /// <param name="defaultPassword"></param>
        public virtual void DSDatabaseSettings(string defaultServer, string defaultUsername, string defaultPassword)
        {
            server = defaultServer;
            username = defaultUsername;
            password = defaultPassword;
        }

        /// <summary>
        /// Updates the plugin's databases (each through PerformUpdate(dbName)).
        /// </summary>
        public abstract bool PerformUpdate();

        /// <summary>
        /// Whether the plugin's databases need an update (each through IsUpdateRequired(dbName)).
        /// </summary>
        public abstract ApplicationUpdateStatus IsUpdateRequired();

        /// <summary>
        /// The plugin's name (ObPlugin's Name).
        /// </summary>
        public string PluginName
        {
            get { return Name; }
        }

        /// <summary>
        /// Try to update the database from its current version until the latest provided SQL script
        /// </summary>
        /// <param name="dbName">Database to update</param>
        /// <returns>True if update successful, false if not</returns>
        protected bool PerformUpdate(string dbName)
        {
            // Both versions are read before any script runs; currentVersion is refreshed after
            // each script, while the target stays fixed for the whole run.
            string currentVersion = CurrentDBVersion(dbName);
            string highestScriptVersion = HighestScriptVersion(dbName);
            // The file list is taken once, so scripts added to the folder during the update are
            // not seen. If scriptsPath does not exist this throws, unlike the version scans, which
            // treat a missing folder as empty.
            string[] scriptFiles = Directory.GetFiles(scriptsPath);

            // Each pass must move currentVersion forward by at least one script. A pass that finds
            // no script ends the update; that check is what keeps this loop from running forever.
            while (VersionLessThan(currentVersion, highestScriptVersion))
            {
                bool scriptFound = false;

                foreach (string scriptPath in scriptFiles)
                {
                    string scriptFilename = Path.GetFileNameWithoutExtension(scriptPath);
                    // Script file names follow "dbName-fromVersion-toVersion", for example
                    // "Sales-2019.0003-2019.0004.sql". A name without two dashes makes the [1] or
                    // [2] index throw, and nothing here catches it.
                    string[] scriptParts = scriptFilename.Split('-');

                    // The name comparison is case-sensitive, so "sales-..." is never picked up for
                    // "Sales".
                    if (scriptParts[0] != dbName)
                        continue;

                    // if the file does not start at the current version, skip it
                    if (scriptParts[1] != currentVersion)
                        continue;

                    // execute the script, if it fails, we are done here
                    if (ExecuteScript(dbName, scriptPath) == false)
                    {
                        // After a failed script the stored machine setting keeps the last version
                        // that was reached, so a later run resumes from there.
                        AddLogEntry(dbName, "Database update failed. Applications may not work");
                        return false;
                    }

                    // check to see if the database has been updated to the right version, mark the script
                    // as found so that the outer loop goes on
                    currentVersion = CurrentDBVersion(dbName);
                    // The version is saved before it is checked, so the setting always matches the
                    // database, even when the script ended on an unexpected version.
                    appSettings.SetMachineSetting(dbName + "Version", currentVersion, true);
                    // A script must end exactly on the version written in its own name. Otherwise
                    // the chain is broken, and the next lookup by fromVersion could pick the wrong
                    // script.
                    if (scriptParts[2] != currentVersion)
                    {
                        AddLogEntry(dbName, "Current version is " + currentVersion + " but it should be " + scriptParts[2]);
                        return false;
                    }

                    // The foreach keeps going after a match, so a second file that starts at the
                    // new version can run in the same pass. The order follows the directory
                    // listing, not the version order.
                    scriptFound = true;
                }

                // if we don't find a script that will take us the next step, then the update can't go on
                if (scriptFound == false)
                {
                    AddLogEntry(dbName, "Couldn't find a script to run. Current version is " + currentVersion + " and target version is " + highestScriptVersion);
                    return false;
                }
            }

            AddLogEntry(dbName, "Database successfully updated to current");
            return true;
        }

        /// <summary>
        /// Execute a provided script
        /// </summary>
        /// <param name="dbName">Database to run the script on</param>
        /// <param name="scriptPath">Script to execute</param>
        /// <returns>True if script was successful, false if not</returns>
        protected bool ExecuteScript(string dbName, string scriptPath)
        {
            try
            {
                // The reader is never disposed, so the file handle stays open until it is
                // finalized.
                StreamReader sr = new StreamReader(scriptPath);
                string sqlscript = sr.ReadToEnd();

                // connect to database
                if (ConnectDatabase(dbName) == false)
                {
                    AddLogEntry(dbName, "Could not open database connection");
                    return false;
                }

                // SMO's ExecuteNonQuery splits the text on GO separators, which plain SqlCommand
                // cannot do. Major version 9 and above are accepted.
                if (QuerySQLServerVersion() > 8)
                {
                    // use SMO to execute over multiple batches
                    ServerConnection server = new ServerConnection(OpenScriptConnection(dbName));
                    // This local hides the server field. SMO runs on a connection of its own
                    // (Microsoft.Data.SqlClient), opened on the same server and database as dbCon.
                    server.ExecuteNonQuery(sqlscript);
                }
                else
                {
                    // server version 8 or lower can't run the script in SMO mode
                    AddLogEntry(dbName, "SQL Server is too old to run batch scripts in SMO mode");
                    return false;
                }
            }
            catch (Exception null_ex)
            {
                string scriptname = Path.GetFileName(scriptPath);
                AddLogEntry(dbName, "Failed to execute script " + scriptPath);
                AddLogEntry(dbName, null_ex.GetType().Name + ":" + null_ex.Message);
                return false;
            }

            AddLogEntry(dbName, "Successfully executed script " + scriptPath);
            return true;
        }

        /// <summary>
        /// Test if an Update is possible and can be carried out directly without backup.
        /// This function is separated so that an application startup process can request an update 
        /// from an external GUI
        /// </summary>
        /// <param name="dbName">Database to test</param>
        /// <returns>Status of update performed / required on completion</returns>
        protected ApplicationUpdateStatus IsUpdateRequired(string dbName)
        {
            // The stored machine setting is trusted first. The database is only queried when no
            // version has been stored yet.
            string dbVersion = appSettings.GetMachineSetting(dbName + "Version");

            if (string.IsNullOrEmpty(dbVersion))
            {
                try
                {
                    // A failed connection ends the check here, so no fallback version is stored.
                    if (ConnectDatabase(dbName) == false)
                        return ApplicationUpdateStatus.NotPossible;
                    dbVersion = CurrentDBVersion(dbName);
                    appSettings.SetMachineSetting(dbName + "Version", dbVersion, true);
                }
                catch (Exception null_ex)
                {
                    AddLogEntry(dbName, "Exception while checking for updates");
                    AddLogEntry(dbName, null_ex.GetType().Name + ":" + null_ex.Message);
                    return ApplicationUpdateStatus.NotPossible;
                }
            }

            string tarVersion = HighestScriptVersion(dbName);
            string minValidVersion = LowestScriptVersion(dbName);

            // check if the database is up to date
            if (VersionLessThan(dbVersion, tarVersion) == false)
                return ApplicationUpdateStatus.NotRequired;

            // check if possible to update
            if (QuerySQLServerVersion() < 9)
            {
                AddLogEntry(dbName, "Update required, but unsupported version of SQL Server detected");
                return ApplicationUpdateStatus.NotPossible;
            }

            // With no scripts at all, minValidVersion is "9999.9999" and tarVersion is
            // "0000.0000", so the check above has already returned NotRequired.
            if (VersionLessThan(dbVersion, minValidVersion) == true)
            {
                AddLogEntry(dbName, "Update required but not possible. Current version is " + dbVersion + " and needs to be updated to " + tarVersion + " but can't update from versions lower than " + minValidVersion);
                return ApplicationUpdateStatus.NotPossible;
            }
            AddLogEntry(dbName, "Update required and possible. Current version is " + dbVersion + " and will be updated to " + tarVersion);
            return ApplicationUpdateStatus.UpdateNeeded;
        }

        /// <summary>
        /// Get the current database version.
        /// </summary>
        /// <param name="dbName">DB to connect to</param>
        /// <returns>Version number</returns>
        protected virtual string CurrentDBVersion(string dbName)
        {
            // This is the fallback when the version cannot be read. It compares lower than any
            // real script version.
            string version = "0000.0000";

            try
            {
                ConnectDatabase(dbName);
            }
            catch (Exception ex)
            {
                AddLogEntry(dbName, "Exception while connecting to DB");
                AddLogEntry(dbName, ex.GetType().Name + ":" + ex.Message);
                return version;
            }

            try
            {
                SqlCommand selectCommand = new SqlCommand("select name from sys.tables where name='DBConfig'", dbCon);
                // Without a DBConfig table the database counts as unversioned, not as an error.
                if (selectCommand.ExecuteScalar() == null)
                {
                    AddLogEntry(dbName, "No DB version found. Possibly not an EvvoDor database");
                    return "0000.0000";
                }

                SqlCommand getVersion = new SqlCommand("select releaseVersion from DBConfig", dbCon);
                // The cast throws if releaseVersion is not a string; the catch below then returns
                // the fallback. If the table is empty, the fallback is returned as well.
                version = (string)getVersion.ExecuteScalar() ?? "0000.0000";

            }
            catch (Exception ex)
            {
                AddLogEntry(dbName, "Exception while querying current version");
                AddLogEntry(dbName, ex.GetType().Name + ":" + ex.Message);
            }
            return version;
        }


        /// <summary>
        /// Connect to Database and select given dbName
        /// </summary>
        /// <param name="dbName">Database to change to</param>
        /// <returns>true if connection successful, else false</returns>
        protected bool ConnectDatabase(string dbName)
        {
            try
            {
                if (dbCon == null)
                {
                    dbCon = new SqlConnection(GenerateConnectionString());
                }

                if (dbCon.State == System.Data.ConnectionState.Closed)
                {
                    dbCon.Open();
                }

                // The connection is shared by all databases, so every call switches the active
                // database before the connection is used.
                dbCon.ChangeDatabase(dbName);
            }
            catch (Exception ex)
            {
                AddLogEntry(dbName, "Exception while connecting to DB");
                AddLogEntry(dbName, ex.GetType().Name + ":" + ex.Message);
                return false;
            }
            // The connection is left open on purpose; callers reuse it.
            return dbCon.State == System.Data.ConnectionState.Open;
        }

        /// <summary>
        /// A connection for SMO, on the server of the data source properties and the given
        /// database.
        /// </summary>
        private Microsoft.Data.SqlClient.SqlConnection OpenScriptConnection(string dbName)
        {
            Microsoft.Data.SqlClient.SqlConnection scriptCon = new Microsoft.Data.SqlClient.SqlConnection(GenerateConnectionString());
            scriptCon.Open();
            scriptCon.ChangeDatabase(dbName);
            return scriptCon;
        }

        /// <summary>
        /// Query SQL Server Version
        /// </summary>
        /// <returns>SQL Server Version as integer</returns>
        protected int QuerySQLServerVersion()
        {
            // Unlike ConnectDatabase, nothing is caught here, so a connection failure propagates
            // to the caller.
            if (dbCon == null)
            {
                dbCon = new SqlConnection(GenerateConnectionString());
            }

            if (dbCon.State == System.Data.ConnectionState.Closed)
            {
                dbCon.Open();
            }

            SqlCommand dbSoftware = new SqlCommand("SELECT SERVERPROPERTY('productversion')", dbCon);
            string sqlver = (string)dbSoftware.ExecuteScalar();
            // The productversion value looks like "15.0.2000.5", so the major version here is 15.
            return Convert.ToInt32(sqlver.Split('.')[0]);
        }

        /// <summary>
        /// Create a connection string based on data source properties in the class
        /// </summary>
        /// <returns>Connection string</returns>
        private string GenerateConnectionString()
        {
            if (string.IsNullOrEmpty(username))
            {
                // MASTER is only the first database; ConnectDatabase switches away from it.
                return "Server=" + server + ";Database=MASTER;Trusted_Connection=Yes;";
            }
            return "Server=" + server + ";Database=MASTER;Uid=" + username + ";Pwd=" + password + ";";
        }

        /// <summary>
        /// Loop through the list of script files for DB and return the highest version number among them
        /// </summary>
        /// <param name="DBName">Database to check</param>
        /// <returns>Highest target version of the scripts</returns>
        protected string HighestScriptVersion(string DBName)
        {
            string[] scriptFiles = new String[0];
            if (Directory.Exists(scriptsPath))
            {
                scriptFiles = Directory.GetFiles(scriptsPath);
            }

            string highestVersion = "0000.0000";

            foreach (string scriptPath in scriptFiles)
            {
                string scriptFilename = Path.GetFileNameWithoutExtension(scriptPath);
                string[] scriptParts = scriptFilename.Split('-');

                if (scriptParts[0] != DBName)
                    continue;

                // The comparison uses "not less than", so an equal version also replaces the
                // stored one, which changes nothing. Only the toVersion, part [2], is considered.
                if (VersionLessThan(scriptParts[2], highestVersion) == false)
                {
                    highestVersion = scriptParts[2];
                }
            }

            return highestVersion;
        }

        /// <summary>
        /// Scan all available update files to see the lowest update base version than can be updated by one of the provided databases 
        /// </summary>
        /// <param name="DBName">Database to check</param>
        /// <returns>Lowest possible baase version</returns>
        protected string LowestScriptVersion(string DBName)
        {
            string[] scriptFiles = new String[0];
            if (Directory.Exists(scriptsPath))
            {
                scriptFiles = Directory.GetFiles(scriptsPath);
            }

            // This sentinel is returned when no script matches, which makes any database version
            // appear updatable from it.
            string lowestVersion = "9999.9999";

            foreach (string scriptPath in scriptFiles)
            {
                string scriptFilename = Path.GetFileNameWithoutExtension(scriptPath);
                string[] scriptParts = scriptFilename.Split('-');

                if (scriptParts[0] != DBName)
                    continue;

                // Only fromVersions are considered: the oldest version that any script can start
                // from.
                if (VersionLessThan(scriptParts[1], lowestVersion) == true)
                {
                    lowestVersion = scriptParts[1];
                }
            }

            return lowestVersion;
        }

        /// <summary>
        /// Compares two version strings of the format yyyyy.rrrr to see if one is lower than the other
        /// </summary>
        /// <param name="first">First string to compare</param>
        /// <param name="second">Second string to compare</param>
        /// <returns>True if first is lower than second, false otherwise or if a version can't be parsed</returns>
        protected static bool VersionLessThan(string first, string second)
        {
            try
            {
                // A version must be at least 9 characters, "NNNN.NNNN". A shorter string throws
                // ArgumentOutOfRangeException, which this catch does not handle, so it reaches the
                // caller. Character 4 is never checked and is assumed to be the dot.
                int firstyyyy = Int32.Parse(first.Substring(0, 4));
                int secondyyyy = Int32.Parse(second.Substring(0, 4));

                if (firstyyyy < secondyyyy)
                    return true;
                if (firstyyyy > secondyyyy)
                    return false;

                if (Int32.Parse(first.Substring(5, 4)) < Int32.Parse(second.Substring(5, 4)))
                    return true;

                return false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Path to the data folder
        /// </summary>
        public DirectoryInfo ObRootPath { get => obRootPath; set => obRootPath = value; }

        /// <summary>
        /// Add a log entry at the "All User" level to the log file UpdatePlugin.log
        /// 
        /// If this somehow fails, don't allow it to bubble up higher since the update could
        /// and may have not failed.
        /// </summary>
        /// <param name="dbName">Database name to add this log to</param>
        /// <param name="message">Message to add</param>
        protected void AddLogEntry(string dbName, string message)
        {
            try
            {

                // The time is written with the current culture's format.
                File.AppendAllText(Path.Combine(appSettings.PathAllUsers, "UpdatePlugin.log"), DateTime.Now + " " + dbName + ":" + message + Environment.NewLine);
            }
            catch (Exception)
            {

            }
        }
    }
}
