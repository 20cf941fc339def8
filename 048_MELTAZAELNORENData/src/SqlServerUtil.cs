namespace MELTAZA.ELNOREN.Data
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;

    /// <summary>
    /// Percent complete arguments for database backup.
    /// </summary>
    public class PercentCompleteArgs : EventArgs
    {
        private int percent;

        /// <summary>
        /// Initializes a new instance of the <see cref="PercentCompleteArgs"/> class.
        /// </summary>
        /// <param name="percent">percent completed value.</param>
        public PercentCompleteArgs(int percent)
        {
            this.percent = percent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PercentCompleteArgs"/> class.
        /// </summary>
        public PercentCompleteArgs()
        {
            this.percent = 0;
        }

        /// <summary>
        /// Gets or sets percent of backup file that has been restored.
        /// </summary>
        public int Percent
        {
            get
            {
                return this.percent;
            }

            set
            {
                this.percent = value;
            }
        }
    }

    /// <summary>
    /// Delegate that includes a data table of visible servers.
    /// </summary>
    /// <param name="visibleServers">list of visible servers</param>
    public delegate void OnServersFound(DataTable visibleServers);

    /// <summary>
    /// Utility class for SQL server connection. In this class we segregate contact points with the SQL server.
    /// </summary>
    public class SqlServerUtil : IDisposable
    {
        private bool disposed;
        private SqlConnection conn;
        private string lastErrorMessage;
        private EventHandler<PercentCompleteArgs> updateBackupProgress;
        private OnServersFound serversEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerUtil"/> class.  
        /// </summary>
        public SqlServerUtil()
        {
            this.lastErrorMessage = string.Empty;
            this.conn = null;
            this.disposed = false;
        }

        /// <summary>
        /// Gets a value indicating whether the SqlConnection<see cref="SqlConnection"/> is opened.
        /// </summary>
        public bool ConnectionOpen
        {
            get
            {
                bool connectionOpen = false;
                if (this.conn != null && this.conn.State == ConnectionState.Open)
                {
                    connectionOpen = true;
                }

                return connectionOpen;
            }
        }

        /// <summary>
        /// Gets or sets the SqlConnection<see cref="SqlConnection"/> connection to the sql server.
        /// </summary>
        public SqlConnection ServerConnection
        {
            get
            {
                return this.conn;
            }

            set
            {
                this.conn = value;
            }
        }

        /// <summary>
        /// Gets or sets last error caught.
        /// </summary>
        public string LastError
        {
            get
            {
                return this.lastErrorMessage;
            }

            set
            {
                this.lastErrorMessage = value;
            }
        }

        /// <summary>
        /// Event that measures the percentage of backup that is completed - in this case restore from backup file.
        /// </summary>
        public event EventHandler<PercentCompleteArgs> PercentCompleted
        {
            add
            {
                // add and remove are locked so that concurrent subscriptions cannot lose a handler
                // while the delegate is being combined.
                lock (this)
                {
                    this.updateBackupProgress = (EventHandler<PercentCompleteArgs>)System.Delegate.Combine(this.updateBackupProgress, value);
                }
            }

            remove
            {
                lock (this)
                {
                    this.updateBackupProgress = (EventHandler<PercentCompleteArgs>)System.Delegate.Remove(this.updateBackupProgress, value);
                }
            }
        }

        /// <summary>
        /// Event to indicate the servers have been found - asynchronous call.
        /// </summary>
        public event OnServersFound ServersFound
        {
            add
            {
                lock (this)
                {
                    this.serversEvent = (OnServersFound)System.Delegate.Combine(this.serversEvent, value);
                }
            }

            remove
            {
                lock (this)
                {
                    this.serversEvent = (OnServersFound)System.Delegate.Remove(this.serversEvent, value);
                }
            }
        }

        /// <summary>
        /// Add the user to the database.
        /// </summary>
        /// <param name="serverConnection">server connection</param>
        /// <param name="loginName">login of user</param>
        /// <param name="userName">name of user</param>
        /// <param name="databaseName">database to access</param>
        /// <returns>true is added, false otherwise</returns>
        public static bool AddDatabaseUser(SqlConnection serverConnection, string loginName, string userName, string databaseName)
        {
            bool userAdded = false;
            // This Server is built on serverConnection, so it uses that connection's credentials.
            Server srv = new Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(serverConnection.ConnectionString)));
            // The database must exist. A missing name gives a null db, and the next line throws
            // outside the try.
            Database db = srv.Databases[databaseName];
            if (!db.Users.Contains(loginName))
            {
                User us = new User(db, userName);
                us.Login = loginName;
                try
                {
                    us.Create();
                    // If Create succeeds but AddToRole fails, the user stays in the database while
                    // the method returns false.
                    us.AddToRole("db_owner");
                    userAdded = true;
                }
                catch (FailedOperationException ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
            }

            return userAdded;
        }

        /// <summary>
        /// Adds server login
        /// </summary>
        /// <param name="serverConnection">server connection</param>
        /// <param name="loginName">login name</param>
        /// <param name="loginPwd">password for login</param>
        /// <param name="defaultDatabase">database to default to</param>
        /// <returns>true if added, false if not</returns>
        public static bool AddServerLogin(SqlConnection serverConnection, string loginName, string loginPwd, string defaultDatabase)
        {
            bool added = false;
            ServerConnection sc = new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(serverConnection.ConnectionString));
            Server srv = new Server(sc);
            LoginCollection lcoll = srv.Logins;
            // An existing login returns false without changing the existing login.
            if (!lcoll.Contains(loginName))
            {
                Login newLogin = new Login(srv, loginName);
                newLogin.LoginType = LoginType.SqlLogin;
                newLogin.DefaultDatabase = defaultDatabase;
                try
                {
                    newLogin.Create(loginPwd);
                    added = true;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    return false;
                }
            }

            return added;
        }

        /// <summary>
        /// Gets the data base files for the specified database.
        /// </summary>
        /// <param name="srv">The server to connect to.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>A list of files</returns>
        public static System.Collections.Generic.List<string> DataBasesFiles(Server srv, string databaseName)
        {
            System.Collections.Generic.List<string> files = null;

            // Returns null when the database is absent and an empty list when it has no files, so
            // callers must handle both.
            if (srv.Databases.Contains(databaseName))
            {
                files = new System.Collections.Generic.List<string>();
                Database db = srv.Databases[databaseName];
                // Only files of the default filegroup are listed. Data files in other filegroups
                // are left out.
                string defaultGroup = db.DefaultFileGroup;
                FileGroup defaultFileGroup = db.FileGroups[defaultGroup];
                foreach (DataFile file in defaultFileGroup.Files)
                {
                    files.Add(file.FileName);
                }
            }

            return files;
        }

        /// <summary>
        /// Gets the data base log files for the specified database.
        /// </summary>
        /// <param name="srv">The server to connect to.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>A list of files.</returns>
        public static System.Collections.Generic.List<string> DataBasesLogFiles(Server srv, string databaseName)
        {
            System.Collections.Generic.List<string> files = null;

            if (srv.Databases.Contains(databaseName))
            {
                files = new System.Collections.Generic.List<string>();
                Database db = srv.Databases[databaseName];
                foreach (LogFile file in db.LogFiles)
                {
                    files.Add(file.FileName);
                }
            }

            return files;
        }

        /// <summary>
        /// Databases the primary file path.
        /// </summary>
        /// <param name="srv">The SRV.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>the file path.</returns>
        public static string DataBasesPrimaryFilePath(Server srv, string databaseName)
        {
            string primaryFilePath = string.Empty;
            if (srv.Databases.Contains(databaseName))
            {
                // Returns an empty string when the database does not exist.
                Database db = srv.Databases[databaseName];
                primaryFilePath = db.PrimaryFilePath;
            }

            return primaryFilePath;
        }

        /// <summary>
        /// Deletes the user from the database
        /// </summary>
        /// <param name="serverConnection">server connection name</param>
        /// <param name="userName">name of user</param>
        /// <param name="databaseName">name of database</param>
        /// <returns>true if the user deleted, false otherwise.</returns>
        public static bool DeleteDatabaseUser(SqlConnection serverConnection, string userName, string databaseName)
        {
            bool userDeleted = false;
            Server srv = new Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(serverConnection.ConnectionString)));
            // Returns false when the database or the user is missing, as well as when the drop
            // fails.
            if (srv.Databases.Contains(databaseName))
            {
                Database db = srv.Databases[databaseName];
                if (db.Users.Contains(userName))
                {
                    try
                    {
                        db.Users[userName].Drop();
                        userDeleted = true;
                    }
                    catch (FailedOperationException ex)
                    {
                        System.Console.WriteLine(ex.Message);
                    }
                }
            }

            return userDeleted;
        }

        /// <summary>
        /// Drops the database from the server if it exists.
        /// </summary>
        /// <param name="srv">server to connect to</param>
        /// <param name="databaseName">name of database</param>
        /// <returns>true if the database is gone, false otherwise.</returns>
        private static bool DropDatabase(Server srv, string databaseName)
        {
            bool dropped = false;
            try
            {
                if (srv != null)
                {
                    if (srv.Databases.Contains(databaseName))
                    {
                        srv.Databases[databaseName].Drop();
                    }

                    // This reports true whenever the server is not null, even if the database
                    // never existed. A restore into a new name therefore still goes ahead. A null
                    // server, or a failed drop, returns false.
                    dropped = true;
                }
            }
            catch (FailedOperationException ex)
            {
                // A drop failure goes only to the console. LastError stays empty, so
                // RestoreDatabase returns false with no message.
                System.Console.WriteLine(ex.Message);
            }

            return dropped;
        }

        /// <summary>
        /// Gets the active connections for the database.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <returns>The table of values</returns>
        public static DataTable GetDataBaseConnections(SqlConnection conn)
        {
            if (conn != null)
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                // sysprocesses pads loginame and hostname to fixed width, so RTRIM removes the
                // padding. GROUP BY gives one row per database, login and host, however many
                // sessions they hold. dbid > 0 drops sessions with no database context.
                cmd.CommandText = "SELECT DB_NAME(dbid) AS DbName, RTRIM(loginame) AS LoginName, RTRIM(hostname) as HostName FROM master.dbo.sysprocesses where dbid > 0 Group by dbid, loginame, hostname";
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                ds.Locale = CultureInfo.InvariantCulture;
                // Fill opens a closed connection itself and closes it again afterwards. An open
                // connection is left open.
                da.Fill(ds);
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the connections to the database.
        /// </summary>
        /// <param name="srv">The SRV.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>the number of active connections.</returns>
        public static int GetOpenConnections(Server srv, string databaseName)
        {
            int numberOfConnections = 0;
            // Returns 0 both for a missing database and for one with no connections.
            if (srv.Databases.Contains(databaseName))
            {
                Database db = srv.Databases[databaseName];
                numberOfConnections = db.ActiveConnections;
            }

            return numberOfConnections;
        }

        /// <summary>
        /// Returns list of server logins
        /// </summary>
        /// <param name="serverConnection">connection to a server</param>
        /// <returns>list of login strings</returns>
        public static System.Collections.Generic.List<string> GetServerLogins(SqlConnection serverConnection)
        {
            ServerConnection sc = new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(serverConnection.ConnectionString));
            Server srv = new Server(sc);
            LoginCollection lcoll = srv.Logins;
            // No logins gives null, not an empty list.
            if (lcoll.Count > 0)
            {
                System.Collections.Generic.List<string> logins = new System.Collections.Generic.List<string>();
                foreach (Login log in lcoll)
                {
                    logins.Add(log.Name);
                }

                return logins;
            }

            return null;
        }

        /// <summary>
        /// Do work event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">event arguments</param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = SqlServerUtil.GetServerInfo();
        }

        /// <summary>
        /// Event to perform when the backgroung worker is finished.
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">event arguments</param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error or a cancellation is dropped silently, so ServersFound is raised only on
            // success. BackgroundWorker raises this on the synchronization context that started
            // it, such as the UI thread when called from a form.
            if (e.Error == null && !e.Cancelled && e.Result is DataTable)
            {
                DataTable visibleServers = (DataTable)e.Result;
                if (this.serversEvent != null)
                {
                    this.serversEvent(visibleServers);
                }
            }
        }

        /// <summary>
        /// Event to check the percent completed.
        /// </summary>
        /// <param name="sender">object sending</param>
        /// <param name="e">arguments from event</param>
        private void restDb_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            // Both backup and restore send their progress here. The SMO event arguments become
            // PercentCompleteArgs, and sender stays the SMO Backup or Restore object.
            if (this.updateBackupProgress != null)
            {
                PercentCompleteArgs percentComplete = new PercentCompleteArgs(e.Percent);
                this.updateBackupProgress(sender, percentComplete);
            }
        }

        /// <summary>
        /// Kill all processes that don't belong to the current spid which would prevent us from altering/restoring the db
        /// </summary>
        /// <param name="srv">server to connect to</param>
        /// <param name="databaseName">database name</param>
        /// <returns>true if we killed all processes</returns>
        private bool SqlServerKillProcesses(Server srv, string databaseName)
        {
            bool processes = false;
            try
            {
                srv.KillAllProcesses(databaseName);
                processes = true;
            }
            catch (Exception ex)
            {
                // Only the source, the message and one level of inner exception are kept; deeper
                // inner exceptions are lost.
                this.lastErrorMessage = ex.Source + ": " + ex.Message;
                if (ex.InnerException != null)
                {
                    this.lastErrorMessage = this.lastErrorMessage + Environment.NewLine + ex.InnerException.Message;
                }
            }

            return processes;
        }

        /// <summary>
        /// Restores database to a previous version.
        /// </summary>
        /// <param name="restDb">SMO restore object</param>
        /// <param name="srv">server to connect to</param>
        /// <returns>true if successful, false if failed.</returns>
        private bool SqlServerRestoreDatabase(Restore restDb, Server srv)
        {
            bool restored = false;
            try
            {
                restDb.PercentComplete += this.restDb_PercentComplete;
                restDb.SqlRestore(srv);
                restored = true;
            }
            catch (Exception ex)
            {
                this.lastErrorMessage = ex.Source + ": " + ex.Message;
                if (ex.InnerException != null)
                {
                    this.lastErrorMessage = this.lastErrorMessage + Environment.NewLine + ex.InnerException.Message;
                }
            }

            return restored;
        }

        /// <summary>
        /// Provides backup for database - creates a backup file.
        /// </summary>
        /// <param name="databaseName">name of the database to backup</param>
        /// <param name="fileName">backup file name</param>
        /// <param name="srv">server to connect to</param>
        /// <returns>true if successful, false if not.</returns>
        public bool BackupDatabase(string databaseName, string fileName, Server srv)
        {
            bool backup = false;
            Backup bu = new Backup();
            bu.Action = BackupActionType.Database;
            bu.BackupSetDescription = "Full backup of " + databaseName;
            bu.BackupSetName = databaseName;
            bu.Database = databaseName;

            // Declare a BackupDeviceItem by supplying the backup device file name in the constructor, and the type of device is a file.
            BackupDeviceItem bdi = new BackupDeviceItem(fileName, DeviceType.File);

            // Add the device to the Backup object.
            bu.Devices.Add(bdi);

            // Set the Incremental property to False to specify that this is a full database backup. If true this is differential
            bu.Incremental = false;

            // Truncate Log - we don't need all the priors any longer.
            bu.LogTruncation = BackupTruncateLogType.Truncate;

            // Progress reaches PercentCompleted through the same handler as restore.
            bu.PercentComplete += this.restDb_PercentComplete;

            try
            {
                // Run SqlBackup to perform the full database backup on the instance of SQL Server.
                bu.SqlBackup(srv);
                backup = true;
            }
            catch (Exception ex)
            {
                // A backup failure goes only to the console and leaves LastError unchanged.
                System.Console.WriteLine(ex.Message);
            }
            finally
            {
                // The device is detached whatever the outcome of the backup.
                bu.Devices.Remove(bdi);
            }

            return backup;
        }

        /// <summary>
        /// Closes SQL connection
        /// </summary>
        public void CloseConnection()
        {
            if (conn != null && conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Gets the current identity from the table 
        /// </summary>
        /// <param name="tableName">The table name.</param>
        /// <returns>the current identity</returns>
        public int CurrentIdentity(string tableName)
        {
            // -1 means "unknown": the connection is not open, there is no identity, or the query
            // failed.
            int currentIdentity = -1;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.CommandText = "Select IDENT_CURRENT(@TableName)";
                SqlParameter param = sqlCommand.Parameters.Add("@TableName", SqlDbType.NVarChar);
                param.Value = tableName;
                sqlCommand.Connection = this.conn;
                try
                {
                    object result = sqlCommand.ExecuteScalar();
                    // IDENT_CURRENT returns numeric(38,0), which arrives as decimal. It returns
                    // NULL when the table does not exist or has no identity column, and then the
                    // method gives -1. A value above 2,147,483,647 makes ToInt32 throw; the catch
                    // below records that, and -1 is returned.
                    if (result != System.DBNull.Value && result is decimal)
                    {
                        currentIdentity = System.Convert.ToInt32(result, CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception ex)
                {
                    this.lastErrorMessage = ex.Message;
                }
            }

            return currentIdentity;
        }

        /// <summary>
        /// checks whether a database exists or not
        /// </summary>
        /// <param name="databaseName">name of the database to check</param>
        /// <returns>true if exists, false otherwise</returns>
        public bool DataBaseExists(string databaseName)
        {
            bool exists = false;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                DataTable dbs = this.conn.GetSchema("Databases");
                DataView dv = new DataView(dbs);
                // Find works only after Sort names the key column. The match uses the table's
                // CaseSensitive setting, which is false by default, so "Sales" finds "sales".
                dv.Sort = "database_name";
                int index = dv.Find(databaseName);
                if (index >= 0)
                {
                    exists = true;
                }
            }

            return exists;
        }

        /// <summary>
        /// gets a list of databases and their location (which could be virtual)
        /// </summary>
        /// <returns>a datatable of Databases and their location.</returns>
        public DataTable DataBaseList()
        {
            DataTable dbs = null;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                dbs = this.conn.GetSchema("Databases");
            }

            return dbs;
        }

        /// <summary>
        /// Checks whether a table exists in the database
        /// </summary>
        /// <param name="tableName">table name looking for</param>
        /// <returns>true if a table is found, false if otherwise</returns>
        public bool DataBaseTableExists(string tableName)
        {
            bool exists = false;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                DataTable dbs = this.conn.GetSchema("Tables");
                DataView dv = new DataView(dbs);
                // Only tables of the connection's current database are searched. Only TABLE_NAME
                // is compared, so a match in any schema counts.
                dv.Sort = "TABLE_NAME";
                int index = dv.Find(tableName);
                if (index >= 0)
                {
                    exists = true;
                }
            }

            return exists;
        }

        /// <summary>
        /// Database tableslist of tables
        /// </summary>
        /// <returns>DataTable of tables for the database</returns>
        public DataTable DataBaseTables()
        {
            DataTable dbs = null;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                dbs = this.conn.GetSchema("Tables");
            }

            return dbs;
        }

        /// <summary>
        /// Disposes of the data sql information.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            // Take yourself off of the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// SqlServerUtilIDisposable - Protected implementation of Dispose pattern.
        /// </summary>
        /// <param name="disposing">are we disposing</param>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called. 
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources. 
                if (disposing)
                {
                    // Dispose managed resources.
                    if (this.conn != null && this.conn.State != ConnectionState.Closed)
                    {
                        // Close returns the connection to the pool. A connection that was already
                        // closed keeps its reference.
                        this.conn.Close();
                        this.conn = null;
                    }
                }

                // Note disposing has been done.
                this.disposed = true;
            }
        }

        /// <summary>
        /// Get columns
        /// </summary>
        /// <param name="sort">sort</param>
        /// <param name="tableName">tablename</param>
        /// <returns>DataView</returns>
        public DataView GetColumns(string sort, string tableName)
        {
            DataView dv = null;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                // Restrictions are catalog, schema and table in that order. The nulls leave
                // catalog and schema open, so same-named tables in different schemas all
                // contribute columns.
                string[] name = { null, null, tableName };
                DataTable dbs = this.conn.GetSchema("Columns", name);

                if (dbs != null)
                {
                    dv = new DataView(dbs);
                    // sort must name columns of the Columns schema, for example
                    // "ORDINAL_POSITION". An unknown column name makes this assignment throw.
                    dv.Sort = sort;
                }
            }

            return dv;
        }

        /// <summary>
        /// Gets a list of servers available
        /// </summary>
        /// <returns>list of server data - no instances - instances get added in.</returns>
        public static DataTable GetServerInfo()
        {
            // false means not local only, so servers are discovered across the network and the
            // call can take several seconds. That is why GetServerInfoAsync exists.
            DataTable table = SmoApplication.EnumAvailableSqlServers(false);
            return table;
        }

        /// <summary>
        /// Gets list of available servers asynchronously.  
        /// </summary>
        public void GetServerInfoAsync()
        {
            // Every call makes a new worker and raises ServersFound once more. Overlapping calls
            // each deliver their own table.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(this.bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Initialize the connection to the server in question.
        /// </summary>
        /// <param name="serverName">Name of the SQL Server</param>
        /// <param name="initialCatalog">database to initialize connection with</param>
        /// <param name="userName">user name accessing</param>
        /// <param name="passWord">password for the user accessing</param>
        public void InitConnection(string serverName, string initialCatalog, string userName, string passWord)
        {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();
            
            // we either use a  trusted connection or standard connection string with the server and initial catalog
            sqlBuilder["Data Source"] = serverName;
            // An empty user name selects Windows integrated security and ignores the password. A
            // null userName or initialCatalog throws here.
            if (userName.Length == 0)
            {
                sqlBuilder["integrated Security"] = true;
            }
            else
            {
                sqlBuilder["integrated Security"] = false;
                sqlBuilder["User ID"] = userName;
                sqlBuilder["Password"] = passWord;
            }

            // Without a catalog, the connection starts in the login's default database.
            if (initialCatalog.Length > 0)
            {
                sqlBuilder["Initial Catalog"] = initialCatalog;
            }

            // The previous SqlConnection is replaced, not closed; call CloseConnection first if it
            // may be open. The new connection stays closed until OpenConnection.
            this.conn = new SqlConnection();
            this.conn.ConnectionString = sqlBuilder.ConnectionString;
        }

        /// <summary>
        /// Opens the server connection.
        /// </summary>
        /// <returns>true if successfully opened ; false otherwise</returns>
        public bool OpenConnection()
        {
            bool connectionOpen = false;
            if (this.conn != null)
            {
                try
                {
                    // Any failure is swallowed and LastError is not set, so false is the only
                    // signal. Opening a connection that is already open also throws here, and
                    // returns false.
                    conn.Open();
                    if (this.conn.State == ConnectionState.Open)
                    {
                        connectionOpen = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return connectionOpen;
        }

        /// <summary>
        /// Reset identity for the table - reset to zero - because we use the id field exclusively to hold a group id
        /// </summary>
        /// <param name="tableName">name of the table</param>
        /// <returns>true if it reset, false if it did not</returns>
        public bool ResetIdentity(string tableName)
        {
            bool identityReset = false;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                SqlCommand sqlCommand = new SqlCommand();
                // With an increment of 1, the next inserted row normally gets identity 1. It gets
                // 0 only if the table has never held rows since it was created or truncated.
                sqlCommand.CommandText = "DBCC CHECKIDENT (@TableName, RESEED, 0)";
                SqlParameter param = sqlCommand.Parameters.Add("@TableName", SqlDbType.NVarChar);
                param.Value = tableName;
                sqlCommand.Connection = this.conn;
                try
                {
                    int result = sqlCommand.ExecuteNonQuery();
                    // DBCC affects no rows and returns -1; a failed reseed throws instead.
                    if (result >= -1)
                    {
                        identityReset = true;
                    }
                }
                catch (Exception ex)
                {
                    this.lastErrorMessage = ex.Message;
                }
            }

            return identityReset;
        }

        /// <summary>
        /// RestoreDatabase to a previous point - process is lengthy 
        /// </summary>
        /// <param name="databaseName">database name to restore</param>
        /// <param name="fileName">the file in which to restore - must come from the same database</param>
        /// <param name="srv">Server object to connect to</param>
        /// <returns>true if successful, false if failed</returns>
        public bool RestoreDatabase(string databaseName, string fileName, Server srv)
        {
            // Clear any earlier message so that a message left in LastError belongs to this
            // restore.
            this.lastErrorMessage = string.Empty;
            bool restoreComplete = false;

            // Kill the database's other sessions before dropping it, because SQL Server will not
            // drop a database that is still in use. If the kill fails, nothing is dropped or
            // restored, and LastError holds the kill error.
            if (this.SqlServerKillProcesses(srv, databaseName))
            {
                // now drop the database as we're replacing it with older data
                if (DropDatabase(srv, databaseName))
                {
                    Restore res = new Restore();
                    // Recovery runs at the end of the restore, so the database comes back online.
                    // With NoRecovery it would stay in the restoring state, waiting for more
                    // backups.
                    res.NoRecovery = false;
                    res.Action = RestoreActionType.Database;
                    BackupDeviceItem bdi = new BackupDeviceItem(fileName, DeviceType.File);
                    res.Devices.Add(bdi);
                    res.Database = databaseName;
                    // The restore reports progress at 5, 10, … 100, so a full restore raises about
                    // 20 PercentCompleted events.
                    res.PercentCompleteNotification = 5; // every 5 percent
                    // REPLACE lets the restore overwrite a database of this name even when the
                    // backup set was taken from a database with another name.
                    res.ReplaceDatabase = true;
                    res.PercentComplete += this.restDb_PercentComplete;
                    restoreComplete = this.SqlServerRestoreDatabase(res, srv);
                    // Runs whether or not the restore worked, because SqlServerRestoreDatabase
                    // catches every exception.
                    res.Devices.Remove(bdi);
                }
            }

            return restoreComplete;
        }

        /// <summary>
        /// Gets the server NetBIOS name
        /// </summary>
        /// <returns>string of the NetBIOS name.</returns>
        public DataTable ServerNetName()
        {
            DataTable dt = null;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                // This returns the provider's DataSourceInformation table, not a single name. It
                // is null when the connection is not open.
                DataTable dbs = this.conn.GetSchema("DataSourceInformation");
                dt = dbs;
            }

            return dt;
        }

        /// <summary>
        /// Shrinks the last database.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <param name="percent">shrink percent of files</param>
        /// <returns>true if shrunk, false otherwise.</returns>
        public bool ShrinkDatabase(string database, int percent)
        {
            bool shrunk = false;
            this.lastErrorMessage = string.Empty;
            // Needs a connection set by InitConnection or ServerConnection. A missing database
            // gives a null db, and that failure is caught below as LastError.
            ServerConnection sc = new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(this.conn.ConnectionString));
            Server srv = new Server(sc);
            Database db = srv.Databases[database];
            try
            {
                // percent is the free space to keep; 10 leaves about 10% free in each file.
                // NoTruncate moves pages toward the front of the files but does not give the freed
                // space back to the operating system.
                db.Shrink(percent, ShrinkMethod.NoTruncate);
                shrunk = true;
            }
            catch (Exception ex)
            {
                this.lastErrorMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    this.lastErrorMessage = this.lastErrorMessage + Environment.NewLine + ex.InnerException.Message;
                }
            }

            return shrunk;
        }
    }
}
