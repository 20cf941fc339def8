using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Forms;

using SysFormat = System.Globalization;
 
namespace MELTAZA.ELNOREN.Forms.Controls
{
    public class CompanyDetailsControl : UserControl
    {
        private bool countryChanged;

        /// <summary>
        /// Checks whether the country changed on the address tab.
        /// This is acomplished by always storing the country when
        /// the address component is loaded. When the tabcontrol
        /// is activated again this value is compared to the
        /// country value stored in the address component.
        /// </summary>
        public bool AddressCountryChanged
        {
            get
            {
                return countryChanged;
            }
        }
        
        /// <summary>
        /// Conditional validation status
        /// </summary>
        private bool companyTabValidationRequired = true;

        /// <summary>
        /// Checks if saving Company tab should validate the data
        /// </summary>
        [Browsable(true)]
        [Description("Set this to true when the company details shall be validated.")]
        [DefaultValue(true)]
        public bool CompanyTabValidationRequired
        {
            get
            {
                return companyTabValidationRequired;
            }
            set
            {
                companyTabValidationRequired = value;
            }
        }

        /// <summary>
        /// Gets the company details taken from the controls or sets
        /// the company details and fills the controls with them.
        /// </summary>
        public MELTAZA.ELNOREN.DataLayer.ICompanyDetails CompanyDetails
        {
            get
            {
                // Reading this property writes the control values into the stored details object,
                // so the object itself is changed.
                GetCompanyDetails();
                return companyDetails;
            }
            set
            {
                // The fill reads addresses through the data layer when no address is given, so set
                // AlveRix before assigning this.
                companyDetails = value;
                FillCompanyDetails();
            }
        }

        /// <summary>
        /// Data layer.
        /// </summary>
        public MELTAZA.ELNOREN.DataLayer.IAlveRix AlveRix
        {
            get
            {
                return alveRix;
            }
            set
            {
                alveRix = value;
            }
        }

        /// <summary>
        /// Translation object. Setting it translates the controls.
        /// </summary>
        public MELTAZA.ELNOREN.Data.OBTranslation Translation
        {
            get
            {
                return obTranslation;
            }
            set
            {
                obTranslation = value;
                // The controls are translated as soon as the object is set. That includes the
                // address control, which must already exist.
                TranslateUI();
            }
        }

        /// <summary>
        /// Holds information about the chosen (new) home company.
        /// </summary>
        public event EventHandler<CompanyChoiceEventArgs> ChangeHomeCompany;

        public event CountryChangedEventHandler CountryChanged;

        private Button buttonChangeHomeCompany;

        /// <summary>
        /// Searches for a higher status in a validation message.
        /// </summary>
        /// <param name="newStatus">Status that shall possibly replace the current status.</param>
        /// <param name="currentStatus">Current status.</param>
        /// <returns>The higher level of status.</returns>
        private static ValidStatus GetoverallStatus(ValidStatus newStatus, ValidStatus currentStatus)
        {
            // A higher enum value counts as more severe. The result is the larger of the two
            // values.
            if (newStatus > currentStatus)
            {
                return newStatus;
            }
            else
            {
                return currentStatus;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private MELTAZA.ELNOREN.DataLayer.ICompanyDetails companyDetails;
        private MELTAZA.ELNOREN.DataLayer.IAlveRix alveRix;
        private OBAddress obAddressCompany;

        private MELTAZA.ELNOREN.Data.OBTranslation obTranslation = null;
        
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="myCompanyDetails">Company info that shall be updated.</param>
        /// <param name="alveRix">Data layer.</param>
        /// <param name="obTranslation">Translation object.</param>
        public CompanyDetailsControl(MELTAZA.ELNOREN.DataLayer.ICompanyDetails myCompanyDetails, MELTAZA.ELNOREN.DataLayer.IAlveRix alveRix, MELTAZA.ELNOREN.Data.OBTranslation obTranslation) : this()
        {
            // If any argument is null, the control keeps its designer defaults and no company data
            // is loaded.
            if (myCompanyDetails != null && alveRix != null && obTranslation != null)
            {
                this.obTranslation = obTranslation;
                companyDetails = myCompanyDetails;
                // This is the only place oldCountryID is set. Assigning CompanyDetails later does
                // not change it.
                oldCountryID = companyDetails.CountryID;
                this.alveRix = alveRix;

                // This runs before the fill and turns every required flag off on the current
                // address control. The fill then turns back on address, city, country,
                // county/state, zip and email, so phone, mobile and fax stay optional.
                InitAddressControl();
                FillCompanyDetails();
                TranslateUI();                
            }
        }

        /// <summary>
        /// Class constructor for an empty company detail control.
        /// </summary>
        public CompanyDetailsControl()
        {            
            InitializeComponent();

            MELTAZA.CI.OBLayout.ActivateXPStyle(this);
        }

        /// <summary>
        /// Notifies clients that the user wants to choose a new home company.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void buttonChangeHomeCompany_Click(object sender, EventArgs e)
        {
            // The current details and address are passed with the dialog flag set. Handlers
            // receive both through the event arguments.
            CompanyChoiceEventArgs choice = new CompanyChoiceEventArgs(companyDetails, obAddressCompany.Address);
            choice.ShowHomeCompanyDialog = true;
            OnChangeHomeCompany(choice);
        }

        /// <summary>
        /// Changes the visibility of the label textBoxBusinessUnitID and textBoxBusinessUnitID.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void checkBoxBusinessUnitID_CheckedChanged(object sender, EventArgs e)
        {
            // Label and text box always share the check box's state, since the validation reads
            // the text box's visibility.
            textBoxBusinessUnitID.Visible = checkBoxBusinessUnitID.Checked;
            labelBusinessUnitID.Visible = checkBoxBusinessUnitID.Checked;
        }

        /// <summary>
        /// Validates all relevant control values.
        /// </summary>
        /// <param name="controls">The invalid elements found.</param>
        /// <returns>The valid status.</returns>
        private ValidStatus ControlValuesValid(MELTAZA.ELNOREN.Forms.IInvalidElementCollection controls)
        {
            // This is the enum's default value (0), which GetoverallStatus treats as the lowest
            // status.
            ValidStatus status = new ValidStatus();
            
            // All three validators always run, with no early exit, so every invalid field is added
            // to the collection.
            status = GetoverallStatus(ValidateCompanyName(controls), status);
            status = GetoverallStatus(ValidateCustomerNumber(controls), status);
            status = GetoverallStatus(ValidateBusinessUnitID(controls), status);

            return status;
        }

        /// <summary>
        /// Fills the controls with the appropriate company details
        /// taken from the data layer.
        /// </summary>
        private void FillCompanyDetails()
        {
            FillCompanyDetails(null);
        }

        /// <summary>
        /// Fills the controls with the appropriate company details
        /// taken from the data layer.
        /// </summary>
        private void FillCompanyDetails(MELTAZA.ELNOREN.Data.IAddressDetails address)
        {
            FillCompanyDetails(address, false);
        }


        /// <summary>
        /// Fills the controls with the appropriate company details
        /// taken from the data layer.
        /// </summary>
        /// <param name="address">The address that shall be filled in.</param>
        /// <param name="preserveCompanySection">If true the section with the companie's
        /// name, customer number etc. shall be preserved.</param>
        private void FillCompanyDetails(MELTAZA.ELNOREN.Data.IAddressDetails address, bool preserveCompanySection)
        {
            if (companyDetails != null)
            {
                if (!preserveCompanySection)
                {
                    // BusinessUnitID must not be null here. Changing Checked raises
                    // CheckedChanged, which shows or hides the unit ID fields. That visibility
                    // decides whether ValidateBusinessUnitID checks the field.
                    if (!companyDetails.BusinessUnitID.Equals(System.String.Empty))
                    {
                        textBoxBusinessUnitID.Text = companyDetails.BusinessUnitID;
                        checkBoxBusinessUnitID.Checked = true;
                    }
                    else
                    {
                        checkBoxBusinessUnitID.Checked = false;
                    }

                    textBoxCompanyName.Text = companyDetails.CompanyName;
                    textBoxCustomerNumber.Text = companyDetails.CustomerNumber;
                }
                
                // this will activate a different address control if the countryID changes
                // all the events will be reconnected as well
                obAddressCompany = OBAddressLoader.ReplaceAddressControl(groupBoxAddress, obAddressCompany, companyDetails.CountryID);
                // ReplaceAddressControl may return a different instance, so the handler and the
                // label layout are applied to whatever it returns.
                obAddressCompany.CountryChanged += new CountryChangedEventHandler(obAddressCompany_CountryChanged);
                obAddressCompany.LabelsAboveText = false;
                
                // translate the newly created address control (if there is one)
                TranslateAddressControl();

                // the address is required
                RequiredCompanyDetails();

                // The address component has two address properties, one of which
                // loads a new address if more than one is applicable.
                if (address == null)
                {
                    MELTAZA.ELNOREN.Data.IAddressDetails[] addresses = alveRix.AddressGet(companyDetails);
                    // A stored address is used only when exactly one exists. A null result, zero
                    // addresses or several addresses all lead to a new address.
                    if (addresses != null && addresses.Length == 1)
                    {
                        obAddressCompany.Address = addresses[0];
                    }
                    else
                    {
                        // must create new address
                        obAddressCompany.Address = alveRix.AddressNew();
                        // A new address gets type 2; a stored address keeps its own type.
                        obAddressCompany.Address.AddressType = 2;
                    }
                }
                else
                {
                    obAddressCompany.Address = address;
                }

                // fill in the default country if the address doesn't have one
                if (obAddressCompany.Address.Country == System.String.Empty)
                {
                    // Only an empty string matches here, so a null Country is left unchanged.
                    obAddressCompany.Address.Country = companyDetails.CountryID;
                }
            }
        }

        /// <summary>
        /// Gets the company information from the controls.
        /// </summary>
        private void GetCompanyDetails()
        {
            if (companyDetails != null)
            {
                companyDetails.BusinessUnitID = textBoxBusinessUnitID.Text;
                companyDetails.CompanyName = textBoxCompanyName.Text;
                companyDetails.CustomerNumber = textBoxCustomerNumber.Text;
                if (obAddressCompany != null)
                {
                    // The country is taken from the address, so a country picked in the address
                    // control reaches the company details.
                    companyDetails.CountryID = obAddressCompany.Address.Country;
                }
            }
        }

        /// <summary>
        /// Returns a translation of a string or the string identifier if there is nothing to translate with.
        /// </summary>
        /// <param name="id">String identifier.</param>
        /// <returns>Translation.</returns>
        private string GetTranslation(int id)
        {
            // Without a translation object, the id itself is shown, e.g. 11100 gives "#11100".
            string result = "#" + id.ToString();
            if (obTranslation != null)
            {
                result = obTranslation.GetTranslation(id);
            }

            return result;
        }


        /// <summary>
        /// Returns a translation of a string or the string identifier
        /// if there is nothing to translate with.
        /// </summary>
        /// <param name="id">String identifier.</param>
        /// <param name="defaultText">Text to display if there is no translation.</param>
        /// <returns></returns>
        private string GetTranslation(int id, string defaultText)
        {
            // Without a translation object, the id and default are shown, e.g. "#11022 Change the
            // home company".
            string result = "#" + id.ToString() + " " + defaultText;
            if (obTranslation != null)
            {
                result = obTranslation.GetTranslation(id, defaultText);
            }

            return result;
        }

        /// <summary>
        /// Initializes the address control with the default values.
        /// </summary>
        private void InitAddressControl()
        {
            if (obAddressCompany != null)
            {
                obAddressCompany.CountryID = companyDetails.CountryID;
                obAddressCompany.Options.RequiredAddress = false;
                obAddressCompany.Options.RequiredCity = false;
                obAddressCompany.Options.RequiredCountry = false;
                obAddressCompany.Options.RequiredZip = false;
                obAddressCompany.Options.RequiredCountyState = false;
                obAddressCompany.Options.RequiredPhone = false;
                obAddressCompany.Options.RequiredMobile = false;
                obAddressCompany.Options.RequiredFax = false;
                obAddressCompany.Options.RequiredEmail = false;
            }
        }

        /// <summary>
        /// This is the event that is called when the user changes the country.  We need to update
        /// the form with the data.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void obAddressCompany_CountryChanged(object sender, CountryChangedEventArgs e)
        {
            // update the country ID
            if (companyDetails.CountryID != e.CountryID)
            {
                // The ID is updated before the refill. If the refill raises CountryChanged again
                // with the same ID, it stops at the check above. Passing true keeps the typed
                // name, number and unit ID, and keeps the current address.
                companyDetails.CountryID = e.CountryID;
                FillCompanyDetails(obAddressCompany.Address, true);

                OnCountryChanged(e);
                obAddressCompany.SetFocusToCountry();

                // comparison to old CountryID takes place
                if (String.Compare(oldCountryID, companyDetails.CountryID, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    // This is compared case-insensitively with the country captured in the
                    // constructor. Once set, it stays true for the life of the control, even if
                    // the user picks the original country again.
                    countryChanged = true;
                }
            }
        }

        /// <summary>
        /// The queue that notifies clients that the user has chosen a new home company.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        private void OnChangeHomeCompany(CompanyChoiceEventArgs e)
        {
            // Nothing happens if no handler is attached.
            if (ChangeHomeCompany != null)
            {
                ChangeHomeCompany(this, e);
            }
        }

        /// <summary>
        /// The queue that notifies clients that the user has chosen a new country.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        private void OnCountryChanged(CountryChangedEventArgs e)
        {
            // Nothing happens if no handler is attached.
            if (CountryChanged != null)
            {
                CountryChanged(this, e);
            }
        }

        /// <summary>
        /// Tells company details control to inform us when the validation
        /// check fails. 
        /// </summary>
        private void RequiredCompanyDetails()
        {
            if (obAddressCompany != null)
            {
                obAddressCompany.Options.RequiredAddress = true;
                obAddressCompany.Options.RequiredCity = true;
                obAddressCompany.Options.RequiredCountry = true;
                obAddressCompany.Options.RequiredCountyState = true;
                obAddressCompany.Options.RequiredZip = true;
                obAddressCompany.Options.RequiredEmail = true;

                // Both controls are refreshed so the changed required flags show at once.
                obAddressCompany.Refresh();
                this.Refresh();
            }
        }

        /// <summary>
        /// If the current user has the administrator's role,
        /// show the control that enables him to change the
        /// home company.
        /// </summary>
        private void ShowChangeHomeCompanyButton()
        {
            if (SecurityFnc.CurrentUserIsAdmin())
            {
                textBoxCompanyName.Width = textBoxCompanyName.Width - buttonChangeHomeCompany.Width - 5;
                buttonChangeHomeCompany.Top = textBoxCompanyName.Top;
                buttonChangeHomeCompany.Visible = true;
            }
        }

        /// <summary>
        /// Translates the text in the address control.
        /// </summary>
        private void TranslateAddressControl()
        {
            // label translations
            obAddressCompany.Translation.LabelAddress = GetTranslation(30001);
            // Label ids are 3000x, required ids 3010x and error ids 3020x. Each field keeps the
            // same last digit in all three: address 1, zip 2, city 3, country 4.
            obAddressCompany.Translation.LabelCity = GetTranslation(30003);
            obAddressCompany.Translation.LabelCountry = GetTranslation(30004);
            obAddressCompany.Translation.LabelPhone = GetTranslation(30005);
            obAddressCompany.Translation.LabelMobile = GetTranslation(30006);
            obAddressCompany.Translation.LabelFax = GetTranslation(30007);
            obAddressCompany.Translation.LabelEmail = GetTranslation(30008);
            obAddressCompany.Translation.LabelZip = GetTranslation(30002);
            obAddressCompany.Translation.LabelCountyState = GetTranslation(30009);

            // error translations
            obAddressCompany.Translation.ErrorAddress = GetTranslation(30201);
            obAddressCompany.Translation.ErrorCity = GetTranslation(30203);
            obAddressCompany.Translation.ErrorCountry = GetTranslation(30204);
            obAddressCompany.Translation.ErrorPhone = GetTranslation(30205);
            obAddressCompany.Translation.ErrorMobile = GetTranslation(30206);
            obAddressCompany.Translation.ErrorFax = GetTranslation(30207);
            obAddressCompany.Translation.ErrorEmail = GetTranslation(30208);
            obAddressCompany.Translation.ErrorZip = GetTranslation(30202);
            obAddressCompany.Translation.ErrorCountyState = GetTranslation(30209);

            // required translations
            obAddressCompany.Translation.RequiredAddress = GetTranslation(30101);
            obAddressCompany.Translation.RequiredCity = GetTranslation(30103);
            obAddressCompany.Translation.RequiredCountry = GetTranslation(30104);
            obAddressCompany.Translation.RequiredPhone = GetTranslation(30105);
            obAddressCompany.Translation.RequiredMobile = GetTranslation(30106);
            obAddressCompany.Translation.RequiredFax = GetTranslation(30107);
            obAddressCompany.Translation.RequiredEmail = GetTranslation(30108);
            obAddressCompany.Translation.RequiredZip = GetTranslation(30102);
            obAddressCompany.Translation.RequiredCountyState = GetTranslation(30109);

            // This refreshes and re-lays out the control so the new texts take effect.
            obAddressCompany.Refresh();
            obAddressCompany.UpdateLayout();
        }

        /// <summary>
        /// Translates the static text in the controls.
        /// </summary>
        private void TranslateUI()
        {
            labelCompanyName.Text = GetTranslation(11100);
            labelCustomerNumber.Text = GetTranslation(11101);
            checkBoxBusinessUnitID.Text = GetTranslation(11102);
            labelBusinessUnitID.Text = GetTranslation(11103);

            // tooltip
            ttCompanyDetails.SetToolTip(buttonChangeHomeCompany, GetTranslation(11022, "Change the home company"));

            // The address control is translated too, so setting Translation updates both sections.
            TranslateAddressControl();
        }

        /// <summary>
        /// Validates the business unit ID.
        /// </summary>
        /// <param name="controls">The control collection that will
        /// hold independent errors.</param>
        /// <returns>The validation status.</returns>
        private ValidStatus ValidateBusinessUnitID(MELTAZA.ELNOREN.Forms.IInvalidElementCollection controls)
        {
            ValidStatus status = new ValidStatus();

            // The unit ID is required only while its text box is shown, which follows the check
            // box.
            if (textBoxBusinessUnitID.Visible && textBoxBusinessUnitID.Text.Trim().Length < 1)
            {
                controls.AddInvalidElement(textBoxBusinessUnitID, GetTranslation(11104));
                status = ValidStatus.CriticalError;
            }

            return status;
        }

        /// <summary>
        /// Validates the company name.
        /// </summary>
        /// <param name="controls">The control collection that will
        /// hold independent errors.</param>
        /// <returns>The validation status.</returns>
        private ValidStatus ValidateCompanyName(MELTAZA.ELNOREN.Forms.IInvalidElementCollection controls)
        {
            ValidStatus status = new ValidStatus();

            // At least two characters are needed after trimming. For example, " A " trims to "A"
            // and fails.
            if (textBoxCompanyName.Text.Trim().Length < 2)
            {
                controls.AddInvalidElement(textBoxCompanyName, GetTranslation(11105));
                status = ValidStatus.CriticalError;
            }

            return status;
        }

        /// <summary>
        /// Validates the customer number.
        /// </summary>
        /// <param name="controls">The control collection that will
        /// hold independent errors.</param>
        /// <returns>The validation status.</returns>
        private ValidStatus ValidateCustomerNumber(MELTAZA.ELNOREN.Forms.IInvalidElementCollection controls)
        {
            ValidStatus status = new ValidStatus();

            // The trimmed length must be 5 to 8 characters. For example, "1234" and "123456789"
            // fail and "12345" passes. The characters themselves are not checked.
            if (textBoxCustomerNumber.Text.Trim().Length < 5 || textBoxCustomerNumber.Text.Trim().Length > 8)
            {
                controls.AddInvalidElement(textBoxCustomerNumber, GetTranslation(11106));
                status = ValidStatus.CriticalError;
            }

            return status;
        }

        /// <summary>
        /// Validates the control's current values.
        /// </summary>
        /// <returns>Collection of invalid elements.</returns>
        public IInvalidElementCollection CompanyDetailsControlValid()
        {
            IInvalidElementCollection invalidElements = new InvalidElements();

            ControlValuesValid(invalidElements);
            // Company checks and address checks add to the same collection, so one message lists
            // every problem.
            obAddressCompany.ControlValuesValid(invalidElements);

            return invalidElements;
        }

        /// <summary>
        /// Saves the company details entered by the user.
        /// </summary>
        /// <returns>True if save successful and the view shall be closed.</returns>
        public bool SaveCompanyDetails()
        {
            bool saveSuccessful = false;

            // When this is false, the details are written with no checks at all.
            if (CompanyTabValidationRequired)
            {
                // Validate the entries and write the company details to the database.
                MELTAZA.ELNOREN.Forms.IInvalidElementCollection invalidElements = CompanyDetailsControlValid();
                // Only an empty collection allows the write. Otherwise the combined message is
                // shown and the method returns false.
                if (invalidElements.Count == 0)
                {
                    saveSuccessful = CompanyDetailsWriteDatabase(saveSuccessful);
                }
                else
                {
                    MessageBox.Show(this, invalidElements.ValidationMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Write the company details to the database without validation.
                saveSuccessful = CompanyDetailsWriteDatabase(saveSuccessful);
            }

            return saveSuccessful;
        }


        /// <summary>
        /// Writes valid company details to the database
        /// </summary>
        /// <param name="saveSuccessful">initial value for save operation result</param>
        /// <returns>true if details could be saved</returns>
        private bool CompanyDetailsWriteDatabase(bool saveSuccessful)
        {
            // Write the entries to database.
            bool success = saveSuccessful;
            // Control values are copied into companyDetails first, so the write uses what is
            // currently on screen.
            GetCompanyDetails();
            try
            {
                // The first attempt passes false. Only a DBConcurrencyException leads to the
                // question below; any other exception reaches the caller.
                alveRix.CompanyAdd(companyDetails, obAddressCompany.Address, false);
                success = true;
            }
            catch (System.Data.DBConcurrencyException)
            {
                // Concurrency violation detected
                DialogResult result = MessageBox.Show(this, GetTranslation(16003), Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
                // Cancel is the default button, so pressing Enter cancels. Yes repeats the write
                // with the last argument set to true. No returns true without a second write, so
                // the caller treats the save as finished. Cancel, or any other result, returns
                // false. An exception from the second write reaches the caller.
                switch (result)
                {
                    case DialogResult.Yes:
                        alveRix.CompanyAdd(companyDetails, obAddressCompany.Address, true);
                        success = true;
                        break;
                    case DialogResult.No:
                        success = true;
                        break;
                    case DialogResult.Cancel:
                    default:
                        success = false;
                        break;
                }
            }

            return success;
        }


        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Saves the old CountryID in reference to comparison,
        /// in case the Address tab is activated and the field country,
        /// but a new country is not selected.
        /// </summary>
        private string oldCountryID;

        private System.Windows.Forms.CheckBox checkBoxBusinessUnitID;
        private System.Windows.Forms.GroupBox groupBoxCompanyDetails;
        private System.Windows.Forms.GroupBox groupBoxAddress;
        private System.Windows.Forms.Label labelCustomerNumber;
        private System.Windows.Forms.Label labelCompanyName;
        private System.Windows.Forms.Label labelBusinessUnitID;
        private System.Windows.Forms.Label labelRequiredCustomerNumber;
        private System.Windows.Forms.Label labelRequiredCompanyName;
        private System.Windows.Forms.TextBox textBoxCustomerNumber;
        private System.Windows.Forms.TextBox textBoxCompanyName;
        private System.Windows.Forms.ToolTip ttCompanyDetails;
        private System.Windows.Forms.TextBox textBoxBusinessUnitID;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            OBAddress.AddressOptions addressOptions3 = new OBAddress.AddressOptions();
            OBAddress.AddressTranslation addressTranslation3 = new OBAddress.AddressTranslation();
            this.groupBoxCompanyDetails = new System.Windows.Forms.GroupBox();
            this.buttonChangeHomeCompany = new System.Windows.Forms.Button();
            this.labelRequiredCompanyName = new System.Windows.Forms.Label();
            this.checkBoxBusinessUnitID = new System.Windows.Forms.CheckBox();
            this.textBoxCustomerNumber = new System.Windows.Forms.TextBox();
            this.textBoxCompanyName = new System.Windows.Forms.TextBox();
            this.labelCustomerNumber = new System.Windows.Forms.Label();
            this.labelCompanyName = new System.Windows.Forms.Label();
            this.textBoxBusinessUnitID = new System.Windows.Forms.TextBox();
            this.labelBusinessUnitID = new System.Windows.Forms.Label();
            this.labelRequiredCustomerNumber = new System.Windows.Forms.Label();
            this.groupBoxAddress = new System.Windows.Forms.GroupBox();
            this.obAddressCompany = new OBAddress();
            this.ttCompanyDetails = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxCompanyDetails.SuspendLayout();
            this.groupBoxAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCompanyDetails
            // 
            this.groupBoxCompanyDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCompanyDetails.Controls.Add(this.buttonChangeHomeCompany);
            this.groupBoxCompanyDetails.Controls.Add(this.labelRequiredCompanyName);
            this.groupBoxCompanyDetails.Controls.Add(this.checkBoxBusinessUnitID);
            this.groupBoxCompanyDetails.Controls.Add(this.textBoxCustomerNumber);
            this.groupBoxCompanyDetails.Controls.Add(this.textBoxCompanyName);
            this.groupBoxCompanyDetails.Controls.Add(this.labelCustomerNumber);
            this.groupBoxCompanyDetails.Controls.Add(this.labelCompanyName);
            this.groupBoxCompanyDetails.Controls.Add(this.textBoxBusinessUnitID);
            this.groupBoxCompanyDetails.Controls.Add(this.labelBusinessUnitID);
            this.groupBoxCompanyDetails.Controls.Add(this.labelRequiredCustomerNumber);
            this.groupBoxCompanyDetails.Location = new System.Drawing.Point(0, 0);
            this.groupBoxCompanyDetails.Name = "groupBoxCompanyDetails";
            this.groupBoxCompanyDetails.Size = new System.Drawing.Size(317, 136);
            this.groupBoxCompanyDetails.TabIndex = 0;
            this.groupBoxCompanyDetails.TabStop = false;
            // 
            // buttonChangeHomeCompany
            // 
            this.buttonChangeHomeCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChangeHomeCompany.Location = new System.Drawing.Point(276, 17);
            this.buttonChangeHomeCompany.Name = "buttonChangeHomeCompany";
            this.buttonChangeHomeCompany.Size = new System.Drawing.Size(33, 20);
            this.buttonChangeHomeCompany.TabIndex = 6;
            this.buttonChangeHomeCompany.Text = "...";
            this.ttCompanyDetails.SetToolTip(this.buttonChangeHomeCompany, "Change the home company");
            this.buttonChangeHomeCompany.UseVisualStyleBackColor = true;
            this.buttonChangeHomeCompany.Visible = false;
            this.buttonChangeHomeCompany.Click += new System.EventHandler(this.buttonChangeHomeCompany_Click);
            // 
            // labelRequiredCompanyName
            // 
            this.labelRequiredCompanyName.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredCompanyName.Location = new System.Drawing.Point(122, 16);
            this.labelRequiredCompanyName.Name = "labelRequiredCompanyName";
            this.labelRequiredCompanyName.Size = new System.Drawing.Size(8, 23);
            this.labelRequiredCompanyName.TabIndex = 5;
            this.labelRequiredCompanyName.Text = "*";
            // 
            // checkBoxBusinessUnitID
            // 
            this.checkBoxBusinessUnitID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxBusinessUnitID.Location = new System.Drawing.Point(136, 64);
            this.checkBoxBusinessUnitID.Name = "checkBoxBusinessUnitID";
            this.checkBoxBusinessUnitID.Size = new System.Drawing.Size(173, 40);
            this.checkBoxBusinessUnitID.TabIndex = 2;
            this.checkBoxBusinessUnitID.Text = "One Customer number for all";
            this.checkBoxBusinessUnitID.CheckedChanged += new System.EventHandler(this.checkBoxBusinessUnitID_CheckedChanged);
            // 
            // textBoxCustomerNumber
            // 
            this.textBoxCustomerNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCustomerNumber.Location = new System.Drawing.Point(136, 40);
            this.textBoxCustomerNumber.Name = "textBoxCustomerNumber";
            this.textBoxCustomerNumber.Size = new System.Drawing.Size(173, 20);
            this.textBoxCustomerNumber.TabIndex = 1;
            // 
            // textBoxCompanyName
            // 
            this.textBoxCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCompanyName.Location = new System.Drawing.Point(136, 16);
            this.textBoxCompanyName.Name = "textBoxCompanyName";
            this.textBoxCompanyName.Size = new System.Drawing.Size(173, 20);
            this.textBoxCompanyName.TabIndex = 0;
            // 
            // labelCustomerNumber
            // 
            this.labelCustomerNumber.Location = new System.Drawing.Point(8, 40);
            this.labelCustomerNumber.Name = "labelCustomerNumber";
            this.labelCustomerNumber.Size = new System.Drawing.Size(112, 23);
            this.labelCustomerNumber.TabIndex = 1;
            this.labelCustomerNumber.Text = "CustomerNumber";
            this.labelCustomerNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Location = new System.Drawing.Point(8, 16);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(112, 23);
            this.labelCompanyName.TabIndex = 0;
            this.labelCompanyName.Text = "CompanyName";
            this.labelCompanyName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxBusinessUnitID
            // 
            this.textBoxBusinessUnitID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBusinessUnitID.Location = new System.Drawing.Point(136, 104);
            this.textBoxBusinessUnitID.Name = "textBoxBusinessUnitID";
            this.textBoxBusinessUnitID.Size = new System.Drawing.Size(173, 20);
            this.textBoxBusinessUnitID.TabIndex = 3;
            this.textBoxBusinessUnitID.Visible = false;
            // 
            // labelBusinessUnitID
            // 
            this.labelBusinessUnitID.Location = new System.Drawing.Point(3, 102);
            this.labelBusinessUnitID.Name = "labelBusinessUnitID";
            this.labelBusinessUnitID.Size = new System.Drawing.Size(130, 24);
            this.labelBusinessUnitID.TabIndex = 1;
            this.labelBusinessUnitID.Text = "BusinessUnitID";
            this.labelBusinessUnitID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelBusinessUnitID.Visible = false;
            // 
            // labelRequiredCustomerNumber
            // 
            this.labelRequiredCustomerNumber.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredCustomerNumber.Location = new System.Drawing.Point(122, 40);
            this.labelRequiredCustomerNumber.Name = "labelRequiredCustomerNumber";
            this.labelRequiredCustomerNumber.Size = new System.Drawing.Size(8, 23);
            this.labelRequiredCustomerNumber.TabIndex = 2;
            this.labelRequiredCustomerNumber.Text = "*";
            // 
            // groupBoxAddress
            // 
            this.groupBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAddress.Controls.Add(this.obAddressCompany);
            this.groupBoxAddress.Location = new System.Drawing.Point(0, 136);
            this.groupBoxAddress.Name = "groupBoxAddress";
            this.groupBoxAddress.Size = new System.Drawing.Size(317, 203);
            this.groupBoxAddress.TabIndex = 1;
            this.groupBoxAddress.TabStop = false;
            // 
            // obAddressCompany
            // 
            this.obAddressCompany.Address = null;
            this.obAddressCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.obAddressCompany.CountryID = "";
            this.obAddressCompany.LabelsAboveText = false;
            this.obAddressCompany.Location = new System.Drawing.Point(3, 16);
            this.obAddressCompany.Name = "obAddressCompany";
            addressOptions3.MaxLengthAddress = 100;
            addressOptions3.MaxLengthCity = 100;
            addressOptions3.MaxLengthCountyState = 100;
            addressOptions3.MaxLengthEmail = 100;
            addressOptions3.MaxLengthFax = 100;
            addressOptions3.MaxLengthMobile = 100;
            addressOptions3.MaxLengthPhone = 100;
            addressOptions3.MaxLengthZip = 100;
            addressOptions3.RequiredAddress = true;
            addressOptions3.RequiredCity = true;
            addressOptions3.RequiredCountry = true;
            addressOptions3.RequiredCountyState = true;
            addressOptions3.RequiredEmail = true;
            addressOptions3.RequiredFax = true;
            addressOptions3.RequiredMobile = true;
            addressOptions3.RequiredPhone = true;
            addressOptions3.RequiredZip = true;
            this.obAddressCompany.Options = addressOptions3;
            this.obAddressCompany.Size = new System.Drawing.Size(308, 180);
            this.obAddressCompany.TabIndex = 0;
            addressTranslation3.ErrorAddress = "Please enter a valid address";
            addressTranslation3.ErrorCity = "Please enter a valid city";
            addressTranslation3.ErrorCountry = "Please select a country";
            addressTranslation3.ErrorCountyState = "Please enter a valid county/ state";
            addressTranslation3.ErrorEmail = "Please enter a valid email address";
            addressTranslation3.ErrorFax = "Please enter a valid fax number";
            addressTranslation3.ErrorMobile = "Please enter a valid mobile number";
            addressTranslation3.ErrorPhone = "Please enter a valid phone number";
            addressTranslation3.ErrorStringLength = "The max length for this field is %characters%!";
            addressTranslation3.ErrorZip = "Please enter a valid zip code";
            addressTranslation3.LabelAddress = "Address";
            addressTranslation3.LabelCity = "City";
            addressTranslation3.LabelCountry = "Country";
            addressTranslation3.LabelCountyState = "County/ State";
            addressTranslation3.LabelEmail = "Email";
            addressTranslation3.LabelFax = "Fax";
            addressTranslation3.LabelMobile = "Mobile";
            addressTranslation3.LabelPhone = "Phone";
            addressTranslation3.LabelZip = "Zip";
            addressTranslation3.RequiredAddress = "An address is required";
            addressTranslation3.RequiredCity = "A city is required";
            addressTranslation3.RequiredCountry = "A country is required";
            addressTranslation3.RequiredCountyState = "A county/ state is required";
            addressTranslation3.RequiredEmail = "An Email address is required";
            addressTranslation3.RequiredFax = "A fax number is required";
            addressTranslation3.RequiredMobile = "A mobile number is required";
            addressTranslation3.RequiredPhone = "A phone number is required";
            addressTranslation3.RequiredZip = "A zip code is required";
            this.obAddressCompany.Translation = addressTranslation3;
            this.obAddressCompany.CountryChanged += new CountryChangedEventHandler(this.obAddressCompany_CountryChanged);
            // 
            // CompanyDetailsControl
            // 
            this.Controls.Add(this.groupBoxAddress);
            this.Controls.Add(this.groupBoxCompanyDetails);
            this.Name = "CompanyDetailsControl";
            this.Size = new System.Drawing.Size(317, 346);
            this.groupBoxCompanyDetails.ResumeLayout(false);
            this.groupBoxCompanyDetails.PerformLayout();
            this.groupBoxAddress.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
