namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Stores details of articles to be used on an imported OZR design
    /// </summary>
    public class B1OrderableItem
    {
        private string articleName;

        /// <summary>
        /// Filled from the ItemArticleNumber column; null when that cell is not a string.
        /// </summary>
        public string ArticleName
        {
            get { return articleName; }
            set { articleName = value; }
        }
        private int quantity;

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
    }
}
