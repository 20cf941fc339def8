using System;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Summary description for DataBlobOrderSection.
	/// </summary>
	internal class DataBlobOrderSection : IDataBlobOrderSection
	{
        /// <summary>
        /// Alphanumeric order reference.
        /// </summary>
        private string orderRef;

        /// <summary>
        /// Unique integer identifying order in context of job to which it is related, allowing us to segment a single
        /// data blob into multiple orders. Less versatile than order reference next, but has to be available before new order
        /// has a distinct reference ("" or "New Order" are annoying in essence if we support multiple anticipatory orders)
        /// </summary>
        private int orderID;

        /// <summary>
        /// The date of the order.
        /// </summary>
        private DateTime orderDate;

        /// <summary>
        /// The rest of the values are in raw order data areas
        /// </summary>
        private DataBlob.BlobDataSet orderData;

		/// <summary>
		/// Order data always starts as an empty BlobDataSet. It has no setter, so callers fill this
		/// instance rather than replacing it.
		/// </summary>
		public DataBlobOrderSection ()
		{
			// Instance x with order data
			orderData = new DataBlob.BlobDataSet();


		}

        #region IDataBlobOrderSection Members

        public string OrderRef
        {
            get
            {
                return orderRef;
            }
            set
            {
                orderRef = value;
            }
        }

        /// <summary>
        /// Defaults to 0, and the reference defaults to null, until set. Nothing here checks that
        /// the ID is unique within the job.
        /// </summary>
        public int OrderID
        {
            get
            {
                return orderID;
            }
            set
            {
                orderID = value;
            }
        }

        public DateTime OrderDate
        {
            get
            {
                return orderDate;
            }
            set
            {
                orderDate = value;
            }
        }

		public DataBlob.BlobDataSet OrderData
		{
			get { return orderData; }
		}
		#endregion

        public override string ToString()
        {
            // Example: order 3 with reference "A12" renders as "#3 <date> - A12". A null reference
            // leaves the text ending in " - ".
            return "#" + orderID.ToString() + " " + orderDate.ToString() + " - " + orderRef;
        }

    }
}
