/*
 * Supplies the progress payload raised for each updated row and a shared base class whose StrEq
 * gives ordinal, case-insensitive name comparison to the adapter classes.
 */
using System;
using System.Data.OleDb;

namespace MELTAZA.ELNOREN.Data
{
    public class RowUpdateEventArgs : EventArgs
    {
        int rowsDone;
        int rowsTodo;

        public RowUpdateEventArgs(int rowsDone, int rowsTodo)
        {
            this.rowsDone = rowsDone;
            this.rowsTodo = rowsTodo;
        }

        public int RowsDone 
        {
            get { return rowsDone; }
            set { rowsDone = value; }
        }

        public int RowsToDo
        {
            get { return rowsTodo; }
            set { rowsTodo = value; }
        }
    }

    /// <summary>
    /// This is the base class for all versions of OBDataAdapter defined in MELTAZA.ELNOREN.Data,
    /// </summary>
    public class OBDataAdapterBase
    {
        #region InternalConstants

        public const string DoNotUpdatePropertyName = "OBDoNotUpdate";

        #endregion

        /// <summary>
        /// Orders and ORDERS compare equal here, and two null strings also compare equal.
        /// </summary>
        protected static bool StrEq(string s1, string s2)
        {
            bool eq = false;
            if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0) eq = true;
            return eq;
        }
    }
}
