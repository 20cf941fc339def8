/*
 * Keeps one SqlCommand per stored procedure name in a Hashtable. CreateNewCommand must run first
 * for a name, because AddParameter silently ignores unknown names and GetCommand returns null for
 * them. Commands are created without a connection, so the caller assigns one before executing.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

namespace MELTAZA.ELNOREN.Data {
   internal class StoredProcedures {
      /// <summary>
      /// Keys are procedure names, compared case-sensitively; values are SqlCommand objects.
      /// </summary>
      private Hashtable storedProceduresList;

      public StoredProcedures() {
         this.storedProceduresList = new Hashtable();
      }

      public void AddParameter(string nameOfStoredProcedure, string parameter, object type, int size, object parameterValue) {
          if (this.storedProceduresList.ContainsKey(nameOfStoredProcedure)) {
              SqlParameter parameterObject = null;
              SqlCommand command = (SqlCommand)this.storedProceduresList[nameOfStoredProcedure];
              // An existing parameter keeps its type and size, and only its value changes. A new
              // one needs type to be a boxed SqlDbType, or the cast throws InvalidCastException.
              if (command.Parameters.Contains(parameter)) {
                  parameterObject = command.Parameters[parameter];
                  parameterObject.Value = parameterValue;
              } else {
                  parameterObject = new SqlParameter();
                  parameterObject.ParameterName = parameter;
                  parameterObject.Size = size;
                  parameterObject.SqlDbType = (System.Data.SqlDbType)type;
                  parameterObject.Value = parameterValue;
                  command.Parameters.Add(parameterObject);
              }
          }
      }
      #region New CreateNewCommand on 11/06/2006
      public void CreateNewCommand(string nameOfStoredProcedure) {
         // Calling again with the same name keeps the first command and its parameters.
         if (!this.storedProceduresList.ContainsKey(nameOfStoredProcedure)) {
            SqlCommand command = new SqlCommand(nameOfStoredProcedure);
            command.CommandType = System.Data.CommandType.StoredProcedure;
            this.storedProceduresList.Add(nameOfStoredProcedure, command);
         }
      }
      #endregion New CreateNewCommand on 11/06/2006

      public SqlCommand GetCommand(string nameOfStoredProcedure) {
         SqlCommand toReturn = null;
         if (this.storedProceduresList.Count > 0 && this.storedProceduresList.ContainsKey(nameOfStoredProcedure)) {
            toReturn = this.storedProceduresList[nameOfStoredProcedure] as SqlCommand;
         }
         return toReturn;
      }
   }
}
