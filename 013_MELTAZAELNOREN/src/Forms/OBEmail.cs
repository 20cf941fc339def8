/*
 * A WinForms user control that shows and edits per-job-type order settings: alias, address, CC
 * alias, CC address, order confirmation and email-or-fax delivery, plus a MAPI or non-MAPI choice.
 * The host sets JobTypeSummaryTexts, HomeCompany, Translation and SoftwareEdition, then calls
 * InitEmail, which lists the orderable job type groups and selects the first one. Selecting a
 * group raises GetCountrySettings with fresh CountrySettingsEventArgs for the host to fill. Those
 * args are kept in textBoxEmailAddress.Tag and copied into the fields. Before switching groups,
 * toggling Edit, or changing the confirmation or fax choice, CountrySettingsSave writes the field
 * values back into the kept ProductionInfo and raises SaveCountrySettings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// This is the email pane used in MACS and MILAB.
    /// The control is responsible for saving emailAlias and emailAddress and keeps 
    /// them up to date at all times. Enabling and disabling of the address fields
    /// is toggled with the Edit button.
    /// The control has the following items as output:
    /// SettingsChangedByUser , true if some settings has been changed
    /// MapiUsed , true if MAPI is in use
    /// </summary>
	public class OBEmail : System.Windows.Forms.UserControl
	{

        /// <summary>
        /// Job type groups supplied by the host; ShowAvailableJobTypes casts every element to
        /// JobTypeGroup and lists only the orderable ones.
        /// </summary>
        private System.Collections.ArrayList jobTypeSummaryTexts;
        private SoftwareEdition swEdition;
        private OBTranslation emailTranslation;
        private ICompanyDetails homeCompany;
        /// <summary>
        /// Set when the user enters edit mode or clicks a MAPI radio button; cleared only by the
        /// default button or by the property setter.
        /// </summary>
        private bool settingsChangedByUser;
        private System.IO.DirectoryInfo obRootDir;

        private System.Windows.Forms.Button buttonEditAddress;
        private System.Windows.Forms.Button buttonDefaultAddress;
        private System.Windows.Forms.CheckBox checkBoxConfirmation;
        private System.Windows.Forms.ComboBox comboBoxEditor;
        private System.Windows.Forms.GroupBox groupBoxSettings;
        private System.Windows.Forms.GroupBox groupBoxEmail;
        private System.Windows.Forms.Label labelSelectDesigner;
        private System.Windows.Forms.Label labelEmailAlias;
        private System.Windows.Forms.Label labelEmailAddress;
        private System.Windows.Forms.Label labelCCAlias;
        private System.Windows.Forms.Label labelCCEmail;
        private System.Windows.Forms.Label labelConfirmationOfOrder;
        private System.Windows.Forms.Label labelSentBy;
        private System.Windows.Forms.RadioButton radioButtonMapi;
        private System.Windows.Forms.RadioButton radioButtonNonMapi;
        private System.Windows.Forms.RadioButton radioButtonEmail;
        private System.Windows.Forms.RadioButton radioButtonFax;
        private System.Windows.Forms.TextBox textBoxEmailAlias;
        private System.Windows.Forms.TextBox textBoxEmailAddress;
        private System.Windows.Forms.TextBox textBoxCCAlias;
        private System.Windows.Forms.TextBox textBoxCCAddress;

		private System.ComponentModel.Container components = null;
		
        public OBEmail()
        {
            InitializeComponent();
            swEdition = SoftwareEdition.MkPlus;
            // The text boxes start enabled, so this toggle leaves the fields disabled; the save
            // inside it does nothing because the Tag still holds the designer string.
            DisableEnableEmail();
            SwEditionDependend();
            ApplyCI();
        }

        /// <summary>
        /// Reading this property has a side effect: when the flag is true, the current field values
        /// are saved through SaveCountrySettings before it is returned.
        /// </summary>
        public bool SettingsChangedByUser
        {
            get
            {
                if (settingsChangedByUser) 
                    CountrySettingsSave();

                return settingsChangedByUser;
            }
            set 
            {
                settingsChangedByUser = value;
            }
        }

        public bool MapiUsed
        {
            get
            {
                return radioButtonMapi.Checked; 
            }
            // Setting false checks the non-MAPI button, so the two buttons never both stay checked
            // after a programmatic set.
            set
            {
                radioButtonMapi.Checked = value;
                radioButtonNonMapi.Checked = !radioButtonMapi.Checked;
            }
        }

        public System.Collections.ArrayList JobTypeSummaryTexts
        {
            set { jobTypeSummaryTexts = value; }
            get { return jobTypeSummaryTexts; }
        }

        public SoftwareEdition SoftwareEdition
        {
            // Re-applies the edition-dependent visibility on every set, so the edition can change
            // after construction.
            set 
            { 
                swEdition = value; 
                SwEditionDependend();
            }
            get { return swEdition; }
        }

        public OBTranslation Translation
        {
            set
            {
                // A null translation leaves the current texts unchanged.
                emailTranslation = value;
                if (emailTranslation != null) 
                    TranslateUI();
            }
            get { return emailTranslation; }
        }

        public ICompanyDetails HomeCompany
        {
            set { homeCompany = value; }
            get { return homeCompany; }
        }

        public System.IO.DirectoryInfo OBRootDir
        {
            set { obRootDir = value; }
            get { return obRootDir; }
        }

        public event EventHandler<CountrySettingsEventArgs> GetCountrySettings;
        public event EventHandler<CountrySettingsEventArgs> SaveCountrySettings;

        /// <summary>
        /// Ordinal, case-insensitive equality; for example "True" and "true" match, and two nulls
        /// compare as equal.
        /// </summary>
        private static bool StrEq(string s1, string s2)
        {
            bool b = false ;
            if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
                b = true;
            return b ;
        }

        private void ApplyCI()
        {
            this.Font = OBFont.Standard;
        }

        /// <summary>
        /// Asks the host to reload defaults with ClearUserSettings set, then rebuilds the list from
        /// scratch.
        /// </summary>
        private void buttonDefaultAddress_Click(object sender, System.EventArgs e)
        {
            CountrySettingsEventArgs args = new CountrySettingsEventArgs();
            args.ClearUserSettings = true;
            OnGetCountrySettings(this, args);
            // Clearing the Tag first stops the reload triggered by InitEmail from saving the
            // edited values over the defaults, because CountrySettingsSave finds no args.
            textBoxEmailAddress.Tag = null;
            InitEmail();
            DisableEnableEmail(false);
            settingsChangedByUser = false;
        }

        private void buttonEditAddress_Click(object sender, System.EventArgs e)
        {
            DisableEnableEmail();
        }

        /// <summary>
        /// Saves only while the box is enabled (edit mode), so checking it programmatically with
        /// the fields locked does not raise a save.
        /// </summary>
        private void checkBoxConfirmation_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            if (cb.Enabled)
                CountrySettingsSave();
        }

        private void comboBoxEditor_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // The save runs before the new group is shown, so it writes the fields into the
            // previously selected group's args, which are still in the Tag.
            ComboBox cbo = sender as ComboBox;
            if (cbo != null)
            {
                CountrySettingsSave();
                if (cbo.SelectedItem != null)
                    ShowEmailSettings((IJobTypeGroup)cbo.SelectedItem);
            }
        }

        /// <summary>
        /// Does nothing until a group has been shown; before that the Tag holds the designer string
        /// "emailAddress", which is not CountrySettingsEventArgs.
        /// </summary>
        private void CountrySettingsSave()
        {
            CountrySettingsEventArgs args = textBoxEmailAddress.Tag as CountrySettingsEventArgs;
            if (args != null)
            {
                GetUserEmailSettings(args.ProdInf);
                OnSaveCountrySettings(this, args);
            }
        }

        /// <summary>
        /// Toggles edit mode, saving first so that values typed while editing are written back when
        /// the fields are locked again; entering edit mode marks the settings as changed.
        /// </summary>
        private void DisableEnableEmail()
        {
            CountrySettingsSave();
            DisableEnableEmail(!textBoxEmailAddress.Enabled);
            if (textBoxEmailAddress.Enabled)
                settingsChangedByUser = true;
        }

        private void DisableEnableEmail(bool status)
        {
            textBoxEmailAddress.Enabled = status;
            textBoxEmailAlias.Enabled = status;
            textBoxCCAddress.Enabled = status;
            textBoxCCAlias.Enabled = status;
            checkBoxConfirmation.Enabled = status;
        }

        /// <summary>
        /// The control's current text is passed as the fallback, so a missing translation keeps the
        /// designer text.
        /// </summary>
        private void GetTranslation(int id, Control ctrl)
        {
            if (emailTranslation != null)
                ctrl.Text = emailTranslation.GetTranslation(id, ctrl.Text);
        }

        /// <summary>
        /// Copies the fields into the given ProductionInfo, with Overwrite set to true during the
        /// assignments and false afterwards.
        /// </summary>
        private void GetUserEmailSettings(ProductionInfo productionInfo)
        {
            productionInfo.Overwrite = true;
            productionInfo.EmailAlias = textBoxEmailAlias.Text;
            productionInfo.EmailAddress = textBoxEmailAddress.Text;
            productionInfo.EmailAddressCC = textBoxCCAddress.Text;
            productionInfo.EmailAliasCC = textBoxCCAlias.Text;
            // bool.ToString gives "True" or "False", while the fax flag is written as "true" or
            // "false"; StrEq reads both back because it ignores case.
            productionInfo.OrderConfirmation = checkBoxConfirmation.Checked.ToString();
            if (radioButtonFax.Checked)
                productionInfo.SendOrderAsFax = "true";
            else
                productionInfo.SendOrderAsFax = "false";
            productionInfo.Overwrite = false;
        }

        private void OnGetCountrySettings(object sender, CountrySettingsEventArgs e)
        {
            if (GetCountrySettings != null)
                GetCountrySettings(sender, e);
        }

        private void OnSaveCountrySettings(object sender, CountrySettingsEventArgs e)
        {
            if (SaveCountrySettings != null)
                SaveCountrySettings(sender, e);
        }

        private void radioButtonMapi_Click(object sender, System.EventArgs e)
        {
            settingsChangedByUser = true;
        }

        /// <summary>
        /// Email and Fax form one radio pair, so this fires when either side is selected; it saves
        /// only when the buttons are enabled, that is when fax is allowed.
        /// </summary>
        private void radioButtonEmail_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Enabled)
                CountrySettingsSave();
        }

        private void radioButtonFax_Click(object sender, System.EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Enabled)
                CountrySettingsSave();
        }

        /// <summary>
        /// Builds the lookup keys for job type, country and deliverables, and relies on a
        /// GetCountrySettings handler to fill productionInfo. With no handler, the fields show the
        /// defaults of a new ProductionInfo.
        /// </summary>
        private void RetrieveCountrySetting(string jobType, string countryID, DeliverablesType deliverables)
        {
            SupportAddress supportAddress = new SupportAddress();
            supportAddress.JobType = jobType;
            supportAddress.CountryID = countryID;
            supportAddress.Deliverables = deliverables;

            ProductionInfo productionInfo = new ProductionInfo();
            productionInfo.JobType = jobType;
            productionInfo.CountryID = countryID;
            productionInfo.Deliverables = deliverables;

            CountrySettingsEventArgs e = new CountrySettingsEventArgs(jobType, countryID, deliverables, productionInfo, supportAddress);
            OnGetCountrySettings(this, e);

            ShowEmailSettings(e);
        }

        private void ShowAvailableJobTypes()
        {
            // add only the job types that can be ordered
            comboBoxEditor.SuspendLayout();
            // Clearing leaves SelectedIndex at -1, so setting it to 0 below counts as a change
            // whenever a listed group exists.
            comboBoxEditor.Items.Clear();
            comboBoxEditor.DataSource = null;
            if (jobTypeSummaryTexts != null && jobTypeSummaryTexts.Count > 0)
            {
                foreach (MELTAZA.ELNOREN.DataLayer.JobTypeGroup jtg in jobTypeSummaryTexts)
                {
                    if (jtg.Orderable)
                        comboBoxEditor.Items.Add(jtg);
                }
            }
            comboBoxEditor.ResumeLayout();
            if (comboBoxEditor.Items.Count > 0)
            {
                // On the first run the handler is not attached yet, so it is called directly; on
                // later runs the index change can also raise it, which repeats the lookup for the
                // first group.
                comboBoxEditor.SelectedIndex = 0 ;
                this.comboBoxEditor_SelectedIndexChanged(comboBoxEditor, null);
            }
            // Removing before adding keeps exactly one subscription, however many times InitEmail
            // runs.
            comboBoxEditor.SelectedIndexChanged -= new EventHandler(this.comboBoxEditor_SelectedIndexChanged);
            comboBoxEditor.SelectedIndexChanged += new EventHandler(this.comboBoxEditor_SelectedIndexChanged);
        }

        private void ShowEmailSettings(IJobTypeGroup jobTypeGroup)
        {

            string jobTypeName = string.Empty;
            // A null group does nothing. HomeCompany must be set before a named group is shown,
            // because CountryID is read from it without a check.
            if (jobTypeGroup != null)
            {
                jobTypeName = jobTypeGroup.JobTypeName;
                // A group with DeliverablesType.unknown is looked up as DigitalAndPrint. An empty job
                // type name skips the lookup, and the fields keep the previous values.
                DeliverablesType deliverables = jobTypeGroup.DeliverablesType == DeliverablesType.unknown ? 
                                                    DeliverablesType.DigitalAndPrint : 
                                                    jobTypeGroup.DeliverablesType;
                if (jobTypeName.Length > 0)
                    RetrieveCountrySetting(jobTypeName, homeCompany.CountryID, deliverables);
            }
        }

        private void ShowEmailSettings(CountrySettingsEventArgs e)
        {

            // The Tag is set before the fields, so any change handler that fires while the fields
            // are filled saves into the new group's args.
            textBoxEmailAddress.Tag = e;
            textBoxEmailAlias.Text = e.ProdInf.EmailAlias;
            textBoxEmailAddress.Text = e.ProdInf.EmailAddress;
            textBoxCCAlias.Text = e.ProdInf.EmailAliasCC;
            textBoxCCAddress.Text = e.ProdInf.EmailAddressCC;
            // For example, FaxAllowed "TRUE" with SendOrderAsFax "false" enables both radio
            // buttons and checks Email.
            if (StrEq(e.ProdInf.FaxAllowed, "true") )
            {
                labelSentBy.Enabled = true;
                radioButtonFax.Enabled = true;
                radioButtonEmail.Enabled = true;
                if (StrEq(e.ProdInf.SendOrderAsFax, "true") )
                    radioButtonFax.Checked = true;
                else
                    radioButtonEmail.Checked = true;
            }
            else
            {
                // When fax is not allowed, Email is forced and both buttons are disabled, while
                // the label stays enabled.
                radioButtonEmail.Checked = true;
                labelSentBy.Enabled = true;
                radioButtonFax.Enabled = false;
                radioButtonEmail.Enabled = false;
            }
            checkBoxConfirmation.Checked = StrEq(e.ProdInf.OrderConfirmation, "true");
        }

        private void SwEditionDependend()
        {
            // Only editions other than MkPlus, iQ, MacsOx and MilSoftOx show the order
            // confirmation row; the three branches that hide it are identical.
            if (swEdition == SoftwareEdition.MkPlus || swEdition == SoftwareEdition.iQ)
            {
                labelConfirmationOfOrder.Visible = false;
                checkBoxConfirmation.Visible = false;
            }
            else if (swEdition == SoftwareEdition.MacsOx)
            {
                labelConfirmationOfOrder.Visible = false;
                checkBoxConfirmation.Visible = false;
            }
            else if (swEdition == SoftwareEdition.MilSoftOx)
            {
                labelConfirmationOfOrder.Visible = false;
                checkBoxConfirmation.Visible = false;
            }
            else
            {
                labelConfirmationOfOrder.Visible = true;
                checkBoxConfirmation.Visible = true;
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Enabled)
            {
                int i = comboBoxEditor.SelectedIndex;
                if (i >= 0 && comboBoxEditor.Items[i] is JobTypeGroup)
                {
                    if (tb.Tag is string)
                    {
                        string s = (string)tb.Tag;
                        if (s.Length > 0)
                            return;
                    }
                }
            }
        }

        private void TranslateUI()
        {
            // Each id is passed with the control's current text as the fallback.
            if (emailTranslation != null)
            {
                // tab email
                GetTranslation(13075, radioButtonMapi);
                GetTranslation(13076, radioButtonNonMapi);
                GetTranslation(13080, labelCCAlias);
                GetTranslation(13081, labelCCEmail);
                GetTranslation(13082, labelConfirmationOfOrder);
                GetTranslation(13079, labelEmailAddress);
                GetTranslation(13078, labelEmailAlias);
                GetTranslation(13077, labelSelectDesigner);
                GetTranslation(13083, buttonEditAddress);
                GetTranslation(13084, buttonDefaultAddress);
                GetTranslation(13092, labelSentBy);
                GetTranslation(30008, radioButtonEmail);
                GetTranslation(30007, radioButtonFax);
            }
        }

        /// <summary>
        /// Public entry point that rebuilds the job type list. JobTypeSummaryTexts and HomeCompany
        /// should be set before it is called, and it is called again after defaults are loaded.
        /// </summary>
        public void InitEmail()
        {

            // try to load available job types
            ShowAvailableJobTypes();

        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed designer components are released here; the child controls are disposed
			// by the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.radioButtonMapi = new System.Windows.Forms.RadioButton();
            this.radioButtonNonMapi = new System.Windows.Forms.RadioButton();
            this.groupBoxEmail = new System.Windows.Forms.GroupBox();
            this.radioButtonFax = new System.Windows.Forms.RadioButton();
            this.radioButtonEmail = new System.Windows.Forms.RadioButton();
            this.labelSentBy = new System.Windows.Forms.Label();
            this.labelConfirmationOfOrder = new System.Windows.Forms.Label();
            this.checkBoxConfirmation = new System.Windows.Forms.CheckBox();
            this.labelCCEmail = new System.Windows.Forms.Label();
            this.labelCCAlias = new System.Windows.Forms.Label();
            this.labelEmailAddress = new System.Windows.Forms.Label();
            this.labelEmailAlias = new System.Windows.Forms.Label();
            this.labelSelectDesigner = new System.Windows.Forms.Label();
            this.buttonDefaultAddress = new System.Windows.Forms.Button();
            this.buttonEditAddress = new System.Windows.Forms.Button();
            this.textBoxCCAddress = new System.Windows.Forms.TextBox();
            this.textBoxCCAlias = new System.Windows.Forms.TextBox();
            this.textBoxEmailAddress = new System.Windows.Forms.TextBox();
            this.textBoxEmailAlias = new System.Windows.Forms.TextBox();
            this.comboBoxEditor = new System.Windows.Forms.ComboBox();
            this.groupBoxSettings.SuspendLayout();
            this.groupBoxEmail.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSettings.Controls.Add(this.radioButtonMapi);
            this.groupBoxSettings.Controls.Add(this.radioButtonNonMapi);
            this.groupBoxSettings.Location = new System.Drawing.Point(8, 8);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(536, 72);
            this.groupBoxSettings.TabIndex = 0;
            this.groupBoxSettings.TabStop = false;
            // 
            // radioButtonMapi
            // 
            this.radioButtonMapi.Checked = true;
            this.radioButtonMapi.Location = new System.Drawing.Point(16, 16);
            this.radioButtonMapi.Name = "radioButtonMapi";
            this.radioButtonMapi.Size = new System.Drawing.Size(216, 40);
            this.radioButtonMapi.TabIndex = 0;
            this.radioButtonMapi.TabStop = true;
            this.radioButtonMapi.Text = "Messaging Application Programming Interface (MAPI) support";
            this.radioButtonMapi.Click += new System.EventHandler(this.radioButtonMapi_Click);
            // 
            // radioButtonNonMapi
            // 
            this.radioButtonNonMapi.Location = new System.Drawing.Point(248, 16);
            this.radioButtonNonMapi.Name = "radioButtonNonMapi";
            this.radioButtonNonMapi.Size = new System.Drawing.Size(184, 40);
            this.radioButtonNonMapi.TabIndex = 1;
            this.radioButtonNonMapi.Text = "No MAPI support";
            this.radioButtonNonMapi.Click += new System.EventHandler(this.radioButtonMapi_Click);
            // 
            // groupBoxEmail
            // 
            this.groupBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEmail.Controls.Add(this.radioButtonFax);
            this.groupBoxEmail.Controls.Add(this.radioButtonEmail);
            this.groupBoxEmail.Controls.Add(this.labelSentBy);
            this.groupBoxEmail.Controls.Add(this.labelConfirmationOfOrder);
            this.groupBoxEmail.Controls.Add(this.checkBoxConfirmation);
            this.groupBoxEmail.Controls.Add(this.labelCCEmail);
            this.groupBoxEmail.Controls.Add(this.labelCCAlias);
            this.groupBoxEmail.Controls.Add(this.labelEmailAddress);
            this.groupBoxEmail.Controls.Add(this.labelEmailAlias);
            this.groupBoxEmail.Controls.Add(this.labelSelectDesigner);
            this.groupBoxEmail.Controls.Add(this.buttonDefaultAddress);
            this.groupBoxEmail.Controls.Add(this.buttonEditAddress);
            this.groupBoxEmail.Controls.Add(this.textBoxCCAddress);
            this.groupBoxEmail.Controls.Add(this.textBoxCCAlias);
            this.groupBoxEmail.Controls.Add(this.textBoxEmailAddress);
            this.groupBoxEmail.Controls.Add(this.textBoxEmailAlias);
            this.groupBoxEmail.Controls.Add(this.comboBoxEditor);
            this.groupBoxEmail.Location = new System.Drawing.Point(8, 88);
            this.groupBoxEmail.Name = "groupBoxEmail";
            this.groupBoxEmail.Size = new System.Drawing.Size(536, 296);
            this.groupBoxEmail.TabIndex = 1;
            this.groupBoxEmail.TabStop = false;
            // 
            // radioButtonFax
            // 
            this.radioButtonFax.Location = new System.Drawing.Point(376, 205);
            this.radioButtonFax.Name = "radioButtonFax";
            this.radioButtonFax.Size = new System.Drawing.Size(120, 32);
            this.radioButtonFax.TabIndex = 16;
            this.radioButtonFax.Tag = "sendOrderAsFax";
            this.radioButtonFax.Text = "Fax";
            this.radioButtonFax.Click += new System.EventHandler(this.radioButtonFax_Click);
            // 
            // radioButtonEmail
            // 
            this.radioButtonEmail.Checked = true;
            this.radioButtonEmail.Location = new System.Drawing.Point(232, 205);
            this.radioButtonEmail.Name = "radioButtonEmail";
            this.radioButtonEmail.Size = new System.Drawing.Size(120, 32);
            this.radioButtonEmail.TabIndex = 15;
            this.radioButtonEmail.TabStop = true;
            this.radioButtonEmail.Tag = "sendOrderAsFax";
            this.radioButtonEmail.Text = "E-Mail";
            this.radioButtonEmail.CheckedChanged += new System.EventHandler(this.radioButtonEmail_CheckedChanged);
            // 
            // labelSentBy
            // 
            this.labelSentBy.Location = new System.Drawing.Point(24, 208);
            this.labelSentBy.Name = "labelSentBy";
            this.labelSentBy.Size = new System.Drawing.Size(200, 24);
            this.labelSentBy.TabIndex = 14;
            this.labelSentBy.Text = "The order is going to sent by:";
            this.labelSentBy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelConfirmationOfOrder
            // 
            this.labelConfirmationOfOrder.Location = new System.Drawing.Point(24, 184);
            this.labelConfirmationOfOrder.Name = "labelConfirmationOfOrder";
            this.labelConfirmationOfOrder.Size = new System.Drawing.Size(200, 16);
            this.labelConfirmationOfOrder.TabIndex = 13;
            this.labelConfirmationOfOrder.Text = "Confirmation of Order:";
            this.labelConfirmationOfOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxConfirmation
            // 
            this.checkBoxConfirmation.Location = new System.Drawing.Point(232, 185);
            this.checkBoxConfirmation.Name = "checkBoxConfirmation";
            this.checkBoxConfirmation.Size = new System.Drawing.Size(16, 16);
            this.checkBoxConfirmation.TabIndex = 12;
            this.checkBoxConfirmation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxConfirmation.CheckedChanged += new System.EventHandler(this.checkBoxConfirmation_CheckedChanged);
            // 
            // labelCCEmail
            // 
            this.labelCCEmail.Location = new System.Drawing.Point(24, 150);
            this.labelCCEmail.Name = "labelCCEmail";
            this.labelCCEmail.Size = new System.Drawing.Size(200, 24);
            this.labelCCEmail.TabIndex = 11;
            this.labelCCEmail.Text = "Enter CC Email Address:";
            this.labelCCEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCCAlias
            // 
            this.labelCCAlias.Location = new System.Drawing.Point(24, 118);
            this.labelCCAlias.Name = "labelCCAlias";
            this.labelCCAlias.Size = new System.Drawing.Size(200, 24);
            this.labelCCAlias.TabIndex = 10;
            this.labelCCAlias.Text = "Enter Alias for CC:";
            this.labelCCAlias.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelEmailAddress
            // 
            this.labelEmailAddress.Location = new System.Drawing.Point(24, 86);
            this.labelEmailAddress.Name = "labelEmailAddress";
            this.labelEmailAddress.Size = new System.Drawing.Size(200, 24);
            this.labelEmailAddress.TabIndex = 9;
            this.labelEmailAddress.Text = "Enter Email Address:";
            this.labelEmailAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelEmailAlias
            // 
            this.labelEmailAlias.Location = new System.Drawing.Point(24, 54);
            this.labelEmailAlias.Name = "labelEmailAlias";
            this.labelEmailAlias.Size = new System.Drawing.Size(200, 24);
            this.labelEmailAlias.TabIndex = 8;
            this.labelEmailAlias.Text = "Enter Alias:";
            this.labelEmailAlias.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSelectDesigner
            // 
            this.labelSelectDesigner.Location = new System.Drawing.Point(24, 23);
            this.labelSelectDesigner.Name = "labelSelectDesigner";
            this.labelSelectDesigner.Size = new System.Drawing.Size(200, 24);
            this.labelSelectDesigner.TabIndex = 7;
            this.labelSelectDesigner.Text = "Select Designer:";
            this.labelSelectDesigner.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonDefaultAddress
            // 
            this.buttonDefaultAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDefaultAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonDefaultAddress.Location = new System.Drawing.Point(376, 256);
            this.buttonDefaultAddress.Name = "buttonDefaultAddress";
            this.buttonDefaultAddress.Size = new System.Drawing.Size(144, 24);
            this.buttonDefaultAddress.TabIndex = 6;
            this.buttonDefaultAddress.Text = "Load default";
            this.buttonDefaultAddress.Click += new System.EventHandler(this.buttonDefaultAddress_Click);
            // 
            // buttonEditAddress
            // 
            this.buttonEditAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonEditAddress.Location = new System.Drawing.Point(216, 256);
            this.buttonEditAddress.Name = "buttonEditAddress";
            this.buttonEditAddress.Size = new System.Drawing.Size(144, 24);
            this.buttonEditAddress.TabIndex = 5;
            this.buttonEditAddress.Text = "Edit";
            this.buttonEditAddress.Click += new System.EventHandler(this.buttonEditAddress_Click);
            // 
            // textBoxCCAddress
            // 
            this.textBoxCCAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCCAddress.Location = new System.Drawing.Point(232, 152);
            this.textBoxCCAddress.Name = "textBoxCCAddress";
            this.textBoxCCAddress.Size = new System.Drawing.Size(288, 20);
            this.textBoxCCAddress.TabIndex = 4;
            this.textBoxCCAddress.Tag = "emailAddressCC";
            this.textBoxCCAddress.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxCCAlias
            // 
            this.textBoxCCAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCCAlias.Location = new System.Drawing.Point(232, 120);
            this.textBoxCCAlias.Name = "textBoxCCAlias";
            this.textBoxCCAlias.Size = new System.Drawing.Size(288, 20);
            this.textBoxCCAlias.TabIndex = 3;
            this.textBoxCCAlias.Tag = "emailAliasCC";
            this.textBoxCCAlias.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxEmailAddress
            // 
            this.textBoxEmailAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEmailAddress.Location = new System.Drawing.Point(232, 88);
            this.textBoxEmailAddress.Name = "textBoxEmailAddress";
            this.textBoxEmailAddress.Size = new System.Drawing.Size(288, 20);
            this.textBoxEmailAddress.TabIndex = 2;
            this.textBoxEmailAddress.Tag = "emailAddress";
            this.textBoxEmailAddress.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // textBoxEmailAlias
            // 
            this.textBoxEmailAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEmailAlias.Location = new System.Drawing.Point(232, 56);
            this.textBoxEmailAlias.Name = "textBoxEmailAlias";
            this.textBoxEmailAlias.Size = new System.Drawing.Size(288, 20);
            this.textBoxEmailAlias.TabIndex = 1;
            this.textBoxEmailAlias.Tag = "emailAlias";
            this.textBoxEmailAlias.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // comboBoxEditor
            // 
            this.comboBoxEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEditor.Location = new System.Drawing.Point(232, 24);
            this.comboBoxEditor.Name = "comboBoxEditor";
            this.comboBoxEditor.Size = new System.Drawing.Size(288, 21);
            this.comboBoxEditor.TabIndex = 0;
            // 
            // OBEmail
            // 
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.groupBoxEmail);
            this.Name = "OBEmail";
            this.Size = new System.Drawing.Size(552, 392);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxEmail.ResumeLayout(false);
            this.groupBoxEmail.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion
	}
}
