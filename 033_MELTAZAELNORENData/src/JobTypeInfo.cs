namespace MELTAZA.ELNOREN.Data
{
    using System.ComponentModel;

    /// <summary>
    /// Information about a job type.
    /// </summary>
    public class JobTypeInfo : InfoBase
    {
        /// <summary>
        /// This field hides InfoBase.jobType. The base JobType property and this one read different
        /// fields.
        /// </summary>
        private string jobType;
        private DeliverablesType deliverables;

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public JobTypeInfo() : base()
        {
            this.jobType = string.Empty;
            this.deliverables = DeliverablesType.Ots;
        }

        /// <summary>
        /// Constructor with the job type.
        /// </summary>
        /// <param name="jobType"></param>
        public JobTypeInfo(string jobType) : this()
        {
            this.jobType = jobType;
            // This line assigns the field to itself, so deliverables keeps Ots from the
            // parameterless constructor.
            this.deliverables = this.deliverables;
        }

        /// <summary>
        /// Constructor with the job type and deliverables.
        /// </summary>
        /// <param name="jobType"></param>
        /// <param name="deliverables"></param>
        public JobTypeInfo(string jobType, DeliverablesType deliverables)
            : this()
        {
            this.jobType = jobType;
            this.deliverables = deliverables;
        }

        /// <summary>
        /// Constructor with the job type, and deliverables as a string.
        /// This string is converted to a usable for.
        /// If the conversion fails then deliverables are set to 'OTS'.
        /// </summary>
        /// <param name="jobType"></param>
        /// <param name="deliverables"></param>
        public JobTypeInfo(string jobType, string deliverables)
            : this()
        {
            // An unrecognised or null deliverables string leaves the Ots default in place.
            this.jobType = jobType;

            // The conversion could be done smarter. 
            if (StrEq("custom", deliverables))
            {
                this.deliverables = DeliverablesType.Custom;
            }
            else if (StrEq("ots", deliverables))
            {
                this.deliverables = DeliverablesType.Ots;
            }
            else if (StrEq("offTheShelf", deliverables))
            {
                this.deliverables = DeliverablesType.Ots;
            }
            else if (StrEq("unspecified", deliverables))
            {
                this.deliverables = DeliverablesType.Unspecified;
            }
        }

        /// <summary>
        /// This property hides the base JobType, and only this one writes back to the row.
        /// </summary>
        [Category("Job Type Info"), Browsable(true)]
        [Description("Get/set the job type."), FieldName("Type")]
        public string JobType
        {
            get
            {
                return this.jobType;
            }
            set
            {
                if (!StrEq(this.jobType, value))
                {
                    this.jobType = value;
                    this.Modified = true;
                    // "Type" is the column name used by the JobType table filter.
                    this.NotifyPropertyChanged("Type", value);
                }
            }
        }
    }
}
