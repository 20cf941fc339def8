/*
 * Dialog where the user picks which branches, job types and smart groups appear as smart groups,
 * backed by a SmartGroupMng that loads and stores the selection. The caller builds the form, sets
 * DataLayer, JobTypeSummaryTexts and the inherited path, edition, company and translation
 * properties, then calls InitDialog. InitDialog creates the manager and fills the two check-box
 * lists. OK writes both lists back through the manager. The IsXSelected queries then read the
 * stored selection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    public class SmartGroupDialog : BaseForm
    {
        #region Constants
        private const string smartGroupSettingsFileName = "SmartGroups.config";
        #endregion

        #region Members
        /// <summary>
        /// Handed on to the manager in InitDialog; the dialog itself never reads it.
        /// </summary>
        private System.Collections.ArrayList jobTypeSummaryTexts;
        #endregion

        #region Sub controls
        private ColumnHeader chdCompanies;
        private ColumnHeader chdSmartGroupsByJob;
        /// <summary>
        /// Data layer used by the manager and by the company and job type queries; it must be set
        /// before InitDialog.
        /// </summary>
        private MELTAZA.ELNOREN.DataLayer.IAlveRix dsdl;
        /// <summary>
        /// An OBListView, so company items marked always checked keep their check; lvwByJob is a
        /// plain ListView without that rule.
        /// </summary>
        private OBListView lvwByCompany;
        /// <summary>
        /// Null until InitDialog runs; the selection queries and StoreGroupSettings test for this.
        /// </summary>
        private SmartGroupMng mng;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.Button buttonUnselectAll;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ContextMenu contextMenu;
        private System.Windows.Forms.ListView lvwByJob;
        private System.Windows.Forms.MenuItem menuItemDelete;
        private System.Windows.Forms.TabControl tabCtlGroups;
        private System.Windows.Forms.TabPage tabPageCompany;
        private System.Windows.Forms.TabPage tabPageJob;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootPath">The root directory path of OB software</param>
        /// <param name="trans">The translation object</param>
        public SmartGroupDialog(string rootPath, OBTranslation trans) : this()
        {           
            // The chained parameterless constructor has already created the controls, so
            // TranslateUI below can set their texts.
            this.OBRootPath = rootPath;
            // The Translation setter in BaseForm already calls TranslateUI once with the new
            // object.
            this.Translation = trans;
            TranslateUI();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SmartGroupDialog()
        {           
            // BaseForm's constructor ran first and created buttonOK and buttonCancel; this
            // designer code only moves them and hooks the OK click.
            InitializeComponent();
            OBRootPath = String.Empty;        
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the IAlveRix object
        /// </summary>
        public IAlveRix DataLayer
        {
            get { return this.dsdl; }
            set { this.dsdl = value; }
        }

        /// <summary>
        /// Gets or sets an arrayList with all registered
        /// jobs texts.
        /// </summary>
        public System.Collections.ArrayList JobTypeSummaryTexts
        {
            get { return this.jobTypeSummaryTexts; }
            set { this.jobTypeSummaryTexts = value; }
        }
        #endregion

        #region SmartGroup Settings

        /// <summary>
        /// Only SmartGroupListViewItem entries are touched; any other item type in the list is
        /// skipped.
        /// </summary>
        static private void SelectAll(System.Windows.Forms.ListView lvw)
        {
            for (int i = 0; i < lvw.Items.Count; i++)
            {
                SmartGroupListViewItem item = lvw.Items[i] as SmartGroupListViewItem;
                if (item != null) item.Checked = true;
            }
        }

        static private void UnSelectAll(System.Windows.Forms.ListView lvw)
        {
            for (int i = 0; i < lvw.Items.Count; i++)
            {
                SmartGroupListViewItem item = lvw.Items[i] as SmartGroupListViewItem;
                if (item != null) item.Checked = false;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // This container is the dialog's own field, separate from the private one in BaseForm,
            // which base.Dispose handles.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        protected override void InitUI()
        {
            base.InitUI();
            lvwByCompany.Font = OBFont.Standard;
            lvwByJob.Font = OBFont.Standard;

            buttonCancel.Font = OBFont.Standard;
            buttonOK.Font = OBFont.Standard;

            tabPageCompany.Font = OBFont.Standard;
            tabPageJob.Font = OBFont.Standard;

            buttonSelectAll.Font = OBFont.Standard;
            buttonUnselectAll.Font = OBFont.Standard;

            button2.Font = OBFont.Standard;
            button1.Font = OBFont.Standard;

            // Subtracting 2 from the list's inner width makes the single header-less column span
            // the list; a client width of 418 gives a column of 416.
            this.chdCompanies.Width = this.lvwByCompany.ClientSize.Width - 2;
            this.chdSmartGroupsByJob.Width = this.lvwByJob.ClientSize.Width - 2;
        }

        /// <summary>
        /// Without a translation object each text comes back as default plus id, e.g.
        /// "Branches#20226"; with one, only the id is looked up.
        /// </summary>
        protected override void TranslateUI()
        {
            base.TranslateUI();
            this.tabPageCompany.Text = GetTranslation(20226, "Branches");
            this.tabPageJob.Text = GetTranslation(20227, "Groups");
            this.Text = GetTranslation(20228, "Smart Groups");
            this.buttonSelectAll.Text = GetTranslation(20232, "select all");
            this.buttonUnselectAll.Text = GetTranslation(20233, "unselect all");
            // The job tab's buttons reuse ids 20232 and 20233 so both tabs show the same select
            // and unselect labels.
            this.button2.Text = GetTranslation(20232, "select all");
            this.button1.Text = GetTranslation(20233, "unselect all");
        }

        #endregion

        #region Control Event Handlung

        /// <summary>
        /// button1 unchecks and button2 checks every item on the job tab.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            UnSelectAll(this.lvwByJob);
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            SelectAll(this.lvwByJob);
        }

        /// <summary>
        /// buttonOK's DialogResult is OK, so the form closes after the settings are stored.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            StoreGroupSettings();
        }
        
        private void buttonSelectAll_Click(object sender, System.EventArgs e)
        {
            SelectAll(this.lvwByCompany);
        }

        private void buttonUnselectAll_Click(object sender, System.EventArgs e)
        {
            UnSelectAll(this.lvwByCompany);
        }
        #endregion

        /// <summary>
        /// If GetAllCompanies returns null the company list stays empty; stored check states are
        /// applied only when loading the settings succeeds.
        /// </summary>
        private void InitCompanyGroupItems(SmartGroupMng mng)
        {
            ReadOnlyCollection<SmartGroupListViewItem> companies = mng.GetAllCompanies(this.dsdl);
            if (companies != null)
            {
                if (mng.LoadGroupSettings())
                {
                    mng.SetSmartGroupSelectionStatus(companies);
                }
                foreach (SmartGroupListViewItem item in companies)
                {                
                    this.lvwByCompany.Items.Add(item);
                }
            }
        }

        private void InitJobTypeGroupItems(SmartGroupMng mng)
        {
            // Job types are filtered by the software edition set on the form.
            ReadOnlyCollection<SmartGroupListViewItem> jobGroups = mng.GetAllJobTypes(this.dsdl, this.SWEdition);
            if (jobGroups != null)
            {
                if (mng.LoadGroupSettings())
                {                    
                    mng.SetSmartGroupSelectionStatus(jobGroups);
                }
                foreach (SmartGroupListViewItem item in jobGroups)
                {                 
                    this.lvwByJob.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Smart groups go into lvwByJob too, after the job types, so the job tab lists both kinds.
        /// </summary>
        private void InitSmartGroupItems(SmartGroupMng mng)
        {
            ReadOnlyCollection<SmartGroupListViewItem> sGroups = mng.SmartGroupListViewItemsBySwEditon(SWEdition);
            if (sGroups != null)
            {
                if (mng.LoadGroupSettings())
                {
                    mng.SetSmartGroupSelectionStatus(sGroups);
                }
                foreach (SmartGroupListViewItem item in sGroups)
                {
                    this.lvwByJob.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Does nothing before InitDialog, because no manager exists to store through.
        /// </summary>
        private void StoreGroupSettings()
        {
            if (mng != null)
            {
                mng.StoreSmartGroupSettings(
                    this.lvwByJob.Items, 
                    this.lvwByCompany.Items);
            }
        }

        /// <summary>
        /// Every property copied into the manager here must be set before this call. The lists are
        /// filled in a fixed order: job types, then smart groups, then companies. InitUI runs last
        /// so column widths fit the final list size.
        /// </summary>
        public void InitDialog()
        {
            mng = new SmartGroupMng(dsdl, this.OBRootPath, this.HomeCompanyID);
            mng.Translation = this.Translation;
            mng.PathCurrentUser = this.PathCurrentUser;
            mng.JobTypeSummaryTexts = JobTypeSummaryTexts;

            mng.LoadGroupSettings();
            InitJobTypeGroupItems(mng);
            InitSmartGroupItems(mng);
            InitCompanyGroupItems(mng);

            InitUI();
        }

        /// <summary>
        /// Returns true until InitDialog has created a manager, so an uninitialised dialog treats
        /// every company as selected; the other two queries follow the same default.
        /// </summary>
        public bool IsCompanySelected(Guid id)
        {
            bool ret = true;
            if (mng != null)
            {
                ret = mng.IsCompanySelected(id);
            }
            return ret;
        }

        public bool IsJobTypeSelected(string id)
        {
            bool ret = true;
            if (mng != null)
            {
                ret = mng.IsJobTypeSelected(id);
            }
            return ret;
        }

        public bool IsSmartGroupSelected(ISmartGroups smartGroup)
        {
            bool ret = true;
            if (mng != null)
            {
                ret = mng.IsSmartGroupSelected(smartGroup);
            }
            return ret;
        }
		#region Component Designer generiert Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.tabCtlGroups = new System.Windows.Forms.TabControl();
			this.tabPageCompany = new System.Windows.Forms.TabPage();
			this.buttonUnselectAll = new System.Windows.Forms.Button();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.lvwByCompany = new MELTAZA.ELNOREN.Forms.Controls.OBListView();
			this.chdCompanies = new System.Windows.Forms.ColumnHeader();
			this.tabPageJob = new System.Windows.Forms.TabPage();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.lvwByJob = new System.Windows.Forms.ListView();
			this.chdSmartGroupsByJob = new System.Windows.Forms.ColumnHeader();
			this.tabCtlGroups.SuspendLayout();
			this.tabPageCompany.SuspendLayout();
			this.tabPageJob.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(221, 385);
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(357, 385);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemDelete});
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 0;
			this.menuItemDelete.Text = "Delete Smart Group";
			// 
			// tabCtlGroups
			// 
			this.tabCtlGroups.Anchor = (AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.tabCtlGroups.Controls.Add(this.tabPageCompany);
			this.tabCtlGroups.Controls.Add(this.tabPageJob);
			this.tabCtlGroups.Location = new System.Drawing.Point(16, 16);
			this.tabCtlGroups.Name = "tabCtlGroups";
			this.tabCtlGroups.SelectedIndex = 0;
			this.tabCtlGroups.Size = new System.Drawing.Size(453, 352);
			this.tabCtlGroups.TabIndex = 4;
			// 
			// tabPageCompany
			// 
			this.tabPageCompany.Controls.Add(this.buttonUnselectAll);
			this.tabPageCompany.Controls.Add(this.buttonSelectAll);
			this.tabPageCompany.Controls.Add(this.lvwByCompany);
			this.tabPageCompany.Location = new System.Drawing.Point(4, 22);
			this.tabPageCompany.Name = "tabPageCompany";
			this.tabPageCompany.Size = new System.Drawing.Size(445, 326);
			this.tabPageCompany.TabIndex = 0;
			this.tabPageCompany.Text = "By Company";
			// 
			// buttonUnselectAll
			// 
			this.buttonUnselectAll.Anchor = (AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.buttonUnselectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonUnselectAll.Location = new System.Drawing.Point(133, 287);
			this.buttonUnselectAll.Name = "buttonUnselectAll";
			this.buttonUnselectAll.Size = new System.Drawing.Size(120, 24);
			this.buttonUnselectAll.TabIndex = 5;
			this.buttonUnselectAll.Text = "unselect all";
			this.buttonUnselectAll.Click += new System.EventHandler(this.buttonUnselectAll_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Anchor = (AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.buttonSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSelectAll.Location = new System.Drawing.Point(10, 287);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(120, 24);
			this.buttonSelectAll.TabIndex = 4;
			this.buttonSelectAll.Text = "select all";
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// lvwByCompany
			// 
			this.lvwByCompany.Anchor = (AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.lvwByCompany.CheckBoxes = true;
			this.lvwByCompany.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chdCompanies});
			this.lvwByCompany.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwByCompany.LabelWrap = false;
			this.lvwByCompany.Location = new System.Drawing.Point(10, 18);
			this.lvwByCompany.MultiSelect = false;
			this.lvwByCompany.Name = "lvwByCompany";
			this.lvwByCompany.Size = new System.Drawing.Size(422, 255);
			this.lvwByCompany.TabIndex = 3;
			this.lvwByCompany.UseCompatibleStateImageBehavior = false;
			this.lvwByCompany.View = System.Windows.Forms.View.Details;
			// 
			// chdCompanies
			// 
			this.chdCompanies.Width = 120;
			// 
			// tabPageJob
			// 
			this.tabPageJob.Controls.Add(this.button1);
			this.tabPageJob.Controls.Add(this.button2);
			this.tabPageJob.Controls.Add(this.lvwByJob);
			this.tabPageJob.Location = new System.Drawing.Point(4, 22);
			this.tabPageJob.Name = "tabPageJob";
			this.tabPageJob.Size = new System.Drawing.Size(445, 326);
			this.tabPageJob.TabIndex = 1;
			this.tabPageJob.Text = "By Job";
			// 
			// button1
			// 
			this.button1.Anchor = (AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(133, 287);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(120, 24);
			this.button1.TabIndex = 8;
			this.button1.Text = "unselect all";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Anchor = (AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(10, 287);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(120, 24);
			this.button2.TabIndex = 7;
			this.button2.Text = "select all";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// lvwByJob
			// 
			this.lvwByJob.Anchor = (AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.lvwByJob.CheckBoxes = true;
			this.lvwByJob.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chdSmartGroupsByJob});
			this.lvwByJob.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwByJob.LabelWrap = false;
			this.lvwByJob.Location = new System.Drawing.Point(10, 18);
			this.lvwByJob.Name = "lvwByJob";
			this.lvwByJob.Size = new System.Drawing.Size(422, 255);
			this.lvwByJob.TabIndex = 6;
			this.lvwByJob.UseCompatibleStateImageBehavior = false;
			this.lvwByJob.View = System.Windows.Forms.View.Details;
			// 
			// chdSmartGroupsByJob
			// 
			this.chdSmartGroupsByJob.Text = "by job";
			this.chdSmartGroupsByJob.Width = 240;
			// 
			// SmartGroupDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(487, 421);
			this.Controls.Add(this.tabCtlGroups);
			this.HelpButton = false;
			this.Name = "SmartGroupDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "New Smart Group";
			this.Controls.SetChildIndex(this.tabCtlGroups, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.tabCtlGroups.ResumeLayout(false);
			this.tabPageCompany.ResumeLayout(false);
			this.tabPageJob.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

    }
}
