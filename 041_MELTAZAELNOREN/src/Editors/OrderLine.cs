/*
 * A mutable order line that holds a quantity, an article name and a description, exposed through
 * IOrderLine.
 */
namespace MELTAZA.ELNOREN.Editors {
	public class OrderLine : IOrderLine {
		private int quantity;
		private string articleName;
		private string articleDescription;
		
		/// <summary>
		/// Defaults to a zero quantity and empty strings, so the properties start empty rather than
		/// null.
		/// </summary>
		public OrderLine() {
			quantity = 0;
			articleName = "";
			articleDescription = "";
		}
		
		/// <summary>
		/// Stores the arguments as given, including null strings.
		/// </summary>
		public OrderLine(int quantity, string articleName, string articleDescription) {
			this.quantity = quantity;
			this.articleName = articleName;
			this.articleDescription = articleDescription;
		}

    #region IOrderLine Members

    public int Quantity {
      get { return quantity; }
      set { quantity = value; }
    }

    public string ArticleName {
      get { return articleName; }
      set { articleName = value; }
    }

    public string ArticleDescription {
      get { return articleDescription; }
      set { articleDescription = value; }
    }
    
    #endregion
  }
}
