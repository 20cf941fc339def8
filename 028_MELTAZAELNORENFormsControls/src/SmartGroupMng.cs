#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms;

#endregion

namespace MELTAZA.ELNOREN.Forms.Controls
{
    /// <summary>
    /// Manages the creation and initalization of the SmartGroups dialog
    /// </summary>
    public class SmartGroupMng
    {
        #region Constants
        /// <summary>
        /// Smart groups configuration file name
        /// </summary>
        private const string smartGroupSettingsFileName = "SmartGroups.config";
        #endregion

        #region Member variables
        /// <summary>
        /// Root folder passed to the plugin lookup; the constructor documents it as having no
        /// trailing slash.
        /// </summary>
        private string obRootPath;	// cf. workplace_path
        /// <summary>
        /// Must be set through PathCurrentUser before loading or storing settings, since
        /// Path.Combine is called on it.
        /// </summary>
        private string pathCurrentUser;	// cf. workplace_path in current OB account
        /// <summary>
        /// -1 means no home company: GetHomeCompany then returns null and no item is forced to stay
        /// checked.
        /// </summary>
        private int homeCompanyID;
        private IAlveRix dsdl;
        private OBTranslation translation;
        private ArrayList jobTypeSummaryTexts;
        /// <summary>
        /// Holds only the unchecked items, one row per Type and Identifier pair; null until
        /// settings are loaded or stored.
        /// </summary>
        private DataSet smartGroupSettings;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dsdl">Reference to data layer</param>
        /// <param name="obRootPath">ob root with no slash</param>
        /// <param name="homeCompanyID">Home company ID</param>
        public SmartGroupMng(IAlveRix dsdl, string obRootPath, int homeCompanyID) : this()
        {
            this.dsdl = dsdl;
            this.obRootPath = obRootPath;
            this.homeCompanyID = homeCompanyID;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SmartGroupMng()
        {
            // No home company until the other constructor sets one.
            this.homeCompanyID = -1;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets/sets translation
        /// </summary>
        /// <value>The translation</value>
        public OBTranslation Translation
        {
            get { return this.translation; }
            set { this.translation = value; }
        }

        /// <summary>
        /// Get/set job type summary texts
        /// </summary>
        /// <value>The job type summary</value>
        public ArrayList JobTypeSummaryTexts
        {
            get { return this.jobTypeSummaryTexts; }
            set { this.jobTypeSummaryTexts = value; }
        }

        /// <summary>
        /// Get/set the current OB user's working directory
        /// </summary>
        /// <value>user's workplace_path in Preferences</value>
        public string PathCurrentUser
        {
            get { return this.pathCurrentUser; }
            set { this.pathCurrentUser = value; }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Determines if a company is the user's home company
        /// </summary>
        /// <param name="homeCompany">User's home company</param>
        /// <param name="company">A company</param>
        /// <returns>true if the company is the home company, otherwise false</returns>
        private static bool IsHomeCompany(ICompanyDetails homeCompany, ICompanyDetails company)
        {
            // A null on either side counts as not the home company, so with no home company every
            // company is listed.
            bool res = false;
            if (homeCompany != null && company != null)
            {
                if (homeCompany.CompanyID == company.CompanyID)
                {
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Fills a dataset using the embedded configuration file
        /// </summary>
        /// <param name="execAssembly">Reference to assembly that is executing</param>
        /// <param name="resourceName">Name of the embedded resource</param>
        /// <param name="ds">DataSet to populate</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void LoadEmbeddedResource(Assembly execAssembly, string resourceName, DataSet ds)
        {
            Debug.Assert(execAssembly != null);
            Debug.Assert(ds != null);

            try
            {
                // A missing resource yields a null stream and leaves the DataSet empty, with no
                // exception.
                Stream st = execAssembly.GetManifestResourceStream(resourceName);
                if (st != null)
                {
                    StreamReader sr = new StreamReader(st);                        										
                    // The schema inside the resource defines Tables[0] and its Type and Identifier
                    // columns, which IsSelected and the Store methods rely on.
                    ds.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
                    ds.ReadXml(sr, XmlReadMode.Auto);	
                    // Loaded rows are accepted so the template holds no pending changes.
                    ds.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // Any load failure is only written to the console, leaving the DataSet partly or
                // wholly empty.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Stores unchecked company items in smart group settings.
        /// It is assumed that all companies are checked first, so only unchecked
        /// companies are stored.
        /// </summary>
        /// <param name="companyItems">Collection of company list view items</param>
        /// <param name="dt">DataTable containing smart group settings</param>
        private static void StoreCompanySettings(ListView.ListViewItemCollection companyItems, DataTable dt)
        {
            if (companyItems != null)
            {
                // The cast throws if the collection holds any item that is not a
                // SmartGroupListViewItem.
                foreach (SmartGroupListViewItem item in companyItems)
                {
                    // Checked is the default, so only exceptions are written; an item missing from
                    // the file counts as checked.
                    if (!item.Checked)
                    {
                        ICompanyDetails comp = item.ObjectRef as ICompanyDetails;					
                        if (comp != null)
                        {
                            DataRow row = dt.NewRow();
                            row["Type"] = "company";
                            // The "D" format must match the one IsCompanySelected and
                            // SetSmartGroupSelectionStatus use for lookups.
                            row["Identifier"] = comp.CompanyGUID.ToString("D");		
                            dt.Rows.Add(row);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores unchecked group items in smart group settings.
        /// It is assumed that all groups are checked first, so only unchecked
        /// groups are stored.
        /// </summary>
        /// <param name="jobItems">Collection of smart group or job type list view items</param>
        /// <param name="dt">DataTable containing smart group settings</param>
        private static void StoreGroupSettings(ListView.ListViewItemCollection jobItems, DataTable dt)
        {
            if (jobItems != null)
            {		
                foreach (SmartGroupListViewItem item in jobItems)
                {			
                    if (!item.Checked)
                    {						
                        // The plugin test comes first, so an object that is both a plugin and a
                        // job type group is stored as "smart".
                        IObPlugin plugin = item.ObjectRef as IObPlugin;
                        if (plugin != null)
                        {
                            DataRow row = dt.NewRow();
                            // These type strings are the keys IsSelected searches for and must
                            // stay identical in both places.
                            row["Type"] = "smart";
                            row["Identifier"] = plugin.Identifier;
                            dt.Rows.Add(row);
                        }
                        else
                        {
                            IJobTypeGroup jobType = item.ObjectRef as IJobTypeGroup;
                            if (jobType != null)
                            {
                                DataRow row = dt.NewRow();
                                row["Type"] = "job type";
                                row["Identifier"] = jobType.JobTypeName;
                                dt.Rows.Add(row);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks if two strings are equal ignoring case
        /// </summary>
        /// <param name="s1">String</param>
        /// <param name="s2">String</param>
        /// <returns>true if equal otherwise false</returns>
        private static bool StrEq(string s1, string s2)
        {
            bool res = false;
            // Ordinal ignore-case comparison, so the result does not depend on the current
            // culture.
            if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Creates a list view item that contains a company reference
        /// </summary>
        /// <param name="company">Company</param>
        /// <returns>New list view item</returns>
        private SmartGroupListViewItem CompanyItem(ICompanyDetails company)
        {
            SmartGroupListViewItem item = new SmartGroupListViewItem(Translation);
            item.ObjectRef = company;
            item.Checked = true;
            // The home company can never be unchecked in the list.
            if (company.CompanyID == this.homeCompanyID)
            {
                item.ItemAlwaysChecked = true;
            }
            return item;
        }

        /// <summary>
        /// Checks to see if the group settings configuration file exists in user's
        /// workplace directory
        /// </summary>
        /// <returns>true if the configuration file exists in the workplace, otherwise false</returns>
        private bool ConfigFileExists()
        {
            // Throws if PathCurrentUser is null.
            string path = Path.Combine(this.PathCurrentUser, smartGroupSettingsFileName);
            if (File.Exists(path))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates list view items each of which references a smart group plugin 
        /// </summary>
        /// <returns>Collection of list view items</returns>
        private ReadOnlyCollection<SmartGroupListViewItem> CreateSmartGroupListViewItems()
        {
            // Stays null when no plugins are found, so callers get null rather than an empty
            // collection.
            List<SmartGroupListViewItem> items = null;
            ReadOnlyCollection<ISmartGroups> smartGroups = this.FindSmartGroupPlugins();
            if (smartGroups != null && smartGroups.Count > 0)
            {
                foreach (ISmartGroups plugin in smartGroups)
                {		
                    SmartGroupListViewItem item = new SmartGroupListViewItem(Translation);
                    item.ObjectRef = plugin;
                    item.Checked = true;
                    if (items == null)
                    {
                        items = new List<SmartGroupListViewItem>();
                    }
                    items.Add(item);
                }
            }
            if (items != null)
            {
                return new ReadOnlyCollection<SmartGroupListViewItem>(items);
            }
            return null;
        }

        /// <summary>
        /// Substitutes the job type anme for the job type summary text if a job
        /// type summary text exists
        /// </summary>
        private IJobTypeGroup DisplayNameFromJobTypeSummary(IJobTypeGroup jobTypeGroup)
        {
            if (this.jobTypeSummaryTexts != null)
            {
                foreach (IJobTypeGroup jobType in jobTypeSummaryTexts)
                {
                    // Names match case-insensitively; only the first match is used.
                    if (StrEq(jobType.JobTypeName, jobTypeGroup.JobTypeName))
                    {
                        if (String.IsNullOrEmpty(jobType.JobTypeSummaryText))
                        {
                            // No job type summary text
                            break;
                        }
                        // This changes the data layer object itself instead of a copy.
                        jobTypeGroup.JobTypeSummaryText = jobType.JobTypeSummaryText;
                        break;
                    }
                }
            }
            return jobTypeGroup;
        }

        /// <summary>
        /// Locates all smart group plugins for the user's home company.
        /// </summary>
        private ReadOnlyCollection<ISmartGroups> FindSmartGroupPlugins()
        {
            return Plugins.CollectSmartGroupPlugins(this.obRootPath, this.GetHomeCompany(dsdl));
        }

        /// <summary>
        /// Gets the user's home company
        /// </summary>
        /// <param name="dsdl">Data layer</param>
        /// <returns>Reference to user's home company</returns>
        private ICompanyDetails GetHomeCompany(IAlveRix dsdl)
        {
            ICompanyDetails result = null;
            // With no data layer or a negative ID, null is returned without querying.
            if (dsdl != null && this.homeCompanyID >= 0)
            {
                ICompanyDetails cd = dsdl.CompanyNew();
                cd.CompanyID = this.homeCompanyID;
                // Only the ID should select the company, so the GUID is cleared.
                cd.CompanyGUID = Guid.Empty;
                ICompanyDetails[] companies = dsdl.CompanyGet(cd);
                if (companies != null && companies.Length > 0)
                {
                    result = companies[0];
                }
            }
            return result;
        }

        /// <summary>
        /// Checks to see if the object specified by an id and a type is
        /// selected (i.e. has a check mark next to it)
        /// </summary>
        /// <param name="which">Type of item</param>
        /// <param name="id">Identifier</param>
        /// <returns>true if checked, otherwise false</returns>
        private bool IsSelected(string which, string id)
        {
            // With no settings loaded, everything counts as selected.
            bool res = true;
            if (this.smartGroupSettings != null && this.smartGroupSettings.Tables.Count > 0)
            {
                DataTable dt = this.smartGroupSettings.Tables[0];

                DataView dv = new DataView(dt);
                // Find needs this sort, with the values given in the same column order: type
                // first, then identifier.
                dv.Sort = "Type, Identifier";

                object[] vals = new object[2];
                vals[0] = which;
                vals[1] = id;
                int i = dv.Find(vals);
                // A row found means the item was saved as unchecked.
                if (i >= 0)
                {
                    res = false;
                }
            }
            return res;
        }

        /// <summary>
        /// Determines if the smart group is required by checking the name of the plugin
        /// with the specified name.
        /// </summary>
        /// <param name="smartGroup">Reference to a smart group plugin</param>
        /// <param name="requiredName">Required plugin name</param>
        /// <returns>true if the plugin name equals the requiredName, otherwise false</returns>
        private bool SmartGroupRequired(ISmartGroups smartGroup, string requiredName)
        {
            bool res = false;
            if (smartGroup != null)
            {
                IObPlugin plugin = smartGroup as IObPlugin;
                if (plugin != null)
                {
                    res = StrEq(plugin.Name, requiredName);
                }
            }
            return res;
        }

        /// <summary>
        /// Creates a dataset and loads the embedded resource
        /// </summary>
        /// <returns>DataSet of smart groups</returns>
        private DataSet SmartGroupSettingsDataSet()
        {
            // On first use the template comes from the embedded resource and is not cached here;
            // callers assign the result.
            if (this.smartGroupSettings == null)
            {
                DataSet settings = new DataSet("SmartGroups");
                settings.Locale = CultureInfo.InvariantCulture;
                // The resource name is namespace-qualified and must match the embedded file's
                // logical name.
                string resource = "MELTAZA.ELNOREN.Forms.Controls.SmartGroups.xml";
                LoadEmbeddedResource(Assembly.GetExecutingAssembly(), resource, settings);
                return settings;
            }
            return this.smartGroupSettings;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Creates the collection smart group list view items
        /// </summary>
        /// <param name="dsdl">Data layer</param>
        /// <returns>Collection of company list view items</returns>
        public ReadOnlyCollection<SmartGroupListViewItem> GetAllCompanies(IAlveRix dsdl)
        {
            List<SmartGroupListViewItem> items = new List<SmartGroupListViewItem>();

            // Add the user's copmany separately - at the top of the list
            ICompanyDetails homeCompany = this.GetHomeCompany(dsdl);
            if (homeCompany != null)
            {
                items.Add(this.CompanyItem(homeCompany));
            }

            // Passing a null filter returns all companies; the home company is skipped below so it
            // is not listed twice.
            ICompanyDetails[] companies = dsdl.CompanyGet(null);
            if (companies != null)
            {
                foreach (ICompanyDetails comp in companies)
                {
                    if (!IsHomeCompany(homeCompany, comp))
                    {
                        items.Add(this.CompanyItem(comp));
                    }
                }
            }
            // items is never null here, so an empty collection is returned when there are no
            // companies.
            if (items != null)
            {
                return new ReadOnlyCollection<SmartGroupListViewItem>(items);
            }
            return null;
        }

        /// <summary>
        ///Creates the collection job type list view items
        /// </summary>
        /// <param name="dsdl">Data layer</param>
        /// <param name="edition">ELNOREN edition</param>
        /// <returns>Collection of job type list view items</returns>
        public ReadOnlyCollection<SmartGroupListViewItem> GetAllJobTypes(IAlveRix dsdl, SoftwareEdition edition)
        {
            List<SmartGroupListViewItem> items = null;
            IJobTypeGroup[] jobTypeGroups = null;
            // These editions list job type groups from every company; all other editions list only
            // the home company's.
            if (edition == SoftwareEdition.Office || edition == SoftwareEdition.Blockdoctor)
            {
                jobTypeGroups = dsdl.JobTypeGroupGet(null);
            }
            else
            {
                IJobTypeGroup jtg = dsdl.JobTypeGroupNew();
                jtg.CompanyID = this.homeCompanyID;
                jobTypeGroups = dsdl.JobTypeGroupGet(jtg);
            }
            if (jobTypeGroups != null && jobTypeGroups.Length > 0)
            {
                items = new List<SmartGroupListViewItem>();
                for (int i = 0; i < jobTypeGroups.Length; i++)					
                {
                    SmartGroupListViewItem item = new SmartGroupListViewItem(Translation);
                    item.ObjectRef = this.DisplayNameFromJobTypeSummary(jobTypeGroups[i]);
                    item.Checked = true;
                    items.Add(item);
                }
            }
            if (items != null)
            {
                return new ReadOnlyCollection<SmartGroupListViewItem>(items);
            }
            return null;
        }

        /// <summary>
        /// Checks if a company is selected
        /// </summary>
        /// <param name="id">Guid identifier of comapny</param>
        /// <returns>true if selected otherwise false</returns>
        public bool IsCompanySelected(Guid id)
        {
            bool res = true;
            // Same GUID format as StoreCompanySettings.
            res = this.IsSelected("company", id.ToString("D"));
            return res;
        }

        /// <summary>
        /// Checks if a job type is selected
        /// </summary>
        /// <param name="id">Job type identifier</param>
        /// <returns>true if selected otherwise false</returns>
        public bool IsJobTypeSelected(string id)
        {
            bool res = true;
            res = this.IsSelected("job type", id);
            return res;
        }

        /// <summary>
        /// Checks if a smart group is selected
        /// </summary>
        /// <param name="smartGroup">Smart group plugin</param>
        /// <returns>true if selected otherwise false</returns>
        public bool IsSmartGroupSelected(ISmartGroups smartGroup)
        {
            bool res = true;
            IObPlugin plugin = smartGroup as IObPlugin;
            if (plugin != null)
            {
                // Something that is not a plugin cannot be stored, so it counts as selected.
                res = this.IsSelected("smart", plugin.Identifier);
            }
            return res;
        }

        /// <summary>
        /// Loads the smart groups configuration file
        /// </summary>
        public bool LoadGroupSettings()
        {
            bool res = false;
            // Check existence of saved settings before attempting to load DataSet
            if (this.ConfigFileExists())
            {
                // The template schema must be in place before the file's rows are read into it.
                this.smartGroupSettings = this.SmartGroupSettingsDataSet();
                string path = Path.Combine(this.PathCurrentUser, smartGroupSettingsFileName);
                try
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTDs are blocked and external resolution is turned off while the user's file
                    // is read.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(path, readerSettings))
                    {
                        // Rows are added to the template's contents, not put in their place.
                        this.smartGroupSettings.ReadXml(reader);
                    }
                    res = true;
                }
	        	catch (SecurityException se)
	        	{
		        	Console.WriteLine(se.Message);
	        	}
            }
            return res;
        }

        /// <summary>
        /// Sets the checked state of smart group list view items according to the
        /// contents of the smart group configuration file.  When an item is not found 
        /// in the file it is assumed to be checked.
        /// </summary>
        /// <param name="items">Collection of list view items</param>
        public void SetSmartGroupSelectionStatus(ReadOnlyCollection<SmartGroupListViewItem> items)
        {
            if (items != null)
            {
                foreach (SmartGroupListViewItem item in items)
                {
                    ISmartGroups smartGroup = item.ObjectRef as ISmartGroups;
                    if (smartGroup != null)
                    {
                        IObPlugin plugin = smartGroup as IObPlugin;
                        if (plugin != null)
                        {
                            // A "smart" row means the item is unchecked; no row means it is
                            // checked.
                            if (this.IsSelected("smart", plugin.Identifier))
                            {
                                item.Checked = true;
                            }
                            else
                            {
                                item.Checked = false;
                            }
                        }
                    }

                    // No else chain: every matching interface check runs, and the last match sets
                    // the final state.
                    IJobTypeGroup jtg = item.ObjectRef as IJobTypeGroup;
                    if (jtg != null)
                    {
                        if (this.IsSelected("job type", jtg.JobTypeName))
                        {
                            item.Checked = true;
                        }
                        else
                        {
                            item.Checked = false;
                        }
                    }

                    ICompanyDetails comp = item.ObjectRef as ICompanyDetails;
                    if (comp != null)
                    {
                        if (this.IsSelected("company", comp.CompanyGUID.ToString("D")))
                        {
                            item.Checked = true;
                        }
                        else
                        {
                            item.Checked = false;
                        }
                    }
                }
            }
        }

        
            /// <summary>
            /// Creates the collection smart group list view items
            /// </summary>
            /// <param name="edition">ELNOREN edition</param>
            /// <returns>Collection of smart group list view items</returns>
        public ReadOnlyCollection<SmartGroupListViewItem> SmartGroupListViewItemsBySwEditon(SoftwareEdition edition)
        {
            List<SmartGroupListViewItem> items = null;
            ReadOnlyCollection<SmartGroupListViewItem> allList = CreateSmartGroupListViewItems();
            if (allList != null)
            {
                foreach (SmartGroupListViewItem item in allList)
                {
                    ISmartGroups sg = item.ObjectRef as ISmartGroups;
                    if (sg != null)
                    {                        
                        // The list is created on the first group even if no group passes the
                        // filter, so a non-null empty collection can be returned.
                        if (items == null)
                        {
                            items = new List<SmartGroupListViewItem>();
                        }
                        // Editions not listed here give an empty collection.
                        if (edition == SoftwareEdition.Office)
                        {
                            if (sg.SwEdition == SoftwareEdition.Office)
                            {
                                items.Add(item);
                            }
                        }
                        else if (edition == SoftwareEdition.Blockdoctor_SCMC || edition == SoftwareEdition.Blockdoctor_SCMC_Pens)
                        {
                            if (sg.SwEdition == SoftwareEdition.Blockdoctor_SCMC ||
                                sg.SwEdition == SoftwareEdition.Blockdoctor_SCMC_Pens)
                            {
                                items.Add(item);
                            }
                        }
                        else if (edition == SoftwareEdition.Blockdoctor)
                        {
                            if (sg.SwEdition == SoftwareEdition.Blockdoctor_SCMC ||
                                sg.SwEdition == SoftwareEdition.Blockdoctor_SCMC_Pens ||
                                sg.SwEdition == SoftwareEdition.Blockdoctor ||
                                this.SmartGroupRequired(sg, "jobimportedasbd4"))
                            {
                                items.Add(item);
                            }
                        }
                    }
                }
            }
            if (items != null)
            {
                return new ReadOnlyCollection<SmartGroupListViewItem>(items);
            }
            return null;
        }

        /// <summary>
        /// Stores group settings when user has made changes to smart groups
        /// </summary>
        /// <param name="jobItems">Collection of job items</param>
        /// <param name="companyItems">Collection of company items</param>
        public bool StoreSmartGroupSettings(ListView.ListViewItemCollection jobItems, ListView.ListViewItemCollection companyItems)
        {			
            bool res = false;
            if (this.smartGroupSettings == null)
            {
                this.smartGroupSettings = this.SmartGroupSettingsDataSet();
            }
            // Clearing and accepting first means the file holds only the current unchecked items,
            // never older ones.
            this.smartGroupSettings.Clear();
            this.smartGroupSettings.AcceptChanges();

            // Depends on the embedded resource having supplied a schema; with no tables this
            // throws.
            DataTable dt = this.smartGroupSettings.Tables[0];
            StoreCompanySettings(companyItems, dt);
            StoreGroupSettings(jobItems, dt);

            smartGroupSettings.AcceptChanges();
            try
            {
                string path = Path.Combine(this.PathCurrentUser, smartGroupSettingsFileName);
                // Only SecurityException is caught; other write errors reach the caller.
                this.smartGroupSettings.WriteXml(path);
                res = true;
            }
	        catch (SecurityException se)
	        {
		        Console.WriteLine(se.Message);
	        }
            return res;
        }
        #endregion
    }
}
