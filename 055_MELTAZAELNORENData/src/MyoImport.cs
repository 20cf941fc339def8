/*
 * Shows a modal dialog that asks the user, once per imported MyoSoft job, for the patient's
 * amputation side and level. The caller assigns PatientDetails, subscribes GetTranslation and
 * calls InitDialog before showing the form. Afterwards it reads DialogAnswer, ApplyToAll, JobType
 * and Amputation. The button click handlers record the user's choice in the answer field. The
 * buttons' designer DialogResult values are what close the form, so DialogAnswer, not the
 * ShowDialog return value, tells Stop Import apart from skip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Handles the import of data from Myosoft
    /// </summary>
    public class MyoImport : Form
    {
        private const string MYOFAB_EDITOR_ID = "MyoTest Editor";
        private const string MYOFAB_ARCHIVE_CLASS = "MYOFAB";
        private const string MYOFAB_EMGBUFFER_ID = "signalbuf";
        private const string MYOFAB_ARCHIVE_VERSION = "0.1";
        private System.ComponentModel.IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private CheckBox chkApplyToAll;
        private RadioButton rdbShoulderDis;
        private RadioButton rdbTranshumaral;
        private RadioButton rdbElbowdis;
        private Label lblMsg;
        private RadioButton rdbTransradial;
        private RadioButton rdbWristDis;
        private RadioButton rdbTranscarpal;
        private Button buttonStopImport;
        private Panel panel1;
        private TextBox txtPatient;
        private Label lblAmputationSide;
        private Label lblPatient;
        private ComboBox cboAmputationSide;
        private string defaultJobType;

        /// <summary>
        /// Delegate for getting translations
        /// </summary>
        public event OnGetTranslation GetTranslation;

        /// <summary>
        /// Constructor of MyoImport
        /// </summary>
        public MyoImport()
        {
            // Stays empty unless the job-type constructor overwrites it.
            defaultJobType = string.Empty;
            // Starts as Cancel, so closing the window without pressing a button reports the same
            // as skip.
            answer = DialogResult.Cancel;
            // InitializeComponent must run first because ClearDialog and ShowPatientData use the
            // controls it creates.
            InitializeComponent();
            // Replaces the designer's string items in the side combo with Side values; without
            // this, the cast in Amputation would fail.
            ClearDialog();
            this.BackColor = Color.FromArgb(197, 212, 232);
        }

        /// <summary>
        /// Constructor of MyoImport
        /// </summary>
        /// <param name="jobType"> type of job </param>
        public MyoImport(string jobType)
            : this()
        {
            // The comparison is case-insensitive, so "valvovik" also hides the level buttons.
            defaultJobType = jobType;
            // if default job type is valvovik hide the amputation level radio buttons
            if (StrEq(jobType, "ValvoVik"))
            {
                // Shrinks the form so the hidden level area no longer takes space. With every
                // level button hidden and unchecked, JobType falls back to "TR".
                this.Size = new Size(505, 229);
                lblMsg.Visible = false;
                rdbElbowdis.Visible = false;
                rdbShoulderDis.Visible = false;
                rdbTranscarpal.Visible = false;
                rdbTranshumaral.Visible = false;
                rdbTransradial.Visible = false;
                rdbWristDis.Visible = false;
            }
        }

        private IPatientDetails patientDetails;

        /// <summary>
        /// Property PatientDetails
        /// </summary>
        public IPatientDetails PatientDetails
        {
            get
            {
                return patientDetails;
            }
            set
            {
                // The setter also refreshes the patient textbox, unless ApplyToAll is already
                // checked.
                patientDetails = value;
                ShowPatientData();
            }
        }

        /// <summary>
        /// Written only by the three button click handlers; exposed read-only through DialogAnswer.
        /// </summary>
        private DialogResult answer;

        /// <summary>
        /// Property DialogAnswer
        /// </summary>
        public DialogResult DialogAnswer
        {
            // Abort means Stop Import, OK means accept, and Cancel means skip or a closed window.
            get
            {
                return answer;
            }
        }

        /// <summary>
        /// Property ApplyToAll
        /// </summary>
        public bool ApplyToAll
        {
            get
            {
                // Read live from the checkbox, so it reflects the state when the caller asks,
                // normally after the dialog closes.
                return chkApplyToAll.Checked;
            }
        }

        /// <summary>
        /// Property JobType
        /// </summary>
        public string JobType
        {
            get
            {
                // If no level button is checked, GetJobType returns this fallback. For example, an
                // untouched dialog yields "TR".
                return GetJobType("TR");
            }
        }

        /// <summary>
        /// Property Amputation
        /// </summary>
        public Side Amputation
        {
            get
            {
                // Works because ClearDialog filled the combo with Side values and selected index
                // 0. As a DropDownList, the combo keeps a selection, which is Side.unknown by
                // default.
                Side amp = (Side)cboAmputationSide.SelectedItem;
                return amp;
            }
        }

        /// <summary>
        /// Initializes the dialog
        /// </summary>
        public void InitDialog()
        {
            // Must be called after GetTranslation has subscribers; otherwise every caption keeps
            // its designer English text.
            Translations();
        }

        /// <summary>
        /// Compare two strings
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        private static bool StrEq(string s1, string s2)
        {
            bool ret = false;
            // Ordinal comparison ignoring case, so "VALVOVIK" and "ValvoVik" match. Two nulls also
            // compare equal.
            if (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Get translations
        /// </summary>
        /// <param name="id"></param>
        /// <param name="txt"></param>
        private void RaiseGetTranslation(int id, ref string txt)
        {
            // With no subscriber, the text passed in is left unchanged, so the control keeps its
            // current caption.
            if (this.GetTranslation != null)
            {
                this.GetTranslation(this, id, ref txt);
            }
        }

        /// <summary>
        /// Translations
        /// </summary>
        private void Translations()
        {
            // Each caption is sent with its current text as the default, and the handler may
            // replace it through the ref parameter. The pattern repeats for every control and
            // finally for the window title.
            string txt = lblPatient.Text;
            RaiseGetTranslation(18023, ref txt);
            lblPatient.Text = txt;

            txt = lblAmputationSide.Text;
            RaiseGetTranslation(18024, ref txt);
            lblAmputationSide.Text = txt;

            txt = lblMsg.Text;
            RaiseGetTranslation(18025, ref txt);
            lblMsg.Text = txt;

            txt = chkApplyToAll.Text;
            RaiseGetTranslation(18026, ref txt);
            chkApplyToAll.Text = txt;

            txt = rdbShoulderDis.Text;
            RaiseGetTranslation(18027, ref txt);
            rdbShoulderDis.Text = txt;

            txt = rdbTranshumaral.Text;
            RaiseGetTranslation(18028, ref txt);
            rdbTranshumaral.Text = txt;

            txt = rdbElbowdis.Text;
            RaiseGetTranslation(18029, ref txt);
            rdbElbowdis.Text = txt;

            txt = rdbTransradial.Text;
            RaiseGetTranslation(18030, ref txt);
            rdbTransradial.Text = txt;

            txt = rdbWristDis.Text;
            RaiseGetTranslation(18031, ref txt);
            rdbWristDis.Text = txt;

            txt = rdbTranscarpal.Text;
            RaiseGetTranslation(18032, ref txt);
            rdbTranscarpal.Text = txt;

            txt = buttonOK.Text;
            RaiseGetTranslation(10011, ref txt);
            buttonOK.Text = txt;

            txt = buttonCancel.Text;
            RaiseGetTranslation(18034, ref txt);
            buttonCancel.Text = txt;

            txt = buttonStopImport.Text;
            RaiseGetTranslation(18033, ref txt);
            buttonStopImport.Text = txt;

            txt = this.Text;
            RaiseGetTranslation(10000, ref txt);
            this.Text = txt;
        }

        /// <summary>
        /// Clears the dialog
        /// </summary>
        private void ClearDialog()
        {
            txtPatient.Text = string.Empty;
            // The designer's string entries are removed before the enum values are added, so the
            // combo never holds both kinds.
            cboAmputationSide.Items.Clear();
            cboAmputationSide.Text = string.Empty;
            cboAmputationSide.Items.Add(Side.unknown);
            cboAmputationSide.Items.Add(Side.left);
            cboAmputationSide.Items.Add(Side.right);
            // Selecting index 0 makes Side.unknown the default side for each new dialog.
            cboAmputationSide.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the patient data in the dialog
        /// if applyToAll is not set
        /// </summary>
        private void ShowPatientData()
        {
            // When ApplyToAll is checked, the textbox keeps the previous patient's text instead of
            // the new one.
            if (!chkApplyToAll.Checked && patientDetails != null)
            {
                txtPatient.Text = patientDetails.ToString();
            }
        }

        /// <summary>
        /// Event handler for clicking the Stop Import Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStopImport_Click(object sender, EventArgs e)
        {
            // The button's designer DialogResult is Cancel, which closes the form. This field is
            // the only place where Abort is recorded.
            answer = DialogResult.Abort;
        }

        /// <summary>
        /// Event handler for clicking the skip Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Matches the button's own DialogResult; this is also the form's CancelButton, so Esc
            // takes this path.
            answer = DialogResult.Cancel;
        }

        /// <summary>
        /// Event handler for clicking the Ok Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Also reached through Enter, because this button is the form's AcceptButton.
            answer = DialogResult.OK;
        }

        /// <summary>
        /// Get selected job type
        /// </summary>
        /// <param name="currentJobType"></param>
        /// <returns></returns>
        private string GetJobType(string currentJobType)
        {
            // All six level buttons sit directly on the form and share one radio group, so at most
            // one is checked and the order of the checks does not change the result.
            string ret = currentJobType;
            if (rdbElbowdis.Checked)
            {
                ret = "ED";
            }
            else if (rdbShoulderDis.Checked)
            {
                ret = "SD";
            }
            else if (rdbTranscarpal.Checked)
            {
                ret = "TC";
            }
            else if (rdbTranshumaral.Checked)
            {
                ret = "TH";
            }
            else if (rdbTransradial.Checked)
            {
                ret = "TR";
            }
            else if (rdbWristDis.Checked)
            {
                ret = "WD";
            }
            return ret;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose; the base class
            // then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.chkApplyToAll = new System.Windows.Forms.CheckBox();
            this.rdbShoulderDis = new System.Windows.Forms.RadioButton();
            this.rdbTranshumaral = new System.Windows.Forms.RadioButton();
            this.rdbElbowdis = new System.Windows.Forms.RadioButton();
            this.lblMsg = new System.Windows.Forms.Label();
            this.rdbTransradial = new System.Windows.Forms.RadioButton();
            this.rdbWristDis = new System.Windows.Forms.RadioButton();
            this.rdbTranscarpal = new System.Windows.Forms.RadioButton();
            this.buttonStopImport = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cboAmputationSide = new System.Windows.Forms.ComboBox();
            this.txtPatient = new System.Windows.Forms.TextBox();
            this.lblAmputationSide = new System.Windows.Forms.Label();
            this.lblPatient = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(162, 363);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(103, 26);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(271, 363);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(103, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "skip";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // chkApplyToAll
            // 
            this.chkApplyToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkApplyToAll.AutoSize = true;
            this.chkApplyToAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkApplyToAll.Location = new System.Drawing.Point(12, 320);
            this.chkApplyToAll.Name = "chkApplyToAll";
            this.chkApplyToAll.Size = new System.Drawing.Size(235, 18);
            this.chkApplyToAll.TabIndex = 2;
            this.chkApplyToAll.Text = "apply this decision to all imported MYO jobs";
            this.chkApplyToAll.UseVisualStyleBackColor = true;
            // 
            // rdbShoulderDis
            // 
            this.rdbShoulderDis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdbShoulderDis.AutoSize = true;
            this.rdbShoulderDis.Location = new System.Drawing.Point(159, 157);
            this.rdbShoulderDis.Name = "rdbShoulderDis";
            this.rdbShoulderDis.Size = new System.Drawing.Size(134, 17);
            this.rdbShoulderDis.TabIndex = 4;
            this.rdbShoulderDis.TabStop = true;
            this.rdbShoulderDis.Text = "Shoulder disarticulation";
            this.rdbShoulderDis.UseVisualStyleBackColor = true;
            // 
            // rdbTranshumaral
            // 
            this.rdbTranshumaral.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdbTranshumaral.AutoSize = true;
            this.rdbTranshumaral.Location = new System.Drawing.Point(159, 180);
            this.rdbTranshumaral.Name = "rdbTranshumaral";
            this.rdbTranshumaral.Size = new System.Drawing.Size(89, 17);
            this.rdbTranshumaral.TabIndex = 5;
            this.rdbTranshumaral.TabStop = true;
            this.rdbTranshumaral.Text = "Transhumeral";
            this.rdbTranshumaral.UseVisualStyleBackColor = true;
            // 
            // rdbElbowdis
            // 
            this.rdbElbowdis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdbElbowdis.AutoSize = true;
            this.rdbElbowdis.Location = new System.Drawing.Point(159, 203);
            this.rdbElbowdis.Name = "rdbElbowdis";
            this.rdbElbowdis.Size = new System.Drawing.Size(121, 17);
            this.rdbElbowdis.TabIndex = 6;
            this.rdbElbowdis.TabStop = true;
            this.rdbElbowdis.Text = "Elbow disarticualtion";
            this.rdbElbowdis.UseVisualStyleBackColor = true;
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.Location = new System.Drawing.Point(19, 98);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(471, 49);
            this.lblMsg.TabIndex = 7;
            this.lblMsg.Text = "Please select the amputation level for this patient ...";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rdbTransradial
            // 
            this.rdbTransradial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdbTransradial.AutoSize = true;
            this.rdbTransradial.Location = new System.Drawing.Point(159, 226);
            this.rdbTransradial.Name = "rdbTransradial";
            this.rdbTransradial.Size = new System.Drawing.Size(77, 17);
            this.rdbTransradial.TabIndex = 8;
            this.rdbTransradial.TabStop = true;
            this.rdbTransradial.Text = "Transradial";
            this.rdbTransradial.UseVisualStyleBackColor = true;
            // 
            // rdbWristDis
            // 
            this.rdbWristDis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdbWristDis.AutoSize = true;
            this.rdbWristDis.Location = new System.Drawing.Point(159, 249);
            this.rdbWristDis.Name = "rdbWristDis";
            this.rdbWristDis.Size = new System.Drawing.Size(116, 17);
            this.rdbWristDis.TabIndex = 9;
            this.rdbWristDis.TabStop = true;
            this.rdbWristDis.Text = "Wrist disarticulation";
            this.rdbWristDis.UseVisualStyleBackColor = true;
            // 
            // rdbTranscarpal
            // 
            this.rdbTranscarpal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.rdbTranscarpal.AutoSize = true;
            this.rdbTranscarpal.Location = new System.Drawing.Point(159, 272);
            this.rdbTranscarpal.Name = "rdbTranscarpal";
            this.rdbTranscarpal.Size = new System.Drawing.Size(81, 17);
            this.rdbTranscarpal.TabIndex = 10;
            this.rdbTranscarpal.TabStop = true;
            this.rdbTranscarpal.Text = "Transcarpal";
            this.rdbTranscarpal.UseVisualStyleBackColor = true;
            // 
            // buttonStopImport
            // 
            this.buttonStopImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStopImport.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonStopImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStopImport.Location = new System.Drawing.Point(380, 363);
            this.buttonStopImport.Name = "buttonStopImport";
            this.buttonStopImport.Size = new System.Drawing.Size(103, 26);
            this.buttonStopImport.TabIndex = 12;
            this.buttonStopImport.Text = "Stop Import";
            this.buttonStopImport.UseVisualStyleBackColor = true;
            this.buttonStopImport.Click += new System.EventHandler(this.buttonStopImport_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.cboAmputationSide);
            this.panel1.Controls.Add(this.txtPatient);
            this.panel1.Controls.Add(this.lblAmputationSide);
            this.panel1.Controls.Add(this.lblPatient);
            this.panel1.Location = new System.Drawing.Point(8, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(482, 88);
            this.panel1.TabIndex = 13;
            // 
            // cboAmputationSide
            // 
            this.cboAmputationSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAmputationSide.FormattingEnabled = true;
            this.cboAmputationSide.Items.AddRange(new object[] {
            "unknown",
            "left",
            "right"});
            this.cboAmputationSide.Location = new System.Drawing.Point(211, 47);
            this.cboAmputationSide.Name = "cboAmputationSide";
            this.cboAmputationSide.Size = new System.Drawing.Size(250, 21);
            this.cboAmputationSide.TabIndex = 5;
            // 
            // txtPatient
            // 
            this.txtPatient.Location = new System.Drawing.Point(211, 13);
            this.txtPatient.Name = "txtPatient";
            this.txtPatient.Size = new System.Drawing.Size(250, 20);
            this.txtPatient.TabIndex = 3;
            // 
            // lblAmputationSide
            // 
            this.lblAmputationSide.Location = new System.Drawing.Point(19, 48);
            this.lblAmputationSide.Name = "lblAmputationSide";
            this.lblAmputationSide.Size = new System.Drawing.Size(186, 20);
            this.lblAmputationSide.TabIndex = 2;
            this.lblAmputationSide.Text = "Amputation side:";
            this.lblAmputationSide.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPatient
            // 
            this.lblPatient.Location = new System.Drawing.Point(19, 12);
            this.lblPatient.Name = "lblPatient";
            this.lblPatient.Size = new System.Drawing.Size(186, 20);
            this.lblPatient.TabIndex = 0;
            this.lblPatient.Text = "Patient:";
            this.lblPatient.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MyoImport
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(499, 401);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonStopImport);
            this.Controls.Add(this.rdbTranscarpal);
            this.Controls.Add(this.rdbWristDis);
            this.Controls.Add(this.rdbTransradial);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.rdbElbowdis);
            this.Controls.Add(this.rdbTranshumaral);
            this.Controls.Add(this.rdbShoulderDis);
            this.Controls.Add(this.chkApplyToAll);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MyoImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importing MyoSoft Data ...";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
