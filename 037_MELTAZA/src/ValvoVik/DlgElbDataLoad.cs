/*
 * Shows a progress dialog with the bar at the top, a label under it and a Cancel button at the
 * bottom right. The constructor fixes the size at 300x150 and blanks all captions, so the caller
 * supplies them through ProgressDlgText, ProgressBarText and BtnCancelText. ResizeMe lays out the
 * controls once at construction and again on every SizeChanged. Cancel tells the WRalneRex passed
 * to the constructor to disconnect and repaint its current tab.
 */
namespace ValvoVik
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for DlgElbDataLoad.
	/// </summary>
	public class DlgElbDataLoad : System.Windows.Forms.Form
	{
		/// <summary>
		/// May be null; the Cancel handler checks for this before using it.
		/// </summary>
		private WRalneRex m_DllWrapper;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DlgElbDataLoad(WRalneRex oDllWrapper)
		{
			m_DllWrapper = oDllWrapper;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Overrides the designer's client size after InitializeComponent has run.
			this.Width = 300;
			this.Height = 150;

			// Captions start blank; the public text properties fill them in.
			buttonCancel.Text = "";
			this.Text = "";
			label1.Text = "";

			this.SizeChanged += new EventHandler( DlgElbDataLoad_SizeChanged );
			// The handler ignores its arguments, so calling it with nulls lays out the controls
			// once for the initial size.
			DlgElbDataLoad_SizeChanged(null,null);
		}

		private void DlgElbDataLoad_SizeChanged(object sender, EventArgs e)
		{
			ResizeMe( this.ClientRectangle.Width, this.ClientRectangle.Height );
		}

		/// <summary>
		/// Example for a client area of 284x112: the button goes to Top 112 - 8 - 24 = 80 and Left
		/// 284 - 8 - 72 = 204. The bar sits at Top 8 with Width 268. The label goes to Top 8 + 24 +
		/// 8 = 40 with Height 32, so it ends at 72, above the button.
		/// </summary>
		private void ResizeMe( int cx, int cy )
		{
			//Button
			int nBtnX = 72;
			int nBtnY = 24;

			int nBtnHeight = nBtnY;
			int nBtnWidth = nBtnX;

			int nOffsetBottom = 8;
			int nOffsetRight = 8;

			buttonCancel.Top = cy - nOffsetBottom - nBtnHeight;
			buttonCancel.Left = cx - nOffsetRight - nBtnX;
			buttonCancel.Width = nBtnWidth ;
			buttonCancel.Height = nBtnHeight;

			//ProgressBar
			int nProgressBarY = 24; //pixel

			int nProgressBarHeight = nProgressBarY;

			int nProgressBarOffsetTop = 8;
			int nProgressBarOffsetLeft = 8;

			progressBar1.Top = nProgressBarOffsetTop;
			progressBar1.Left = nProgressBarOffsetLeft;
			progressBar1.Width = cx - ( 2 * nProgressBarOffsetLeft );

			progressBar1.Height = nProgressBarY;

			//Label
			int nLabelHeight = 32;

			int nLabelOffsetTop = 8;
			int nLabelOffsetLeft = 8;

			label1.Left = nLabelOffsetLeft;
			label1.Top = nProgressBarOffsetTop + nProgressBarHeight + nLabelOffsetTop;

			// Uses the progress bar's left offset; this matches nLabelOffsetLeft, since both are
			// 8.
			label1.Width = cx - ( 2 * nProgressBarOffsetLeft );
			label1.Height = nLabelHeight;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Without a wrapper the click has no effect; otherwise Disconnect runs before
			// PaintCurrentTab.
			if( m_DllWrapper != null )
			{
				m_DllWrapper.Disconnect();
				m_DllWrapper.PaintCurrentTab();
			}
		}

		public string ProgressDlgText
		{
			get { return( this.Text ); }
			set { this.Text = value; }
		}

		public string ProgressBarText
		{
			get { return( label1.Text ); }
			set { label1.Text = value; }
		}

		public string BtnCancelText
		{
			get { return( buttonCancel.Text ); }
			set { buttonCancel.Text = value; }
		}

		public int ProgressBarPosition
		{
			get { return( progressBar1.Value ); }
			set
			{
				// Values outside Minimum..Maximum are ignored, so reading the property back
				// returns the last valid position.
				if( value >= progressBar1.Minimum && value <= progressBar1.Maximum )
				{
					progressBar1.Value = value;
				}
			}
		}

		private void DlgElbDataLoad_Load(object sender, System.EventArgs e)
		{
			
		}

		private void DlgElbDataLoad_FormClosing(object sender, FormClosingEventArgs e)
		{
			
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
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(112, 61);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(78, 51);
			this.progressBar1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "dieser ";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(263, 112);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(34, 35);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "button1";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// DlgElbDataLoad
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(212)), ((System.Byte)(232)));
			this.ClientSize = new System.Drawing.Size(352, 197);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgElbDataLoad";
			this.ShowIcon = false;
			this.Text = "DlgElbDataLoad";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgElbDataLoad_FormClosing);
			this.Load += new System.EventHandler(this.DlgElbDataLoad_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
