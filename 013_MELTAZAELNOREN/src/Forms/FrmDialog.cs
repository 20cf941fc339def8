/*
 * A modal dialog hosts one of two editors in panel1, chosen by a case-insensitive key: an address
 * editor for "ShippingAddress" or a contact-person editor for "ContactName"; any other key leaves
 * the panel empty. The constructor lays out the form and then loads the editor, and TranslateUI is
 * called afterwards to set button, caption and label texts. The hosted editor is the state that
 * all members share: most of them read panel1.Controls[0] and test its type, so they expect an
 * editor to have been loaded. When the address editor reports a new country it is replaced by one
 * built for that country, keeping its options. OK validates whichever editor is present and closes
 * the dialog only when validation passes, after which callers read AddressDetails or FirstName and
 * LastName.
 */
using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
    public class FrmDialog : Form
    {
        /// <summary>
        /// Kept after construction so TranslateUI can pick the caption and the translation routine
        /// for the editor that was loaded.
        /// </summary>
        private readonly string whichUserControl;
        private Button buttonOK;
        private Button buttonCancel;
        private Panel panel1;

        private System.ComponentModel.Container components;

        /// <summary>
        /// InitializeComponent has to run before LoadUserControl, because panel1 is created there
        /// and the editor is added to it.
        /// </summary>
        public FrmDialog(string whichUserControl, string countryId)
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
            this.whichUserControl = whichUserControl;
            BackColor = OBColor.White;
            Font = OBFont.Standard;
            LoadUserControl(whichUserControl, countryId);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A null translation leaves the designer texts unchanged. Each lookup passes a numeric id
        /// together with an English fallback text. An unrecognised key blanks the caption.
        /// </summary>
        public void TranslateUI(OBTranslation translation)
        {
            if (translation != null)
            {
                buttonCancel.Text = translation.GetTranslation(10012, "Cancel");
                buttonOK.Text = translation.GetTranslation(10011, "OK");      

                if (StrEq(whichUserControl, "ShippingAddress"))
                {
                    Text = translation.GetTranslation(12003, "Shipping address");
                    // GetAddressControl returns null when the first panel child is not an address
                    // editor, and InitAddressControl then does nothing.
                    InitAddressControl(GetAddressControl(), translation);
                }
                else if (StrEq(whichUserControl, "ContactName"))
                {
                    Text = translation.GetTranslation(12002, "Contact Person");
                    InitContactControl(GetContactControl(), translation);
                }
                else
                {
                    Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Compares ordinally and ignores case, so "shippingaddress" matches "ShippingAddress". Two
        /// null strings also compare as equal.
        /// </summary>
        private static bool StrEq(string s1, string s2)
        {
            bool retVal = false;
            if (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Scans every panel child and returns the first ContactPerson, or null if there is none.
        /// GetAddressControl looks only at index 0.
        /// </summary>
        private ContactPerson GetContactControl()
        {
            foreach (object obj in panel1.Controls)
            {
                ContactPerson contactPerson = obj as ContactPerson;
                if (contactPerson != null)
                {
                    return contactPerson;
                }
            }
            return null;
        }

        private Controls.OBAddress GetAddressControl()
        {
            Controls.OBAddress obAddress;
            if (panel1.Controls[0] is Controls.OBAddress)
            {
                obAddress = (Controls.OBAddress)panel1.Controls[0];
                return obAddress;
            }
            return null;
        }

        /// <summary>
        /// The address dialog shows labels above the fields and the country field, and hides phone,
        /// fax, mobile and email. This runs for the first editor and again for each editor that
        /// replaces it after a country change.
        /// </summary>
        private static void SetVisibleElementsInOBAddress(Controls.OBAddress obAddress) 
        {
            obAddress.LabelsAboveText = true;
            obAddress.CountryVisible = true;
            obAddress.EmailVisible = false;
            obAddress.PhoneVisible = false;
            obAddress.FaxVisible = false;
            obAddress.MobileVisible = false;
        }

        /// <summary>
        /// Takes an object and casts it, so a null or a control of another type is ignored.
        /// </summary>
        private static void InitContactControl(object ctrl, OBTranslation translation)
        {
            ContactPerson contactPerson  = ctrl as ContactPerson;
            if (contactPerson != null)
            {
                contactPerson.TranslateUI(translation);
            }
        }

        /// <summary>
        /// Marks address, city, zip, country and county/state as required. The ids follow one
        /// pattern: labels use 300xx, required-field texts 301xx and error texts 302xx, with the
        /// same last digit for each field (city is 30003, 30103, 30203).
        /// </summary>
        private static void InitAddressControl(Controls.OBAddress obAddress, OBTranslation translation)
        {
            if (obAddress != null)
            {
                SetVisibleElementsInOBAddress(obAddress);

                obAddress.Options.RequiredAddress = true;
                obAddress.Options.RequiredCity = true;
                obAddress.Options.RequiredZip = true;
                obAddress.Options.RequiredCountry = true;
                obAddress.Options.RequiredCountyState = true;

                // The connection is opened once for the whole batch of lookups and closed after
                // the editor has been refreshed with the new texts.
                translation.OpenConnection();
                obAddress.Translation.LabelAddress = translation.GetTranslation(30001L);
                obAddress.Translation.LabelCity = translation.GetTranslation(30003L);
                obAddress.Translation.LabelCountry = translation.GetTranslation(30004L);
                obAddress.Translation.LabelPhone = translation.GetTranslation(30005L);
                obAddress.Translation.LabelMobile = translation.GetTranslation(30006L);
                obAddress.Translation.LabelFax = translation.GetTranslation(30007L);
                obAddress.Translation.LabelEmail = translation.GetTranslation(30008L);
                obAddress.Translation.LabelZip = translation.GetTranslation(30002L);
                obAddress.Translation.LabelCountyState = translation.GetTranslation(30009L);
                obAddress.Translation.ErrorAddress = translation.GetTranslation(30201L);
                obAddress.Translation.ErrorCity = translation.GetTranslation(30203L);
                obAddress.Translation.ErrorCountry = translation.GetTranslation(30204L);
                obAddress.Translation.ErrorPhone = translation.GetTranslation(30205L);
                obAddress.Translation.ErrorMobile = translation.GetTranslation(30206L);
                obAddress.Translation.ErrorFax = translation.GetTranslation(30207L);
                obAddress.Translation.ErrorEmail = translation.GetTranslation(30208L);
                obAddress.Translation.ErrorZip = translation.GetTranslation(30202L);
                obAddress.Translation.ErrorCountyState = translation.GetTranslation(30209L);
                obAddress.Translation.RequiredAddress = translation.GetTranslation(30101L);
                obAddress.Translation.RequiredCity = translation.GetTranslation(30103L);
                obAddress.Translation.RequiredCountry = translation.GetTranslation(30104L);
                obAddress.Translation.RequiredPhone = translation.GetTranslation(30105L);
                obAddress.Translation.RequiredMobile = translation.GetTranslation(30106L);
                obAddress.Translation.RequiredFax = translation.GetTranslation(30107L);
                obAddress.Translation.RequiredEmail = translation.GetTranslation(30108L);
                obAddress.Translation.RequiredZip = translation.GetTranslation(30102L);
                obAddress.Translation.RequiredCountyState = translation.GetTranslation(30109L);
                obAddress.Refresh();
                translation.CloseConnection();
            }
        }

        /// <summary>
        /// For an address, the editor comes from OBAddressLoader for the given country and fills
        /// the panel. For a contact, the form is resized to the editor's width and its height plus
        /// 100 pixels before the editor is docked. With any other key nothing is added.
        /// </summary>
        private void LoadUserControl(string whichUserControl, string countryID)
        {
            if (StrEq(whichUserControl, "ShippingAddress"))
            {
                Controls.OBAddress obAddress = OBAddressLoader.InitialiseAddressControl(countryID);
                SetVisibleElementsInOBAddress(obAddress);
                // Subscribing here lets a country change rebuild the editor through
                // obAddress_CountryChanged.
                obAddress.CountryChanged += new Controls.CountryChangedEventHandler(obAddress_CountryChanged);
                panel1.Controls.Add(obAddress);
                obAddress.Dock = DockStyle.Fill;
            }
            else if (string.Compare(whichUserControl, "ContactName", StringComparison.OrdinalIgnoreCase) == 0)
            {
                ContactPerson contactPerson = new ContactPerson();
                Size = new System.Drawing.Size(contactPerson.Width, contactPerson.Height + 100);
                panel1.Controls.Add(contactPerson);
                contactPerson.Dock = DockStyle.Fill;
            }
        }    

        /// <summary>
        /// The options are captured before the replacement and put back on the new editor, so the
        /// required flags set in InitAddressControl survive the swap. The handler is attached again
        /// because the earlier subscription belonged to the replaced editor. Application.DoEvents
        /// then processes pending messages, so the new editor is painted straight away.
        /// </summary>
        private void obAddress_CountryChanged(object sender, Controls.CountryChangedEventArgs e)
        {
            Controls.OBAddress obAddress = (Controls.OBAddress)panel1.Controls[0];
            Controls.OBAddress.AddressOptions addressOptions = obAddress.Options;
            obAddress = OBAddressLoader.ReplaceAddressControl(panel1, obAddress, e.CountryID);
            SetVisibleElementsInOBAddress(obAddress);
            obAddress.Options = addressOptions;
            obAddress.Refresh();
            obAddress.CountryChanged += new Controls.CountryChangedEventHandler(obAddress_CountryChanged);
            Refresh();
            Application.DoEvents();
        } 

        /// <summary>
        /// Both names have to be non-empty; a name made only of spaces passes this check.
        /// </summary>
        private static bool ValidateSaveContactName(ContactPerson contactPerson)
        {
            bool trueValue = false;
            if (contactPerson.LastName.Length > 0 && contactPerson.FirstName.Length > 0)
            {
                trueValue = true;
            }
            return trueValue;
        }

        /// <summary>
        /// An editor whose Address is null counts as valid and is not checked. Otherwise failing
        /// fields are highlighted while the message box is open, since MessageBox.Show blocks until
        /// it closes. The highlights are removed afterwards and focus moves to the field named by
        /// ControlForFocus, if there is one.
        /// </summary>
        private static bool ValidateSaveContactAddress(Controls.OBAddress obAddress)
        {
            bool trueValue = false;
            if (obAddress.Address != null)
            {
                var invalidElems = new InvalidElements();
                if (obAddress.ControlValuesValid(invalidElems) == ValidStatus.VALID)
                {
                    trueValue = true;
                }
                else
                {
                    invalidElems.HighlightAllControls();
                    MessageBox.Show(invalidElems.ValidationMessage);
                    invalidElems.UnHighlightAllControls();
                    if (invalidElems.ControlForFocus != null)
                    {
                        invalidElems.ControlForFocus.SetFocus();
                    }
                }
            }
            else
            {
                trueValue = true;
            }

            return trueValue;
        }

        /// <summary>
        /// Returns null when the hosted editor is a contact editor, and in that case the setter
        /// does nothing.
        /// </summary>
        public IAddressDetails AddressDetails
        {
            get
            {
                IAddressDetails ad = null;
                if (panel1.Controls[0] is Controls.OBAddress)
                {
                    Controls.OBAddress obAddress = (Controls.OBAddress) panel1.Controls[0];
                    ad = obAddress.Address;
                }
                return ad;
            }
            set
            {
                if (panel1.Controls[0] is Controls.OBAddress)
                {
                    Controls.OBAddress obAddress = (Controls.OBAddress)panel1.Controls[0];
                    obAddress.Address = value;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the hosted editor is not a ContactPerson, and in that case
        /// the setter does nothing. FirstName below behaves the same way.
        /// </summary>
        public string LastName
        {
            get
            {
                string ret = string.Empty;
                if (panel1.Controls[0] is ContactPerson)
                {
                    ContactPerson contactPerson = (ContactPerson)panel1.Controls[0];
                    ret = contactPerson.LastName;
                }
                return ret;
            }
            set
            {
                if (panel1.Controls[0] is ContactPerson)
                {
                    ContactPerson contactPerson = (ContactPerson)panel1.Controls[0];
                    contactPerson.LastName = value;
                }
            }
        }

        public string FirstName
        {
            get
            {
                string ret = string.Empty;
                if (panel1.Controls[0] is ContactPerson)
                {
                    ContactPerson contactPerson = (ContactPerson)panel1.Controls[0];
                    ret = contactPerson.FirstName;
                }
                return ret;
            }
            set
            {
                if (panel1.Controls[0] is ContactPerson)
                {
                    ContactPerson contactPerson = (ContactPerson)panel1.Controls[0];
                    contactPerson.FirstName = value;
                }
            }
        }

        /// <summary>
        /// DialogResult.None keeps a modal dialog open so the user can correct the input.
        /// DialogResult.OK closes it.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (panel1.Controls[0] is Controls.OBAddress)
            {
                Controls.OBAddress obAddress = (Controls.OBAddress)panel1.Controls[0];
                if (!ValidateSaveContactAddress(obAddress))
                {
                    DialogResult = DialogResult.None;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
            }
            else if (panel1.Controls[0] is ContactPerson)
            {
                ContactPerson contactPerson = (ContactPerson)panel1.Controls[0];
                if (!ValidateSaveContactName(contactPerson))
                {
                    DialogResult = DialogResult.None;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }

            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The panel is anchored on all four sides so it grows with the form, while the buttons
        /// stay anchored to the bottom-right corner.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOK = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            SuspendLayout();
            // 
            // buttonOK
            // 
            buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            buttonOK.Location = new System.Drawing.Point(111, 244);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(128, 24);
            buttonOK.TabIndex = 0;
            buttonOK.Text = "OK";
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            buttonCancel.Location = new System.Drawing.Point(245, 245);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(117, 24);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            panel1.Location = new System.Drawing.Point(8, 8);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(355, 221);
            panel1.TabIndex = 2;
            // 
            // FrmDialog
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(373, 284);
            Controls.Add(panel1);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmDialog";
            ShowInTaskbar = false;
            Text = "FrmDialog";
            ResumeLayout(false);
        }
    }
}
