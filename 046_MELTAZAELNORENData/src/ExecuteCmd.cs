/*
 * Three command execution modes: non-query, reader and scalar.
 */
namespace MELTAZA.ELNOREN.Data {
   public enum ExecuteCmd {
      ExecuteNonQuery = 0,
      ExecuteReader = 1,
      ExecuteScalar = 2
   }
}
