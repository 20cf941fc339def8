/*
 * Declares the public contract for the data adapter: setup through one of three InitObDataAdapter
 * overloads, connection control, command execution, queries into DataTables, writing DataTables or
 * DataSets back, backup and restore, and server and schema listings. Commands, parameters and the
 * transaction appear as object, so each implementation decides the concrete provider types.
 */
using System;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;

namespace MELTAZA.ELNOREN.Data {
   /// <summary>
   /// Interface for DatabaseAdapter
   /// </summary>
   [ComVisible(false)]
   public interface IOBDataAdapter {
      event EventHandler<RowUpdateEventArgs> RowUpdated;
      int ConnectionTimeout { get; set; }
      bool CreateDatabase(DataSet structure);
		DataTable GetDataBaseConnections();
      bool IsConnectionOpen();
      bool Open();
      bool Close();
		int ExecuteNonQuery(string sqlQuery);
      int ExecuteScalar(Object cmd);
      int ExecuteScalarSQL(String cmd);
		int ExecuteNonQuery(Object cmd);
		int ExecuteStoredProcedure(Object[] parameters, string procedure);
      /// <summary>
      /// A query can be given as an OBDAQuery, as raw SQL text or as a provider command object.
      /// </summary>
      DataTable QueryDT(OBDAQuery query, bool acceptChangesDuringFill);
      DataTable QueryDT(string sqlQuery, bool acceptChangesDuringFill);
		DataTable QueryDT(Object cmd, bool acceptChangesDuringFill);
      /// <summary>
      /// Typed as object, so callers need no provider transaction type.
      /// </summary>
      Object Transaction { get; }
      bool Update(DataSet data, bool autoCreation);
      bool Update(DataTable serverChanges, object deleteCmd, object updateCmd, object insertCmd);
      bool Update(DataTable data, bool autoCreation);
		bool BackupDatabase(string databaseName, string fileName);
		bool RestoreDatabase(string databaseName, string fileName);
      bool RunMaintenance();
      void TablesNoAutoIncrement(ArrayList tableList);
      /// <summary>
      /// Each overload starts with a type string, followed by either a server and credentials, a
      /// data source with a directory and file, or a whole connection string.
      /// </summary>
      void InitObDataAdapter(string dbType, string dbSource, string dbName, string userName, string passWord);
      void InitObDataAdapter(string dbType, string dataSource, string dataDirectory, string dataFile);
      void InitObDataAdapter(string dbType, string connectionString);
      string UserName { get; set; }
		string PassWord { get; set; }
      string DbName { get; set; }
      string DbSource { get; set; }
      string LastError { get; set; }
      string GetDBVersionInfo();
      string GetSqlServerHostName();
		bool FindTable(string tableName);

      ArrayList DBMSInfo();
		DataTable GetColumnInfo(string tableName);
		ArrayList ListAllSQLServers();
		ArrayList ListAllDatabaseOfServer();
      bool CreateZENSAREXUserLogin(string sqlLogin, string sqlLoginPwd, string database);
   }
}
