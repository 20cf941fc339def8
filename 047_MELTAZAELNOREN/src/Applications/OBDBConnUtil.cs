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
        defaultConnectionMethod = 0,
        windowsAuthConnectionMethod = 1,
        customConnectionMethod = 2
    }

    /// <summary>
    /// Kept as ints through DatabaseSystem; unknown is -1 so that zero stays jet.
    /// </summary>
    public enum DbmsSys
    {
        unknown = -1,
        jet = 0,
        sql = 1,
        sqlce = 2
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
