/*
 * List view row that holds an IJobIndex and shows its CustomersJobRef as its text.
 */
using MELTAZA.ELNOREN.DataLayer;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    internal class JobListViewItem : ListViewItem
    {
        private IJobIndex job;

        /// <summary>
        /// Runs the parameterless constructor first, which clears the job, and then stores the
        /// given job.
        /// </summary>
        public JobListViewItem(IJobIndex job) : this()
        {
            this.job = job;
            this.Text = job.CustomersJobRef;
        }

        /// <summary>
        /// Leaves CurrentJob null and the text unset.
        /// </summary>
        public JobListViewItem()
        {
            job = null;
        }

        public IJobIndex CurrentJob
        {
            get { return job;}
        }
    }
}
