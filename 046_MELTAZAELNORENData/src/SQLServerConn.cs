/*
 * Wraps one SqlConnection so callers get plain results: most query and command methods open the
 * shared connection if it is closed, run, and then close it again, while leaving an already-open
 * connection open. One of the Init overloads must run first, because it creates the connection.
 * The four-argument overload also stores the server, database and credentials that the schema,
 * backup, maintenance and server-listing methods reuse to open their own SqlServerUtil or SMO
 * Server connections. DataSet and DataTable schemas become CREATE TABLE, ALTER TABLE and
 * foreign-key statements through GetDataType and StringDef. UpdateDB sends changed rows in the
 * order deletions, modifications, insertions, and writes identity values back into inserted rows
 * while raising progress events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.Sql;
using System.IO;

using MELTAZA.ELNOREN.Tools;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Rule = System.Data.Rule;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Implements IDbConnection and IDisposable; Dispose releases the two reusable commands, the
    /// connection and the transaction field, and clears them to null.
    /// </summary>
    class SQLServerConn :IDisposable, IDbConnection
    {
        #region Variables
        /// <summary>
        /// Seconds written into the Connect Timeout part of the string built by the four-argument
        /// Init; changing it after Init has no effect until Init runs again.
        /// </summary>
        int connectionTimeout = 30;

        /// <summary>
        /// Set by Dispose so the members are released only once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Connection string from the last Init call; Open copies it into dbConnection each time it
        /// opens a closed connection, so a later Init takes effect on the next open.
        /// </summary>
        private string mConnection = string.Empty;
        /// <summary>
        /// Server, user, password and database are filled only by the four-argument Init; after the
        /// other Init overloads they stay empty, so ConnectToServer returns null and the
        /// SqlServerUtil-based methods get an empty server name.
        /// </summary>
        private string mServer = string.Empty;
        private string mUser = string.Empty;
        private string mPassword = string.Empty;
        private string mDatabase = string.Empty;

        /// <summary>
        /// Message of the last caught failure; methods that store it do not clear it on success, so
        /// it can hold an older error.
        /// </summary>
        string lastError;
        /// <summary>
        /// Progress counters passed into RowUpdateEventArgs; rowsDone grows by one per identity
        /// write-back and is not reset between UpdateDB calls.
        /// </summary>
        int rowsTodo;
        int rowsDone;
        SqlCommand cmdGetIdentity = null;
        /// <summary>
        /// Created only when an Init call finds it null, so repeated Init calls reuse the same
        /// SqlConnection object.
        /// </summary>
        private SqlConnection dbConnection = null;
        /// <summary>
        /// Reused by CmdExecuteNonQuery(string), which overwrites its text, type and connection on
        /// each call.
        /// </summary>
        private SqlCommand sqlCmd; 
        SqlTransaction transaction;

        /// <summary>
        /// PercentCompleted is handed on to SqlServerUtil during backup and restore; RowUpdated is
        /// raised from the identity write-back during UpdateDB.
        /// </summary>
        public event EventHandler<PercentCompleteArgs> PercentCompleted;
        public event EventHandler<RowUpdateEventArgs> RowUpdated;
        #endregion

        #region Constructor
        /// <summary>
        /// Both commands start empty and dbConnection stays null, so an Init overload must run
        /// before any method that touches the connection.
        /// </summary>
        public SQLServerConn()
        {
            cmdGetIdentity = null;
            dbConnection = null;
            sqlCmd = new SqlCommand();
            
            cmdGetIdentity = new SqlCommand();
            transaction = null;
            lastError = string.Empty;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Connection object for requesting transactions or such like stuff on DB
        /// </summary>
        public SqlConnection Connection
        {
            // Null before Init and after Dispose.
            get { return dbConnection; }
        }

        public SqlTransaction Transaction
        {
            get { return transaction; }
        }

        /// <summary>
        /// Read only by the four-argument Init when it builds the connection string.
        /// </summary>
        public int ConnectionTimeout
        {
            get { return connectionTimeout; }
            set { connectionTimeout = value; }
        }

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Creates a field in table, fields etc from other data
        /// </summary>
        /// <param name="col">DataColumn of data to create</param>
        /// <param name="dt">DataTable of data to create</param>
        /// <param name="serv">SqlServerUtil object of connection to server</param>
        private static bool CreateField(DataColumn col, DataTable dt, SqlServerUtil serv)
        {
            // Adds one column to an existing table through the SqlServerUtil connection and
            // reports whether the ALTER TABLE ran. A nullable Int32 column Age in table People
            // gives "ALTER TABLE [People] ADD [Age] Int NULL". On failure the message is printed
            // to the console and false is returned.
            bool retVal = false;
            DataColumn[] priKey = dt.PrimaryKey;
            // The table's primary key array is passed so that a key column also receives PRIMARY
            // KEY in its definition.
            string dbType = GetDataType(col, priKey);
            SqlCommand cmdAddField = new SqlCommand();
            cmdAddField.CommandType = CommandType.Text;
            cmdAddField.CommandText = "ALTER TABLE [" + dt.TableName + "] ADD [" + col.ColumnName + "] " +
                                      dbType;
            cmdAddField.Connection = serv.ServerConnection;
            try
            {
                cmdAddField.ExecuteNonQuery();
                retVal = true;
            }
            catch (Exception exp)
            {
                System.Console.WriteLine(exp.Message);
            }
            // Runs after the try/catch, so the command is disposed whether or not the statement
            // succeeded.
            cmdAddField.Dispose();
            return retVal;
        }

        /// <summary>
        /// Gives value of identity after last inserted action
        /// </summary>
        private void da_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            // Reacts only to inserted rows that the adapter sent without error; deletes, updates
            // and failed rows are ignored.
            if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
            {
                Object ident;

                // Runs on the same connection as the adapter's insert, so @@IDENTITY returns the
                // last identity value produced in that session.
                ident = cmdGetIdentity.ExecuteScalar();

                if (ident != System.DBNull.Value)
                {
                    // The identity is written into the row's first column, so the tables updated
                    // this way must have their identity column at index 0. For example, a server
                    // value of 17 overwrites the temporary client-side key with 17.
                    e.Row[0] = Convert.ToInt32(ident, CultureInfo.InvariantCulture);
                    // Accepting changes after overwriting the key keeps the row Unchanged, so the
                    // new identity value is not sent back as a modification.
                    e.Row.AcceptChanges();
                    // Progress is reported only when an identity value came back; inserts into
                    // tables without identity produce DBNull and raise no event.
                    RaiseActionProgressEvent();
                }
            }
            
        }

        /// <summary>
        /// check the database exist
        /// </summary>
        private bool DbExist()
        {
            // Connects at server level with an empty database name, so the existence check works
            // even when the database itself is missing.
            bool retVal = false;

            SqlServerUtil serv = new SqlServerUtil();
            serv.InitConnection(mServer, string.Empty, mUser, mPassword);
            if (serv.OpenConnection())
            {
                if (serv.DataBaseExists(mDatabase))
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the data type of column
        /// </summary>
        /// <param name="col">DataColumn of data for retrieving the type and more</param>
        /// <param name="priKey">Array of dataColumn for primary keys</param>
        private static string GetDataType(DataColumn col, DataColumn[] priKey)
        {
            // Builds a column definition in the order type, nullability, identity, primary key.
            // For an Int32 column with AllowDBNull false, AutoIncrement with seed 1 and step 1,
            // and membership in the key, the result is "Int NOT NULL  IDENTITY(1,1)  PRIMARY KEY "
            // with the double spaces kept. CREATE TABLE and ALTER TABLE ADD both use this result.
            string strType = string.Empty;
            string strRetType = string.Empty;
            string strPrimKey = string.Empty;
            string autoVal = string.Empty;

            string strNull = " NULL ";
            if (!col.AllowDBNull)
            {
                strNull = " NOT NULL ";
            }

            // Key membership is decided by column name; an empty PrimaryKey array leaves the
            // PRIMARY KEY part empty.
            foreach (DataColumn pk in priKey)
            {
                if (pk.ColumnName == col.ColumnName)
                {
                    strPrimKey = " PRIMARY KEY ";
                    break;
                }
            }

            if (col.AutoIncrement)
            {
                // Seed and step are formatted with the invariant culture so the numbers in the SQL
                // text do not depend on the machine's regional settings.
                autoVal = " IDENTITY(" + col.AutoIncrementSeed.ToString(CultureInfo.InvariantCulture) + "," + col.AutoIncrementStep.ToString(CultureInfo.InvariantCulture) + ") ";
            }

            // Dispatches on the full CLR type name. The names of the SqlDbType members used here
            // match the T-SQL type keywords, so ToString yields valid type text; DateTime maps to
            // SmallDateTime, Double to Float and Single to Real.
            switch (col.DataType.ToString())
            {
                case "System.String":
                    strType = StringDef(col);
                    break;
                case "System.Int16":
                    strType = SqlDbType.SmallInt.ToString();
                    break;
                case "System.Int32":
                    strType = SqlDbType.Int.ToString();
                    break;
                case "System.Int64":
                    strType = SqlDbType.BigInt.ToString();
                    break;
                case "System.Byte[]":
                    strType = SqlDbType.Image.ToString();
                    break;
                case "System.Boolean":
                    strType = SqlDbType.Bit.ToString();
                    break;
                case "System.Char[]":
                    // Char arrays of length 1 to 4000 become NChar(n), anything else NText; at
                    // exactly 4000 this gives NChar(4000), whereas StringDef turns a 4000-length
                    // string into NText.
                    if (col.MaxLength > 0 && col.MaxLength <= 4000)
                        strType = SqlDbType.NChar.ToString() + "(" + col.MaxLength.ToString(CultureInfo.InvariantCulture) + ")";
                    else
                        strType = SqlDbType.NText.ToString();
                    break;
                case "System.DateTime":
                    strType = SqlDbType.SmallDateTime.ToString();
                    break;
                case "System.Decimal":
                    // No precision or scale is written, so SQL Server's default decimal(18,0)
                    // applies and fractional digits are not stored.
                    strType = SqlDbType.Decimal.ToString();
                    break;
                case "System.Single":
                    strType = SqlDbType.Real.ToString();
                    break;
                case "System.Object":
                    // Written as a literal because the SqlDbType member for this type, Variant,
                    // does not match the T-SQL keyword sql_variant.
                    strType = "sql_variant";
                    break;
                case "System.Byte":
                    strType = SqlDbType.TinyInt.ToString();
                    break;
                case "System.Guid":
                    strType = SqlDbType.UniqueIdentifier.ToString();
                    break;
                case "System.Double":
                    strType = SqlDbType.Float.ToString();
                    break;
                default:
                    // Any type not listed, for example TimeSpan, falls back to Image.
                    strType = SqlDbType.Image.ToString();
                    break;
            }
            // Nullability, identity and key fragments carry their own surrounding spaces, so plain
            // concatenation keeps them separated.
            strRetType = strType + strNull + autoVal + strPrimKey;
            return strRetType;
        }

        /// <summary>
        /// Raise an event to inform observers about progress
        /// </summary>
        private void RaiseActionProgressEvent()
        {
            // The counter advances only while someone is subscribed, so rowsDone counts reported
            // rows, not all inserted rows.
            if (RowUpdated != null)
            {
                rowsDone++;
                RowUpdateEventArgs e = new RowUpdateEventArgs(rowsDone,rowsTodo);
                RowUpdated(this, e);
            }
        }
        /// <summary>
        /// Define a sql string
        /// </summary>
        private static string StringDef(DataColumn col)
        {
            // MaxLength 1 to 3999 gives NVarChar(n), while 4000 and above, or the unset value -1,
            // gives NText. A MaxLength of 50 yields "NVarChar(50)".
            string cmdIns = string.Empty;
            int TEXT_FIELD_MAX_SIZE = 4000;
            int fieldSize = col.MaxLength;

            if (fieldSize > 0)
            {
                if (fieldSize < TEXT_FIELD_MAX_SIZE)
                {
                    cmdIns = SqlDbType.NVarChar.ToString() + "(" + fieldSize.ToString(CultureInfo.InvariantCulture) + ")";
                }
                else
                {
                    cmdIns = SqlDbType.NText.ToString();
                }
            }
            else
            {
                cmdIns = SqlDbType.NText.ToString();
            }

            // A non-null default must be a string here because of the cast. Single quotes are
            // doubled so that O'Brien becomes DEFAULT 'O''Brien'.
            if (!(col.DefaultValue is DBNull))
            {
                cmdIns = cmdIns + " DEFAULT '" + ((string)col.DefaultValue).Replace("'", "''") + "'";
            }
            return cmdIns;
        }

        public bool AddDataBaseUser(string loginName, string userName, string databaseName)
        {
            // Delegates to SqlServerUtil with this object's connection; the connection's state is
            // left to the helper.
            return SqlServerUtil.AddDatabaseUser(dbConnection, loginName, userName, databaseName);
        }

        /// <summary>
        /// Add relations between tables
        /// </summary>
        public bool AddRelations(DataSet structure)
        {
            // Emits one foreign-key constraint per DataRelation in the set, using the referential
            // rules of the child key constraint.
            bool retVal = false;

            SqlCommand cmd = this.dbConnection.CreateCommand();

            /* relation structure 
             * Create Table1
             * Create Table2
             * -- Set up the relationship inside the database
             * ALTER TABLE Table2 ADD CONSTRAINT 
             * FK_Table2_Table1
             * FOREIGN KEY (Table1ID) 
             *  REFERENCES Table1 (Table1ID)
             */

            foreach (System.Data.DataRelation thisRelation in structure.Relations)
            {
                System.Data.DataTable parent = thisRelation.ParentTable;
                System.Data.DataTable child = thisRelation.ChildTable;
            
                System.Data.DataColumn[] parCol = thisRelation.ParentColumns;
                System.Data.DataColumn[] chilCol = thisRelation.ChildColumns;

                // The delete and update rules are written into the SQL as the names of the Rule
                // enum members.
                Rule delRule = thisRelation.ChildKeyConstraint.DeleteRule;
                Rule upDRule = thisRelation.ChildKeyConstraint.UpdateRule;
               
                string childKey = string.Empty;
                
                // Column names are joined with ", " and placed inside one bracket pair, so a
                // single column OrderID gives "FOREIGN KEY ([OrderID] )".
                foreach (System.Data.DataColumn cc in chilCol)
                {
                    if (childKey.Length > 0) { childKey += ", "; }
                    childKey += cc.ColumnName;
                }

                string parentKey = string.Empty;
                foreach (System.Data.DataColumn pc in parCol)
                {
                    if (parentKey.Length > 0) { parentKey += ", "; }
                    parentKey += pc.ColumnName;
                }

                // The constraint name joins the child and parent tables' string forms; with no
                // DisplayExpression these are the table names, so Orders and Customers give
                // [OrdersCustomers].
                string cmdRel = "ALTER TABLE  [" + child.TableName + "]" +
                                "  ADD CONSTRAINT [" + child + parent + "]" +
                                " FOREIGN KEY ([" + childKey + "] ) " +
                                "REFERENCES [" + parent.TableName + "] ([" + parentKey +  "])" +
                                " ON UPDATE " + upDRule.ToString() +
                                " ON DELETE " + delRule.ToString();

                // Statements are executed only while the connection is open; otherwise the loop
                // builds them and runs nothing.
                if (this.dbConnection.State == ConnectionState.Open)
                {
                    cmd.CommandText = cmdRel;
                    cmd.ExecuteNonQuery();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Delegates to SqlServerUtil with this object's connection.
        /// </summary>
        public bool AddServerLogin(string loginName, string loginPwd, string defaultDatabase)
        {
            return SqlServerUtil.AddServerLogin(dbConnection, loginName, loginPwd, defaultDatabase);
        }

        public void AutoCreate(DataTable dt)
        {
            // Adds to an existing table only the columns that it lacks; when the database or the
            // table is missing, nothing is created.
            SqlServerUtil serv = new SqlServerUtil();
            serv.InitConnection(mServer, mDatabase, mUser, mPassword);
            if (serv.OpenConnection())
            {
                if (serv.DataBaseExists(mDatabase))
                {
                    if (serv.DataBaseTableExists(dt.TableName))
                    {
                        // DataView.Find searches on the view's sort key, so this lookup relies on
                        // the returned view being sorted by COLUMN_NAME.
                        DataView dv = serv.GetColumns("COLUMN_NAME", dt.TableName);

                        int index = -1;
                        foreach (DataColumn col in dt.Columns)
                        {
                            // Find returns -1 when no column of that name exists, which triggers
                            // CreateField below.
                            index = dv.Find(col.ColumnName);

                            if (index < 0)
                            {
                                CreateField(col, dt, serv);
                            }
                        }
                    }
                }
            }
            serv.Dispose();
            
        }

        /// <summary>
        /// Do the process of backup
        /// </summary>
        public bool BackupDatabase(string dbName, string fileName)
        {
            // Uses an SMO Server built from the stored settings; when the four-argument Init has
            // not run, srv is null and is passed on as it is.
            Microsoft.SqlServer.Management.Smo.Server srv = ConnectToServer();
            SqlServerUtil serv = new SqlServerUtil();
            // Adds the handlers subscribed at this moment to the helper's event; a null event adds
            // nothing, and handlers subscribed later are not seen by this backup.
            serv.PercentCompleted += PercentCompleted;
            return serv.BackupDatabase(dbName, fileName, srv);
        }

        private Microsoft.SqlServer.Management.Smo.Server ConnectToServer()
        {
            Microsoft.SqlServer.Management.Smo.Server srv = null;
            // With no server name the result is null. A stored user selects SQL Server
            // authentication with the stored password and database; otherwise Windows
            // authentication is used.
            if (mServer.Length > 0)
            {
                 
                ServerConnection connection = new ServerConnection();
                
                connection.ServerInstance = mServer;
                 
                if (mUser.Length > 0)
                {
                    connection.LoginSecure = false;
                    connection.Login = mUser;
                    connection.Password = mPassword;
                    connection.DatabaseName = mDatabase;
                }
                else
                {
                    connection.LoginSecure = true;
                }
                try
                {
                    // A failure while creating the Server object is printed to the console and
                    // leaves the result null.
                    srv = new Microsoft.SqlServer.Management.Smo.Server(connection);
                }
                catch (Exception exp)
                {
                    System.Console.WriteLine(exp.Message);
                }
            }
            return srv;
        }

        /// <summary>
        /// Build the database structure
        /// </summary>
        public bool BuildDBStructure(DataSet structure)
        {
            // Creates one table per DataTable on the already-open connection and returns false
            // when the set is null, the connection is missing or not open, or the set has no
            // tables. The first failing CREATE TABLE throws with the table name and SQL appended,
            // and tables created before it remain.
            bool retVal = false;

            if (structure != null)
            {
                if (dbConnection != null)
                {
                    if (this.dbConnection.State == ConnectionState.Open)
                    {
                        string cmdCrea = string.Empty;
                        SqlCommand cmd = this.dbConnection.CreateCommand();
                       

                        foreach (System.Data.DataTable dt in structure.Tables)
                        {
                            cmdCrea = BuildSQLCommand(dt);
                            // An empty statement means the table has no columns; it is skipped but
                            // still counted as success.
                            if (cmdCrea.Length > 0)
                            {
                                cmd.CommandText = cmdCrea;
                                try
                                {
                                    cmd.ExecuteNonQuery();
                                    retVal = true;
                                }
                                catch (Exception exp)
                                {
                                    retVal = false;
                                    string msg = exp.Message + Environment.NewLine + dt.TableName + Environment.NewLine + cmdCrea;
                                    throw new Exception(msg, exp);
                                } 
                            }
                            else { retVal = true; } // empty table creation is also considered as successful
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Return the command creation of the table
        /// </summary>
        private static string BuildSQLCommand(DataTable dt)
        {
            // Joins all column definitions into one CREATE TABLE. A table People with an Int32 key
            // Id and a nullable string Name of MaxLength 50 gives CREATE TABLE [People] ( [Id] Int
            // NOT NULL PRIMARY KEY, [Name] NVarChar(50) NULL ), with extra spaces. A table without
            // columns yields an empty string.
            string retVal;
            string strFields = string.Empty;

            DataColumn[] priKey = dt.PrimaryKey;

            retVal = "CREATE TABLE [" + dt.TableName + "] ";

            foreach (DataColumn col in dt.Columns)
            {
                if (strFields.Length > 0)
                {
                    strFields = strFields + ",";

                }
                string colDef = GetDataType(col, priKey);

                strFields = strFields + " [" + col.ColumnName + "] " + colDef + " ";
            }

            if (strFields.Length > 0)
            {
                retVal = retVal + " (" + strFields + ")";
            }
            else
            {
                retVal = string.Empty;
            }

            return retVal;
        }

        /// <summary>
        /// Close connection to DB
        /// </summary>
        public bool Close()
        {
            // Closes only an open connection and returns true when it is no longer open, which
            // also holds when no connection exists.
            if (dbConnection != null)
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    try
                    {
                        dbConnection.Close();
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            return !ConnectionOpen();
        }

        /// <summary>
        /// Verify if DB Connection is Opened
        /// </summary>
        /// <returns>Status of conection (Open/Closed)</returns>
        public bool ConnectionOpen()
        {
            // True only when a connection exists and its state is Open; Broken or Connecting
            // counts as not open.
            bool retVal = false;
            if (dbConnection != null)
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Creates a DataBase from file name
        /// </summary>
        /// <returns>true if the database base database file was sucesfully created</returns>
        public bool CreateDatabase()
        {
            // Creates the database at server level only when it does not yet exist, and returns
            // false when it already exists. Success is confirmed by finding a file in
            // sys.master_files whose logical name equals the database name.
            bool retVal = false;

            SqlServerUtil serv = new SqlServerUtil();
            serv.InitConnection(mServer, string.Empty, mUser, mPassword);
            if (serv.OpenConnection())
            {
                if (!serv.DataBaseExists(mDatabase.Trim()))
                {
                    SqlCommand cmdCrea = new SqlCommand();
                    cmdCrea.CommandType = CommandType.Text;
                    // The name is trimmed and each "]" is doubled so that the bracketed identifier
                    // stays intact.
                    cmdCrea.CommandText = "create database [" + mDatabase.Trim().Replace("]", "]]") + "]";
                    cmdCrea.Connection = serv.ServerConnection;
                    cmdCrea.ExecuteNonQuery();

                    // size is counted in 8 KB pages, so dividing by 128 gives megabytes; for
                    // example, 1024 pages is 8.0 MB.
                    cmdCrea.CommandText = "SELECT name, size, size*1.0/128 AS [Size in MBs] ";
                    cmdCrea.CommandText = cmdCrea.CommandText + "FROM sys.master_files WHERE name = @name";
                    cmdCrea.Parameters.AddWithValue("@name", mDatabase.Trim());

                    SqlDataReader rdr = cmdCrea.ExecuteReader();

                    while (rdr.Read())
                    {
                        retVal = true;
                        // Each matching file row is also written to the console.
                        System.Console.WriteLine(String.Format("{0}, {1}, {2}", rdr[0], rdr[1], rdr[2]));
                    }
                }
            }
            serv.Dispose();
            return retVal;
        }

        /// <summary>
        /// Returns the active folder for the database
        /// </summary>
        public string DataBasePrimaryFolder(string databaseName)
        {
            // Returns an empty string when no SMO Server could be built.
            string retVal = string.Empty;
            Microsoft.SqlServer.Management.Smo.Server srv = ConnectToServer();
            if (srv != null)
            {
                retVal = SqlServerUtil.DataBasesPrimaryFilePath(srv, databaseName);
            }
            return retVal;
        }

        public string DataBaseDataFile(string dataBaseName, string fileType)
        {
            // The file type is matched without regard to case, so ".MDF" works. The first log or
            // data file path is returned, and any other type, or an empty list, gives an empty
            // string.
            string retVal = string.Empty;

            if (StrEq(fileType, ".ldf"))
            {
                Microsoft.SqlServer.Management.Smo.Server srv = ConnectToServer();
                List<string> fileList = SqlServerUtil.DataBasesLogFiles(srv,dataBaseName);
                if (fileList != null && fileList.Count > 0)
                {
                    retVal = fileList[0];
                }
            }
            else if (StrEq(fileType, ".mdf"))
            {
                Microsoft.SqlServer.Management.Smo.Server srv = ConnectToServer();
                List<string> fileList = SqlServerUtil.DataBasesFiles(srv, dataBaseName);
                if (fileList != null && fileList.Count > 0)
                {
                    retVal = fileList[0];
                }
            }
            return retVal;
        }

        public bool FindTable(string tableName)
        {
            // Opens its own connection with the stored settings and returns true only when both
            // the database and the table exist.
            bool retVal = false;
            SqlServerUtil serv = new SqlServerUtil();

            serv.InitConnection(mServer, mDatabase, mUser, mPassword);
            if (serv.OpenConnection())
            {
                if (serv.DataBaseExists(mDatabase))
                {
                    if (serv.DataBaseTableExists(tableName))
                    {
                        retVal = true;
                    }
                }
            }
            serv.Dispose();
            return retVal;
        }

        private bool StrEq(string s1, string s2)
        {
            // Ordinal, case-insensitive comparison, so ".Ldf" equals ".ldf".
            bool retVal = false;
            if (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                retVal = true;
            }
            return retVal;
        }

        public bool DeleteDataBaseUser(string userName, string databaseName)
        {
            // Delegates to SqlServerUtil with this object's connection.
            return SqlServerUtil.DeleteDatabaseUser(dbConnection, userName, databaseName);
        }

        public int ExecuteNonQuery(string cmdText)
        {
            // Returns -1 when the text is empty, the connection cannot be opened or the command
            // fails. A connection opened here is closed again, and an already-open one stays open.
            int retVal = -1;
            if (cmdText.Length > 0)
            {
                if (ConnectionOpen())
                {
                    retVal = CmdExecuteNonQuery(cmdText);
                }
                else if (Open())
                {
                    retVal = CmdExecuteNonQuery(cmdText);
                    Close();
                }
            }
            return retVal;

        }

        private int CmdExecuteNonQuery(string cmdText)
        {
            int retVal = -1;
            sqlCmd.CommandText = cmdText;
            sqlCmd.CommandType = CommandType.Text;
            sqlCmd.Connection = dbConnection;
            try
            {
                // SqlCommand.ExecuteNonQuery also gives -1 for statements without a row count,
                // such as CREATE TABLE, so a failure shows only through LastError.
                retVal = sqlCmd.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                lastError = exp.Message;
            }
            return retVal;
        }

        public int ExecuteNonQuery(object cmd)
        {
            // A failing command gives -1, as in the text overload; 0 means no command was run.
            int retVal = 0;
            // The local variable hides the sqlCmd field; the caller's command is executed, not the
            // shared one.
            SqlCommand sqlCmd = cmd as SqlCommand;

            if (sqlCmd != null)
            {
                if (ConnectionOpen())
                {
                    retVal = CmdExecuteNonQuery(sqlCmd);
                }
                else if (Open())
                {
                    retVal = CmdExecuteNonQuery(sqlCmd);
                    Close();
                }
            }
            return retVal;
        }

        private int CmdExecuteNonQuery(SqlCommand sqlCmd)
        {
            int retVal = 0;
            try
            {
                // The command is moved onto this object's connection whatever connection it had
                // before.
                sqlCmd.Connection = dbConnection;
                retVal = sqlCmd.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                lastError = exp.Message;
                retVal = -1;
            }
            return retVal;
        }

        public int ExecuteScalar(object cmd)
        {
            // Returns -1 when the argument is not a SqlCommand or the connection cannot be opened;
            // exceptions from the query are not caught and reach the caller.
            int retVal = -1;
            SqlCommand sqlCmd = cmd as SqlCommand;

            if (sqlCmd != null)
            {
                if (ConnectionOpen())
                {
                    retVal = CmdExecuteScalar(sqlCmd);
                }
                else if (Open())
                {
                    retVal = CmdExecuteScalar(sqlCmd);
                    Close();
                }
            }
            return retVal;
        }

        private int CmdExecuteScalar(SqlCommand sqlCmd)
        {
            // Returns an int result directly and converts a decimal with Convert.ToInt32, which
            // rounds, so 42.0 gives 42 and 2.5 gives 2. Null, DBNull and other types such as long
            // give -1, the same as a real value of -1.
            int retVal = -1;
            sqlCmd.Connection = dbConnection;
            object ret = sqlCmd.ExecuteScalar();
            if (ret != null)
            {
                if (ret is int)
                {
                    retVal = (int)ret;
                }
                if (ret is Decimal)
                {
                    retVal = Convert.ToInt32(ret);
                }
            }
            return retVal;
        }

        public int ExecuteScalar(string query)
        {
            int retVal = -1;
            if (ConnectionOpen())
            {
                retVal = CmdExecuteScalar(query);
            }
            else if (Open())
            {
                retVal = CmdExecuteScalar(query);
                Close();
            }
            return retVal;
        }

        private int CmdExecuteScalar(string query)
        {
            // Unlike the SqlCommand overload, only an int result is accepted; a decimal result
            // gives -1 here.
            int retVal = -1;

            SqlCommand cmd = new SqlCommand();

            cmd.CommandText = query;
            cmd.CommandType = CommandType.Text;
            cmd.Connection = dbConnection;

            object ret = cmd.ExecuteScalar();

            if (ret != null)
            {
                if (ret is int)
                {
                    retVal = (int)ret;
                }
            }
            return retVal;
        }

        public int ExecuteStoredProcedure(object[] parameters, string procedure)
        {
            // Needs an already-open connection and does not open one. The procedure runs only when
            // a parameter array is supplied, so pass an empty array for a procedure without
            // parameters.
            int retVal = -1;
            SqlCommand command = new SqlCommand(procedure, dbConnection);
            command.CommandType = CommandType.StoredProcedure;

            if (parameters != null)
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    // Each element must be a SqlParameter, or the cast throws; a parameter that
                    // already belongs to another command's collection cannot be added again.
                    SqlParameter param = (SqlParameter)parameters[i];
                    command.Parameters.Add(param);
                }
                try
                {
                    retVal = command.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
            }
            return retVal;
        }

        public DataTable GetDataBaseConnections()
        {
            // Delegates to SqlServerUtil with this object's connection.
            return SqlServerUtil.GetDataBaseConnections(dbConnection);
        }

        public static List<SQLServer> GetServerInfo()
        {
            // Asks the network for visible SQL Server instances; the columns are read by position
            // as server name, instance name, clustered flag and version.
            DataTable dt = SqlDataSourceEnumerator.Instance.GetDataSources();
            
            List<SQLServer> serverLst = new List<SQLServer>();
            
            SQLServer SrvInfo;
            
            foreach (DataRow dr in dt.Rows)
            {
                SrvInfo = new SQLServer();
                SrvInfo.Name = dr.ItemArray[0] as String;
                SrvInfo.InstanceName = dr.ItemArray[1] as String;
                SrvInfo.IsClustered = dr.ItemArray[2] as String;
                SrvInfo.Version = dr.ItemArray[3] as String;

                serverLst.Add(SrvInfo);
            }
            return serverLst;
        }

        public List<String> GetServerLogins()
        {
            // Delegates to SqlServerUtil with this object's connection.
            return SqlServerUtil.GetServerLogins(dbConnection);
        }
        /// <summary>
        /// Returns an empty string if the server name cannot be retrieved;
        /// </summary>
        public string GetServerName()
        {
            // Requires a prior Init, because dbConnection is used directly. A closed connection is
            // opened and closed around the query, and QueryDT then sees it open and leaves it so.
            string retVal = string.Empty;
            string strSQL = "SELECT CONVERT(char(128), SERVERPROPERTY('MachineName'))";

            DataTable dt = null;
            if (!ConnectionOpen())
            {
                dbConnection.Open();
                dt = QueryDT(strSQL, true);
                dbConnection.Close();
            }
            else
            {
                dt = QueryDT(strSQL, true);
            }
            
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    retVal = dt.Rows[0][0].ToString();
                }
            }

            // The char(128) conversion pads the name with spaces, hence the Trim; a failed query
            // returns an empty string.
            return retVal.Trim();
        }

        public void Init(string dataSource, string dataDirectory, string dataFile)
        {
            // Connects to an attached database file through a user instance with Windows
            // authentication; the stored server, user and database stay unchanged.
            string fullPath = Path.Combine(dataDirectory, dataFile);

            mConnection = "Data Source=" + dataSource + ";AttachDbFilename=" + fullPath + ";Integrated Security=True; User Instance=True; ProviderName=\"System.Data.SqlClient\"";

            // Only the first Init creates the connection; later calls change mConnection, which
            // Open applies the next time it opens a closed connection.
            if (dbConnection == null)
            {
                dbConnection = new SqlConnection();
                dbConnection.ConnectionString = mConnection;
            }
        }

        /// <summary>
        /// Stores the settings that the server-level methods reuse and builds a connection string
        /// with pooling and the current timeout, for example "Connect Timeout=30".
        /// </summary>
        public void Init(string dbSource, string dbName, string userName, string passWord)
        {
            mUser = userName;
            mPassword = passWord;
            mServer = dbSource;
            mDatabase = dbName;

            // A non-empty user or password selects SQL Server authentication; when both are empty,
            // the string uses integrated security.
            if ((userName.Length > 0) || (passWord.Length > 0))
            {
                mConnection = "workstation id=" + mServer +
                              ";packet size=4096;Trusted_Connection=no;User ID=" +
                              mUser +
                              ";Password=" + mPassword + ";Connect Timeout=" + ConnectionTimeout.ToString() +
                              ";data source=" + mServer +
                              ";persist security info=True;Pooling=true;initial catalog=" + mDatabase;
            }
            else
            {
                mConnection = "Password=; Persist Security Info=True;integrated security=SSPI;workstation id=" +
                              mServer
                              + ";Initial Catalog=" + mDatabase
                              + ";Connect Timeout=" + ConnectionTimeout.ToString() +
                              ";Pooling=true;Data Source=" + mServer;
            }
            if (dbConnection == null)
            {
                dbConnection = new SqlConnection();
                dbConnection.ConnectionString = mConnection;
            }
        }
        public void Init(string connectionString)
        {
            // The string is taken as given, and the stored server, user and database stay
            // unchanged.
            mConnection = connectionString;
            if (dbConnection == null)
            {
                dbConnection = new SqlConnection();
                dbConnection.ConnectionString = mConnection;
            }

        }
        /// <summary>
        /// lists all databases registeres on the server  
        /// </summary>
        public ArrayList ListAllDatabaseOfServer()
        {
            // Returns database names sorted ascending; the list is empty when the server
            // connection fails or no table comes back.
            ArrayList retVal = new ArrayList();

            SqlServerUtil serv = new SqlServerUtil();
            serv.InitConnection(mServer, string.Empty, mUser, mPassword);
            if (serv.OpenConnection())
            {
                DataTable dt = serv.DataBaseList();
                if (dt != null)
                {
                    DataView dv = new DataView(dt);
                    dv.Sort = "database_name  ASC";
                    foreach (DataRowView rowView in dv)
                    {
                        retVal.Add(rowView["database_name"].ToString());
                    }
                }
            }
            serv.Dispose();
            return retVal;
        }
        /// <summary>
        /// Returns the list of registered servers on local machine
        /// </summary>
        public static ArrayList ListAllRegisteredServers()
        {
            // Returns null, not an empty list, when no server is found. A named instance is
            // written as "server\instance", a default instance as the bare server name.
            ArrayList retVal = null;

            SqlServerUtil serv = new SqlServerUtil();

            List<SQLServer> lstServers = GetServerInfo();

            if (lstServers != null && lstServers.Count > 0)
            {
                retVal = new ArrayList();
                foreach (SQLServer srv in lstServers)
                {
                    if (srv.InstanceName.Length > 0)
                    {
                        retVal.Add(srv.Name + "\\" + srv.InstanceName);
                    }
                    else
                    {
                        retVal.Add(srv.Name);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// lists all registered databases servers
        /// </summary>
        /// <returns>ArrayList object with all serversnames</returns>
        public static ArrayList ListAllServers()
        {
            ArrayList ret = new ArrayList();

            // The result of ListAllRegisteredServers replaces the new list, so this can also
            // return null.
            ret = ListAllRegisteredServers();

            return ret;
        }
        /// <summary>
        /// Open connection to DB
        /// </summary>
        /// <returns>connected state</returns>
        public bool Open()
        {
            // Acts only on a Closed connection and reapplies mConnection before opening; failures
            // are rethrown. The result is true only when the connection ends up open.
            if (dbConnection != null)
            {
                if (dbConnection.State == ConnectionState.Closed)
                {
                    try
                    {
                        dbConnection.ConnectionString = mConnection;
                        dbConnection.Open();
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            return ConnectionOpen();
        }

        public SqlDataReader QueryDR(string cmdText)
        {
            // Needs an open connection and opens nothing itself. Returns null for empty text, a
            // closed connection or a failing query. The caller must close the reader before
            // running other commands on the same connection.
            SqlDataReader rdr = null;
            if (cmdText.Length > 0)
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    SqlCommand cmd = new SqlCommand();

                    cmd.CommandText = cmdText;
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = dbConnection;

                    try
                    {
                        rdr = cmd.ExecuteReader();
                    }
                    catch (Exception exp)
                    {
                        System.Console.WriteLine(exp.Message);
                    }

                }
            }
            return rdr;
        }

        public DataTable QueryDT(object command, bool acceptChangesDuringFill)
        {
            // Returns null when the argument is not a SqlCommand, its text is empty, the
            // connection cannot be opened or the fill fails. The caller's command is disposed by
            // FillDataTable.
            DataTable dt = null;
            SqlCommand cmd = command as SqlCommand;

            if (cmd != null)
            {
                if (cmd.CommandText.Length > 0)
                {
                    if (ConnectionOpen())
                    {
                        dt = FillDataTable(cmd, acceptChangesDuringFill);
                    }
                    else if (Open())
                    {
                        dt = FillDataTable(cmd, acceptChangesDuringFill);
                        Close();
                    }
                }
            }
            return dt;
        }

        private DataTable FillDataTable(SqlCommand cmd, bool acceptChangesDuringFill)
        {
            DataTable dt = null;

            // With AcceptChangesDuringFill false the filled rows stay in the Added state, so they
            // can be passed to UpdateDB and inserted elsewhere.
            cmd.Connection = dbConnection;
            SqlDataAdapter da = new SqlDataAdapter();
            da.AcceptChangesDuringFill = acceptChangesDuringFill;
            da.SelectCommand = cmd;

            try
            {
                // The result table is always named "Result" and uses invariant culture for sorting
                // and comparisons.
                dt = new DataTable("Result");
                dt.Locale = CultureInfo.InvariantCulture;
                da.Fill(dt);
            }
            catch(Exception exp)
            {
                // On failure null is returned rather than the table created above.
                OBFileUtilities.WriteSDTSLog("OBDataAdapter", "FillDataTable Error: " + exp.Message);
                dt = null;
            }
            finally
            {
                // Disposes the command even when it came from the caller, so it cannot be reused
                // afterward.
                cmd.Dispose();
                da.Dispose();
            }
            return dt;
        }

        /// <summary>
        /// Fill a DataTable with the result of the query
        /// </summary>
        public DataTable QueryDT(string cmdText, bool acceptChangesDuringFill)
        {
            // Same result rules as the SqlCommand overload, with a command built from the text.
            DataTable dt = null;
            if (cmdText.Length > 0)
            {
                SqlCommand cmd = new SqlCommand();

                cmd.CommandText = cmdText;
                cmd.CommandType = CommandType.Text;

                if (ConnectionOpen())
                {
                    dt = FillDataTable(cmd,acceptChangesDuringFill);
                }
                else if (Open())
                {
                    dt = FillDataTable(cmd, acceptChangesDuringFill);
                    Close();
                }
            }
            return dt;

        }

        /// <summary>
        /// Restore a database from file
        /// </summary>
        public bool RestoreDataBase(string dbName, string fileName)
        {
            // Like the backup, this uses the stored settings and the handlers subscribed at call
            // time; the helper's error message is copied into LastError.
            Microsoft.SqlServer.Management.Smo.Server srv = ConnectToServer();
            SqlServerUtil serv = new SqlServerUtil();

            serv.PercentCompleted += PercentCompleted;
            bool retVal = serv.RestoreDatabase(dbName, fileName, srv);
            lastError = serv.LastError;
            return retVal;
        }

        /// <summary>
        /// rebuild indexes and identity numbers for each table of database
        /// </summary>
        public bool RunMaintenance()
        {
            // Calls ResetIdentity for each table of the database; the return value reflects only
            // the last table, and false is returned when there are no tables or the connection
            // fails.
            bool retVal = false;

            SqlServerUtil serv = new SqlServerUtil();
            serv.InitConnection(mServer, mDatabase, mUser, mPassword);

            if (serv.OpenConnection())
            {
                DataTable dt = serv.DataBaseTables();

                if (dt != null)
                {
                    string sTableName;
                    foreach (DataRow row in dt.Rows)
                    {
                        sTableName = row["TABLE_NAME"].ToString();
                        retVal = serv.ResetIdentity(sTableName);
                    }

                }
            }
            serv.Dispose();
            return retVal;
        }

        public ArrayList ServerInfo()
        {
            // Returns name and value pairs as string[2] entries; each entry gets a new array so
            // that adding it does not change earlier entries.
            ArrayList infos = new ArrayList();
            Microsoft.SqlServer.Management.Smo.Server srv = ConnectToServer();

            if (srv != null)
            {
                // Failures while reading the server's properties are added as an "Error: " entry
                // instead of being thrown.
                string[] rec = new string[2];

                try
                {
                    Information info = srv.Information;

                    rec[0] = "NetName";
                    rec[1] = info.NetName;
                    infos.Add(rec);
                    rec = new string[2];
                    rec[0] = "Platform";
                    rec[1] = info.Platform;
                    infos.Add(rec);
                    rec = new string[2];

                    rec[0] = "Version";
                    rec[1] = info.VersionString;
                    infos.Add(rec);
                    Microsoft.SqlServer.Management.Smo.Server parentsrv = info.Parent;

                    // The instance name is empty for a default instance, so this entry appears
                    // only for named instances.
                    if (parentsrv.InstanceName.Length > 0)
                    {
                        rec = new string[2];
                        rec[0] = "InstanceName";
                        rec[1] = parentsrv.InstanceName;
                        infos.Add(rec);
                    }

                    rec = new string[2];
                    rec[0] = "LoginMode";
                    rec[1] = parentsrv.Settings.LoginMode.ToString();
                    infos.Add(rec);
                }
                catch (Exception exp)
                {
                    rec[0] = "Error: ";
                    rec[1] = exp.Message;
                    infos.Add(rec);
                }
            }
            return infos;
        }

        public bool ShrinkDatabase(string dataBaseName, int freeSpaceInPercent)
        {
            // Connects at server level and passes the database name and the free-space percentage
            // to the helper; a failed connection returns false.
            bool retVal = false;
            SqlServerUtil serv = new SqlServerUtil();

            serv.InitConnection(mServer, String.Empty, mUser, mPassword);

            if (serv.OpenConnection())
            {
                retVal = serv.ShrinkDatabase(dataBaseName, freeSpaceInPercent);
            }
            serv.Dispose();
            return retVal;
        }

        /// <summary>
        /// Do the update of DB with the serverChanges of DataTable
        /// </summary>
        /// <param name="serverChanges">DataTable to updated</param>
        /// <returns>Number of affected rows, -1 if an update failed</returns>
        public int UpdateDB(DataTable serverChanges, object deleteCmd, object updateCmd, object insertCmd)
        {
            // Returns 0 for a null table or one without rows. Null or non-SqlCommand arguments
            // leave that adapter command unset, and each set command is moved onto this
            // connection.
            int retVal = 0;

            if (serverChanges != null && serverChanges.Rows.Count > 0)
            {
                // Created before every update so that the insert handler queries the identity on
                // this object's current connection.
                cmdGetIdentity = new SqlCommand("SELECT @@IDENTITY", dbConnection);
                SqlDataAdapter da = new SqlDataAdapter();

                SqlCommand delCmd = deleteCmd as SqlCommand;
                if (delCmd != null)
                {
                    delCmd.Connection = dbConnection;
                    da.DeleteCommand = delCmd;
                }

                SqlCommand upCmd = updateCmd as SqlCommand;
                if (upCmd != null)
                {
                    upCmd.Connection = dbConnection;
                    da.UpdateCommand = upCmd;
                }
                SqlCommand insCmd = insertCmd as SqlCommand;
                if (insCmd != null)
                {
                    insCmd.Connection = dbConnection;
                    da.InsertCommand = insCmd;
                }

                if (ConnectionOpen())
                {
                    retVal = DataAdapterUpdate(da, serverChanges);
                }
                else if (Open())
                {
                    retVal = DataAdapterUpdate(da, serverChanges);
                    Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// do the update to the database
        /// </summary>
        private int DataAdapterUpdate(SqlDataAdapter da, DataTable serverChanges)
        {
            // Sends deleted rows first, then modified rows, then added rows, and returns the
            // summed affected counts; for example, 2 deletions, 3 modifications and 1 insertion
            // give 6. Deleting first frees key values that the later rows may reuse.
            int retVal = 0;

            // The handler is attached to the new adapter made for this call, so it fires once per
            // row.
            da.RowUpdated += new SqlRowUpdatedEventHandler(da_RowUpdated);

            try
            {
                // Select with only a row-state filter returns the rows in that state; a state
                // whose adapter command was not supplied makes Update throw, and the catch below
                // reports -1.
                DataRow[] rows = serverChanges.Select(null, null, DataViewRowState.Deleted);
                if (rows.Length > 0)
                {
                    retVal += da.Update(rows);
                }
                rows = serverChanges.Select(null, null, DataViewRowState.ModifiedCurrent);
                
                if (rows.Length > 0)
                {
                    retVal += da.Update(rows);
                }

                rows = serverChanges.Select(null, null, DataViewRowState.Added);
                if (rows.Length > 0)
                {
                    retVal += da.Update(rows);
                }
            }
            catch (Exception exp)
            {
                // Any failure stops the remaining batches and gives -1; the message is kept in
                // LastError instead of being thrown.
                lastError = exp.Message;
                retVal = -1;
            }
            return retVal;
        }

        public void UpdateDB(DataSet ds, string tableName, bool continueUpdateOnError)
        {
            // DbUpdate gets this object's connection; the update is committed after ExecuteUpdate,
            // and any exception rolls it back and is rethrown.
            DbUpdate DBUpdate = new DbUpdate();
            DBUpdate.Connection = dbConnection;
            try
            {
                DBUpdate.OpenConnection();
                DBUpdate.ExecuteUpdate(ds, tableName, continueUpdateOnError);
                DBUpdate.CommitTransaction();
            }
            catch
            {
                DBUpdate.RollbackTransaction();
                throw;
            }
            finally
            {
                // Disposed on success and on failure.
                DBUpdate.Dispose();
            }

        }

        public void UpdateDB(DataTable updTable, bool continueUpdateOnError)
        {
            // Same commit, rollback and dispose sequence as the DataSet overload, for a single
            // table.
            DbUpdate DBUpdate = new DbUpdate();
            DBUpdate.Connection = dbConnection;
            try
            {
                DBUpdate.OpenConnection();
                DBUpdate.ExecuteUpdate(updTable, continueUpdateOnError);
                DBUpdate.CommitTransaction();
            }
            catch
            {
                DBUpdate.RollbackTransaction();
                throw;
            }
            finally
            {
                DBUpdate.Dispose();
            }

        }

        public void Dispose()
        {
            // Releases the resources and skips finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            // A false argument does nothing; only the explicit Dispose path releases members.
            if (disposing)
            {
                if (!disposed)
                {
                    if (cmdGetIdentity != null)
                    {
                        cmdGetIdentity.Dispose();
                        cmdGetIdentity = null;
                    }
                    if (sqlCmd != null)
                    {
                        sqlCmd.Dispose();
                        sqlCmd = null;
                    }
                    if (dbConnection != null)
                    {
                        dbConnection.Dispose();
                        dbConnection = null;
                    }
                    if (transaction != null)
                    {
                        transaction.Dispose();
                        transaction = null;
                    }

                }
                // Set after the first release; later calls find it true and skip the cleanup.
                disposed = true;
            }
        }
        #endregion
    }
}
