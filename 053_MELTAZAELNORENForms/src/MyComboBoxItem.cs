/*
 * Pairs a display text with a DbmsSys value for a combo box; ToString supplies the text shown in
 * the list.
 */
using System;

using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// 自訂的組合方塊項目
    /// </summary>
    class MyComboBoxItem
    {
        //建構子
        public MyComboBoxItem()
        {
            txt = String.Empty;
            dbms = DbmsSys.NA;
        }

        //建構子
        public MyComboBoxItem(string txt, DbmsSys dbms) : this()
        {
            this.txt = txt;
            this.dbms = dbms;
        }

        /// <summary>
        /// 顯示清單中之文字
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // When the text is empty, the full type name from Object.ToString is shown instead,
            // for example "MELTAZA.ELNOREN.Forms.MyComboBoxItem".
            string str = base.ToString();
            if (txt.Length > 0) { str = this.txt; }
            return str;
        }

        #region 成員變數
        private string txt;
        private DbmsSys dbms;
        #endregion
    }
}
