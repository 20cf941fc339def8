using System;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Sections of the data blob.
    /// </summary>
    public enum BlobSection
    {
        /// <summary>
        /// Members take implicit values 0 to 4 in declaration order. Inserting a member renumbers
        /// the ones after it for any code that stores the integer.
        /// </summary>
        Job,
        State,
        Parent,
        Print,
		Order
    }

    /// <summary>
    /// Categories of data used to apply serialisation to the saving of data
    /// Arrangement lends itself to masking to provide blanket serialisation levels
    /// </summary>
    [FlagsAttribute]
        public enum Category
    {
        /// <summary>
        /// Private job data
        /// </summary>
        JobPrivate = 1,
        /// <summary>
        /// Public job data
        /// </summary>
        JobPublic = 2,
        /// <summary>
        /// Private user state data
        /// </summary>
        StatePrivate = 4,
        /// <summary>
        /// Public user state data
        /// </summary>
        StatePublic = 8,
        /// <summary>
        /// Records for print & other categories of data not the same as the user or job data (print = PDF etc)
        /// </summary>
        Other = 16,
        /// <summary>
        /// No category: no bit set, so the change is not published.
        /// </summary>
        NotSet = 0,
        /// <summary>
        /// The editors' job values. InPlay and Historical carry the JobPublic bit, since the
        /// editors mark each other as needing an update only on published InPlay and Historical
        /// changes.
        /// </summary>
        InPlay = JobPublic | 0x20,
        Historical = JobPublic | 0x40,
        /// <summary>
        /// The categories below each have a bit of their own above Other and no public bit, so
        /// their changes are not published.
        /// </summary>
        Cumulative = 0x80,
        Technical = 0x100,
        Arm = 0x200,
        JobMisc = 0x400,
        PERSISTENT = 0x800,
        InternalParameters = 0x1000,
        Patient = 0x2000,
        CSBulk = 0x4000,
        Setting = 0x8000,
        Test = 0x10000,
        USER_DEFINED = 0x20000,
        StateValue = 0x40000,
        Customer = 0x80000,
        Job = 0x100000,
        Compatibility = 0x200000,
        STATE = 0x400000,
        BLOB = 0x800000,
        Material = 0x1000000,
        Readable = 0x2000000
    }
}
