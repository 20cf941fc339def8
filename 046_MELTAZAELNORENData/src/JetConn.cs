/*
 * Wraps one Jet OLE DB database file for the data layer: it runs queries and commands, writes
 * DataTable changes back, compacts the file, and builds databases, tables, columns, keys and
 * relations from DataSet schemas. Init must run first, because it sets the connection string and
 * creates the single OleDbConnection that every query method shares. The public query methods
 * reuse that connection when it is already open; otherwise they open it, do the work and close it
 * again, so the caller's connection state is unchanged. Schema work uses separate ADODB
 * connections and ADOX catalogs rather than that OleDbConnection. Many private helpers store a
 * caught error in LastError and return -1 or null, while opening, closing, creating and compacting
 * throw wrapped exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using JRO;
using ADODB;
using ADOX;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// StrEq from OBDataAdapterBase decides every case-insensitive table and column name match
    /// here. Dispose releases the OleDbConnection and the shared command.
    /// </summary>
    internal class JetConn : OBDataAdapterBase, IDisposable, IDbConnection
    {
        #region constants

        /// <summary>
        /// Kept as a string and parsed with the invariant culture in AddRelations, where it becomes
        /// the timeout in seconds of each ALTER TABLE command.
        /// </summary>
        private const string ConnectionTimeout = "5";

        #endregion

        #region member variables

        /// <summary>
        /// Text of the latest caught error. Only QueryDT(string) clears it before it runs, so after
        /// other calls it can still hold a message from an earlier one.
        /// </summary>
        private string lastError;
        /// <summary>
        /// Created by the first Init call and kept afterwards; a later Init changes only
        /// mConnection, which Open copies onto this connection the next time it opens it from a
        /// closed state.
        /// </summary>
        private OleDbConnection dbConnection;
        /// <summary>
        /// Full path of the database file, tested with File.Exists by DbCatalog and CreateDatabase.
        /// </summary>
        private string mDatabase;
        private string mPassword;
        /// <summary>
        /// The same string serves the OleDbConnection and the ADODB connections opened for catalog
        /// work, so it must be a Jet OLE DB string that both accept.
        /// </summary>
        private string mConnection;
        /// <summary>
        /// Reused by the string overload of CmdExecuteNonQuery, which overwrites its text, type and
        /// connection on every call. Several methods declare a local or parameter also named oleCmd
        /// that hides this field.
        /// </summary>
        private OleDbCommand oleCmd;
        private bool disposed = false;
        /// <summary>
        /// Progress counters for RowUpdated: DataAdapterUpdate sets rowsTodo to the number of added
        /// rows, and RaiseActionProgressEvent increments rowsDone after each inserted row gets its
        /// identity. Only UpdateDB(DataTable, bool) resets both to zero.
        /// </summary>
        private int rowsTodo;
        private int rowsDone;

        #endregion

        #region properties

        public OleDbConnection Connection
        {
            get { return dbConnection; }
        }

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        #endregion

        #region event declerations

        public event EventHandler<PercentCompleteArgs> PercentCompleted;
        /// <summary>
        /// Raised once for each inserted row whose new identity was read back, carrying the current
        /// rowsDone and rowsTodo.
        /// </summary>
        public event EventHandler<RowUpdateEventArgs> RowUpdated;

        #endregion

        #region Constructors

        /// <summary>
        /// dbConnection stays null here, so Init must run before Open or any query, since Open
        /// reads dbConnection.State directly.
        /// </summary>
        public JetConn()
        {
            lastError = String.Empty;
            mConnection = String.Empty;
            mDatabase = String.Empty;
            mPassword = String.Empty;
            rowsDone = 0;
            rowsTodo = 0;
            oleCmd = new OleDbCommand();
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Closes the catalog connection
        /// </summary>
        /// <param name="cat">Catalog</param>
        private static void CloseCatalog(Catalog cat)
        {
            if (cat != null)
            {
                Object con = cat.ActiveConnection;
                Type conType = con.GetType();
                // Compares the runtime type name, so only an ADODB ConnectionClass is closed and
                // an ActiveConnection of any other class is left as it is.
                if (conType.Name == "ConnectionClass")
                {
                    ConnectionClass ccon = (ConnectionClass)con;
                    ccon.Close();
                }
            }
        }

        /// <summary>
        /// Size of the actual column's data type.
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        private static int ColSize(DataColumn col)
        {
            // DataColumn.MaxLength is -1 when no limit is set; that becomes 0 for the ADOX
            // DefinedSize. Example: MaxLength 50 gives 50, MaxLength -1 gives 0.
            if (col.MaxLength < 0) return 0;
            return col.MaxLength;
        }

        /// <summary>
        /// Column's data type for ADOX
        /// </summary>
        private static DataTypeEnum ColType(DataColumn col)
        {
            // Any type not listed in the switch keeps this default, so for instance a TimeSpan or
            // UInt32 column becomes a long binary column.
            DataTypeEnum jetType = DataTypeEnum.adLongVarBinary;
            // The switch matches the full type name, such as System.String, not the Type object.
            String dataType = col.DataType.ToString();
            switch (dataType)
            {
                // Strings and char arrays with MaxLength from 0 to 255 become variable-length
                // text, for example 100 gives adVarWChar, while 256 or more gives adLongVarWChar.
                case "System.String":
                case "System.Char[]":
                    // A string column with MaxLength -1 (unlimited) becomes a memo column.
                    if (col.MaxLength >= 0 && col.MaxLength <= 255)
                        jetType = DataTypeEnum.adVarWChar;
                    else
                        jetType = DataTypeEnum.adLongVarWChar;
                    break;
                case "System.Int32":
                    jetType = DataTypeEnum.adInteger;
                    break;
                case "System.Int64":
                    jetType = DataTypeEnum.adInteger;
                    break;
                case "System.Byte[]":
                    // A byte array with a set MaxLength becomes fixed binary, whose size comes
                    // from ColSize; without a limit it becomes long binary.
                    jetType = col.MaxLength < 0 ? DataTypeEnum.adLongVarBinary : DataTypeEnum.adBinary;
                    break;
                case "System.Boolean":
                    jetType = DataTypeEnum.adBoolean;
                    break;
                case "System.DateTime":
                    jetType = DataTypeEnum.adDate;
                    break;
                case "System.Decimal":
                    jetType = DataTypeEnum.adNumeric;
                    break;
                case "System.Single":
                    jetType = DataTypeEnum.adSingle;
                    break;
                case "System.Int16":
                    jetType = DataTypeEnum.adSmallInt;
                    break;
                case "System.Object":
                    jetType = DataTypeEnum.adLongVarBinary;
                    break;
                case "System.Byte":
                    jetType = DataTypeEnum.adUnsignedTinyInt;
                    break;
                case "System.Guid":
                    jetType = DataTypeEnum.adGUID;
                    break;
                case "System.Double":
                    jetType = DataTypeEnum.adDouble;
                    break;
                default:
                    break;
            }
            return jetType;
        }

        /// <summary>
        /// Check if database exist
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        private static Boolean DbExist(string database)
        {
            bool exist = false;
            // Only checks that a file is present at the path, not that it opens as a Jet database.
            if (System.IO.File.Exists(database))
            {
                exist = true;
            }
            return exist;
        }

        /// <summary>
        /// Checks if column exist in table
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="cat"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static Boolean FieldExist(string fieldName, Catalog cat, int index)
        {
            // index is a position in cat.Tables as returned by TableExist. A null catalog gives
            // false, and the names are lowered with the invariant culture before StrEq compares
            // them ignoring case.
            bool exist = false;
            if (cat != null)
            {
                string fName = String.Empty;
                string fieldNameLower = fieldName.ToLower(CultureInfo.InvariantCulture);
                for (int i = 0; i < cat.Tables[index].Columns.Count; i++)
                {
                    fName = cat.Tables[index].Columns[i].Name.ToLower(CultureInfo.InvariantCulture);
                    if (StrEq(fieldNameLower, fName))
                    {
                        exist = true;
                        break;
                    }
                }
            }
            return exist;
        }

        /// <summary>
        /// Checks if given table have a given column.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static Boolean FieldExist(string fieldName, Table table)
        {
            bool exist = false;
            if (table != null)
            {
                string fName = String.Empty;
                string fieldNameLower = fieldName.ToLower(CultureInfo.InvariantCulture);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    fName = table.Columns[i].Name.ToLower(CultureInfo.InvariantCulture);
                    if (StrEq(fieldNameLower, fName))
                    {
                        exist = true;
                        break;
                    }
                }
            }
            return exist;
        }

        private static Boolean IsAutoIncrement(string tableName, ArrayList tablesNoAutoIncrement)
        {
            // Defaults to true: a null or empty list, or a table name missing from it, lets the
            // table use auto-increment. ArrayList.Contains compares strings exactly, so the listed
            // name must match in case.
            Boolean isAutoIncrement = true;
            if (tablesNoAutoIncrement != null)
            {
                if (tablesNoAutoIncrement.Count > 0)
                {
                    if (tablesNoAutoIncrement.Contains(tableName))
                    {
                        isAutoIncrement = false;
                    }
                }
            }
            return isAutoIncrement;
        }

        private static Boolean IsPrimaryKey(string columnName, DataColumn[] keys)
        {
            // Compares ColumnName with ==, so this match is case-sensitive, unlike the catalog
            // lookups; an empty keys array gives false.
            bool ipk = false;
            foreach (DataColumn key in keys)
            {
                if (key.ColumnName == columnName)
                {
                    ipk = true;
                    break;
                }
            }
            return ipk;
        }

        /// <summary>
        /// Compacts the database and replaces it with the compacted copy.
        /// </summary>
        /// <returns></returns>
        public static Boolean RunMaintenance(string database, string passWord)
        {
            bool maintenanceDone = false;
            if (database.Length > 0)
            {
                JetEngine jroEngine = new JetEngineClass();
                string tempDBase = Path.GetFileNameWithoutExtension(database);
                string logPath = Path.GetDirectoryName(database);

                // The compacted copy is written beside the database as name.bak, and any .bak left
                // from an earlier run is removed first, because CompactDatabase needs a
                // destination file that does not exist yet.
                if (System.IO.File.Exists(Path.Combine(logPath, tempDBase + ".bak")))
                    System.IO.File.Delete(Path.Combine(logPath, tempDBase + ".bak"));
                try
                {
                    string source = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + database + ";Jet OLEDB:Database Password=" + passWord;
                    string destination = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(logPath, tempDBase + ".bak") + ";Jet OLEDB:Database Password=" + passWord + ";Jet OLEDB:Engine Type=5"; // 5=JET40
                    // Reads the source and writes a new compacted file; the source is left as it
                    // is until this call succeeds.
                    jroEngine.CompactDatabase(source, destination);

                    // The original is deleted and the copy renamed to its path only once the .bak
                    // exists; for example db.mdb is compacted into db.bak, then db.bak is moved
                    // back to db.mdb.
                    if ((System.IO.File.Exists(Path.Combine(logPath, tempDBase + ".bak"))) == true)
                    {
                        System.IO.File.Delete(database);
                        System.IO.File.Move(Path.Combine(logPath, tempDBase + ".bak"), database);
                        maintenanceDone = true;
                    }
                }
                catch (Exception e)
                {
                    // A failure while compacting, deleting the original or moving the copy is
                    // rethrown with the database path; the method returns false for an empty path
                    // or when no .bak appeared.
                    string msg = "Unable to run the maintenance for database: " + database + Environment.NewLine;
                    throw new Exception(msg, e);
                }
            }
            return maintenanceDone;
        }

        private static void SetAutoIncrementForTable(DataColumn col, Column column, String tableName, ArrayList tablesNoAutoIncrement)
        {
            // A null list turns auto-increment off for every table, which is what AutoCreate
            // passes; an empty list allows it for any table whose DataColumn has AutoIncrement
            // set.
            if (tablesNoAutoIncrement != null && IsAutoIncrement(tableName, tablesNoAutoIncrement) && col.AutoIncrement)
            {
                column.Properties["AutoIncrement"].Value = true;
                // The seed is cast to int and raised to 1 when zero or negative, so a seed of 0 or
                // -5 becomes 1 and a seed of 100 stays 100; the step is copied as it is.
                int seed = (int)col.AutoIncrementSeed;
                if (seed <= 0) seed = 1;
                column.Properties["Seed"].Value = seed;
                column.Properties["Increment"].Value = (int)col.AutoIncrementStep;
            }
        }

        /// <summary>
        /// Returns index of the table with the given name.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="cat"></param>
        /// <returns></returns>
        private static int TableExist(string tableName, Catalog cat)
        {
            // Returns the position in cat.Tables of the first name that matches ignoring case, so
            // callers can index cat.Tables with it; a null catalog also gives -1.
            int ix = -1; // not found
            if (cat != null)
            {
                string tableNameLower = tableName.ToLower(CultureInfo.InvariantCulture);
                string tName = String.Empty;
                for (int i = 0; i < cat.Tables.Count; i++)
                {
                    tName = cat.Tables[i].Name.ToLower(CultureInfo.InvariantCulture);
                    if (StrEq(tableNameLower, tName))
                    {
                        ix = i;
                        break;
                    }
                }
            }
            return ix;
        }

        #endregion

        #region object methods

        /// <summary>
        /// Executes a SQL query string.
        /// </summary>
        /// <param name="cmdText">SQL query string</param>
        /// <returns>the number of rows affected</returns>
        private int CmdExecuteNonQuery(string cmdText)
        {
            // Returns -1 when execution throws, with the message in LastError. The command runs on
            // dbConnection in whatever state it is, so callers open it first.
            int rowsAffected = -1;
            oleCmd.CommandText = cmdText;
            oleCmd.CommandType = CommandType.Text;
            oleCmd.Connection = dbConnection;
            try
            {
                rowsAffected = oleCmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                lastError = e.Message;
            }
            return rowsAffected;
        }

        /// <summary>
        /// Executes a database command
        /// </summary>
        /// <param name="jetCmd">OleDbCommand</param>
        /// <returns>the number of rows affected</returns>
        private int CmdExecuteNonQuery(OleDbCommand jetCmd)
        {
            // As in the string overload, a failure here returns -1.
            int rowsAffected = 0;
            try
            {
                // The caller's command is rebound to dbConnection, replacing any connection it had
                // before.
                jetCmd.Connection = dbConnection;
                rowsAffected = jetCmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                lastError = e.Message;
                rowsAffected = -1;
            }
            return rowsAffected;
        }

        /// <summary>
        /// Executes a scalar command.
        /// </summary>
        /// <param name="oleCmd">OleDbCommand</param>
        /// <returns>the scalar result as int, or -1</returns>
        private int CmdExecuteScalar(OleDbCommand oleCmd)
        {
            // Only a result boxed as Int32 is returned; null, DBNull or any other type, such as a
            // Double or a string, gives -1. Exceptions from ExecuteScalar are not caught here and
            // reach the caller.
            int cnt = -1;
            oleCmd.Connection = dbConnection;
            Object ot1 = oleCmd.ExecuteScalar();
            if (ot1 != null)
            {
                if (ot1 is int)
                    cnt = (int)ot1;
            }
            return cnt;
        }

        /// <summary>
        /// Executes a scalar query.
        /// </summary>
        /// <param name="query">SQL query string</param>
        /// <returns>the scalar result as int, or -1</returns>
        private int CmdExecuteScalar(string query)
        {
            int cnt = -1;
            // Uses a new command for each call rather than the shared field, with the same
            // Int32-only rule as the other overload.
            OleDbCommand oleCmd = new OleDbCommand();
            oleCmd.CommandText = query;
            oleCmd.CommandType = CommandType.Text;
            oleCmd.Connection = dbConnection;
            Object ot1 = oleCmd.ExecuteScalar();
            if (ot1 != null)
            {
                if (ot1 is int)
                    cnt = (int)ot1;
            }
            return cnt;
        }

        /// <summary>
        /// Adds new column to table
        /// </summary>
        /// <param name="col">Column</param>
        /// <param name="table">Table</param>
        /// <param name="catalog">Catalog</param>
        /// <param name="tablesNoAutoIncrement">List of tables without auto increment</param>
        /// <param name="keys">Primary keys</param>
        private void CreateField(DataColumn col, Table table, Catalog catalog, ArrayList tablesNoAutoIncrement, DataColumn[] keys)
        {
            try
            {
                // Builds an ADOX column from the DataColumn and appends it to the given table,
                // which is either already in the catalog (AutoCreate) or still being assembled
                // (BuildDBStructure). A failure is only recorded in LastError, so the caller goes
                // on with later columns.
                Column column = new Column();
                // ParentCatalog must be set before the Properties collection is used, since ADOX
                // reaches provider properties such as AutoIncrement, Seed and Nullable only
                // through the catalog.
                column.ParentCatalog = catalog;
                column.Name = col.ColumnName;
                column.Type = ColType(col);
                column.DefinedSize = ColSize(col);
                SetAutoIncrementForTable(col, column, table.Name, tablesNoAutoIncrement);
                // Only non-nullable columns are changed; a nullable column keeps the provider
                // default.
                if (col.AllowDBNull == false)
                    column.Properties["Nullable"].Value = false;
                // The switch keys on the runtime type of DefaultValue, which is DBNull when no
                // default was set; only string and boolean defaults are copied into the database.
                Type type = col.DefaultValue.GetType();
                switch (type.Name)
                {
                    // A column without a default gets no database default.
                    case "DBNull":
                        {
                            break;
                        }
                    case "String":
                        {
                            column.Properties["Default"].Value = (string)col.DefaultValue;
                            break;
                        }
                    case "Boolean":
                        {
                            column.Properties["Default"].Value = (bool)col.DefaultValue;
                            break;
                        }
                    // Decimal columns get precision 18 and scale 4 whatever their default; it is
                    // also set after the switch for every numeric column.
                    case "Decimal":
                        {
                            column.Precision = 18;
                            column.NumericScale = 4;
                            break;
                        }
                    default:
                        break;
                }
                // Precision 18 with scale 4 holds up to 14 digits before the point and 4 after,
                // for example 12345678901234.5678.
                if (column.Type == DataTypeEnum.adNumeric)
                {
                    column.Precision = 18;
                    column.NumericScale = 4;
                }
                // The type and size arguments are placeholders here, because the Column object
                // passed in already carries its own type and size.
                table.Columns.Append(column, DataTypeEnum.adIUnknown, 0);

                // The index named PrimaryKey is added once, with the key column that comes last,
                // and holds all key columns.
                if (IsPrimaryKey(col.ColumnName, keys))
                {
                    // Example: with key columns at ordinals 0 and 2, the column at ordinal 0 sees
                    // a later key and skips, and the column at ordinal 2 creates the index over
                    // both. This relies on columns arriving in ordinal order, as the loops over
                    // dt.Columns supply them.
                    bool lastKey = true;
                    foreach (DataColumn key in keys)
                        if (key.Ordinal > col.Ordinal) lastKey = false;
                    if (lastKey)
                    {
                        Index index = new Index();
                        index.Name = "PrimaryKey";
                        index.PrimaryKey = true;
                        foreach (DataColumn key in keys)
                            index.Columns.Append(key.ColumnName, ColType(key), ColSize(key));
                        table.Indexes.Append(index, null);
                    }
                }
            }
            catch (Exception e)
            {
                lastError = e.Message;
            }
        }

        /// <summary>
        /// Runs after the adapter sends each row; after a successful insert it reads the new
        /// identity on the same connection and writes it into the row.
        /// </summary>
        private void da_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.Continue)
            {
                if (e.StatementType == StatementType.Insert)
                {
                    // SELECT @@IDENTITY returns the last identity produced on this connection, so
                    // it must run on dbConnection right after the insert, before any other insert
                    // on it.
                    OleDbCommand autoIdCmd = new OleDbCommand("SELECT @@IDENTITY", this.dbConnection);
                    Object keyObj = autoIdCmd.ExecuteScalar();
                    // Only a positive Int32 is stored, so a table without an auto-increment
                    // column, for which Jet reports 0, keeps its values. The identity is written
                    // to e.Row[0], which must therefore be the key column.
                    if (keyObj != DBNull.Value && keyObj is int)
                    {
                        int id = System.Convert.ToInt32(keyObj, CultureInfo.InvariantCulture);
                        if (id > 0)
                        {
                            e.Row[0] = id;
                            // AcceptChanges marks the row unchanged so the new key is not seen as
                            // a pending edit; the progress event fires only for rows that got an
                            // identity.
                            e.Row.AcceptChanges();
                            RaiseActionProgressEvent();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the changes in three passes, deletions first, then modifications, then additions,
        /// so a deleted row releases its key and unique values before a changed or new row uses
        /// them.
        /// </summary>
        private int DataAdapterUpdate(OleDbDataAdapter da, DataTable updTable)
        {
            int cnt = 0;
            try
            {
                // A null filter and sort with a row-state filter select only rows in that state; a
                // table with 2 deleted, 1 modified and 3 added rows gives passes of 2, 1 and 3
                // rows, and the result is the sum of the counts da.Update returns.
                DataRow[] rows = updTable.Select(null, null, DataViewRowState.Deleted);
                if (rows.Length > 0)
                {
                    cnt = cnt + da.Update(rows);
                }
                rows = updTable.Select(null, null, DataViewRowState.ModifiedCurrent);
                if (rows.Length > 0)
                {
                    cnt = cnt + da.Update(rows);
                }
                rows = updTable.Select(null, null, DataViewRowState.Added);
                if (rows.Length > 0)
                {
                    // rowsTodo counts only added rows, because only inserts raise progress through
                    // da_RowUpdated.
                    rowsTodo = rows.Length;
                    cnt = cnt + da.Update(rows);
                }
            }
            catch (Exception e)
            {
                // Errors stop the remaining passes and give -1.
                Console.WriteLine(e.Message);
                lastError = e.Message;
                cnt = -1;
            }
            return cnt;
        }

        /// <summary>
        /// Creates ADOX catalog
        /// </summary>
        private Catalog DbCatalog()
        {
            // Returns null when the file is missing or the ADODB connection fails to open; callers
            // pass the catalog to CloseCatalog afterwards to close that connection.
            Catalog cat = null;
            if (DbExist(mDatabase))
            {
                Connection con = new ConnectionClass();
                con.ConnectionString = mConnection;
                try
                {
                    // The null user and password arguments leave the credentials to the connection
                    // string.
                    con.Open(null, null, null, 0);
                    cat = new CatalogClass();
                    cat.ActiveConnection = con;
                }
                catch (Exception e)
                {
                    lastError = e.Message;
                }
            }
            return cat;
        }

        private DataTable FillDataTable(OleDbCommand cmd, bool acceptChangesDuringFill)
        {
            DataTable resultTable = null;
            // Binds the command to dbConnection; the caller makes sure the connection is open.
            cmd.Connection = dbConnection;
            OleDbDataAdapter da = new OleDbDataAdapter();
            // With AcceptChangesDuringFill false the filled rows stay in the Added state, so they
            // can later be sent as inserts.
            da.AcceptChangesDuringFill = acceptChangesDuringFill;
            da.SelectCommand = cmd;
            try
            {
                // On failure null is returned; the error text is in LastError.
                resultTable = new DataTable("Result");
                // An invariant locale keeps sorting and filtering on the table independent of the
                // machine's culture.
                resultTable.Locale = CultureInfo.InvariantCulture;
                da.Fill(resultTable);
            }
            catch (Exception e)
            {
                lastError = e.Message;
                resultTable = null;
            }
            finally
            {
                da.Dispose();
            }
            return resultTable;
        }

        /// <summary>
        /// Throws an event indicating progress
        /// </summary>
        private void RaiseActionProgressEvent()
        {
            // rowsDone advances only while a handler is attached; for 3 added rows after a reset
            // the handler sees RowsDone 1, 2 and 3 with RowsToDo 3.
            if (RowUpdated != null)
            {
                rowsDone++;
                RowUpdateEventArgs args = new RowUpdateEventArgs(rowsDone, rowsTodo);
                RowUpdated(this, args);
            }
        }

        /// <summary>
        /// Add table relations
        /// </summary>
        /// <param name="structure">DataSet structure</param>
        /// <returns></returns>
        public Boolean AddRelations(DataSet structure)
        {
            bool done = false;
            int ix = 0;
            // Uses dbConnection directly, so it must already be open; when it is not, every
            // relation is skipped.
            OleDbCommand jetCmd = dbConnection.CreateCommand();
            foreach (DataRelation dtrel in structure.Relations)
            {
                DataTable parent = dtrel.ParentTable;
                DataTable child = dtrel.ChildTable;
                // The child columns become the FOREIGN KEY list and the parent columns the
                // REFERENCES list, each joined with ", ".
                DataColumn[] foreing = dtrel.ParentColumns;
                DataColumn[] primas = dtrel.ChildColumns;
                // Without a child key constraint both rules count as None, which adds no ON
                // clause.
                Rule delRule = dtrel.ChildKeyConstraint != null ? dtrel.ChildKeyConstraint.DeleteRule : Rule.None;
                Rule upRule = dtrel.ChildKeyConstraint != null ? dtrel.ChildKeyConstraint.UpdateRule : Rule.None;

                string foreignColumnNameString = String.Empty;
                foreach (DataColumn primaryColumn in primas)
                {
                    if (foreignColumnNameString.Length > 0)
                        foreignColumnNameString += ", ";
                    foreignColumnNameString += primaryColumn.ColumnName;
                }

                string primaryColumnNameString = String.Empty;
                foreach (DataColumn foreignColumn in foreing)
                {
                    if (primaryColumnNameString.Length > 0)
                        primaryColumnNameString += ", ";
                    primaryColumnNameString += foreignColumn.ColumnName;
                }

                // The constraint name joins the DataTable ToString values, which are the table
                // names when no DisplayExpression is set; a relation from Customers.Id to
                // Orders.CustomerId gives ALTER TABLE [Orders] ADD CONSTRAINT OrdersCustomers
                // FOREIGN KEY (CustomerId) REFERENCES [Customers] (Id).
                string sql = "ALTER TABLE [" + child.TableName + "] ADD CONSTRAINT " + child + parent +
                    " FOREIGN KEY (" + foreignColumnNameString +
                    ") REFERENCES [" + parent.TableName + "] (" + primaryColumnNameString + ") ";
                // Only Cascade is written, as ON DELETE Cascade or ON UPDATE Cascade from the enum
                // name; SetNull, SetDefault and None add nothing.
                if (delRule == Rule.Cascade) sql += " ON DELETE " + delRule.ToString();
                if (upRule == Rule.Cascade) sql += " ON UPDATE " + upRule.ToString();
                ix = ix + 1;
                if (dbConnection.State == ConnectionState.Open)
                {
                    jetCmd.CommandText = sql;
                    jetCmd.CommandType = CommandType.Text;
                    jetCmd.CommandTimeout = Convert.ToInt32(ConnectionTimeout, CultureInfo.InvariantCulture);
                    try
                    {
                        jetCmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failing relation is only written to the console, and the loop goes on
                        // with the next one.
                        Console.WriteLine(ex.Message);
                    }
                }
            }
            return done;
        }

        /// <summary>
        /// Autocreate (fields) in database tables.
        /// </summary>
        /// <param name="dt"></param>
        public void AutoCreate(DataTable dt)
        {
            // Adds to an existing database table only the DataTable columns it lacks and leaves
            // existing columns unchanged; nothing happens when the file or the table is missing.
            // The null auto-increment list means added columns never get AutoIncrement.
            Catalog cat = DbCatalog();
            if (cat != null)
            {
                int index = TableExist(dt.TableName, cat);
                if (index >= 0)
                {
                    foreach (DataColumn col in dt.Columns)
                    {
	                    if (!FieldExist(col.ColumnName, cat, index))
                        {
                            Table table = cat.Tables[index];
                            DataColumn[] keys = dt.PrimaryKey;
                            CreateField(col, table, cat, null, keys);
                        }
                    }
                }
                CloseCatalog(cat);
            }
        }

        /// <summary>
        /// Backup of transaction logs - NOT IMPLEMENTED
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Boolean BackupDatabase(string databaseName, string fileName)
        {
            // not used in MSJET
            return false;
        }

        /// <summary>
        /// Create database structure
        /// </summary>
        /// <param name="structure">DataSet structure</param>
        /// <param name="tablesNoAutoIncrement">A list of tables without auto increment</param>
        /// <returns></returns>
        public Boolean BuildDBStructure(DataSet structure, ArrayList tablesNoAutoIncrement)
        {
            bool structureCreated = false;
            if (structure != null)
            {
                // Opens its own read-write ADODB connection; a failure to open is not caught and
                // reaches the caller.
                Connection con = new ConnectionClass();
                con.ConnectionString = mConnection;
                con.CursorLocation = CursorLocationEnum.adUseServer;
                con.Mode = ConnectModeEnum.adModeReadWrite;
                con.Open(null, null, null, 0);
                CatalogClass cat = new CatalogClass();
                cat.ActiveConnection = con;
                
                // All columns, and with them the key index, are added to the new table before the
                // table is appended, so each table is created in one Append.
                foreach (DataTable dt in structure.Tables)
                {
                    TableClass table = new TableClass();
                    table.Name = dt.TableName;
                    DataColumn[] keys = dt.PrimaryKey;
					string sql = string.Empty;
                    foreach (DataColumn col in dt.Columns)
                    {
                        CreateField(col, table, cat, tablesNoAutoIncrement, keys);
                    }
                    try
                    {
                        // structureCreated turns true once any table is appended, so a true result
                        // can come with some tables failing; each failure leaves its message in
                        // LastError and the loop goes on.
                        cat.Tables.Append(table);
                        structureCreated = true;
                    }
                    catch(Exception ex) 
					{
						lastError = ex.Message + ": "+ sql;
					}
                }
                con.Close();
            }
            return structureCreated;
        }

        /// <summary>
        /// Close an existing connection.
        /// </summary>
        /// <returns>true if the connection is closed.</returns>
        public Boolean Close()
        {
            // Throws only when closing an open connection fails; returns true when dbConnection is
            // null or is now closed.
            if (dbConnection != null)
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    try
                    {
                        dbConnection.Close();
                    }
                    catch (OleDbException ex)
                    {
                        string msg = "Unable to close the connection." + Environment.NewLine + "Connection string: " + dbConnection.ConnectionString + Environment.NewLine;
                        throw new System.Exception(msg, ex);
                    }
                }
            }
            return !ConnectionOpen();
        }

        /// <summary>
        /// Check if the database connection is open.
        /// </summary>
        /// <returns>true if open</returns>
        public Boolean ConnectionOpen()
        {
            // Also false before Init has run, while dbConnection is still null.
            if (dbConnection != null)
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Create new database
        /// </summary>
        /// <returns></returns>
        public bool CreateDatabase()
        {
            bool created = false;
            try
            {
                // An existing file is not overwritten; the method returns false and leaves a
                // message in LastError.
                if (!DbExist(mDatabase))
                {
                    CatalogClass cat = new CatalogClass();
                    // ADOX Create makes the new file from the full connection string, including
                    // its password and engine type.
                    cat.Create(mConnection);
                    created = true;
                }
                else
                {
                    lastError = "The database " + mDatabase + " allready exists!";
                    created = false;
                }
            }
            catch (Exception e)
            {
                string msg = "Unable to create the database." + Environment.NewLine + "Connection string: " + mConnection + Environment.NewLine;
                throw new System.Exception(msg, e);
            }
            return created;
        }

        /// <summary>
        /// Get the database properties.
        /// </summary>
        /// <returns></returns>
        public string DBVersionInfo()
        {
            string info = String.Empty;
            Connection con = new ConnectionClass();
            con.ConnectionString = mConnection;
            // Joins every ADODB connection property as Name:Value#, so two properties A and B with
            // values 1 and 2 give A:1#B:2#; a property whose value is null or cannot be read is
            // skipped by the catch.
            con.Open(null, null, null, 0);
            for (int ix = 0; ix < con.Properties.Count; ix++)
            {
                try
                {
                    info = info + con.Properties[ix].Name + ":" + con.Properties[ix].Value.ToString() + "#";
                }
                catch
                {
                    continue;
                }
            }
            con.Close();
            return info;
        }

        /// <summary>
        /// Executes a query string and returns the number of rows affected.
        /// </summary>
        /// <param name="cmdText">SQL query string</param>
        /// <returns>the number of rows affected</returns>
        public int ExecuteNonQuery(string cmdText)
        {
            int rowsAffected = -1;
            // Empty text returns -1 without touching the connection; an Open failure throws rather
            // than returning -1.
            if (cmdText.Length > 0)
            {
                if (ConnectionOpen())
                {
                    rowsAffected = CmdExecuteNonQuery(cmdText);
                }
                else
                {
                    if (Open())
                    {
                        rowsAffected = CmdExecuteNonQuery(cmdText);
                        Close();
                    }
                }
            }
            return rowsAffected;
        }

        /// <summary>
        /// Executes a database command and returns the number of rows affected.
        /// </summary>
        /// <param name="cmd">OleDbCommand</param>
        /// <returns>the number of rows affected</returns>
        public int ExecuteNonQuery(Object cmd)
        {
            // Returns 0 when cmd is not an OleDbCommand, while a failed execution gives -1, so
            // callers can tell the two cases apart.
            int rowsAffected = 0;
            OleDbCommand jetCmd = cmd as OleDbCommand;
            if (jetCmd != null)
            {
                if (ConnectionOpen())
                {
                    rowsAffected = CmdExecuteNonQuery(jetCmd);
                }
                else
                {
                    if (Open())
                    {
                        rowsAffected = CmdExecuteNonQuery(jetCmd);
                        Close();
                    }
                }
            }
            return rowsAffected;
        }

        public int ExecuteScalar(Object cmd)
        {
            // A non-OleDbCommand argument gives -1, the same value as a non-integer or missing
            // result.
            int cnt = -1;
            OleDbCommand oleCmd = cmd as OleDbCommand;
            if (oleCmd != null)
            {
                if (ConnectionOpen())
                {
                    cnt = CmdExecuteScalar(oleCmd);
                }
                else
                {
                    if (Open())
                    {
                        cnt = CmdExecuteScalar(oleCmd);
                        Close();
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Executes a scalar query string.
        /// </summary>
        /// <param name="query">SQL query string</param>
        /// <returns>the scalar result as int, or -1</returns>
        public int ExecuteScalar(string query)
        {
            int cnt = -1;
            if (query.Length > 0)
            {
                if (ConnectionOpen())
                {
                    cnt = CmdExecuteScalar(query);
                }
                else
                {
                    if (Open())
                    {
                        cnt = CmdExecuteScalar(query);
                        Close();
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Search for table in current database
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool FindTable(string tableName)
        {
            bool exist = false;
            // Looks the name up through an ADOX catalog, ignoring case; a missing database file
            // gives false.
            Catalog cat = DbCatalog();
            if (cat != null)
            {
                if (TableExist(tableName, cat) != -1) exist = true;
                CloseCatalog(cat);
            }
            return exist;
        }

        /// <summary>
        /// Get table columns schema from current database
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataTable GetTableColumns(string tableName)
        {
            DataTable dt = null;
            // The four OLE DB column restrictions are catalog, schema, table and column; only the
            // table is set, so all columns of that table are returned, and dt stays null when the
            // lookup throws.
            string[] restrictions = new string[4] { null, null, tableName, null };
            bool opened = false;
            try
            {
                // Uses the open connection if there is one; otherwise it opens, reads and closes.
                opened = !ConnectionOpen() && Open();
                dt = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, restrictions);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (opened) Close();
            }
            return dt;
        }

        /// <summary>
        /// Set object properties for executing sql on the database.
        /// </summary>
        /// <param name="dbSource">Database folder</param>
        /// <param name="dbName">Database file name</param>
        /// <param name="userName">User name</param>
        /// <param name="passWord">Database password</param>
        public void Init(string dbSource, string dbName, string userName, string passWord)
        {
            // Combines folder and file name into the Data Source of a Jet 4.0 connection string
            // with engine type 5 and the given password.
            mDatabase = System.IO.Path.Combine(dbSource, dbName);
            mPassword = passWord;
            mConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mDatabase + ";Jet OLEDB:Database Password=" + mPassword + ";Jet OLEDB:Engine Type=5";
            // An existing connection object is kept; Open copies the new mConnection onto it the
            // next time it opens from a closed state.
            if (dbConnection == null) dbConnection = new OleDbConnection(mConnection);
        }

        /// <summary>
        /// Set object properties for executing sql on the database.
        /// </summary>
        /// <param name="connString">Connection string</param>
        public void Init(string connString)
        {
            mConnection = connString;
            // The builder's DataSource gives the file path that DbCatalog and CreateDatabase test.
            mDatabase = new OleDbConnectionStringBuilder(connString).DataSource;
            if (dbConnection == null) dbConnection = new OleDbConnection(mConnection);
        }

        /// <summary>
        /// Open a new connection to the database
        /// </summary>
        /// <returns>true if the connection is open.</returns>
        public Boolean Open()
        {
            // ConnectionString is reset only while closed, because an open OleDbConnection does
            // not accept a new one; an open failure is rethrown with the database path.
            if (dbConnection.State != ConnectionState.Open)
            {
                dbConnection.ConnectionString = mConnection;
                try
                {
                    dbConnection.Open();
                }
                catch (OleDbException ex)
                {
                    string msg = "Unable to open the connection." + Environment.NewLine + "Database: " + dbConnection.DataSource + Environment.NewLine;
                    throw new System.Exception(msg, ex);
                }
            }
            return ConnectionOpen();
        }

        /// <summary>
        /// Executes a query string and returns a DataReader.
        /// </summary>
        /// <param name="cmdText">SQL query string</param>
        /// <returns>OleDbDataReader</returns>
        public OleDbDataReader QueryDR(string cmdText)
        {
            OleDbDataReader reader = null;
            // Unlike the other queries it never opens the connection: when it is closed or the
            // text is empty, null is returned. The reader keeps the connection busy until the
            // caller closes it.
            if (cmdText.Length > 0 && dbConnection.State == ConnectionState.Open)
            {
                OleDbCommand oblComm = new OleDbCommand();
                oblComm.CommandText = cmdText;
                oblComm.CommandType = CommandType.Text;
                oblComm.Connection = dbConnection;
                try
                {
                    reader = oblComm.ExecuteReader();
                }
                catch (Exception e)
                {
                    string newline = Environment.NewLine;
                    string msg = "ExecuteReader failed in function QueryDR." + newline + "CommandText: " + cmdText + newline;
                    throw new Exception(msg, e);
                }
            }
            return reader;
        }

        /// <summary>
        /// Query using OleDbCommand
        /// <param name="command">OleDbCommand</param>
        /// <param name="acceptChangesDuringFill">AcceptChangesDuringFill true or false</param>
        /// <returns>DataTable</returns>
        /// </summary>
        public DataTable QueryDT(Object command, Boolean acceptChangesDuringFill)
        {
            DataTable dt = null;
            OleDbCommand oleCmd = command as OleDbCommand;
            if (oleCmd != null)
            {
                // Empty command text returns null; the connection is opened and closed around the
                // fill only when it was not already open.
                if (oleCmd.CommandText.Length > 0)
                {
	                if (ConnectionOpen())
                    {
                        dt = FillDataTable(oleCmd, acceptChangesDuringFill);
                    }
                    else
                    {
                        if (Open())
                        {
                            dt = FillDataTable(oleCmd, acceptChangesDuringFill);
                            Close();
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Query using SQL query string
        /// <param name="cmdText">SQL query string</param>
        /// <param name="acceptChangesDuringFill">AcceptChangesDuringFill true or false</param>
        /// <returns>DataTable</returns>
        /// </summary>
        public DataTable QueryDT(string cmdText, Boolean acceptChangesDuringFill)
        {
            DataTable dt = null;
            // Clearing LastError first means a null result with empty LastError came from empty
            // text, while a failed fill leaves its message there.
            lastError = String.Empty;
            if (cmdText.Length > 0)
            {
                OleDbCommand oleCmd = new OleDbCommand();
                oleCmd.CommandText = cmdText;
                oleCmd.CommandType = CommandType.Text;
                if (ConnectionOpen())
                {
                    dt = FillDataTable(oleCmd, acceptChangesDuringFill);
                }
                else
                {
                    if (Open())
                    {
                        dt = FillDataTable(oleCmd, acceptChangesDuringFill);
                        Close();
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Data recovery - NOT IMPLEMENTED
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Boolean RestoreDataBase(string databaseName, string fileName)
        {
            // not used in MSJET
            return false;
        }

        /// <summary>
        /// Updates a database
        /// </summary>
        /// <param name="serverChanges">Changed rows</param>
        /// <returns></returns>
        public int UpdateDB(DataTable serverChanges, Object deleteCmd, Object updateCmd, Object insertCmd)
        {
            int rowsAffected = 0;
            // A null or empty table returns 0 without opening anything.
            if (serverChanges != null && serverChanges.Rows.Count > 0)
            {
                // Only commands given as OleDbCommand are used, each rebound to dbConnection. A
                // pass whose rows have no matching command makes da.Update throw, which
                // DataAdapterUpdate records, returning -1.
                OleDbDataAdapter da = new OleDbDataAdapter();
                // Inserted rows get their identity written back through da_RowUpdated.
                da.RowUpdated += new OleDbRowUpdatedEventHandler(da_RowUpdated);
                OleDbCommand oleDelCmd = deleteCmd as OleDbCommand;
                if (oleDelCmd != null)
                {
                    oleDelCmd.Connection = this.dbConnection;
                    da.DeleteCommand = oleDelCmd;
                }
                OleDbCommand oleUpdCmd = updateCmd as OleDbCommand;
                if (oleUpdCmd != null)
                {
                    oleUpdCmd.Connection = this.dbConnection;
                    da.UpdateCommand = oleUpdCmd;
                }
                OleDbCommand oleInsCmd = insertCmd as OleDbCommand;
                if (oleInsCmd != null)
                {
                    oleInsCmd.Connection = this.dbConnection;
                    da.InsertCommand = oleInsCmd;
                }
                if (ConnectionOpen())
                {
                    rowsAffected = DataAdapterUpdate(da, serverChanges);
                }
                else
                {
                    if (Open())
                    {
                        rowsAffected = DataAdapterUpdate(da, serverChanges);
                        Close();
                    }
                }
            }
            return rowsAffected;
        }

        /// <summary>
        /// Updates a DataTable in the database
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="continueUpdateOnError">Not in use</param>
        public void UpdateDB(DataTable dt, Boolean continueUpdateOnError)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                // The command builder derives insert, update and delete commands from this SELECT;
                // the bracket quotes let names with spaces or reserved words work in them.
                string command = "Select * from [" + dt.TableName + "]";

                OleDbDataAdapter da = new OleDbDataAdapter(command, this.dbConnection);
                da.RowUpdated += new OleDbRowUpdatedEventHandler(da_RowUpdated);
                OleDbCommandBuilder cb = new OleDbCommandBuilder(da);
                cb.QuotePrefix = "[";
                cb.QuoteSuffix = "]";
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                // Progress counters restart at zero for each call of this overload.
                rowsDone = 0;
                rowsTodo = 0;
                try
                {
                    if (ConnectionOpen())
                    {
                        // Pass failures end up in LastError inside DataAdapterUpdate; an Open
                        // failure lands in the catch below and is only written to the console.
                        DataAdapterUpdate(da, dt);
                    }
                    else
                    {
                        if (Open())
                        {
                            DataAdapterUpdate(da, dt);
                            Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Updates DataTable in database
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="tableName">table Name</param>
        /// <param name="continueUpdateOnError">Not in use</param>
        public void UpdateDB(DataSet ds, string tableName, Boolean continueUpdateOnError)
        {
            // An unknown tableName gives a null table, which the overload below ignores.
            DataTable dt = ds.Tables[tableName];
            UpdateDB(dt, false);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Cleanup runs only once; the flag is set even when called with false, so a later
            // Dispose does nothing.
            if (disposing && !disposed)
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    // With the field null, ConnectionOpen returns false from now on.
                    dbConnection = null;
                }
                if (oleCmd != null)
                {
                    oleCmd.Dispose();
                    oleCmd = null;
                }
            }
            disposed = true;
        }

        #endregion
    }
}
