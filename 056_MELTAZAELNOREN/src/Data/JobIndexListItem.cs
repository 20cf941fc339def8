using System;
using System.Globalization;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Data
{
    /// This is a list view item that holds an IJobIndex
    internal class JobIndexListItem : System.Windows.Forms.ListViewItem
    {
        private IJobIndex job;
        private SoftwareEdition swEdition;

        /// Constructor
        /// The job that this list view item represents
        public JobIndexListItem(IJobIndex job, SoftwareEdition swEdition)
            : this(job)
        {
            this.swEdition = swEdition;
        }

        public JobIndexListItem(IJobIndex job)
            : this()
        {
            this.job = job;
            
            // If there is a job then use it to determine what this list item should 
            // call itself - the customer's job reference
            
            if (this.job != null)
            {
                // A null job leaves the item text empty, and ToString then falls back to the base
                // text.
                Text = this.job.CustomersJobRef;
            }
        }

        /// Parameterless Constructor
           public JobIndexListItem()
            : base()
        {
            job = null;
            swEdition = SoftwareEdition.Unknown;
        }

        public string DateCreated
        {
            get
            {
                string returnString = string.Empty;

                if (this.job != null)
                {
                    returnString = ConvertToShortDateString(this.job.DateCreated);
                }
                return returnString;
            }
        }

        public string DateSaved
        {
            get
            {
                string returnString = string.Empty;

                if (this.job != null)
                {
                    returnString = ConvertToShortDateString(this.job.DateSaved);
                }
                return returnString;
            }
        }

        public string ProductionId
        {
           get
           {
              return SetProductionID(job);
           }
        }

        public IJobIndex Job
        {
            get
            {
                return this.job;
            }
            set
            {
               this.job = value;
            }
        }

        /// Converts a .Net DateTime to a string representing the date
        /// The date to use
        /// Formatted version of the date
        private static string ConvertToShortDateString(System.DateTime date)
        {
            // The "g" format gives a short date and short time, using the installed OS UI culture
            // rather than the thread culture. ListViewColumnSorter parses dates back with
            // CurrentCulture, so the two cultures must agree or dates sort as MinValue.
            string strDate = date.ToString("g", 
               System.Globalization.CultureInfo.InstalledUICulture);

            return strDate;
        }

        /// Forms the Production ID - Job type and order ID should be the same for both Orders and Projects
        /// Returns ID which shown to user
        private static string SetProductionID(IJobIndex currentJob)
        {
            string retID = string.Empty;

            // Only the first order is used. An empty string comes back when there is no job, no
            // order, or a null first order.
            if (currentJob != null && currentJob.Orders != null && currentJob.Orders.Length > 0)
            {
                IOrders order = currentJob.Orders[0];

                if (order != null)
                {
                    // The order ID is zero-padded to at least six digits after the job type, for
                    // example type "A" and order 42 give "A000042".
                    retID = currentJob.JobType + order.OrderID.ToString("00000#", CultureInfo.InvariantCulture);
                }
            }
            return retID;
        }

        public override string ToString()
        {
            string returnString = base.ToString();
            if (this.job != null)
            {
                returnString = job.CustomersJobRef;
            }
            return returnString;
        }
    }
}
