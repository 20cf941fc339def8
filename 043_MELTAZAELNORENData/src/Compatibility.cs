using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data {
    /// <summary>
    /// Base for one step in a chain of upgrades. Subclasses override the version properties and
    /// UpdateBlob(double), and use the protected helpers to change the job blob. Every helper that
    /// changes the blob also sets UpdateStatus to UpdateOccurred.
    /// </summary>
    public class Compatibility : ICompatibility {
        //general properties
        private IDataAccessible jobBlob = null;
        private double originalVersion = 0;
        private string obRootPath = null;
        private CompatibilityStatus updateStatus = CompatibilityStatus.NoUpdateRequired;
        // customer messages
        private Dictionary<string, string> customerMessages = new Dictionary<string, string>();
        // database
        private string dbDefaultServerName = "";
        private string dbDefaultUserName = "";
        private string dbDefaultUserPassword = "";
        private string dbDefaultUserPasswordEncrypted = "";
        private bool dbUseSQLServerSecurity = false;
        // translation
        private OBTranslation translator = null;
        // Common application settings
        private IApplicationSettings commonAppSettings = null;


        #region Constructors and misc. setup stuff
        public Compatibility() {
            jobBlob = new DataBlob();
            // The default server is the local SQLEXPRESS instance. SetDatabaseDefaults replaces it
            // only when given a non-empty server name.
            dbDefaultServerName = System.Windows.Forms.SystemInformation.ComputerName + "\\SQLEXPRESS";
            InitTranslator();
        }
        
        public Compatibility(IDataAccessible jobBlob) {
            this.jobBlob = jobBlob;
            dbDefaultServerName = System.Windows.Forms.SystemInformation.ComputerName + "\\SQLEXPRESS";
            InitTranslator();
        }

        /// <summary>
        /// The text file is looked for next to this assembly, not in the working directory. If it
        /// is missing, Translator stays null and GetTranslation returns the untranslated fallback.
        /// </summary>
        private void InitTranslator() {
            //get the current running directory - set that as the root of the translator, and point to the text file
            string sysFolder = System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location);
            sysFolder = System.IO.Path.Combine(sysFolder, "CompatibilityText.dat");

            //initialize translator
            try {
                Translator = new OBTranslation(sysFolder, "English", true);
            }
            catch (System.IO.FileNotFoundException) {
                //if the file is not found, don't initialize the translator
            }
        }
        #endregion
        #region Translator Methods
        /// <summary>
        /// Without a translator the ID is kept in the text, so the missing translation can be seen.
        /// For example, textID 12 with "Done" gives "#12: Done".
        /// </summary>
        protected string GetTranslation(int textID, string defaultValue) {
            if(Translator != null) {
                return Translator.GetTranslation(textID, defaultValue);
            } else {
                return "#" + textID + ": " + defaultValue;
            }
        }
        #endregion
        #region Update Methods
        /// <summary>
        /// Rename an existing property and prpagate its value to the new property
        /// </summary>
        /// <param name="existingPropertyName"></param>
        /// <param name="newPropertyName"></param>
        /// <returns></returns>
        protected CompatibilityStatus RenameProperty(string existingPropertyName, string newPropertyName) {
            return RenameProperty(existingPropertyName, newPropertyName, true);
        }

        protected CompatibilityStatus RenameProperty(string existingPropertyName, string newPropertyName, bool deleteOriginal) {
            return RenameProperty(existingPropertyName, newPropertyName, deleteOriginal, null, null);
        }

        /// <summary>
        /// The value is read before the original is deleted, so it survives when deleteOriginal is
        /// true. A missing source property returns NoUpdatePossible and leaves UpdateStatus
        /// unchanged.
        /// </summary>
        protected CompatibilityStatus RenameProperty(string existingPropertyName, string newPropertyName, bool deleteOriginal, IPackage existingPackage, IPackage newPackage) {
            CompatibilityStatus returnValue = CompatibilityStatus.NoUpdatePossible;

            if (JobBlob.JobValueExists(existingPropertyName, existingPackage)) {
                //retrieve the value of the previous version of the property
                Object retVal = JobBlob.GetJobValue(existingPropertyName, existingPackage);

                if (deleteOriginal == true) {
                    JobBlob.DeleteJobValue(existingPropertyName, existingPackage);
                }
                //save the value using a new property
                JobBlob.SetJobValue(newPropertyName, retVal, Category.Compatibility, "Compatibility", newPackage);
                returnValue = CompatibilityStatus.UpdateOccurred;
                // UpdateStatus only ever moves to UpdateOccurred here. Only UpdateBlob() resets
                // it.
                UpdateStatus = CompatibilityStatus.UpdateOccurred;
            }
            return returnValue;
        }
        /// <summary>
        /// Delete the property from the application settings table
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected CompatibilityStatus DeleteProperty(string propertyName) {
            CompatibilityStatus returnValue = CompatibilityStatus.NoUpdatePossible;
            if (JobBlob.JobValueExists(propertyName)) {
                JobBlob.DeleteJobValue(propertyName);
                returnValue = CompatibilityStatus.UpdateOccurred;
                UpdateStatus = CompatibilityStatus.UpdateOccurred;
            }
            return returnValue;
        }

        /// <summary>
        /// Passes the root path, the job blob, the common application settings and the database defaults
        /// along to a previous compatibility object and calls its UpdateBlob() method
        /// </summary>
        /// <param name="prevCompatibility">previous compatibility object</param>
        protected virtual void CallChainCompatibility(ICompatibility prevCompatibility) {
            prevCompatibility.OBRootPath = OBRootPath;
            prevCompatibility.JobBlob = JobBlob;
            prevCompatibility.CommonAppSettings = CommonAppSettings;
            prevCompatibility.SetDatabaseDefaults(DBDefaultServerName, DBDefaultUserName, dbDefaultUserPasswordEncrypted);
            prevCompatibility.UpdateBlob();
            //since we forced the previous compatibility method to be called, we need to mark the blob as having already
            //been set to the previous compat version so that it is not called again
            SetOriginalVersion();
        }
        /// <summary>
        /// This overload is picked when the argument is statically a Compatibility. It also brings
        /// across the earlier step's messages, which the interface overload cannot reach.
        /// </summary>
        protected virtual void CallChainCompatibility(Compatibility prevCompatibility) {
            prevCompatibility.OBRootPath = OBRootPath;
            prevCompatibility.JobBlob = JobBlob;
            prevCompatibility.CommonAppSettings = CommonAppSettings;
            prevCompatibility.SetDatabaseDefaults(DBDefaultServerName, DBDefaultUserName, dbDefaultUserPasswordEncrypted);
            prevCompatibility.UpdateBlob();
            //merge all of the messages from the other compatibility class into this class
            foreach (KeyValuePair<string, string> message in prevCompatibility.customerMessages) {
                // Overwrite is true, so a message from the earlier step replaces one with the same
                // key already held here.
                AddCustomerMessage(message.Key, message.Value, true);
            }
            //since we forced the previous compatibility method to be called, we need to mark the blob as having already
            //been set to the previous compat version so that it is not called again
            SetOriginalVersion();
        }
        /// <summary>
        /// Sets the original version from the DataVersion property of the blob.  If that property does not exist,
        /// FirstCompatibilityVersion is used for a blob that has owners and PreCompatibilityVersion otherwise.
        /// </summary>
        protected virtual void SetOriginalVersion() {
            object retVal;
            if (JobBlob.JobValueExists("DataVersion")) {
                retVal = JobBlob.GetJobValue("DataVersion");
                if (retVal is string) {
                    OriginalVersion = Convert.ToDouble(retVal);
                } else {
                    OriginalVersion = (double)retVal;
                }
            } else {
                ArrayList orderList = JobBlob.GetOwnersList();

                //if this is an existing blob, then FirstCompatibilityVersion should be returned (this assumes that UpdateBlob will
                //only ever be called during initialization).
                if (orderList != null && orderList.Count > 0) {
                    OriginalVersion = FirstCompatibilityVersion;
                } else {
                    OriginalVersion = PreCompatibilityVersion;
                }
            }
        }
        /// <summary>
        /// sets the property with the added consideration of checking for this condition: if ignoreIfZero is true, don't
        /// set the property if the value == 0
        /// </summary>
        /// <param name="propertyName">name of the thing being updated</param>
        /// <param name="val">value to set</param>
        /// <param name="ignoreIfZero">if value is zero, don't set it.  Typically used if there is no need to set data if it does not exist
        /// in the old environment</param>
        /// <returns>whether or not the blob was updated</returns>
        protected CompatibilityStatus SetDoubleValue(string propertyName, Object val, bool ignoreIfZero) {
            double setVal;
            CompatibilityStatus returnValue = CompatibilityStatus.NoUpdateRequired;
            setVal = Convert.ToDouble(val);
            if (!ignoreIfZero || setVal > 0) {
                JobBlob.SetJobValue(propertyName, setVal, Category.Compatibility, "Compatibility");
                returnValue = CompatibilityStatus.UpdateOccurred;
                UpdateStatus = CompatibilityStatus.UpdateOccurred;
            }
            return returnValue;
        }
        /// <summary>
        /// sets the property with the added consideration of checking for this condition: if ignoreIfZero is true, don't
        /// set the property if the value == 0
        /// </summary>
        /// <param name="propertyName">name of the thing being updated</param>
        /// <param name="val">value to set</param>
        /// <param name="ignoreIfZero">if value is zero, don't set it.  Typically used if there is no need to set data if it does not exist
        /// in the old environment</param>
        /// <returns>whether or not the blob was updated</returns>
        protected CompatibilityStatus SetIntValue(string propertyName, Object val, bool ignoreIfZero) {
            int setVal = 0;
            CompatibilityStatus returnValue = CompatibilityStatus.NoUpdateRequired;

            // Only FormatException is caught, so a bad string becomes 0. An OverflowException, for
            // example from "3000000000", still propagates. A null val converts to 0.
            try {
                setVal = Convert.ToInt32(val);
            } catch (FormatException) {
                //if this happens, the setVal will still be zero, so that will
                //get reported below.
            }
            // A value that failed to parse is 0. With ignoreIfZero false, that 0 is written.
            if (!ignoreIfZero || setVal > 0) {
                JobBlob.SetJobValue(propertyName, setVal, Category.Compatibility, "Compatibility");
                returnValue = CompatibilityStatus.UpdateOccurred;
                UpdateStatus = CompatibilityStatus.UpdateOccurred;
            }
            return returnValue;
        }
        #endregion
        #region Update the blob
        /// <summary>
        /// Calls UpdateBlob(), setting the targetVersion = TargetVersion
        /// </summary>
        /// <returns>CompatibilityStatus indicating whether or not the blob was updated with changes</returns>
        public virtual CompatibilityStatus UpdateBlob() {
            // Status is reset only here. A direct call to UpdateBlob(double) keeps changes
            // recorded by earlier helper calls.
            updateStatus = CompatibilityStatus.NoUpdateRequired;
            return UpdateBlob(TargetVersion);
        }
        /// <summary>
        /// Checks whether or not an update is required and then if necessary, calls an update method.  
        /// Each version evaluates what the original version was and if the
        /// targetversion (the target version of the blob requested) is greater than the OriginalVersion, an
        /// update method is called to modify the version of the blob.
        /// </summary>
        /// <param name="targetVersion">target version of blob</param>
        /// <returns>CompatibilityStatus indicating whether or not the blob was updated</returns>
        public virtual CompatibilityStatus UpdateBlob(double targetVersion) {
            //sets the version of the blob initially.
            SetOriginalVersion();
            return updateStatus;
        }
        protected virtual bool UpdateRequired(double targetVersion) {
            // The comparison is strict, so a blob already at targetVersion is not updated. For
            // example, with target 3.0 and original 3.0, this returns false.
            return targetVersion > OriginalVersion;
        }
        #endregion
        #region Workflow Customer Messages
        public virtual bool MessageForCustomerGenerated {
            get {
                return customerMessages.Count > 0;
            }
        }

        /// <summary>
        /// Messages are joined with a blank line between them. The order follows Dictionary
        /// enumeration, which is not guaranteed to match insertion order.
        /// </summary>
        public virtual string MessageForCustomer {
            get {
                string message = "";

                foreach (string customerMessage in customerMessages.Values) {
                    if (message != "")
                        message += Environment.NewLine + Environment.NewLine;
                    message += customerMessage;
                }
                return message;
            }
        }

        private Dictionary<string, string> CustomerMessages {
            get { return customerMessages; }
            set { customerMessages = value; }
        }

        /// <summary>
        /// With overwrite false, the first message stored under a key is kept.
        /// </summary>
        protected void AddCustomerMessage(string messageKey, string message, bool overwriteValueIfExists) {
            if(overwriteValueIfExists || !customerMessages.ContainsKey(messageKey))
                customerMessages[messageKey] = message;

        }
        protected void RemoveCustomerMessage(string messageKey) {
            customerMessages.Remove(messageKey);
        }
        #endregion
        #region Version methods
        /// <summary>
        /// Version number of original data.
        /// </summary>
        protected double OriginalVersion {
            get { return originalVersion; }
            set { originalVersion = value; }
        }
        /// <summary>
        /// Returns 0 as an indicator that no compatibility was available.  Overridability required to ensure that value 0 is returned
        /// for initial compatibilities
        /// </summary>
        protected virtual double PreCompatibilityVersion {
            get {
                return 0.0;
            }
        }
        /// <summary>
        /// The first version of Compatibility.
        /// This is overridable since the number will change with each compatibility
        /// </summary>
        protected virtual double FirstCompatibilityVersion {
            get {
                return 0.0;
            }
        }
        /// <summary>
        /// This is the version to which the blob should be updated to
        /// </summary>
        protected virtual double TargetVersion {
            get {
                return 99.0;
            }
        }
        #endregion
        #region Database settings
        /// <summary>
        /// Default server to use during upgrade - this server is only used in upgrade mode when no other connection to a
        /// server has been made.
        /// </summary>
        public virtual void SetDatabaseDefaults(string defaultServerName, string userName, string userPassword, bool settingsAreDefault) {
            // When settingsAreDefault is true, all three arguments are ignored. The empty server
            // name leaves the current DBDefaultServerName in place.
            if (settingsAreDefault) {
                string userNameDefault = "ZENSAREXUser";
                string userPasswordDefault = "<encrypted-db-password>";
                SetDatabaseDefaults("", userNameDefault, userPasswordDefault);
            } else {
                SetDatabaseDefaults(defaultServerName, userName, userPassword);
            }
        }
        public virtual void SetDatabaseDefaults(string defaultServerName, string userName, string userPassword) {
            if (!string.IsNullOrEmpty(defaultServerName)) {
                DBDefaultServerName = defaultServerName;
            }
            DBDefaultUserName = userName;
            //translate password out
            if (userPassword != null && userPassword != "") {
                Crypto crypto = new Crypto();
                DBDefaultUserPassword = crypto.DecryptPwd(userPassword);
                dbDefaultUserPasswordEncrypted = userPassword;
            }
            // SQL Server security is used only when both a user name and a password are given.
            // Otherwise the default login method is used.
            if (userName != null && userName != "" && userPassword != null && userPassword != "") {
                DBUseSQLServerSecurity = true;
            } else {
                DBUseSQLServerSecurity = false;
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Used by compatibilities that ELNOREN that needs the data blob for compares (Repeat workflow, Embryo search etc)
        /// </summary>
        public IDataAccessible JobBlob {
            get { return jobBlob; }
            set { jobBlob = value; }
        }
        protected CompatibilityStatus UpdateStatus {
            get { return updateStatus; }
            set { updateStatus = value; }
        }
        public string OBRootPath {
            get { return obRootPath; }
            set { obRootPath = value; }
        }
        protected string DBDefaultServerName {
            get { return dbDefaultServerName; }
            set { dbDefaultServerName = value; }
        }
        protected bool DBUseSQLServerSecurity {
            get { return dbUseSQLServerSecurity; }
            set { dbUseSQLServerSecurity = value; }
        }
        protected string DBDefaultUserName {
            get { return dbDefaultUserName; }
            set { dbDefaultUserName = value; }
        }
        protected string DBDefaultUserPassword {
            get { return dbDefaultUserPassword; }
            set { dbDefaultUserPassword = value; }
        }
        protected OBTranslation Translator {
            get { return translator; }
            set { translator = value; }
        }
        protected void SetTranslationLanguage(string language) {
            if (Translator != null) {
                Translator.CurrentLanguage = language;
            }
        }
        protected void SetTranslationLanguageISO(string languageISO) {
            // A null or empty ISO code is ignored, so the current language stays.
            if (Translator != null && !string.IsNullOrEmpty(languageISO)) {
                Translator.CurrentLanguageISO = languageISO;
            }
        }

        /// <summary>
        /// Get the language preference from the selected customer order
        /// </summary>
        /// <returns></returns>
        protected string GetCustomersLanguageISO() {
            //default
            string retLanguage = "en";
            if(jobBlob != null) {
                IDataBlobOrderSection mostRecentOrder = jobBlob.GetMostRecentOrder();
                if (mostRecentOrder != null) {
                    int orderID = mostRecentOrder.OrderID;
                    retLanguage = (string)jobBlob.GetParentOrderValue("CustomerLanguage", orderID);
                }
            }

            return retLanguage;
        }

        public IApplicationSettings CommonAppSettings {
            get { return commonAppSettings; }
            set { commonAppSettings = value; }
        }
        #endregion //Properties
    }

}
