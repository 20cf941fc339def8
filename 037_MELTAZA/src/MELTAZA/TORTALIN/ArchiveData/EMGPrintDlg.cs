/*
 * A print-preview dialog built on EMGDlgForm that shows the EMG view in print mode, lets the user
 * choose colour or black-and-white output, and collects free-text notes. The two-argument
 * constructor chains to the byte-code one, which builds the controls and sets print mode. It then
 * stores the boost state and current boost values, which OnLoad later displays. The
 * m_bPrinterColor flag is shared state: radio-button clicks write it, and OnCreate copies it back
 * into the buttons. Every resize stacks the controls upward from the bottom edge.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.TORTALIN;
using MELTAZA.TORTALIN.EMG;

namespace MELTAZA.TORTALIN.ArchiveData
{
	/// <summary>
	/// Summary description for EMGPrintDlg.
	/// </summary>
	public class EMGPrintDlg : MELTAZA.TORTALIN.ArchiveData.EMGDlgForm
	{
		/// <summary>
		/// One static font shared by every instance and assigned to the designer controls. Its size
		/// is 12 pixels, not points, so it does not scale with point-based DPI.
		/// </summary>
		public static Font OBStdFont = new Font("Arial", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel, ((System.Byte)(0)));

		private bool m_bPrinterColor = false;
		private System.Windows.Forms.RadioButton prtBW;
		private System.Windows.Forms.RadioButton prtColor;
		private System.Windows.Forms.GroupBox grpPrintColor;
		private System.Windows.Forms.Label labNote;
		private System.Windows.Forms.TextBox txtInfo;
		private System.ComponentModel.IContainer components = null;
		#region constructor
		/// <summary>
		/// Chains to the byte constructor first, so the controls exist before the boost state is
		/// stored. OnLoad passes EmgView.BoostState to BoostLevelsShowEx, so it must be set here
		/// before the form loads.
		/// </summary>
		public EMGPrintDlg(MELTAZA.TORTALIN.EMG.BoostState bstState, byte emgIndex) : this(0x79)
		{
			EmgView.BoostState = bstState;
			GetCurrentBoostValue(emgIndex);
		}
		/// <summary>
		/// InitializeComponent has to run before the archive type and Initialise touch the
		/// controls. m_bFormReady is set last, once layout and defaults are in place.
		/// </summary>
		public EMGPrintDlg(byte PCCode):base(PCCode)
		{			
			InitializeComponent();	
			EmgView.ArchiveType = ArchiveType.ForPrint;
			Initialise();
			txtInfo.Left = 8;
			MELTAZA.TORTALIN.ArchiveData.EMGPrintDlg tmp = this;
			// Black and white is the default until the user clicks Color.
			tmp.PrinterColor = false;
			this.m_bFormReady = true;
		}
		#endregion

		#region Form Event Handling
		public bool PrinterColor
		{
			get{return m_bPrinterColor;}
			set{m_bPrinterColor = value;}
		}
		public string PrintingNotes 
		{
			get {return this.txtInfo.Text;}
		}
		/// <summary>
		/// On every show, this re-enables OK, reinitialises the view for printing and redoes the
		/// layout against the current client size.
		/// </summary>
		protected override void OnVisibleChanged (EventArgs e)
		{
			if (Visible)
			{
				btOpenSave.Enabled = true;
				EmgView.Visible = true;
				EmgView.Initialise(ArchiveType.ForPrint);
				ResizeMe(ClientRectangle.Width, ClientRectangle.Height);
			}
			base.OnVisibleChanged (e);
		}

		#endregion
		#region overlays
		public override bool ForPrinter
		{
			get
			{			
				return true;
			}
		}
		/// <summary>
		/// The setter discards its value, so the text only ever comes from what is typed into
		/// txtInfo.
		/// </summary>
		public override string InfoText
		{
			get
			{
				return txtInfo.Text;
			}
			set
			{}			
		}
		#endregion
		#region generic methods
		protected override void TranslateText()
		{
			base.TranslateText ();
			this.grpPrintColor.Text = TranslateItem(55162, grpPrintColor.Text);
		 	this.prtColor.Text = TranslateItem(55163, prtColor.Text);
			this.prtBW.Text = TranslateItem(55164, prtBW.Text);
			this.btOpenSave.Text = TranslateItem(55040, btOpenSave.Text);
			this.btCancel.Text = TranslateItem(55073, btCancel.Text);
			this.Text = TranslateItem(55165/*"Print Preview"*/, Text);
		}
		/// <summary>
		/// The English OK and Print Preview texts are set before TranslateText, so they are the
		/// texts handed to TranslateItem. A null buffer only shows a message and creation goes on.
		/// The radio buttons are synced here because their handlers fire only on Click.
		/// </summary>
		protected override void OnCreate()
		{
			base.OnCreate ();
			m_Data = GetEMGBuffer();
			btOpenSave.Text = "OK";
			Text = "Print Preview";
			leftAmputation.Enabled = false;
			RightAmputation.Enabled = false;
			EMGZoomSlider.Enabled = false;
			TranslateText();
			EMGZoomSlider.Enabled = true;
			if (m_Data == null)
				MessageBox.Show(this, "[OnGetData] is not implemented.", this.TranslateItem(0, this.Text));
			prtBW.Checked = !m_bPrinterColor;
			prtColor.Checked = m_bPrinterColor;
		}
		/// <summary>
		/// txtInfo is null until InitializeComponent runs, so earlier calls do only the base
		/// layout. Example: with cy 581 and a print-colour group 44 high, the group's top is 529
		/// and both buttons sit at 537. The amputation group moves down into the boost group's slot
		/// when boost is hidden.
		/// </summary>
		protected override void ResizeMe(int cx, int cy)
		{
			base.ResizeMe(cx, cy);
			if (txtInfo != null)
			{
				txtInfo.Width = this.grpSlider.Left  - 24;
				grpPrintColor.Left = txtInfo.Width - grpPrintColor.Width;
				grpPrintColor.Top = cy - grpPrintColor.Height - 8;
				btCancel.Top = btOpenSave.Top = grpPrintColor.Top + 8; 
				btOpenSave.Left = 16;		
				btCancel.Left = btOpenSave.Left + btOpenSave.Width + 8;
				grpBoostFactor.Top = cy - grpBoostFactor.Height - 8;
				if (grpBoostFactor.Visible)
					grpAmputationSize.Top = grpBoostFactor.Top - grpAmputationSize.Height - 8;
				else
					grpAmputationSize.Top = grpBoostFactor.Top;
				grpEleSetting.Top = grpAmputationSize.Top - grpEleSetting.Height - 8;
				grpSlider.Top = grpEleSetting.Top - grpSlider.Height - 8;
				if (grpSlider.Visible)
					txtInfo.Top = grpSlider.Top;
				else
					txtInfo.Top = grpEleSetting.Top;
				// The view keeps equal side margins and ends 20 pixels above the notes box.
				EmgView.ClientSize = new Size(cx - 2 *EmgView.Left, txtInfo.Top - EmgView.Top - 20);
				EmgView.ResizeMe();
				txtInfo.Height = grpPrintColor.Top - txtInfo.Top - 8;
			}
		}
		#endregion
		#region Local events
		private void PrintColorChecked(object sender, System.EventArgs e)
		{
			PrinterColor = true;
		}

		private void PrintBWChecked(object sender, System.EventArgs e)
		{
			PrinterColor = false;
		}
		#endregion
		#region Dispose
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
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.prtBW = new System.Windows.Forms.RadioButton();
			this.prtColor = new System.Windows.Forms.RadioButton();
			this.grpPrintColor = new System.Windows.Forms.GroupBox();
			this.labNote = new System.Windows.Forms.Label();
			this.txtInfo = new System.Windows.Forms.TextBox();
			this.grpEleSetting.SuspendLayout();
			this.grpAmputationSize.SuspendLayout();
			this.grpBoostFactor.SuspendLayout();
			this.grpPrintColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSlider
			// 
			this.grpSlider.Font = OBStdFont;
			this.grpSlider.Location = new System.Drawing.Point(586, 333);
			this.grpSlider.Size = new System.Drawing.Size(232, 50);
			// 
			// grpEleSetting
			// 
			this.grpEleSetting.Font = OBStdFont;
			this.grpEleSetting.Location = new System.Drawing.Point(586, 413);
			// 
			// labCH2
			// 
			this.labCH2.Font = OBStdFont;
			// 
			// labCh1
			// 
			this.labCh1.Font = OBStdFont;
			// 
			// txtCh2
			// 
			this.txtCh2.Font = OBStdFont;
			this.txtCh2.Size = new System.Drawing.Size(44, 21);
			// 
			// txtCh1
			// 
			this.txtCh1.Font = OBStdFont;
			this.txtCh1.Size = new System.Drawing.Size(48, 21);
			// 
			// labEMGView
			// 
			this.labEMGView.Font = OBStdFont;
			// 
			// EmgView
			// 
			this.EmgView.Size = new System.Drawing.Size(810, 285);
			// 
			// btCancel
			// 
			this.btCancel.Font = OBStdFont;
			// 
			// grpAmputationSize
			// 
			this.grpAmputationSize.Font = OBStdFont;
			this.grpAmputationSize.Location = new System.Drawing.Point(586, 413);
			// 
			// RightAmputation
			// 
			this.RightAmputation.Font = OBStdFont;
			this.RightAmputation.Size = new System.Drawing.Size(54, 19);
			// 
			// leftAmputation
			// 
			this.leftAmputation.Font = OBStdFont;
			this.leftAmputation.Size = new System.Drawing.Size(45, 19);
			// 
			// btOpenSave
			// 
			this.btOpenSave.Font = OBStdFont;
			// 
			// grpBoostFactor
			// 
			this.grpBoostFactor.Location = new System.Drawing.Point(586, 312);
			// 
			// prtBW
			// 
			this.prtBW.Location = new System.Drawing.Point(144, 20);
			this.prtBW.Name = "prtBW";
			this.prtBW.Size = new System.Drawing.Size(104, 20);
			this.prtBW.TabIndex = 0;
			this.prtBW.Text = "Blak/White";
			this.prtBW.Click += new System.EventHandler(this.PrintBWChecked);
			// 
			// prtColor
			// 
			this.prtColor.Location = new System.Drawing.Point(16, 20);
			this.prtColor.Name = "prtColor";
			this.prtColor.Size = new System.Drawing.Size(104, 20);
			this.prtColor.TabIndex = 0;
			this.prtColor.Text = "Color";
			this.prtColor.Click += new System.EventHandler(this.PrintColorChecked);
			// 
			// grpPrintColor
			// 
			this.grpPrintColor.Controls.Add(this.prtBW);
			this.grpPrintColor.Controls.Add(this.prtColor);
			this.grpPrintColor.Location = new System.Drawing.Point(496, 504);
			this.grpPrintColor.Name = "grpPrintColor";
			this.grpPrintColor.Size = new System.Drawing.Size(264, 44);
			this.grpPrintColor.TabIndex = 18;
			this.grpPrintColor.TabStop = false;
			this.grpPrintColor.Text = "Print Color";
			// 
			// labNote
			// 
			this.labNote.AutoSize = true;
			this.labNote.Location = new System.Drawing.Point(16, 352);
			this.labNote.Name = "labNote";
			this.labNote.Size = new System.Drawing.Size(33, 15);
			this.labNote.TabIndex = 26;
			this.labNote.Text = "Note";
			// 
			// txtInfo
			// 
			this.txtInfo.Location = new System.Drawing.Point(16, 376);
			this.txtInfo.Multiline = true;
			this.txtInfo.Name = "txtInfo";
			this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtInfo.Size = new System.Drawing.Size(424, 160);
			this.txtInfo.TabIndex = 27;
			// 
			// EMGPrintDlg
			// 
			this.ClientSize = new System.Drawing.Size(826, 581);
			this.Controls.Add(this.txtInfo);
			this.Controls.Add(this.labNote);
			this.Controls.Add(this.grpPrintColor);
			this.Font = OBStdFont;
			this.Name = "EMGPrintDlg";
			this.Controls.SetChildIndex(this.grpBoostFactor, 0);
			this.Controls.SetChildIndex(this.grpPrintColor, 0);
			this.Controls.SetChildIndex(this.labNote, 0);
			this.Controls.SetChildIndex(this.txtInfo, 0);
			this.Controls.SetChildIndex(this.btOpenSave, 0);
			this.Controls.SetChildIndex(this.grpAmputationSize, 0);
			this.Controls.SetChildIndex(this.btCancel, 0);
			this.Controls.SetChildIndex(this.EmgView, 0);
			this.Controls.SetChildIndex(this.labEMGView, 0);
			this.Controls.SetChildIndex(this.grpEleSetting, 0);
			this.Controls.SetChildIndex(this.grpSlider, 0);
			this.grpEleSetting.ResumeLayout(false);
			this.grpEleSetting.PerformLayout();
			this.grpAmputationSize.ResumeLayout(false);
			this.grpAmputationSize.PerformLayout();
			this.grpBoostFactor.ResumeLayout(false);
			this.grpPrintColor.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The position is applied before base.OnLoad. Boost levels are skipped in the designer.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			Left = DlgPosLeft;
			Top = DlgPosTop;
			base.OnLoad(e);
			if (!DesignMode)
				BoostLevelsShowEx (EmgView.BoostState, _curBoost1, _curBoost2);
		}

	}
}
