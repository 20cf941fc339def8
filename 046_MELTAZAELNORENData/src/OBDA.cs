namespace MELTAZA.ELNOREN.Data
{
	using System;
	using System.IO;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections;
    using System.Collections.Generic;
	using System.Globalization;
    using MELTAZA.ELNOREN.Applications;

	/// <summary>
	/// Summary description for OBDA.
	/// </summary>
	public class OBDA : OBDataAdapterBase, IOBDataAdapter, IDisposable
	{
		// connection timeout
		int connectionTimeout = 30;

		// db type 
		private string dbType;

		// db name 
		private string dbName;

		// userName 
		private string userName;

		// passWord 
		private string passWord;

		// db source 
		private string dbSource;

		// last error message 
		private string lastError;

		// resource disposed flag
		private bool disposed = false;

        private EventHandler<PercentCompleteArgs> percentCompleted;
        public event EventHandler<PercentCompleteArgs> PercentCompleted
        {
            add { percentCompleted += value; }
            remove { percentCompleted -= value; }
        }

        private EventHandler<RowUpdateEventArgs> rowUpdated;
        public event EventHandler<RowUpdateEventArgs> RowUpdated
        {
            add { rowUpdated += value; }
            remove { rowUpdated -= value; }
        }

		// store referecne to the database object
		private object oDb;

		// store class to hold stored procedure objects
		private StoredProcedures storedProcedures = null;

		// table names that should not auto increment 
		private ArrayList tableNoAutoIncrement;


		public OBDA()
		{
			this.dbType		= string.Empty;
			this.dbName		= string.Empty;
			this.userName	= string.Empty;
			this.passWord	= string.Empty;
			this.lastError	= string.Empty;
			this.dbSource	= string.Empty;
			oDb				= null;
		}

		public string DbType
		{
			get{return dbType.ToLower(CultureInfo.InvariantCulture);}
		}

		public object Transaction
		{
			get
			{
				object val = null;

				if(oDb != null)
				{
					SQLServerConn sql = oDb as SQLServerConn;
					if(sql != null)
					{
						val = sql.Transaction;
					}
				}

				return val;
			}
		}

		public int ConnectionTimeout
		{
			get{return this.connectionTimeout;}
			set{this.connectionTimeout = value;}
		}

		public string DbSource
		{
			get{return this.dbSource;}
			set{this.dbSource = value;}
		}

		public string DbName
		{
			get{return this.dbName;}
			set{this.dbName = value;}
		}

		public string UserName
		{
			get{return this.userName;}
			set{this.userName = value;}
		}

		public string PassWord
		{
			get{return this.passWord;}
			set{this.passWord = value;}
		}

		public string LastError
		{
			get{return this.lastError;}
			set{this.lastError = value;}
		}

		/// <summary>
		/// Check the the database object is a JetObject
		/// </summary>
		/// <param name="db"></param>
		/// <returns></returns>
		private static bool IsJetServer( object db )
		{
			bool ret =false;

			if(db is JetConn)
			{
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Check if the database object is a SQLServerObject
		/// </summary>
		/// <param name="db"></param>
		/// <returns></returns>
		private static bool IsSqlServer( object db )
		{
			bool ret =false;

			if(db is SQLServerConn)
			{
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Check if the database object is a SQLServerCEObject
		/// </summary>
		/// <param name="db"></param>
		/// <returns></returns>
		private static bool IsSqlServerCE( object db )
		{
			bool ret =false;

			if(db is SQLServerCEConn)
			{
				ret = true;
			}

			return ret;
		}

		public bool RunMaintenance()
		{
			bool ret = false;
			string path = string.Empty;

			// for sqlserver databases compact and repair is not necessary, thats because of the
			// server automaticly take care of this.
			if(oDb is SQLServerConn)
			{
				SQLServerConn sql = oDb as SQLServerConn;
				// if sql return run maintenance,
				// else return false
				return sql.RunMaintenance();
			}
			else if(oDb is JetConn)
			{
				JetConn jet = oDb as JetConn;
				if(jet.ConnectionOpen() == false)
				{
					path = Path.Combine(this.dbSource, this.dbName);
					ret = JetConn.RunMaintenance(path, passWord);
				}
			}
			else if(oDb is SQLServerCEConn)
			{
			}

			return ret;
		}

		/// <summary>
		/// Open the database connection
		/// </summary>
		/// <returns></returns>
		public bool Open()
		{
			bool ret = false;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				try
				{
					ret = idbConn.Open();
				}
				catch(Exception ex)
				{
					this.lastError = ex.Message;
				}
			}

			return ret;
		}

		/// <summary>
		/// Close the database connection
		/// </summary>
		/// <returns></returns>
		public bool Close()
		{
			bool ret = false;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				try
				{
					ret = idbConn.Close();
				}
				catch(Exception ex)
				{
					this.lastError = ex.Message;
				}
			}

			return ret;
		}

		/// <summary>
		/// Initiate the database connection.
		/// </summary>
		/// <param name="dbSource"></param>
		/// <param name="dbName"></param>
		/// <param name="userName"></param>
		/// <param name="passWord"></param>		
		public void InitObDataAdapter(	string dbType, 
										string dbSource, 
										string dbName, 
										string userName, 
										string passWord )
		{
			this.dbSource		= dbSource;
			this.dbType			= dbType.ToLower(CultureInfo.InvariantCulture);
			this.dbName			= dbName;
			this.userName		= userName;
			this.passWord		= passWord;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				idbConn.Init(this.dbSource, this.dbName, this.userName, this.passWord);
                idbConn.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
				return;
			}

			if(StrEq(dbType, "sql"))
			{
				SQLServerConn sqlDb	= new SQLServerConn();
				oDb					= sqlDb;
				sqlDb.ConnectionTimeout = this.connectionTimeout;
				sqlDb.Init(this.dbSource, this.dbName, this.userName, this.passWord);
                sqlDb.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
			}
			else if(StrEq(dbType, "jet"))
			{
				JetConn jetDb	= new JetConn();
				oDb				= jetDb;
				jetDb.Init(this.dbSource, this.dbName, this.userName, this.passWord);
                jetDb.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
			}
			else if(StrEq(dbType, DbmsSys.pocketpc.ToString()))
			{
				SQLServerCEConn con = new SQLServerCEConn();
				oDb					= con;
				con.Init(this.dbSource, this.dbName, this.userName, this.passWord);
                con.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
			}
		}

		/// <summary>
		/// Initiate the database connection by a connection string.
		/// </summary>
		/// <param name="dbType"></param>
		/// <param name="connectionString"></param>
		public void InitObDataAdapter(	string dbType,
										string connectionString )
		{
			this.dbType = dbType.ToLower(CultureInfo.InvariantCulture);
			string type = this.dbType;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				idbConn.Init(connectionString);
                idbConn.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
				return;
			}

			if(StrEq(type, "sql"))
			{
				SQLServerConn sqlDb	= new SQLServerConn();
				oDb					= sqlDb;
				sqlDb.Init(connectionString);
                sqlDb.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
			}
			else if(StrEq(type, "jet"))
			{
				JetConn jetDb	= new JetConn();
				oDb				= jetDb;
				jetDb.Init(connectionString);
                jetDb.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
			}
		}

		/// <summary>
		/// Initiate database connection using sql authentication
		/// </summary>
		/// <param name="dbSource"></param>
		/// <param name="dataDirectory"></param>
		/// <param name="dataFile"></param>
		public void InitObDataAdapter(	string dbType, 
										string dataSource, 
										string dataDirectory, 
										string dataFile )
		{
			if(IsSqlServer(oDb))
			{
				SQLServerConn oSql = oDb as SQLServerConn;
				oSql.Init(dataSource, dataDirectory, dataFile);
                oSql.RowUpdated += new EventHandler<RowUpdateEventArgs>(sql_RowUpdated);
			}
		}

        public bool BackupDatabase(string databaseName, string fileName)
        {
            bool ret = false;

            IDbConnection idbConn = oDb as IDbConnection;
            if (idbConn != null)
            {
                string directory = Path.GetDirectoryName(fileName);

                if (Directory.Exists(directory))
                {
                    idbConn.PercentCompleted += this.percentCompleted;
                    ret = idbConn.BackupDatabase(databaseName, fileName);
                }
            }

            return ret;
        }

        public bool RestoreDatabase(string databaseName, string fileName)
        {
            bool ret = false;

            IDbConnection idbConn = oDb as IDbConnection;
            if (idbConn != null)
            {
                if (File.Exists(fileName))
                {
                    idbConn.PercentCompleted += this.percentCompleted;
                    ret = idbConn.RestoreDataBase(databaseName, fileName);
                    this.lastError = idbConn.LastError;
                }
            }

            return ret;
        }

		/// <summary>
		/// Execute an action query.
		/// Returns the number of affected rows.
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public int ExecuteNonQuery(object cmd)
		{
			int ret = -1;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				ret = idbConn.ExecuteNonQuery(cmd);
				this.lastError = idbConn.LastError;
			}

			return ret;
		}

		/// <summary>
		/// Execute a sql query like UPDATE table SET
		/// </summary>
		/// <param name="sqlQuery"></param>
		/// <returns></returns>
		public int ExecuteNonQuery(string sqlQuery)
		{
			int ret = -1;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				ret = idbConn.ExecuteNonQuery(sqlQuery);
			}

			return ret;
		}

		/// <summary>
		/// Get one single value from the database. For example 
		/// SELECT data FROM table WHERE data = 'a+'
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public int ExecuteScalar(object cmd)
		{
			int ret = -1;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				ret = idbConn.ExecuteScalar(cmd);
			}

			return ret;
		}

		public int ExecuteScalarSQL(string query)
		{
			int ret = -1;

			if(query.Length > 0)
			{
				IDbConnection idbConn = oDb as IDbConnection;
				if(idbConn != null)
				{
					ret = idbConn.ExecuteScalar(query);
				}
			}
			
			return ret;
		}

		/// <summary>
		/// Checks if any open connection is exist.
		/// </summary>
		/// <returns>Open connection returns true, otherwice false</returns>
		public bool IsConnectionOpen()
		{
			bool ret = false;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				ret = idbConn.ConnectionOpen();
			}

			return ret;
		}

		/// <summary>
		/// Makes a plain query like SELECT data FROM table. 
		/// You can use OBDAQuery query objekt instead.
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="acceptChangesDuringFill"></param>
		/// <returns></returns>
		public DataTable QueryDT(object cmd, bool acceptChangesDuringFill)
		{
			DataTable dt = null;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				dt = idbConn.QueryDT(cmd, acceptChangesDuringFill);
			}

			return dt;

		}

		public DataTable QueryDT(string sqlQuery, bool acceptChangesDuringFill)
		{
			DataTable dt = null;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				dt = idbConn.QueryDT(sqlQuery, acceptChangesDuringFill);
			}
			
			return dt;

		}

		/// <summary>
		/// Makes a query by using the OBDAQuery object.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="acceptChangesDuringFill"></param>
		/// <returns></returns>
		public DataTable QueryDT(OBDAQuery query, bool acceptChangesDuringFill)
		{
			DataTable dt = null;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				string cmd = BuildSQLCommand(query);
				dt = idbConn.QueryDT(cmd, acceptChangesDuringFill);
			}

			return dt;
		}

		/// <summary>
		/// Build query that to use in a database query 
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		private string BuildSQLCommand(OBDAQuery query)
		{
			string cmd = string.Empty;
			cmd	= query.BuildSqlQuery(this.dbType);
			return cmd;
		}

        public DataTable GetDataBaseConnections()
        {
            SQLServerConn sql = oDb as SQLServerConn;
            if (sql != null)
            {
                return sql.GetDataBaseConnections();
            }
            return null;
        }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if(disposing)
				{
					if(oDb != null)
					{
						if(dbType == "sql")
						{
							SQLServerConn db = (SQLServerConn) oDb;
							db.Close();
						}
						else if(dbType == "jet")
						{
							JetConn db = (JetConn) oDb;
							db.Close();
						}
						else if(dbType == DbmsSys.pocketpc.ToString())
						{
							SQLServerCEConn db = oDb as SQLServerCEConn;
							db.Dispose();
						}
						oDb = null;
					}
				}
			}
			disposed = true;
		}

		private void sql_RowUpdated(object sender, RowUpdateEventArgs e)
		{
            if (this.rowUpdated != null)
            {
                this.rowUpdated(sender, e);
            }
		}

		/// <summary>
		/// Add a stored procedure to the StoredProcedure class.
		/// The object should have these properties set 
		/// to be useful
		/// ParameterName  String object
		/// Type SqlDbType object
		/// Size int
		/// Value object
		/// 
		/// Direction=ParameterDirection.Input object
		/// SourceColumn String object
		/// </summary>
		/// <param name="nameOfStoredProcedure"></param>
		/// <param name="parameter"></param>
		public void AddStoredProcedure( string	nameOfStoredProcedure,
										string	parameter,
										object	type,
										int		size,
										object	parameterValue )
		{
			if(IsSqlServer(oDb))
			{
				if(this.storedProcedures == null)
				{
					this.storedProcedures = new StoredProcedures();
				}

				this.storedProcedures.CreateNewCommand(nameOfStoredProcedure);
				this.storedProcedures.AddParameter(
					nameOfStoredProcedure,
					parameter,
					type,
					size,
					parameterValue);
			}
		}

		/// <summary>
		/// Execute a stored procedure.
		/// </summary>
		/// <param name="parameters"></param>
		/// <param name="procedure"></param>
		/// <returns></returns>
		public int ExecuteStoredProcedure(object[] parameters, string procedure)
		{
			int ret = -1;
			
			if(IsSqlServer(oDb))
			{
				SQLServerConn sqlServer = oDb as SQLServerConn;
				if(sqlServer.ConnectionOpen() == false)
				{
					this.Open();
					ret = sqlServer.ExecuteStoredProcedure(parameters, procedure);
					this.Close();
				}
				else
				{
					ret = sqlServer.ExecuteStoredProcedure(parameters, procedure);
				}
			}
			return ret;
		}

		/// <summary>
		/// Updates a DataTable with the given delete, update and insert commands
		/// </summary>
		/// <param name="data"></param>
		/// <param name="deleteCmd"></param>
		/// <param name="updateCmd"></param>
		/// <param name="insertCmd"></param>
		/// <returns></returns>
		public bool Update(DataTable data, object deleteCmd, object updateCmd, object insertCmd)
		{
			bool ret = false;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				ret = idbConn.UpdateDB(data, deleteCmd, updateCmd, insertCmd) >= 0;
			}
			return ret;
		}

		/// <summary>
		/// Updates a DataTable with autocreation
		/// </summary>
		/// <param name="data"></param>
		/// <param name="autoCreation"></param>
		/// <returns></returns>
		public bool Update(DataTable data, bool autoCreation)
		{
			bool ret = false;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				if(autoCreation == true)
				{
					idbConn.AutoCreate(data);
				}
				idbConn.UpdateDB(data, false);
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Updates a DataSet. The DataSet schema has to have relationships to work
		/// </summary>
		/// <param name="data"></param>
		/// <param name="autoCreation"></param>
		/// <returns></returns>
		public bool Update(DataSet data, bool autoCreation)
		{
			ArrayList dbTables;
			bool ret = false;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				dbTables = SortTables(data);
				foreach(object dbTable in dbTables)
				{
					DataTable table = dbTable as DataTable;
					if(table != null)
					{
						if(autoCreation == true)
						{
							idbConn.AutoCreate(table);
						}
						idbConn.UpdateDB(data, table.TableName, false);
					}
				}

				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Sort ALL tables in a database after it dependices (foren key)
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		static ArrayList SortTables(DataSet ds)
		{
		
				
			bool			parentTablesAdded;
			Hashtable		tabAdded	= new Hashtable();
			ArrayList		tabList		= new ArrayList(ds.Tables.Count);

			while (tabList.Count < ds.Tables.Count) 
			{
				int countBefore = tabList.Count;

				foreach(DataTable dt in ds.Tables)
				{
					if (!tabAdded.ContainsKey(dt.TableName)) 
					{
						parentTablesAdded = true;
						foreach (DataRelation pr in dt.ParentRelations) 
						{
							if (!tabAdded.ContainsKey(pr.ParentTable.TableName)) 
							{
								parentTablesAdded = false;
								break;
							}
						}
						
						if (parentTablesAdded) 
						{
							tabAdded.Add(dt.TableName, dt);
							tabList.Add(dt);
						}
					}
				}

				if (tabList.Count == countBefore)
				{
					foreach(DataTable dt in ds.Tables)
					{
						if (!tabAdded.ContainsKey(dt.TableName))
						{
							tabAdded.Add(dt.TableName, dt);
							tabList.Add(dt);
							break;
						}
					}
				}
			}
			return tabList;
		}

		public bool ShrinkDatabase(string dataBaseName, int freeSpaceInPercent)
		{
			bool ret = false;

			if((this.oDb != null) && dbType == "sql")
			{
				SQLServerConn sqlDb = (SQLServerConn) this.oDb;
				try
				{
					ret = sqlDb.ShrinkDatabase(dataBaseName, freeSpaceInPercent);
				}
				catch(Exception ex)
				{
					this.lastError = ex.Message;
				}
			}

			return ret;
		}

		/// <summary>
		/// Lists all databases of server 
		/// </summary>
		/// <returns></returns>
		public ArrayList ListAllDatabaseOfServer()
		{
			ArrayList rows;

			if((this.oDb != null) && this.dbType == "sql")
			{
				SQLServerConn sqlDb = (SQLServerConn) this.oDb;
				try
				{
					rows = sqlDb.ListAllDatabaseOfServer();
				}
				catch
				{
					throw;
				}
			}
			else
			{
				return null;
			}

			return rows;
		}
		
		/// <summary>
		/// Lists all registered servers on the network.
		/// ListAllSQLServers() is faster.
		/// </summary>
		/// <returns></returns>
		public ArrayList ListAllRegisteredServers()
		{
			ArrayList rows;

			if(this.oDb != null)
			{
				SQLServerConn sqlDb = oDb as SQLServerConn;
				try
				{
					if(sqlDb != null)
					{
						rows = SQLServerConn.ListAllRegisteredServers();
					}
					else
					{
						return null;
					}
				}
				catch
				{
					throw;
				}
			}
			else
			{
				return null;
			}

			return rows;
		}

		/// <summary>
		/// Lists all SQLServers on the network. 
		/// </summary>
		/// <returns></returns>
		public ArrayList ListAllSQLServers()
		{
            ArrayList arrServers = new ArrayList();

            SQLServerConn sql = oDb as SQLServerConn;
            if (sql != null)
            {
                List<SQLServer> servers = SQLServerConn.GetServerInfo();
                if (servers != null)
                {
                    foreach (SQLServer server in servers)
                    {
                        string name = server.Name;
                        if ((server.InstanceName != null) && server.InstanceName.Length > 0)
                        {
                            name += "\\" + server.InstanceName;
                        }
                        arrServers.Add(name);
                    }
                }
            }

			return arrServers;
		}

		/// <summary>
		/// Gets the database version
		/// </summary>
		/// <returns>string with version information</returns>
		public string GetDBVersionInfo()
		{
			string version = string.Empty;

			// if the database is sql
			if(this.oDb is SQLServerConn)
			{
				SQLServerConn sql = this.oDb as SQLServerConn;
				SqlDataReader sqlReader = 
					sql.QueryDR("SELECT @@VERSION AS 'SQL Server Version'");

				if(sqlReader != null)
				{
					while (sqlReader.Read()) 
					{
						version = sqlReader[0].ToString();
					}   
					sqlReader.Close(); 
				}	
			}
			else if(this.oDb is JetConn)
			{
				JetConn jet = this.oDb as JetConn;
				if(jet != null)
				{
					version = jet.DBVersionInfo();
				}
			}

			return version;
		}

		/// <summary>
		/// Gets the name of the server (Only SQL).
		/// </summary>
		/// <returns>string with INFORMATION EMPTY STRING.</returns>
		public string GetSqlServerHostName()
		{
			string server = string.Empty;
			if(this.oDb is SQLServerConn)
			{
				SQLServerConn sql = this.oDb as SQLServerConn;
				server = sql.GetServerName();
			}
			
			return server;
		}

		/// <summary>
		/// List all tables that should not be autoincremented.
		/// </summary>
		/// <param name="tableList"></param>
		public void TablesNoAutoIncrement(ArrayList tableList)
		{
			this.tableNoAutoIncrement = tableList;
		}

		/// <summary>
		/// Create a database by a dataset schema
		/// </summary>
		/// <param name="structure">The schema of the dataset</param>
		/// <returns>true if success</returns>
		public bool CreateDatabase(DataSet structure)
		{
			bool ret = false;

			if(IsSqlServer(oDb))
			{
				ret = CreateSQLServerDatabase(structure);
			}
			else if(IsJetServer(oDb))
			{
				ret = CreateJetDatabase(structure);
			}

			return ret;
		}

		/// <summary>
		/// Create a Jet database and build its structure by a dataset schema
		/// </summary>
		/// <param name="structure"></param>
		/// <returns></returns>
		private bool CreateJetDatabase(DataSet structure)
		{
			bool ret = false;
			JetConn jet = (JetConn) oDb;
			this.lastError = "";

			try
			{
				if(jet.CreateDatabase())
				{
					try
					{
						if(jet.Open())
						{
							ret = jet.BuildDBStructure(structure, this.tableNoAutoIncrement);
							if(ret)
							{
								jet.Close();
								jet.Open();
								jet.AddRelations(structure);
							}
							else
							{
								this.lastError = jet.LastError;
							}
							jet.Close();
						}
					}
					catch(Exception innerEx)
					{
						this.lastError = innerEx.Message;
						throw;
					}
				}
			}
			catch(Exception ex)
			{
				this.lastError = ex.Message;
				throw;
			}

			return ret;
		}

		/// <summary>
		/// Create a SQL Server database and build its structure by a dataset schema
		/// </summary>
		/// <param name="structure"></param>
		/// <returns></returns>
		private bool CreateSQLServerDatabase(DataSet structure)
		{
			bool ret = false;
			SQLServerConn sql = (SQLServerConn) oDb;
			this.lastError = "";

			if(sql.CreateDatabase())
			{
				if(sql.Open())
				{
					if(sql.BuildDBStructure(structure))
					{
						sql.AddRelations(structure);
						ret = true;
					}
					sql.Close();
				}
			}

			return ret;
		}

		/// <summary>
		/// Rename a database file with the extension .bak
		/// </summary>
		/// <param name="dbSource"></param>
		/// <param name="dbName"></param>
		/// <returns></returns>
		private bool MoveFile(string dbSource, string dbName)
		{
			bool ret		= false;
			string source	= Path.Combine(dbSource, dbName);
			string backup	= Path.ChangeExtension(source, ".bak");

			try
			{
				if(File.Exists(backup))
				{
					File.Delete(backup);
				}
				File.Move(source, backup);
				ret = true;
			}
			catch(Exception ex)
			{
				this.lastError = ex.Message;
				throw;
			}

			return ret;
		}

		/// <summary>
		/// Restore a database backup.
		/// </summary>
		/// <param name="sourceLocation"></param>
		/// <returns></returns>		
		private bool RestoreJetBackup(string sourceLocation)
		{
			bool ret					= false;
			bool jetConnectionOpen		= false;
			string backup	= Path.Combine(dbSource, dbName);

			// As Jet use a file for database just move the
			// old file to a file with the extension .bak
			if(File.Exists(backup))
			{
				MoveFile(dbSource, dbName);
			}

			// if no file with that name is present create a backup of the old one and 
			// restore the new one
			if(File.Exists(backup) == false)
			{
				if(oDb != null)
				{
					JetConn jet = (JetConn) oDb;
					if(jet.ConnectionOpen())
					{
						jetConnectionOpen = true;
						jet.Close();
					}
				}

				File.Copy(sourceLocation, backup);

				if(jetConnectionOpen )
				{
					JetConn jet = (JetConn) oDb;
					if(jet.Connection != null)
					{
						jet.Open();
					}
				}

				ret = true;
			}
	
			return ret;
		}

		private bool RestoreSQLBackup(string sourceLocation)
		{
			bool ret = false;
	
			if(oDb != null)
			{
				SQLServerConn sql	= (SQLServerConn) oDb;

				if(sql.Open())
				{
					SqlCommand cmd = sql.Connection.CreateCommand();
					string query;
					query = "RESTORE DATABASE @dbName FROM DISK = @sourceLocation";

					cmd.CommandText = query;
					cmd.Parameters.AddWithValue("@dbName", this.dbName);
					cmd.Parameters.AddWithValue("@sourceLocation", sourceLocation);
					try
					{
						cmd.ExecuteNonQuery();
						ret = true;
					}
					catch(Exception ex)
					{
						Console.WriteLine(ex.Message);
					}
					finally
					{
						sql.Close();
					}
				}
			}	

			return ret;
		}

		/// <summary>
		/// Check if a table exists in the database.
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public bool FindTable(string tableName)
		{
			bool ret	= false;

			IDbConnection idbConn = oDb as IDbConnection;
			if(idbConn != null)
			{
				ret = idbConn.FindTable(tableName);
			}

			return ret;
		}

		/// <summary>
		/// Get the columns of a table. Only Jet.
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public DataTable GetColumnInfo(string tableName)
		{
			DataTable dt = null;

			if(IsSqlServer(oDb) == false)
			{
				if(IsJetServer(oDb))
				{
					JetConn jet = oDb as JetConn;
					dt = jet.GetTableColumns(tableName);
				}
			}

			return dt;
		}

        /// <summary>
        /// List all databases of server. Only SQL.
        /// </summary>
        /// <returns></returns>
        public ArrayList DataBasesOfServer()
        {
            ArrayList rows;
            if ((this.oDb != null) && this.dbType == "sql")
            {
                SQLServerConn sqlDb = (SQLServerConn)this.oDb;
                try
                {
                    rows = sqlDb.ListAllDatabaseOfServer();
                }
                catch { throw;}
            }
            else { return null; }

            return rows;
        }

        /// <summary>
        /// Create a ZENSAREX login. SQL only.
        /// </summary>
        /// <param name="sqlLogin"></param>
        /// <param name="sqlLoginPwd"></param>
        /// <param name="database"></param>
        /// <returns></returns>
		public bool CreateZENSAREXUserLogin ( string sqlLogin,
										string sqlLoginPwd,
										string database )
		{
			bool ret = false;
			SQLServerConn sql = oDb as SQLServerConn;

			if(sql != null)
			{
				// if a login name is defined then...
				sql.GetServerLogins();
				if (sql.AddServerLogin(
					sqlLogin,
					sqlLoginPwd,
					database))
				{
					ret = sql.AddDataBaseUser(
						sqlLogin,
						sqlLogin,
						database);
				}
			}
			return ret;
		}

		/// <summary>
		/// Get the primary folder of a database.
		/// </summary>
		/// <param name="dataBaseName"></param>
		/// <returns></returns>
		public string DataBasePrimaryFolder(string dataBaseName)
		{
			string primaryFolderName = string.Empty;
			SQLServerConn sqlDb = this.oDb as SQLServerConn;
			if(sqlDb != null)
			{
				try
				{
					if(sqlDb.ConnectionOpen())
					{
						primaryFolderName = sqlDb.DataBasePrimaryFolder(dataBaseName);
					}
					else
					{
						if(sqlDb.Open())
						{
							primaryFolderName = sqlDb.DataBasePrimaryFolder(dataBaseName);
							sqlDb.Close();
						}
					}
				}
				catch
				{
					throw;
				}
			}

			return primaryFolderName;
		}

		/// <summary>
		/// Get the data file of a database.
		/// </summary>
		/// <param name="dataBaseName"></param>
		/// <returns></returns>
		public string DataBaseDataFile(string dataBaseName)
		{
			string fileName = string.Empty;
			SQLServerConn sqlDb = this.oDb as SQLServerConn;
			if(sqlDb != null)
			{
				try
				{
					fileName = sqlDb.DataBaseDataFile(dataBaseName, ".mdf");
				}
				catch
				{
					throw;
				}
			}

			return fileName;
		}

		/// <summary>
		/// Get the log files of a database.
		/// </summary>
		/// <param name="dataBaseName"></param>
		/// <returns></returns>
		public string DataBaseLogFile(string dataBaseName)
		{
			string fileName = string.Empty;
			SQLServerConn sqlDb = this.oDb as SQLServerConn;
			if(sqlDb != null)
			{
				try
				{
					fileName = sqlDb.DataBaseDataFile(dataBaseName, ".ldf");
				}
				catch
				{
					throw;
				}
			}

			return fileName;
		}
		 
		/// <summary>
		/// Info about host, datasource, server version, server isolation level, number of connections, 
		/// host cpu, host memory
		/// </summary>
		/// <returns></returns>
		public ArrayList DBMSInfo()
		{
			ArrayList res = null;
			SQLServerConn sqlDb = this.oDb as SQLServerConn;

			if(sqlDb != null)
			{
				res = sqlDb.ServerInfo();
				res.Add(new string[]{"Database", sqlDb.Connection.Database});
				return res;
			}
			
			SQLServerCEConn sqlCEDb = this.oDb as SQLServerCEConn;
			if(sqlCEDb != null)
			{
				res = sqlCEDb.ServerInfo();
				return res;
			}
			return res;
		}
	}
}
