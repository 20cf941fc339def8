/*
 * Declares the members an internal connection wrapper provides: two Init forms, opening and
 * closing, text or object commands for non-query and scalar calls, DataTable queries, three
 * UpdateDB forms, FindTable, AutoCreate, and backup and restore. Parameters typed as object leave
 * the concrete command type to the implementation. Two events carry RowUpdateEventArgs and
 * PercentCompleteArgs.
 */
using System;
using System.Data;

namespace MELTAZA.ELNOREN.Data {
   internal interface IDbConnection {
      event EventHandler<RowUpdateEventArgs> RowUpdated;
      event EventHandler<PercentCompleteArgs> PercentCompleted;
      string LastError { get; set; }
      void Init(string connectionString);
      void Init(string dbSource, string dbName, string userName, string passWord);
      bool FindTable(string tableName);
      bool Open();
      bool Close();
      bool ConnectionOpen();
      int ExecuteNonQuery(string cmdText);
      int ExecuteNonQuery(Object command);
      int ExecuteScalar(string cmdText);
      int ExecuteScalar(Object command);
      DataTable QueryDT(Object command, bool acceptChangesDuringFill);
      DataTable QueryDT(string cmdText, bool acceptChangesDuringFill);
      int UpdateDB(DataTable serverChanges, Object deleteCmd, Object updateCmd, Object insertCmd);
      void UpdateDB(DataSet ds, string tableName, bool continueUpdateOnError);
      void UpdateDB(DataTable updTable, bool continueUpdateOnError);
      void AutoCreate(DataTable dt);
      bool RestoreDataBase(string databaseName, string fileName);
      bool BackupDatabase(string databaseName, string fileName);
	}
}
