using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// A modeless dialog showing import status
	/// </summary>
	internal class ImportProgress : System.Windows.Forms.Form
	{
		/// <summary>
		/// The event we call if the user presses the "stop" button
		/// </summary>
		public event OnCancelDBImport CancelDBImport;
        private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary>
		/// Shows current action
		/// </summary>
		private System.Windows.Forms.Label lblImportInfo;

		/// <summary>
		/// Datamodule for retranslation
		/// </summary>
		OBTranslation translation	= null;
		/// <summary>
		/// The maxvalue we initialize the progress bar with
		/// </summary>
		int maxValue				= 0;
	    private Button buttonStop;
	    /// <summary>
		///  Designer
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Create the dialog
		/// </summary>
		public ImportProgress()
		{
			//
			// Windows Form Designer support.
			//
			InitializeComponent();
			// The bar maximum stays 0 until MaxValue is set.
			InitProgressBar();
		}

		/// <summary>
		/// Clean up components
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Gets/Sets the translation module 
		/// </summary>
		public OBTranslation Translation
		{
			get{ return translation; }
			set{ translation = value; TranslateDialog();}
		}

		/// <summary>
		/// Allows the user to stop the import 
		/// </summary>
		public bool ImportStoppable
		{
			set 
			{	
				// Hiding the stop button shrinks the window to 99 high. Showing it restores 144 so
				// the button at y 73 fits.
				if (value == false)
				{
					buttonStop.Enabled = false;
					buttonStop.Visible = false;
					this.Size = new System.Drawing.Size(425, 99);
				}
				else
				{
					buttonStop.Enabled = true;
					buttonStop.Visible = true;
					this.Size = new System.Drawing.Size(425, 144);
				}
			}
		}

		/// <summary>
		/// Shows action
		/// </summary>
		public string ImportInfo
		{
			set
			{
				lblImportInfo.Text = value;
				// Lets the label repaint while the caller keeps the UI thread busy.
				System.Windows.Forms.Application.DoEvents();			
			}
		}
		/// <summary>
		/// Sets the max value we have in the database
		/// </summary>
		public int MaxValue
		{
			set
			{
				// The bar is reinitialized only when the maximum changes. Its current Value is not
				// reset here.
				if(maxValue != value)
				{
					maxValue = value;
					InitProgressBar();
				}
			}
		}
		/// <summary>
		/// Sets the current progress value, not greater than max.
		/// </summary>
		public int CurrentValue
		{
			set
			{
				// Values of 0 or less, and values at or above the maximum, are ignored. With max
				// 10, only 1 to 9 move the bar, and with max 0 nothing does.
				if(value > 0 && value < maxValue)
				{
					progressBar1.Value = value;
					progressBar1.Refresh();
				}
			}
		}
		/// <summary>
		/// Use the translation objects to get the text for controls.
		/// </summary>
		/// <returns></returns>
		private void TranslateDialog()
		{
			// Translate form an controls
			if(translation !=null)
			{
				Text = translation.GetTranslation(18020, "Update progress");
				lblImportInfo.Text = translation.GetTranslation(18021, "Starting update ...");
				buttonStop.Text = translation.GetTranslation(10012, "Cancel");
			}
		}
        /// <summary>
        /// Set progressbar min. and max. position 
        /// </summary>
		private void InitProgressBar()
		{
			progressBar1.Minimum = 0;
			progressBar1.Maximum = maxValue;
		}
        /// <summary>
        /// Do not allow to close the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
	    private void ImportProgress_FormClosing(object sender, FormClosingEventArgs e)
	    {
	        // Every close request is cancelled whatever its reason, so the owner must hide or
	        // dispose this window.
	        e.Cancel = true;
	    }
        /// <summary>
        /// Stop import
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStop_Click(object sender, System.EventArgs e)
        {
            // These defaults are used when no translation module is set.
            string Title = "Import";
            string AskMessage = "Do you really want to cancel the database update?";
            if (translation != null)
            {
                Title = translation.GetTranslation(18012, Title);
                AskMessage = translation.GetTranslation(18022, AskMessage);
            }
            // Cancellation is raised only on Yes. Without a subscriber, Yes has no effect.
            if (MessageBox.Show(this, AskMessage, Title, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // Send message to caller
                if (CancelDBImport != null)
                {
                    CancelDBImport(this);
                }
            }
        }
        /// <summary>
        /// Designer generated test to initialize the component
        /// </summary>
	    private void InitializeComponent()
	    {
	        this.progressBar1 = new System.Windows.Forms.ProgressBar();
	        this.lblImportInfo = new System.Windows.Forms.Label();
	        this.buttonStop = new System.Windows.Forms.Button();
	        this.SuspendLayout();
	        // 
	        // progressBar1
	        // 
	        this.progressBar1.Location = new System.Drawing.Point(17, 36);
	        this.progressBar1.Name = "progressBar1";
	        this.progressBar1.Size = new System.Drawing.Size(379, 14);
	        this.progressBar1.TabIndex = 0;
	        // 
	        // lblImportInfo
	        // 
	        this.lblImportInfo.Location = new System.Drawing.Point(14, 14);
	        this.lblImportInfo.Name = "lblImportInfo";
	        this.lblImportInfo.Size = new System.Drawing.Size(379, 19);
	        this.lblImportInfo.TabIndex = 1;
	        this.lblImportInfo.Text = "starting update ...";
	        // 
	        // buttonStop
	        // 
	        this.buttonStop.Location = new System.Drawing.Point(282, 73);
	        this.buttonStop.Name = "buttonStop";
	        this.buttonStop.Size = new System.Drawing.Size(114, 26);
	        this.buttonStop.TabIndex = 2;
	        this.buttonStop.Text = "Stop";
	        this.buttonStop.UseVisualStyleBackColor = true;
	        this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
	        // 
	        // ImportProgress
	        // 
	        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
	        this.ClientSize = new System.Drawing.Size(419, 73);
	        this.Controls.Add(this.buttonStop);
	        this.Controls.Add(this.lblImportInfo);
	        this.Controls.Add(this.progressBar1);
	        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
	        this.Name = "ImportProgress";
	        this.ShowInTaskbar = false;
	        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
	        this.Text = "Update Progress";
	        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportProgress_FormClosing);
	        this.ResumeLayout(false);
	    }
	}
}
