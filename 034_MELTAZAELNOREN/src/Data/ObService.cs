/*
 * Declares a handler delegate that receives the sending object and a message string.
 */
using System.Data.SqlClient;

namespace MELTAZA.ELNOREN.Data
{
    public delegate void DBLogEventHandler(object sender, string message);
}
