/*
 * Shows a fixed tool window with a read-only email address, subject, description, warning and file
 * path, all filled in by the caller through write-only properties after construction. A click in
 * any of the three text boxes selects its whole text for copying, and the "..." button opens
 * Explorer on the folder of the shown file path. The constructor lays out the controls and then
 * applies the shared colour, font and visual style.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace MELTAZA.ELNOREN.Forms
{
	public class EmailNote : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Label labelSubject;
		private System.Windows.Forms.TextBox textBoxFilePath;
		private System.Windows.Forms.Label labelWarning;
		private System.Windows.Forms.TextBox textBoxSubject;
		private System.Windows.Forms.Label labelPath;
		private System.Windows.Forms.Button buttonOpenBrowser;

		private System.ComponentModel.Container components = null;

		public EmailNote()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the recursive font change reaches every control
			// already added to the form.
			InitCI();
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelEmail = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.textBoxSubject = new System.Windows.Forms.TextBox();
			this.labelSubject = new System.Windows.Forms.Label();
			this.textBoxFilePath = new System.Windows.Forms.TextBox();
			this.labelWarning = new System.Windows.Forms.Label();
			this.labelPath = new System.Windows.Forms.Label();
			this.buttonOpenBrowser = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelEmail
			// 
			this.labelEmail.Location = new System.Drawing.Point(8, 48);
			this.labelEmail.Name = "labelEmail";
			this.labelEmail.Size = new System.Drawing.Size(97, 36);
			this.labelEmail.TabIndex = 0;
			this.labelEmail.Text = "labelEmail";
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(8, 8);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(439, 32);
			this.labelDescription.TabIndex = 1;
			this.labelDescription.Text = "labelDescription";
			this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxEmail
			// 
			this.textBoxEmail.Location = new System.Drawing.Point(111, 48);
			this.textBoxEmail.Multiline = true;
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.ReadOnly = true;
			this.textBoxEmail.Size = new System.Drawing.Size(336, 36);
			this.textBoxEmail.TabIndex = 2;
			this.textBoxEmail.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxSelect);
			// 
			// textBoxSubject
			// 
			this.textBoxSubject.Location = new System.Drawing.Point(111, 93);
			this.textBoxSubject.Multiline = true;
			this.textBoxSubject.Name = "textBoxSubject";
			this.textBoxSubject.ReadOnly = true;
			this.textBoxSubject.Size = new System.Drawing.Size(336, 32);
			this.textBoxSubject.TabIndex = 4;
			this.textBoxSubject.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxSelect);
			// 
			// labelSubject
			// 
			this.labelSubject.Location = new System.Drawing.Point(8, 93);
			this.labelSubject.Name = "labelSubject";
			this.labelSubject.Size = new System.Drawing.Size(97, 32);
			this.labelSubject.TabIndex = 3;
			this.labelSubject.Text = "labelSubject";
			// 
			// textBoxFilePath
			// 
			this.textBoxFilePath.Location = new System.Drawing.Point(109, 184);
			this.textBoxFilePath.Multiline = true;
			this.textBoxFilePath.Name = "textBoxFilePath";
			this.textBoxFilePath.ReadOnly = true;
			this.textBoxFilePath.Size = new System.Drawing.Size(311, 56);
			this.textBoxFilePath.TabIndex = 6;
			this.textBoxFilePath.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxSelect);
			// 
			// labelWarning
			// 
			this.labelWarning.ForeColor = System.Drawing.Color.Red;
			this.labelWarning.Location = new System.Drawing.Point(8, 135);
			this.labelWarning.Name = "labelWarning";
			this.labelWarning.Size = new System.Drawing.Size(439, 43);
			this.labelWarning.TabIndex = 5;
			this.labelWarning.Text = "labelWarning";
			this.labelWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelPath
			// 
			this.labelPath.Location = new System.Drawing.Point(8, 184);
			this.labelPath.Name = "labelPath";
			this.labelPath.Size = new System.Drawing.Size(97, 56);
			this.labelPath.TabIndex = 7;
			this.labelPath.Text = "labelPath";
			// 
			// buttonOpenBrowser
			// 
			this.buttonOpenBrowser.Location = new System.Drawing.Point(426, 218);
			this.buttonOpenBrowser.Name = "buttonOpenBrowser";
			this.buttonOpenBrowser.Size = new System.Drawing.Size(19, 22);
			this.buttonOpenBrowser.TabIndex = 8;
			this.buttonOpenBrowser.Text = "...";
			this.buttonOpenBrowser.UseVisualStyleBackColor = true;
			this.buttonOpenBrowser.Click += new System.EventHandler(this.buttonOpenBrowser_Click);
			// 
			// EmailNote
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(457, 259);
			this.Controls.Add(this.buttonOpenBrowser);
			this.Controls.Add(this.labelPath);
			this.Controls.Add(this.textBoxFilePath);
			this.Controls.Add(this.labelWarning);
			this.Controls.Add(this.textBoxSubject);
			this.Controls.Add(this.labelSubject);
			this.Controls.Add(this.textBoxEmail);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelEmail);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "EmailNote";
			this.Text = "EmailNote";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void InitCI()
		{
			MELTAZA.CI.OBLayout.ActivateXPStyle( this );
			this.BackColor = MELTAZA.CI.OBColor.White;
			MELTAZA.CI.OBFont.RecursivelyChangeFont(this, MELTAZA.CI.OBFont.Standard);
		}

		/// <summary>
		/// These properties only have setters, so the form shows values but never hands them back
		/// to the caller.
		/// </summary>
		public string Description
		{
			set { labelDescription.Text = value; }
		}

		public string EmailLabel
		{
			set { labelEmail.Text = value; }
		}

		public string EmailText
		{
			set { textBoxEmail.Text = value; }
		}

		public string WarningLabel
		{
			set { labelWarning.Text = value; }
		}

		public string FilePathText
		{
			set { textBoxFilePath.Text = value; }
		}

		public string FilePathLabel
		{
			set { labelPath.Text = value; }
		}

		public string SubjectLabel
		{
			set { labelSubject.Text = value; }
		}

		public string SubjectText
		{
			set { textBoxSubject.Text = value; }
		}

		private void buttonOpenBrowser_Click(object sender, System.EventArgs e)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo("explorer.exe");
			startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
			// Passes only the folder of the shown path, so Explorer opens the folder around the
			// file; for example, "C:\out\note.txt" gives "C:\out".
			startInfo.Arguments = System.IO.Path.GetDirectoryName(textBoxFilePath.Text);
			System.Diagnostics.Process.Start(startInfo);
		}

		/// <summary>
		/// Shared MouseClick handler for the email, subject and file path boxes; selecting
		/// everything lets one click prepare the value for copying.
		/// </summary>
		private void textBoxSelect(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(sender is TextBox)
			{
				((TextBox) sender).SelectAll();
			}
		}
	}
}
