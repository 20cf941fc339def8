using System;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// For a stored job, this object encapsulates definition of its type.
    /// </summary>
    public class JobContents
    {
        
        private Guid id;
        /// <summary>
        /// Identifies this object during its lifecycle
        /// </summary>
        public Guid ID
        {
            get { return id; }
            set { id = value; }
        }

        private IJobTypeConfiguration jobTypeConfiguration;
        /// <summary>
        /// The definition of the job type for this job
        /// </summary>
        public IJobTypeConfiguration JobTypeConfiguration
        {
            get { return jobTypeConfiguration; }
            set { jobTypeConfiguration = value; }
        }

       
    }
}
