/*
 * Attaches, detaches and inspects SQL Server databases, opening a fresh OBDA adapter against the
 * master database of DataBaseServer for each operation. The attach, detach and file-listing calls
 * read their inputs from instance fields. Those fields are filled by the public properties or by
 * the parameterised overloads, so a parameterless call reuses whatever was stored last. The
 * sp_attach_db and sp_detach_db paths report success through the procedure's integer return value,
 * which CheckReturnValue reads. The CREATE DATABASE ... FOR ATTACH path reports nothing back.
 * Caught errors are shown in a message box over ParentForm when it is set, except in
 * CreateZENSAREXUserLogin, which writes them to the console.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Tools
{
    #region class DBAttacher

    /// <summary>
    /// 数据库附加工具。
    /// </summary>
    public class DBAttacher
    {
        /// <summary>
        /// String settings start empty rather than null, so the Length checks in the attach and
        /// detach code see "not set" instead of throwing before any property is assigned.
        /// </summary>
        public DBAttacher()
        {
            this.dataBaseName = string.Empty;
            this.dataBaseFile = string.Empty;
            this.dataBaseLogFile = string.Empty;
            this.dataBaseServer = string.Empty;

            this.passWord = string.Empty;
            this.userName = string.Empty;
        }

        /// <summary>
        /// 上层调用它的窗口。
        /// </summary>
        public Form ParentForm
        {
            // While this is null, every catch block that reports through MessageBox stays silent,
            // so failures show up only through return values.
            get
            {
                return this.parentForm;
            }
            set
            {
                this.parentForm = value;
            }
        }

        /// <summary>
        /// 数据库的服务器上是否建立了用户帐户。
        /// true时，使用用户帐户连接数据库，false时，使用Windows集成验证连接数据库。
        /// 默认值为false。
        /// </summary>
        public bool UseSqlLogon
        {
            // Only DataAdapter reads this, and only the sp_attach_db and sp_detach_db paths go
            // through DataAdapter. The CREATE DATABASE path, the version check, the database list
            // and the file list always pass UserName and PassWord, and CreateZENSAREXUserLogin
            // always passes empty credentials.
            get
            {
                return this.useSqlLogon;
            }
            set
            {
                this.useSqlLogon = value;
            }
        }

        /// <summary>
        /// 指定要附加的数据库名称。
        /// </summary>
        public string DataBaseName
        {
            // Used as a bracket-quoted identifier in ALTER DATABASE and CREATE DATABASE, with each
            // ']' doubled, and passed unchanged as @dbname to the stored procedures.
            get
            {
                return this.dataBaseName;
            }
            set
            {
                this.dataBaseName = value;
            }
        }

        /// <summary>
        /// 数据库文件路径。
        /// </summary>
        public string DataBaseFile
        {
            get
            {
                return this.dataBaseFile;
            }
            set
            {
                this.dataBaseFile = value;
            }
        }

        /// <summary>
        /// 数据库日志文件路径。
        /// </summary>
        public string DataBaseLogFile
        {
            // Empty means no log file: sp_attach_db then gets no @filename2, and the CREATE
            // DATABASE text leaves out the LOG ON clause.
            get
            {
                return this.dataBaseLogFile;
            }
            set
            {
                this.dataBaseLogFile = value;
            }
        }

        /// <summary>
        /// 数据库服务器名称。
        /// </summary>
        public string DataBaseServer
        {
            get
            {
                return this.dataBaseServer;
            }
            set
            {
                this.dataBaseServer = value;
            }
        }

        /// <summary>
        /// 设置访问数据库服务器的密码。密码空字符串时有效。
        /// </summary>
        public string PassWord
        {
            get
            {
                return this.passWord;
            }
            set
            {
                this.passWord = value;
            }
        }

        /// <summary>
        /// 设置访问数据库服务器的用户名。
        /// </summary>
        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        /// <summary>
        /// SQlExpress数据库附加方式。
        /// true时，为SQLExpress 2005方式附加。false时为SQlServer 2000方式附加。
        /// 默认值为false。
        /// </summary>
        public bool IsSqlExpress
        {
            get
            {
                return this.isSqlExpress;
            }
            set
            {
                this.isSqlExpress = value;
            }
        }

        #region Methods

        /// <summary>
        /// Builds the sp_attach_db parameters from the non-empty fields and runs the procedure only
        /// when both DataBaseName and DataBaseFile are set; otherwise it returns false without
        /// connecting. True means the procedure's return value came back as 0.
        /// </summary>
        private bool AttachDBUseStoredProcedure()
        {
            bool isSucceeded = false;

            bool dbName = false;
            bool filePath = false;

            // A growable list is used because which file parameters appear depends on which fields
            // are non-empty; the list is copied to an object array before the call.
            ArrayList objList = new ArrayList();

            SqlParameter dbNameParam;
            if ( dataBaseName.Length > 0 )
            {
                dbNameParam = new SqlParameter();
                dbNameParam.ParameterName = "@dbname";
                dbNameParam.Value = this.dataBaseName;
                objList.Add( dbNameParam );

                dbName = true;
            }

            SqlParameter filednameParam;
            if ( dataBaseFile.Length > 0 )
            {
                filednameParam = new SqlParameter();
                filednameParam.ParameterName = "@filename1";
                filednameParam.Value = this.dataBaseFile;
                objList.Add( filednameParam );

                filePath = true;
            }

            SqlParameter filenameParam;
            if ( dataBaseLogFile.Length > 0 )
            {
                filenameParam = new SqlParameter();
                filenameParam.ParameterName = "@filename2";
                filenameParam.Value = this.dataBaseLogFile;
                objList.Add( filenameParam );
            }

            SqlParameter returnValue = new SqlParameter();
            returnValue.ParameterName = "@Return";
            returnValue.SqlDbType = System.Data.SqlDbType.Int;
            returnValue.Direction = System.Data.ParameterDirection.ReturnValue;
            // Starts at -1, a nonzero int, so CheckReturnValue reports failure unless the
            // procedure call replaces the value with 0.
            returnValue.Value = -1;
            objList.Add( returnValue );

            // Both the database name and the primary file are required; with either one missing
            // the method falls through to return false without opening a connection.
            if ( filePath )
            {
                if ( dbName )
                {
                    // The parameters are copied in list order: @dbname, @filename1, @filename2 if
                    // present, and then the return-value slot.
                    object[] paramsArray = new object[ objList.Count ];
                    for ( int i = 0; i < objList.Count; i++ )
                    {
                        paramsArray[ i ] = objList[ i ];
                    }

                    using ( OBDA da = new OBDA() )
                    {
                        // DataAdapter initialises da in place for master, choosing the stored
                        // credentials or empty ones according to UseSqlLogon.
                        IOBDataAdapter iodb = DataAdapter( da );
                        try
                        {
                            iodb.Open();

                            // 调用指定存储过程
                            iodb.ExecuteStoredProcedure( paramsArray, "sp_attach_db" );

                            // Reads the return value the call left in the parameter: 0 gives true,
                            // and any other value gives false.
                            isSucceeded = CheckReturnValue( returnValue );

                            // This statement names DataBaseName, bracket-quoted with "]" doubled.
                            string strSql = "ALTER DATABASE [" + this.dataBaseName.Replace( "]", "]]" ) + "] SET MULTI_USER WITH ROLLBACK IMMEDIATE";
                            // Runs after the attach whatever CheckReturnValue found. A database
                            // detached by DeAttachDBUseStoredProcedure was put in SINGLE_USER mode
                            // first, and this step returns it to multi-user mode. If this
                            // statement throws, the catch below keeps isSucceeded as already set.
                            iodb.ExecuteNonQuery( strSql );
                        }
                        catch ( Exception ex )
                        {
                            // An exception from Open, the attach or the ALTER is reported only
                            // here. The method then returns false unless CheckReturnValue had
                            // already set true.
                            if ( parentForm != null )
                            {
                                MessageBox.Show( this.parentForm, ex.Message );
                            }
                        }
                    }
                }
            }

            return isSucceeded;
        }

        /// <summary>
        /// Attaches with CREATE DATABASE ... FOR ATTACH instead of sp_attach_db, connecting to
        /// master with UserName and PassWord regardless of UseSqlLogon. It returns nothing, so a
        /// failure is visible only in the message box.
        /// </summary>
        private void AttachDBUseTransactSQL()
        {
            string strSql = string.Empty;

            // Name and data file are required, and the log file chooses between the two statement
            // shapes. For example, name Shop and file d'b.mdf with no log give CREATE DATABASE
            // [Shop] ON PRIMARY (FILENAME = 'd''b.mdf') FOR ATTACH.
            if ( this.dataBaseName.Length > 0 && this.dataBaseFile.Length > 0 && this.dataBaseLogFile.Length == 0 )
            {
                strSql = "CREATE DATABASE [" + this.dataBaseName.Replace( "]", "]]" ) + "] ON PRIMARY ";
                strSql += "(FILENAME = ";
                strSql += "'" + this.dataBaseFile.Replace( "'", "''" ) + "') ";
                strSql += "FOR ATTACH";
            }
            else if ( this.dataBaseName.Length > 0 && this.dataBaseFile.Length > 0 && this.dataBaseLogFile.Length > 0 )
            {
                strSql = "CREATE DATABASE [" + this.dataBaseName.Replace( "]", "]]" ) + "] ON PRIMARY ";
                strSql += "(FILENAME = ";
                strSql += "'" + this.dataBaseFile.Replace( "'", "''" ) + "') ";
                strSql += "LOG ON (FILENAME = ";
                strSql += "'" + this.dataBaseLogFile.Replace( "'", "''" ) + "') ";
                strSql += "FOR ATTACH";
            }
            else
            {
                // With the name or the data file empty, the method returns before connecting and
                // reports nothing.
                return;
            }

            using ( OBDA da = new OBDA() )
            {
                IOBDataAdapter iodb = da;
                iodb.InitObDataAdapter( "sql", dataBaseServer, "master", userName, passWord );
                // When Open returns false, no statement runs and nothing is reported.
                if ( iodb.Open() )
                {
                    try
                    {
                        iodb.ExecuteNonQuery( strSql );
                    }
                    catch ( Exception ex )
                    {
                        if ( parentForm != null )
                        {
                            MessageBox.Show( this.parentForm, ex.Message );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Connects to master with UserName and PassWord and returns GetDBVersionInfo's text with
        /// each \n replaced by Environment.NewLine and all tabs removed. For example, "A\n\tB"
        /// becomes "A", a newline, then "B". The result is empty when Open returns false, and
        /// exceptions are not caught here.
        /// </summary>
        private string CheckDBVersion()
        {
            string dbVersionInfo = string.Empty;

            using ( OBDA da = new OBDA() )
            {
                IOBDataAdapter iodb = da;
                iodb.InitObDataAdapter( "sql", dataBaseServer, "master", userName, passWord );
                if ( iodb.Open() )
                {
                    string s = iodb.GetDBVersionInfo();
                    string s1 = s.Replace( "\n", System.Environment.NewLine );
                    dbVersionInfo = s1.Replace( "\t", string.Empty );
                }
            }

            return dbVersionInfo;
        }

        /// <summary>
        /// Returns true only when the parameter is non-null and its Value is a boxed int equal to
        /// 0, the success code of sp_attach_db and sp_detach_db. The preset -1, any other int,
        /// DBNull or a non-int value all give false.
        /// </summary>
        private static bool CheckReturnValue( SqlParameter returnValue )
        {
            bool flag = false;

            if ( returnValue != null )
            {
                if ( returnValue.Value is int )
                {
                    int retValue = (int) returnValue.Value;
                    if ( retValue == 0 )
                    {
                        // 操作成功
                        flag = true;
                    }
                    else
                    {
                        // 操作失败
                        flag = false;
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Initialises the given adapter against master on DataBaseServer and returns the same
        /// instance, so the caller's using block still owns its disposal. With UseSqlLogon false it
        /// passes an empty user name and password instead of the stored ones.
        /// </summary>
        private OBDA DataAdapter( OBDA da )
        {
            IOBDataAdapter iodb = da;
            if ( useSqlLogon )
            {
                iodb.InitObDataAdapter( "sql", dataBaseServer, "master", userName, passWord );
            }
            else
            {
                iodb.InitObDataAdapter( "sql", dataBaseServer, "master", string.Empty, string.Empty );
            }

            return da;
        }

        /// <summary>
        /// Detaches DataBaseName with sp_detach_db after forcing the database into single-user
        /// mode. It returns false without running anything when the name is empty or when Open
        /// returns false.
        /// </summary>
        private bool DeAttachDBUseStoredProcedure()
        {
            bool isSucceeded = false;

            // Two fixed slots: @dbname first, then the return-value parameter.
            object[] paramsArray = new object[ 2 ];

            if ( dataBaseName.Length > 0 )
            {
                using ( OBDA da = new OBDA() )
                {
                    IOBDataAdapter iodb = DataAdapter( da );
                    if ( iodb.Open() )
                    {
                        // WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions, so
                        // open connections do not block the detach. This statement sits outside
                        // the try below, so an exception here is not shown in a message box and
                        // leaves the method.
                        string strSql = "ALTER DATABASE [" + this.dataBaseName.Replace( "]", "]]" ) + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
                        iodb.ExecuteNonQuery( strSql );

                        SqlParameter dbNameParam = new SqlParameter();
                        dbNameParam.ParameterName = "@dbname";
                        dbNameParam.Value = this.dataBaseName;
                        paramsArray[ 0 ] = dbNameParam;

                        SqlParameter returnValue = new SqlParameter();
                        returnValue.ParameterName = "@Return";
                        returnValue.SqlDbType = System.Data.SqlDbType.Int;
                        returnValue.Direction = System.Data.ParameterDirection.ReturnValue;
                        returnValue.Value = -1;
                        paramsArray[ 1 ] = returnValue;

                        try
                        {
                            iodb.ExecuteStoredProcedure( paramsArray, "sp_detach_db" );

                            // Only a 0 return value counts as detached; this result also decides
                            // whether the finally block restores multi-user mode.
                            isSucceeded = CheckReturnValue( returnValue );
                        }
                        catch ( Exception ex )
                        {
                            if ( parentForm != null )
                            {
                                MessageBox.Show( this.parentForm, ex.Message );
                            }
                        }
                        finally
                        {
                            // This runs in finally. When the detach did not succeed, DataBaseName
                            // still exists and is returned to multi-user mode.
                            if ( !isSucceeded )
                            {
                                // This step has its own try, so a failure to restore multi-user
                                // mode is reported without changing the false result or escaping
                                // the finally block.
                                try
                                {
                                    strSql = "ALTER DATABASE [" + this.dataBaseName.Replace( "]", "]]" ) + "] SET MULTI_USER WITH ROLLBACK IMMEDIATE";
                                    iodb.ExecuteNonQuery( strSql );
                                }
                                catch ( Exception ex )
                                {
                                    if ( parentForm != null )
                                    {
                                        MessageBox.Show( this.parentForm, ex.Message );
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return isSucceeded;
        }

        /// <summary>
        /// Runs sp_databases on master with UserName and PassWord. It returns the table only when
        /// the table has at least one row, and null for an empty result, a failed Open or a caught
        /// exception.
        /// </summary>
        private DataTable ListAvailableDatabases()
        {
            DataTable dataTable = null;

            using ( OBDA da = new OBDA() )
            {
                IOBDataAdapter iodb = da;
                iodb.InitObDataAdapter( "sql", dataBaseServer, "master", userName, passWord );
                if ( iodb.Open() )
                {
                    try
                    {
                        SqlCommand databasesProc = new SqlCommand();
                        databasesProc.CommandText = "sp_databases";
                        databasesProc.CommandType = CommandType.StoredProcedure;
                        DataTable dataTable1 = iodb.QueryDT( databasesProc, true );

                        if ( dataTable1 != null && dataTable1.Rows.Count > 0 )
                        {
                            dataTable = dataTable1;
                        }
                    }
                    catch ( Exception ex )
                    {
                        if ( parentForm != null )
                        {
                            MessageBox.Show( this.parentForm, ex.Message );
                        }
                    }
                }
            }

            return dataTable;
        }

        #endregion

        #region OpenStoreSystem

        /// <summary>
        /// 附加数据库
        /// </summary>
        /// <returns></returns>
        public bool AtachDB()
        {
            // Uses the current field values, the same as the parameterless
            // AttachDBWithStoredProcedure.
            return AttachDBUseStoredProcedure();
        }

        /// <summary>
        /// 此方法等价于AttachDBUseTransactSQL
        /// </summary>
        /// <param name="dataBaseName">被操作的数据库的名称</param>
        /// <param name="dataBaseFile">被操作的数据库的物理文件</param>
        /// <param name="dataBaseLogFile">被操作的数据库的日志文件（不用时为空字符串）</param>
        /// <param name="dataBaseServer">服务器端数据库所在的服务器，用以构造连接字符串</param>
        /// <param name="passWord">用户登录密码</param>
        /// <param name="userName">用户名</param>
        public void AttachDBWithSql( string dataBaseName, string dataBaseFile, string dataBaseLogFile,
            string dataBaseServer, string passWord, string userName )
        {
            // The arguments overwrite the fields, so later parameterless calls and the properties
            // see these values; in this signature passWord comes before userName.
            this.dataBaseName = dataBaseName;
            this.dataBaseFile = dataBaseFile;
            this.dataBaseLogFile = dataBaseLogFile;
            this.dataBaseServer = dataBaseServer;
            this.passWord = passWord;
            this.userName = userName;

            AttachDBUseTransactSQL();
        }

        /// <summary>
        /// 此方法等价于AttachDBUseTransactSQL
        /// 使用前应预先设置服务端的服务器名、密码、用户名
        /// 以及本次操作的数据库名称、物理文件、日志文件
        /// </summary>
        public void AttachDBWithSql()
        {
            // Depends on the fields being set already through the properties or an earlier
            // overload; with DataBaseName or DataBaseFile empty it does nothing.
            AttachDBUseTransactSQL();
        }

        /// <summary>
        /// 此方法等价于AttachDBUseStoredProcedure
        /// </summary>
        /// <param name="dataBaseName">本次操作的数据库名称</param>
        /// <param name="dataBaseFile">本次操作的数据库物理文件</param>
        /// <param name="dataBaseLogFile">本次操作的数据库日志文件（不用时为空字符串）</param>
        /// <param name="dataBaseServer">服务器端数据库所在的服务器，用来构造连接字符串</param>
        /// <param name="passWord">用户登录密码</param>
        /// <param name="userName">用户名</param>
        /// <returns>true，附加成功；false，附加失败。</returns>
        public bool AttachDBWithStoredProcedure( string dataBaseName, string dataBaseFile, string dataBaseLogFile,
            string dataBaseServer, string passWord, string userName )
        {
            // UseSqlLogon is not set here, so its current value still decides whether DataAdapter
            // passes these credentials or empty ones.
            this.dataBaseName = dataBaseName;
            this.dataBaseFile = dataBaseFile;
            this.dataBaseLogFile = dataBaseLogFile;
            this.dataBaseServer = dataBaseServer;
            this.passWord = passWord;
            this.userName = userName;
            return AttachDBUseStoredProcedure();
        }

        /// <summary>
        /// 此方法等价于AttachDBUseStoredProcedure
        /// 使用前应预先设置服务端的服务器名、密码、用户名
        /// 以及本次操作的数据库名称、物理文件、日志文件
        /// </summary>
        /// <returns>true，附加成功；false，附加失败。</returns>
        public bool AttachDBWithStoredProcedure()
        {
            return AttachDBUseStoredProcedure();
        }

        /// <summary>
        /// 列出服务器上可用的数据库。
        /// </summary>
        /// <returns>一个数据表，其中包含数据库名称等信息；null，表示无可用数据库。</returns>
        public DataTable AvailableDatabases()
        {
            return ListAvailableDatabases();
        }

        /// <summary>
        /// 为OBDataSync登录设置用户名及密码。
        /// </summary>
        /// <param name="user">SQLServer登录用户名</param>
        /// <param name="pwd">SQLServer登录密码</param>
        /// <returns>true，添加成功；false，添加失败。</returns>
        public bool CreateZENSAREXUserLogin( string user, string pwd )
        {
            bool result = false;
            using ( OBDA da = new OBDA() )
            {
                IOBDataAdapter obDa = da;
                try
                {
                    // Connects to master with an empty user name and password whatever UseSqlLogon
                    // says, then hands the new login's name and password, together with
                    // DataBaseName, to the adapter's CreateZENSAREXUserLogin.
                    obDa.InitObDataAdapter( "sql", dataBaseServer, "master", string.Empty, string.Empty );
                    if ( obDa.Open() )
                    {
                        result = obDa.CreateZENSAREXUserLogin( user, pwd,dataBaseName );
                    }
                }
                catch ( Exception ex )
                {
                    // Errors go to the console instead of a message box, and the method returns
                    // false.
                    Console.WriteLine( ex.Message );
                }
                finally
                {
                    if (obDa != null) { ((OBDA)obDa).Dispose(); obDa = null; }
                }
            }

            return result;
        }

        /// <summary>
        /// 当前连接数据库的版本信息
        /// </summary>
        /// <returns></returns>
        public string DBVersionInfo()
        {
            return CheckDBVersion();
        }

        /// <summary>
        /// 从SQL Server数据库服务器上分离一个数据库。
        /// </summary>
        /// <returns>
        /// true，分离成功；false，分离失败。
        /// </returns>
        public bool DetachDB()
        {
            return DeAttachDBUseStoredProcedure();
        }

        /// <summary>
        /// Detach a database from the server.
        /// </summary>
        /// <param name="dataBaseName">database name</param>
        /// <param name="dataBaseFile">database file</param>
        /// <param name="dataBaseLogFile">database log file</param>
        /// <param name="dataBaseServer">database server</param>
        /// <param name="passWord">login password</param>
        /// <param name="userName">login username</param>
        /// <returns>true，succeed; false, failed</returns>
        public bool DetachDB( string dataBaseName, string dataBaseFile, string dataBaseLogFile, string dataBaseServer,
            string passWord, string userName )
        {
            // Only the name, the server and the credentials affect the detach; the file arguments
            // are stored but DeAttachDBUseStoredProcedure never reads them.
            this.dataBaseName = dataBaseName;
            this.dataBaseFile = dataBaseFile;
            this.dataBaseLogFile = dataBaseLogFile;
            this.dataBaseServer = dataBaseServer;
            this.passWord = passWord;
            this.userName = userName;

            return DeAttachDBUseStoredProcedure();
        }

        /// <summary>
        /// 获取指定数据库对应的文件列表.
        /// </summary>
        /// <param name="obda">SQL SERVER数据库连接(指定要操作的数据库)</param>
        /// <returns>文件名列表</returns>
        public static ReadOnlyCollection<string> GetDataBaseFiles( IOBDataAdapter obda )
        {
            // Lists the physical file paths of the database that obda is connected to, taken from
            // the filename column of sp_helpfile. It does not open, close or dispose obda. When
            // the connection is not open or the result has no rows, it returns null rather than an
            // empty collection, and exceptions are not caught.
            List<string> lststr = null;
            if ( obda.IsConnectionOpen() )
            {
                SqlCommand command = new SqlCommand();
                command.CommandText = "EXEC sp_helpfile";
                command.CommandType = CommandType.Text;
                DataTable dt = obda.QueryDT( command, true );
                if ( dt != null && dt.Rows.Count > 0 )
                {
                    lststr = new List<string>();
                    foreach ( DataRow row in dt.Rows )
                    {
                        lststr.Add( row["filename"].ToString() );
                    }
                }
            }

            if ( lststr != null )
            {
                return new ReadOnlyCollection<string>( lststr );
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取指定数据库对应的文件列表.
        /// </summary>
        /// <param name="dbName">数据库名称，实际的物理数据存储库。</param>
        /// <returns>文件名列表</returns>
        public ReadOnlyCollection<string> GetDataBaseFiles( string dbName )
        {
            List<string> lststr = null;

            using ( OBDA da = new OBDA() )
            {
                IOBDataAdapter obda = da;
                obda.InitObDataAdapter( "sql", dataBaseServer, "master", userName, passWord );

                if ( obda.Open() )
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        // USE switches from master to dbName in the same batch, so sp_helpfile
                        // reports dbName's files; a ']' is doubled, so a]b becomes [a]]b].
                        command.CommandText = "use [" + dbName.Replace( "]", "]]" ) + "];EXEC sp_helpfile";
                        command.CommandType = CommandType.Text;
                        DataTable dt = obda.QueryDT( command, true );
                        if ( dt != null && dt.Rows.Count > 0 )
                        {
                            lststr = new List<string>();
                            foreach ( DataRow row in dt.Rows )
                            {
                                lststr.Add( row["filename"].ToString() );
                            }
                        }
                    }
                    catch ( Exception ex )
                    {
                        if ( parentForm != null )
                        {
                            MessageBox.Show( this.parentForm, ex.Message );
                        }
                    }

                    // Close runs only after a successful Open, even when the query threw; the
                    // using block then disposes the adapter.
                    obda.Close();
                }
            }

            // Null, not an empty collection, when no rows came back, Open failed or an error was
            // caught.
            if ( lststr != null )
            {
                return new ReadOnlyCollection<string>( lststr );
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region private fields

        /// <summary>
        /// These settings are shared by every operation; they persist between calls, and each
        /// parameterised overload overwrites all six string fields.
        /// </summary>
        private string dataBaseName;
        private string dataBaseFile;
        private string dataBaseLogFile;
        private string dataBaseServer;

        private string passWord;
        private string userName;

        private bool useSqlLogon;
        private bool isSqlExpress;

        private Form parentForm;
        #endregion
    }

    #endregion
}
