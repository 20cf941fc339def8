/*
 * Wraps one SQL Server Compact connection behind a data-adapter interface. Init builds the
 * connection string for a database file, Open and Close manage the single shared SqlCeConnection,
 * and the execute and query methods run SQL text, SqlCeCommand objects or SqlClient SqlCommand
 * objects against it. Several of these methods reuse a connection that is already open, or else
 * open it for one call and close it again afterwards. SqlClient commands are copied into new SqlCe
 * commands first. The command-based UpdateDB sends deleted, modified and added rows through a
 * SqlCeDataAdapter and writes generated identities back into the rows, while the DataSet and
 * DataTable overloads hand the work to DbUpdateCE inside a transaction.
 */
using System;
using System.Globalization;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>Summary description for OBDataAdapter for sql server compact edition</summary>
    internal class SQLServerCEConn : OBDataAdapterBase, IDisposable, IDbConnection
    {
        /// <summary>
        /// Set by Dispose(true) so that the managed cleanup runs only once.
        /// </summary>
        private bool disposed = false;
        private string lastError;
        /// <summary>
        /// Created lazily by GetIdentityCmd from UpdateDB, reused by da_RowUpdated for every
        /// inserted row, and released in Dispose.
        /// </summary>
        private SqlCeCommand getIdentity = null;

        /// <summary>
        /// The single connection that every command here is bound to. It stays null until an Init
        /// call creates it and is set back to null on dispose, and Open returns false while it is
        /// null.
        /// </summary>
        private SqlCeConnection dbConnection = null;

        public SqlCeConnection Connection
        {
            get { return dbConnection; }
        }

        private SqlCeTransaction transaction = null;

        /// <summary>
        /// get the active transaction object
        /// </summary>
        public SqlCeTransaction Transaction
        {
            get { return transaction; }
        }

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        private EventHandler<PercentCompleteArgs> percentCompleted;

        /// <summary>
        /// Add and remove lock this instance so that concurrent subscribers do not lose each
        /// other's handlers while the delegate is combined or removed.
        /// </summary>
        public event EventHandler<PercentCompleteArgs> PercentCompleted
        {
            add
            {
                lock (this)
                {
                    percentCompleted += value;
                }
            }

            remove
            {
                lock (this)
                {
                    percentCompleted -= value;
                }
            }
        }

        private EventHandler<RowUpdateEventArgs> rowUpdated;

        /// <summary>
        /// Uses the same locking pattern as PercentCompleted for its backing delegate.
        /// </summary>
        public event EventHandler<RowUpdateEventArgs> RowUpdated
        {
            add
            {
                lock (this)
                {
                    rowUpdated += value;
                }
            }

            remove
            {
                lock (this)
                {
                    rowUpdated -= value;
                }
            }
        }

        /// <summary>
        /// Returns the value only when the object is a boxed int. Null, DBNull, a boxed long or a
        /// decimal all give -1, so a scalar query must return an int column for the caller to see
        /// its value.
        /// </summary>
        private static int ConvertToInt(Object obj)
        {
            int outValue = -1;
            if (obj != null && obj is int)
            {
                outValue = Convert.ToInt32(obj, CultureInfo.InvariantCulture);
            }
            return outValue;
        }

        /// <summary>
        /// True only for the Open state. A null connection, or one that is Closed, Connecting or
        /// Broken, gives false.
        /// </summary>
        private static bool IsConnectionOpen(SqlCeConnection conn)
        {
            bool retValue = false;
            if (conn != null && conn.State == ConnectionState.Open)
            {
                retValue = true;
            }
            return retValue;
        }

        #region RowUpdated
        
        private void da_RowUpdated(object sender, SqlCeRowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
            {
                // @@IDENTITY holds the last identity generated on this connection, so it must be
                // read right after this insert and before the next one.
                object identity = getIdentity.ExecuteScalar();
                int val = (identity == null || identity == DBNull.Value) ? -1 : Convert.ToInt32(identity, CultureInfo.InvariantCulture);
                // A null or DBNull identity gives -1 and leaves the row untouched.
                if (val >= 0)
                {
                    e.Row[0] = val;
                    // Accepting the changes makes the new key the row's original value and marks
                    // the row Unchanged, so later updates target the real key.
                    e.Row.AcceptChanges();
                }
            }
        }
        #endregion


        /// <summary>
        /// Binds the command to the shared connection and fills a new table named "Result" with
        /// invariant culture. With acceptChangesDuringFill false, the loaded rows stay in the Added
        /// state instead of becoming Unchanged.
        /// </summary>
        private DataTable DataAdapterFill(SqlCeCommand cmd, bool acceptChangesDuringFill)
        {
            DataTable dt = null;
            using (SqlCeDataAdapter da = new SqlCeDataAdapter())
            {
                da.AcceptChangesDuringFill = acceptChangesDuringFill;
                try
                {
                    cmd.Connection = dbConnection;
                    da.SelectCommand = cmd;
                    dt = new DataTable("Result");
                    dt.Locale = CultureInfo.InvariantCulture;
                    da.Fill(dt);
                }
                catch (Exception ex)
                {
                    // A failed fill returns null rather than the table created above; the error
                    // shows only on the console.
                    Console.WriteLine(ex.Message);
                    dt = null;
                }
            }//using
            return dt;
        }

        /// <summary>
        /// Creates the command once, bound to the connection passed on that first call. Later calls
        /// return the cached command whatever connection they pass.
        /// </summary>
        private SqlCeCommand GetIdentityCmd(SqlCeConnection conn)
        {
            if (getIdentity == null)
            {
                getIdentity = new SqlCeCommand("SELECT @@IDENTITY", conn);
            }
            return getIdentity;
        }

        /// <summary>
        /// Builds a plain text command with no parameters, bound to the shared connection.
        /// </summary>
        private SqlCeCommand NewCommand(string cmdText)
        {
            SqlCeCommand newCommand = new SqlCeCommand();
            newCommand.CommandText = cmdText;
            newCommand.CommandType = CommandType.Text;
            newCommand.Connection = dbConnection;
            return newCommand;
        }

        /// <summary>
        /// Copies the command text, the command type and each parameter's name, value, source
        /// column, size and source version. The connection is not copied, so callers bind the new
        /// command to dbConnection before running it.
        /// </summary>
        private SqlCeCommand SqlToSqlCECommand(System.Data.SqlClient.SqlCommand cmd)
        {
            SqlCeCommand newCommand = new SqlCeCommand();
            newCommand.CommandText = cmd.CommandText;
            newCommand.CommandType = cmd.CommandType;
            foreach (System.Data.SqlClient.SqlParameter param in cmd.Parameters)
            {
                // Parameter types go through ConvertToSqlCEType, so a Text parameter arrives as
                // NText.
                SqlCeParameter newParam = new SqlCeParameter(param.ParameterName, ConvertToSqlCEType(param.SqlDbType));
                newParam.Value = param.Value;
                newParam.SourceColumn = param.SourceColumn;
                newParam.Size = param.Size;
                newParam.SourceVersion = param.SourceVersion;
                newCommand.Parameters.Add(newParam);
            }
            return newCommand;
        }

        /// <summary>
        /// Only Text is remapped, to NText, because SQL Server Compact offers ntext but not text.
        /// For example, VarChar stays VarChar.
        /// </summary>
        private static SqlDbType ConvertToSqlCEType(SqlDbType dbType)
        {
            SqlDbType ret = dbType;
            if (dbType == SqlDbType.Text)
            {
                ret = SqlDbType.NText;
            }
            return ret;
        }

        #region OBDataAdapterBase members

        /// <summary>
        /// Returns (name, value) string pairs: Database, DatabaseIdentifier, ServerVersion, then
        /// each GetDatabaseInfo entry. The list is empty when no connection was created.
        /// </summary>
        public ArrayList ServerInfo()
        {
            ArrayList list = new ArrayList();
            if (dbConnection != null)
            {
                String[] info = new String[2];
                try
                {
                    info = new String[2];
                    info[0] = "Database";
                    info[1] = dbConnection.Database;
                    list.Add(info);
                    info = new String[2];
                    info[0] = "DatabaseIdentifier";
                    info[1] = dbConnection.DatabaseIdentifier;
                    list.Add(info);
                    info = new String[2];
                    info[0] = "ServerVersion";
                    info[1] = dbConnection.ServerVersion;
                    list.Add(info);


                    List<KeyValuePair<string, string>> bInfo = dbConnection.GetDatabaseInfo();
                    foreach (KeyValuePair<string, string> pair in bInfo)
                    {
                        // Entries from GetDatabaseInfo with an empty value are left out.
                        if (pair.Value.Length > 0)
                        {
                            info = new String[2];
                            info[0] = pair.Key;
                            info[1] = pair.Value;
                            list.Add(info);
                        }
                    }
                }
                catch (Exception ex)
                {
                    info[0] = "Error: ";
                    info[1] = ex.Message;
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// automatically create audit and schema tables
        /// </summary>
        /// <param name="dt"></param>
        public void AutoCreate(DataTable dt)
        {
        }

        /// <summary>
        /// backup database to a file
        /// </summary>
        /// <param name="dbName">input name of database</param>
        /// <param name="fileName">file path to where database will be backed up</param>
        /// <returns></returns>
        public bool BackupDatabase(String dbName, String fileName)
        {
            // dbName is used as the full path of the database file. For example, a fileName of
            // "backup.sdf" with no folder gives an empty directory name, Directory.Exists returns
            // false, and the method returns false without copying.
            bool ret = false;
            if (File.Exists(dbName))
            {
                String strDir = Path.GetDirectoryName(fileName);
                if (Directory.Exists(strDir))
                {
                    // The file is copied byte for byte, and an existing backup at fileName is
                    // overwritten. Exceptions from the copy reach the caller.
                    File.Copy(dbName, fileName, true);
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// close connection
        /// </summary>
        /// <returns>true= success false= failure</returns>
        public bool Close()
        {
            // Close is skipped when the connection is null or already closed.
            if (dbConnection != null && dbConnection.State != ConnectionState.Closed)
            {
                dbConnection.Close();
            }
            // Returns whether the connection is no longer open, so true here means the close took
            // effect, as in the summary above.
            return !IsConnectionOpen(dbConnection);
        }

        public bool ConnectionOpen()
        {
            bool retValue = false;
            retValue = IsConnectionOpen(dbConnection);
            return retValue;
        }

        /// <summary>
        /// execute a non query
        /// </summary>
        /// <param name="cmdText">command text</param>
        /// <returns>records affected</returns>
        public int ExecuteNonQuery(String cmdText)
        {
            // Gives -1 for empty text or for an error on an already open connection. Exceptions
            // are caught only on that path; when this method opens the connection itself, they
            // reach the caller.
            int val = -1;
            if (cmdText.Length > 0)
            {
                SqlCeCommand cmd = NewCommand(cmdText);
                if (ConnectionOpen()) //already open
                {
                    try
                    {
                        val = cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                else if (Open())
                {
                    val = cmd.ExecuteNonQuery();
                    Close();
                }
            }//if
            return val;
        }

        /// <summary>
        /// Binds the command to the shared connection and gives 0 for a null command. Exceptions
        /// propagate to the public Object overload, which turns them into -1.
        /// </summary>
        private int ExecuteNonQuery(SqlCeCommand cmd)
        {
            int val = 0;
            if (cmd != null)
            {
                cmd.Connection = dbConnection; //use existing connection.
                if (ConnectionOpen()) //already open
                {
                    val = cmd.ExecuteNonQuery();
                }
                else if (Open())
                {
                    val = cmd.ExecuteNonQuery();
                    Close();
                }
            }//if
            return val;
        }

        /// <summary>
        /// Accepts a SqlCeCommand, a SqlClient SqlCommand or a string through
        /// ConvertToSqlCeCommand. Any other type gives 0, not -1.
        /// </summary>
        public int ExecuteNonQuery(Object cmdObj)
        {
            int val = 0;
            SqlCeCommand cmd = ConvertToSqlCeCommand(cmdObj);
            if (cmd != null)
            {
                try
                {
                    val = ExecuteNonQuery(cmd);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    val = -1;
                }
            }
            return val;
        }

        /// <summary>
        /// Gives -1 for a null command, for a connection that cannot be opened, or for a non-int
        /// result. For example, SELECT COUNT(*) yields its int count. Exceptions propagate to the
        /// caller.
        /// </summary>
        public int ExecuteScalar(SqlCeCommand cmd)
        {
            int val = -1;
            if (cmd != null)
            {
                cmd.Connection = dbConnection; //use existing connection.
                if (ConnectionOpen()) //already open
                {
                    val = ConvertToInt(cmd.ExecuteScalar());
                }
                else if (Open())
                {
                    val = ConvertToInt(cmd.ExecuteScalar());
                    Close();
                }
            }//if
            return val;
        }

        /// <summary>
        /// Unlike the other scalar overloads, this one never opens the connection; while the
        /// connection is closed it returns -1 without running anything.
        /// </summary>
        public int ExecuteScalar(String cmdText)
        {
            int val = -1;
            if (IsConnectionOpen(dbConnection))
            {
                SqlCeCommand cmd = NewCommand(cmdText);
                val = ConvertToInt(cmd.ExecuteScalar());
            }
            return val;
        }

        /// <summary>
        /// Passing a string through this overload, instead of the String overload, lets the
        /// SqlCeCommand overload open and close the connection when needed.
        /// </summary>
        public int ExecuteScalar(Object cmd)
        {
            int val = -1;
            SqlCeCommand sqlCeCmd = ConvertToSqlCeCommand(cmd);
            if (sqlCeCmd != null)
            {
                return ExecuteScalar(sqlCeCmd);
            }
            return val;
        }

        /// <summary>
        /// Checks the argument in this order: SqlCeCommand, SqlClient SqlCommand, then string. A
        /// SqlCeCommand is returned as the same instance, so callers that later set its Connection
        /// change the caller's object. Null or any other type gives null.
        /// </summary>
        private SqlCeCommand ConvertToSqlCeCommand(Object cmdObj)
        {
            SqlCeCommand sqlCeCmd = cmdObj as SqlCeCommand;
            if (sqlCeCmd != null) //already converted
            {
                return sqlCeCmd;
            }
            System.Data.SqlClient.SqlCommand sqlServerCmd = cmdObj as System.Data.SqlClient.SqlCommand;
            if (sqlServerCmd != null)
            {
                sqlCeCmd = SqlToSqlCECommand(sqlServerCmd);
                return sqlCeCmd;
            }
            String cmdText = cmdObj as String;
            if (cmdText != null)
            {
                sqlCeCmd = new SqlCeCommand();
                sqlCeCmd.CommandType = CommandType.Text;
                sqlCeCmd.CommandText = cmdText;
                return sqlCeCmd;
            }
            return null;
        }

        /// <summary>
        /// find table name existence in current database
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>true/false - find/not found</returns>
        public bool FindTable(String tableName)
        {
            // Looks the name up in INFORMATION_SCHEMA.TABLES with a parameter, and a null name is
            // searched as the empty string. DataAdapter.Fill opens a closed connection and closes
            // it again itself.
            bool bFind = false;
            SqlCeCommand cmd = new SqlCeCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME=@tableName", Connection);
            cmd.Parameters.AddWithValue("@tableName", tableName ?? String.Empty);
            SqlCeDataAdapter da = new SqlCeDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                bFind = true;
            }
            return bFind;
        }

        /// <summary>
        /// initialize
        /// </summary>
        /// <param name="dbSource">database file path</param>
        /// <param name="dbName">database name</param>
        /// <param name="userName">ignored</param>
        /// <param name="passWord">database password</param>
        public void Init(String dbSource, String dbName, String userName, String passWord)
        {
            // The connection is created only when both the directory and the file inside it exist.
            // Otherwise dbConnection keeps its previous value, which may be null, and a later Open
            // returns false.
            if (Directory.Exists(dbSource))
            {
                String fullPath = Path.Combine(dbSource, dbName);
                if (File.Exists(fullPath))
                {
                    String connStr = "Persist Security Info = False; Data Source = '" + fullPath + "'; mode='Read Write'; ";
                    connStr += "Max Database Size = 999; Max Buffer Size = 2048; temp file max size = 999;";
                    // The Password clause is appended only for a non-empty password.
                    if (passWord.Length > 0)
                    {
                        connStr += "Password = '" + passWord + "';";
                    }
                    dbConnection = new SqlCeConnection();
                    dbConnection.ConnectionString = connStr;
                }
            }
        }

        /// <summary>
        /// initialize
        /// </summary>
        /// <param name="dataSource"></param>
        public void Init(String dataSource)
        {
            // Uses Exclusive mode, so the file stays locked to this connection while it is open.
            // An existing connection object is reused and only its connection string is replaced.
            String connStr = "data source='" + dataSource + "';";
            connStr += "mode=Exclusive; ";
            connStr += "Max Database Size = 999; Max Buffer Size = 2048; temp file max size = 999";

            if (dbConnection == null)
            {
                dbConnection = new SqlCeConnection();
            }
            dbConnection.ConnectionString = connStr;
        }

        /// <summary>
        /// open connection
        /// </summary>
        /// <returns>true= success false= failure</returns>
        public bool Open()
        {
            // Returns true at once if the connection is already open. Exceptions from
            // SqlCeConnection.Open reach the caller.
            bool retValue = false;
            if (dbConnection != null)
            {
                if (!IsConnectionOpen(dbConnection))
                {
                    dbConnection.Open();
                    retValue = IsConnectionOpen(dbConnection);
                }
                else
                {
                    retValue = true;
                }
            }
            return retValue;
        }

        /// <summary>
        /// returns a DataReader
        /// </summary>
        /// <param name="cmdText">SQL statement</param>
        /// <returns>data reader object</returns>
        public SqlCeDataReader QueryDR(String cmdText)
        {
            // Needs an already open connection and returns null for empty text, a closed
            // connection or a failed execution. The reader keeps the connection busy until the
            // caller closes it.
            SqlCeDataReader retReader = null;
            if (cmdText.Length > 0 && IsConnectionOpen(dbConnection))
            {
                SqlCeCommand cmd = NewCommand(cmdText);
                try
                {
                    retReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return retReader;
        }

        /// <summary>
        /// return a DataTable with passed in command.
        /// </summary>
        /// <param name="cmd">SqlCeCommand object</param>
        /// <param name="acceptChangesDuringFill">accept changes</param>
        /// <returns>resultant DataTable</returns>
        public DataTable QueryDT(SqlCeCommand cmd, bool acceptChangesDuringFill)
        {
            // Gives null for a null command, empty text, a connection that cannot be opened or a
            // failed fill. When the connection was closed, it is closed again after the fill.
            DataTable retTable = null;
            if (cmd != null && cmd.CommandText.Length > 0)
            {
                if (ConnectionOpen()) //already open
                {
                    retTable = DataAdapterFill(cmd, acceptChangesDuringFill);
                }
                else if (Open())
                {
                    retTable = DataAdapterFill(cmd, acceptChangesDuringFill);
                    Close();
                }
            }//if
            return retTable;
        }

        /// <summary>
        /// return a DataTable with passed in SQL statement.
        /// </summary>
        /// <param name="cmdText">SQL statement</param>
        /// <param name="acceptChangesDuringFill">accept changes</param>
        /// <returns>resultant DataTable</returns>
        public DataTable QueryDT(String cmdText, bool acceptChangesDuringFill)
        {
            // Opens the connection first, so the command overload finds it open and leaves the
            // single Close to this method.
            DataTable retTable = null;
            if (cmdText.Length > 0)
            {
                SqlCeCommand cmd = NewCommand(cmdText);
                if (ConnectionOpen()) //already open
                {
                    retTable = QueryDT(cmd, acceptChangesDuringFill);
                }
                else if (Open())
                {
                    retTable = QueryDT(cmd, acceptChangesDuringFill);
                    Close();
                }
            }//if
            return retTable;
        }

        /// <summary>
        /// Unlike ConvertToSqlCeCommand, this overload does not accept a plain string: a string
        /// passed as an Object gives null. A call made with a static string type picks the String
        /// overload instead.
        /// </summary>
        public DataTable QueryDT(Object command, bool acceptChangesDuringFill)
        {
            DataTable retTable = null;
            SqlCeCommand cmd = command as SqlCeCommand;
            if (cmd != null)
            {
                return QueryDT(cmd, acceptChangesDuringFill);
            }
            System.Data.SqlClient.SqlCommand sqlCmd = command as System.Data.SqlClient.SqlCommand;
            if (sqlCmd != null)
            {
                SqlCeCommand newCommand = SqlToSqlCECommand(sqlCmd);
                return QueryDT(newCommand, acceptChangesDuringFill);
            }
            return retTable;
        }

        /// <summary>
        /// restore database to a specified location from a backup file
        /// </summary>
        /// <param name="dbName">input database name</param>
        /// <param name="fileName">file path to where the database will be restored</param>
        /// <returns>Not implemented for SQL Server compact</returns>
        public bool RestoreDataBase(String dbName, String fileName)
        {
            // Always returns false, and nothing is restored.
            bool ret = false;
            return ret;
        }

        /// <summary>
        /// runs maintenance operations.
        /// </summary>
        /// <returns>success or failure</returns>
        public bool RunMaintenance()
        {
            // Always returns false, and no maintenance runs.
            bool ret = false;
            return ret;
        }

        /// <summary>
        /// update database with passed in DataTable
        /// </summary>
        /// <param name="serverChanges">changed rows</param>
        /// <param name="deleteCmd">database delete command</param>
        /// <param name="updateCmd">database update command</param>     
        /// <param name="insertCmd">database insert command</param>  
        /// <returns>records affected, -1 if an update failed</returns>
        public int UpdateDB(DataTable serverChanges, Object deleteCmd, Object updateCmd, Object insertCmd)
        {
            //the best way to update table is to use SqlCeResultSet.
            //see http://msdn2.microsoft.com/en-us/library/ms171677.aspx
            int retValue = 0;
            // The identity command must exist before the adapter runs, because da_RowUpdated uses
            // it for every insert.
            GetIdentityCmd(dbConnection);
            SqlCeDataAdapter da = new SqlCeDataAdapter();
            SqlCeCommand cmd = ConvertToSqlCeCommand(deleteCmd);
            if (cmd != null)
            {
                cmd.Connection = dbConnection;
                da.DeleteCommand = cmd;
            }
            cmd = ConvertToSqlCeCommand(updateCmd);
            if (cmd != null)
            {
                cmd.Connection = dbConnection;
                da.UpdateCommand = cmd;
            }
            cmd = ConvertToSqlCeCommand(insertCmd);
            if (cmd != null)
            {
                cmd.Connection = dbConnection;
                da.InsertCommand = cmd;
            }
            // The connection must already be open. Otherwise the method returns 0 and nothing is
            // written.
            if (IsConnectionOpen(dbConnection))
            {
                da.RowUpdated += new SqlCeRowUpdatedEventHandler(da_RowUpdated);
                try
                {
                    // Rows are sent in three groups, deletes, then modifications, then inserts,
                    // and each group's affected count is added to the result.
                    DataRow[] rows = serverChanges.Select(null, null, DataViewRowState.Deleted);
                    if (rows.Length > 0)
                    {
                        retValue += da.Update(rows);
                    }
                    rows = serverChanges.Select(null, null, DataViewRowState.ModifiedCurrent);
                    if (rows.Length > 0)
                    {
                        retValue += da.Update(rows);
                    }
                    // Inserts go last; the RowUpdated handler writes each new identity into its
                    // row as it is sent.
                    rows = serverChanges.Select(null, null, DataViewRowState.Added);
                    if (rows.Length > 0)
                    {
                        retValue += da.Update(rows);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure stops the remaining groups and gives -1, and rows in the failed
                    // group stay pending.
                    Console.WriteLine(ex.Message);
                    retValue = -1;
                }
            }
            return retValue;
        }

        /// <summary>
        /// updates the database with rows from the dataset which has been changed.
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="tableName">target table name</param>
        /// <param name="continueUpdateOnError">passed on to the update helper</param>
        public void UpdateDB(DataSet ds, String tableName, bool continueUpdateOnError)
        {
            // A table name that is not in the DataSet is silently ignored.
            if (ds.Tables.Contains(tableName))
            {
                UpdateDB(ds.Tables[tableName], continueUpdateOnError);
            }
        }

        /// <summary>
        /// Hands the table to DbUpdateCE on the shared connection: open, execute and commit. Any
        /// exception rolls back and is rethrown, and the helper is disposed in every case.
        /// </summary>
        public void UpdateDB(DataTable updTable, bool continueUpdateOnError)
        {
            DbUpdateCE helper = new DbUpdateCE(dbConnection);
            try
            {
                helper.OpenConnection();
                helper.ExecuteUpdate(updTable, continueUpdateOnError);
                helper.CommitTransaction();
            }
            catch
            {
                helper.RollbackTransaction();
                throw;
            }
            finally
            {
                helper.Dispose();
            }
        }
        #endregion


        #region IDispose
        // Implement IDisposable.
        public void Dispose()
        {
            // SuppressFinalize tells the runtime that no finalization is needed after an explicit
            // dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (disposing)
            {
                // The cleanup runs once: it disposes the identity command, closes and disposes the
                // connection, and clears both fields so later calls see null.
                if (!disposed)
                {
                    // Dispose managed resources.
                    if (getIdentity != null)
                    {
                        getIdentity.Dispose();
                        getIdentity = null;
                    }
                    if (dbConnection != null)
                    {
                        Close();
                        dbConnection.Dispose();
                        dbConnection = null;
                    }
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
        #endregion

    }
}
