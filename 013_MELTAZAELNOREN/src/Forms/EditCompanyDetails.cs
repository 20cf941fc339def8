/*
 * Shows company details in a dialog for viewing or editing, and saves them through the embedded
 * control when OK is pressed. The OK, Cancel and Closing handlers share the closeingOK flag:
 * Closing cancels the close unless a button handler set the flag, so a failed save keeps the
 * dialog open. Each activation recenters the dialog on its owner's screen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms.Tools;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Dialog for viewing and editing the company details.
	/// </summary>
	public class EditCompanyDetails : DialogFormBase
	{
		private MELTAZA.ELNOREN.Forms.Controls.CompanyDetailsControl	myCompanyDetailsControl;	
		/// <summary>
		/// Set by the button handlers and read by the Closing handler, which then sets it true so
		/// the next close attempt goes through.
		/// </summary>
		private bool closeingOK = false;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditCompanyDetails()
		{
			InitializeComponent();
			OBLayout.ActivateXPStyle( this );
		}

		/// <summary>
		/// Shows the given company details, editable unless readOnly is set.
		/// </summary>
		public EditCompanyDetails( ICompanyDetails companyDetails, IAlveRix dsdl, bool readOnly )
		{
			InitializeComponent();
			OBLayout.ActivateXPStyle( this );
			this.myCompanyDetailsControl.AlveRix = dsdl;
			this.myCompanyDetailsControl.CompanyDetails = companyDetails;
			this.myCompanyDetailsControl.Translation = frmMain.DSTranslation;
			// Read-only mode disables editing and hides OK, which leaves Cancel as the button that
			// closes the dialog.
			this.myCompanyDetailsControl.Enabled = ! readOnly;
			this.buttonOK.Visible = ! readOnly;
		}

		/// <summary> 
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.myCompanyDetailsControl = new MELTAZA.ELNOREN.Forms.Controls.CompanyDetailsControl();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point( 200, 384 );
            this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point( 296, 384 );
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // myCompanyDetailsControl
            // 
            this.myCompanyDetailsControl.CompanyDetails = null;
            this.myCompanyDetailsControl.Location = new System.Drawing.Point( 16, 8 );
            this.myCompanyDetailsControl.Name = "myCompanyDetailsControl";
            this.myCompanyDetailsControl.AlveRix = null;
            this.myCompanyDetailsControl.Size = new System.Drawing.Size( 360, 376 );
            this.myCompanyDetailsControl.TabIndex = 3;
            this.myCompanyDetailsControl.Translation = null;
            // 
            // EditCompanyDetails
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 386, 416 );
            this.Controls.Add( this.myCompanyDetailsControl );
            this.Name = "EditCompanyDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EditCompanyDetails";
            this.Activated += new System.EventHandler( this.EditCompanyDetails_Activated );
            this.Closing += new System.ComponentModel.CancelEventHandler( this.EditCompanyDetails_Closing );
            this.Controls.SetChildIndex( this.buttonOK, 0 );
            this.Controls.SetChildIndex( this.buttonCancel, 0 );
            this.Controls.SetChildIndex( this.myCompanyDetailsControl, 0 );
            this.ResumeLayout( false );

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
		    // A false result from the save makes the Closing handler cancel this close.
		    this.closeingOK = myCompanyDetailsControl.SaveCompanyDetails();
		}

		public void CenterOnScreen()
		{
			Form owner = this.Owner;

			// Without an owner, the screen the form itself is on is used.
			if ( owner == null )
			{
				owner = this;
			}

			Screen thescreen = Screen.FromControl(owner);
			Rectangle r = thescreen.Bounds;

			// The form is centered horizontally and placed one third of the way down. On a
			// 1024x768 screen at 0,0, a 400x450 form lands at x 312, y 106.
			int x = r.X + ((r.Width - this.Width)/2);
			int y = r.Y + ((r.Height - this.Height)/3);

			this.Location = new Point(x,y);
		}

		private void EditCompanyDetails_Activated(object sender, System.EventArgs e)
		{
			CenterOnScreen();
		}

		private void EditCompanyDetails_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = ! this.closeingOK;
			this.closeingOK = true;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			closeingOK = true;
		}
    }
}
