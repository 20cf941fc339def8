/*
 * Turns a DataTable of imported rows into a list of B1OrderableItem objects, each built from the
 * ItemArticleNumber and ItemDefaultQuantity columns. The list is rebuilt each time a table is
 * supplied, through either the constructor or the SourceTable setter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Stores details of the articles on import from Bureau1 in a simplified format
    /// </summary>
    public class B1OrderItemsList
    {
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="sourceTable"></param>
        public B1OrderItemsList(DataTable sourceTable)
        {
            this.sourceTable = sourceTable;
            GenerateOrderableItemList();
        }

        private DataTable sourceTable = null;

        public DataTable SourceTable
        {
            get { return sourceTable; }
            set 
            { 
                sourceTable = value;
                GenerateOrderableItemList();
            }
        }

        private List<B1OrderableItem> b1OrderableItems;

        public List<B1OrderableItem> B1OrderableItems
        {
            get { return b1OrderableItems; }
            // Assigning here does not change SourceTable, and a later SourceTable assignment
            // replaces this list.
            set { b1OrderableItems = value; }
        }

        private void GenerateOrderableItemList()
        {
            if (sourceTable != null)
            {
                // If the table is null or lacks either column, the existing list is kept, or stays
                // null if it was never built.
                if (sourceTable.Columns.Contains("ItemArticleNumber") && sourceTable.Columns.Contains("ItemDefaultQuantity"))
                {
                    // A new list is made on every rebuild, so rows from an earlier table do not
                    // carry over.
                    b1OrderableItems = new List<B1OrderableItem>();
                    B1OrderableItem item;

                    foreach (DataRow row in sourceTable.Rows)
                    {
                        item = new B1OrderableItem();
                        // With "as string", a DBNull or non-string cell gives null instead of
                        // throwing.
                        item.ArticleName = row["ItemArticleNumber"] as string;
                        // This unboxing cast needs the cell to hold an int, so DBNull or a value
                        // of another numeric type throws InvalidCastException.
                        item.Quantity = (int)row["ItemDefaultQuantity"];
                        this.b1OrderableItems.Add(item);
                    }
                }
            }
        }
    }
}
