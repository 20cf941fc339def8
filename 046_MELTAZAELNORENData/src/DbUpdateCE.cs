/*
 * Writes a DataTable's pending changes to a SQL Server Compact database in one transaction, using
 * the same steps as DbUpdate. It builds a SELECT from the columns that are not excluded, generates
 * commands with SqlCeCommandBuilder, applies deleted, modified and added rows in turn, and fetches
 * @@IDENTITY after each insert. The connection comes only through the constructor, and there is no
 * DataSet overload. The caller opens the connection, calls ExecuteUpdate, then commits or rolls
 * back; the transaction stays pending until then.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;

namespace MELTAZA.ELNOREN.Data {
   internal class DbUpdateCE : IDisposable {
      private SqlCeCommand cmdGetIdentity = null;
      private SqlCeConnection dbConnection;
      private bool disposed = false;

      private SqlCeTransaction transaction = null;

      public DbUpdateCE() {
         this.dbConnection = null;
         this.cmdGetIdentity = new SqlCeCommand();
      }

      /// <summary>
      /// The parameterless constructor leaves the connection null, which makes ExecuteUpdate and
      /// OpenConnection do nothing, so this overload is the usable one.
      /// </summary>
      public DbUpdateCE(SqlCeConnection dbConnection): this() {
         this.dbConnection = dbConnection;
      }

      /// <summary>
      /// Example: a table Items with Code, Qty and Cache, with Cache flagged OBDoNotUpdate, gives
      /// "select [Items].[Code], [Items].[Qty] from Items".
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

      private void da_RowUpdated(object sender, SqlCeRowUpdatedEventArgs e) {
         if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert) {
            // Runs on the adapter's connection inside the current transaction, so @@IDENTITY
            // reports the value generated by the insert just executed.
            object value = this.cmdGetIdentity.ExecuteScalar();
            DataColumn[] columns = e.Row.Table.PrimaryKey;
            if (value != DBNull.Value) {
               // A single key column receives the identity. With no key or a composite key, column
               // 0 gets it only if it is an int. Values outside the Int32 range make Convert
               // throw.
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

      #region New Transaction methods on 11/06/2006
      /// <summary>
      /// Ends the transaction begun by the latest ExecuteUpdate; without this call the changes stay
      /// uncommitted.
      /// </summary>
      public void CommitTransaction() {
         if (this.transaction != null) {
            this.transaction.Commit();
         }
      }
      #endregion New Transaction methods on 11/06/2006
      #region New update method
      public void ExecuteUpdate(DataTable updTable, bool continueUpdateOnError) {
         if (this.dbConnection != null && this.dbConnection.State == ConnectionState.Open) {
            string sql = BuildSQL(updTable);

            SqlCeDataAdapter da = new SqlCeDataAdapter(sql, this.dbConnection);
            da.RowUpdated += new SqlCeRowUpdatedEventHandler(this.da_RowUpdated);
            da.ContinueUpdateOnError = continueUpdateOnError;
            SqlCeCommandBuilder cb = new SqlCeCommandBuilder(da);
            cb.QuotePrefix = "[";
            cb.QuoteSuffix = "]";
            cb.RefreshSchema();
            SqlCeCommand upd = cb.GetUpdateCommand();
            SqlCeCommand ins = cb.GetInsertCommand();
            SqlCeCommand del = cb.GetDeleteCommand();
            // SqlCe commands must carry the connection's open transaction, so each generated
            // command and the identity command are bound to it before any row is sent.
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
                  // Deletes run first so that freed keys are gone before updates and inserts.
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
               // The caught exception stays as InnerException; the message only adds the table
               // name.
               string msg = ex.Message + Environment.NewLine + "Table: " + updTable.TableName;
               throw new ApplicationException(msg, ex);
            }
         }
      }
      #endregion New update method
      
      #region New OpenConnection method
      public void OpenConnection() {
         if (this.dbConnection != null && this.dbConnection.State == ConnectionState.Closed) {
            this.dbConnection.Open();
         }
      }
      #endregion New OpenConnection method

      #region New RollbackTransaction method
      public void RollbackTransaction() {
         if (this.transaction != null) {
            this.transaction.Rollback();
         }
      }
      #endregion New RollbackTransaction method

      #region IDisposable Members

      public void Dispose() {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      #endregion

      /// <summary>
      /// Only sets the disposed flag; the transaction and the identity command are not released
      /// here.
      /// </summary>
      private void Dispose(bool disposing) {
         if (disposing && !this.disposed) {
            this.disposed = true;
         }
      }
   }
}
