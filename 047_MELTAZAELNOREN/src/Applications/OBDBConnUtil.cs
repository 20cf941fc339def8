using System.Windows.Forms;
using System.Data.SqlClient;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// The numeric values may be stored or compared as plain ints, as DataBaseConnectionMethod is
    /// typed int, so keep them fixed.
    /// </summary>
    public enum DbConnectionMethod
    {
        DefaultConnection = 0,
        WaConnection = 1,
        SqlConnection = 2
    }

    /// <summary>
    /// Kept as ints through DatabaseSystem; NA is -1. DBConnectionParameter starts at 0 for a
    /// Compact file and takes 1 for SQL Server, so SqlServerCe is 0 and SqlServer is 1.
    /// </summary>
    public enum DbmsSys
    {
        NA = -1,
        jet = 2,
        SqlServer = 1,
        SqlServerCe = 0,
        /// <summary>
        /// The members below are used by their names: OBDA takes pocketpc.ToString() as the
        /// database type of a Compact file, and the update manager passes DbProvider, OleDb and
        /// AdsSql the same way.
        /// </summary>
        pocketpc = 3,
        DbProvider = 4,
        OleDb = 5,
        AdsSql = 6
    }

    public interface IDBConnectionParameter
    {
        bool DatabaseAdvanced
        {
            set;
            get;
        }
        string DatabaseFilename
        {
            set;
            get;
        }
        string ServerName
        {
            set;
            get;
        }
        string DatabaseName
        {
            set;
            get;
        }
        string DatabaseUser
        {
            set;
            get;
        }
        string DatabasePasswordPlain
        {
            set;
            get;
        }
        string DatabasePasswordEncrypted
        {
            set;
            get;
        }
        /// <summary>
        /// Holds a DbmsSys value as an int.
        /// </summary>
        int DatabaseSystem
        {
            set;
            get;
        }
        /// <summary>
        /// 0= standard connection, 1 = enhanced connection (loginname and domain password)
        /// </summary>
        int DataBaseConnectionMethod
        {
            // Holds a DbmsSys-style int of DbConnectionMethod; the shown values are 0, 1 and 2.
            set;
            get;
        }
        bool Modified
        {
            set;
            get;
        }
    }

}
