/*
 * Shows a fixed dialog with no control box: a text label above a progress bar. OnResize places the
 * bar along the bottom edge and lets the label fill the space above it. It runs in the
 * constructor, on every SizeChanged, and from the Paint handler. On each paint the handler also
 * reapplies the stored position, text and font and a fixed window size. Callers drive the dialog
 * through DisplayText, SetProgressBarRange, SetProgressBarPosition and the DlgPosLeft/DlgPosTop
 * properties.
 */
namespace ValvoVik
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using MELTAZA.Vienna.ElbSftCommon;

	/// <summary>
	/// Progress dialog showing a text and a progress bar.
	/// </summary>
	public class DlgElbCmnProgress : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds only 0 or 1; the Style setter enforces this.
		/// </summary>
		private int _nStyle;
		private int m_nProgressBarHeight = 23;
		private int m_nDlgPosLeft = 0;
		private int m_nDlgPosTop = 0;

		/// <summary>
		/// While true, it adds one extra 8-pixel gap below the bar in OnResize and extra height in
		/// the Paint handler; nothing in this class sets it to false.
		/// </summary>
		private bool m_bButtonEnabled = true;
		private string m_strDisplText = "";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DlgElbCmnProgress()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The handler keeps the layout in step with later size changes. The direct call below
			// lays out the controls for the size that exists now.
			this.SizeChanged += new EventHandler( DlgElbCmnProgress_SizeChanged );

			OnResize( this.ClientRectangle.Width, this.ClientRectangle.Height );

			label1.Font = OBCI.OBStdFont;
		}

		private void DlgElbCmnProgress_SizeChanged(object sender, EventArgs e)
		{
			OnResize( this.ClientRectangle.Width, this.ClientRectangle.Height );
		}

		public int Style
		{
			get { return( _nStyle ); }
			set
			{
				// Any other value, such as 5 or -1, falls back to 0.
				switch( value )
				{
					case 0:
					case 1:
						_nStyle = value;
						break;
					default:
						_nStyle = 0;
						break;
				}
			}
		}

		public string DisplayText
		{
			get { return( m_strDisplText ); }
			set
			{
				// The field keeps the text as well, because the Paint handler copies it back into
				// the label on every paint.
				label1.Text = m_strDisplText = value;
				label1.Invalidate();
				this.Invalidate();
			}
		}

		public void SetProgressBarRange( int nFrom, int nTo )
		{
			// An equal or reversed pair, such as (10, 10) or (50, 0), is ignored and the existing
			// range stays.
			if( nFrom < nTo )
			{
				progressBar1.Minimum = nFrom;
				progressBar1.Maximum = nTo;
			}
		}

		public void SetProgressBarPosition( int nPos )
		{
			// Positions outside the current range are dropped, not clamped. This avoids the
			// exception that ProgressBar.Value raises for out-of-range values.
			if( nPos >= progressBar1.Minimum && nPos <= progressBar1.Maximum )
			{
				progressBar1.Value = nPos;
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		}

		public void OnResize( int cx, int cy )
		{
			//progressbar
			progressBar1.Left = 8;
			progressBar1.Height = m_nProgressBarHeight;	//[Pixel]
			// Example: cy = 100 with the button flag set gives Top = 100 - 23 - 16 = 61, and the
			// label below then gets Height 61 - 16 = 45.
			progressBar1.Top = cy - progressBar1.Height - (m_bButtonEnabled ? 2:1) * 8;
			progressBar1.Width = cx - 16;

			//label
			label1.Left = 8;
			label1.Top = 8;
			label1.Width = cx - 16;
			label1.Height = progressBar1.Top - 16;
		}

		public int DlgPosLeft
		{
			get { return( m_nDlgPosLeft ); }
			set
			{
				// Negative values become 0. The value is stored so that the Paint handler can
				// reapply it.
				this.Left = m_nDlgPosLeft = (value >= 0 ? value : 0);
			}
		}

		public int DlgPosTop
		{
			get { return( m_nDlgPosTop ); }
			set
			{
				this.Top = m_nDlgPosTop = (value >= 0 ? value : 0);
			}
		}

		private void DlgElbCmnProgress_Paint(object sender, PaintEventArgs e)
		{
			this.Left = m_nDlgPosLeft;
			this.Top = m_nDlgPosTop;
			label1.Text = m_strDisplText;
			label1.Font = OBCI.OBStdFont;

			// With the flag set, the height is 64 + 4 + 23 + 32 = 123; without it, 64 + 4 + 0 + 24
			// = 92. Changing the size raises SizeChanged, which also runs OnResize.
			this.Width = 300;
			this.Height = 64 + 4 + (m_bButtonEnabled ? 23 : 0) + (m_bButtonEnabled ? 4:3) * 8;

			OnResize( this.ClientRectangle.Width, this.ClientRectangle.Height );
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
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(212)), ((System.Byte)(232)));
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(11, 54);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 38);
			this.label1.TabIndex = 2;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(137, 71);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(100, 23);
			this.progressBar1.TabIndex = 3;
			// 
			// DlgElbCmnProgress
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(212)), ((System.Byte)(232)));
			this.ClientSize = new System.Drawing.Size(369, 126);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DlgElbCmnProgress";
			this.Text = "DlgElbCmnProgress";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DlgElbCmnProgress_Paint);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
