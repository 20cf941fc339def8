/*
 * Bundles the settings for one connection test with a TestResult flag in a single object, so a
 * receiver can read the inputs and write the outcome back. The default constructor sets each
 * string to empty, the DBMS to NA, the method to WaConnection and the result to false. The full
 * constructor chains to it and then overwrites everything except the result. Every property is a
 * plain read-write wrapper over its field.
 */
using System;

using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// 測試連接 事件參數
    /// </summary>
    public class TestConnectionEventArgs : EventArgs
    {
        //預設建構子
        public TestConnectionEventArgs()
        {
            // A new object reports failure until TestResult is set to true.
            this.testResult = false;
            this.sqlCeFileName = String.Empty;
            this.sqlServerName = String.Empty;
            this.sqlServerDatabase = String.Empty;
            this.userName = String.Empty;
            this.passWord = String.Empty;
            this.dbms = DbmsSys.NA;
            this.connectionMethod = DbConnectionMethod.WaConnection;
        }

        //建構子
        public TestConnectionEventArgs(
            string sqlCeFileName, string sqlServerName, string sqlServerDatabase,
            string userName, string passWord, DbmsSys dbms, DbConnectionMethod connectionMethod
            ) : this()
        {
            // Because this() has already run, testResult stays false, and any null argument
            // replaces the empty-string default with null.
            this.sqlCeFileName = sqlCeFileName;
            this.sqlServerName = sqlServerName;
            this.sqlServerDatabase = sqlServerDatabase;
            this.userName = userName;
            this.passWord = passWord;
            this.dbms = dbms;
            this.connectionMethod = connectionMethod;
        }

        #region 存取器
        /// <summary>
        /// 測試結果
        /// </summary>
        public bool TestResult
        {
            // TestResult is the only value that neither constructor takes as an argument, so the
            // object carries it back to whoever raised the event.
            get { return this.testResult; }
            set { this.testResult = value; }
        }

        /// <summary>
        /// SQL CE的檔案名稱
        /// </summary>
        public string SqlCeFileName
        {
            get { return this.sqlCeFileName; }
            set { this.sqlCeFileName = value; }
        }

        /// <summary>
        /// SQL Server的伺服器名稱
        /// </summary>
        public string SqlServerName
        {
            get { return this.sqlServerName; }
            set { this.sqlServerName = value; }
        }

        /// <summary>
        /// SQL Server的資料庫名稱
        /// </summary>
        public string SqlServerDatabase
        {
            get { return this.sqlServerDatabase; }
            set { this.sqlServerDatabase = value; }
        }


        /// <summary>
        /// 使用者名稱
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        /// <summary>
        /// 使用者密碼
        /// </summary>
        public string PassWord
        {
            get { return this.passWord; }
            set { this.passWord = value; }
        }

        /// <summary>
        /// 資料庫系統
        /// </summary>
        public DbmsSys Dbms
        {
            get { return this.dbms; }
            set { this.dbms = value; }
        }

        /// <summary>
        /// This property selects which connection method the test uses, and it defaults to
        /// WaConnection when the default constructor is used.
        /// </summary>
        public DbConnectionMethod ConnectionMethod
        {
            get { return this.connectionMethod; }
            set { this.connectionMethod = value; }
        }
        #endregion

        #region 成員變數
        private bool testResult;
        private string sqlCeFileName;
        private string sqlServerName;
        private string sqlServerDatabase;
        private string userName;
        private string passWord;
        private DbmsSys dbms;
        private DbConnectionMethod connectionMethod;
        #endregion
    }
}
