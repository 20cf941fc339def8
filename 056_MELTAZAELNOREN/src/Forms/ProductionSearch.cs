/*
 * Implements a search dialog that loads one DataSet of companies, patients and jobs through the
 * data layer and shows each table in its own list box, each bound to a separate DataView. The
 * combo box picks the field to search. Each edit of the search text is sent to a Find method,
 * which sets a RowFilter on the list holding that field and then narrows the other two lists to
 * the matching parent or child rows by CompanyID and PatientID. Selection changes in the lists
 * cascade the same way, with the direction set by the current search mode, and most paths end by
 * refilling the detail view for the selected job. PatientTranslation has to be set before DsDl,
 * because the DsDl setter selects the first combo entry, which exists only once the translation
 * setter has filled the combo.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

using MELTAZA.ELNOREN.Data;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// Allows the user to search for various properies for a job, uses fields from the 
    /// CompanyDetails table, the PatientDetails table and the JobIndex table. Jobs can be 
    /// opened after closing the dialog.
    /// </summary>
    internal class ProductionSearch : Form
    {

        /// <summary>
        /// Translation source set through PatientTranslation. TranslateUI and GetTrans keep their
        /// default texts while it is null, but ShowOrderDetails uses it directly, so it has to be
        /// set before any job details are shown.
        /// </summary>
        private OBTranslation				patientTranslation;
        /// <summary>
        /// DataSet returned by the data layer. Its CompanyDetails, PatientDetails and JobIndex
        /// tables back the three list boxes through separate DataViews.
        /// </summary>
        private DataSet                     dsSearch = null;
        /// <summary>
        /// Data-layer object set through DsDl. Assigning it is what triggers the single load of
        /// search data.
        /// </summary>
        private DataLayer.IAlveRix	dsdl = null;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox textSearch;
        private System.Windows.Forms.ComboBox cboSearchIn;
        private System.Windows.Forms.Label lblSearchIn;
        private System.Windows.Forms.ListBox listCompanies;
        private System.Windows.Forms.ListBox listPatients;
        private System.Windows.Forms.ListBox listJobs;
        private System.Windows.Forms.ListView lvwJobInfo;
        private System.Windows.Forms.ColumnHeader chdField;
        private System.Windows.Forms.ColumnHeader chdValue;
        private System.Windows.Forms.Label lblCompanies;
        private System.Windows.Forms.Label lblPatients;
        private System.Windows.Forms.Label lblJobs;
        private System.Windows.Forms.Label lblSelectedJob;
        private System.Windows.Forms.CheckBox chkOpenJob;
        /// <summary>
        /// Container for the form's components, released in Dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent has to run first, because the colour and font assignments below use
        /// the controls it creates. The list boxes start with the same filter background that
        /// cboSearchIn_SelectedIndexChanged assigns later.
        /// </summary>
        public ProductionSearch()
        {
            InitializeComponent();

            this.lvwJobInfo.BackColor = OBColor.SilverGray50;
            this.Font                 = OBFont.Standard;
            this.BackColor            = OBColor.SilverGray50;

            this.listCompanies.BackColor = OBColor.FilterBoxBack;
            this.listPatients.BackColor  = OBColor.FilterBoxBack;
            this.listJobs.BackColor      = OBColor.FilterBoxBack;
        }


        /// <summary>
        /// The component container is disposed only on explicit disposal (disposing true). The base
        /// form then releases its own resources in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Set the object for translations.
        /// </summary>
        public OBTranslation PatientTranslation
        {
            // Translates the fixed labels first, then appends the ten search modes to the combo
            // box. This must happen before DsDl is set, because the DsDl setter selects combo
            // index 0. FillComboBox does not clear the combo, so each assignment appends another
            // ten entries.
            set
            {
                patientTranslation = value;
                TranslateUI();
                FillComboBox();
            }
        }

        /// <summary>
        /// Gets and sets a value of the property OpenJob
        /// </summary>
        public bool OpenJob
        {
            // Reads and writes the checkbox directly, so the value is live while the dialog is
            // open and can still be read after it closes.
            get { return this.chkOpenJob.Checked; }
            set { this.chkOpenJob.Checked = value; }
        }

        /// <summary>
        /// Write-only entry point that loads the data and starts the dialog in its first search
        /// mode. It depends on the combo already being filled by PatientTranslation.
        /// </summary>
        public DataLayer.IAlveRix DsDl
        {
            set 
            { 
                dsdl = value;
                // Loads and binds the three lists before anything filters them. The Find and Clear
                // methods cast each DataSource back to DataView and rely on this binding.
                GetSearchData();
                // Selecting the first entry, the OrderID mode that FillComboBox adds first, raises
                // cboSearchIn_SelectedIndexChanged, which runs ClearOrderFilter while the list
                // handlers below are not yet attached. On an empty combo this assignment throws
                // ArgumentOutOfRangeException.
                cboSearchIn.SelectedIndex = 0;

                // set events after search data has been filled!
                this.listCompanies.SelectedIndexChanged += new System.EventHandler(this.listCompanies_SelectedIndexChanged);
                // Because the handlers are attached only now, the selection changes caused by
                // binding and by the initial ClearOrderFilter do not run the cascade handlers.
                this.listPatients.SelectedIndexChanged  += new System.EventHandler(this.listPatients_SelectedIndexChanged);
                this.listJobs.SelectedIndexChanged      += new System.EventHandler(this.listJobs_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Gets the ID for the selected job.
        /// </summary>
        public int JobID
        {
            get 
            { 
                // The selected item is a DataRowView from the job view. The cast to int needs
                // JobID to be stored as Int32, and -1 stands for "no job selected".
                DataRowView jrv = (DataRowView)listJobs.SelectedItem;
                if (jrv != null)
                    return (int)jrv["JobID"];
                return -1;
            }
        }

        /// <summary>
        /// Gets the ID for the selected patient.
        /// </summary>
        public int PatientID
        {
            get 
            { 
                // Same pattern as JobID: -1 when no patient row is selected, and PatientID has to
                // be stored as Int32 for the cast to work.
                DataRowView prv = (DataRowView)listPatients.SelectedItem;
                if (prv != null)
                    return (int)prv["PatientID"];
                return -1;
            }
        }

        /// <summary>
        /// Gets the ID for the selected company.
        /// </summary>
        public int CompanyID
        {
            get 
            { 
                // Same pattern for the company list: -1 when nothing is selected, otherwise the
                // row's CompanyID.
                DataRowView crv = (DataRowView)listCompanies.SelectedItem;
                if (crv != null)
                    return (int)crv["CompanyID"];
                return -1;
            }
        }	

        /// <summary>
        /// Convert a string to int.
        /// </summary>
        /// <param name="txt">The text to convert.</param>
        /// <returns>The string converted to int or -1.</returns>
        private static int ConvertToInt(string txt)
        {
            // Starts at -1, which is returned for null or empty text, for text that is not an
            // integer and for negative numbers. For example "42" gives 42, " 7 " gives 7 because
            // NumberStyles.Integer allows surrounding white space, "-5" gives -1, and "12a" gives
            // -1 via the FormatException handler below.
            int val = -1;
            if (txt != null && txt.Length > 0)
            {
                try
                {
                    // Parsing uses the invariant culture, so the accepted digits and sign do not
                    // depend on the user's locale.
                    val = int.Parse(txt, NumberStyles.Integer, CultureInfo.InvariantCulture);
                    // Negative results are folded into -1, so callers see a single "no number"
                    // value. Zero passes through unchanged.
                    if (val < 0) val = -1;
                }
                catch (System.OverflowException oe)
                {
                    // A number beyond the Int32 range, such as "99999999999", ends up here.
                    // int.Parse throws before assigning, so val keeps -1 and only the message goes
                    // to the console.
                    Console.WriteLine(oe.Message);
                }
                catch (System.FormatException fe)
                {
                    // Text that is not an integer, such as "abc", ends up here, and val also keeps
                    // -1.
                    Console.WriteLine(fe.Message);
                }
            }
            return val;
        }

        /// <summary>
        /// Escape a value for use inside a LIKE pattern of a row filter.
        /// </summary>
        /// <param name="value">The text to escape.</param>
        /// <returns>The escaped text.</returns>
        private static string EscapeLikeValue(string value)
        {
            // Builds the escaped copy one character at a time. value must not be null; the callers
            // pass TextBox text.
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Wildcards and brackets are wrapped in brackets so the LIKE expression treats
                // them as literal characters, and a single quote is doubled so it cannot end the
                // quoted pattern. For example 50%'s becomes 50[%]''s.
                if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Set the texts if the translation object has been set.
        /// </summary>
        private void TranslateUI()
        {
            // Each call passes the control's current text as the default value. With no
            // translation object set, every text stays as designed.
            if (patientTranslation != null)
            {
                this.lblSearch.Text       = patientTranslation.GetTranslation(40001,this.lblSearch.Text);
                this.lblSearchIn.Text     = patientTranslation.GetTranslation(40002, this.lblSearchIn.Text);
                this.lblCompanies.Text    = patientTranslation.GetTranslation(11002, this.lblCompanies.Text);
                this.lblPatients.Text     = patientTranslation.GetTranslation(20001, this.lblPatients.Text);
                this.lblJobs.Text         = patientTranslation.GetTranslation(21107, this.lblJobs.Text);
                this.lblSelectedJob.Text  = patientTranslation.GetTranslation(40003, this.lblSelectedJob.Text);
                this.chkOpenJob.Text      = patientTranslation.GetTranslation(40004, this.chkOpenJob.Text);
                this.buttonOK.Text        = patientTranslation.GetTranslation(10011, this.buttonOK.Text);
                this.buttonCancel.Text    = patientTranslation.GetTranslation(10012, this.buttonCancel.Text);
                this.Text                 = patientTranslation.GetTranslation(40000, this.Text);
            }			
        }


        /// <summary>
        /// Add a row the the list view with job information.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <param name="val">The value of the field.</param>
        private void AddListViewItem(string fieldName, object val)
        {
            // Adds a two-column row with the field name first and the value's text second. DBNull
            // values from empty columns turn into an empty string through ToString.
            System.Windows.Forms.ListViewItem lvi = lvwJobInfo.Items.Add(fieldName);
            lvi.SubItems.Add(val.ToString());
        }

        /// <summary>
        /// Go get the search data from the database
        /// </summary>
        private void GetSearchData()
        {
            // Without a data-layer object nothing is loaded, and the lists stay unbound.
            if (dsdl != null)
            {
                // Processes pending window messages before the data-layer fetch.
                Application.DoEvents();
                dsSearch = dsdl.ProductionSearchGet();
                if (dsSearch != null)
                {
                    // Each table gets its own DataView from the set's view manager, so a RowFilter
                    // on one list does not affect the others. Only the company view is sorted, by
                    // CompanyName.
                    DataView dv = dsSearch.DefaultViewManager.CreateDataView(dsSearch.Tables["CompanyDetails"]);
                    dv.Sort = "CompanyName ASC";
                    listCompanies.DataSource = dv;
                    listCompanies.DisplayMember = "CompanyName";
                    listCompanies.ValueMember = "CompanyID";
                    
                    // Patients are displayed by LastName and keep PatientID as their value. Their
                    // rows stay in table order.
                    dv = dsSearch.DefaultViewManager.CreateDataView(dsSearch.Tables["PatientDetails"]);
                    listPatients.DataSource = dv;
                    listPatients.DisplayMember = "LastName";
                    listPatients.ValueMember = "PatientID";

                    // Jobs are displayed by CustomersJobRef, the same column that FindJobReference
                    // filters on.
                    dv = dsSearch.DefaultViewManager.CreateDataView(dsSearch.Tables["JobIndex"]);
                    listJobs.DataSource = dv;
                    listJobs.DisplayMember = "CustomersJobRef";
                    listJobs.ValueMember = "JobID";
                }
            }
        }


        /// <summary>
        /// Fill the combo box with all the search possibilities. Total of 10 except for 
        /// NoFilter.
        /// </summary>
        private void FillComboBox()
        {
            // Adds the ten search modes between BeginUpdate and EndUpdate, so the combo redraws
            // once. The order matters: index 0, OrderID, is the mode that DsDl selects first.
            cboSearchIn.BeginUpdate();

            // The label "ProductionID" maps to ProdSearch.OrderID, and the label "JobID" below
            // maps to ProdSearch.ProductionNumber. The handlers switch on the ProdSearch value,
            // not on the label.
            ComboBoxItem cbiOrderID = new ComboBoxItem(GetTrans(40009, "ProductionID"), ProdSearch.OrderID);
            cboSearchIn.Items.Add(cbiOrderID);

            ComboBoxItem cbiCustomerOrderRef = new ComboBoxItem(GetTrans(40016, "Order reference"), ProdSearch.OrderReference);
            cboSearchIn.Items.Add(cbiCustomerOrderRef);

            ComboBoxItem cbiJobID = new ComboBoxItem(GetTrans(40017, "JobID"), ProdSearch.ProductionNumber);
            cboSearchIn.Items.Add(cbiJobID);

            ComboBoxItem cbiCustomersJobRef = new ComboBoxItem(GetTrans(40011, "Job reference"), ProdSearch.JobReference);
            cboSearchIn.Items.Add(cbiCustomersJobRef);

            ComboBoxItem cbiCustomerNumber = new ComboBoxItem(GetTrans(40008, "Customer number"), ProdSearch.CustomerNumber);
            cboSearchIn.Items.Add(cbiCustomerNumber);

            ComboBoxItem cbiPatient = new ComboBoxItem(GetTrans(40010, "Last name (patient)"), ProdSearch.PatientName);
            cboSearchIn.Items.Add(cbiPatient);

            ComboBoxItem cbiPatientRef = new ComboBoxItem(GetTrans(40014, "Patient reference"), ProdSearch.PatReference);
            cboSearchIn.Items.Add(cbiPatientRef);

            ComboBoxItem cbiCompany = new ComboBoxItem(GetTrans(40005, "Company name"), ProdSearch.CompanyName);
            cboSearchIn.Items.Add(cbiCompany);

            ComboBoxItem cbiCity = new ComboBoxItem(GetTrans(40006, "City"), ProdSearch.City);
            cboSearchIn.Items.Add(cbiCity);

            ComboBoxItem cbiPostcode = new ComboBoxItem(GetTrans(40007, "Postcode"), ProdSearch.PostCode);
            cboSearchIn.Items.Add(cbiPostcode);

            // JobStatus, JobCreated and NoFilter are never added, so their cases in
            // textSearch_TextChanged cannot be reached from this combo.
            cboSearchIn.EndUpdate();
        }

        /// <summary>
        /// Get the translation object if it has been set. If not then return the default value.
        /// </summary>
        /// <param name="id">ID for translation.</param>
        /// <param name="defVal">Default value.</param>
        /// <returns>The translation or the default value.</returns>
        private string GetTrans(int id, string defVal)
        {
            // Falls back to defVal while no translation object is set, so FillComboBox still
            // produces readable entries.
            string retVal = defVal;
            if (patientTranslation != null)
                retVal = patientTranslation.GetTranslation(id, defVal);
            return retVal;
        }


        /// <summary>
        /// Based on the company item find the matching patient and then job items.
        /// </summary>
        private void FindPatientAndJob()
        {
            // An empty company list takes the else branch and empties patients and jobs. A
            // non-empty list with no selection leaves both lists unchanged.
            if (listCompanies.Items.Count > 0)
            {
                DataRowView crv = (DataRowView)listCompanies.SelectedItem;
                if (crv != null)
                {
                    DataView dv = null;
                    dv = (DataView)listPatients.DataSource;
                    // Narrows patients to the selected company. For example, a company with
                    // CompanyID 17 yields the filter CompanyID=17, which keeps only that company's
                    // patients.
                    dv.RowFilter = "CompanyID=" + crv["CompanyID"].ToString();
                    if (listPatients.Items.Count > 0)
                    {
                        // Once the handlers are attached, selecting the first patient raises
                        // listPatients_SelectedIndexChanged. In the company-based modes that
                        // handler runs FindJob and ShowOrderDetails, and the filter below then
                        // sets the same job filter again.
                        listPatients.SelectedIndex = 0;

                        DataRowView prv = (DataRowView)listPatients.SelectedItem;
                        if (prv != null)
                        {
                            dv = (DataView)listJobs.DataSource;
                            dv.RowFilter = "PatientID=" + prv["PatientID"].ToString();
                        }
                    }
                }
            }
            else
            {
                DataView dv = null;
                dv = (DataView)listPatients.DataSource;
                // These filters keep only rows whose ID is -2, which empties both lists unless
                // such a row exists.
                dv.RowFilter = "PatientID=-2";
                dv = (DataView)listJobs.DataSource;
                dv.RowFilter = "JobID=-2";
            }
        }

        /// <summary>
        /// Based on the patient item find the matching job items.
        /// </summary>
        private void FindJob()
        {
            // Used by the patient handler in company-based modes. There the company list stays as
            // it is, and only the jobs follow the chosen patient. With no patients, jobs are
            // emptied by the -2 filter.
            if (listPatients.Items.Count > 0)
            {
                DataRowView prv = (DataRowView)listPatients.SelectedItem;
                if (prv != null)
                {
                    DataView dv = null;
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "PatientID=" + prv["PatientID"].ToString();
                }
            }
            else
            {
                DataView dv = null;
                dv = (DataView)listJobs.DataSource;
                dv.RowFilter = "PatientID=-2";
            }
        }
		

        /// <summary>
        /// Based on the patient item find the matching compamy and job items.
        /// </summary>
        private void FindCompanyAndJob()
        {

            // Narrows companies to the one owning the selected patient and jobs to that patient's
            // jobs, without selecting anything itself. An empty patient list empties both other
            // lists.
            if (listPatients.Items.Count > 0)
            {
                DataRowView prv = (DataRowView)listPatients.SelectedItem;
                if (prv != null)
                {
                    DataView dv = null;
                    dv = (DataView)listCompanies.DataSource;
                    dv.RowFilter = "CompanyID=" + prv["CompanyID"].ToString();
                
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "PatientID=" + prv["PatientID"].ToString();
                }
            }
            else
            {
                DataView dv = null;
                dv = (DataView)listCompanies.DataSource;
                dv.RowFilter = "CompanyID=-2";
                dv = (DataView)listJobs.DataSource;
                dv.RowFilter = "PatientID=-2";
            }
        }



        /// <summary>
        /// Based on the job item find the matching patient and company items.
        /// </summary>
        private void FindPatientAndCompany()
        {
            // Walks upward from the selected job. Patients are filtered to the job's PatientID and
            // the first is selected; companies are then filtered to that patient's CompanyID and
            // the first is selected.
            if (listJobs.Items.Count > 0)
            {
                DataRowView jrv = (DataRowView)listJobs.SelectedItem;
                if (jrv != null)
                {
                    DataView dv = null;
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=" + jrv["PatientID"].ToString();
                    // The CompanyID is read from the first row of the filtered patient view
                    // (dv[0]), not from the list's selection.
                    if (dv.Count > 0)
                    {
                        // In the job-based modes the patient and company handlers fall through to
                        // their default branches, so these selections only refresh the detail
                        // view.
                        listPatients.SelectedIndex = 0;
                        
                        DataView cv = (DataView)listCompanies.DataSource;
                        cv.RowFilter = "CompanyID=" + ((DataRowView)dv[0])["CompanyID"].ToString();
                        if (cv.Count > 0)
                        {
                            listCompanies.SelectedIndex = 0;
                        }
                    }
                    
                }
            }
            else
            {
                // With no jobs, companies and patients are emptied by the -2 filters.
                DataView dv = null;
                dv = (DataView)listCompanies.DataSource;
                dv.RowFilter = "CompanyID=-2";
                dv = (DataView)listPatients.DataSource;
                dv.RowFilter = "PatientID=-2";
            }
        }


        /// <summary>
        /// Based on the production number (JobID) find the firsr matching job, the parent
        /// patient and the grand parent company.
        /// </summary>
        /// <param name="search">The JobID to search for.</param>
        private void FindProductionNumber(int search)
        {
            // search comes from ConvertToInt. Any value of 0 or less, including the -1 produced by
            // empty or non-numeric text, takes the else branch, which only clears the job filter.
            int srch = search;
            DataView dv = (DataView)listJobs.DataSource;
            if (srch > 0)
            {
                // Exact match on JobID. Typing 1, 12, 123 replaces the filter on each keystroke
                // with a new exact ID, so only the job whose JobID is 123 is left at the end.
                dv.RowFilter = "JobID = " + srch.ToString(CultureInfo.InvariantCulture);
                if (listJobs.Items.Count > 0)
                {
                    listJobs.SelectedIndex = 0;
                    // The handler is called directly, so the details refresh even if selecting
                    // index 0 raised no event. In ProductionNumber mode the handler only runs
                    // ShowOrderDetails.
                    listJobs_SelectedIndexChanged(this.listJobs, null);

                    DataRowView jrv = (DataRowView)listJobs.SelectedItem;
                    
                    // Patients and then companies are narrowed to the job's parents. The company's
                    // CompanyID is taken from the single filtered patient row.
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=" + jrv["PatientID"].ToString();
                    if (dv.Count > 0)
                    {
                        DataView cv = (DataView)listCompanies.DataSource;
                        cv.RowFilter = "CompanyID=" + ((DataRowView)dv[0])["CompanyID"].ToString();
                    }
                }
                else
                {
                    // No job has that ID. Companies are emptied, the job filter is switched to the
                    // -2 form, and the details are cleared.
                    dv = (DataView)listCompanies.DataSource;
                    dv.RowFilter = "CompanyID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                dv.RowFilter = string.Empty;
            }
        }


        /// <summary>
        /// Based on the production number (OrderID) find the firsr matching job, the parent
        /// patient and the grand parent company.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindOrderID(string search)
        {
            // Empty text resets through ClearOrderFilter. Any other text goes through
            // ConvertToInt, so text such as "x1" becomes -1 and the filter becomes OrderID = -1.
            if (search.Length > 0)
            {
                DataView dv = null;
                int srch = ConvertToInt(search);
                dv = (DataView)listJobs.DataSource;
                // An exact numeric match, not a LIKE, so "12" does not find OrderID 123.
                dv.RowFilter = "OrderID = " + srch.ToString(CultureInfo.InvariantCulture);
            
                if (listJobs.Items.Count > 0)
                {
                    // Reads the list's current selection after filtering instead of setting index
                    // 0. It then narrows patients to that job's patient and companies to that
                    // patient's company before the details refresh.
                    DataRowView jrv = (DataRowView)listJobs.SelectedItem;

                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=" + jrv["PatientID"].ToString();
                    if (listPatients.Items.Count > 0)
                    {
                        DataRowView prv = (DataRowView)listPatients.SelectedItem;

                        dv = (DataView)listCompanies.DataSource;
                        dv.RowFilter = "CompanyID=" + prv["CompanyID"].ToString();
                    }
                    this.ShowOrderDetails();
                
                }
                else
                {
                    // No matching job. Patients and companies are emptied and the details cleared;
                    // the job list is already empty from the filter above.
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=-2";
                    dv = (DataView)listCompanies.DataSource;
                    dv.RowFilter = "CompanyID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearOrderFilter();
            }
        }



        /// <summary>
        /// Based on the order reference (CustomerOrderRef) find the first matching job, the parent
        /// patient and the grand parent company.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindOrderReference(string search)
        {
            
            // Substring match on CustomerOrderRef. The escaped text is wrapped in * wildcards, so
            // "AB" becomes CustomerOrderRef LIKE '*AB*' and also matches "XABY". Empty text resets
            // through ClearOrderFilter.
            if (search.Length > 0)
            {
                DataView dv = null;
                dv = (DataView)listJobs.DataSource;
                dv.RowFilter = "CustomerOrderRef LIKE '*" + EscapeLikeValue(search) + "*'";
            
                if (listJobs.Items.Count > 0)
                {
                    DataRowView jrv = (DataRowView)listJobs.SelectedItem;

                    // Details are refreshed here, before the patient and company lists are
                    // narrowed below.
                    this.ShowOrderDetails();

                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=" + jrv["PatientID"].ToString();
                    if (listPatients.Items.Count > 0)
                    {
                        DataRowView prv = (DataRowView)listPatients.SelectedItem;

                        dv = (DataView)listCompanies.DataSource;
                        dv.RowFilter = "CompanyID=" + prv["CompanyID"].ToString();
                    }
                    
                }
                else
                {
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=-2";
                    dv = (DataView)listCompanies.DataSource;
                    dv.RowFilter = "CompanyID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearOrderFilter();
            }
            
        }
		
        /// <summary>
        /// Based on the job reference (CustomerJobRef) find the firsr matching job, the parent
        /// patient and the grand parent company.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindJobReference(string search)
        {
            // Follows the same steps as FindProductionNumber, but with a substring LIKE on
            // CustomersJobRef. Empty text only clears the job filter and leaves the other lists'
            // filters in place.
            DataView dv = (DataView)listJobs.DataSource;

            if (search.Length > 0)
            {
                dv.RowFilter = "CustomersJobRef LIKE '*" + EscapeLikeValue(search) + "*'";
                
                if (listJobs.Items.Count > 0)
                {
                    listJobs.SelectedIndex = 0;
                    // Calling the handler directly refreshes the details for the first match. In
                    // JobReference mode the handler does not cascade, so the parent lists are
                    // narrowed below.
                    listJobs_SelectedIndexChanged(this.listJobs, null);

                    DataRowView jrv = (DataRowView)listJobs.SelectedItem;

                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=" + jrv["PatientID"].ToString();
                    if (dv.Count > 0)
                    {
                        DataView cv = (DataView)listCompanies.DataSource;
                        cv.RowFilter = "CompanyID=" + ((DataRowView)dv[0])["CompanyID"].ToString();
                    }
                    this.ShowOrderDetails();
                    
                }
                else
                {
                    dv = (DataView)listCompanies.DataSource;
                    dv.RowFilter = "CompanyID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                dv.RowFilter = string.Empty;
            }

        }


        /// <summary>
        /// Based on the patient reference (InsuranceNumber) find the first matching patient 
        /// and the matching job and company.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindPatReference(string search)
        {
            // Patient-driven search on a substring of InsuranceNumber. If any patients remain,
            // FindCompanyAndJob narrows companies and jobs to the selected patient. Empty text
            // resets through ClearPatientFilter.
            DataView dv = (DataView)listPatients.DataSource;

            if (search.Length > 0)
            {
                dv.RowFilter = "InsuranceNumber LIKE '*" + EscapeLikeValue(search) + "*'";
                
                if (listPatients.Items.Count > 0)
                {
                    FindCompanyAndJob();
                }
                else
                {
                    // No patient matches. Companies and jobs are emptied by the -2 filters and the
                    // details cleared.
                    dv = (DataView)listCompanies.DataSource;
                    dv.RowFilter = "CompanyID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearPatientFilter();
            }
            
        }

        /// <summary>
        /// Based on the patient item find the matching job and company items.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindPatient(string search)
        {

            // Same flow as FindPatReference, but on LastName. For example "son" becomes LastName
            // LIKE '*son*'.
            DataView dv = (DataView)listPatients.DataSource;

            if (search.Length > 0)
            {
                dv.RowFilter = "LastName LIKE '*" + EscapeLikeValue(search) + "*'";
                
                if (listPatients.Items.Count > 0)
                {
                    FindCompanyAndJob();
                }
                else
                {
                    dv = (DataView)listCompanies.DataSource;
                    dv.RowFilter = "CompanyID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearPatientFilter();
            }

            
        }


        /// <summary>
        /// Based on the company city find the first matching company and the matching 
        /// patient and job.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindCity(string search)
        {
            // Company-driven search on a substring of City. When companies match,
            // FindPatientAndJob selects the first patient of the selected company and filters jobs
            // to that patient, then the details refresh.
            DataView dv = (DataView)listCompanies.DataSource;
            
            if (search.Length > 0)
            {
                dv.RowFilter = "City LIKE '*" + EscapeLikeValue(search) + "*'";
                
                if (listCompanies.Items.Count > 0)
                {
                    FindPatientAndJob();
                    this.ShowOrderDetails();
                }
                else
                {
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearCompanyFilter();
            }

        }

        /// <summary>
        /// Based on the company postcode find the first matching company and the matching 
        /// patient and job.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindPostCode(string search)
        {
            // Same flow as FindCity on PostCode. The pattern is a substring match, so "12" matches
            // any postcode that contains 12.
            DataView dv = (DataView)listCompanies.DataSource;
            
            if (search.Length > 0)
            {
                dv.RowFilter = "PostCode LIKE '*" + EscapeLikeValue(search) + "*'";
                
                if (listCompanies.Items.Count > 0)
                {
                    FindPatientAndJob();
                    this.ShowOrderDetails();
                }
                else
                {
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearCompanyFilter();
            }

        }

        /// <summary>
        /// Based on the company customer number find the first matching company and the matching 
        /// patient and job.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindCustomerNumber(string search)
        {

            // Company-driven search on a substring of CustomerNumber.
            DataView dv = (DataView)listCompanies.DataSource;
            
            if (search.Length > 0)
            {
                dv.RowFilter = "CustomerNumber LIKE '*" + EscapeLikeValue(search) + "*'";
                
                if (listCompanies.Items.Count > 0)
                {
                    // Calls the company handler directly with null arguments. In CustomerNumber
                    // mode it runs FindPatientAndJob and ShowOrderDetails, the same steps the
                    // other company searches call explicitly.
                    listCompanies_SelectedIndexChanged(null, null);
                }
                else
                {
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearCompanyFilter();
            }

        }

        /// <summary>
        /// Based on the company name find the first matching company and the matching 
        /// patient and job.
        /// </summary>
        /// <param name="search">The text to search for.</param>
        private void FindCompany(string search)
        {
            // Company-driven search on a substring of CompanyName. The company view keeps its
            // CompanyName sort, so matches stay in alphabetical order.
            DataView dv = (DataView)listCompanies.DataSource;

            if (search.Length > 0)
            {
                dv.RowFilter = "CompanyName LIKE '*" + EscapeLikeValue(search) + "*'";
                
                if (listCompanies.Items.Count > 0)
                {
                    FindPatientAndJob();
                    this.ShowOrderDetails();
                }
                else
                {
                    dv = (DataView)listPatients.DataSource;
                    dv.RowFilter = "PatientID=-2";
                    dv = (DataView)listJobs.DataSource;
                    dv.RowFilter = "JobID=-2";
                    this.lvwJobInfo.Items.Clear();
                }
            }
            else
            {
                ClearCompanyFilter();
            }


        }
      
        /// <summary>
        /// Clear the filter for the companies and also the other listboxes.
        /// </summary>
        private void ClearCompanyFilter()
        {
            // If the box held text, emptying it raises TextChanged. That calls the current mode's
            // Find method with an empty string, which reaches this reset path again before the
            // steps below run.
            this.textSearch.Text = string.Empty;
            ClearAllFilters();
            // Once all filters are off, the first company is selected and patients and jobs are
            // narrowed to it. After a reset only the company list shows every row.
            if (listCompanies.Items.Count > 0)
            {
                this.listCompanies.SelectedIndex = 0;
                FindPatientAndJob();
                ShowOrderDetails();
            }
        }

        /// <summary>
        /// Clears the filter for the orders and all the parent listboxes.
        /// </summary>
        private void ClearOrderFilter()
        {
            // Resets from the job side. After clearing every filter it selects the first job and
            // narrows patients and companies to that job's parents, so afterwards only the job
            // list shows every row.
            this.textSearch.Text = string.Empty;
            ClearAllFilters();
            if (listJobs.Items.Count > 0)
            {
                this.listJobs.SelectedIndex = 0;
                FindPatientAndCompany();
                ShowOrderDetails();
            }
        }

        /// <summary>
        /// Clears the filter for the jobs and all the parent listboxes.
        /// </summary>
        private void ClearJobFilter()
        {
            // Performs the same steps as ClearOrderFilter. cboSearchIn_SelectedIndexChanged uses
            // it for the JobReference and ProductionNumber modes.
            this.textSearch.Text = string.Empty;
            ClearAllFilters();
            if (listJobs.Items.Count > 0)
            {
                this.listJobs.SelectedIndex = 0;
                FindPatientAndCompany();
                ShowOrderDetails();
            }
        }

        /// <summary>
        /// Clears the filter for the patients and it's parent company.
        /// </summary>
        private void ClearPatientFilter()
        {
            // Resets from the patient side. The first patient is selected, and FindCompanyAndJob
            // narrows companies and jobs to that patient.
            this.textSearch.Text = string.Empty;
            ClearAllFilters();
            if (listPatients.Items.Count > 0)
            {
                this.listPatients.SelectedIndex = 0;
                FindCompanyAndJob();
                ShowOrderDetails();
            }
        }

        /// <summary>
        /// Clear all filters.
        /// </summary>
        private void ClearAllFilters()
        {
            // Uses as instead of a cast, so a list without a DataView is skipped. A RowFilter is
            // assigned only when it is non-empty, which leaves unfiltered views untouched.
            DataView dv = listCompanies.DataSource as DataView;
            if (dv != null && dv.RowFilter.Length > 0)
                dv.RowFilter = string.Empty;

            dv = listPatients.DataSource as DataView;
            if (dv != null && dv.RowFilter.Length > 0)
                dv.RowFilter = string.Empty;

            dv = listJobs.DataSource as DataView;
            if (dv != null && dv.RowFilter.Length > 0)
            {
                dv.RowFilter = string.Empty;
                // The job list is the only one refreshed explicitly after its filter is lifted.
                this.listJobs.Refresh();
            }
            // The detail view is always emptied here. Callers refill it through ShowOrderDetails
            // when a row is selected afterwards.
            this.lvwJobInfo.Items.Clear();
        }


        /// <summary>
        /// Event handler called when the company selection is changed.
        /// </summary>
        /// <param name="sender">The sender object (the company list).</param>
        /// <param name="e">The event arguments (not used).</param>
        private void listCompanies_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
            // find the matching patient and job/order items
            ComboBoxItem cbi = (ComboBoxItem)cboSearchIn.SelectedItem;
            if (cbi != null)
            {			
                // Only the four company-driven modes cascade down from the company.
                // FindPatientAndJob selects the first patient, which in turn raises the patient
                // handler. In every other mode a company selection only refreshes the details.
                switch (cbi.Search)
                {
                    case ProdSearch.CustomerNumber:
                        FindPatientAndJob();
                        break;
                    case ProdSearch.CompanyName:
                        FindPatientAndJob();
                        break;
                    case ProdSearch.PostCode:
                        FindPatientAndJob();
                        break;
                    case ProdSearch.City:
                        FindPatientAndJob();
                        break;
                    default:
                        break;
                }
            }
            
            // show the order details if available
            ShowOrderDetails();

        }

        /// <summary>
        /// Event handler called when the patient selection is changed.
        /// </summary>
        /// <param name="sender">The sender object (the patient list).</param>
        /// <param name="e">The event arguments (not used).</param>
        private void listPatients_SelectedIndexChanged(object sender, System.EventArgs e)
        {			
            // find the parent company and matching job
            ComboBoxItem cbi = (ComboBoxItem)cboSearchIn.SelectedItem;
            if (cbi != null)
            {			
                // Patient-driven modes move both ways, so the company and the jobs follow the
                // patient. Company-driven modes re-filter only the jobs, leaving the company list
                // as it is. Job-driven modes only refresh the details.
                switch (cbi.Search)
                {
                    case ProdSearch.PatientName:
                        FindCompanyAndJob();
                        break;
                    case ProdSearch.PatReference:
                        FindCompanyAndJob();
                        break;
                    case ProdSearch.CustomerNumber:
                        FindJob();
                        break;
                    case ProdSearch.CompanyName:
                        FindJob();
                        break;
                    case ProdSearch.PostCode:
                        FindJob();
                        break;
                    case ProdSearch.City:
                        FindJob();
                        break;
                    default:
                        break;
                }
            }

            // show the order details if available
            ShowOrderDetails();

        }

        /// <summary>
        /// Event handler called when the order selection is changed.
        /// </summary>
        /// <param name="sender">The sender object (the order list).</param>
        /// <param name="e">The event arguments (not used).</param>
        private void listJobs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // find the parent patient and company
            ComboBoxItem cbi = (ComboBoxItem)cboSearchIn.SelectedItem;
            if (cbi != null)
            {			
                // Only the two order modes walk upward to the patient and company. In
                // ProductionNumber and JobReference modes the Find methods narrow the parents
                // themselves, and this handler only refreshes the details.
                switch (cbi.Search)
                {
                    case ProdSearch.OrderReference:
                        FindPatientAndCompany();
                        break;
                    case ProdSearch.OrderID:
                        FindPatientAndCompany();
                        break;
                    default:
                        break;
                }
            }

            // show the order details if available
            ShowOrderDetails();
        }

        /// <summary>
        /// Show the details about an order.
        /// </summary>
        private void ShowOrderDetails()
        {
            // Rebuilds the detail view from scratch: six job fields first, then the customer
            // number, city and postcode of the selected company, then the selected patient's
            // reference. With no job selected the view stays empty.
            this.lvwJobInfo.Items.Clear();
            if (this.listJobs.SelectedIndex >= 0)
            {
                // The as cast yields null for an item that is not a row, which skips every field.
                // patientTranslation is dereferenced directly below, so it has to be set by this
                // point.
                DataRowView drv = this.listJobs.SelectedItem as DataRowView;
                if (drv != null)
                {
                    // show what we have found
                    string trans = patientTranslation.GetTranslation(40009, "Produktionsnummer");
                    // The translation IDs 40009 and 40016 are also used for the matching combo
                    // entries in FillComboBox, so a field and its search mode share the same
                    // label.
                    AddListViewItem(trans, drv["OrderID"]);

                    trans = patientTranslation.GetTranslation(40016, "Order Reference");
                    AddListViewItem(trans, drv["CustomerOrderRef"]);
                                    
                    trans = patientTranslation.GetTranslation(40012, "Erstellungsdatum");
                    AddListViewItem(trans, drv["DateCreated"]);

                    trans = patientTranslation.GetTranslation(40013, "Speicherdatum");
                    AddListViewItem(trans, drv["DateSaved"]);

                    trans = patientTranslation.GetTranslation(14000, "Aufgabentyp");
                    AddListViewItem(trans, drv["JobType"]);

                    trans = patientTranslation.GetTranslation(21110, "Notiz");
                    AddListViewItem(trans, drv["Notes"]);

                    // show the company details
                    if (this.listCompanies.SelectedIndex >= 0)
                    {
                        // Company fields are added only when the company list holds a selected
                        // DataRowView. They show whatever company the cascade left selected.
                        if (this.listCompanies.SelectedItem is DataRowView)
                        {
                            DataRowView crv = (DataRowView)this.listCompanies.SelectedItem;
                            
                            trans = patientTranslation.GetTranslation(11101, "Customer Number");
                            AddListViewItem(trans, crv["CustomerNumber"]);

                            trans = patientTranslation.GetTranslation(30003, "City");
                            AddListViewItem(trans, crv["City"]);

                            trans = patientTranslation.GetTranslation(40007, "Postcode");
                            AddListViewItem(trans, crv["PostCode"]);
                        }
                    }
                    
                    // show the patient reference
                    if (this.listPatients.SelectedIndex >= 0)
                    {
                        // The patient reference is added only when a patient row is selected. It
                        // reads the same InsuranceNumber column that FindPatReference searches.
                        if (this.listPatients.SelectedItem is DataRowView)
                        {
                            DataRowView prv = (DataRowView)this.listPatients.SelectedItem;

                            trans = patientTranslation.GetTranslation(40014, "Patient reference");
                            AddListViewItem(trans, prv["InsuranceNumber"]);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Event handler called when the text has been changed.
        /// </summary>
        /// <param name="sender">The text box</param>
        /// <param name="e">The event arguments.</param>
        private void textSearch_TextChanged(object sender, System.EventArgs e)
        {
            // Runs on every edit of the search box, including the programmatic clears in the
            // Clear*Filter methods, and passes the text to the Find method for the current mode.
            TextBox tb = (TextBox)sender;
            ComboBoxItem cbi = (ComboBoxItem)cboSearchIn.SelectedItem;

            if (cbi != null)
            {			
                switch (cbi.Search)
                {
                    case ProdSearch.PostCode :
                        FindPostCode(tb.Text);
                        break;
                    case ProdSearch.City :
                        FindCity(tb.Text);
                        break;
                    case ProdSearch.CompanyName :
                        FindCompany(tb.Text);
                        break;
                    case ProdSearch.CustomerNumber :
                        FindCustomerNumber(tb.Text);
                        break;
                    case ProdSearch.ProductionNumber :
                        // ProductionNumber converts the text here, so FindProductionNumber
                        // receives -1 for empty or non-numeric text and clears the job filter.
                        FindProductionNumber(ConvertToInt(tb.Text));
                        break;
                    case ProdSearch.JobReference :
                        FindJobReference(tb.Text);
                        break;
                    case ProdSearch.OrderReference :
                        FindOrderReference(tb.Text);
                        break;
                    case ProdSearch.PatientName :
                        FindPatient(tb.Text);
                        break;
                    case ProdSearch.PatReference :
                        FindPatReference(tb.Text);
                        break;
                    case ProdSearch.OrderID :
                        FindOrderID(tb.Text);
                        break;
                    // These three modes are never added by FillComboBox and do nothing here.
                    case ProdSearch.JobStatus :
                        break;
                    case ProdSearch.JobCreated :
                        break;
                    case ProdSearch.NoFilter :
                        break;
                    default :
                        break;

                }
            }
        }

        /// <summary>
        /// Event handler for the combo box near the top containing all
        /// the fileds to search in.
        /// </summary>
        /// <param name="sender">The combo box.</param>
        /// <param name="e">The event arguments.</param>
        private void cboSearchIn_SelectedIndexChanged(object sender, System.EventArgs e)
        {
 
            // get the selected item and see if we need to set the color for one 
            // list box different than the other two.

            ComboBoxItem cbi = (ComboBoxItem)cboSearchIn.SelectedItem;
            // Every branch gives all three lists the same FilterBoxBack colour. The branches
            // differ only in the reset they run: company modes use ClearCompanyFilter,
            // ProductionNumber and JobReference use ClearJobFilter, patient modes use
            // ClearPatientFilter, and OrderID and OrderReference use ClearOrderFilter.
            if (cbi != null)
            {			
                switch (cbi.Search)
                {
                    case ProdSearch.OrderID :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        // Each reset empties the search box, so switching mode always starts from
                        // an empty search. The first run of this case comes from the DsDl setter,
                        // before the list handlers are attached.
                        ClearOrderFilter();
                        break;
                    case ProdSearch.CompanyName :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearCompanyFilter();
                        break;
                    case ProdSearch.City :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearCompanyFilter();
                        break;
                    case ProdSearch.PostCode :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearCompanyFilter();
                        break;
                    case ProdSearch.CustomerNumber :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearCompanyFilter();
                        break;
                    case ProdSearch.JobReference :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearJobFilter();
                        break;
                    case ProdSearch.ProductionNumber :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearJobFilter();
                        break;
                    case ProdSearch.PatientName :
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearPatientFilter();
                        break;
                    case ProdSearch.PatReference :
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearPatientFilter();
                        break;
                    case ProdSearch.OrderReference :
                        this.listCompanies.BackColor          = OBColor.FilterBoxBack;
                        this.listPatients.BackColor           = OBColor.FilterBoxBack;
                        this.listJobs.BackColor               = OBColor.FilterBoxBack;
                        ClearOrderFilter();
                        break;
                }
            }

        }		

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.lblSearch = new System.Windows.Forms.Label();
            this.textSearch = new System.Windows.Forms.TextBox();
            this.cboSearchIn = new System.Windows.Forms.ComboBox();
            this.lblSearchIn = new System.Windows.Forms.Label();
            this.listCompanies = new System.Windows.Forms.ListBox();
            this.listPatients = new System.Windows.Forms.ListBox();
            this.listJobs = new System.Windows.Forms.ListBox();
            this.lvwJobInfo = new System.Windows.Forms.ListView();
            this.chdField = new System.Windows.Forms.ColumnHeader();
            this.chdValue = new System.Windows.Forms.ColumnHeader();
            this.lblCompanies = new System.Windows.Forms.Label();
            this.lblPatients = new System.Windows.Forms.Label();
            this.lblJobs = new System.Windows.Forms.Label();
            this.lblSelectedJob = new System.Windows.Forms.Label();
            this.chkOpenJob = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(345, 483);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(164, 27);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(520, 483);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(164, 27);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "cancel";
            // 
            // lblSearch
            // 
            this.lblSearch.Location = new System.Drawing.Point(12, 21);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(113, 14);
            this.lblSearch.TabIndex = 2;
            this.lblSearch.Text = "search string:";
            this.lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textSearch
            // 
            this.textSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textSearch.Location = new System.Drawing.Point(144, 18);
            this.textSearch.Name = "textSearch";
            this.textSearch.Size = new System.Drawing.Size(540, 20);
            this.textSearch.TabIndex = 3;
            this.textSearch.TextChanged += new System.EventHandler(this.textSearch_TextChanged);
            // 
            // cboSearchIn
            // 
            this.cboSearchIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchIn.Location = new System.Drawing.Point(144, 48);
            this.cboSearchIn.MaxDropDownItems = 10;
            this.cboSearchIn.Name = "cboSearchIn";
            this.cboSearchIn.Size = new System.Drawing.Size(540, 21);
            this.cboSearchIn.TabIndex = 4;
            this.cboSearchIn.SelectedIndexChanged += new System.EventHandler(this.cboSearchIn_SelectedIndexChanged);
            // 
            // lblSearchIn
            // 
            this.lblSearchIn.Location = new System.Drawing.Point(12, 51);
            this.lblSearchIn.Name = "lblSearchIn";
            this.lblSearchIn.Size = new System.Drawing.Size(113, 13);
            this.lblSearchIn.TabIndex = 5;
            this.lblSearchIn.Text = "what:";
            this.lblSearchIn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listCompanies
            // 
            this.listCompanies.Location = new System.Drawing.Point(16, 107);
            this.listCompanies.Name = "listCompanies";
            this.listCompanies.Size = new System.Drawing.Size(202, 173);
            this.listCompanies.TabIndex = 6;
            // 
            // listPatients
            // 
            this.listPatients.Location = new System.Drawing.Point(249, 107);
            this.listPatients.Name = "listPatients";
            this.listPatients.Size = new System.Drawing.Size(202, 173);
            this.listPatients.TabIndex = 7;
            // 
            // listJobs
            // 
            this.listJobs.Location = new System.Drawing.Point(482, 107);
            this.listJobs.Name = "listJobs";
            this.listJobs.Size = new System.Drawing.Size(202, 173);
            this.listJobs.TabIndex = 8;
            // 
            // lvwJobInfo
            // 
            this.lvwJobInfo.BackColor = System.Drawing.SystemColors.Window;
            this.lvwJobInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                          this.chdField,
                                                                                          this.chdValue});
            this.lvwJobInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvwJobInfo.Location = new System.Drawing.Point(16, 313);
            this.lvwJobInfo.Name = "lvwJobInfo";
            this.lvwJobInfo.Size = new System.Drawing.Size(669, 113);
            this.lvwJobInfo.TabIndex = 9;
            this.lvwJobInfo.UseCompatibleStateImageBehavior = false;
            this.lvwJobInfo.View = System.Windows.Forms.View.Details;
            // 
            // chdField
            // 
            this.chdField.Text = "Field";
            this.chdField.Width = 150;
            // 
            // chdValue
            // 
            this.chdValue.Text = "Value";
            this.chdValue.Width = 300;
            // 
            // lblCompanies
            // 
            this.lblCompanies.Location = new System.Drawing.Point(16, 90);
            this.lblCompanies.Name = "lblCompanies";
            this.lblCompanies.Size = new System.Drawing.Size(196, 12);
            this.lblCompanies.TabIndex = 10;
            this.lblCompanies.Text = "Companies";
            // 
            // lblPatients
            // 
            this.lblPatients.Location = new System.Drawing.Point(248, 90);
            this.lblPatients.Name = "lblPatients";
            this.lblPatients.Size = new System.Drawing.Size(196, 12);
            this.lblPatients.TabIndex = 11;
            this.lblPatients.Text = "Patients";
            // 
            // lblJobs
            // 
            this.lblJobs.Location = new System.Drawing.Point(481, 90);
            this.lblJobs.Name = "lblJobs";
            this.lblJobs.Size = new System.Drawing.Size(196, 12);
            this.lblJobs.TabIndex = 12;
            this.lblJobs.Text = "Jobs";
            // 
            // lblSelectedJob
            // 
            this.lblSelectedJob.Location = new System.Drawing.Point(16, 296);
            this.lblSelectedJob.Name = "lblSelectedJob";
            this.lblSelectedJob.Size = new System.Drawing.Size(196, 12);
            this.lblSelectedJob.TabIndex = 13;
            this.lblSelectedJob.Text = "selected job";
            // 
            // chkOpenJob
            // 
            this.chkOpenJob.Location = new System.Drawing.Point(19, 447);
            this.chkOpenJob.Name = "chkOpenJob";
            this.chkOpenJob.Size = new System.Drawing.Size(260, 17);
            this.chkOpenJob.TabIndex = 14;
            this.chkOpenJob.Text = "open job after pressing ok";
            // 
            // ProductionSearch
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(694, 523);
            this.Controls.Add(this.chkOpenJob);
            this.Controls.Add(this.lblSelectedJob);
            this.Controls.Add(this.lblJobs);
            this.Controls.Add(this.lblPatients);
            this.Controls.Add(this.lblCompanies);
            this.Controls.Add(this.lvwJobInfo);
            this.Controls.Add(this.listJobs);
            this.Controls.Add(this.listPatients);
            this.Controls.Add(this.listCompanies);
            this.Controls.Add(this.lblSearchIn);
            this.Controls.Add(this.cboSearchIn);
            this.Controls.Add(this.textSearch);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ProductionSearch";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProductionSearch";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
