/*
 * Asks for a shipping date of today or later and an address for the email reply, or for the choice
 * to send none. The constructor builds the controls, translates their texts when an OBTranslation
 * is given, forbids past dates and applies the shared font and colour. On OK the address is
 * checked only when an email is to be sent. A failed check shows a translated error and leaves the
 * dialog open. Otherwise DialogResult closes it, and the caller then reads EmailAddress,
 * ShippingDate and SendNoEmail.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MELTAZA.ELNOREN.Forms
{
	public class EmailReply : System.Windows.Forms.Form
	{
		/// <summary>
		/// May be null, in which case the designer and default English texts are used.
		/// </summary>
		MELTAZA.ELNOREN.Data.OBTranslation obTranslation;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox checkBoxSendNoEmail;
		private System.Windows.Forms.DateTimePicker dateTimePickerShippingDate;
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.Label labelShippingDate;
		private System.Windows.Forms.TextBox textBoxEmail;

		public EmailReply( MELTAZA.ELNOREN.Data.OBTranslation obTranslation )
		{
			InitializeComponent();
			this.obTranslation=obTranslation;
			// Must follow InitializeComponent, because TranslateUI writes into the controls it
			// creates.
			TranslateUI();

			// prevents selection of past days
			dateTimePickerShippingDate.MinDate = DateTime.Today;

			this.Font = MELTAZA.CI.OBFont.Standard;
			this.BackColor = MELTAZA.CI.OBColor.White;
		}

		public string DialogTitle
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string EmailAddress
		{
			// Leading and trailing spaces are dropped when the address is read back.
			get { return textBoxEmail.Text.Trim(); }
			set { textBoxEmail.Text = value; }
		}

		public bool SendNoEmail
		{
			get { return checkBoxSendNoEmail.Checked; }
			set { checkBoxSendNoEmail.Checked = value; }
		}

		public DateTime ShippingDate
		{
			get { return this.dateTimePickerShippingDate.Value; }
			set { this.dateTimePickerShippingDate.Value = value; }
		}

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

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Starts as valid, so ticking "do not send" skips both checks below.
			bool isEMailAddressValid = true;

			if ( !checkBoxSendNoEmail.Checked )
			{
				// Empty text fails without calling ValidateEmail; text of only spaces is not empty
				// and is passed on to ValidateEmail.
				if ( textBoxEmail.Text.Length == 0 )
				{
					isEMailAddressValid = false;
				}
				else if( !MELTAZA.ELNOREN.Tools.DBUtilities.ValidateEmail( textBoxEmail.Text ) )
				{
					isEMailAddressValid = false;
				}
			}

			if ( !isEMailAddressValid )
			{
				string caption = GetTranslation(10000, "Contoso Data Station");
				string errorMsg = GetTranslation(30208, "Please enter valid email address!");
				// No DialogResult is set on this path, so the modal dialog stays open for
				// correction.
				MessageBox.Show( this, errorMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			else
			{
				// The result is set here, after the check, and buttonOK carries none: Mono closes
				// the form on a button's DialogResult before its Click handlers run. The result
				// tells the caller whether to send: Ignore when skipping, OK otherwise.
				DialogResult = checkBoxSendNoEmail.Checked ? DialogResult.Ignore : DialogResult.OK;
			}
		}

		/// <summary>
		/// Returns the given fallback text unchanged when there is no translation object; otherwise
		/// it opens the connection before each lookup.
		/// </summary>
		string GetTranslation(int id, String txt)
		{
			if(obTranslation != null)
			{
				obTranslation.OpenConnection();
				txt = obTranslation.GetTranslation(id, txt);
			}

			return txt;
		}


		/// <summary>
		/// With no translation object the designer texts, such as "ShippingDate" and "Reply to",
		/// stay on the controls.
		/// </summary>
		void TranslateUI()
		{
			if(obTranslation != null)
			{
				obTranslation.OpenConnection();

				Text = obTranslation.GetTranslation(10901, "Shipping date/ Send Email reply");

				labelShippingDate.Text = obTranslation.GetTranslation(10902, "Set shipping date for Email reply");

				labelEmail.Text = obTranslation.GetTranslation(10903, "Send Email reply to");

				checkBoxSendNoEmail.Text = obTranslation.GetTranslation(10904, "Do not send Email this time");

				buttonOK.Text = obTranslation.GetTranslation(10011, "&OK");
			}
		}

		private void InitializeComponent()
		{
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.labelEmail = new System.Windows.Forms.Label();
			this.labelShippingDate = new System.Windows.Forms.Label();
			this.checkBoxSendNoEmail = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.dateTimePickerShippingDate = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			//  
			// textBoxEmail 
			//  
			this.textBoxEmail.Location = new System.Drawing.Point(46, 112);
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(200, 20);
			this.textBoxEmail.TabIndex = 1;
			// 
			// labelEmail
			// 
			this.labelEmail.Location = new System.Drawing.Point(46, 96);
			this.labelEmail.Name = "labelEmail";
			this.labelEmail.Size = new System.Drawing.Size(100, 16);
			this.labelEmail.TabIndex = 2;
			this.labelEmail.Text = "Reply to";
			// 
			// labelShippingDate
			// 
			this.labelShippingDate.Location = new System.Drawing.Point(64, 9);
			this.labelShippingDate.Name = "labelShippingDate";
			this.labelShippingDate.Size = new System.Drawing.Size(164, 40);
			this.labelShippingDate.TabIndex = 3;
			this.labelShippingDate.Text = "ShippingDate";
			this.labelShippingDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// checkBoxSendNoEmail
			// 
			this.checkBoxSendNoEmail.Location = new System.Drawing.Point(46, 136);
			this.checkBoxSendNoEmail.Name = "checkBoxSendNoEmail";
			this.checkBoxSendNoEmail.Size = new System.Drawing.Size(200, 24);
			this.checkBoxSendNoEmail.TabIndex = 5;
			this.checkBoxSendNoEmail.Text = "SendNoEmail";
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(106, 176);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// dateTimePickerShippingDate
			// 
			this.dateTimePickerShippingDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerShippingDate.Location = new System.Drawing.Point(46, 56);
			this.dateTimePickerShippingDate.Name = "dateTimePickerShippingDate";
			this.dateTimePickerShippingDate.Size = new System.Drawing.Size(200, 20);
			this.dateTimePickerShippingDate.TabIndex = 8;
			// 
			// EmailReply
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 208);
			this.Controls.Add(this.dateTimePickerShippingDate);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxSendNoEmail);
			this.Controls.Add(this.labelShippingDate);
			this.Controls.Add(this.labelEmail);
			this.Controls.Add(this.textBoxEmail);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "EmailReply";
			this.Text = "EmailReply";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
