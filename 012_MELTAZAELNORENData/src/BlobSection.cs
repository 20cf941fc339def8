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
        Other = 16
    }
}
