/*
 * Runs the product registration dialog. It shows the company details and licence fields, then
 * prefills them from a registration wrapper. The constructor must call its steps in this order:
 * build the controls, style them, translate them, rebuild the company details control with live
 * data, fill the contact list, and finally read the wrapper. That last step overwrites the
 * translated general-information label and the contact placeholder. Every button except Cancel
 * goes through one handler. It checks the contact and product code, stores both in the wrapper,
 * then picks its action from the clicked button's Name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.Vienna.Registration;
using MELTAZA.CI;	

namespace MELTAZA.ELNOREN.Forms
{
	public class Registration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxLicence;
		private System.Windows.Forms.Label labelProductCode;
		private System.Windows.Forms.Label labelUserCode;
		private System.Windows.Forms.Label labelLicenceKey;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelRequiredContactName;
		private System.Windows.Forms.Label labelRequiredProductCode;
		private System.Windows.Forms.TextBox textBoxLicenceKey;
		private System.Windows.Forms.TextBox textBoxUserCode;
		private System.Windows.Forms.Label labelRequiredLicenceKey;
		private System.Windows.Forms.Label labelRequiredUserCode;
		private System.Windows.Forms.TextBox textBoxProductCode;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.Button buttonRegistrationClipboard;
		private System.Windows.Forms.Button buttonRegistrationPrint;
		private System.Windows.Forms.Button buttonRegistrationEmail;

		private MELTAZA.ELNOREN.Data.OBTranslation obTranslation;
		private MELTAZA.ELNOREN.DataLayer.ICompanyDetails companyDetails;
		private MELTAZA.ELNOREN.DataLayer.IAlveRix dataStationDataLayer;
		/// <summary>
		/// Created by InitRegistrationInformation and set to null again after a successful licence
		/// validation in the button handler.
		/// </summary>
		private MELTAZA.Vienna.Registration.WOBR6RUNT obRegistration;
		private System.Windows.Forms.Button buttonRegistrationPreview;
		private System.Windows.Forms.Label labelGeneralInformation;
		private System.Windows.Forms.ComboBox comboBoxContactName;
		private System.Windows.Forms.Label labelContactName;
		private System.Windows.Forms.GroupBox groupBoxCompanyDetails;
		private MELTAZA.ELNOREN.Forms.Controls.CompanyDetailsControl companyDetailsControl;
		private System.Windows.Forms.GroupBox groupBoxGeneralInformation;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Registration(MELTAZA.ELNOREN.DataLayer.ICompanyDetails companyDetails, MELTAZA.ELNOREN.Data.OBTranslation translation,
			MELTAZA.ELNOREN.DataLayer.IAlveRix dataStationDataLayer)
		{
			// Has to run first, because every later step reads or replaces controls that this
			// creates.
			InitializeComponent();

			this.companyDetails = companyDetails;
			this.obTranslation = translation;
			this.dataStationDataLayer = dataStationDataLayer;

			this.InitCI();
			this.TranslateUI();
			// Replaces the designer's company details control, which was created with null data,
			// translation and layer.
			this.LoadCompanyDetails();
			this.FillContacts();
			// Runs last so that the wrapper's stored contact and codes overwrite the placeholder
			// and label texts set just before.
			this.InitRegistrationInformation();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Registration));
			this.labelRequiredContactName = new System.Windows.Forms.Label();
			this.comboBoxContactName = new System.Windows.Forms.ComboBox();
			this.groupBoxLicence = new System.Windows.Forms.GroupBox();
			this.labelContactName = new System.Windows.Forms.Label();
			this.labelRequiredLicenceKey = new System.Windows.Forms.Label();
			this.labelRequiredUserCode = new System.Windows.Forms.Label();
			this.labelRequiredProductCode = new System.Windows.Forms.Label();
			this.labelLicenceKey = new System.Windows.Forms.Label();
			this.textBoxLicenceKey = new System.Windows.Forms.TextBox();
			this.labelUserCode = new System.Windows.Forms.Label();
			this.textBoxUserCode = new System.Windows.Forms.TextBox();
			this.labelProductCode = new System.Windows.Forms.Label();
			this.textBoxProductCode = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.buttonRegistrationClipboard = new System.Windows.Forms.Button();
			this.buttonRegistrationPrint = new System.Windows.Forms.Button();
			this.buttonRegistrationEmail = new System.Windows.Forms.Button();
			this.buttonRegistrationPreview = new System.Windows.Forms.Button();
			this.labelGeneralInformation = new System.Windows.Forms.Label();
			this.groupBoxCompanyDetails = new System.Windows.Forms.GroupBox();
			this.companyDetailsControl = new MELTAZA.ELNOREN.Forms.Controls.CompanyDetailsControl();
			this.groupBoxGeneralInformation = new System.Windows.Forms.GroupBox();
			this.groupBoxLicence.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.groupBoxCompanyDetails.SuspendLayout();
			this.groupBoxGeneralInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelRequiredContactName
			// 
			this.labelRequiredContactName.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredContactName.Location = new System.Drawing.Point(16, 24);
			this.labelRequiredContactName.Name = "labelRequiredContactName";
			this.labelRequiredContactName.Size = new System.Drawing.Size(8, 16);
			this.labelRequiredContactName.TabIndex = 0;
			this.labelRequiredContactName.Text = "*";
			// 
			// comboBoxContactName
			// 
			this.comboBoxContactName.Location = new System.Drawing.Point(136, 24);
			this.comboBoxContactName.Name = "comboBoxContactName";
			this.comboBoxContactName.Size = new System.Drawing.Size(184, 21);
			this.comboBoxContactName.TabIndex = 2;
			this.comboBoxContactName.Text = "comboBoxContactName";
			// 
			// groupBoxLicence
			// 
			this.groupBoxLicence.Controls.Add(this.comboBoxContactName);
			this.groupBoxLicence.Controls.Add(this.labelContactName);
			this.groupBoxLicence.Controls.Add(this.labelRequiredLicenceKey);
			this.groupBoxLicence.Controls.Add(this.labelRequiredUserCode);
			this.groupBoxLicence.Controls.Add(this.labelRequiredProductCode);
			this.groupBoxLicence.Controls.Add(this.labelLicenceKey);
			this.groupBoxLicence.Controls.Add(this.textBoxLicenceKey);
			this.groupBoxLicence.Controls.Add(this.labelUserCode);
			this.groupBoxLicence.Controls.Add(this.textBoxUserCode);
			this.groupBoxLicence.Controls.Add(this.labelProductCode);
			this.groupBoxLicence.Controls.Add(this.textBoxProductCode);
			this.groupBoxLicence.Controls.Add(this.labelRequiredContactName);
			this.groupBoxLicence.Location = new System.Drawing.Point(400, 184);
			this.groupBoxLicence.Name = "groupBoxLicence";
			this.groupBoxLicence.Size = new System.Drawing.Size(328, 184);
			this.groupBoxLicence.TabIndex = 2;
			this.groupBoxLicence.TabStop = false;
			this.groupBoxLicence.Text = "groupBoxLicence";
			// 
			// labelContactName
			// 
			this.labelContactName.Location = new System.Drawing.Point(24, 23);
			this.labelContactName.Name = "labelContactName";
			this.labelContactName.Size = new System.Drawing.Size(120, 23);
			this.labelContactName.TabIndex = 1;
			this.labelContactName.Text = "labelContactName";
			this.labelContactName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRequiredLicenceKey
			// 
			this.labelRequiredLicenceKey.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredLicenceKey.Location = new System.Drawing.Point(16, 136);
			this.labelRequiredLicenceKey.Name = "labelRequiredLicenceKey";
			this.labelRequiredLicenceKey.Size = new System.Drawing.Size(8, 16);
			this.labelRequiredLicenceKey.TabIndex = 9;
			this.labelRequiredLicenceKey.Text = "*";
			// 
			// labelRequiredUserCode
			// 
			this.labelRequiredUserCode.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredUserCode.Location = new System.Drawing.Point(16, 96);
			this.labelRequiredUserCode.Name = "labelRequiredUserCode";
			this.labelRequiredUserCode.Size = new System.Drawing.Size(8, 16);
			this.labelRequiredUserCode.TabIndex = 6;
			this.labelRequiredUserCode.Text = "*";
			// 
			// labelRequiredProductCode
			// 
			this.labelRequiredProductCode.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredProductCode.Location = new System.Drawing.Point(16, 56);
			this.labelRequiredProductCode.Name = "labelRequiredProductCode";
			this.labelRequiredProductCode.Size = new System.Drawing.Size(8, 16);
			this.labelRequiredProductCode.TabIndex = 3;
			this.labelRequiredProductCode.Text = "*";
			// 
			// labelLicenceKey
			// 
			this.labelLicenceKey.Location = new System.Drawing.Point(24, 136);
			this.labelLicenceKey.Name = "labelLicenceKey";
			this.labelLicenceKey.Size = new System.Drawing.Size(96, 16);
			this.labelLicenceKey.TabIndex = 10;
			this.labelLicenceKey.Text = "labelLicenceKey";
			this.labelLicenceKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxLicenceKey
			// 
			this.textBoxLicenceKey.Location = new System.Drawing.Point(16, 152);
			this.textBoxLicenceKey.Name = "textBoxLicenceKey";
			this.textBoxLicenceKey.Size = new System.Drawing.Size(304, 20);
			this.textBoxLicenceKey.TabIndex = 11;
			// 
			// labelUserCode
			// 
			this.labelUserCode.Location = new System.Drawing.Point(24, 96);
			this.labelUserCode.Name = "labelUserCode";
			this.labelUserCode.Size = new System.Drawing.Size(104, 16);
			this.labelUserCode.TabIndex = 7;
			this.labelUserCode.Text = "labelUserCode";
			this.labelUserCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxUserCode
			// 
			this.textBoxUserCode.Enabled = false;
			this.textBoxUserCode.Location = new System.Drawing.Point(16, 112);
			this.textBoxUserCode.Name = "textBoxUserCode";
			this.textBoxUserCode.Size = new System.Drawing.Size(304, 20);
			this.textBoxUserCode.TabIndex = 8;
			// 
			// labelProductCode
			// 
			this.labelProductCode.Location = new System.Drawing.Point(24, 56);
			this.labelProductCode.Name = "labelProductCode";
			this.labelProductCode.Size = new System.Drawing.Size(104, 16);
			this.labelProductCode.TabIndex = 4;
			this.labelProductCode.Text = "labelProductCode";
			this.labelProductCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxProductCode
			// 
			this.textBoxProductCode.Location = new System.Drawing.Point(16, 72);
			this.textBoxProductCode.MaxLength = 17;
			this.textBoxProductCode.Name = "textBoxProductCode";
			this.textBoxProductCode.Size = new System.Drawing.Size(304, 20);
			this.textBoxProductCode.TabIndex = 5;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(472, 512);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(112, 24);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonRegistrationHandler);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(608, 512);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(112, 24);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "buttonCancel";
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
			this.pictureBoxLogo.Location = new System.Drawing.Point(248, 16);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(270, 90);
			this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxLogo.TabIndex = 14;
			this.pictureBoxLogo.TabStop = false;
			// 
			// buttonRegistrationClipboard
			// 
			this.buttonRegistrationClipboard.Location = new System.Drawing.Point(560, 408);
			this.buttonRegistrationClipboard.Name = "buttonRegistrationClipboard";
			this.buttonRegistrationClipboard.Size = new System.Drawing.Size(160, 23);
			this.buttonRegistrationClipboard.TabIndex = 4;
			this.buttonRegistrationClipboard.Text = "buttonRegistrationClipboard";
			this.buttonRegistrationClipboard.Click += new System.EventHandler(this.buttonRegistrationHandler);
			// 
			// buttonRegistrationPrint
			// 
			this.buttonRegistrationPrint.Location = new System.Drawing.Point(560, 472);
			this.buttonRegistrationPrint.Name = "buttonRegistrationPrint";
			this.buttonRegistrationPrint.Size = new System.Drawing.Size(160, 23);
			this.buttonRegistrationPrint.TabIndex = 6;
			this.buttonRegistrationPrint.Text = "buttonRegistrationPrint";
			this.buttonRegistrationPrint.Click += new System.EventHandler(this.buttonRegistrationHandler);
			// 
			// buttonRegistrationEmail
			// 
			this.buttonRegistrationEmail.Location = new System.Drawing.Point(560, 376);
			this.buttonRegistrationEmail.Name = "buttonRegistrationEmail";
			this.buttonRegistrationEmail.Size = new System.Drawing.Size(160, 23);
			this.buttonRegistrationEmail.TabIndex = 3;
			this.buttonRegistrationEmail.Text = "buttonRegistrationEmail";
			this.buttonRegistrationEmail.Click += new System.EventHandler(this.buttonRegistrationHandler);
			// 
			// buttonRegistrationPreview
			// 
			this.buttonRegistrationPreview.Location = new System.Drawing.Point(560, 440);
			this.buttonRegistrationPreview.Name = "buttonRegistrationPreview";
			this.buttonRegistrationPreview.Size = new System.Drawing.Size(160, 23);
			this.buttonRegistrationPreview.TabIndex = 5;
			this.buttonRegistrationPreview.Text = "buttonRegistrationPreview";
			this.buttonRegistrationPreview.Click += new System.EventHandler(this.buttonRegistrationHandler);
			// 
			// labelGeneralInformation
			// 
			this.labelGeneralInformation.Location = new System.Drawing.Point(8, 16);
			this.labelGeneralInformation.Name = "labelGeneralInformation";
			this.labelGeneralInformation.Size = new System.Drawing.Size(312, 32);
			this.labelGeneralInformation.TabIndex = 0;
			this.labelGeneralInformation.Text = "labelGeneralInformation";
			this.labelGeneralInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBoxCompanyDetails
			// 
			this.groupBoxCompanyDetails.Controls.Add(this.companyDetailsControl);
			this.groupBoxCompanyDetails.Enabled = false;
			this.groupBoxCompanyDetails.Location = new System.Drawing.Point(8, 112);
			this.groupBoxCompanyDetails.Name = "groupBoxCompanyDetails";
			this.groupBoxCompanyDetails.Size = new System.Drawing.Size(376, 408);
			this.groupBoxCompanyDetails.TabIndex = 0;
			this.groupBoxCompanyDetails.TabStop = false;
			this.groupBoxCompanyDetails.Text = "groupBoxCompanyDetails";
			// 
			// companyDetailsControl
			// 
			this.companyDetailsControl.CompanyDetails = null;
			this.companyDetailsControl.CompanyTabValidationRequired = false;
			this.companyDetailsControl.Location = new System.Drawing.Point(8, 16);
			this.companyDetailsControl.Name = "companyDetailsControl";
			this.companyDetailsControl.AlveRix = null;
			this.companyDetailsControl.Size = new System.Drawing.Size(360, 384);
			this.companyDetailsControl.TabIndex = 0;
			this.companyDetailsControl.Translation = null;
			// 
			// groupBoxGeneralInformation
			// 
			this.groupBoxGeneralInformation.Controls.Add(this.labelGeneralInformation);
			this.groupBoxGeneralInformation.Location = new System.Drawing.Point(400, 112);
			this.groupBoxGeneralInformation.Name = "groupBoxGeneralInformation";
			this.groupBoxGeneralInformation.Size = new System.Drawing.Size(328, 56);
			this.groupBoxGeneralInformation.TabIndex = 1;
			this.groupBoxGeneralInformation.TabStop = false;
			// 
			// Registration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(758, 540);
			this.Controls.Add(this.groupBoxGeneralInformation);
			this.Controls.Add(this.buttonRegistrationPreview);
			this.Controls.Add(this.buttonRegistrationEmail);
			this.Controls.Add(this.buttonRegistrationPrint);
			this.Controls.Add(this.buttonRegistrationClipboard);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxCompanyDetails);
			this.Controls.Add(this.groupBoxLicence);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Registration";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Registration";
			this.groupBoxLicence.ResumeLayout(false);
			this.groupBoxLicence.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.groupBoxCompanyDetails.ResumeLayout(false);
			this.groupBoxGeneralInformation.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loads every technician from the data layer into the contact combo box and sets the
		/// prompt text from translation 11004.
		/// </summary>
		private void FillContacts()
		{
			MELTAZA.ELNOREN.DataLayer.ITechnicianDetails[] techs = dataStationDataLayer.TechnicianGet(null);
			this.comboBoxContactName.Text = this.GetTranslation(11004);
			comboBoxContactName.Items.Clear();
			// The combo shows each technician's DisplayName property instead of ToString.
			comboBoxContactName.DisplayMember = "DisplayName";
			// A null result leaves the list empty, but the user can still type a contact name.
			if (techs != null)
			{
				comboBoxContactName.Items.AddRange(techs);
			}
		}
        #region private string GetTranslation(int id)
        /// <summary>
        /// Returns the translation for an id, or "#" plus the id when no translation object is set;
        /// for example, id 10502 without translations gives "#10502".
        /// </summary>
        private string GetTranslation(int id)
        {
            string sReturn = "#" + id.ToString(System.Globalization.CultureInfo.CurrentCulture);
            if (this.obTranslation != null)
            {
                sReturn = this.obTranslation.GetTranslation(id);
            }
            return sReturn;
        }
        #endregion

        #region private string GetTranslation(int id, string defValue)
        /// <summary>
        /// The default text is passed on only when a translation object exists; without one,
        /// GetTranslation(-1, "Invalid Product Code") still returns "#-1".
        /// </summary>
        private string GetTranslation(int id, string defValue)
        {
            string sReturn = "#" + id.ToString(System.Globalization.CultureInfo.CurrentCulture);

            if (this.obTranslation != null)
            {
                sReturn = this.obTranslation.GetTranslation(id, defValue);
            }
			return sReturn;
		}
        #endregion

        #region private void InitCI()
        /// <summary>
        /// Applies the shared look to this form: XP visual style, a white background, and the
        /// standard font on the form and its children.
        /// </summary>
        private void InitCI()
		{
			OBLayout.ActivateXPStyle(this);

			this.BackColor = OBColor.White;
		
			OBFont.RecursivelyChangeFont(this, OBFont.Standard);
		}
        #endregion

        #region private void InitRegistrationInformation()
        /// <summary>
        /// Creates the registration wrapper and copies the language, edition, company name and
        /// first address into it. It then fills the code fields and writes the product name,
        /// version and any expiry date into the general-information label.
        /// </summary>
        private void InitRegistrationInformation()
		{
			try
			{
				obRegistration = Applications.SynoRa.InitWrapper();
				// Clears the translated text from TranslateUI so that the checks further down can
				// tell whether anything has been written yet.
				this.labelGeneralInformation.Text = "";
				obRegistration.Language = obTranslation.CurrentLanguageISO;
				int edition = obRegistration.CurrentEdition;
				obRegistration.ProductID = edition;
				// Editions 20, 21 and 22 each map to an application name; any other edition keeps
				// whatever name the wrapper already had.
				switch(edition)
				{
					case 20:
						obRegistration.ApplicationName = "Data Station";
						break;
					case 21:
						obRegistration.ApplicationName = "Data Station PROF";
						break;
					case 22:
						obRegistration.ApplicationName = "Data Station PROD";
						break;
				}
				obRegistration.udCompanyName = companyDetails.CompanyName;
				IAddressDetails[] ad = dataStationDataLayer.AddressGet(companyDetails);
				// Only the first address is used. The customer number is also set only when at
				// least one address exists.
				if (ad != null && ad.Length > 0)
				{
					IAddressDetails addr = ad[0];
					obRegistration.udAddress = addr.Address;
					obRegistration.udCity = addr.City;
					obRegistration.udCountryCode = addr.Country;
					obRegistration.udCustomerNo = companyDetails.CustomerNumber;
					obRegistration.udEMail = addr.Email;
					obRegistration.udFax = addr.Fax;
					obRegistration.udStateCounty = addr.StateCounty;
					obRegistration.udTelephone = addr.Phone;
					obRegistration.udZIP = addr.PostCode;
				}

				comboBoxContactName.Text = obRegistration.udAttention;

				string productKey = obRegistration.ProductCode;
				string inProgressProd = obRegistration.UnfinishedRegistration;
				// A non-empty unfinished product code that differs from the active one, ignoring
				// case, takes priority. It is shown, and the label names the edition it encodes,
				// falling back to the base name.
				if (!StrEq(productKey, inProgressProd) && inProgressProd.Length > 0)
				{
					this.textBoxProductCode.Text = inProgressProd;
					int appCode = obRegistration.GetProductIDfromPC(inProgressProd);
					switch (appCode)
					{
						case 20:
							this.labelGeneralInformation.Text = "Data Station";
							break;
						case 21:
							this.labelGeneralInformation.Text = "Data Station PROF";
							break;
						case 22:
							this.labelGeneralInformation.Text = "Data Station PROD";
							break;
						default:
							this.labelGeneralInformation.Text = "Data Station";
							break;
					}
				}
				else
				{
					// Without an unfinished registration, only editions 21 and 22 show the active
					// product code; edition 20 leaves the box empty.
					if (edition == 22 || edition == 21)
					{
						this.textBoxProductCode.Text = productKey;
					}
				}
				// A failure reading the user code is ignored, so the licence key and label are
				// still filled.
				try
				{
					this.textBoxUserCode.Text = obRegistration.UserCode;
				}
				catch (OBRegistrationException)
				{
					// nothing here
				}
				this.textBoxLicenceKey.Text = obRegistration.LicenseKey;
				obRegistration.DoCheckLicense();
				// The label is still empty unless the unfinished-registration branch named an
				// edition; in that case it gets the application name and version.
				if (this.labelGeneralInformation.Text.Length == 0)
				{
					this.labelGeneralInformation.Text = 
						obRegistration.ApplicationName + " " + Application.ProductVersion;
				}
				// When the licence has expiry data, a second line is added with translation 16038
				// and the short expiry date.
				if (obRegistration.ExpiryData)
				{
					this.labelGeneralInformation.Text += Environment.NewLine + 
                        GetTranslation(16038) + ": " +
						obRegistration.ExpiryDate.ToShortDateString();
				}
			}
			catch (OBRegistrationException oe)
			{
				// Any registration error stops the remaining prefill steps and shows the error's
				// message.
				MessageBox.Show(this, oe.Message);
			}
		}
        #endregion

        #region private bool StrEq(string strA, string strB)
        /// <summary>
        /// Compares two strings ordinally, ignoring case; "abc" and "ABC" are equal, and two nulls
        /// are equal.
        /// </summary>
        private static bool StrEq(string strA, string strB)
		{
			bool retVal = false;
			if (string.Compare(strA, strB, StringComparison.OrdinalIgnoreCase) == 0)
			{
				retVal = true;
			}
			return retVal;
		}
        #endregion

        #region  private void LoadCompanyDetails()
        /// <summary>
        /// Rebuilds the company details control around the current data objects. It copies the old
        /// control's location, size, anchor, name and tab index, so the layout stays as designed.
        /// </summary>
        private void LoadCompanyDetails()
		{
			// reinstantiate company details control to make sure company details is current
			System.Drawing.Point loc = this.companyDetailsControl.Location;
			System.Drawing.Size size = this.companyDetailsControl.Size;
			System.Windows.Forms.AnchorStyles anchor = this.companyDetailsControl.Anchor;
			string name = this.companyDetailsControl.Name;
			int tab = this.companyDetailsControl.TabIndex;

			this.groupBoxCompanyDetails.Controls.Remove(this.companyDetailsControl);
			// create new control
			this.companyDetailsControl = new MELTAZA.ELNOREN.Forms.Controls.CompanyDetailsControl(
				this.companyDetails, dataStationDataLayer, obTranslation);
			this.companyDetailsControl.Location = loc;
			this.companyDetailsControl.Name = name;
			this.companyDetailsControl.Size = size;
			this.companyDetailsControl.TabIndex = tab;
			this.companyDetailsControl.Anchor = anchor;
			this.groupBoxCompanyDetails.Controls.Add(this.companyDetailsControl);
			this.groupBoxCompanyDetails.Refresh();
			this.Refresh();
		}
        #endregion

        #region private void TranslateUI()
        /// <summary>
        /// All lookups run between opening and closing the translation connection.
        /// </summary>
        private void TranslateUI()
		{
			obTranslation.OpenConnection();

			// controls
			this.Text = this.GetTranslation(10502); 
			this.buttonCancel.Text = this.GetTranslation(10012);
			this.buttonOK.Text = this.GetTranslation(10011);
			this.groupBoxCompanyDetails.Text = this.GetTranslation(18007);
			this.labelGeneralInformation.Text = this.GetTranslation(18006);
			// Replaces the %ProgramName% placeholder with the product name and version.
			this.labelGeneralInformation.Text = 
				this.labelGeneralInformation.Text.Replace("%ProgramName%",
					Application.ProductName + " " + Application.ProductVersion);
			this.labelContactName.Text = this.GetTranslation(12002);
			this.groupBoxLicence.Text = this.GetTranslation(18008);
			this.labelLicenceKey.Text = this.GetTranslation(18001);
			this.labelProductCode.Text = this.GetTranslation(18002);
			this.labelUserCode.Text = this.GetTranslation(18003);
			this.buttonRegistrationClipboard.Text = this.GetTranslation(10017);
			this.buttonRegistrationEmail.Text = this.GetTranslation(18004);
			this.buttonRegistrationPrint.Text = this.GetTranslation(18005);
			this.buttonRegistrationPreview.Text = this.GetTranslation(10018);
			obTranslation.CloseConnection();
		}
        #endregion

        #region  private void buttonRegistrationHandler(object sender, EventArgs e)
        /// <summary>
        /// Shared Click handler for OK and the four send buttons. It validates input, saves the
        /// product code and contact, then dispatches on the button's Name, so renaming a button
        /// sends it to the default branch.
        /// </summary>
        private void buttonRegistrationHandler(object sender, EventArgs e)
		{
			Button but = sender as Button;
			if (but != null)
			{
				// validation
				string contactName  = comboBoxContactName.Text.Trim();
				// A contact is required; a blank or whitespace-only entry stops the action.
				if (contactName.Length == 0)
				{
					string msg = this.GetTranslation(12011, "Please enter/select a contact person");
					MessageBox.Show(this, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				string productCode = this.textBoxProductCode.Text.Trim();
				// An empty product code box falls back to the wrapper's active product code.
				if (productCode.Length == 0)
				{
					productCode = obRegistration.ProductCode;
				}
				try
				{
					switch (obRegistration.GetProductIDfromPC(productCode))
					{
						case 20:
							obRegistration.ApplicationName = "Data Station";
							break;
						case 21:
							obRegistration.ApplicationName = "Data Station PROF";
							break;
						case 22:
							obRegistration.ApplicationName = "Data Station PROD";
							break;
						default:
							// An unrecognised product id only shows a notice; processing goes on
							// to save the code.
							MessageBox.Show(this, this.GetTranslation(16039));
							break;
					}
				}
				catch (OBRegistrationLicenceInvalidProductCodeException)
				{
					MessageBox.Show(this, this.GetTranslation(-1, "Invalid Product Code"),
						"Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// An invalid product code stops here, before anything is saved.
					return;
				}
				try
				{
					// The code and contact are saved before any action, so every output uses the
					// current values.
					obRegistration.SaveProductCode(productCode);
					obRegistration.udAttention = comboBoxContactName.Text.Trim();

					switch (but.Name)
					{
						case "buttonRegistrationClipboard":
							obRegistration.DoSendRegistration2Clipboard();
							// Sending the registration can produce a user code, so the field is
							// refreshed after each send action.
							this.textBoxUserCode.Text = obRegistration.UserCode;
							break;
						case "buttonRegistrationEmail":
							obRegistration.DoSendRegistrationByEmail();
							this.textBoxUserCode.Text = obRegistration.UserCode;
							break;
						case "buttonRegistrationPreview":
							obRegistration.DoPreviewRegistration();
							this.textBoxUserCode.Text = obRegistration.UserCode;
							break;
						case "buttonRegistrationPrint":
							obRegistration.DoSendRegistration2Printer();
							this.textBoxUserCode.Text = obRegistration.UserCode;
							break;
						case "buttonOK":
							MELTAZA.Vienna.Registration.eRegValidationResult result =
								this.obRegistration.DoValidateRegistration(this.textBoxLicenceKey.Text.Trim());
							// A successful validation drops the wrapper and disposes the form,
							// which closes it; any other result shows warning 16035.
							if (result == MELTAZA.Vienna.Registration.eRegValidationResult.eRvrRegistrationOK)
							{
								this.obRegistration = null;
								this.Dispose();
							}
							else
							{
								MessageBox.Show(this, this.GetTranslation(16035), 
									"Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							break;
						default:
							MessageBox.Show(this, this.GetTranslation(16036));
							break;
					}
				}
				catch (OBRegistrationLicenceFailedWrongLicenceCodeException)
				{
					// A wrong licence code gives the same warning as a failed validation.
					MessageBox.Show(this, this.GetTranslation(16035), 
						"Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				catch (OBRegistrationLicenceExpiredException)
				{
					string dtext = obRegistration.ExpiryDate.ToShortDateString();
					string ltext = this.GetTranslation(16037);
					// Message 16037 gets the expiry date put in place of its %Date% placeholder.
					ltext = ltext.Replace("%Date%", dtext);
					MessageBox.Show(this, ltext, "Registration", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				catch (OBRegistrationException oe)
				{
					MessageBox.Show(this, oe.Message);
				}
			}
		}
        #endregion
	}
}
