using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Editors
{
	partial class JobTypeSelectionEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases the unmanaged resources used and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// 	<c>true</c> to release both managed and unmanaged resources; 
		/// <c>false</c> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobTypeSelectionEditor));
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tpLLProsthetic = new System.Windows.Forms.TabPage();
			this.obhpLLProstheticAdjustment = new MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel();
			this.handleZenvaLia = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleSample = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleMSoft = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.obhpLLProstheticAssistant = new MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel();
			this.handleHD = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.pbLLAssistant = new System.Windows.Forms.PictureBox();
			this.handleAD = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleKD = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handlePF = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleTF = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleTT = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.tpUpperLimbProsthetic = new System.Windows.Forms.TabPage();
			this.obhpULProstheticAdjustment = new MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel();
			this.handlePHS = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleValvoVik = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.obhpULProstheticAssistant = new MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel();
			this.handleSD = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.pbULProstheticAssistant = new System.Windows.Forms.PictureBox();
			this.handleTR = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleTC = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleWD = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleED = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleTH = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.tpOrthotic = new System.Windows.Forms.TabPage();
			this.tpInternal = new System.Windows.Forms.TabPage();
			this.pnlPlaceholderJobTypes = new System.Windows.Forms.Panel();
			this.gbCustomLiner = new System.Windows.Forms.GroupBox();
			this.handleCustomLinerTF = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleCustomLinerAD = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleCustomLinerKD = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleCustomLinerTT = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleAFO = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.handleSampleApp = new MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog();
			this.tcMain.SuspendLayout();
			this.tpLLProsthetic.SuspendLayout();
			this.obhpLLProstheticAdjustment.SuspendLayout();
			this.obhpLLProstheticAssistant.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbLLAssistant)).BeginInit();
			this.tpUpperLimbProsthetic.SuspendLayout();
			this.obhpULProstheticAdjustment.SuspendLayout();
			this.obhpULProstheticAssistant.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbULProstheticAssistant)).BeginInit();
			this.tpInternal.SuspendLayout();
			this.gbCustomLiner.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcMain
			// 
			this.tcMain.Controls.Add(this.tpLLProsthetic);
			this.tcMain.Controls.Add(this.tpUpperLimbProsthetic);
			this.tcMain.Controls.Add(this.tpOrthotic);
			this.tcMain.Controls.Add(this.tpInternal);
			this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcMain.Location = new System.Drawing.Point(0, 0);
			this.tcMain.MinimumSize = new System.Drawing.Size(447, 588);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(1034, 632);
			this.tcMain.TabIndex = 0;
			// 
			// tpLLProsthetic
			// 
			this.tpLLProsthetic.AutoScroll = true;
			this.tpLLProsthetic.AutoScrollMinSize = new System.Drawing.Size(766, 510);
			this.tpLLProsthetic.Controls.Add(this.obhpLLProstheticAdjustment);
			this.tpLLProsthetic.Controls.Add(this.obhpLLProstheticAssistant);
			this.tpLLProsthetic.Location = new System.Drawing.Point(4, 24);
			this.tpLLProsthetic.Name = "tpLLProsthetic";
			this.tpLLProsthetic.Padding = new System.Windows.Forms.Padding(3);
			this.tpLLProsthetic.Size = new System.Drawing.Size(1026, 604);
			this.tpLLProsthetic.TabIndex = 0;
			this.tpLLProsthetic.Text = "Lower Limb Prosthetic";
			this.tpLLProsthetic.UseVisualStyleBackColor = true;
			// 
			// obhpLLProstheticAdjustment
			// 
			this.obhpLLProstheticAdjustment.AllowResize = false;
			this.obhpLLProstheticAdjustment.Controls.Add(this.handleZenvaLia);
			this.obhpLLProstheticAdjustment.Controls.Add(this.handleSample);
			this.obhpLLProstheticAdjustment.Controls.Add(this.handleMSoft);
			this.obhpLLProstheticAdjustment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.obhpLLProstheticAdjustment.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.obhpLLProstheticAdjustment.HeaderText = "Adjustment";
			this.obhpLLProstheticAdjustment.HeaderTextColor = System.Drawing.Color.White;
			this.obhpLLProstheticAdjustment.Location = new System.Drawing.Point(525, 3);
			this.obhpLLProstheticAdjustment.Name = "obhpLLProstheticAdjustment";
			this.obhpLLProstheticAdjustment.Size = new System.Drawing.Size(498, 598);
			this.obhpLLProstheticAdjustment.TabIndex = 1;
			this.obhpLLProstheticAdjustment.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.obhpLLProstheticAdjustment.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleZenvaLia
			// 
			this.handleZenvaLia.AdditionalMessageText = "";
			this.handleZenvaLia.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleZenvaLia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleZenvaLia.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleZenvaLia.BorderColor = System.Drawing.Color.Empty;
			this.handleZenvaLia.CancelEnabled = true;
			this.handleZenvaLia.CancelText = "Cancel";
			this.handleZenvaLia.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleZenvaLia.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleZenvaLia.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleZenvaLia.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleZenvaLia.DrawCloseCross = false;
			this.handleZenvaLia.DrawExpansionArrow = false;
			this.handleZenvaLia.Enabled = false;
			this.handleZenvaLia.ExpandDuration = 0;
			this.handleZenvaLia.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleZenvaLia.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleZenvaLia.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleZenvaLia.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleZenvaLia.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleZenvaLia.ExpandedHeight = 248;
			this.handleZenvaLia.ExpandedWidth = 269;
			this.handleZenvaLia.ForeColor = System.Drawing.Color.Black;
			this.handleZenvaLia.HeaderHeight = 26;
			this.handleZenvaLia.HeaderIcon = ((System.Drawing.Image)(resources.GetObject("handleZenvaLia.HeaderIcon")));
			this.handleZenvaLia.HeaderText = "C-Soft";
			this.handleZenvaLia.IsExpanded = false;
			this.handleZenvaLia.JobTypeID = "C-Soft";
			this.handleZenvaLia.Location = new System.Drawing.Point(177, 72);
			this.handleZenvaLia.ModalWhenExpanded = true;
			this.handleZenvaLia.Name = "handleZenvaLia";
			this.handleZenvaLia.OKEnabled = true;
			this.handleZenvaLia.OKText = "OK";
			this.handleZenvaLia.Size = new System.Drawing.Size(271, 26);
			this.handleZenvaLia.TabIndex = 4;
			this.handleZenvaLia.Tag = "";
			this.handleZenvaLia.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleZenvaLia.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleSample
			// 
			this.handleSample.AdditionalMessageText = "";
			this.handleSample.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleSample.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleSample.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSample.BorderColor = System.Drawing.Color.Empty;
			this.handleSample.CancelEnabled = true;
			this.handleSample.CancelText = "";
			this.handleSample.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleSample.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSample.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleSample.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleSample.DrawCloseCross = false;
			this.handleSample.DrawExpansionArrow = true;
			this.handleSample.Enabled = false;
			this.handleSample.ExpandDuration = 0;
			this.handleSample.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleSample.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleSample.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleSample.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSample.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleSample.ExpandedHeight = 248;
			this.handleSample.ExpandedWidth = 269;
			this.handleSample.ForeColor = System.Drawing.Color.Black;
			this.handleSample.HeaderHeight = 26;
			this.handleSample.HeaderIcon = null;
			this.handleSample.HeaderText = "Sample";
			this.handleSample.IsExpanded = false;
			this.handleSample.JobTypeID = "Sample";
			this.handleSample.Location = new System.Drawing.Point(177, 393);
			this.handleSample.ModalWhenExpanded = true;
			this.handleSample.Name = "handleSample";
			this.handleSample.OKEnabled = true;
			this.handleSample.OKText = "";
			this.handleSample.Size = new System.Drawing.Size(271, 26);
			this.handleSample.TabIndex = 4;
			this.handleSample.Tag = "";
			this.handleSample.Visible = false;
			this.handleSample.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleSample.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleMSoft
			// 
			this.handleMSoft.AdditionalMessageText = "";
			this.handleMSoft.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleMSoft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleMSoft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleMSoft.BorderColor = System.Drawing.Color.Empty;
			this.handleMSoft.CancelEnabled = true;
			this.handleMSoft.CancelText = "Cancel";
			this.handleMSoft.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleMSoft.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleMSoft.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleMSoft.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleMSoft.DrawCloseCross = false;
			this.handleMSoft.DrawExpansionArrow = false;
			this.handleMSoft.Enabled = false;
			this.handleMSoft.ExpandDuration = 0;
			this.handleMSoft.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleMSoft.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleMSoft.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleMSoft.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleMSoft.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleMSoft.ExpandedHeight = 248;
			this.handleMSoft.ExpandedWidth = 269;
			this.handleMSoft.ForeColor = System.Drawing.Color.Black;
			this.handleMSoft.HeaderHeight = 26;
			this.handleMSoft.HeaderIcon = ((System.Drawing.Image)(resources.GetObject("handleMSoft.HeaderIcon")));
			this.handleMSoft.HeaderText = "X-Soft";
			this.handleMSoft.IsExpanded = false;
			this.handleMSoft.JobTypeID = "X-Soft";
			this.handleMSoft.Location = new System.Drawing.Point(177, 107);
			this.handleMSoft.ModalWhenExpanded = true;
			this.handleMSoft.Name = "handleMSoft";
			this.handleMSoft.OKEnabled = true;
			this.handleMSoft.OKText = "OK";
			this.handleMSoft.Size = new System.Drawing.Size(271, 26);
			this.handleMSoft.TabIndex = 4;
			this.handleMSoft.Tag = "";
			this.handleMSoft.Visible = false;
			this.handleMSoft.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleMSoft.MouseEnter += new System.EventHandler(this.handle_MouseEnter);

			// 
			// obhpLLProstheticAssistant
			// 
			this.obhpLLProstheticAssistant.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.obhpLLProstheticAssistant.Controls.Add(this.handleHD);
			this.obhpLLProstheticAssistant.Controls.Add(this.handleAD);
			this.obhpLLProstheticAssistant.Controls.Add(this.handleKD);
			this.obhpLLProstheticAssistant.Controls.Add(this.handlePF);
			this.obhpLLProstheticAssistant.Controls.Add(this.handleTF);
			this.obhpLLProstheticAssistant.Controls.Add(this.handleTT);
			this.obhpLLProstheticAssistant.Controls.Add(this.pbLLAssistant);
			this.obhpLLProstheticAssistant.Dock = System.Windows.Forms.DockStyle.Left;
			this.obhpLLProstheticAssistant.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.obhpLLProstheticAssistant.HeaderText = "Assistant";
			this.obhpLLProstheticAssistant.HeaderTextColor = System.Drawing.Color.White;
			this.obhpLLProstheticAssistant.Location = new System.Drawing.Point(3, 3);
			this.obhpLLProstheticAssistant.MinimumSize = new System.Drawing.Size(447, 588);
			this.obhpLLProstheticAssistant.Name = "obhpLLProstheticAssistant";
			this.obhpLLProstheticAssistant.Size = new System.Drawing.Size(522, 598);
			this.obhpLLProstheticAssistant.TabIndex = 0;
			// 
			// handleHD
			// 
			this.handleHD.AdditionalMessageText = "";
			this.handleHD.AssociatedPictureBox = this.pbLLAssistant;
			this.handleHD.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleHD.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleHD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleHD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleHD.BorderColor = System.Drawing.Color.Empty;
			this.handleHD.CancelEnabled = true;
			this.handleHD.CancelText = "Cancel";
			this.handleHD.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleHD.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleHD.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleHD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleHD.DrawCloseCross = false;
			this.handleHD.DrawExpansionArrow = false;
			this.handleHD.Enabled = false;
			this.handleHD.ExpandDuration = 0;
			this.handleHD.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleHD.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleHD.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleHD.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleHD.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleHD.ExpandedHeight = 248;
			this.handleHD.ExpandedWidth = 269;
			this.handleHD.ForeColor = System.Drawing.Color.Black;
			this.handleHD.HeaderHeight = 26;
			this.handleHD.HeaderIcon = null;
			this.handleHD.HeaderText = "Hip Disarticulation";
			this.handleHD.IsExpanded = false;
			this.handleHD.JobTypeID = "HD";
			this.handleHD.Location = new System.Drawing.Point(220, 72);
			this.handleHD.ModalWhenExpanded = true;
			this.handleHD.Name = "handleHD";
			this.handleHD.OKEnabled = true;
			this.handleHD.OKText = "OK";
			this.handleHD.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleHD.SelectionImage")));
			this.handleHD.Size = new System.Drawing.Size(271, 26);
			this.handleHD.TabIndex = 4;
			this.handleHD.Tag = "";
			this.handleHD.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleHD.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// pbLLAssistant
			// 
			this.pbLLAssistant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.pbLLAssistant.Image = ((System.Drawing.Image)(resources.GetObject("pbLLAssistant.Image")));
			this.pbLLAssistant.Location = new System.Drawing.Point(-38, 35);
			this.pbLLAssistant.Name = "pbLLAssistant";
			this.pbLLAssistant.Size = new System.Drawing.Size(283, 560);
			this.pbLLAssistant.TabIndex = 3;
			this.pbLLAssistant.TabStop = false;
			// 
			// handleAD
			// 
			this.handleAD.AdditionalMessageText = "";
			this.handleAD.AssociatedPictureBox = this.pbLLAssistant;
			this.handleAD.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleAD.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(170, 402);
			this.handleAD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleAD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleAD.BorderColor = System.Drawing.Color.Empty;
			this.handleAD.CancelEnabled = true;
			this.handleAD.CancelText = "Cancel";
			this.handleAD.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleAD.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleAD.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleAD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleAD.DrawCloseCross = false;
			this.handleAD.DrawExpansionArrow = false;
			this.handleAD.Enabled = false;
			this.handleAD.ExpandDuration = 0;
			this.handleAD.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleAD.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleAD.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleAD.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleAD.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleAD.ExpandedHeight = 248;
			this.handleAD.ExpandedWidth = 269;
			this.handleAD.ForeColor = System.Drawing.Color.Black;
			this.handleAD.HeaderHeight = 26;
			this.handleAD.HeaderIcon = null;
			this.handleAD.HeaderText = "Ankle Disarticulation";
			this.handleAD.IsExpanded = false;
			this.handleAD.JobTypeID = "AD";
			this.handleAD.Location = new System.Drawing.Point(220, 429);
			this.handleAD.ModalWhenExpanded = true;
			this.handleAD.Name = "handleAD";
			this.handleAD.OKEnabled = true;
			this.handleAD.OKText = "OK";
			this.handleAD.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleAD.SelectionImage")));
			this.handleAD.Size = new System.Drawing.Size(271, 26);
			this.handleAD.TabIndex = 4;
			this.handleAD.Tag = "";
			this.handleAD.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleAD.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleKD
			// 
			this.handleKD.AdditionalMessageText = "";
			this.handleKD.AssociatedPictureBox = this.pbLLAssistant;
			this.handleKD.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleKD.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(170, 271);
			this.handleKD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleKD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleKD.BorderColor = System.Drawing.Color.Empty;
			this.handleKD.CancelEnabled = true;
			this.handleKD.CancelText = "Cancel";
			this.handleKD.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleKD.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleKD.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleKD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleKD.DrawCloseCross = false;
			this.handleKD.DrawExpansionArrow = false;
			this.handleKD.Enabled = false;
			this.handleKD.ExpandDuration = 0;
			this.handleKD.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleKD.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleKD.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleKD.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleKD.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleKD.ExpandedHeight = 248;
			this.handleKD.ExpandedWidth = 269;
			this.handleKD.ForeColor = System.Drawing.Color.Black;
			this.handleKD.HeaderHeight = 26;
			this.handleKD.HeaderIcon = null;
			this.handleKD.HeaderText = "Knee Disarticulation";
			this.handleKD.IsExpanded = false;
			this.handleKD.JobTypeID = "KD";
			this.handleKD.Location = new System.Drawing.Point(220, 283);
			this.handleKD.ModalWhenExpanded = true;
			this.handleKD.Name = "handleKD";
			this.handleKD.OKEnabled = true;
			this.handleKD.OKText = "OK";
			this.handleKD.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleKD.SelectionImage")));
			this.handleKD.Size = new System.Drawing.Size(271, 26);
			this.handleKD.TabIndex = 4;
			this.handleKD.Tag = "";
			this.handleKD.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleKD.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handlePF
			// 
			this.handlePF.AdditionalMessageText = "";
			this.handlePF.AssociatedPictureBox = this.pbLLAssistant;
			this.handlePF.AssociatedPictureBoxAnchorLinerShow = true;
			this.handlePF.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(170, 415);
			this.handlePF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handlePF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handlePF.BorderColor = System.Drawing.Color.Empty;
			this.handlePF.CancelEnabled = true;
			this.handlePF.CancelText = "Cancel";
			this.handlePF.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handlePF.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handlePF.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handlePF.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handlePF.DrawCloseCross = false;
			this.handlePF.DrawExpansionArrow = false;
			this.handlePF.Enabled = false;
			this.handlePF.ExpandDuration = 0;
			this.handlePF.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handlePF.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handlePF.ExpandedForeColor = System.Drawing.Color.Black;
			this.handlePF.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handlePF.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handlePF.ExpandedHeight = 248;
			this.handlePF.ExpandedWidth = 269;
			this.handlePF.ForeColor = System.Drawing.Color.Black;
			this.handlePF.HeaderHeight = 26;
			this.handlePF.HeaderIcon = null;
			this.handlePF.HeaderText = "Partial Foot";
			this.handlePF.IsExpanded = false;
			this.handlePF.JobTypeID = "PF";
			this.handlePF.Location = new System.Drawing.Point(220, 463);
			this.handlePF.ModalWhenExpanded = true;
			this.handlePF.Name = "handlePF";
			this.handlePF.OKEnabled = true;
			this.handlePF.OKText = "OK";
			this.handlePF.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handlePF.SelectionImage")));
			this.handlePF.Size = new System.Drawing.Size(271, 26);
			this.handlePF.TabIndex = 4;
			this.handlePF.Tag = "";
			this.handlePF.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handlePF.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleTF
			// 
			this.handleTF.AdditionalMessageText = "";
			this.handleTF.AssociatedPictureBox = this.pbLLAssistant;
			this.handleTF.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleTF.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(175, 210);
			this.handleTF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleTF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTF.BorderColor = System.Drawing.Color.Empty;
			this.handleTF.CancelEnabled = true;
			this.handleTF.CancelText = "Cancel";
			this.handleTF.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleTF.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTF.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTF.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleTF.DrawCloseCross = false;
			this.handleTF.DrawExpansionArrow = false;
			this.handleTF.Enabled = false;
			this.handleTF.ExpandDuration = 0;
			this.handleTF.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleTF.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleTF.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleTF.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTF.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTF.ExpandedHeight = 248;
			this.handleTF.ExpandedWidth = 269;
			this.handleTF.ForeColor = System.Drawing.Color.Black;
			this.handleTF.HeaderHeight = 26;
			this.handleTF.HeaderIcon = null;
			this.handleTF.HeaderText = "Transfemoral";
			this.handleTF.IsExpanded = false;
			this.handleTF.JobTypeID = "TF";
			this.handleTF.Location = new System.Drawing.Point(220, 208);
			this.handleTF.ModalWhenExpanded = true;
			this.handleTF.Name = "handleTF";
			this.handleTF.OKEnabled = true;
			this.handleTF.OKText = "OK";
			this.handleTF.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleTF.SelectionImage")));
			this.handleTF.Size = new System.Drawing.Size(271, 26);
			this.handleTF.TabIndex = 4;
			this.handleTF.Tag = "";
			this.handleTF.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleTF.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleTT
			// 
			this.handleTT.AdditionalMessageText = "";
			this.handleTT.AssociatedPictureBox = this.pbLLAssistant;
			this.handleTT.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleTT.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(170, 370);
			this.handleTT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleTT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTT.BorderColor = System.Drawing.Color.Empty;
			this.handleTT.CancelEnabled = true;
			this.handleTT.CancelText = "Cancel";
			this.handleTT.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleTT.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTT.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTT.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleTT.DrawCloseCross = false;
			this.handleTT.DrawExpansionArrow = false;
			this.handleTT.Enabled = false;
			this.handleTT.ExpandDuration = 0;
			this.handleTT.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleTT.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleTT.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleTT.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTT.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTT.ExpandedHeight = 248;
			this.handleTT.ExpandedWidth = 269;
			this.handleTT.ForeColor = System.Drawing.Color.Black;
			this.handleTT.HeaderHeight = 26;
			this.handleTT.HeaderIcon = null;
			this.handleTT.HeaderText = "Transtibial";
			this.handleTT.IsExpanded = false;
			this.handleTT.JobTypeID = "TT";
			this.handleTT.Location = new System.Drawing.Point(220, 393);
			this.handleTT.ModalWhenExpanded = true;
			this.handleTT.Name = "handleTT";
			this.handleTT.OKEnabled = true;
			this.handleTT.OKText = "OK";
			this.handleTT.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleTT.SelectionImage")));
			this.handleTT.Size = new System.Drawing.Size(271, 26);
			this.handleTT.TabIndex = 4;
			this.handleTT.Tag = "";
			this.handleTT.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleTT.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// tpUpperLimbProsthetic
			// 
			this.tpUpperLimbProsthetic.AutoScroll = true;
			this.tpUpperLimbProsthetic.AutoScrollMinSize = new System.Drawing.Size(766, 510);
			this.tpUpperLimbProsthetic.Controls.Add(this.obhpULProstheticAdjustment);
			this.tpUpperLimbProsthetic.Controls.Add(this.obhpULProstheticAssistant);
			this.tpUpperLimbProsthetic.Location = new System.Drawing.Point(4, 24);
			this.tpUpperLimbProsthetic.Name = "tpUpperLimbProsthetic";
			this.tpUpperLimbProsthetic.Padding = new System.Windows.Forms.Padding(3);
			this.tpUpperLimbProsthetic.Size = new System.Drawing.Size(1026, 604);
			this.tpUpperLimbProsthetic.TabIndex = 1;
			this.tpUpperLimbProsthetic.Text = "Upper Limb Prosthetic";
			this.tpUpperLimbProsthetic.UseVisualStyleBackColor = true;
			// 
			// obhpULProstheticAdjustment
			// 
			this.obhpULProstheticAdjustment.AllowResize = false;
			this.obhpULProstheticAdjustment.Controls.Add(this.handlePHS);
			this.obhpULProstheticAdjustment.Controls.Add(this.handleValvoVik);
			this.obhpULProstheticAdjustment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.obhpULProstheticAdjustment.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.obhpULProstheticAdjustment.HeaderText = "Adjustment";
			this.obhpULProstheticAdjustment.HeaderTextColor = System.Drawing.Color.White;
			this.obhpULProstheticAdjustment.Location = new System.Drawing.Point(516, 3);
			this.obhpULProstheticAdjustment.Name = "obhpULProstheticAdjustment";
			this.obhpULProstheticAdjustment.Size = new System.Drawing.Size(507, 598);
			this.obhpULProstheticAdjustment.TabIndex = 2;
			// 
			// handlePHS
			// 
			this.handlePHS.AdditionalMessageText = "";
			this.handlePHS.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handlePHS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handlePHS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handlePHS.BorderColor = System.Drawing.Color.Empty;
			this.handlePHS.CancelEnabled = true;
			this.handlePHS.CancelText = "Cancel";
			this.handlePHS.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handlePHS.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handlePHS.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handlePHS.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handlePHS.DrawCloseCross = false;
			this.handlePHS.DrawExpansionArrow = false;
			this.handlePHS.Enabled = false;
			this.handlePHS.ExpandDuration = 0;
			this.handlePHS.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handlePHS.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handlePHS.ExpandedForeColor = System.Drawing.Color.Black;
			this.handlePHS.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handlePHS.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handlePHS.ExpandedHeight = 248;
			this.handlePHS.ExpandedWidth = 269;
			this.handlePHS.ForeColor = System.Drawing.Color.Black;
			this.handlePHS.HeaderHeight = 26;
			this.handlePHS.HeaderIcon = null;
			this.handlePHS.HeaderText = "PHS";
			this.handlePHS.IsExpanded = false;
			this.handlePHS.JobTypeID = "PHS";
			this.handlePHS.Location = new System.Drawing.Point(176, 110);
			this.handlePHS.ModalWhenExpanded = true;
			this.handlePHS.Name = "handlePHS";
			this.handlePHS.OKEnabled = true;
			this.handlePHS.OKText = "OK";
			this.handlePHS.Size = new System.Drawing.Size(271, 26);
			this.handlePHS.TabIndex = 5;
			this.handlePHS.Tag = "";
			this.handlePHS.Visible = false;
			// 
			// handleValvoVik
			// 
			this.handleValvoVik.AdditionalMessageText = "";
			this.handleValvoVik.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleValvoVik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleValvoVik.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleValvoVik.BorderColor = System.Drawing.Color.Empty;
			this.handleValvoVik.CancelEnabled = true;
			this.handleValvoVik.CancelText = "Cancel";
			this.handleValvoVik.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleValvoVik.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleValvoVik.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleValvoVik.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleValvoVik.DrawCloseCross = false;
			this.handleValvoVik.DrawExpansionArrow = false;
			this.handleValvoVik.Enabled = false;
			this.handleValvoVik.ExpandDuration = 0;
			this.handleValvoVik.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleValvoVik.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleValvoVik.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleValvoVik.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleValvoVik.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleValvoVik.ExpandedHeight = 248;
			this.handleValvoVik.ExpandedWidth = 269;
			this.handleValvoVik.ForeColor = System.Drawing.Color.Black;
			this.handleValvoVik.HeaderHeight = 26;
			this.handleValvoVik.HeaderIcon = ((System.Drawing.Image)(resources.GetObject("handleValvoVik.HeaderIcon")));
			this.handleValvoVik.HeaderText = "ValvoVik";
			this.handleValvoVik.IsExpanded = false;
			this.handleValvoVik.JobTypeID = "ValvoVik";
			this.handleValvoVik.Location = new System.Drawing.Point(176, 265);
			this.handleValvoVik.ModalWhenExpanded = true;
			this.handleValvoVik.Name = "handleValvoVik";
			this.handleValvoVik.OKEnabled = true;
			this.handleValvoVik.OKText = "OK";
			this.handleValvoVik.Size = new System.Drawing.Size(271, 26);
			this.handleValvoVik.TabIndex = 5;
			this.handleValvoVik.Tag = "";
			// 
			// obhpULProstheticAssistant
			// 
			this.obhpULProstheticAssistant.Controls.Add(this.handleSD);
			this.obhpULProstheticAssistant.Controls.Add(this.handleTR);
			this.obhpULProstheticAssistant.Controls.Add(this.handleTC);
			this.obhpULProstheticAssistant.Controls.Add(this.handleWD);
			this.obhpULProstheticAssistant.Controls.Add(this.handleED);
			this.obhpULProstheticAssistant.Controls.Add(this.handleTH);
			this.obhpULProstheticAssistant.Controls.Add(this.pbULProstheticAssistant);
			this.obhpULProstheticAssistant.Dock = System.Windows.Forms.DockStyle.Left;
			this.obhpULProstheticAssistant.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.obhpULProstheticAssistant.HeaderText = "Assistant";
			this.obhpULProstheticAssistant.HeaderTextColor = System.Drawing.Color.White;
			this.obhpULProstheticAssistant.Location = new System.Drawing.Point(3, 3);
			this.obhpULProstheticAssistant.MinimumSize = new System.Drawing.Size(447, 588);
			this.obhpULProstheticAssistant.Name = "obhpULProstheticAssistant";
			this.obhpULProstheticAssistant.Size = new System.Drawing.Size(513, 598);
			this.obhpULProstheticAssistant.TabIndex = 0;
			// 
			// handleSD
			// 
			this.handleSD.AdditionalMessageText = "";
			this.handleSD.AssociatedPictureBox = this.pbULProstheticAssistant;
			this.handleSD.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleSD.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(270, 100);
			this.handleSD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleSD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSD.BorderColor = System.Drawing.Color.Empty;
			this.handleSD.CancelEnabled = true;
			this.handleSD.CancelText = "Cancel";
			this.handleSD.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleSD.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSD.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleSD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleSD.DrawCloseCross = false;
			this.handleSD.DrawExpansionArrow = false;
			this.handleSD.Enabled = false;
			this.handleSD.ExpandDuration = 0;
			this.handleSD.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleSD.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleSD.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleSD.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSD.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleSD.ExpandedHeight = 248;
			this.handleSD.ExpandedWidth = 380;
			this.handleSD.ForeColor = System.Drawing.Color.Black;
			this.handleSD.HeaderHeight = 26;
			this.handleSD.HeaderIcon = null;
			this.handleSD.HeaderText = "Shoulder Disarticulation";
			this.handleSD.IsExpanded = false;
			this.handleSD.JobTypeID = "SD";
			this.handleSD.Location = new System.Drawing.Point(191, 110);
			this.handleSD.ModalWhenExpanded = true;
			this.handleSD.Name = "handleSD";
			this.handleSD.OKEnabled = true;
			this.handleSD.OKText = "OK";
			this.handleSD.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleSD.SelectionImage")));
			this.handleSD.Size = new System.Drawing.Size(271, 26);
			this.handleSD.TabIndex = 5;
			this.handleSD.Tag = "";
			this.handleSD.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleSD.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// pbULProstheticAssistant
			// 
			this.pbULProstheticAssistant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.pbULProstheticAssistant.Image = ((System.Drawing.Image)(resources.GetObject("pbULProstheticAssistant.Image")));
			this.pbULProstheticAssistant.Location = new System.Drawing.Point(-175, 27);
			this.pbULProstheticAssistant.Name = "pbULProstheticAssistant";
			this.pbULProstheticAssistant.Size = new System.Drawing.Size(436, 591);
			this.pbULProstheticAssistant.TabIndex = 4;
			this.pbULProstheticAssistant.TabStop = false;
			// 
			// handleTR
			// 
			this.handleTR.AdditionalMessageText = "";
			this.handleTR.AssociatedPictureBox = this.pbULProstheticAssistant;
			this.handleTR.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleTR.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(335, 345);
			this.handleTR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleTR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTR.BorderColor = System.Drawing.Color.Empty;
			this.handleTR.CancelEnabled = true;
			this.handleTR.CancelText = "Cancel";
			this.handleTR.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleTR.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTR.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTR.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleTR.DrawCloseCross = false;
			this.handleTR.DrawExpansionArrow = false;
			this.handleTR.Enabled = false;
			this.handleTR.ExpandDuration = 0;
			this.handleTR.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleTR.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleTR.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleTR.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTR.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTR.ExpandedHeight = 275;
			this.handleTR.ExpandedWidth = 380;
			this.handleTR.ForeColor = System.Drawing.Color.Black;
			this.handleTR.HeaderHeight = 26;
			this.handleTR.HeaderIcon = null;
			this.handleTR.HeaderText = "Transradial";
			this.handleTR.IsExpanded = false;
			this.handleTR.JobTypeID = "TR";
			this.handleTR.Location = new System.Drawing.Point(191, 356);
			this.handleTR.ModalWhenExpanded = true;
			this.handleTR.Name = "handleTR";
			this.handleTR.OKEnabled = true;
			this.handleTR.OKText = "OK";
			this.handleTR.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleTR.SelectionImage")));
			this.handleTR.Size = new System.Drawing.Size(271, 26);
			this.handleTR.TabIndex = 5;
			this.handleTR.Tag = "";
			this.handleTR.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleTR.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleTC
			// 
			this.handleTC.AdditionalMessageText = "";
			this.handleTC.AssociatedPictureBox = this.pbULProstheticAssistant;
			this.handleTC.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleTC.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(344, 414);
			this.handleTC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleTC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTC.BorderColor = System.Drawing.Color.Empty;
			this.handleTC.CancelEnabled = true;
			this.handleTC.CancelText = "Cancel";
			this.handleTC.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleTC.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTC.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTC.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleTC.DrawCloseCross = false;
			this.handleTC.DrawExpansionArrow = false;
			this.handleTC.Enabled = false;
			this.handleTC.ExpandDuration = 0;
			this.handleTC.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleTC.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleTC.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleTC.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTC.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTC.ExpandedHeight = 248;
			this.handleTC.ExpandedWidth = 380;
			this.handleTC.ForeColor = System.Drawing.Color.Black;
			this.handleTC.HeaderHeight = 26;
			this.handleTC.HeaderIcon = null;
			this.handleTC.HeaderText = "Partial Hand";
			this.handleTC.IsExpanded = false;
			this.handleTC.JobTypeID = "TC";
			this.handleTC.Location = new System.Drawing.Point(191, 488);
			this.handleTC.ModalWhenExpanded = true;
			this.handleTC.Name = "handleTC";
			this.handleTC.OKEnabled = true;
			this.handleTC.OKText = "OK";
			this.handleTC.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleTC.SelectionImage")));
			this.handleTC.Size = new System.Drawing.Size(271, 26);
			this.handleTC.TabIndex = 5;
			this.handleTC.Tag = "";
			this.handleTC.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleTC.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleWD
			// 
			this.handleWD.AdditionalMessageText = "";
			this.handleWD.AssociatedPictureBox = this.pbULProstheticAssistant;
			this.handleWD.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleWD.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(350, 390);
			this.handleWD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleWD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleWD.BorderColor = System.Drawing.Color.Empty;
			this.handleWD.CancelEnabled = true;
			this.handleWD.CancelText = "Cancel";
			this.handleWD.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleWD.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleWD.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleWD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleWD.DrawCloseCross = false;
			this.handleWD.DrawExpansionArrow = false;
			this.handleWD.Enabled = false;
			this.handleWD.ExpandDuration = 0;
			this.handleWD.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleWD.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleWD.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleWD.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleWD.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleWD.ExpandedHeight = 248;
			this.handleWD.ExpandedWidth = 380;
			this.handleWD.ForeColor = System.Drawing.Color.Black;
			this.handleWD.HeaderHeight = 26;
			this.handleWD.HeaderIcon = null;
			this.handleWD.HeaderText = "Wrist Disarticulation";
			this.handleWD.IsExpanded = false;
			this.handleWD.JobTypeID = "WD";
			this.handleWD.Location = new System.Drawing.Point(191, 441);
			this.handleWD.ModalWhenExpanded = true;
			this.handleWD.Name = "handleWD";
			this.handleWD.OKEnabled = true;
			this.handleWD.OKText = "OK";
			this.handleWD.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleWD.SelectionImage")));
			this.handleWD.Size = new System.Drawing.Size(271, 26);
			this.handleWD.TabIndex = 5;
			this.handleWD.Tag = "";
			this.handleWD.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleWD.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleED
			// 
			this.handleED.AdditionalMessageText = "";
			this.handleED.AssociatedPictureBox = this.pbULProstheticAssistant;
			this.handleED.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleED.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(320, 260);
			this.handleED.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleED.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleED.BorderColor = System.Drawing.Color.Empty;
			this.handleED.CancelEnabled = true;
			this.handleED.CancelText = "Cancel";
			this.handleED.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleED.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleED.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleED.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleED.DrawCloseCross = false;
			this.handleED.DrawExpansionArrow = false;
			this.handleED.Enabled = false;
			this.handleED.ExpandDuration = 0;
			this.handleED.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleED.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleED.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleED.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleED.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleED.ExpandedHeight = 248;
			this.handleED.ExpandedWidth = 380;
			this.handleED.ForeColor = System.Drawing.Color.Black;
			this.handleED.HeaderHeight = 26;
			this.handleED.HeaderIcon = null;
			this.handleED.HeaderText = "Elbow Disarticulation";
			this.handleED.IsExpanded = false;
			this.handleED.JobTypeID = "ED";
			this.handleED.Location = new System.Drawing.Point(191, 265);
			this.handleED.ModalWhenExpanded = true;
			this.handleED.Name = "handleED";
			this.handleED.OKEnabled = true;
			this.handleED.OKText = "OK";
			this.handleED.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleED.SelectionImage")));
			this.handleED.Size = new System.Drawing.Size(271, 26);
			this.handleED.TabIndex = 5;
			this.handleED.Tag = "";
			this.handleED.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleED.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// handleTH
			// 
			this.handleTH.AdditionalMessageText = "";
			this.handleTH.AssociatedPictureBox = this.pbULProstheticAssistant;
			this.handleTH.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleTH.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(310, 200);
			this.handleTH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleTH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTH.BorderColor = System.Drawing.Color.Empty;
			this.handleTH.CancelEnabled = true;
			this.handleTH.CancelText = "Cancel";
			this.handleTH.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleTH.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTH.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTH.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleTH.DrawCloseCross = false;
			this.handleTH.DrawExpansionArrow = false;
			this.handleTH.Enabled = false;
			this.handleTH.ExpandDuration = 0;
			this.handleTH.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleTH.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleTH.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleTH.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleTH.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleTH.ExpandedHeight = 248;
			this.handleTH.ExpandedWidth = 380;
			this.handleTH.ForeColor = System.Drawing.Color.Black;
			this.handleTH.HeaderHeight = 26;
			this.handleTH.HeaderIcon = null;
			this.handleTH.HeaderText = "Transhumeral";
			this.handleTH.IsExpanded = false;
			this.handleTH.JobTypeID = "TH";
			this.handleTH.Location = new System.Drawing.Point(191, 185);
			this.handleTH.ModalWhenExpanded = true;
			this.handleTH.Name = "handleTH";
			this.handleTH.OKEnabled = true;
			this.handleTH.OKText = "OK";
			this.handleTH.SelectionImage = ((System.Drawing.Image)(resources.GetObject("handleTH.SelectionImage")));
			this.handleTH.Size = new System.Drawing.Size(271, 26);
			this.handleTH.TabIndex = 5;
			this.handleTH.Tag = "";
			this.handleTH.MouseLeave += new System.EventHandler(this.handle_MouseLeave);
			this.handleTH.MouseEnter += new System.EventHandler(this.handle_MouseEnter);
			// 
			// tpOrthotic
			// 
			this.tpOrthotic.Location = new System.Drawing.Point(4, 24);
			this.tpOrthotic.Name = "tpOrthotic";
			this.tpOrthotic.Padding = new System.Windows.Forms.Padding(3);
			this.tpOrthotic.Size = new System.Drawing.Size(1026, 604);
			this.tpOrthotic.TabIndex = 2;
			this.tpOrthotic.Text = "Orthotic";
			this.tpOrthotic.UseVisualStyleBackColor = true;
			// 
			// tpInternal
			// 
			this.tpInternal.Controls.Add(this.pnlPlaceholderJobTypes);
			this.tpInternal.Controls.Add(this.gbCustomLiner);
			this.tpInternal.Controls.Add(this.handleAFO);
			this.tpInternal.Controls.Add(this.handleSampleApp);
			this.tpInternal.Location = new System.Drawing.Point(4, 24);
			this.tpInternal.Name = "tpInternal";
			this.tpInternal.Padding = new System.Windows.Forms.Padding(3);
			this.tpInternal.Size = new System.Drawing.Size(1026, 604);
			this.tpInternal.TabIndex = 3;
			this.tpInternal.Text = "Internal";
			this.tpInternal.UseVisualStyleBackColor = true;
			// 
			// pnlPlaceholderJobTypes
			// 
			this.pnlPlaceholderJobTypes.AutoScroll = true;
			this.pnlPlaceholderJobTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlPlaceholderJobTypes.Location = new System.Drawing.Point(549, 57);
			this.pnlPlaceholderJobTypes.Name = "pnlPlaceholderJobTypes";
			this.pnlPlaceholderJobTypes.Size = new System.Drawing.Size(436, 270);
			this.pnlPlaceholderJobTypes.TabIndex = 7;
			this.pnlPlaceholderJobTypes.Visible = false;
			// 
			// gbCustomLiner
			// 
			this.gbCustomLiner.Controls.Add(this.handleCustomLinerTF);
			this.gbCustomLiner.Controls.Add(this.handleCustomLinerAD);
			this.gbCustomLiner.Controls.Add(this.handleCustomLinerKD);
			this.gbCustomLiner.Controls.Add(this.handleCustomLinerTT);
			this.gbCustomLiner.Location = new System.Drawing.Point(38, 57);
			this.gbCustomLiner.Name = "gbCustomLiner";
			this.gbCustomLiner.Size = new System.Drawing.Size(341, 189);
			this.gbCustomLiner.TabIndex = 6;
			this.gbCustomLiner.TabStop = false;
			this.gbCustomLiner.Text = "Custom Liner";
			// 
			// handleCustomLinerTF
			// 
			this.handleCustomLinerTF.AdditionalMessageText = "";
			this.handleCustomLinerTF.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleCustomLinerTF.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleCustomLinerTF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleCustomLinerTF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerTF.BorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerTF.CancelEnabled = true;
			this.handleCustomLinerTF.CancelText = "Cancel";
			this.handleCustomLinerTF.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerTF.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerTF.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTF.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleCustomLinerTF.DrawCloseCross = false;
			this.handleCustomLinerTF.DrawExpansionArrow = false;
			this.handleCustomLinerTF.Enabled = false;
			this.handleCustomLinerTF.ExpandDuration = 0;
			this.handleCustomLinerTF.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleCustomLinerTF.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerTF.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTF.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerTF.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTF.ExpandedHeight = 248;
			this.handleCustomLinerTF.ExpandedWidth = 269;
			this.handleCustomLinerTF.ForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTF.HeaderHeight = 26;
			this.handleCustomLinerTF.HeaderIcon = null;
			this.handleCustomLinerTF.HeaderText = "TF Custom LIner";
			this.handleCustomLinerTF.IsExpanded = false;
			this.handleCustomLinerTF.JobTypeID = "CustomLinerTF";
			this.handleCustomLinerTF.Location = new System.Drawing.Point(38, 36);
			this.handleCustomLinerTF.ModalWhenExpanded = true;
			this.handleCustomLinerTF.Name = "handleCustomLinerTF";
			this.handleCustomLinerTF.OKEnabled = true;
			this.handleCustomLinerTF.OKText = "OK";
			this.handleCustomLinerTF.Size = new System.Drawing.Size(271, 26);
			this.handleCustomLinerTF.TabIndex = 5;
			this.handleCustomLinerTF.Tag = "";
			// 
			// handleCustomLinerAD
			// 
			this.handleCustomLinerAD.AdditionalMessageText = "";
			this.handleCustomLinerAD.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleCustomLinerAD.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleCustomLinerAD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleCustomLinerAD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerAD.BorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerAD.CancelEnabled = true;
			this.handleCustomLinerAD.CancelText = "Cancel";
			this.handleCustomLinerAD.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerAD.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerAD.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerAD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleCustomLinerAD.DrawCloseCross = false;
			this.handleCustomLinerAD.DrawExpansionArrow = false;
			this.handleCustomLinerAD.Enabled = false;
			this.handleCustomLinerAD.ExpandDuration = 0;
			this.handleCustomLinerAD.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleCustomLinerAD.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerAD.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerAD.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerAD.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerAD.ExpandedHeight = 248;
			this.handleCustomLinerAD.ExpandedWidth = 269;
			this.handleCustomLinerAD.ForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerAD.HeaderHeight = 26;
			this.handleCustomLinerAD.HeaderIcon = null;
			this.handleCustomLinerAD.HeaderText = "AD Custom LIner";
			this.handleCustomLinerAD.IsExpanded = false;
			this.handleCustomLinerAD.JobTypeID = "CustomLinerAD";
			this.handleCustomLinerAD.Location = new System.Drawing.Point(38, 140);
			this.handleCustomLinerAD.ModalWhenExpanded = true;
			this.handleCustomLinerAD.Name = "handleCustomLinerAD";
			this.handleCustomLinerAD.OKEnabled = true;
			this.handleCustomLinerAD.OKText = "OK";
			this.handleCustomLinerAD.Size = new System.Drawing.Size(271, 26);
			this.handleCustomLinerAD.TabIndex = 5;
			this.handleCustomLinerAD.Tag = "";
			// 
			// handleCustomLinerKD
			// 
			this.handleCustomLinerKD.AdditionalMessageText = "";
			this.handleCustomLinerKD.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleCustomLinerKD.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleCustomLinerKD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleCustomLinerKD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerKD.BorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerKD.CancelEnabled = true;
			this.handleCustomLinerKD.CancelText = "Cancel";
			this.handleCustomLinerKD.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerKD.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerKD.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerKD.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleCustomLinerKD.DrawCloseCross = false;
			this.handleCustomLinerKD.DrawExpansionArrow = false;
			this.handleCustomLinerKD.Enabled = false;
			this.handleCustomLinerKD.ExpandDuration = 0;
			this.handleCustomLinerKD.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleCustomLinerKD.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerKD.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerKD.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerKD.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerKD.ExpandedHeight = 248;
			this.handleCustomLinerKD.ExpandedWidth = 269;
			this.handleCustomLinerKD.ForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerKD.HeaderHeight = 26;
			this.handleCustomLinerKD.HeaderIcon = null;
			this.handleCustomLinerKD.HeaderText = "KD Custom LIner";
			this.handleCustomLinerKD.IsExpanded = false;
			this.handleCustomLinerKD.JobTypeID = "CustomLinerKD";
			this.handleCustomLinerKD.Location = new System.Drawing.Point(38, 70);
			this.handleCustomLinerKD.ModalWhenExpanded = true;
			this.handleCustomLinerKD.Name = "handleCustomLinerKD";
			this.handleCustomLinerKD.OKEnabled = true;
			this.handleCustomLinerKD.OKText = "OK";
			this.handleCustomLinerKD.Size = new System.Drawing.Size(271, 26);
			this.handleCustomLinerKD.TabIndex = 5;
			this.handleCustomLinerKD.Tag = "";
			// 
			// handleCustomLinerTT
			// 
			this.handleCustomLinerTT.AdditionalMessageText = "";
			this.handleCustomLinerTT.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleCustomLinerTT.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleCustomLinerTT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None))) ;
			this.handleCustomLinerTT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerTT.BorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerTT.CancelEnabled = true;
			this.handleCustomLinerTT.CancelText = "Cancel";
			this.handleCustomLinerTT.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerTT.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerTT.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTT.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleCustomLinerTT.DrawCloseCross = false;
			this.handleCustomLinerTT.DrawExpansionArrow = false;
			this.handleCustomLinerTT.Enabled = false;
			this.handleCustomLinerTT.ExpandDuration = 0;
			this.handleCustomLinerTT.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleCustomLinerTT.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleCustomLinerTT.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTT.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleCustomLinerTT.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTT.ExpandedHeight = 248;
			this.handleCustomLinerTT.ExpandedWidth = 269;
			this.handleCustomLinerTT.ForeColor = System.Drawing.Color.Black;
			this.handleCustomLinerTT.HeaderHeight = 26;
			this.handleCustomLinerTT.HeaderIcon = null;
			this.handleCustomLinerTT.HeaderText = "TT Custom LIner";
			this.handleCustomLinerTT.IsExpanded = false;
			this.handleCustomLinerTT.JobTypeID = "CustomLinerTT";
			this.handleCustomLinerTT.Location = new System.Drawing.Point(38, 105);
			this.handleCustomLinerTT.ModalWhenExpanded = true;
			this.handleCustomLinerTT.Name = "handleCustomLinerTT";
			this.handleCustomLinerTT.OKEnabled = true;
			this.handleCustomLinerTT.OKText = "OK";
			this.handleCustomLinerTT.Size = new System.Drawing.Size(271, 26);
			this.handleCustomLinerTT.TabIndex = 5;
			this.handleCustomLinerTT.Tag = "";
			// 
			// handleAFO
			// 
			this.handleAFO.AdditionalMessageText = "";
			this.handleAFO.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleAFO.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleAFO.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleAFO.BorderColor = System.Drawing.Color.Empty;
			this.handleAFO.CancelEnabled = true;
			this.handleAFO.CancelText = "Cancel";
			this.handleAFO.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleAFO.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleAFO.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleAFO.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleAFO.DrawCloseCross = false;
			this.handleAFO.DrawExpansionArrow = false;
			this.handleAFO.Enabled = false;
			this.handleAFO.ExpandDuration = 0;
			this.handleAFO.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleAFO.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleAFO.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleAFO.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleAFO.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleAFO.ExpandedHeight = 248;
			this.handleAFO.ExpandedWidth = 269;
			this.handleAFO.ForeColor = System.Drawing.Color.Black;
			this.handleAFO.HeaderHeight = 26;
			this.handleAFO.HeaderIcon = null;
			this.handleAFO.HeaderText = "AFO";
			this.handleAFO.IsExpanded = false;
			this.handleAFO.JobTypeID = "AFO";
			this.handleAFO.Location = new System.Drawing.Point(77, 264);
			this.handleAFO.ModalWhenExpanded = true;
			this.handleAFO.Name = "handleAFO";
			this.handleAFO.OKEnabled = true;
			this.handleAFO.OKText = "OK";
			this.handleAFO.Size = new System.Drawing.Size(271, 26);
			this.handleAFO.TabIndex = 5;
			this.handleAFO.Tag = "";
			this.handleAFO.Visible = false;
			// 
			// handleSampleApp
			// 
			this.handleSampleApp.AdditionalMessageText = "";
			this.handleSampleApp.AssociatedPictureBoxAnchorLinerShow = true;
			this.handleSampleApp.AssociatedPictureBoxAnchorPoint = new System.Drawing.Point(180, 90);
			this.handleSampleApp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSampleApp.BorderColor = System.Drawing.Color.Empty;
			this.handleSampleApp.CancelEnabled = true;
			this.handleSampleApp.CancelText = "Cancel";
			this.handleSampleApp.CollapsedBorderColor = System.Drawing.Color.Empty;
			this.handleSampleApp.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSampleApp.CollapsedHeaderForeColor = System.Drawing.Color.Black;
			this.handleSampleApp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.handleSampleApp.DrawCloseCross = false;
			this.handleSampleApp.DrawExpansionArrow = false;
			this.handleSampleApp.Enabled = false;
			this.handleSampleApp.ExpandDuration = 0;
			this.handleSampleApp.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
			this.handleSampleApp.ExpandedBorderColor = System.Drawing.Color.Empty;
			this.handleSampleApp.ExpandedForeColor = System.Drawing.Color.Black;
			this.handleSampleApp.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.handleSampleApp.ExpandedHeaderForeColor = System.Drawing.Color.Black;
			this.handleSampleApp.ExpandedHeight = 248;
			this.handleSampleApp.ExpandedWidth = 269;
			this.handleSampleApp.ForeColor = System.Drawing.Color.Black;
			this.handleSampleApp.HeaderHeight = 26;
			this.handleSampleApp.HeaderIcon = null;
			this.handleSampleApp.HeaderText = "Sample Application";
			this.handleSampleApp.IsExpanded = false;
			this.handleSampleApp.JobTypeID = "SampleJobType";
			this.handleSampleApp.Location = new System.Drawing.Point(77, 299);
			this.handleSampleApp.ModalWhenExpanded = true;
			this.handleSampleApp.Name = "handleSampleApp";
			this.handleSampleApp.OKEnabled = true;
			this.handleSampleApp.OKText = "OK";
			this.handleSampleApp.Size = new System.Drawing.Size(271, 26);
			this.handleSampleApp.TabIndex = 5;
			this.handleSampleApp.Tag = "";
			this.handleSampleApp.Visible = false;
			// 
			// JobTypeSelectionEditor
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tcMain);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Name = "JobTypeSelectionEditor";
			this.Size = new System.Drawing.Size(1034, 632);
			this.tcMain.ResumeLayout(false);
			this.tpLLProsthetic.ResumeLayout(false);
			this.obhpLLProstheticAdjustment.ResumeLayout(false);
			this.obhpLLProstheticAssistant.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbLLAssistant)).EndInit();
			this.tpUpperLimbProsthetic.ResumeLayout(false);
			this.obhpULProstheticAdjustment.ResumeLayout(false);
			this.obhpULProstheticAssistant.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbULProstheticAssistant)).EndInit();
			this.tpInternal.ResumeLayout(false);
			this.gbCustomLiner.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.TabControl tcMain;
		private System.Windows.Forms.TabPage tpLLProsthetic;
		private System.Windows.Forms.TabPage tpUpperLimbProsthetic;
		private MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel obhpLLProstheticAdjustment;
		private MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel obhpLLProstheticAssistant;
		private System.Windows.Forms.PictureBox pbLLAssistant;
		private JobTypeSelectionHandleDialog handleHD;
		private JobTypeSelectionHandleDialog handleTF;
		private JobTypeSelectionHandleDialog handleKD;
		private JobTypeSelectionHandleDialog handleTT;
		private JobTypeSelectionHandleDialog handlePF;
        private JobTypeSelectionHandleDialog handleAD;
		private MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel obhpULProstheticAdjustment;
        private MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel obhpULProstheticAssistant;
        private System.Windows.Forms.PictureBox pbULProstheticAssistant;
        private JobTypeSelectionHandleDialog handleSD;
        private JobTypeSelectionHandleDialog handleTH;
        private JobTypeSelectionHandleDialog handleED;
        private JobTypeSelectionHandleDialog handleTR;
        private JobTypeSelectionHandleDialog handleWD;
        private JobTypeSelectionHandleDialog handleTC;
		private JobTypeSelectionHandleDialog handleZenvaLia;
		private JobTypeSelectionHandleDialog handleMSoft;
		private JobTypeSelectionHandleDialog handleSample;
		private System.Windows.Forms.TabPage tpOrthotic;
		private System.Windows.Forms.TabPage tpInternal;
		private JobTypeSelectionHandleDialog handleCustomLinerTF;
		private JobTypeSelectionHandleDialog handleCustomLinerKD;
		private JobTypeSelectionHandleDialog handleCustomLinerTT;
		private JobTypeSelectionHandleDialog handleCustomLinerAD;
		private System.Windows.Forms.GroupBox gbCustomLiner;
		private JobTypeSelectionHandleDialog handleSampleApp;
		private System.Windows.Forms.Panel pnlPlaceholderJobTypes;
		private JobTypeSelectionHandleDialog handleAFO;
		private JobTypeSelectionHandleDialog handlePHS;
		private JobTypeSelectionHandleDialog handleValvoVik;
    }
}
