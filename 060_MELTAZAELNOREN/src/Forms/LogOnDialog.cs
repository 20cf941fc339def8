/*
 * Runs a logon dialog that loads its user list from GetLogOnUsers handlers each time it is shown,
 * preselecting the entry that matches the reported last user. On the OK click, the typed name and
 * password are first matched against the loaded entries by PUP, then by OBTP; failing both, the
 * raw typed text is used. Those credentials then go to ValidateLogonData handlers. A failed check
 * shows the handler's message and sets the form's DialogResult back to None, so the dialog stays
 * open. A successful check outside the PUP path then opens a NewPasswordDialog; if that is
 * confirmed, SaveUserData handlers receive the new password and the current time.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// Requested by the event GetLogOnUsers
    /// </summary>
    public class GetLogOnUsersEventArgs : System.EventArgs
    {
        #region Fields (2)

        private string lastUser;
        private List<IUserDetails> users;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Constructor
        /// </summary>
        public GetLogOnUsersEventArgs()
        {
            lastUser = string.Empty;
            users = new List<IUserDetails>();
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// gets the laso logon user name
        /// </summary>
        public string LastUser
        {
            set
            {
                lastUser = value;
            }
            get
            {
                return lastUser;
            }
        }

        /// <summary>
        /// returns the list of LogOnUsers
        /// </summary>
        public List<IUserDetails> Users
        {
            // Returns the live list rather than a copy, so handlers may add entries through Users
            // directly as well as through AddUser.
            get
            {
                return users;
            }
        }

        #endregion Properties

        #region Methods (1)

        /// <summary>
        /// Adds a user to the user list
        /// </summary>
        /// <param name="user">a user</param>
        public void AddUser(IUserDetails user)
        {
            if (users == null)
            {
                users = new List<IUserDetails>();
            }

            users.Add(user);
        }

        #endregion Methods
    }

    /// <summary>
    /// LogOn dialog form for EvvoDor SAFS
    /// </summary>
    public class LogOnDialog : LoginDialogBase
    {
        #region Fields (10) 

        private string applicationName;
        /// <summary>
        /// Used twice: it restricts which loaded entries can match in both Find methods, and it is
        /// passed on unchanged when validation falls back to the typed text.
        /// </summary>
        private string editorID;
        private ComboBox cboUserName;
        private Label lblPassword;
        private Label lblUserName;
        private PictureBox pictureBox1;
        private TextBox textPassword;

    /// <summary>EventHandler is defined. Handlers have to be connected.</summary>
    public event EventHandler<GetLogOnUsersEventArgs> GetLogOnUsers;
    /// <summary>EventHandler is defined. Handlers have to be connected.</summary>
    public event EventHandler<ValidateLogonDataEventArgs> ValidateLogonData;
    /// <summary>EventHandler is defined. Handlers have to be connected.</summary>
    public event EventHandler<ValidateLogonDataEventArgs> SaveUserData;
        #endregion Fields 
        
        #region Constructors (2) 

        /// <param name="applicationName">name of the application which is logged into</param>
        /// <param name="editorID">identification of the application</param>
        public LogOnDialog(string applicationName, string editorID)
            : this()
        {
            // The chained parameterless constructor has already built the controls and set both
            // fields to empty strings; these assignments overwrite them.
            this.applicationName = applicationName;
            this.editorID = editorID;
        }

        /// <summary>
        /// Default Konstruktor.
        /// </summary>
        public LogOnDialog()
        {
            // Must run first because it wires the OK click and Shown handlers. buttonOK and
            // buttonCancel are inherited from the base dialog.
            InitializeComponent();
            applicationName = string.Empty;
            editorID = string.Empty;
        }

        #endregion Constructors 

        #region Methods (13) 

        /// <summary>
        /// buttonOK carries DialogResult.OK, so WinForms sets the form's result to OK before the
        /// Click handler runs. buttonOK_Click keeps the form open by resetting that result to None.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cboUserName = new System.Windows.Forms.ComboBox();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(184, 198);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Log on";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(280, 198);
            this.buttonCancel.TabIndex = 4;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBox1.BackgroundImage = global::MELTAZA.ELNOREN.Forms.Properties.Resources.EvvoDorSlogan;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(56, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(260, 90);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // cboUserName
            // 
            this.cboUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboUserName.FormattingEnabled = true;
            this.cboUserName.Location = new System.Drawing.Point(163, 122);
            this.cboUserName.MaxLength = 30;
            this.cboUserName.Name = "cboUserName";
            this.cboUserName.Size = new System.Drawing.Size(195, 21);
            this.cboUserName.TabIndex = 1;
            // 
            // textPassword
            // 
            this.textPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPassword.Location = new System.Drawing.Point(162, 161);
            this.textPassword.MaxLength = 30;
            this.textPassword.Name = "textPassword";
            this.textPassword.PasswordChar = '*';
            this.textPassword.Size = new System.Drawing.Size(196, 20);
            this.textPassword.TabIndex = 2;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(8, 114);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(148, 34);
            this.lblUserName.TabIndex = 5;
            this.lblUserName.Text = "User name:";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(8, 154);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(148, 34);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "UnlockPin oder Passwort:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LogOnDialog
            // 
            this.ClientSize = new System.Drawing.Size(370, 230);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cboUserName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.textPassword);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(376, 262);
            this.Name = "LogOnDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Anmeldung an ???Soft";
            this.Shown += new System.EventHandler(this.LogOnDialog_Shown);
            this.Controls.SetChildIndex(this.textPassword, 0);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.cboUserName, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.lblPassword, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Translates the UI
        /// </summary>
        protected override void TranslateUI()
        {
            // Each call passes a text id and the text to use when no translation is supplied.
            buttonOK.Text = OnGetTranslation(15522, "&anmelden");
            buttonCancel.Text = OnGetTranslation(15524, "&abbrechen");
            lblUserName.Text = OnGetTranslation(15504, "Benutzername");
            lblPassword.Text = OnGetTranslation(15523, "UnlockPin oder Passwort");
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Does nothing if the event did not come from a Button, and then the OK result set by
            // the button stands.
            Button btn = sender as Button;

            if (btn != null)
            {
                // The PUP match is tried before the OBTP match, and the raw typed text is used
                // only when neither finds a loaded entry.
                IUserDetails user = FindTrainingPwdWithPup();

                if (user == null)
                {
                    user = FindTrainingPwd();

                    if (user == null)
                    {
                        LogonDataValidation(cboUserName.Text, textPassword.Text, editorID);
                    }
                    else
                    {
                        // Passes the matched entry's own name, OBTP and EditorID rather than the
                        // typed text.
                        LogonDataValidation(user.UserName, user.OBTP, user.EditorID);
                    }
                }
                else
                {
                    // A PUP match is validated directly and skips the new-password step that
                    // LogonDataValidation adds.
                    ValidateLogonDataEventArgs ve = new ValidateLogonDataEventArgs(user.UserName, user.OBTP, user.EditorID);
                    OnValidateLogonData(ve);

                    if (!ve.ValidatedOK)
                    {
                        MessageBox.Show(ParentForm, ve.NotValidatedMessage);
                        // Setting None cancels the OK result the button assigned, so the dialog
                        // does not close.
                        base.DialogResult = System.Windows.Forms.DialogResult.None;
                    }
                }
            }

        }

        /// <summary>
        /// Raises the event SaveUserData
        /// </summary>
        /// <param name="e">an instance of ValidateLogonDataEventArgs</param>
        private void OnSaveUserData(ValidateLogonDataEventArgs e)
        {
            if (SaveUserData != null)
                SaveUserData(this, e);
        }

        /// <summary>
        /// Raises the event ValidateLogonData
        /// </summary>
        /// <param name="e">an instance of ValidateLogonDataEventArgs</param>
        private void OnValidateLogonData(ValidateLogonDataEventArgs e)
        {
            // With no handler attached, ValidatedOK keeps its default false, so every logon
            // attempt is rejected with an empty message.
            if (ValidateLogonData != null)
                ValidateLogonData(this, e);
        }

        private void LogonDataValidation(string userName, string trainingPassword, string editorID)
        {
            ValidateLogonDataEventArgs ve = new ValidateLogonDataEventArgs(userName, trainingPassword, editorID);
            OnValidateLogonData(ve);

            if (!ve.ValidatedOK)
            {
                string title = OnGetTranslation(15522, "Data Station");

                MessageBox.Show(ParentForm, ve.NotValidatedMessage, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                base.DialogResult = System.Windows.Forms.DialogResult.None;
            }
            else
            {
                // Even after successful validation, cancelling the new-password dialog keeps this
                // dialog open.
                if (EnterNewPersonalUserPassword(ve) == System.Windows.Forms.DialogResult.Cancel)
                {
                    base.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            }
        }

        private DialogResult EnterNewPersonalUserPassword(ValidateLogonDataEventArgs ve)
        {
            DialogResult dr = base.DialogResult;

            NewPasswordDialog npwDlg = new NewPasswordDialog(ve.UserName, ve.TrainingPassword);
            // Forwards the child dialog's translation requests through this dialog's own
            // OnGetTranslation.
            npwDlg.GetTranslation += new EventHandler<GetTranslationEventArgs>(newPwdDlg_GetTranslation);

            dr = npwDlg.ShowDialog(ParentForm);
            if (dr == DialogResult.OK)
            {
                // Only on OK are the new password and the current time written onto the same args
                // object that validation filled, before SaveUserData handlers receive it.
                ve.PassWord = npwDlg.ValidatedPassword;
                ve.LastLogon = DateTime.Now;
                OnSaveUserData(ve);
            }

            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // after ValidatedPassword has been read.
            npwDlg.Dispose();

            return dr;
        }

        private void newPwdDlg_GetTranslation(object sender, GetTranslationEventArgs e)
        {
            e.TransText = OnGetTranslation(e.TextID, e.TransText);
        }

        /// <summary>
        /// finds a logon user with logon user name, pup and editorId 
        /// </summary>
        /// <returns>an instance of IUserDetails or null if not found</returns>
        private IUserDetails FindTrainingPwdWithPup()
        {
            IUserDetails user = null;

            // The loop does not break, so if several entries match, the last one in the combo box
            // wins.
            foreach (IUserDetails ud in cboUserName.Items)
            {
                if (StrEq(ud.EditorID, editorID)
                    && StrEq(ud.UserName, cboUserName.Text)
                    && StrEq(ud.PUP, textPassword.Text))
                {
                    user = ud;
                }
            }

            return user;
        }

        /// <summary>
        /// finds a logon user with logon user name, training password und editorId 
        /// </summary>
        /// <returns>an instance of IUserDetails or null if not found</returns>
        private IUserDetails FindTrainingPwd()
        {
            IUserDetails user = null;

            foreach (IUserDetails ud in cboUserName.Items)
            {
                if (StrEq(ud.EditorID, editorID)
                    && StrEq(ud.UserName, cboUserName.Text)
                    && StrEq(ud.OBTP, textPassword.Text))
                {
                    user = ud;
                }
            }

            return user;
        }

        /// <summary>
        /// Runs on each showing: it retranslates the labels, rebuilds the title and reloads the
        /// user list.
        /// </summary>
        private void LogOnDialog_Shown(object sender, EventArgs e)
        {
            TranslateUI();

            if (!string.IsNullOrEmpty(applicationName))
            {
                // The placeholder is replaced in the translated text; for example, an
                // applicationName of "X" yields "Anmeldung an X" when the default text is used.
                string appLogonText = OnGetTranslation(15525, "Anmeldung an %application%");
                this.Text = appLogonText.Replace("%application%", applicationName);
            }
            else
            {
                this.Text = OnGetTranslation(15522, "Log on");
            }

            OnGetLogOnUsers();
        }

        private void OnGetLogOnUsers()
        {
            int index = -1;
            int insertIndex;
            // Cleared first so that a repeated Shown does not duplicate entries and leftover
            // entries cannot match in the Find methods.
            cboUserName.Items.Clear();

            if (GetLogOnUsers != null)
            {
                GetLogOnUsersEventArgs e = new GetLogOnUsersEventArgs();
                GetLogOnUsers(this, e);

                if (e.Users != null)
                {
                    foreach (IUserDetails ud in e.Users)
                    {
                        // Items.Add returns the new entry's position; the position of the last
                        // entry whose name matches LastUser is kept.
                        insertIndex = cboUserName.Items.Add(ud);

                        if (StrEq(ud.UserName, e.LastUser))
                        {
                            index = insertIndex;
                        }
                    }

                    // For example, with users A, B and C and LastUser "B", the index becomes 1 and
                    // B is selected; with no match, nothing is selected.
                    if (index >= 0)
                    {
                        cboUserName.SelectedIndex = index;
                    }
                }
            }
        }
        #endregion Methods 
    }
}
