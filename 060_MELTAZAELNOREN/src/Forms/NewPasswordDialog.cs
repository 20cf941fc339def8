/*
 * Collects a new password twice and hands it out through ValidatedPassword. The OK handler checks,
 * in order, a minimum length of 6, that the entry differs from trainingPassword, and that both
 * boxes match. On failure it shows the message in lblInfo with the warning panel and keeps the
 * dialog open. The Shown handler translates the labels and builds the caption from userName. Both
 * text boxes share a TextChanged handler that clears a box once it exceeds maxPwdLength.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;


namespace MELTAZA.ELNOREN.Forms
{
    public class NewPasswordDialog : LoginDialogBase
    {
        #region private member *******************************************

        /// <summary>
        /// Upper limit in characters, checked by textPassword_TextChanged; the boxes' MaxLength is
        /// set one higher.
        /// </summary>
        private const int maxPwdLength = 30;

        /// <summary>
        /// Value the new password must not equal; it stays empty unless the two-argument
        /// constructor supplies it.
        /// </summary>
        private string                      trainingPassword;
        /// <summary>
        /// Filled only by a successful OK click and emptied again by Cancel.
        /// </summary>
        private string                      validatedPassword;
        private string                      userName;

        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblPasswordRepeat;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Panel picInformation;
        private System.Windows.Forms.TextBox textPassword;
        private System.Windows.Forms.TextBox textPasswordRepeat;


        #endregion // private member **************************************


        #region Construction/Destruction *********************************

        /// <summary>
        /// Chains to the parameterless constructor first, so its empty defaults are assigned before
        /// these arguments overwrite them.
        /// </summary>
        public NewPasswordDialog(string userName, string trainingPwd)
            : this()
        {
            this.userName = userName;
            this.trainingPassword = trainingPwd;
        }

        public NewPasswordDialog(string userName)
            : this()
        {
            this.userName = userName;
        }

        public NewPasswordDialog()
        {
            InitializeComponent();

            // These resets run before the chaining constructors' bodies, so they never undo the
            // values passed to those constructors.
            userName             = string.Empty;
            validatedPassword    = string.Empty;
            trainingPassword     = string.Empty;

            this.picInformation.Visible = false;
            this.SetInfoLabelSize(false);

            // UTF-8 Textlänge
            // 30 Zeichen dürfte also die maximale Byte-Länge von 128 nicht überschreiten.
            this.textPassword.MaxLength = maxPwdLength + 1;
            // Allowing one character past the limit lets textPassword_TextChanged see a length of
            // 31, warn and clear the box. At exactly 30 the box would just refuse further input
            // silently.
            this.textPasswordRepeat.MaxLength = maxPwdLength + 1;
        }
        #endregion


        #region Public Methods ***********************************************

        /// <summary>
        /// Returns an empty string unless OK passed every check.
        /// </summary>
        public string ValidatedPassword
        {
            get { return validatedPassword; }
        }

        protected override void TranslateUI()
        {
            buttonOK.Text = this.OnGetTranslation(10011, "&OK");
            buttonCancel.Text = this.OnGetTranslation(10012, "&abbrechen");

            this.lblPassword.Text = this.OnGetTranslation(15505, "Passwort:");
            this.lblPasswordRepeat.Text = this.OnGetTranslation(15527, "Passwort wiederholen:");

            this.lblInfo.Text = this.OnGetTranslation(15528, "Diese Anwendung benötigt ein Passwort. Bitte geben Sie ein Passwort Ihrer Wahl ein.");
        }

        #endregion


        #region --- eventhandling ------------------------------------------

        /// <summary>
        /// Clears any earlier result, so a caller reading ValidatedPassword after Cancel gets an
        /// empty string.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.validatedPassword = string.Empty;
        }

        /// <summary>
        /// Durch den Klick auf den OK-Button soll der Benutzerdialog geschlossen werden,
        /// wenn die Eingaben synchr. sind.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Checks run in a fixed order, and only the first failure is reported. For example,
            // the five-character entry "abc12" gets the minimum-length message even if the repeat
            // box differs.
            if (this.textPassword.Text.Length >= 6)
            {
                if (!StrEq(this.textPassword.Text, this.trainingPassword))
                {
                    if (!StrEq(this.textPassword.Text, this.textPasswordRepeat.Text))
                    {
                        string msg = this.OnGetTranslation(15530, "The passwords are not identical.");
                        this.PasswordErrorMessage(msg);
                        // Setting DialogResult back to None keeps the modal dialog open so the
                        // user can correct the entry.
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    else
                    {
                        this.validatedPassword = this.textPassword.Text;
                        this.DialogResult = DialogResult.OK;
                    }
                }
                else
                {
                    string msg = this.OnGetTranslation(15531, "Bitte benutzen Sie nicht das Unlock Pin als Passwort.");
                    this.PasswordErrorMessage(msg);
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            else
            {
                string msg = this.OnGetTranslation(15532, "Das Passwort muss mindestens %MinLength% Zeichen lang sein.");
                // The literal 6 must match the length test above. Otherwise the message states a
                // different minimum than the one enforced.
                msg = msg.Replace("%MinLength%", (6).ToString(CultureInfo.CurrentCulture));
                this.PasswordErrorMessage(msg);
                this.DialogResult = DialogResult.None;
                return;
            }
        }


        private void NewPasswordDialog_Shown(object sender, System.EventArgs e)
        {
            // Translation runs on every show rather than in the constructor.
            TranslateUI();

            // With no user name, the caption is blanked instead of keeping the designer
            // placeholder text.
            if (this.userName.Length > 0)
            {
                string caption = this.OnGetTranslation(15526, "Passwortvergabe für %username%");
                this.Text = caption.Replace("%username%", this.userName);
            }
            else
            {
                this.Text = string.Empty;
            }
        }        
       
        private void PasswordErrorMessage(string msg)
        {
            // Shows the warning panel and shifts lblInfo right before the message replaces the
            // info text.
            this.SetInfoLabelSize(true);

            this.lblInfo.Text = msg;
        }

        private void SetInfoLabelSize(bool picInfoVisibility)
        {
            int offset = 9;     // Abstand der Elemente innnerhalb des Formular Nullpunkt (0,0)

            Size clientSize = this.ClientSize;
            Rectangle clientRect = this.ClientRectangle;

            this.picInformation.Visible = picInfoVisibility;

            // Bildinformation
            if (this.picInformation.Visible)
            {               
                this.picInformation.Location = new Point(offset, offset);                

                // With the designer width of 64, the label starts at 64 + 9 + 9 = 82.
                int lft = this.picInformation.Width + offset + offset;
                
                // Infotext
                this.lblInfo.Location = new Point(lft, offset);

                // With the designer client width of 441, this gives 441 − 82 − 9 = 350, leaving a
                // right margin equal to offset.
                int wdh = clientRect.Width - lft - offset;

                this.lblInfo.Width = wdh;
            }
            else
            {
                this.lblInfo.Location = new Point(offset, offset);
                // Without the panel, the label spans the client width minus both margins, for
                // example 441 − 18 = 423.
                this.lblInfo.Width = clientSize.Width - (2 * offset);
            }
        }
        #endregion // eventhandling


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.textPasswordRepeat = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblPasswordRepeat = new System.Windows.Forms.Label();
            this.picInformation = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(255, 157);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(351, 157);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.BackColor = System.Drawing.Color.White;            
            this.lblInfo.Location = new System.Drawing.Point(78, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(351, 52);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = "Diese Anwendung benötigt ein Passwort. Bitte geben Sie ein Passwort Ihrer Wahl e" +
                "in.";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textPassword
            // 
            this.textPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textPassword.Location = new System.Drawing.Point(185, 76);
            this.textPassword.MaxLength = maxPwdLength;
            this.textPassword.Name = "textPassword";
            this.textPassword.PasswordChar = '*';
            this.textPassword.Size = new System.Drawing.Size(244, 20);
            this.textPassword.TabIndex = 1;
            this.textPassword.TextChanged += new System.EventHandler(this.textPassword_TextChanged);
            // 
            // textPasswordRepeat
            // 
            this.textPasswordRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textPasswordRepeat.Location = new System.Drawing.Point(185, 111);
            this.textPasswordRepeat.MaxLength = maxPwdLength;
            this.textPasswordRepeat.Name = "textPasswordRepeat";
            this.textPasswordRepeat.PasswordChar = '*';
            this.textPasswordRepeat.Size = new System.Drawing.Size(244, 20);
            this.textPasswordRepeat.TabIndex = 2;
            this.textPasswordRepeat.TextChanged += new System.EventHandler(this.textPassword_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(15, 76);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(152, 23);
            this.lblPassword.TabIndex = 5;
            this.lblPassword.Text = "Passwort:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPasswordRepeat
            // 
            this.lblPasswordRepeat.Location = new System.Drawing.Point(15, 108);
            this.lblPasswordRepeat.Name = "lblPasswordRepeat";
            this.lblPasswordRepeat.Size = new System.Drawing.Size(152, 23);
            this.lblPasswordRepeat.TabIndex = 6;
            this.lblPasswordRepeat.Text = "Passwort wiederholen:";
            this.lblPasswordRepeat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picInformation
            // 
            this.picInformation.BackgroundImage = global::MELTAZA.ELNOREN.Forms.Properties.Resources.warning;
            this.picInformation.BackgroundImageLayout = ImageLayout.Zoom;
            this.picInformation.Location = new System.Drawing.Point(8, 9);
            this.picInformation.Name = "picInformation";
            this.picInformation.Size = new System.Drawing.Size(64, 52);
            this.picInformation.TabIndex = 8;
            // 
            // NewPasswordDialog
            // 
            this.ClientSize = new System.Drawing.Size(441, 189);
            this.Controls.Add(this.picInformation);
            this.Controls.Add(this.lblPasswordRepeat);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.textPasswordRepeat);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.textPassword);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(447, 221);
            this.Name = "NewPasswordDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Passwortvergabe für ???User";
            this.Shown += new System.EventHandler(this.NewPasswordDialog_Shown);
            this.Controls.SetChildIndex(this.textPassword, 0);
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.textPasswordRepeat, 0);
            this.Controls.SetChildIndex(this.lblPassword, 0);
            this.Controls.SetChildIndex(this.lblPasswordRepeat, 0);
            this.Controls.SetChildIndex(this.picInformation, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Handles both password boxes; sender tells which box to clear.
        /// </summary>
        private void textPassword_TextChanged(object sender, EventArgs e)
        {            
            TextBox tb = sender as TextBox;            
            if(tb != null && tb.Text.Length > maxPwdLength)            
            {
                string msg = this.OnGetTranslation(15533, "The password exceeds the length of %MaxLength% characters.");
                MessageBox.Show(this, msg.Replace("%MaxLength%", maxPwdLength.ToString(CultureInfo.CurrentUICulture)));
                // Clearing raises TextChanged again with length 0, which passes the check, so the
                // handler does not loop.
                tb.Text = string.Empty;
            }
        }
    }
}
