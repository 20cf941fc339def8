/*
 * A WinForms user control that shows the contents of one IDataInspectable blob across nine tabs.
 * The constructor only stores the blob; the Load event then calls ShowDataBlob and ShowOwners,
 * which pull DataSets and lists from the blob and bind them to the grids, list box and text box.
 * After that, the UI drives the rest: picking an order section reloads the order grids, and the
 * "Show only modified" boxes change the row-state filter on the bound DataViews. The buttons on
 * the Advanced tab open a nested BlobViewerFrm dialog for the recent blob or a chosen historical
 * blob.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	public class BlobViewer : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.DataGrid dgPrintData;
		private System.Windows.Forms.DataGrid dgParentData;
		private System.Windows.Forms.DataGrid dgStateData;
		private System.Windows.Forms.DataGrid dgJobData;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpEditors;
		private System.Windows.Forms.TextBox txtOwners;
		private System.Windows.Forms.TabPage tpPackages;
		private System.Windows.Forms.DataGrid dgPackages;
		private System.Windows.Forms.TabPage tpJobData;
		private System.Windows.Forms.TabPage tpStateData;
		private System.Windows.Forms.TabPage tpPrintData;
		private System.Windows.Forms.TabPage tpParentData;
		private System.Windows.Forms.TabPage tpAdvanced;
		private System.Windows.Forms.Button btnShowRecentJobBlob;
		private System.Windows.Forms.ListBox lbHistoricalBlobs;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnLoadHistoricalBlob;
		private System.Windows.Forms.TabPage tpOrderData;
		private System.Windows.Forms.DataGrid dgOrder;
		private System.Windows.Forms.ComboBox cmbOrderSelection;
		private System.Windows.Forms.DataGrid dgOrderPackages;
		private System.Windows.Forms.CheckBox chkJobDataDirty;
		private System.Windows.Forms.CheckBox chkOrderDataDirty;
		private System.Windows.Forms.CheckBox chkJobDataShowModified;
		private System.Windows.Forms.CheckBox chkOrderDataShowModified;
		private System.Windows.Forms.TabPage tpAdditional;
		private System.Windows.Forms.DataGrid dgAdditional;
		private System.Windows.Forms.CheckBox chkParentDataDirty;

		/// <summary>
		/// The blob under inspection, set once in the constructor and read by every method that
		/// fills or reloads the grids.
		/// </summary>
		private IDataInspectable blob = null;

		public BlobViewer( IDataInspectable whichBlob)
		{
			InitializeComponent();
			
			blob = whichBlob;
		}

		private void ShowDataBlob()
		{
			DataSet ds = blob.GetJobDataSet( SerialiseMode.AllRecords);
			// Job data is bound through DefaultView rather than the table so that
			// chkJobDataShowModified_CheckedChanged can cast DataSource to a DataView and set its
			// RowStateFilter; the packages grid has no filter and takes the table directly.
			dgJobData.DataSource = ds.Tables["BlobDataTable"].DefaultView;
			dgPackages.DataSource = ds.Tables["BlobPackageTable"];

			DataSet dsState = blob.GetStateDataSet( SerialiseMode.AllRecords);
			dgStateData.DataSource = dsState.Tables["BlobDataTable"];

			DataSet dsParent = blob.GetParentDataSet();
			dgParentData.DataSource = dsParent;

			DataSet dsAdditional = blob.GetAdditionalDataSet();
			dgAdditional.DataSource = dsAdditional;

			DataSet dsPrint = blob.GetPrintDataSet( SerialiseMode.AllRecords);
			dgPrintData.DataSource = dsPrint.Tables["BlobDataTable"];

			// The dirty checkboxes are disabled in InitializeComponent, so these bindings only
			// display the blob's flags. ShowDataBlob runs once, from Load, so each binding is
			// added only once.
			chkJobDataDirty.DataBindings.Add("Checked", blob, "JobDataDirty");
			chkOrderDataDirty.DataBindings.Add("Checked", blob, "OrderDataDirty");
			chkParentDataDirty.DataBindings.Add("Checked", blob, "ParentDataDirty");

			// Setting the combo's DataSource selects the first section, if there is one, which
			// fills the order grids through cmbOrderSelection_SelectedIndexChanged.
			UpdateOrderSections();

			dgJobData.CaptionText = "Job Data";
			dgStateData.CaptionText = "State Data";
			dgParentData.CaptionText = "Parent Data";
			dgPrintData.CaptionText = "Print Data";
			dgPackages.CaptionText = "Job Packages";
			dgOrder.CaptionText = "Order Data";
			dgOrderPackages.CaptionText = "Order Packages";
			dgAdditional.CaptionText = "Additional Data";

			ListHistoricalBlobs();
		}

		private void UpdateOrderSections()
		{
			ArrayList sections = blob.GetAllOrderSections();
			cmbOrderSelection.DataSource = sections;
		}

		private void ListHistoricalBlobs()
		{
			// The list and its load button are enabled only when there is at least one historical
			// blob. Each item is shown by its SummaryString property.
			if ( blob.HistoricalJobBlobs != null && blob.HistoricalJobBlobs.Count > 0)
			{
				lbHistoricalBlobs.Enabled = true;
				btnLoadHistoricalBlob.Enabled = true;
				lbHistoricalBlobs.DataSource = blob.HistoricalJobBlobs;
				lbHistoricalBlobs.DisplayMember = "SummaryString";
			}
			else
			{
				lbHistoricalBlobs.Enabled = false;
				btnLoadHistoricalBlob.Enabled = false;
			}
		}

		/// <summary>
		/// Builds one line per owner in the form "Name - vVersion - GUID". For example, Name "A"
		/// with Version 3 gives "A - v3 - " followed by the GUID. If there is no blob or no owner
		/// list, the text box is left empty.
		/// </summary>
		private void ShowOwners()
		{
			string OwnersList = "";

			if ( blob != null)
			{
				ArrayList owners = blob.GetOwnersList();
				if ( owners != null)
				{
					foreach ( DataBlobOwner owner in owners)
					{
						OwnersList += owner.Name + " - v" + owner.Version + " - " + owner.GUID.ToString() + System.Environment.NewLine;
					}
				}
			}
			txtOwners.Text = OwnersList;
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

		/// <summary>
		/// Lays out the tab pages and grids and wires the Load, CheckedChanged,
		/// SelectedIndexChanged and Click handlers. The dirty checkboxes are created disabled.
		/// </summary>
		void InitializeComponent()
		{
            this.dgJobData = new System.Windows.Forms.DataGrid();
            this.dgStateData = new System.Windows.Forms.DataGrid();
            this.dgParentData = new System.Windows.Forms.DataGrid();
            this.dgPrintData = new System.Windows.Forms.DataGrid();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpJobData = new System.Windows.Forms.TabPage();
            this.chkJobDataShowModified = new System.Windows.Forms.CheckBox();
            this.chkJobDataDirty = new System.Windows.Forms.CheckBox();
            this.tpStateData = new System.Windows.Forms.TabPage();
            this.tpOrderData = new System.Windows.Forms.TabPage();
            this.chkOrderDataShowModified = new System.Windows.Forms.CheckBox();
            this.chkOrderDataDirty = new System.Windows.Forms.CheckBox();
            this.dgOrderPackages = new System.Windows.Forms.DataGrid();
            this.cmbOrderSelection = new System.Windows.Forms.ComboBox();
            this.dgOrder = new System.Windows.Forms.DataGrid();
            this.tpPrintData = new System.Windows.Forms.TabPage();
            this.tpParentData = new System.Windows.Forms.TabPage();
            this.tpAdditional = new System.Windows.Forms.TabPage();
            this.dgAdditional = new System.Windows.Forms.DataGrid();
            this.tpEditors = new System.Windows.Forms.TabPage();
            this.txtOwners = new System.Windows.Forms.TextBox();
            this.tpPackages = new System.Windows.Forms.TabPage();
            this.dgPackages = new System.Windows.Forms.DataGrid();
            this.tpAdvanced = new System.Windows.Forms.TabPage();
            this.btnLoadHistoricalBlob = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbHistoricalBlobs = new System.Windows.Forms.ListBox();
            this.btnShowRecentJobBlob = new System.Windows.Forms.Button();
            this.chkParentDataDirty = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgJobData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgStateData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgParentData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgPrintData)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tpJobData.SuspendLayout();
            this.tpStateData.SuspendLayout();
            this.tpOrderData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgOrderPackages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgOrder)).BeginInit();
            this.tpPrintData.SuspendLayout();
            this.tpParentData.SuspendLayout();
            this.tpAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAdditional)).BeginInit();
            this.tpEditors.SuspendLayout();
            this.tpPackages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPackages)).BeginInit();
            this.tpAdvanced.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgJobData
            // 
            this.dgJobData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgJobData.DataMember = "";
            this.dgJobData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgJobData.Location = new System.Drawing.Point(0, 0);
            this.dgJobData.Name = "dgJobData";
            this.dgJobData.Size = new System.Drawing.Size(528, 576);
            this.dgJobData.TabIndex = 10;
            this.dgJobData.TabStop = false;
            // 
            // dgStateData
            // 
            this.dgStateData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgStateData.DataMember = "";
            this.dgStateData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgStateData.Location = new System.Drawing.Point(0, 0);
            this.dgStateData.Name = "dgStateData";
            this.dgStateData.Size = new System.Drawing.Size(528, 592);
            this.dgStateData.TabIndex = 8;
            this.dgStateData.TabStop = false;
            // 
            // dgParentData
            // 
            this.dgParentData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgParentData.DataMember = "";
            this.dgParentData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgParentData.Location = new System.Drawing.Point(0, 0);
            this.dgParentData.Name = "dgParentData";
            this.dgParentData.Size = new System.Drawing.Size(528, 570);
            this.dgParentData.TabIndex = 6;
            this.dgParentData.TabStop = false;
            // 
            // dgPrintData
            // 
            this.dgPrintData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgPrintData.DataMember = "";
            this.dgPrintData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgPrintData.Location = new System.Drawing.Point(0, 0);
            this.dgPrintData.Name = "dgPrintData";
            this.dgPrintData.Size = new System.Drawing.Size(528, 592);
            this.dgPrintData.TabIndex = 4;
            this.dgPrintData.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpJobData);
            this.tabControl1.Controls.Add(this.tpStateData);
            this.tabControl1.Controls.Add(this.tpOrderData);
            this.tabControl1.Controls.Add(this.tpPrintData);
            this.tabControl1.Controls.Add(this.tpParentData);
            this.tabControl1.Controls.Add(this.tpAdditional);
            this.tabControl1.Controls.Add(this.tpEditors);
            this.tabControl1.Controls.Add(this.tpPackages);
            this.tabControl1.Controls.Add(this.tpAdvanced);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(536, 621);
            this.tabControl1.TabIndex = 11;
            // 
            // tpJobData
            // 
            this.tpJobData.Controls.Add(this.chkJobDataShowModified);
            this.tpJobData.Controls.Add(this.chkJobDataDirty);
            this.tpJobData.Controls.Add(this.dgJobData);
            this.tpJobData.Location = new System.Drawing.Point(4, 22);
            this.tpJobData.Name = "tpJobData";
            this.tpJobData.Size = new System.Drawing.Size(528, 595);
            this.tpJobData.TabIndex = 2;
            this.tpJobData.Text = "Job Data";
            this.tpJobData.UseVisualStyleBackColor = true;
            // 
            // chkJobDataShowModified
            // 
            this.chkJobDataShowModified.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkJobDataShowModified.Location = new System.Drawing.Point(0, 576);
            this.chkJobDataShowModified.Name = "chkJobDataShowModified";
            this.chkJobDataShowModified.Size = new System.Drawing.Size(224, 24);
            this.chkJobDataShowModified.TabIndex = 11;
            this.chkJobDataShowModified.Text = "Show only modified";
            this.chkJobDataShowModified.CheckedChanged += new System.EventHandler(this.chkJobDataShowModified_CheckedChanged);
            // 
            // chkJobDataDirty
            // 
            this.chkJobDataDirty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkJobDataDirty.Enabled = false;
            this.chkJobDataDirty.Location = new System.Drawing.Point(416, 576);
            this.chkJobDataDirty.Name = "chkJobDataDirty";
            this.chkJobDataDirty.Size = new System.Drawing.Size(104, 24);
            this.chkJobDataDirty.TabIndex = 0;
            this.chkJobDataDirty.Text = "Job Data Dirty";
            // 
            // tpStateData
            // 
            this.tpStateData.Controls.Add(this.dgStateData);
            this.tpStateData.Location = new System.Drawing.Point(4, 22);
            this.tpStateData.Name = "tpStateData";
            this.tpStateData.Size = new System.Drawing.Size(528, 595);
            this.tpStateData.TabIndex = 3;
            this.tpStateData.Text = "State Data";
            this.tpStateData.UseVisualStyleBackColor = true;
            // 
            // tpOrderData
            // 
            this.tpOrderData.Controls.Add(this.chkOrderDataShowModified);
            this.tpOrderData.Controls.Add(this.chkOrderDataDirty);
            this.tpOrderData.Controls.Add(this.dgOrderPackages);
            this.tpOrderData.Controls.Add(this.cmbOrderSelection);
            this.tpOrderData.Controls.Add(this.dgOrder);
            this.tpOrderData.Location = new System.Drawing.Point(4, 22);
            this.tpOrderData.Name = "tpOrderData";
            this.tpOrderData.Size = new System.Drawing.Size(528, 595);
            this.tpOrderData.TabIndex = 7;
            this.tpOrderData.Text = "Order";
            this.tpOrderData.UseVisualStyleBackColor = true;
            // 
            // chkOrderDataShowModified
            // 
            this.chkOrderDataShowModified.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOrderDataShowModified.Location = new System.Drawing.Point(0, 386);
            this.chkOrderDataShowModified.Name = "chkOrderDataShowModified";
            this.chkOrderDataShowModified.Size = new System.Drawing.Size(224, 24);
            this.chkOrderDataShowModified.TabIndex = 13;
            this.chkOrderDataShowModified.Text = "Show only modified";
            this.chkOrderDataShowModified.CheckedChanged += new System.EventHandler(this.chkOrderDataShowModified_CheckedChanged);
            // 
            // chkOrderDataDirty
            // 
            this.chkOrderDataDirty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkOrderDataDirty.Enabled = false;
            this.chkOrderDataDirty.Location = new System.Drawing.Point(400, 576);
            this.chkOrderDataDirty.Name = "chkOrderDataDirty";
            this.chkOrderDataDirty.Size = new System.Drawing.Size(128, 24);
            this.chkOrderDataDirty.TabIndex = 12;
            this.chkOrderDataDirty.Text = "Order Data Dirty";
            // 
            // dgOrderPackages
            // 
            this.dgOrderPackages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgOrderPackages.CaptionText = "Order Packages";
            this.dgOrderPackages.DataMember = "";
            this.dgOrderPackages.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgOrderPackages.Location = new System.Drawing.Point(0, 416);
            this.dgOrderPackages.Name = "dgOrderPackages";
            this.dgOrderPackages.Size = new System.Drawing.Size(528, 160);
            this.dgOrderPackages.TabIndex = 11;
            this.dgOrderPackages.TabStop = false;
            // 
            // cmbOrderSelection
            // 
            this.cmbOrderSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbOrderSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOrderSelection.Location = new System.Drawing.Point(8, 16);
            this.cmbOrderSelection.Name = "cmbOrderSelection";
            this.cmbOrderSelection.Size = new System.Drawing.Size(512, 21);
            this.cmbOrderSelection.TabIndex = 10;
            this.cmbOrderSelection.SelectedIndexChanged += new System.EventHandler(this.cmbOrderSelection_SelectedIndexChanged);
            // 
            // dgOrder
            // 
            this.dgOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgOrder.DataMember = "";
            this.dgOrder.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgOrder.Location = new System.Drawing.Point(0, 40);
            this.dgOrder.Name = "dgOrder";
            this.dgOrder.Size = new System.Drawing.Size(528, 349);
            this.dgOrder.TabIndex = 9;
            this.dgOrder.TabStop = false;
            // 
            // tpPrintData
            // 
            this.tpPrintData.Controls.Add(this.dgPrintData);
            this.tpPrintData.Location = new System.Drawing.Point(4, 22);
            this.tpPrintData.Name = "tpPrintData";
            this.tpPrintData.Size = new System.Drawing.Size(528, 595);
            this.tpPrintData.TabIndex = 4;
            this.tpPrintData.Text = "Print Data";
            this.tpPrintData.UseVisualStyleBackColor = true;
            // 
            // tpParentData
            // 
            this.tpParentData.Controls.Add(this.chkParentDataDirty);
            this.tpParentData.Controls.Add(this.dgParentData);
            this.tpParentData.Location = new System.Drawing.Point(4, 22);
            this.tpParentData.Name = "tpParentData";
            this.tpParentData.Size = new System.Drawing.Size(528, 595);
            this.tpParentData.TabIndex = 5;
            this.tpParentData.Text = "Parent Data";
            this.tpParentData.UseVisualStyleBackColor = true;
            // 
            // tpAdditional
            // 
            this.tpAdditional.Controls.Add(this.dgAdditional);
            this.tpAdditional.Location = new System.Drawing.Point(4, 22);
            this.tpAdditional.Name = "tpAdditional";
            this.tpAdditional.Size = new System.Drawing.Size(528, 595);
            this.tpAdditional.TabIndex = 8;
            this.tpAdditional.Text = "Additional";
            this.tpAdditional.UseVisualStyleBackColor = true;
            // 
            // dgAdditional
            // 
            this.dgAdditional.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgAdditional.CaptionText = "Additional";
            this.dgAdditional.DataMember = "";
            this.dgAdditional.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgAdditional.Location = new System.Drawing.Point(0, 1);
            this.dgAdditional.Name = "dgAdditional";
            this.dgAdditional.Size = new System.Drawing.Size(528, 592);
            this.dgAdditional.TabIndex = 7;
            this.dgAdditional.TabStop = false;
            // 
            // tpEditors
            // 
            this.tpEditors.Controls.Add(this.txtOwners);
            this.tpEditors.Location = new System.Drawing.Point(4, 22);
            this.tpEditors.Name = "tpEditors";
            this.tpEditors.Size = new System.Drawing.Size(528, 595);
            this.tpEditors.TabIndex = 0;
            this.tpEditors.Text = "Editors";
            this.tpEditors.UseVisualStyleBackColor = true;
            // 
            // txtOwners
            // 
            this.txtOwners.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOwners.Location = new System.Drawing.Point(0, 0);
            this.txtOwners.Multiline = true;
            this.txtOwners.Name = "txtOwners";
            this.txtOwners.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOwners.Size = new System.Drawing.Size(528, 595);
            this.txtOwners.TabIndex = 1;
            // 
            // tpPackages
            // 
            this.tpPackages.Controls.Add(this.dgPackages);
            this.tpPackages.Location = new System.Drawing.Point(4, 22);
            this.tpPackages.Name = "tpPackages";
            this.tpPackages.Size = new System.Drawing.Size(528, 595);
            this.tpPackages.TabIndex = 1;
            this.tpPackages.Text = "Job Packages";
            this.tpPackages.UseVisualStyleBackColor = true;
            // 
            // dgPackages
            // 
            this.dgPackages.DataMember = "";
            this.dgPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPackages.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgPackages.Location = new System.Drawing.Point(0, 0);
            this.dgPackages.Name = "dgPackages";
            this.dgPackages.Size = new System.Drawing.Size(528, 595);
            this.dgPackages.TabIndex = 0;
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Controls.Add(this.btnLoadHistoricalBlob);
            this.tpAdvanced.Controls.Add(this.label1);
            this.tpAdvanced.Controls.Add(this.lbHistoricalBlobs);
            this.tpAdvanced.Controls.Add(this.btnShowRecentJobBlob);
            this.tpAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tpAdvanced.Name = "tpAdvanced";
            this.tpAdvanced.Size = new System.Drawing.Size(528, 595);
            this.tpAdvanced.TabIndex = 6;
            this.tpAdvanced.Text = "Advanced";
            this.tpAdvanced.UseVisualStyleBackColor = true;
            // 
            // btnLoadHistoricalBlob
            // 
            this.btnLoadHistoricalBlob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadHistoricalBlob.Location = new System.Drawing.Point(72, 416);
            this.btnLoadHistoricalBlob.Name = "btnLoadHistoricalBlob";
            this.btnLoadHistoricalBlob.Size = new System.Drawing.Size(392, 23);
            this.btnLoadHistoricalBlob.TabIndex = 3;
            this.btnLoadHistoricalBlob.Text = "View Historical Job Blob...";
            this.btnLoadHistoricalBlob.Click += new System.EventHandler(this.btnLoadHistoricalBlob_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(72, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(208, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Historical Data Blobs:";
            // 
            // lbHistoricalBlobs
            // 
            this.lbHistoricalBlobs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbHistoricalBlobs.Location = new System.Drawing.Point(72, 144);
            this.lbHistoricalBlobs.Name = "lbHistoricalBlobs";
            this.lbHistoricalBlobs.Size = new System.Drawing.Size(392, 264);
            this.lbHistoricalBlobs.TabIndex = 1;
            // 
            // btnShowRecentJobBlob
            // 
            this.btnShowRecentJobBlob.Location = new System.Drawing.Point(72, 40);
            this.btnShowRecentJobBlob.Name = "btnShowRecentJobBlob";
            this.btnShowRecentJobBlob.Size = new System.Drawing.Size(392, 23);
            this.btnShowRecentJobBlob.TabIndex = 0;
            this.btnShowRecentJobBlob.Text = "View Recent Job Blob...";
            this.btnShowRecentJobBlob.Click += new System.EventHandler(this.btnShowRecentJobBlob_Click);
            // 
            // chkParentDataDirty
            // 
            this.chkParentDataDirty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkParentDataDirty.Enabled = false;
            this.chkParentDataDirty.Location = new System.Drawing.Point(376, 568);
            this.chkParentDataDirty.Name = "chkParentDataDirty";
            this.chkParentDataDirty.Size = new System.Drawing.Size(149, 24);
            this.chkParentDataDirty.TabIndex = 7;
            this.chkParentDataDirty.Text = "Parent Data Dirty";
            // 
            // BlobViewer
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "BlobViewer";
            this.Size = new System.Drawing.Size(536, 621);
            this.Load += new System.EventHandler(this.BlobViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgJobData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgStateData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgParentData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgPrintData)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tpJobData.ResumeLayout(false);
            this.tpStateData.ResumeLayout(false);
            this.tpOrderData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgOrderPackages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgOrder)).EndInit();
            this.tpPrintData.ResumeLayout(false);
            this.tpParentData.ResumeLayout(false);
            this.tpAdditional.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgAdditional)).EndInit();
            this.tpEditors.ResumeLayout(false);
            this.tpEditors.PerformLayout();
            this.tpPackages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgPackages)).EndInit();
            this.tpAdvanced.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		/// <summary>
		/// ShowDataBlob runs before ShowOwners; both read from the blob.
		/// </summary>
		private void BlobViewer_Load(object sender, System.EventArgs e)
		{
			ShowDataBlob();
			ShowOwners();
		}

		/// <summary>
		/// Pending grid edits are committed first so that a value still being typed into a cell is
		/// included when the blob applies its data types.
		/// </summary>
		private void BlobViewer_Deactivate(object sender, System.EventArgs e)
		{
			EndEdits();
			blob.ApplyDataTypesToData();
		}

		/// <summary>
		/// Each grid gets its own try block, so an exception from one grid, such as one with no
		/// current cell, is swallowed and does not stop the remaining grids from being handled.
		/// </summary>
		public void EndEdits()
		{
			//	Work around for the fact that we have to click in anothe cell before the current 
			//	one releases the edit (i.e. the current cell has to loose the current cell indiicator
			//	so that the data grid knows we have finished editing it)
			try
			{
				int currentColumn = dgJobData.CurrentCell.ColumnNumber;		
				// For a cell being edited at row 4, column 5, the current cell moves to (4, 2) and
				// then back to (4, 5).
				dgJobData.CurrentCell = new DataGridCell( dgJobData.CurrentCell.RowNumber, 2);
				dgJobData.CurrentCell = new DataGridCell( dgJobData.CurrentCell.RowNumber, currentColumn);
			}
			catch ( Exception)
			{
			}
			{
				try
				{
					int currentColumn = dgStateData.CurrentCell.ColumnNumber;		
					dgStateData.CurrentCell = new DataGridCell( dgStateData.CurrentCell.RowNumber, 2);
					dgStateData.CurrentCell = new DataGridCell( dgStateData.CurrentCell.RowNumber, currentColumn);
				}
				catch ( Exception)
				{
				}
				try
				{
					int currentColumn = dgParentData.CurrentCell.ColumnNumber;
					dgParentData.CurrentCell = new DataGridCell( dgParentData.CurrentCell.RowNumber, 2);
					dgParentData.CurrentCell = new DataGridCell( dgParentData.CurrentCell.RowNumber, currentColumn);
				}
				catch ( Exception)
				{
				}
				try
				{
					int currentColumn = dgPrintData.CurrentCell.ColumnNumber;		
					dgPrintData.CurrentCell = new DataGridCell( dgPrintData.CurrentCell.RowNumber, 2);
					dgPrintData.CurrentCell = new DataGridCell( dgPrintData.CurrentCell.RowNumber, currentColumn);
				}
				catch ( Exception)
				{
				}
			}
		}

		private void BlobViewer_Activated(object sender, System.EventArgs e)
		{
			blob.UpdateDataTypesFromData();		
		}

		private void btnShowRecentJobBlob_Click(object sender, System.EventArgs e)
		{
			if ( blob != null)
			{
				if ( blob.RecentJobBlob != null)
				{
					// The nested viewer is shown modally with this control as owner, so the user
					// must close it before returning here.
					BlobViewerFrm frm = new BlobViewerFrm( (IDataInspectable)blob.RecentJobBlob);
					frm.ShowDialog( this);
				}
			}
		}

		private void btnLoadHistoricalBlob_Click(object sender, System.EventArgs e)
		{
			if ( lbHistoricalBlobs.SelectedItem != null)
			{
				BlobViewerFrm frm = new BlobViewerFrm( (IDataInspectable)lbHistoricalBlobs.SelectedItem);
				frm.ShowDialog( this);
			}
		}

		private void cmbOrderSelection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			IDataBlobOrderSection section = (IDataBlobOrderSection)cmbOrderSelection.SelectedItem;

			if ( section != null)
			{
				// The per-order DataSet uses the same table names as the job DataSet. It is bound
				// through DefaultView so that the order "Show only modified" filter can be applied
				// to it.
				DataSet ds = blob.GetOrderDataSet( section.OrderID);
				dgOrder.DataSource = ds.Tables["BlobDataTable"].DefaultView;
				dgOrderPackages.DataSource = ds.Tables["BlobPackageTable"];
			}
		}

		private void chkJobDataShowModified_CheckedChanged(object sender, System.EventArgs e)
		{
			DataView dv = (DataView)dgJobData.DataSource;

			// ModifiedCurrent keeps only the current version of changed rows; CurrentRows shows
			// all current rows again.
			if ( chkJobDataShowModified.Checked)
				dv.RowStateFilter = DataViewRowState.ModifiedCurrent;
			else
				dv.RowStateFilter = DataViewRowState.CurrentRows;
		}

		private void chkOrderDataShowModified_CheckedChanged(object sender, System.EventArgs e)
		{
			DataView dv = (DataView)dgOrder.DataSource;
			// dgOrder has no DataSource until an order section has been selected, so the toggle
			// does nothing before then.
			if ( dv == null)
				return;

			if ( chkOrderDataShowModified.Checked)
				dv.RowStateFilter = DataViewRowState.ModifiedCurrent;
			else
				dv.RowStateFilter = DataViewRowState.CurrentRows;
		}
	}
}
