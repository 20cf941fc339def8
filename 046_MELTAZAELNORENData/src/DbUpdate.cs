/*
 * Writes a DataTable's pending changes back to SQL Server inside one local transaction. The caller
 * sets Connection, calls OpenConnection, then ExecuteUpdate, and ends with CommitTransaction or
 * RollbackTransaction, because ExecuteUpdate begins the transaction but never ends it. Commands
 * come from SqlCommandBuilder over a SELECT built from the table's columns. After each inserted
 * row, the RowUpdated handler reads @@IDENTITY on the same transaction and stores it in the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace MELTAZA.ELNOREN.Data {
   internal class DbUpdate : IDisposable {
      private bool disposed;
      /// <summary>
      /// Owned by the caller: Dispose never closes or disposes it.
      /// </summary>
      private SqlConnection dbConnection;
      private SqlCommand cmdGetIdentity = null;
      private SqlTransaction transaction;

      public DbUpdate() {
         this.disposed = false;
         this.dbConnection = null;
         this.cmdGetIdentity = new SqlCommand();
      }

      #region Properties
      public SqlConnection Connection {
         get { return this.dbConnection; }
         set { this.dbConnection = value; }
      }
      #endregion Properties
      #region New Transaction methods on 11/06/2006
      public void CommitTransaction() {
         if (this.transaction != null) {
            this.transaction.Commit();
         }
      }

      public void RollbackTransaction() {
         if (this.transaction != null) {
            this.transaction.Rollback();
         }
      }

      public void OpenConnection() {
         if (this.dbConnection != null && this.dbConnection.State == ConnectionState.Closed) {
            this.dbConnection.Open();
         }
      }

      public void ExecuteUpdate(DataSet ds, string tableName, bool continueUpdateOnError) {
         // If the set has no table with this name, the indexer yields null, and the overload below
         // throws on it once the connection is open.
         DataTable updTable = ds.Tables[tableName];
         ExecuteUpdate(updTable, continueUpdateOnError);
      }
      #endregion New Transaction methods on 11/06/2006

      #region New ExecuteUpdate on 11/06/2006
      public void ExecuteUpdate(DataTable updTable, bool continueUpdateOnError) {
         // Does nothing unless a connection is set and already open, so OpenConnection must come
         // first.
         if (this.dbConnection != null && this.dbConnection.State == ConnectionState.Open) {
            string sql = BuildSQL(updTable);

            SqlDataAdapter da = new SqlDataAdapter(sql, this.dbConnection);
            da.RowUpdated += new SqlRowUpdatedEventHandler(this.da_RowUpdated);
            da.ContinueUpdateOnError = continueUpdateOnError;
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            cb.QuotePrefix = "[";
            cb.QuoteSuffix = "]";
            cb.RefreshSchema();
            SqlCommand upd = cb.GetUpdateCommand();
            SqlCommand ins = cb.GetInsertCommand();
            SqlCommand del = cb.GetDeleteCommand();
            // SqlClient rejects a command on a connection with a pending local transaction unless
            // that transaction is assigned to it, so all four commands get it here.
            this.transaction = this.dbConnection.BeginTransaction();
            if (this.transaction != null) {
               del.Transaction = this.transaction;
               upd.Transaction = this.transaction;
               ins.Transaction = this.transaction;
               cmdGetIdentity.Transaction = this.transaction;
            }
            this.cmdGetIdentity.CommandText = "SELECT @@IDENTITY";
            this.cmdGetIdentity.Connection = this.dbConnection;
            try {
               if (this.dbConnection.State == ConnectionState.Open) {
                  // Deleted rows go first, then modified, then added, so a key freed by a delete
                  // is gone before an insert may reuse it.
                  DataRow[] rows = updTable.Select(null, null, DataViewRowState.Deleted);
                  if (rows.Length > 0) {
                      da.Update(rows);
                   }
                  rows = updTable.Select(null, null, DataViewRowState.ModifiedCurrent);
                  if (rows.Length > 0) {
                     da.Update(rows);
                  }

                  rows = updTable.Select(null, null, DataViewRowState.Added);
                  if (rows.Length > 0) {
                     da.Update(rows);
                  }
                  da.Dispose();
               }
            } catch (Exception ex) {
               string msg = ex.Message + Environment.NewLine + "Table: " + updTable.TableName;
               // Adds the table name on a second line. The transaction stays open for the caller
               // to roll back.
               throw new ApplicationException(msg, ex);
            }
         }
      }
      #endregion New ExecuteUpdate on 11/06/2006

      #region New Dispose methods on 11/06/2006
      public void Dispose() {
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }
      #endregion New Dispose methods on 11/06/2006

      /// <summary>
      /// Example: a table Orders with columns Id, Name and Note, where Note has the extended
      /// property OBDoNotUpdate set to true, gives "select [Orders].[Id], [Orders].[Name] from
      /// Orders". Columns without that property are always included.
      /// </summary>
      private static String BuildSQL(DataTable table) {
         String sql = String.Empty;
         bool updatable;
         for (int i = 0; i < table.Columns.Count; i++) {
            updatable = true;
            if (table.Columns[i].ExtendedProperties.ContainsKey("OBDoNotUpdate") && (bool)(table.Columns[i].ExtendedProperties["OBDoNotUpdate"])) {
               updatable = false;
            }
            if (updatable) {
               if (sql.Length > 0) {
                  sql = sql + ", [" + table.TableName + "].[" + table.Columns[i].ColumnName + "]";
               } else {
                  sql = sql + "[" + table.TableName + "].[" + table.Columns[i].ColumnName + "]";
               }
            }
         }
         sql = "select " + sql + " from " + table.TableName;
         return sql;
      }

      private void da_RowUpdated(object sender, SqlRowUpdatedEventArgs e) {
         // Skips rows that failed and were passed over under ContinueUpdateOnError.
         if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert) {
            object value = this.cmdGetIdentity.ExecuteScalar();
            DataColumn[] columns = e.Row.Table.PrimaryKey;
            if (value != DBNull.Value) {
               // A single key column receives the identity; otherwise column 0 does if it is an
               // int. AcceptChanges marks the row unchanged. An identity above Int32.MaxValue
               // makes Convert throw, which surfaces as ExecuteUpdate's wrapped exception.
               if (columns.Length == 1) {
                  e.Row[columns[0]] = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                  e.Row.AcceptChanges();
               } else if (e.Row.Table.Columns[0].DataType.Equals(typeof(int))) {
                  e.Row[0] = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                  e.Row.AcceptChanges();
               }
            }
         }
      }

      private void Dispose(bool disposing) {
         if (!this.disposed) {
            if (disposing) {
               if (this.transaction != null) {
                  this.transaction.Dispose();
                  this.transaction = null;
               }

               if (this.cmdGetIdentity != null) {
                  this.cmdGetIdentity.Dispose();
                  this.cmdGetIdentity = null;
               }
            }
         }
         this.disposed = true;
      }
   }
}
