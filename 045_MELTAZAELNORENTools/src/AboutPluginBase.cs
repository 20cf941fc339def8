using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Resources;
using System.Globalization;
using System.IO;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.Vienna.Registration;

namespace MELTAZA.ELNOREN.Tools
{ 
    /// <summary>
    /// Summary description for an Base About Plugin.
    /// </summary>
    public class AboutPluginBase : LicenceInfo
    {
        // basic formatting RTF tags
        private const string be = "\\b0 ";
        private const string bs = "\\b ";
        private const string nl = "\\par ";

        // root path of the Emergo installation
        private string obRootPath;
        
        // Information about the application creation (version, file, etc.)
        private System.Data.DataTable appData;
        
        // blob with access to the variables defined in the application created
        // with Author (via scripts)
        private MELTAZA.ELNOREN.Data.IDataAccessible dataBlob;

        // object to translate layout id's to localised strings
        private MELTAZA.ELNOREN.Data.IOBTranslation obTranslation;

        /// <summary>
        /// Default constructor
        /// </summary>
        public AboutPluginBase() : base() {}

        /// <summary>
        /// Takes what the host (AboutPluginLoader) hands over: either a data blob holding the
        /// translation ("OBTransLation") and the root path ("OBRootPath"), or the translation
        /// object itself.
        /// </summary>
        /// <param name="context"></param>
        public void PerformAction(MELTAZA.ELNOREN.Tools.IAboutPluginContext context)
        {
            MELTAZA.ELNOREN.Data.IOBTranslation translation = context.AnyObject as MELTAZA.ELNOREN.Data.IOBTranslation;
            if ( translation != null )
            {
                this.obTranslation = translation;
                return;
            }
            this.dataBlob = context.AnyObject as MELTAZA.ELNOREN.Data.IDataAccessible;
            if ( this.dataBlob != null )
            {
                this.obTranslation = this.dataBlob.GetStateValue("OBTransLation") as MELTAZA.ELNOREN.Data.IOBTranslation;
                this.obRootPath = this.dataBlob.GetStateValue("OBRootPath") as string;
            }
        }

        /// <summary>
        /// Property values
        /// </summary>
        #region Properties

        /// <summary>
        /// Property returns a flag indicates if the plugin is appdef compatible
        /// </summary>
        public virtual bool AppdefCompatibility
        {
            get { return false; }
        }

        /// <summary>
        /// Readonly property returns the version number from the readonly app data table
        /// </summary>
        protected string GetAppVersion
        {
            get
            {
                string appVersion = string.Empty;
                if ( this.appData != null && this.appData.Rows.Count > 0 && this.appData.Columns.Contains("version") )
                {
                    // The "as string" cast gives null when the cell is DBNull or not a string, so
                    // an empty string is used instead for a malformed pkd file.
                    appVersion = this.appData.Rows[0]["version"] as string ?? string.Empty;
					if ( this.appData.Columns.Contains("kitBuild") )
					{
						string kitBuild = this.appData.Rows[0]["kitBuild"] as string;
						// A kit build of "0" is left out, so version "6.2" with kitBuild "3" shows
						// "6.2.3" but with kitBuild "0" shows "6.2".
						if( kitBuild != "0" )
						{
							appVersion = appVersion + "." + kitBuild;
						}
					}
                }
                return appVersion;
            }
        }

        /// <summary>
        /// Property gets or sets the path to the Emergo installation
        /// </summary>
        protected string ObRootPath
        {
            get { return this.obRootPath; }
            set { this.obRootPath = value; }
        }

        /// <summary>
        /// Property gets or sets the application data
        /// </summary>
        protected System.Data.DataTable AppData
        {
            get { return this.appData; }
            set { this.appData = value; }
        }

        /// <summary>
        /// Property gets or sets the data blob
        /// </summary>
        protected MELTAZA.ELNOREN.Data.IDataAccessible Blob
        {
            get { return this.dataBlob; }
            set { this.dataBlob = value; }
        }

        /// <summary>
        /// Property gets or sets the Translation object
        /// </summary>
        protected MELTAZA.ELNOREN.Data.IOBTranslation ObTranslation
        {
            get { return this.obTranslation; }
            set { this.obTranslation = value; }
        }

        #endregion
        
        /// <summary>
        /// General static helper methods
        /// </summary>
        #region General static method helper methods

        /// <summary>
        /// Method translates a language independent TEXTID to a readable (localised) text
        /// </summary>  
        /// <param name="obTranslation"></param>
        /// <param name="textID"></param>
        /// <param name="defaultString"></param>
        /// <returns>The translation of a textID
        /// </returns>
        protected static string GetTranslation(MELTAZA.ELNOREN.Data.IOBTranslation obTranslation, int textID, string defaultString)
        {
            string translatedString = defaultString;
            // Without a translation object the English default is returned unchanged, so labels
            // still appear before ObTranslation is set.
            if ( obTranslation != null )
            {
                translatedString = obTranslation.GetTranslation(textID, defaultString);
            }
            return translatedString;
        }
        
        /// <summary>
        /// Method returns a basic rtf (Rich Text Format) header with a font id
        /// </summary>
        /// <returns>string with a RTF header</returns>
        protected static string RtfHeader()
        {
            // The header opens a group that it never closes; the caller must append the closing
            // brace after the body or the RTF is malformed.
            string rtfHeader = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031";
            rtfHeader += "{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}";
            rtfHeader += "{\\f1\\fswiss\\fprq2\\fcharset0 Arial;}}";
            rtfHeader += "{\\colortbl ;\\red0\\green0\\blue255;}";
            // Font size is given in half points, so fs18 sets 9 point text.
            rtfHeader += "\\viewkind4\\uc1\\pard\\f0\\fs18 ";
            return rtfHeader;
        }  

        /// <summary>
        /// Method compares two strings
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns>Returns true if both strings are equal.
        /// They are considered equal if they contain the 
        /// same amount of characters and the content is 
        /// totall identical. The method is case-insensitive.</returns>
        protected static bool StrEq(string s1, string s2)
        {
            bool areEqual = false;
            // OrdinalIgnoreCase compares characters without regard to culture, and two null
            // strings also count as equal.
            if ( String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0 )
            {
                areEqual = true;
            }
            return areEqual;
        }

        #endregion

        /// <summary>
        /// Helper methods
        /// </summary>
        #region Helper methods

        /// <summary>
        /// Method will validate the license key in the Emergo installation and show
        /// some details of the license code that is registered.
        /// </summary>
        /// <param name="productVersion"></param>
        /// <param name="productID"></param>
        /// <returns>string with license information of the current installation</returns>
        protected string GetLicenseInfo(string productVersion, int productID)
        {
            StringBuilder licenseInfo = new StringBuilder();

            // only check license information if a valid productID is given
            if ( productID > 0 )
            {
                string detailLine = string.Empty;
                WOBR6RUNT obRegistration = SynoRa.InitWrapper();
                // Version and ProductID are set before any registration property is read, since
                // the values that follow are for that product and version.
                obRegistration.Version = productVersion;
                obRegistration.ProductID = productID;
                try
                {
                    // retrieve some details from the emergo installation
                    string userCode = obRegistration.UserCode;
                    // This assumes UserCode never returns null; a null would raise an exception
                    // that the final catch swallows, dropping every later line.
                    if ( userCode.Length > 0 )
                    {
                        detailLine = GetTranslation(ObTranslation, 18003, "User code") + ": " + userCode + nl;
                        licenseInfo.AppendLine(detailLine);
                    }

                    string licenseKey = obRegistration.LicenseKey;
                    if ( licenseKey.Length > 0 )
                    {
                        string productCode = obRegistration.ProductCode;
                        if ( productCode.Length > 0 )
                        {
                            detailLine = GetTranslation(ObTranslation, 18002, "Product code") + ": "
                                + productCode + nl;
                            licenseInfo.AppendLine(detailLine);
                        }

                        detailLine = GetTranslation(ObTranslation, 18001, "Licence key") + ": "
                            + licenseKey + nl;
                        licenseInfo.AppendLine(detailLine);

                        // Validation runs only after the code and key lines are added, so a key
                        // that fails validation is still shown above the error message.
                        obRegistration.DoValidateRegistration(licenseKey);

                        // The expiry date is shown only when the registration reports expiry data;
                        // licences without it get no expiry line.
                        if ( obRegistration.ExpiryData ) 
                        {
                            DateTime expiryDate = obRegistration.ExpiryDate;
                            string expiryDateStr = expiryDate.ToShortDateString();
                            if ( expiryDateStr.Length > 0 )
                            {
                                detailLine = GetTranslation(ObTranslation, 16038, "Expiry date") + ": "
                                    + expiryDateStr + nl;
                                licenseInfo.AppendLine(detailLine);
                            }
                        }
                    }
                }

                // check for certain exceptions to give the user a more specific error message
                catch(OBRegistrationLicenceExpiredException)
                {
                    // Expired licences get their own message with the date; this catch must stay
                    // above the general OBRegistrationException handler or it is never reached.
                    string expiryDate = obRegistration.ExpiryDate.ToShortDateString();
                    string expiredTranslation = GetTranslation(ObTranslation, 16037,
                        "Your licence key has expired %Date%.") + nl;
                    licenseInfo.AppendLine(expiredTranslation.Replace("%Date%", expiryDate));
                }
                catch(OBRegistrationLicenceFailedWrongLicenceCodeException)
                {
                    licenseInfo.AppendLine(GetTranslation(ObTranslation, 16035, "Invalid Licence code") + nl);
                }
                catch(OBRegistrationLicenceInvalidProductCodeException)
                {
                    licenseInfo.AppendLine(GetTranslation(ObTranslation, 16039, "Invalid product code") + nl);
                }
                catch(OBRegistrationProductNotRegisteredException)
                {
                    string unregisteredTranslation = GetTranslation(ObTranslation, 16046,
                        "Product (%versionNumber%) not registered") + nl;
                    licenseInfo.AppendLine(unregisteredTranslation.Replace("%versionNumber%", productVersion));
                }

                // for all other exceptions give the user a more generic error message
                catch(OBRegistrationException)
                {
                    // Any other registration failure reuses the "not registered" text, so it reads
                    // the same as the specific case above.
                    string unregisteredTranslation = GetTranslation(ObTranslation, 16046,
                        "Product (%versionNumber%) not registered") + nl;
                    licenseInfo.AppendLine(unregisteredTranslation.Replace("%versionNumber%", productVersion));
                }
                catch(Exception) 
                {
                    // no licence can be determined, so don't write any information about it
                }
            }
            // Each line ends with both the RTF paragraph tag and AppendLine's newline; the result
            // is empty if productID is not positive or nothing was found.
            return licenseInfo.ToString();
        }

        /// <summary>
        /// Method reads the xml contents of the pkd (package description) file 
        /// that is created by Emergo Designer (Author) and loads them into the 
        /// Emergo system.
        /// </summary>
        /// <param name="applicationName"></param>
        protected void LoadPkdFile(string applicationName)
        {
            string fileName = PkdFileName(applicationName);
            if ( File.Exists(fileName) )
            {
                try
                {
                    // make use of provided invariant localisation
                    DataSet currentDataset = new DataSet(applicationName);
                    // The invariant culture keeps numbers and dates in the pkd XML from being
                    // parsed with the user's regional settings.
                    currentDataset.Locale = CultureInfo.InvariantCulture;
                    currentDataset.ReadXml(fileName);
                    // If the file has no Application table, appData keeps its earlier value,
                    // possibly null, and GetAppVersion then returns an empty string.
                    if ( currentDataset.Tables.Contains("Application") )
                    {
                        this.appData = currentDataset.Tables["Application"];
                    }
                }
                catch(Exception e) 
                {
                    Console.WriteLine(e.Message);
                    // No readable data available, do nothing..
                }
            }
        }

        /// <summary>
        /// Method determines the full path name of the pkd (Package Description) file
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns>string with a full path name of the package description file</returns>
        private string PkdFileName(string applicationName)
        {
            string definitionsPath = "Applications\\Definitions";
            // ObRootPath must be set before this is called; for example, application "Demo"
            // resolves to root\Applications\Definitions\Demo.pkd.
            string result = Path.Combine(obRootPath, definitionsPath + "\\" + applicationName + ".pkd");
            return result;
        }

        #endregion

        /// <summary>
        /// Overridable methods
        /// </summary>
        #region Overridable methods

        /// <summary>
        /// Method creates the text/info for manufacturer address details
        /// </summary>
        /// <param name="manufacturerAddressDetails"></param>
        /// <returns>localized string with manufacturer (with transaltion) and its contents</returns>
        protected virtual string ManufacturerInfo(string manufacturerAddressDetails)
        {
            // split manufacturer details (and seperate them with line break)
            string manufacturerInfo = string.Empty;
            // The argument must not be null; an empty string produces no manufacturer block at
            // all.
            if ( manufacturerAddressDetails.Length > 0 )
            {
                manufacturerInfo = bs + GetTranslation(ObTranslation, 17016, "Manufacturer") + ":" + be + nl;
                char[] separator = {'|'};
                // Empty entries are dropped, so "A||B|" gives two lines, A and B.
                string[] details = manufacturerAddressDetails.Split(separator, 
                    StringSplitOptions.RemoveEmptyEntries);
                foreach( string detail in details )
                {
                    manufacturerInfo = manufacturerInfo + detail + nl;
                }
            }
            return manufacturerInfo;
        }

        /// <summary>
        /// Method creates the text/info for the version details
        /// </summary>
        /// <param name="name"></param>
        /// <returns>string with the name followed by its version</returns>
        protected virtual string VersionInfo(string name)
        {
            string versionInfo = name;

            // determine version information (either from pkd or current assembly)
            string version = this.GetAppVersion;
            if ( version.Length == 0 )
            {
			    System.Version assVersion = 
				    Assembly.GetExecutingAssembly().GetName().Version;
                version = "Plugin " + assVersion.Major + "." + assVersion.Minor 
                    + " (no pkd file)";
            }
            versionInfo = versionInfo + " " + version;

            return versionInfo;
        }

        #endregion
    }
}
