/*
 * Collects server names in a list that is created when AddServer is first called. GetServerList
 * returns null until then and afterwards gives a read-only view of that list.
 */
using System;
using System.Collections.Generic;

using System.Collections.ObjectModel;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// 「列出SQL伺服器方法」的事件參數類別
    /// </summary>
    public class ListSqlServersEventArgs : EventArgs
    {
        #region 存取器
        /// <summary>
        /// 取得伺服器清單
        /// </summary>
        public ReadOnlyCollection<string> GetServerList
        {
            get
            {
                // Because this is a view over the live list, names added later appear in it too.
                // After ClearServerList it returns an empty collection rather than null.
                if (serverList != null)
                    return new ReadOnlyCollection<string>(serverList);
                else
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// 清空伺服器清單
        /// </summary>
        public void ClearServerList()
        {
            if (this.serverList != null)
                this.serverList.Clear();
        }

        /// <summary>
        /// 增加伺服器名稱
        /// </summary>
        /// <param name="server"></param>
        public void AddServer(string server)
        {
            // Names are added as given, so the same server can be listed twice.
            if (this.serverList == null)
                this.serverList = new List<string>();

            this.serverList.Add(server);
        }

        #region 成員變數
        private List<string> serverList;
        #endregion
}
}
