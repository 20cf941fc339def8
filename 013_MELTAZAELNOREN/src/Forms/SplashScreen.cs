/*
 * Shows a borderless, semi-transparent splash form with the application name, version, logo,
 * licence details and a loading progress bar. Callers build it with a name and a step count, set
 * the text properties, then call ChangeProgress once per loading step. Each call moves the bar on
 * by one, shows the action text, raises the opacity and pumps pending window messages so the form
 * repaints. OnPaint draws a border from borderColor and borderWidth, and AlignConrols fits the
 * labels and bar inside that border.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Summary description for SplashScreen.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelAppName;
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.Label labelCurrentAction;
		private MELTAZA.ELNOREN.Forms.Controls.OBSmoothProgessBar progressBarLoading;
		private System.Windows.Forms.Label labelLicencedTo;
		private System.Windows.Forms.Label labelLicencedToName;
		private System.Windows.Forms.Label labelLicencedToCompanyName;
		private System.Windows.Forms.Label labelLicencedToCustomerNumber;
		private System.Windows.Forms.Label labelLicenceWarning;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelApplicationVersion;

		/// <summary>
		/// Application's border with in pixels
		/// </summary>
		private int borderWidth = 4;

		/// <summary>
		/// Application's border color
		/// </summary>
		private Color borderColor = Color.Black;
	
		public SplashScreen(string appName, int totalSteps)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This must follow InitializeComponent, because the loop walks this.Controls, which
			// stays empty until the designer code adds the children; with the 504-pixel form and a
			// border of 4, each child gets Left 4 and Width 496.
			AlignConrols();

			labelAppName.Text = appName;

			// progress bar fields init
			progressBarLoading.Minimum	= 0;
			progressBarLoading.Value	= 0;
			// This replaces the designer's Maximum of 100, so the bar fills after totalSteps calls
			// to ChangeProgress.
			progressBarLoading.Maximum	= totalSteps;

			progressBarLoading.ProgressBarColor = OBColor.Blue;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
			this.labelAppName = new System.Windows.Forms.Label();
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.labelCurrentAction = new System.Windows.Forms.Label();
			this.labelLicencedTo = new System.Windows.Forms.Label();
			this.labelLicencedToName = new System.Windows.Forms.Label();
			this.labelLicencedToCompanyName = new System.Windows.Forms.Label();
			this.labelLicencedToCustomerNumber = new System.Windows.Forms.Label();
			this.labelLicenceWarning = new System.Windows.Forms.Label();
			this.progressBarLoading = new MELTAZA.ELNOREN.Forms.Controls.OBSmoothProgessBar();
			this.labelApplicationVersion = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// labelAppName
			// 
			this.labelAppName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelAppName.Location = new System.Drawing.Point(0, 160);
			this.labelAppName.Name = "labelAppName";
			this.labelAppName.Size = new System.Drawing.Size(544, 40);
			this.labelAppName.TabIndex = 1;
			this.labelAppName.Text = "AppName";
			this.labelAppName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// picLogo
			// 
			this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
			this.picLogo.Location = new System.Drawing.Point(117, 32);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(270, 90);
			this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picLogo.TabIndex = 2;
			this.picLogo.TabStop = false;
			// 
			// labelCurrentAction
			// 
			this.labelCurrentAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelCurrentAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelCurrentAction.Location = new System.Drawing.Point(0, 288);
			this.labelCurrentAction.Name = "labelCurrentAction";
			this.labelCurrentAction.Size = new System.Drawing.Size(504, 16);
			this.labelCurrentAction.TabIndex = 3;
			this.labelCurrentAction.Text = "current Action";
			this.labelCurrentAction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelLicencedTo
			// 
			this.labelLicencedTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelLicencedTo.Location = new System.Drawing.Point(0, 312);
			this.labelLicencedTo.Name = "labelLicencedTo";
			this.labelLicencedTo.Size = new System.Drawing.Size(504, 19);
			this.labelLicencedTo.TabIndex = 4;
			this.labelLicencedTo.Text = "LicencedTo";
			this.labelLicencedTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelLicencedToName
			// 
			this.labelLicencedToName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelLicencedToName.Location = new System.Drawing.Point(0, 336);
			this.labelLicencedToName.Name = "labelLicencedToName";
			this.labelLicencedToName.Size = new System.Drawing.Size(504, 19);
			this.labelLicencedToName.TabIndex = 5;
			this.labelLicencedToName.Text = "LicencedToName";
			this.labelLicencedToName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelLicencedToCompanyName
			// 
			this.labelLicencedToCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelLicencedToCompanyName.Location = new System.Drawing.Point(0, 360);
			this.labelLicencedToCompanyName.Name = "labelLicencedToCompanyName";
			this.labelLicencedToCompanyName.Size = new System.Drawing.Size(504, 19);
			this.labelLicencedToCompanyName.TabIndex = 6;
			this.labelLicencedToCompanyName.Text = "LicencedToCompanyName";
			this.labelLicencedToCompanyName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelLicencedToCustomerNumber
			// 
			this.labelLicencedToCustomerNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelLicencedToCustomerNumber.Location = new System.Drawing.Point(0, 384);
			this.labelLicencedToCustomerNumber.Name = "labelLicencedToCustomerNumber";
			this.labelLicencedToCustomerNumber.Size = new System.Drawing.Size(504, 19);
			this.labelLicencedToCustomerNumber.TabIndex = 7;
			this.labelLicencedToCustomerNumber.Text = "LicencedToCustomerNumber";
			this.labelLicencedToCustomerNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelLicenceWarning
			// 
			this.labelLicenceWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelLicenceWarning.Location = new System.Drawing.Point(0, 408);
			this.labelLicenceWarning.Name = "labelLicenceWarning";
			this.labelLicenceWarning.Size = new System.Drawing.Size(504, 32);
			this.labelLicenceWarning.TabIndex = 8;
			this.labelLicenceWarning.Text = "LicenceWarning";
			this.labelLicenceWarning.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// progressBarLoading
			// 
			this.progressBarLoading.Location = new System.Drawing.Point(0, 272);
			this.progressBarLoading.Maximum = 100;
			this.progressBarLoading.Minimum = 0;
			this.progressBarLoading.Name = "progressBarLoading";
			this.progressBarLoading.ProgressBarColor = System.Drawing.Color.Blue;
			this.progressBarLoading.Size = new System.Drawing.Size(496, 8);
			this.progressBarLoading.TabIndex = 9;
			this.progressBarLoading.Value = 0;
			// 
			// labelApplicationVersion
			// 
			this.labelApplicationVersion.Location = new System.Drawing.Point(8, 200);
			this.labelApplicationVersion.Name = "labelApplicationVersion";
			this.labelApplicationVersion.Size = new System.Drawing.Size(488, 16);
			this.labelApplicationVersion.TabIndex = 10;
			this.labelApplicationVersion.Text = "labelApplicationVersion";
			this.labelApplicationVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SplashScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(504, 456);
			this.ControlBox = false;
			this.Controls.Add(this.labelApplicationVersion);
			this.Controls.Add(this.picLogo);
			this.Controls.Add(this.progressBarLoading);
			this.Controls.Add(this.labelLicenceWarning);
			this.Controls.Add(this.labelLicencedToCustomerNumber);
			this.Controls.Add(this.labelLicencedToCompanyName);
			this.Controls.Add(this.labelLicencedToName);
			this.Controls.Add(this.labelLicencedTo);
			this.Controls.Add(this.labelCurrentAction);
			this.Controls.Add(this.labelAppName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SplashScreen";
			this.Opacity = 0.9;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "OB Data Station";
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public string ApplicationName
		{
			set
			{
				labelAppName.Text = value;
			}
		}

		public string ApplicationVersion
		{
			set
			{
				labelApplicationVersion.Text = value;
			}
		}

		public Color BorderColor
		{
			set
			{
				borderColor = value;
			}
			get
			{
				return borderColor;
			}
		}

		public int BorderWidth
		{
			set
			{
				borderWidth = value;
				// Child positions depend on borderWidth, so changing the width re-lays them out at
				// once.
				AlignConrols();
			}
			get
			{
				return borderWidth;
			}
		}

		public void ChangeProgress(string action)
		{
			// Each call advances exactly one step; the bar itself holds the count, so there is no
			// separate step field.
			progressBarLoading.Value =  progressBarLoading.Value+1;
			labelCurrentAction.Text = action;
		
			// Update transparency according with the progress bar position
			double op = 0.5 + (5*((double) progressBarLoading.Value)/100);
			// Opacity follows the step count, not Maximum: step 4 gives 0.5 + 0.2 = 0.7, and step
			// 10 reaches 1.0 whatever TotalSteps is.
			this.Opacity = op;
				
			// refresh the window
			Application.DoEvents();
		}

		public string LicencedTo
		{
			set
			{
				labelLicencedTo.Text = value;
			}
		}

		public string LicencedToName
		{
			set
			{
				labelLicencedToName.Text = value;
			}
		}

		public string LicencedToCompanyName
		{
			set
			{
				labelLicencedToCompanyName.Text = value;
			}
		}

		public string LicencedToCustomerNumber
		{
			set
			{
				labelLicencedToCustomerNumber.Text = value;
			}
		}

		public string LicenceWarning 
		{
			set
			{
				labelLicenceWarning.Text = value;
			}
		}

		/// <summary>
		/// our logo;
		/// </summary>
		public Image Logo
		{
			set
			{
				picLogo.Image = value;
			}
		}

		/// <summary>
		/// This reads and writes the bar's Maximum directly, so it and the constructor's totalSteps
		/// set the same value.
		/// </summary>
		public int TotalSteps
		{
			set
			{
				progressBarLoading.Maximum = value;
			}
			get
			{
				return progressBarLoading.Maximum;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Draw border
			DrawBorder(e.Graphics);
		}

		/// <summary>
		/// Draws the border around the form
		/// </summary>
		/// <param name="g"></param>
		private void DrawBorder(Graphics g)
		{
			// The pen is centred on the rectangle's edges at 0,0,Width,Height, so only part of its
			// width falls inside the form.
			Pen borderPen = new Pen(borderColor, borderWidth);

			// draw border
			g.DrawRectangle(borderPen, 0, 0, this.Width, this.Height);

			// The pen is created and released on every paint, so no GDI object outlives the call.
			borderPen.Dispose();
		}

		/// <summary>
		/// Align all controls in the form
		/// Should be called every time the border changes
		/// </summary>
		private void AlignConrols()
		{
			foreach( Control child in this.Controls )
			{
				// Only labels and the progress bar are stretched; the logo keeps its designer
				// position.
				if(child is Label || child is OBSmoothProgessBar)
				{
					// Align controls to left and witdh to form's width
					child.Left = borderWidth;
					child.Width = this.Width - 2*borderWidth;
				}
			}
		}

	}
}
