using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// An application: a set of job type configurations (see ApplicationDefinition).
    /// </summary>
    public interface IApplicationDefinition
    {
        /// <summary>
        /// The unique ID of the application.
        /// </summary>
        string ID
        {
            get;
        }
        /// <summary>
        /// The job type configurations that belong to this application.
        /// </summary>
        List<IJobTypeConfiguration> ValidJobTypeConfigurations
        {
            get;
        }
        /// <summary>
        /// True when jobs of this application can be ordered.
        /// </summary>
        bool AllowsOrdering
        {
            get;
        }
    }
}
