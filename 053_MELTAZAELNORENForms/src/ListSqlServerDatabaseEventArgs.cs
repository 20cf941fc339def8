/*
 * Holds a database server name and a list of database names that is created on the first
 * AddDatabase call. ClearServerList empties that list only if it already exists. GetDatabaseList
 * returns null until a name has been added and otherwise gives a read-only view over the same
 * list.
 */
using System;
using System.Collections.Generic;

using System.Collections.ObjectModel;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// List都SQL資料庫的事件參數類別
    /// </summary>
    public class ListSqlServerDatabaseEventArgs : EventArgs
    {
        //建構子
        public ListSqlServerDatabaseEventArgs(string server)
        {
            databaseServer = server;
        }

        /// <summary>
        /// 清空資料庫清單
        /// </summary>
        public void ClearServerList()
        {
            // Before the first AddDatabase call the list is null, so clearing does nothing and
            // GetDatabaseList keeps returning null.
            if (this.databaseList != null)
                this.databaseList.Clear();
        }

        /// <summary>
        /// 增加資料庫名稱
        /// </summary>
        /// <param name="database"></param>
        public void AddDatabase(string database)
        {
            // The list is created here, so it is added to as given, with no check for duplicates
            // or empty names.
            if (this.databaseList == null)
                this.databaseList = new List<string>();

            this.databaseList.Add(database);
        }

        #region 存取器
        /// <summary>
        /// 資料庫伺服器名稱
        /// </summary>
        public string DataBaseServer
        {
            get { return this.databaseServer; }
            set { this.databaseServer = value; }
        }

        /// <summary>
        /// 取得資料庫清單
        /// </summary>
        public ReadOnlyCollection<string> GetDatabaseList
        {
            get
            {
                // The wrapper is a view over the live list, so later adds and clears show through
                // it; after a clear it is empty, not null.
                if (databaseList != null)
                    return new ReadOnlyCollection<string>(databaseList);
                else
                    return null;
            }
        }
        #endregion

        #region 成員變數
        private List<string> databaseList;
        private string databaseServer;
        #endregion
    }
}
