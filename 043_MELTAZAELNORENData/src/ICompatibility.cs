using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data {
    /// <summary>
    /// What a caller needs to run one upgrade and collect its messages for the lab administrator.
    /// </summary>
    public interface ICompatibility {
        /// <summary>
        /// Calls UpdateBlob(), setting the targetVersion = TargetVersion
        /// </summary>
        /// <returns>CompatibilityStatus indicating whether or not the blob was updated with changes</returns>
        CompatibilityStatus UpdateBlob();
        /// <summary>
        /// Used by compatibilities that ELNOREN that needs the data blob for compares (Repeat workflow, Embryo search etc)
        /// </summary>
        IDataAccessible JobBlob { get; set; }
        /// <summary>
        /// The password is given encrypted. Implementations decrypt it.
        /// </summary>
        void SetDatabaseDefaults(string defaultServerName, string userName, string userPassword);
        /// <summary>
        /// When settingsAreDefault is true, the built-in login is used instead of the arguments.
        /// </summary>
        void SetDatabaseDefaults(string defaultServerName, string userName, string userPassword, bool settingsAreDefault);
        string OBRootPath { get; set; }
                /// <summary>
        /// If the compatibility API generates messages for the user, this field would be set to true
        /// </summary>
        bool MessageForCustomerGenerated { get; }
        /// <summary>
        /// Gets the message that should be displayed to the Lab Admin
        /// </summary>
        string MessageForCustomer { get; }
        /// <summary>
        /// Common Application settings for the Application
        /// </summary>
        IApplicationSettings CommonAppSettings { get; set; }
    }
}
