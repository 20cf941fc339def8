using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Brings a SQL Server Compact file in line with the tables, columns, keys and rows of the
    /// DataSet passed in. Each public entry point opens and closes connections on its own, so a
    /// single instance should not be used from two threads at once.
    /// </summary>
    public class DBConfigureCE
    {
        public event DBLogEventHandler Logged;

        private string filename;
        private string password;
        private SqlCeConnection con;
        /// <summary>
        /// Each table here serves as the expected shape. Its columns, primary key and rows are
        /// compared against the file, and when the table has rows they are the reference contents.
        /// </summary>
        private DataSet specification;
        /// <summary>
        /// Starts false, so CheckDBStatus only reports. EnsureDBStatus sets it and never clears it,
        /// so once EnsureDBStatus has run, later CheckDBStatus calls on this instance also change
        /// the file.
        /// </summary>
        private bool modifyTableContents;
        private bool logging;

        public DBConfigureCE(DBConnectionParameter connectionParameter, DataSet schema)
        {
            filename = connectionParameter.DatabaseFilename;
            // The password is decrypted once, here. Changes made to the parameter object after
            // construction are not seen.
            password = connectionParameter.DatabasePasswordPlain;
            specification = schema;
        }

        public bool Logging
        {
            get { return logging; }
            set { logging = value; }
        }
        /// <summary>
        /// This function goes through the schema in the current ConfigureDB's
        /// schema and checks the current SQL CE database it has to make sure it is up to date.
        /// </summary>
        /// <returns>The status of the operation, true if successful.</returns>
        public bool CheckDBStatus()
        {
            Log("Checking status of database: " + filename);
            // A missing file counts as out of date. This path never creates a file.
            if (!CheckConnection()) //file does not exist
            {
                return false;
            }

            // This stops at the first table that fails, so the tables after it are not logged or
            // checked.
            foreach (DataTable t in specification.Tables)
            {
                if (!ProcessTable(t.TableName))
                {
                    return false ;
                }
            }

            Log("Database up to date");
            return true ;
        }

        /// <summary>
        /// This function goes through the schema in the current ConfigureDB's
        /// schema and checks the current SQL CE database it has to make sure it is up to date.
        /// </summary>
        /// <returns>The status of the operation, true if successful.</returns>
        public bool EnsureDBStatus()
        {
            Log("Ensuring status of database: " + filename);
            modifyTableContents = true ;

            // CreateNewDatabase runs only when CheckConnection fails. If the file exists but
            // cannot be opened, creation also fails with "already exists", and the method returns
            // false.
            if (!CheckConnection() && !CreateNewDatabase()) //file does not exist
            {
                return false;
            }

            // Tables are processed in the order the DataSet holds them. Nothing here orders them
            // by foreign keys.
            foreach (DataTable t in specification.Tables)
            {
                if (!ProcessTable(t.TableName))
                {
                    return false;
                }
            }

            Log("Database up to date");
            return true;
        }

        /// <summary>
        /// Reads a SQL CE database as a DataSet
        /// </summary>
        /// <returns>The DataSet from the database</returns>
        public DataSet GetDatabaseAsDataSet()
        {

            // Returns null both when the file is missing or cannot be opened and when any table
            // fails to read. A caller cannot tell these cases apart.
            if (CheckConnection())
            {
                DataSet ds = new DataSet(Path.GetFileNameWithoutExtension(filename));

                try
                {
                    con.Open();
                    SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES", con);
                    DataTable tables = new DataTable();
                    da.Fill(tables);

                    foreach (DataRow r in tables.Rows)
                    {
                        // The prefix test is case-insensitive. It skips engine system tables, and
                        // also any user table whose name begins with "sys".
                        if (!r[0].ToString().StartsWith("sys",StringComparison.InvariantCultureIgnoreCase))
                        {
                            da = new SqlCeDataAdapter("select * from " + r[0].ToString(), con);
                            // FillSchema runs before Fill so that key and column constraints are
                            // copied into each table, not just the data.
                            da.FillSchema(ds, SchemaType.Source, r[0].ToString());
                            da.Fill(ds, r[0].ToString());
                            Log("Read table: " + r[0].ToString());
                        }
                    }

                    con.Close();
                }
                catch(Exception e)
                {
                    Log("Failed to read existing database: " + e.GetType().FullName + " : " + e.Message);
                    // If a read fails, con is left open, because Close is skipped on this path.
                    return null;
                }

                return ds;
            }

            return null;
        }

        /// <summary>
        /// Checks that the current connection to the database is valid (and the database exists)
        /// </summary>
        /// <returns>The state of the connection.</returns>
        private bool CheckConnection()
        {
            if (!File.Exists(filename))
            {
                Log("File does not exist");
                return false;
            }

            string connection;
            if (string.IsNullOrEmpty(password))
            {
                // The 4091 size limit applies only to connections opened here. CreateNewDatabase
                // builds its string without it.
                connection = "Data Source=" + filename + ";Persist Security Info=False;Max Database Size=4091;";
            }
            else
            {
                connection = "Data Source=" + filename + ";Password=" + password + ";Persist Security Info=False;Max Database Size=4091";
            }

            // Every call replaces con with a new connection, and the previous object is not
            // disposed. Any method that calls this must open con again afterwards.
            con = new SqlCeConnection(connection);

            try
            {
                con.Open();
                con.Close();
            }
            catch (Exception e)
            {
                Log("Failed to open database: " + e.GetType().FullName + " : " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function will retreive the schema from the current SQL CE database and compare
        /// it with the information which has been loaded into the schema. It will do its best to
        /// check all aspects of the database.
        /// </summary>
        /// <param name="name">the name of the table to check</param>
        /// <returns>True if the table schema was up to date</returns>
        private bool CheckTable(string name)
        {
            // This replaces con, so the connection comes back closed. The data adapter opens and
            // closes it around its own work.
            if (!CheckConnection())
            {
                return false;
            }

            // Put the data from the CE table to a DataTable;
            DataTable tblCE = new DataTable(name);
            try
            {
                SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT * FROM " + name, con);
                da.FillSchema(tblCE, SchemaType.Source);
                // Rows are only read when the spec holds reference rows. Otherwise only the schema
                // is compared.
                if (specification.Tables[name].Rows.Count > 0)
                {
                    da.Fill(tblCE);
                }

            }
            catch
            {
                Log("Failed to read schema for table: " + name);
                return false;
            }

            // out current table
            foreach (DataColumn c in specification.Tables[name].Columns)
            {
                if (tblCE.Columns.Contains(c.ColumnName) == false)
                {
                    Log("Table " + name + " is missing at least 1 column - " + c.ColumnName);
                    return false;
                }
                DataColumn cCE = tblCE.Columns[c.ColumnName];
                if (cCE.DataType != c.DataType)
                {
                    Log("Table " + name + ", column " + c.ColumnName + " is the wrong datatype");
                    return false;
                }
                else if (cCE.DataType == typeof(System.String))
                {
                    // Strings longer than 1024 map to ntext, so this guards against a length jump
                    // that changes the type. For example, a spec with MaxLength 2000 against a
                    // file with nvarchar(100) fails.
                    if (cCE.MaxLength < 1024 && c.MaxLength > 1024)
                    {
                        Log("Table " + name + ", column " + c.ColumnName + " is an nvarchar and should be ntext");
                        return false;
                    }
                    else if (cCE.MaxLength > 1024 && c.MaxLength < 1024)
                    {
                        Log("Table " + name + ", column " + c.ColumnName + " is an ntext and should be nvarchar");
                        return false;
                    }
                    else if ((cCE.MaxLength < 1024) && (cCE.MaxLength != c.MaxLength))
                    {
                        Log("Table " + name + ", column " + c.ColumnName + " in an nvarchar of the wrong length");
                        return false;
                    }
                }
            }
            // out current table
            foreach (DataRow rSQL in specification.Tables[name].Rows)
            {
                // The key values come from the spec's primary key. Find throws when they do not fit
                // the file's key (no key on either side, or a key of other length or type), and the
                // table is then reported as out of date.
                object[] keyFields = new object[rSQL.Table.PrimaryKey.Length];
                for (int n = 0; n < keyFields.Length; n++)
                {
                    keyFields[n] = rSQL[rSQL.Table.PrimaryKey[n]];
                }
                DataRow rCE;
                try
                {
                    rCE = tblCE.Rows.Find(keyFields);
                }
                catch (Exception)
                {
                    Log("Table " + name + " has a missing primary key");
                    return false;
                }
                if (rCE == null)
                {
                    Log("Table " + name + " has missing row(s)");
                    return false;
                }
                foreach (DataColumn c in specification.Tables[name].Columns)
                {
                    // Values are compared by their ToString text, so a DBNull and an empty string
                    // count as equal. Columns that are in the file but not in the spec are
                    // ignored.
                    if (rSQL[c].ToString() != rCE[c.ColumnName].ToString())
                    {
                        Log("Table " + name + " has incorrect data");
                        return false;
                    }
                }
            }
            Log("Table " + name + " OK");
            return true;
        }

        /// <summary>
        /// This function is used to create a new SQL Ce database. It the DB already
        /// exists, false will be returned.
        /// </summary>
        /// <returns>True if database creation is successful</returns>
        private bool CreateNewDatabase()
        {
            // This refuses to overwrite an existing file, so an existing but unreadable database
            // is never replaced.
            if (File.Exists(filename))
            {
                Log("File already exists: " + filename);
                return false;
            }

            string connection;
            if (string.IsNullOrEmpty(password))
            {
                connection = "Data Source=" + filename + ";Persist Security Info=False;";
            }
            else
            {
                connection = "Data Source=" + filename + ";Password=" + password + ";Persist Security Info=False;";
            }

            try
            {
                SqlCeEngine engine = new SqlCeEngine(connection);
                engine.CreateDatabase();

                con = new SqlCeConnection(connection);
                con.Open();
                con.Close();
            }
            catch (Exception e)
            {
                Log("Failed to create new database: " + e.GetType().FullName + " : " + e.Message);
                return false;
            }

            Log("Created new database: " + filename);
            return true;
        }

        /// <summary>
        /// This function will create a new table in the current SQL CE database
        /// with the name specified. It will create this new table with all columns,
        /// and rows ready for use.
        /// </summary>
        /// <param name="name">the name of the table to create</param>
        /// <returns>True if successful</returns>
        private bool CreateTable(string name)
        {
            bool ret = true;

            if (CheckConnection() == false)
            {
                return false;
            }

            // CheckConnection has just replaced con with a closed connection, so it has to be
            // opened here. If opening fails, that is not logged.
            if (con.State != ConnectionState.Open)
            {
                try
                {
                    con.Open();
                }
                catch (Exception )
                {
                    return false;
                }
            }
            StringBuilder sb = new StringBuilder("CREATE TABLE [");
            sb.Append(name);
            sb.AppendLine("] (");
            foreach (DataColumn c in specification.Tables[name].Columns)
            {
                sb.Append("[" + c.ColumnName + "] ");
                // The type name is followed by no space, so IDENTITY and NULL rely on the spacing
                // added after them.
                sb.Append(GetSQLCETypeName(c));
                if (c.AutoIncrement)
                {
                    sb.Append("IDENTITY (1, 1) ");
                }
                if (c.AllowDBNull)
                {
                    sb.Append(" NULL ");
                }
                else
                {
                    sb.Append(" NOT NULL ");
                }
                sb.AppendLine(",");
            }
            if (specification.Tables[name].PrimaryKey.Length > 0)
            {
                sb.AppendLine("CONSTRAINT [PK_" + name + "] PRIMARY KEY");
                sb.AppendLine("(");
                foreach (DataColumn c in specification.Tables[name].PrimaryKey)
                {
                    sb.AppendLine((c == specification.Tables[name].PrimaryKey[0] ? "[" : ",[") + c.ColumnName + "]");
                }
                sb.AppendLine(")");
            }
            else
            {
                // This removes the comma left after the last column. AppendLine ends that column
                // with "," and Environment.NewLine, so the comma sits just before the line break.
                sb.Remove(sb.Length - Environment.NewLine.Length - 1, 1);    // Remove the last ','
            }
            sb.AppendLine(")");

            SqlCeCommand cd = new SqlCeCommand(sb.ToString(), con);

            try
            {
                cd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Log("Failed to create new table: " + name + " : " + e.GetType().FullName + " : " + e.Message);
                return false;
            }

            Log("Created table " + name + " OK");

            if (specification.Tables[name].Rows.Count > 0)
            {
                // A new table gets its reference rows straight away. The result of that load
                // decides the result of this method.
                return ModifyTableData(name);
            }

            return ret;
        }

        /// <summary>
        /// This function is used to retrieve a SqlCE equivalent type from a .NET type.
        /// </summary>
        /// <param name="column">The column to find a CE type for</param>
        /// <returns>The Compact Edition type name</returns>
        private string GetSQLCETypeName(DataColumn column)
        {
            Type cType = column.DataType;
            if (cType == typeof(System.String))
            {
                // The 1024 threshold matches CheckTable and ModifyTable. A column with MaxLength
                // of exactly 1024 becomes nvarchar(1024).
                if (column.MaxLength > 1024)
                {
                    return "[ntext]";
                }
                // A string column with no length set has MaxLength -1, which would produce
                // "nvarchar (-1)".
                return "[nvarchar] (" + column.MaxLength + ")";
            }
            else if (cType == typeof(System.Int32))
            {
                return "[int]";
            }
            else if (cType == typeof(System.DateTime))
            {
                return "[datetime]";
            }
            else if (cType == typeof(System.Single))
            {
                return "[real]";
            }
            else if (cType == typeof(System.Double))
            {
                return "[float]";
            }
            else if (cType == typeof(System.Byte))
            {
                return "[tinyint]";
            }
            else if (cType == typeof(System.Guid))
            {
                return "[uniqueidentifier]";
            }
            else if (cType == typeof(System.Int16))
            {
                return "[smallint]";
            }
            else if (cType == typeof(System.Int64))
            {
                return "[bigint]";
            }
            else if (cType == typeof(System.Byte[]))
            {
                // A read-only byte array column is taken to be a row version stamp.
                // ModifyTableData leaves it out of inserts for the same reason.
                if (column.ReadOnly)
                {
                    return "[rowversion]";
                }
                return "[image]";
            }
            else if (cType == typeof(bool))
            {
                return "[bit]";
            }

            // Any unmapped .NET type yields text that is not valid SQL, so the CREATE or ALTER
            // statement that uses it fails and the failure is logged.
            return "*****";
        }

        /// <summary>
        /// This function will write a message to the internal debug window and
        /// be fired into any connected event handlers.
        /// </summary>
        /// <param name="message">the message to log.</param>
        private void Log(string message)
        {
            if (logging)
            {
                Tools.OBFileUtilities.WriteOBLog("DBConfigureCE", message);
            }

            // Subscribers are always notified, even when logging to file is turned off.
            OnLogged(message);
        }

        /// <summary>
        /// This function is used to copy any extra data from the xml schema to the
        /// database, which does not already exisit.
        /// </summary>
        /// <param name="name">The name of the table in to modify.</param>
        /// <returns>True if successful</returns>
        private bool ModifyTableData(string name)
        {
            // This replaces con, which is then reopened below and left open when the method
            // returns.
            if (!CheckConnection())
            {
                return false;
            }

            // Put the data from the CE table to a DataTable;
            DataTable tblCE = new DataTable(name);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT * FROM " + name, con);
                da.FillSchema(tblCE, SchemaType.Source);

            }
            catch
            {
                Log("Failed to read schema for table: " + name);
                return false;
            }

            bool hasAutoInc = false;
            foreach (DataColumn c in specification.Tables[name].Columns)
            {
                // This is a sanity check that the schema step has already added every spec column
                // before any rows are deleted.
                if (tblCE.Columns.Contains(c.ColumnName) == false)
                {
                    Log("Table " + name + " failed sanity check in ModifyTableData");
                    return false;
                }

                if (c.AutoIncrement)
                {
                    hasAutoInc = true;
                }
            }

            // Remove current content of table
            try
            {
                // The reference table overwrites the whole table, so any rows added locally are
                // lost. If an insert fails later, the table is left partly filled.
                SqlCeCommand cdCE = new SqlCeCommand("DELETE FROM [" + name + "];\n", con);
                cdCE.ExecuteNonQuery();
                if (hasAutoInc)
                {
                    // Identity insert lets rows keep the identity values stated in the spec. The
                    // engine allows it for only one table at a time, so it is turned off again at
                    // the end.
                    SqlCeCommand cdCEident = new SqlCeCommand("SET IDENTITY_INSERT [" + name + "] ON", con);
                    cdCEident.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Log("Failed to clear table: " + name + " : " + e.GetType().FullName + " : " + e.Message);
                return false;
            }

            // Build the sql command
            string sqlCmd = "INSERT INTO [" + name + "] (";
            foreach (DataColumn c in specification.Tables[name].Columns)
            {
                // Identity columns are marked read-only in the spec, so they are named here
                // explicitly. Other read-only columns, such as rowversion, are skipped.
                if ((c.AutoIncrement == true) || !c.ReadOnly)
                {
                    sqlCmd += c.ColumnName + ",";
                }
            }
            sqlCmd = sqlCmd.TrimEnd(new char[] { ',', ' ' });
            sqlCmd += ") VALUES (";
            foreach (DataColumn c in specification.Tables[name].Columns)
            {
                if ((c.AutoIncrement == true) || (c.ReadOnly == false))
                {
                    sqlCmd += "@" + c.ColumnName + ",";
                }
            }
            sqlCmd = sqlCmd.TrimEnd(new char[] { ',', ' ' });
            sqlCmd += ")";

            foreach (DataRow row in specification.Tables[name].Rows)
            {
                using (SqlCeCommand insertCommand = new SqlCeCommand())
                {
                    insertCommand.Connection = con;
                    insertCommand.CommandText = sqlCmd;
                    foreach (DataColumn c in specification.Tables[name].Columns)
                    {
                        if ((c.AutoIncrement == true) || (c.ReadOnly == false))
                        {
                            SqlCeParameter param = new SqlCeParameter(c.ColumnName, c.DataType);
                            param.SourceColumn = c.ColumnName;
                            param.Value = row[c.ColumnName];
                            insertCommand.Parameters.Add(param);
                        }
                    }
                    // Each row builds and prepares a new command. Parameter names match the "@" +
                    // ColumnName placeholders above.
                    insertCommand.Prepare();
                    try
                    {
                        insertCommand.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Log("Failed to insert data into: " + name + " : " + e.GetType().FullName + " : " + e.Message);
                        // Returning at this point skips the IDENTITY_INSERT OFF step, so the
                        // setting stays on for this table while the connection stays open.
                        return false;
                    }
                }
            }
            try
            {
                if (hasAutoInc)
                {
                    SqlCeCommand cdCEident = new SqlCeCommand("SET IDENTITY_INSERT [" + name + "] OFF", con);
                    cdCEident.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Log("Failed to turn off identity insert: " + name + " : " + e.GetType().FullName + " : " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function is used to make changes to an existing table in
        /// an SQL CE database. This function will only make required changes
        /// to the schema (i.e. adding/subtracting/changing columns is all
        /// that occurs by default).
        /// </summary>
        /// <param name="name">The name of the table to modify.</param>
        private bool ModifyTable(string name)
        {
            if (CheckConnection() == false)
            {
                return false;
            }

            // This becomes true if any key, type or column difference is found. Without it, the
            // method returns before running any SQL.
            bool modified = false;
            StringBuilder sb = new StringBuilder();

            // Put the data from the CE table to a DataTable;
            DataTable tblCE = new DataTable(name);
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT * FROM " + name, con);
                da.FillSchema(tblCE, SchemaType.Source);

            }
            catch (Exception e)
            {
                Log("Failed to load schema for: " + name + " : " + e.GetType().FullName + " : " + e.Message);
                return false;
            }

            bool keyChanged = false;

            // Compare the primary keys
            if (specification.Tables[name].PrimaryKey.Length == tblCE.PrimaryKey.Length)
            {
                foreach (DataColumn c in specification.Tables[name].PrimaryKey)
                {
                    bool found = false;
                    foreach (DataColumn cCE in tblCE.PrimaryKey)
                    {
                        if (c.ColumnName == cCE.ColumnName)
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        keyChanged = true;
                        modified = true;
                        break;
                    }
                }
            }
            else
            {
                keyChanged = true;
                modified = true;
            }
            // Compare all coumns
            foreach (DataColumn c in specification.Tables[name].Columns)
            {
                if (tblCE.Columns.Contains(c.ColumnName))
                {
                    DataColumn cCE = tblCE.Columns[c.ColumnName];
                    bool typechange = false;
                    if (cCE.DataType == typeof(System.String))
                    {
                        // String type changes are limited to resizing nvarchar. A change either
                        // way between nvarchar and ntext aborts the whole table.
                        if (cCE.MaxLength < 1024)
                        {
                            if (cCE.MaxLength == c.MaxLength)
                            {
                                typechange = false;
                            }
                            else if (c.MaxLength < 1024)
                            {
                                typechange = true;
                            }
                            else
                            {
                                Log("Unsupported change required (NVarChar to NText): " + name);
                                return false;
                            }
                        }
                        else if (c.MaxLength < 1024)
                        {
                            Log("Unsupported change required (NText to NVarChar): " + name);
                            return false;
                        }
                    }
                    if ((cCE.DataType != c.DataType) || typechange)
                    {
                        sb.AppendLine("ALTER TABLE [" + name + "]");
                        sb.AppendLine("ALTER COLUMN [" + c.ColumnName + "] " + GetSQLCETypeName(c) + ";");
                        modified = true;
                        // Changing a key column's type forces the key to be dropped and rebuilt.
                        // The engine does not allow a column in a constraint to be altered in
                        // place.
                        foreach (DataColumn d in tblCE.PrimaryKey)
                        {
                            if (cCE.ColumnName == d.ColumnName)
                            {
                                keyChanged = true;
                            }
                        }
                    }
                }
                else
                {
                    // Add the new column!
                    sb.AppendLine("ALTER TABLE [" + name + "]");
                    sb.Append("ADD ");
                    sb.Append("[" + c.ColumnName + "] ");
                    sb.Append(GetSQLCETypeName(c));
                    if (c.AutoIncrement)
                    {
                        sb.Append("IDENTITY (1, 1) ");
                    }
                    if (c.AllowDBNull)
                    {
                        sb.Append(" NULL ");
                    }
                    else
                    {
                        sb.Append(" NOT NULL ");
                    }
                    sb.AppendLine(";");
                    modified = true;
                }
            }
            if (keyChanged)
            {
                if (tblCE.PrimaryKey.Length > 0)
                {
                    // The drop is placed first so that it runs before any ALTER COLUMN on key
                    // columns. The constraint is assumed to be named PK_<table>, as CreateTable
                    // names it.
                    sb.Insert(0, "ALTER TABLE [" + name + "] DROP CONSTRAINT [PK_" + name + "];\n");
                }
                if (specification.Tables[name].PrimaryKey.Length > 0)
                {
                    sb.AppendLine("ALTER TABLE [" + name + "]");
                    sb.AppendLine("ADD CONSTRAINT [PK_" + name + "] PRIMARY KEY CLUSTERED");
                    sb.AppendLine("(");
                    foreach (DataColumn c in specification.Tables[name].PrimaryKey)
                    {
                        sb.AppendLine((c == specification.Tables[name].PrimaryKey[0] ? "[" : ",[") + c.ColumnName + "]");
                    }
                    sb.AppendLine(");");
                }
            }
            if (modified == false)
            {
                return true;
            }

            // The batch is split on ';' because the engine runs one statement per command. Columns
            // in the file that are not in the spec are never dropped.
            string[] cmds = sb.ToString().Trim().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in cmds)
            {
                SqlCeCommand cd = new SqlCeCommand(s, con);
                try
                {
                    cd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    Log("Failed to modify table: " + name + " : " + e.GetType().FullName + " : " + e.Message);
                    return false;
                }
            }

            Log("Table " + name + " modified OK");

            if (specification.Tables[name].Rows.Count > 0)
            {
                // The result here is ignored. ProcessTable also calls ModifyTableData after this
                // returns, so the rows are cleared and reloaded twice.
                ModifyTableData(name);
            }

            return true;
        }

        /// <summary>
        /// Checks if a table exists and either checks it for correctness (modifyTableContents==false)
        /// or adds any required/missing data (modifyTableContents==true)
        /// </summary>
        /// <param name="tableName">The table to look at</param>
        /// <returns>False if there is a problem, true if all is well.</returns>
        private bool ProcessTable(string tableName)
        {
            if (TableExists(tableName))
            {
                if (modifyTableContents)
                {
                    if (!ModifyTable(tableName))
                    {
                        return false;
                    }
                    // Rows are reloaded only when the spec holds rows. A spec table with no rows
                    // leaves the existing data untouched.
                    return specification.Tables[tableName].Rows.Count > 0 ? ModifyTableData(tableName) : true;
                }
                return CheckTable(tableName);
            }
            // In check mode a missing table fails the check. In ensure mode the table is created.
            return modifyTableContents ? CreateTable(tableName) : false;
        }

        /// <summary>
        /// Checks if a table exists in the SQL CE database.
        /// </summary>
        /// <param name="name">The table to look for.</param>
        private bool TableExists(string name)
        {
            if (!CheckConnection())
            {
                return false;
            }

            SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME=@name", con);
            // Passing the name as a parameter keeps it out of the SQL text. A null name becomes an
            // empty string, which matches no table.
            da.SelectCommand.Parameters.AddWithValue("@name", name ?? string.Empty);
            DataTable tables = new DataTable();
            da.Fill(tables);
            if (tables.Rows.Count > 0)
            {
                return true;
            }

            Log("Table " + name + " does not exist");

            return false;
        }

        protected virtual void OnLogged(string message)
        {
            // The handler is read twice, so a handler removed in between on another thread could
            // cause a null call.
            if (this.Logged != null)
            {
                Logged(this, message);
            }
        }
    }

}
