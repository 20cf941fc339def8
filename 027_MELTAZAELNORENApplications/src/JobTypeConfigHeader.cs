using System.Collections.Generic;
using System.ComponentModel;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// This object encapsulates a job type and its properties from the IFL files
    /// along with the configurations defined for the job type.  Because the command
    /// IFL files are loaded after the job type IFL files, the configurations can be
    /// determined after loading the command IFL files and consolidated into this object.
    /// </summary>
    public class JobTypeConfigHeader
    {
        private IApplicationDefinition app;

        /// <summary>
        /// The application definition object
        /// </summary>
        public IApplicationDefinition AppDefinition
        {
            get { return app; }
            set { app = value; }
        }

        private IJobTypeDefinition jobType;
        /// <summary>
        /// The job type definition object with editor definition info
        /// </summary>
        public IJobTypeDefinition JobTypeDefinition
        {
            get { return jobType; }
            set { jobType = value; }
        }

        private List<IJobTypeConfiguration> jobTypeConfigs = new List<IJobTypeConfiguration>();
        /// <summary>
        /// The job type configuration objects
        /// </summary>
        public BindingList<IJobTypeConfiguration> JobTypeConfigs
        {
            // Each read wraps the private list in a new BindingList. Adding or removing through it
            // changes the underlying list, but list-change events do not carry over between reads.
            get { return new BindingList<IJobTypeConfiguration>(jobTypeConfigs); }
        }

        public IJobTypeConfiguration GetJobTypeConfiguration(string id)
        {
            // Linear search that returns the first match by ID, or null. Nothing prevents
            // duplicate IDs in this list.
            foreach(IJobTypeConfiguration jtConfig in jobTypeConfigs)
            {
                if(jtConfig.ID == id)
                    return jtConfig;
            }
            return null;
        }

        public void AddJobTypeConfiguration(IJobTypeConfiguration jobTypeConfig)
        {
            jobTypeConfigs.Add(jobTypeConfig);
        }

        public string ApplicationID
        {
            get
            {
                // Gives "" instead of null when there is no application or job type, so the result
                // can be used as a key or display text directly.
                if (app != null)
                    return app.ID;
                else
                    return "";
            }
        }

        public string JobTypeID
        {
            get
            {
                if (jobType != null)
                    return jobType.ID;
                else
                    return "";
            }
        }
    }
}
