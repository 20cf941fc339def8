/*
 * Builds the patient editor's controls, menus and image lists, and connects their events to
 * handlers in the same class.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Editors;

namespace MELTAZA.ELNOREN.Forms
{
    public partial class PatientDetails : Editor
    {
        /// <summary>
        /// Layout is suspended on the containers before configuration and resumed at the end, so
        /// layout runs once all settings are in place.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientDetails));
            this.mnuContextPatients = new System.Windows.Forms.ContextMenu();
            this.mnuContextPatientsDelete = new System.Windows.Forms.MenuItem();
            this.mnuContextGroups = new System.Windows.Forms.ContextMenu();
            this.mnuContextGroupsCompanyNew = new System.Windows.Forms.MenuItem();
            this.mnuContextGroupsCompanyEditView = new System.Windows.Forms.MenuItem();
            this.mnuContextGroupsHide = new System.Windows.Forms.MenuItem();
            this.mnuContextGroupsDelete = new System.Windows.Forms.MenuItem();
            this.imageListGroups = new System.Windows.Forms.ImageList(this.components);
            this.imageListJobType = new System.Windows.Forms.ImageList(this.components);
            this.mnuContextJobs = new System.Windows.Forms.ContextMenu();
            this.mnucontextJobOpen = new System.Windows.Forms.MenuItem();
            this.mnucontextJobNew = new System.Windows.Forms.MenuItem();
            this.mnucontextJobsModifyContents = new System.Windows.Forms.MenuItem();
            this.mnucontextJobsDelete = new System.Windows.Forms.MenuItem();
            this.mnuContextJobMarkAsClosed = new System.Windows.Forms.MenuItem();
            this.mnuContextJobRenameJob = new System.Windows.Forms.MenuItem();
            this.mnuContextJobSep1 = new System.Windows.Forms.MenuItem();
            this.mnuContextJobExportObd = new System.Windows.Forms.MenuItem();
            this.mnuContextJobImportObd = new System.Windows.Forms.MenuItem();
            this.mnuContextJobExportBd4 = new System.Windows.Forms.MenuItem();
            this.mnuContextJobImportBd4 = new System.Windows.Forms.MenuItem();
            this.imageListSourceJobType = new System.Windows.Forms.ImageList(this.components);
            this.toolTipJob = new System.Windows.Forms.ToolTip(this.components);
            this.imageListSourceStatus = new System.Windows.Forms.ImageList(this.components);
            this.imageListMiscellenious = new System.Windows.Forms.ImageList(this.components);
            this.mnuStripPatientDetails = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFile = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFilePatientNew = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileJobNew = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroup = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroupSmartEdit = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroupNew = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroupSmartNew = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroupBranchNew = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroupRename = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroupDelete = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuFileGroupBranchEdit = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuExtras = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuExtrasRefresh = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuEdit = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuEditPatientDelete = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuEditJobDelete = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuEditFind = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.panelPatientData = new MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel();
            this.panelPatientDataBody = new System.Windows.Forms.Panel();
            this.panelPatientDataBodyNotes = new System.Windows.Forms.Panel();
            this.selectionHandleGroupMember = new MELTAZA.ELNOREN.Forms.Controls.SelectionHandle();
            this.listBoxGroupMember = new System.Windows.Forms.ListBox();
            this.selectionHandleOptionalData = new MELTAZA.ELNOREN.Forms.Controls.SelectionHandle();
            this.selectionHandleOrder = new MELTAZA.ELNOREN.Forms.Controls.SelectionHandle();
            this.obOrderDetails1 = new OBOrderDetails();
            this.selectionHandlePatientNotes = new MELTAZA.ELNOREN.Forms.Controls.SelectionHandle();
            this.obNotePatient = new MELTAZA.ELNOREN.Applications.ZensaRexNoteObj();
            this.selectionHandleJobNotes = new MELTAZA.ELNOREN.Forms.Controls.SelectionHandle();
            this.obNoteJob = new MELTAZA.ELNOREN.Applications.ZensaRexNoteObj();
            this.selectionHandleCustomerNotes = new MELTAZA.ELNOREN.Forms.Controls.SelectionHandle();
            this.obNoteCustomer = new MELTAZA.ELNOREN.Forms.Controls.OBNote();
            this.panelPatientDataBodyDetails = new System.Windows.Forms.Panel();
            this.dateBirthday = new MELTAZA.ELNOREN.Forms.Controls.OBDateTimePicker();
            this.labelGender = new System.Windows.Forms.Label();
            this.labelRequiredGender = new System.Windows.Forms.Label();
            this.labelRequiredFirstName = new System.Windows.Forms.Label();
            this.labelRequiredLastName = new System.Windows.Forms.Label();
            this.textLastName = new MELTAZA.ELNOREN.Forms.Controls.OBTextBox();
            this.textFirstName = new MELTAZA.ELNOREN.Forms.Controls.OBTextBox();
            this.labelJob = new System.Windows.Forms.Label();
            this.labelBirthday = new System.Windows.Forms.Label();
            this.labelInsurance = new System.Windows.Forms.Label();
            this.labelFirstName = new System.Windows.Forms.Label();
            this.labelLastName = new System.Windows.Forms.Label();
            this.listJobs = new System.Windows.Forms.ListView();
            this.textInsurance = new MELTAZA.ELNOREN.Forms.Controls.OBTextBox();
            this.panelGender = new System.Windows.Forms.Panel();
            this.radioMale = new System.Windows.Forms.RadioButton();
            this.radioFemale = new System.Windows.Forms.RadioButton();
            this.buttonNewJob = new System.Windows.Forms.Button();
            this.panelPatientSelection = new MELTAZA.ELNOREN.Forms.Controls.OBHeadedPanel();
            this.panelPatientSelectionBody = new System.Windows.Forms.Panel();
            this.panelPatientSelectionPatients = new System.Windows.Forms.Panel();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.textSearch = new MELTAZA.ELNOREN.Forms.Controls.OBTextBox();
            this.pictureBoxSearchIcon = new System.Windows.Forms.PictureBox();
            this.buttonNewPatient = new System.Windows.Forms.Button();
            this.listPatients = new System.Windows.Forms.ListBox();
            this.panelPatientSelectionGroups = new System.Windows.Forms.Panel();
            this.textSearchGroupList = new MELTAZA.ELNOREN.Forms.Controls.OBTextBox();
            this.listGroups = new System.Windows.Forms.ListBox();
            this.buttonNewGroup = new System.Windows.Forms.Button();
            this.panelPatientSelectionButton = new System.Windows.Forms.Panel();
            this.buttonShowGroups = new System.Windows.Forms.Button();
            this.mnuStripPatientDetails.SuspendLayout();
            this.panelPatientData.SuspendLayout();
            this.panelPatientDataBody.SuspendLayout();
            this.panelPatientDataBodyNotes.SuspendLayout();
            this.selectionHandleGroupMember.SuspendLayout();
            this.selectionHandleOrder.SuspendLayout();
            this.selectionHandlePatientNotes.SuspendLayout();
            this.selectionHandleJobNotes.SuspendLayout();
            this.selectionHandleCustomerNotes.SuspendLayout();
            this.panelPatientDataBodyDetails.SuspendLayout();
            this.panelGender.SuspendLayout();
            this.panelPatientSelection.SuspendLayout();
            this.panelPatientSelectionBody.SuspendLayout();
            this.panelPatientSelectionPatients.SuspendLayout();
            this.panelSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchIcon)).BeginInit();
            this.panelPatientSelectionGroups.SuspendLayout();
            this.panelPatientSelectionButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuContextPatients
            // 
            this.mnuContextPatients.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuContextPatientsDelete});
            // 
            // mnuContextPatientsDelete
            // 
            this.mnuContextPatientsDelete.Index = 0;
            this.mnuContextPatientsDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.mnuContextPatientsDelete.Text = "mnuContextPatientsDelete";
            this.mnuContextPatientsDelete.Click += new System.EventHandler(this.mnuContextPatientsDelete_Click);
            // 
            // mnuContextGroups
            // 
            this.mnuContextGroups.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuContextGroupsCompanyNew,
            this.mnuContextGroupsCompanyEditView,
            this.mnuContextGroupsHide,
            this.mnuContextGroupsDelete});
            // 
            // mnuContextGroupsCompanyNew
            // 
            this.mnuContextGroupsCompanyNew.Index = 0;
            this.mnuContextGroupsCompanyNew.Text = "NewCompany";
            this.mnuContextGroupsCompanyNew.Click += new System.EventHandler(this.mnuContextGroupsCompanyNew_Click);
            // 
            // mnuContextGroupsCompanyEditView
            // 
            this.mnuContextGroupsCompanyEditView.Index = 1;
            this.mnuContextGroupsCompanyEditView.Text = "EditViewCompany";
            this.mnuContextGroupsCompanyEditView.Click += new System.EventHandler(this.mnuContextGroupsCompanyEditView_Click);
            // 
            // mnuContextGroupsHide
            // 
            this.mnuContextGroupsHide.Index = 2;
            this.mnuContextGroupsHide.Text = "Hide Smart Groups";
            this.mnuContextGroupsHide.Click += new System.EventHandler(this.mnuContextGroupsHide_click);
            // 
            // mnuContextGroupsDelete
            // 
            this.mnuContextGroupsDelete.Index = 3;
            this.mnuContextGroupsDelete.Text = "DeleteGroup";
            this.mnuContextGroupsDelete.Click += new System.EventHandler(this.mnuContextGroupsDelete_Click);
            // 
            // imageListGroups
            // 
            this.imageListGroups.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListGroups.ImageStream")));
            this.imageListGroups.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListGroups.Images.SetKeyName(0, "");
            this.imageListGroups.Images.SetKeyName(1, "");
            this.imageListGroups.Images.SetKeyName(2, "");
            this.imageListGroups.Images.SetKeyName(3, "");
            this.imageListGroups.Images.SetKeyName(4, "");
            this.imageListGroups.Images.SetKeyName(5, "");
            this.imageListGroups.Images.SetKeyName(6, "");
            // 
            // imageListJobType
            // 
            this.imageListJobType.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListJobType.ImageSize = new System.Drawing.Size(18, 18);
            this.imageListJobType.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mnuContextJobs
            // 
            this.mnuContextJobs.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnucontextJobOpen,
            this.mnucontextJobNew,
            this.mnucontextJobsModifyContents,
            this.mnucontextJobsDelete,
            this.mnuContextJobMarkAsClosed,
            this.mnuContextJobRenameJob,
            this.mnuContextJobSep1,
            this.mnuContextJobExportObd,
            this.mnuContextJobImportObd,
            this.mnuContextJobExportBd4,
            this.mnuContextJobImportBd4});
            // 
            // mnucontextJobOpen
            // 
            this.mnucontextJobOpen.Index = 0;
            this.mnucontextJobOpen.Text = "mnucontextJobOpen";
            this.mnucontextJobOpen.Click += new System.EventHandler(this.mnucontextJobOpen_Click);
            // 
            // mnucontextJobNew
            // 
            this.mnucontextJobNew.Index = 1;
            this.mnucontextJobNew.Text = "mnucontextJobNew";
            this.mnucontextJobNew.Click += new System.EventHandler(this.mnucontextJobNew_Click);
            // 
            // mnucontextJobsModifyContents
            // 
            this.mnucontextJobsModifyContents.Index = 2;
            this.mnucontextJobsModifyContents.Text = "mnucontextJobsModifyContents";
            this.mnucontextJobsModifyContents.Click += new System.EventHandler(this.mnucontextJobsModifyContents_Click);
            // 
            // mnucontextJobsDelete
            // 
            this.mnucontextJobsDelete.Index = 3;
            this.mnucontextJobsDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.mnucontextJobsDelete.Text = "mnucontextJobsDelete";
            this.mnucontextJobsDelete.Click += new System.EventHandler(this.mnucontextJobsDelete_Click);
            // 
            // mnuContextJobMarkAsClosed
            // 
            this.mnuContextJobMarkAsClosed.Index = 4;
            this.mnuContextJobMarkAsClosed.Text = "mnuContextJobMarkAsClosed";
            this.mnuContextJobMarkAsClosed.Click += new System.EventHandler(this.mnuContextJobMarkAsClosed_Click);
            // 
            // mnuContextJobRenameJob
            // 
            this.mnuContextJobRenameJob.Index = 5;
            this.mnuContextJobRenameJob.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.mnuContextJobRenameJob.Text = "mnuContextJobRenameJob";
            this.mnuContextJobRenameJob.Click += new System.EventHandler(this.mnuContextJobRenameJob_Click);
            // 
            // mnuContextJobSep1
            // 
            this.mnuContextJobSep1.Index = 6;
            this.mnuContextJobSep1.Text = "-";
            // 
            // mnuContextJobExportObd
            // 
            this.mnuContextJobExportObd.Index = 7;
            this.mnuContextJobExportObd.Text = "mnuContextJobExportObd";
            this.mnuContextJobExportObd.Click += new System.EventHandler(this.mnuContextJobExportObd_Click);
            // 
            // mnuContextJobImportObd
            // 
            this.mnuContextJobImportObd.Index = 8;
            this.mnuContextJobImportObd.Text = "mnuContextJobImportObd";
            this.mnuContextJobImportObd.Click += new System.EventHandler(this.mnuContextJobImportObd_Click);
            // 
            // mnuContextJobExportBd4
            // 
            this.mnuContextJobExportBd4.Index = 9;
            this.mnuContextJobExportBd4.Text = "mnuContextJobExportBd4";
            this.mnuContextJobExportBd4.Click += new System.EventHandler(this.mnuContextJobExportBd4_Click);
            // 
            // mnuContextJobImportBd4
            // 
            this.mnuContextJobImportBd4.Index = 10;
            this.mnuContextJobImportBd4.Text = "mnuContextJobImportBd4";
            this.mnuContextJobImportBd4.Click += new System.EventHandler(this.mnuContextJobImportBd4_Click);
            // 
            // imageListSourceJobType
            // 
            this.imageListSourceJobType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSourceJobType.ImageStream")));
            this.imageListSourceJobType.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSourceJobType.Images.SetKeyName(0, "");
            this.imageListSourceJobType.Images.SetKeyName(1, "");
            this.imageListSourceJobType.Images.SetKeyName(2, "");
            this.imageListSourceJobType.Images.SetKeyName(3, "");
            this.imageListSourceJobType.Images.SetKeyName(4, "");
            this.imageListSourceJobType.Images.SetKeyName(5, "");
            this.imageListSourceJobType.Images.SetKeyName(6, "");
            this.imageListSourceJobType.Images.SetKeyName(7, "");
            this.imageListSourceJobType.Images.SetKeyName(8, "");
            this.imageListSourceJobType.Images.SetKeyName(9, "");
            this.imageListSourceJobType.Images.SetKeyName(10, "");
            this.imageListSourceJobType.Images.SetKeyName(11, "");
            // 
            // imageListSourceStatus
            // 
            this.imageListSourceStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSourceStatus.ImageStream")));
            this.imageListSourceStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSourceStatus.Images.SetKeyName(0, "");
            this.imageListSourceStatus.Images.SetKeyName(1, "");
            this.imageListSourceStatus.Images.SetKeyName(2, "");
            this.imageListSourceStatus.Images.SetKeyName(3, "");
            this.imageListSourceStatus.Images.SetKeyName(4, "");
            // 
            // imageListMiscellenious
            // 
            this.imageListMiscellenious.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMiscellenious.ImageStream")));
            this.imageListMiscellenious.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMiscellenious.Images.SetKeyName(0, "");
            this.imageListMiscellenious.Images.SetKeyName(1, "c-leg18x18.gif");
            this.imageListMiscellenious.Images.SetKeyName(2, "");
            this.imageListMiscellenious.Images.SetKeyName(3, "ValvoVik18x18.gif");
            // 
            // mnuStripPatientDetails
            // 
            this.mnuStripPatientDetails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuExtras,
            this.mnuEdit});
            this.mnuStripPatientDetails.Name = "mnuStripPatientDetails";
            this.mnuStripPatientDetails.Size = new System.Drawing.Size(113, 70);
            // 
            // mnuFile
            // 
            this.mnuFile.DirectlyAccessible = true;
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFilePatientNew,
            this.mnuFileJobNew,
            this.mnuFileGroup});
            this.mnuFile.GlobalMenuName = "File";
            this.mnuFile.IsPermanent = false;
            this.mnuFile.MergeIndex = 0;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(112, 22);
            this.mnuFile.Text = "file";
            // 
            // mnuFilePatientNew
            // 
            this.mnuFilePatientNew.DirectlyAccessible = true;
            this.mnuFilePatientNew.GlobalMenuName = "FileNewPatient";
            this.mnuFilePatientNew.IsPermanent = false;
            this.mnuFilePatientNew.MergeIndex = 5;
            this.mnuFilePatientNew.Name = "mnuFilePatientNew";
            this.mnuFilePatientNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
            this.mnuFilePatientNew.Size = new System.Drawing.Size(167, 22);
            this.mnuFilePatientNew.Text = "newPatient";
            this.mnuFilePatientNew.Click += new System.EventHandler(this.buttonNewPatient_Click);
            // 
            // mnuFileJobNew
            // 
            this.mnuFileJobNew.DirectlyAccessible = true;
            this.mnuFileJobNew.GlobalMenuName = "FileJobNew";
            this.mnuFileJobNew.IsPermanent = false;
            this.mnuFileJobNew.MergeIndex = 10;
            this.mnuFileJobNew.Name = "mnuFileJobNew";
            this.mnuFileJobNew.Size = new System.Drawing.Size(167, 22);
            this.mnuFileJobNew.Text = "mnuFileJobNew";
            this.mnuFileJobNew.Click += new System.EventHandler(this.buttonNewJob_Click);
            // 
            // mnuFileGroup
            // 
            this.mnuFileGroup.DirectlyAccessible = true;
            this.mnuFileGroup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileGroupSmartEdit,
            this.mnuFileGroupNew,
            this.mnuFileGroupSmartNew,
            this.mnuFileGroupBranchNew,
            this.mnuFileGroupRename,
            this.mnuFileGroupDelete,
            this.mnuFileGroupBranchEdit});
            this.mnuFileGroup.Enabled = false;
            this.mnuFileGroup.GlobalMenuName = "FileGroups";
            this.mnuFileGroup.IsPermanent = false;
            this.mnuFileGroup.MergeIndex = 210;
            this.mnuFileGroup.Name = "mnuFileGroup";
            this.mnuFileGroup.Size = new System.Drawing.Size(167, 22);
            this.mnuFileGroup.Text = "groups";
            // 
            // mnuFileGroupSmartEdit
            // 
            this.mnuFileGroupSmartEdit.DirectlyAccessible = true;
            this.mnuFileGroupSmartEdit.GlobalMenuName = "FileGroupsEditSmartGroup";
            this.mnuFileGroupSmartEdit.IsPermanent = false;
            this.mnuFileGroupSmartEdit.Name = "mnuFileGroupSmartEdit";
            this.mnuFileGroupSmartEdit.Size = new System.Drawing.Size(151, 22);
            this.mnuFileGroupSmartEdit.Text = "EditSmartGroup";
            this.mnuFileGroupSmartEdit.Click += new System.EventHandler(this.mnuFileGroupSmartEdit_Click);
            // 
            // mnuFileGroupNew
            // 
            this.mnuFileGroupNew.DirectlyAccessible = true;
            this.mnuFileGroupNew.GlobalMenuName = "FileGroupsNewGroup";
            this.mnuFileGroupNew.IsPermanent = false;
            this.mnuFileGroupNew.Name = "mnuFileGroupNew";
            this.mnuFileGroupNew.Size = new System.Drawing.Size(151, 22);
            this.mnuFileGroupNew.Text = "newGroup";
            this.mnuFileGroupNew.Click += new System.EventHandler(this.mnuFileGroupNew_Click);
            // 
            // mnuFileGroupSmartNew
            // 
            this.mnuFileGroupSmartNew.DirectlyAccessible = true;
            this.mnuFileGroupSmartNew.GlobalMenuName = "FileGroupsNewSmartGroup";
            this.mnuFileGroupSmartNew.IsPermanent = false;
            this.mnuFileGroupSmartNew.Name = "mnuFileGroupSmartNew";
            this.mnuFileGroupSmartNew.Size = new System.Drawing.Size(151, 22);
            this.mnuFileGroupSmartNew.Text = "newSmartGroup";
            this.mnuFileGroupSmartNew.Visible = false;
            this.mnuFileGroupSmartNew.Click += new System.EventHandler(this.mnuFileGroupSmartNew_Click);
            // 
            // mnuFileGroupBranchNew
            // 
            this.mnuFileGroupBranchNew.DirectlyAccessible = true;
            this.mnuFileGroupBranchNew.GlobalMenuName = "FileGroupsNewBranch";
            this.mnuFileGroupBranchNew.IsPermanent = false;
            this.mnuFileGroupBranchNew.Name = "mnuFileGroupBranchNew";
            this.mnuFileGroupBranchNew.Size = new System.Drawing.Size(151, 22);
            this.mnuFileGroupBranchNew.Text = "newBranch";
            this.mnuFileGroupBranchNew.Click += new System.EventHandler(this.mnuFileGroupBranchNew_Click);
            // 
            // mnuFileGroupRename
            // 
            this.mnuFileGroupRename.DirectlyAccessible = true;
            this.mnuFileGroupRename.GlobalMenuName = "FileGroupsRenameGroup";
            this.mnuFileGroupRename.IsPermanent = false;
            this.mnuFileGroupRename.Name = "mnuFileGroupRename";
            this.mnuFileGroupRename.Size = new System.Drawing.Size(151, 22);
            this.mnuFileGroupRename.Text = "RenameGroup";
            this.mnuFileGroupRename.Visible = false;
            this.mnuFileGroupRename.Click += new System.EventHandler(this.mnuFileGroupRename_Click);
            // 
            // mnuFileGroupDelete
            // 
            this.mnuFileGroupDelete.DirectlyAccessible = true;
            this.mnuFileGroupDelete.GlobalMenuName = "FileGroupsDeleteGroup";
            this.mnuFileGroupDelete.IsPermanent = false;
            this.mnuFileGroupDelete.Name = "mnuFileGroupDelete";
            this.mnuFileGroupDelete.Size = new System.Drawing.Size(151, 22);
            this.mnuFileGroupDelete.Text = "DeleteGroup";
            this.mnuFileGroupDelete.Visible = false;
            this.mnuFileGroupDelete.Click += new System.EventHandler(this.mnuFileGroupDelete_Click);
            // 
            // mnuFileGroupBranchEdit
            // 
            this.mnuFileGroupBranchEdit.DirectlyAccessible = true;
            this.mnuFileGroupBranchEdit.GlobalMenuName = "FileGroupsEditBranch";
            this.mnuFileGroupBranchEdit.IsPermanent = false;
            this.mnuFileGroupBranchEdit.Name = "mnuFileGroupBranchEdit";
            this.mnuFileGroupBranchEdit.Size = new System.Drawing.Size(151, 22);
            this.mnuFileGroupBranchEdit.Text = "EditBranch";
            this.mnuFileGroupBranchEdit.Click += new System.EventHandler(this.mnuContextGroupsCompanyEditView_Click);
            // 
            // mnuExtras
            // 
            this.mnuExtras.DirectlyAccessible = true;
            this.mnuExtras.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExtrasRefresh});
            this.mnuExtras.GlobalMenuName = "extras";
            this.mnuExtras.IsPermanent = false;
            this.mnuExtras.MergeIndex = 400;
            this.mnuExtras.Name = "mnuExtras";
            this.mnuExtras.Size = new System.Drawing.Size(112, 22);
            this.mnuExtras.Text = "Extras";
            // 
            // mnuExtrasRefresh
            // 
            this.mnuExtrasRefresh.DirectlyAccessible = true;
            this.mnuExtrasRefresh.GlobalMenuName = "Refresh";
            this.mnuExtrasRefresh.IsPermanent = false;
            this.mnuExtrasRefresh.MergeIndex = 101;
            this.mnuExtrasRefresh.Name = "mnuExtrasRefresh";
            this.mnuExtrasRefresh.Size = new System.Drawing.Size(132, 22);
            this.mnuExtrasRefresh.Text = "mnuRefresh";
            this.mnuExtrasRefresh.Click += new System.EventHandler(this.mnuExtrasRefresh_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DirectlyAccessible = true;
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditPatientDelete,
            this.mnuEditJobDelete,
            this.mnuEditFind});
            this.mnuEdit.GlobalMenuName = "Edit";
            this.mnuEdit.IsPermanent = false;
            this.mnuEdit.MergeIndex = 200;
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(112, 22);
            this.mnuEdit.Text = "mnuEdit";
            // 
            // mnuEditPatientDelete
            // 
            this.mnuEditPatientDelete.DirectlyAccessible = true;
            this.mnuEditPatientDelete.Enabled = false;
            this.mnuEditPatientDelete.GlobalMenuName = "DeletePatient";
            this.mnuEditPatientDelete.IsPermanent = false;
            this.mnuEditPatientDelete.MergeIndex = 301;
            this.mnuEditPatientDelete.Name = "mnuEditPatientDelete";
            this.mnuEditPatientDelete.Size = new System.Drawing.Size(139, 22);
            this.mnuEditPatientDelete.Text = "DeletePatient";
            this.mnuEditPatientDelete.Click += new System.EventHandler(this.mnuFilePatientDelete_Click);
            // 
            // mnuEditJobDelete
            // 
            this.mnuEditJobDelete.DirectlyAccessible = true;
            this.mnuEditJobDelete.Enabled = false;
            this.mnuEditJobDelete.GlobalMenuName = "DeleteJob";
            this.mnuEditJobDelete.IsPermanent = false;
            this.mnuEditJobDelete.MergeIndex = 302;
            this.mnuEditJobDelete.Name = "mnuEditJobDelete";
            this.mnuEditJobDelete.Size = new System.Drawing.Size(139, 22);
            this.mnuEditJobDelete.Text = "DeleteJob";
            this.mnuEditJobDelete.Click += new System.EventHandler(this.mnuFileJobDelete_Click);
            // 
            // mnuEditFind
            // 
            this.mnuEditFind.DirectlyAccessible = true;
            this.mnuEditFind.GlobalMenuName = "EditFind";
            this.mnuEditFind.IsPermanent = false;
            this.mnuEditFind.MergeIndex = 10000;
            this.mnuEditFind.Name = "mnuEditFind";
            this.mnuEditFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.mnuEditFind.Size = new System.Drawing.Size(139, 22);
            this.mnuEditFind.Text = "Find";
            this.mnuEditFind.Click += new System.EventHandler(this.mnuEditFind_Click);
            // 
            // panelPatientData
            // 
            this.panelPatientData.AllowResize = false;
            this.panelPatientData.Controls.Add(this.panelPatientDataBody);
            this.panelPatientData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPatientData.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.panelPatientData.HeaderText = "Heading";
            this.panelPatientData.HeaderTextColor = System.Drawing.Color.White;
            this.panelPatientData.Location = new System.Drawing.Point(368, 0);
            this.panelPatientData.Name = "panelPatientData";
            this.panelPatientData.ShowSeparatorBar = false;
            this.panelPatientData.Size = new System.Drawing.Size(647, 541);
            this.panelPatientData.TabIndex = 28;
            // 
            // panelPatientDataBody
            // 
            this.panelPatientDataBody.Controls.Add(this.panelPatientDataBodyNotes);
            this.panelPatientDataBody.Controls.Add(this.panelPatientDataBodyDetails);
            this.panelPatientDataBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPatientDataBody.Location = new System.Drawing.Point(0, 0);
            this.panelPatientDataBody.Name = "panelPatientDataBody";
            this.panelPatientDataBody.Size = new System.Drawing.Size(647, 541);
            this.panelPatientDataBody.TabIndex = 54;
            // 
            // panelPatientDataBodyNotes
            // 
            this.panelPatientDataBodyNotes.Controls.Add(this.selectionHandleGroupMember);
            this.panelPatientDataBodyNotes.Controls.Add(this.selectionHandleOptionalData);
            this.panelPatientDataBodyNotes.Controls.Add(this.selectionHandleOrder);
            this.panelPatientDataBodyNotes.Controls.Add(this.selectionHandlePatientNotes);
            this.panelPatientDataBodyNotes.Controls.Add(this.selectionHandleJobNotes);
            this.panelPatientDataBodyNotes.Controls.Add(this.selectionHandleCustomerNotes);
            this.panelPatientDataBodyNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPatientDataBodyNotes.Location = new System.Drawing.Point(304, 0);
            this.panelPatientDataBodyNotes.Name = "panelPatientDataBodyNotes";
            this.panelPatientDataBodyNotes.Size = new System.Drawing.Size(343, 541);
            this.panelPatientDataBodyNotes.TabIndex = 36;
            // 
            // selectionHandleGroupMember
            // 
            this.selectionHandleGroupMember.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandleGroupMember.BorderColor = System.Drawing.Color.White;
            this.selectionHandleGroupMember.BorderCornerRadius = 8;
            this.selectionHandleGroupMember.BorderStyle = MELTAZA.ELNOREN.Forms.Controls.OBBorderStyle.Rounded;
            this.selectionHandleGroupMember.CollapsedBorderColor = System.Drawing.Color.White;
            this.selectionHandleGroupMember.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleGroupMember.CollapsedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleGroupMember.Controls.Add(this.listBoxGroupMember);
            this.selectionHandleGroupMember.Cursor = System.Windows.Forms.Cursors.Hand;
            this.selectionHandleGroupMember.DrawCloseCross = false;
            this.selectionHandleGroupMember.DrawExpansionArrow = true;
            this.selectionHandleGroupMember.Enabled = false;
            this.selectionHandleGroupMember.ExpandDuration = 0;
            this.selectionHandleGroupMember.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.selectionHandleGroupMember.ExpandedBorderColor = System.Drawing.Color.White;
            this.selectionHandleGroupMember.ExpandedForeColor = System.Drawing.Color.Black;
            this.selectionHandleGroupMember.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleGroupMember.ExpandedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleGroupMember.ExpandedHeight = 200;
            this.selectionHandleGroupMember.ExpandedWidth = 304;
            this.selectionHandleGroupMember.ForeColor = System.Drawing.Color.Black;
            this.selectionHandleGroupMember.HeaderHeight = 32;
            this.selectionHandleGroupMember.HeaderIcon = null;
            this.selectionHandleGroupMember.HeaderText = "selectionHandleGroupMember";
            this.selectionHandleGroupMember.IsExpanded = false;
            this.selectionHandleGroupMember.Location = new System.Drawing.Point(32, 144);
            this.selectionHandleGroupMember.Name = "selectionHandleGroupMember";
            this.selectionHandleGroupMember.Size = new System.Drawing.Size(304, 32);
            this.selectionHandleGroupMember.TabIndex = 1;
            this.selectionHandleGroupMember.Collapsing += new System.ComponentModel.CancelEventHandler(this.MoveButtonsCollapsing);
            this.selectionHandleGroupMember.Expanding += new System.ComponentModel.CancelEventHandler(this.MoveButtonsExpanding);
            // 
            // listBoxGroupMember
            // 
            this.listBoxGroupMember.ItemHeight = 15;
            this.listBoxGroupMember.Location = new System.Drawing.Point(13, 37);
            this.listBoxGroupMember.Name = "listBoxGroupMember";
            this.listBoxGroupMember.Size = new System.Drawing.Size(283, 154);
            this.listBoxGroupMember.TabIndex = 6;
            // 
            // selectionHandleOptionalData
            // 
            this.selectionHandleOptionalData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandleOptionalData.BorderColor = System.Drawing.Color.White;
            this.selectionHandleOptionalData.BorderCornerRadius = 8;
            this.selectionHandleOptionalData.BorderStyle = MELTAZA.ELNOREN.Forms.Controls.OBBorderStyle.Rounded;
            this.selectionHandleOptionalData.CollapsedBorderColor = System.Drawing.Color.White;
            this.selectionHandleOptionalData.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleOptionalData.CollapsedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleOptionalData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.selectionHandleOptionalData.DrawCloseCross = false;
            this.selectionHandleOptionalData.DrawExpansionArrow = true;
            this.selectionHandleOptionalData.ExpandDuration = 0;
            this.selectionHandleOptionalData.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.selectionHandleOptionalData.ExpandedBorderColor = System.Drawing.Color.White;
            this.selectionHandleOptionalData.ExpandedForeColor = System.Drawing.Color.Black;
            this.selectionHandleOptionalData.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleOptionalData.ExpandedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleOptionalData.ExpandedHeight = 424;
            this.selectionHandleOptionalData.ExpandedWidth = 304;
            this.selectionHandleOptionalData.ForeColor = System.Drawing.Color.Black;
            this.selectionHandleOptionalData.HeaderHeight = 32;
            this.selectionHandleOptionalData.HeaderIcon = null;
            this.selectionHandleOptionalData.HeaderText = "OptionalData";
            this.selectionHandleOptionalData.IsExpanded = false;
            this.selectionHandleOptionalData.Location = new System.Drawing.Point(32, 24);
            this.selectionHandleOptionalData.Name = "selectionHandleOptionalData";
            this.selectionHandleOptionalData.Size = new System.Drawing.Size(304, 32);
            this.selectionHandleOptionalData.TabIndex = 0;
            this.selectionHandleOptionalData.Collapsing += new System.ComponentModel.CancelEventHandler(this.MoveButtonsCollapsing);
            this.selectionHandleOptionalData.Expanding += new System.ComponentModel.CancelEventHandler(this.MoveButtonsExpanding);
            // 
            // selectionHandleOrder
            // 
            this.selectionHandleOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandleOrder.BorderColor = System.Drawing.Color.Empty;
            this.selectionHandleOrder.CollapsedBorderColor = System.Drawing.Color.Empty;
            this.selectionHandleOrder.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandleOrder.CollapsedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleOrder.Controls.Add(this.obOrderDetails1);
            this.selectionHandleOrder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.selectionHandleOrder.DrawCloseCross = false;
            this.selectionHandleOrder.DrawExpansionArrow = true;
            this.selectionHandleOrder.Enabled = false;
            this.selectionHandleOrder.ExpandDuration = 0;
            this.selectionHandleOrder.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(110)))), ((int)(((byte)(80)))));
            this.selectionHandleOrder.ExpandedBorderColor = System.Drawing.Color.Empty;
            this.selectionHandleOrder.ExpandedForeColor = System.Drawing.Color.Black;
            this.selectionHandleOrder.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandleOrder.ExpandedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleOrder.ExpandedHeight = 206;
            this.selectionHandleOrder.ExpandedWidth = 302;
            this.selectionHandleOrder.ForeColor = System.Drawing.Color.Black;
            this.selectionHandleOrder.HeaderHeight = 32;
            this.selectionHandleOrder.HeaderIcon = null;
            this.selectionHandleOrder.HeaderText = "OrderDetails";
            this.selectionHandleOrder.IsExpanded = false;
            this.selectionHandleOrder.Location = new System.Drawing.Point(34, 182);
            this.selectionHandleOrder.Name = "selectionHandleOrder";
            this.selectionHandleOrder.Size = new System.Drawing.Size(302, 32);
            this.selectionHandleOrder.TabIndex = 5;
            this.selectionHandleOrder.Collapsing += new System.ComponentModel.CancelEventHandler(this.MoveButtonsCollapsing);
            this.selectionHandleOrder.Expanding += new System.ComponentModel.CancelEventHandler(this.MoveButtonsExpanding);
            // 
            // obOrderDetails1
            // 
            this.obOrderDetails1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.obOrderDetails1.CIFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.obOrderDetails1.DataLayer = null;
            this.obOrderDetails1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.obOrderDetails1.Job = null;
            this.obOrderDetails1.Location = new System.Drawing.Point(11, 37);
            this.obOrderDetails1.Name = "obOrderDetails1";
            this.obOrderDetails1.ProductionVersion = false;
            this.obOrderDetails1.Size = new System.Drawing.Size(283, 0);
            this.obOrderDetails1.TabIndex = 7;
            this.obOrderDetails1.Translation = null;
            // 
            // selectionHandlePatientNotes
            // 
            this.selectionHandlePatientNotes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandlePatientNotes.BorderColor = System.Drawing.Color.White;
            this.selectionHandlePatientNotes.BorderCornerRadius = 8;
            this.selectionHandlePatientNotes.BorderStyle = MELTAZA.ELNOREN.Forms.Controls.OBBorderStyle.Rounded;
            this.selectionHandlePatientNotes.CollapsedBorderColor = System.Drawing.Color.White;
            this.selectionHandlePatientNotes.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandlePatientNotes.CollapsedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandlePatientNotes.Controls.Add(this.obNotePatient);
            this.selectionHandlePatientNotes.DrawCloseCross = false;
            this.selectionHandlePatientNotes.DrawExpansionArrow = true;
            this.selectionHandlePatientNotes.ExpandDuration = 0;
            this.selectionHandlePatientNotes.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.selectionHandlePatientNotes.ExpandedBorderColor = System.Drawing.Color.White;
            this.selectionHandlePatientNotes.ExpandedForeColor = System.Drawing.Color.Black;
            this.selectionHandlePatientNotes.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandlePatientNotes.ExpandedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandlePatientNotes.ExpandedHeight = 280;
            this.selectionHandlePatientNotes.ExpandedWidth = 304;
            this.selectionHandlePatientNotes.ForeColor = System.Drawing.Color.Black;
            this.selectionHandlePatientNotes.HeaderHeight = 32;
            this.selectionHandlePatientNotes.HeaderIcon = null;
            this.selectionHandlePatientNotes.HeaderText = "PatientNotes";
            this.selectionHandlePatientNotes.IsExpanded = false;
            this.selectionHandlePatientNotes.Location = new System.Drawing.Point(32, 64);
            this.selectionHandlePatientNotes.Name = "selectionHandlePatientNotes";
            this.selectionHandlePatientNotes.Size = new System.Drawing.Size(304, 32);
            this.selectionHandlePatientNotes.TabIndex = 3;
            this.selectionHandlePatientNotes.Collapsing += new System.ComponentModel.CancelEventHandler(this.MoveButtonsCollapsing);
            this.selectionHandlePatientNotes.Expanding += new System.ComponentModel.CancelEventHandler(this.MoveButtonsExpanding);
            // 
            // obNotePatient
            // 
            this.obNotePatient.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.obNotePatient.DataLayerObject = null;
            this.obNotePatient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.obNotePatient.FileDialogFilter = "BMP Files (*.bmp)|*.bmp|JPG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|WMF Files (" +
                "*.wmf)|*.wmf";
            this.obNotePatient.Location = new System.Drawing.Point(0, 0);
            this.obNotePatient.MinimumSize = new System.Drawing.Size(204, 122);
            this.obNotePatient.Name = "obNotePatient";
            this.obNotePatient.NotesText = "";
            this.obNotePatient.ObTranslation = null;
            this.obNotePatient.OwnerID = -1;
            this.obNotePatient.Size = new System.Drawing.Size(304, 122);
            this.obNotePatient.TabIndex = 7;
            this.obNotePatient.NoteModified += new System.EventHandler<MELTAZA.ELNOREN.Forms.Controls.NoteModifiedEventArgs>(this.obNotePatient_NoteModified);
            this.obNotePatient.SetTabPageText += new MELTAZA.ELNOREN.Forms.Controls.OnSetTabPageText(this.obNoteJob_SetTabPageText);
            // 
            // selectionHandleJobNotes
            // 
            this.selectionHandleJobNotes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandleJobNotes.BorderColor = System.Drawing.Color.White;
            this.selectionHandleJobNotes.BorderCornerRadius = 8;
            this.selectionHandleJobNotes.BorderStyle = MELTAZA.ELNOREN.Forms.Controls.OBBorderStyle.Rounded;
            this.selectionHandleJobNotes.CollapsedBorderColor = System.Drawing.Color.White;
            this.selectionHandleJobNotes.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleJobNotes.CollapsedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleJobNotes.Controls.Add(this.obNoteJob);
            this.selectionHandleJobNotes.DrawCloseCross = false;
            this.selectionHandleJobNotes.DrawExpansionArrow = true;
            this.selectionHandleJobNotes.ExpandDuration = 0;
            this.selectionHandleJobNotes.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.selectionHandleJobNotes.ExpandedBorderColor = System.Drawing.Color.White;
            this.selectionHandleJobNotes.ExpandedForeColor = System.Drawing.Color.Black;
            this.selectionHandleJobNotes.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleJobNotes.ExpandedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleJobNotes.ExpandedHeight = 288;
            this.selectionHandleJobNotes.ExpandedWidth = 304;
            this.selectionHandleJobNotes.ForeColor = System.Drawing.Color.Black;
            this.selectionHandleJobNotes.HeaderHeight = 32;
            this.selectionHandleJobNotes.HeaderIcon = null;
            this.selectionHandleJobNotes.HeaderText = "JobNotes";
            this.selectionHandleJobNotes.IsExpanded = false;
            this.selectionHandleJobNotes.Location = new System.Drawing.Point(32, 104);
            this.selectionHandleJobNotes.Name = "selectionHandleJobNotes";
            this.selectionHandleJobNotes.Size = new System.Drawing.Size(304, 32);
            this.selectionHandleJobNotes.TabIndex = 4;
            this.selectionHandleJobNotes.Collapsing += new System.ComponentModel.CancelEventHandler(this.MoveButtonsCollapsing);
            this.selectionHandleJobNotes.Expanding += new System.ComponentModel.CancelEventHandler(this.MoveButtonsExpanding);
            // 
            // obNoteJob
            // 
            this.obNoteJob.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.obNoteJob.DataLayerObject = null;
            this.obNoteJob.Dock = System.Windows.Forms.DockStyle.Fill;
            this.obNoteJob.FileDialogFilter = "BMP Files (*.bmp)|*.bmp|JPG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|WMF Files (" +
                "*.wmf)|*.wmf";
            this.obNoteJob.Location = new System.Drawing.Point(0, 0);
            this.obNoteJob.MinimumSize = new System.Drawing.Size(204, 122);
            this.obNoteJob.Name = "obNoteJob";
            this.obNoteJob.NotesText = "";
            this.obNoteJob.ObTranslation = null;
            this.obNoteJob.OwnerID = -1;
            this.obNoteJob.Size = new System.Drawing.Size(304, 122);
            this.obNoteJob.TabIndex = 7;
            this.obNoteJob.NoteModified += new System.EventHandler<MELTAZA.ELNOREN.Forms.Controls.NoteModifiedEventArgs>(this.obNoteJob_NoteModified);
            this.obNoteJob.Validated += new System.EventHandler(this.obNoteJob_Validated);
            this.obNoteJob.SetTabPageText += new MELTAZA.ELNOREN.Forms.Controls.OnSetTabPageText(this.obNoteJob_SetTabPageText);
            // 
            // selectionHandleCustomerNotes
            // 
            this.selectionHandleCustomerNotes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.selectionHandleCustomerNotes.BorderColor = System.Drawing.Color.White;
            this.selectionHandleCustomerNotes.BorderCornerRadius = 8;
            this.selectionHandleCustomerNotes.BorderStyle = MELTAZA.ELNOREN.Forms.Controls.OBBorderStyle.Rounded;
            this.selectionHandleCustomerNotes.CollapsedBorderColor = System.Drawing.Color.White;
            this.selectionHandleCustomerNotes.CollapsedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleCustomerNotes.CollapsedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleCustomerNotes.Controls.Add(this.obNoteCustomer);
            this.selectionHandleCustomerNotes.DrawCloseCross = false;
            this.selectionHandleCustomerNotes.DrawExpansionArrow = true;
            this.selectionHandleCustomerNotes.ExpandDuration = 0;
            this.selectionHandleCustomerNotes.ExpandedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.selectionHandleCustomerNotes.ExpandedBorderColor = System.Drawing.Color.White;
            this.selectionHandleCustomerNotes.ExpandedForeColor = System.Drawing.Color.Black;
            this.selectionHandleCustomerNotes.ExpandedHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.selectionHandleCustomerNotes.ExpandedHeaderForeColor = System.Drawing.Color.Black;
            this.selectionHandleCustomerNotes.ExpandedHeight = 288;
            this.selectionHandleCustomerNotes.ExpandedWidth = 304;
            this.selectionHandleCustomerNotes.ForeColor = System.Drawing.Color.Black;
            this.selectionHandleCustomerNotes.HeaderHeight = 32;
            this.selectionHandleCustomerNotes.HeaderIcon = null;
            this.selectionHandleCustomerNotes.HeaderText = "Customer Notes";
            this.selectionHandleCustomerNotes.IsExpanded = false;
            this.selectionHandleCustomerNotes.Location = new System.Drawing.Point(34, 225);
            this.selectionHandleCustomerNotes.Name = "selectionHandleCustomerNotes";
            this.selectionHandleCustomerNotes.Size = new System.Drawing.Size(304, 32);
            this.selectionHandleCustomerNotes.TabIndex = 6;
            this.selectionHandleCustomerNotes.Collapsing += new System.ComponentModel.CancelEventHandler(this.MoveButtonsCollapsing);
            this.selectionHandleCustomerNotes.Expanding += new System.ComponentModel.CancelEventHandler(this.MoveButtonsExpanding);
            // 
            // obNoteCustomer
            // 
            this.obNoteCustomer.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.obNoteCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
            this.obNoteCustomer.ButtonAddPhotoText = "AddPhoto";
            this.obNoteCustomer.ButtonAddPhotoVisible = false;
            this.obNoteCustomer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.obNoteCustomer.ErrorMessageWrongFileType = "Invalid file type. Please choose a valid file type.";
            this.obNoteCustomer.FileDialogFilter = "Image Files (*.bmp; *.jpg; *.gif, *.wmf)|*.bmp;*.jpg;*.gif;*.wmf|All Files (*.*)|*." +
                "*";
            this.obNoteCustomer.FileDialogTitle = "Select image file";
            this.obNoteCustomer.FontRichTextBox = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.obNoteCustomer.ImageList = null;
            this.obNoteCustomer.Location = new System.Drawing.Point(0, 0);
            this.obNoteCustomer.Modified = false;
            this.obNoteCustomer.Name = "obNoteCustomer";
            this.obNoteCustomer.NoteText = "";
            this.obNoteCustomer.Size = new System.Drawing.Size(304, 32);
            this.obNoteCustomer.TabIndex = 0;
            this.obNoteCustomer.Validated += new System.EventHandler(this.obNoteCustomer_Validated);
            // 
            // panelPatientDataBodyDetails
            // 
            this.panelPatientDataBodyDetails.Controls.Add(this.dateBirthday);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelGender);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelRequiredGender);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelRequiredFirstName);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelRequiredLastName);
            this.panelPatientDataBodyDetails.Controls.Add(this.textLastName);
            this.panelPatientDataBodyDetails.Controls.Add(this.textFirstName);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelJob);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelBirthday);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelInsurance);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelFirstName);
            this.panelPatientDataBodyDetails.Controls.Add(this.labelLastName);
            this.panelPatientDataBodyDetails.Controls.Add(this.listJobs);
            this.panelPatientDataBodyDetails.Controls.Add(this.textInsurance);
            this.panelPatientDataBodyDetails.Controls.Add(this.panelGender);
            this.panelPatientDataBodyDetails.Controls.Add(this.buttonNewJob);
            this.panelPatientDataBodyDetails.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPatientDataBodyDetails.Location = new System.Drawing.Point(0, 0);
            this.panelPatientDataBodyDetails.Name = "panelPatientDataBodyDetails";
            this.panelPatientDataBodyDetails.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panelPatientDataBodyDetails.Size = new System.Drawing.Size(304, 541);
            this.panelPatientDataBodyDetails.TabIndex = 35;
            // 
            // dateBirthday
            // 
            this.dateBirthday.CheckMark = true;
            this.dateBirthday.DateTimePickerDefaultValue = new System.DateTime(((long)(0)));
            this.dateBirthday.DateTimePickerFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateBirthday.DateTimePickerMaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.dateBirthday.DateTimePickerMinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dateBirthday.DateTimePickerValue = new System.DateTime(2007, 6, 6, 10, 24, 23, 391);
            this.dateBirthday.InfoText = null;
            this.dateBirthday.Location = new System.Drawing.Point(112, 90);
            this.dateBirthday.Name = "dateBirthday";
            this.dateBirthday.Size = new System.Drawing.Size(192, 46);
            this.dateBirthday.TabIndex = 27;
            this.dateBirthday.DateTimePickerValueChanged += new MELTAZA.ELNOREN.Forms.Controls.OnDateTimePickerValueChanged(this.patientDetails_ValueChanged);
            // 
            // labelGender
            // 
            this.labelGender.Location = new System.Drawing.Point(8, 136);
            this.labelGender.Name = "labelGender";
            this.labelGender.Size = new System.Drawing.Size(88, 24);
            this.labelGender.TabIndex = 26;
            this.labelGender.Text = "gender";
            this.labelGender.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelRequiredGender
            // 
            this.labelRequiredGender.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredGender.Location = new System.Drawing.Point(96, 136);
            this.labelRequiredGender.Name = "labelRequiredGender";
            this.labelRequiredGender.Size = new System.Drawing.Size(8, 24);
            this.labelRequiredGender.TabIndex = 25;
            this.labelRequiredGender.Text = "*";
            // 
            // labelRequiredFirstName
            // 
            this.labelRequiredFirstName.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredFirstName.Location = new System.Drawing.Point(96, 64);
            this.labelRequiredFirstName.Name = "labelRequiredFirstName";
            this.labelRequiredFirstName.Size = new System.Drawing.Size(8, 24);
            this.labelRequiredFirstName.TabIndex = 24;
            this.labelRequiredFirstName.Text = "*";
            // 
            // labelRequiredLastName
            // 
            this.labelRequiredLastName.ForeColor = System.Drawing.Color.Red;
            this.labelRequiredLastName.Location = new System.Drawing.Point(96, 32);
            this.labelRequiredLastName.Name = "labelRequiredLastName";
            this.labelRequiredLastName.Size = new System.Drawing.Size(8, 24);
            this.labelRequiredLastName.TabIndex = 23;
            this.labelRequiredLastName.Text = "*";
            // 
            // textLastName
            // 
            this.textLastName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textLastName.Location = new System.Drawing.Point(112, 32);
            this.textLastName.Name = "textLastName";
            this.textLastName.Size = new System.Drawing.Size(192, 21);
            this.textLastName.TabIndex = 0;
            this.textLastName.TextChanged += new System.EventHandler(this.patientDetails_ValueChanged);
            // 
            // textFirstName
            // 
            this.textFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textFirstName.Location = new System.Drawing.Point(112, 64);
            this.textFirstName.Name = "textFirstName";
            this.textFirstName.Size = new System.Drawing.Size(192, 21);
            this.textFirstName.TabIndex = 1;
            this.textFirstName.TextChanged += new System.EventHandler(this.patientDetails_ValueChanged);
            // 
            // labelJob
            // 
            this.labelJob.Location = new System.Drawing.Point(16, 256);
            this.labelJob.Name = "labelJob";
            this.labelJob.Size = new System.Drawing.Size(120, 24);
            this.labelJob.TabIndex = 16;
            this.labelJob.Text = "Job";
            this.labelJob.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBirthday
            // 
            this.labelBirthday.Location = new System.Drawing.Point(8, 96);
            this.labelBirthday.Name = "labelBirthday";
            this.labelBirthday.Size = new System.Drawing.Size(96, 32);
            this.labelBirthday.TabIndex = 15;
            this.labelBirthday.Text = "Birthday";
            this.labelBirthday.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInsurance
            // 
            this.labelInsurance.Location = new System.Drawing.Point(0, 196);
            this.labelInsurance.Name = "labelInsurance";
            this.labelInsurance.Size = new System.Drawing.Size(104, 32);
            this.labelInsurance.TabIndex = 14;
            this.labelInsurance.Text = "Insurance";
            this.labelInsurance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFirstName
            // 
            this.labelFirstName.Location = new System.Drawing.Point(0, 64);
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Size = new System.Drawing.Size(96, 24);
            this.labelFirstName.TabIndex = 13;
            this.labelFirstName.Text = "Firstname";
            this.labelFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLastName
            // 
            this.labelLastName.Location = new System.Drawing.Point(8, 26);
            this.labelLastName.Name = "labelLastName";
            this.labelLastName.Size = new System.Drawing.Size(88, 32);
            this.labelLastName.TabIndex = 12;
            this.labelLastName.Text = "Lastname";
            this.labelLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // listJobs
            // 
            this.listJobs.AllowDrop = true;
            this.listJobs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listJobs.FullRowSelect = true;
            this.listJobs.HideSelection = false;
            this.listJobs.Location = new System.Drawing.Point(18, 280);
            this.listJobs.MultiSelect = false;
            this.listJobs.Name = "listJobs";
            this.listJobs.Size = new System.Drawing.Size(286, 203);
            this.listJobs.SmallImageList = this.imageListJobType;
            this.listJobs.TabIndex = 5;
            this.listJobs.UseCompatibleStateImageBehavior = false;
            this.listJobs.View = System.Windows.Forms.View.Details;
            this.listJobs.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listJobs_AfterLabelEdit);
            this.listJobs.Enter += new System.EventHandler(this.listJobs_Enter);
            this.listJobs.DragDrop += new System.Windows.Forms.DragEventHandler(this.listJobs_DragDrop);
            this.listJobs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listJobs_ColumnClick);
            this.listJobs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listJobs_MouseMove);
            this.listJobs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listJobs_MouseDown);
            this.listJobs.DragEnter += new System.Windows.Forms.DragEventHandler(this.listJobs_DragEnter);
            this.listJobs.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listJobs_KeyUp);
            this.listJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listJobs_KeyDown);
            // 
            // textInsurance
            // 
            this.textInsurance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textInsurance.Location = new System.Drawing.Point(112, 200);
            this.textInsurance.Multiline = true;
            this.textInsurance.Name = "textInsurance";
            this.textInsurance.Size = new System.Drawing.Size(192, 24);
            this.textInsurance.TabIndex = 4;
            this.textInsurance.TextChanged += new System.EventHandler(this.patientDetails_ValueChanged);
            // 
            // panelGender
            // 
            this.panelGender.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelGender.Controls.Add(this.radioMale);
            this.panelGender.Controls.Add(this.radioFemale);
            this.panelGender.Location = new System.Drawing.Point(112, 136);
            this.panelGender.Name = "panelGender";
            this.panelGender.Size = new System.Drawing.Size(192, 48);
            this.panelGender.TabIndex = 3;
            // 
            // radioMale
            // 
            this.radioMale.Location = new System.Drawing.Point(0, 24);
            this.radioMale.Name = "radioMale";
            this.radioMale.Size = new System.Drawing.Size(144, 24);
            this.radioMale.TabIndex = 1;
            this.radioMale.Text = "male";
            this.radioMale.CheckedChanged += new System.EventHandler(this.patientDetails_ValueChanged);
            // 
            // radioFemale
            // 
            this.radioFemale.Location = new System.Drawing.Point(0, 0);
            this.radioFemale.Name = "radioFemale";
            this.radioFemale.Size = new System.Drawing.Size(136, 24);
            this.radioFemale.TabIndex = 0;
            this.radioFemale.Text = "female";
            this.radioFemale.CheckedChanged += new System.EventHandler(this.patientDetails_ValueChanged);
            // 
            // buttonNewJob
            // 
            this.buttonNewJob.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNewJob.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNewJob.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonNewJob.Location = new System.Drawing.Point(184, 491);
            this.buttonNewJob.Name = "buttonNewJob";
            this.buttonNewJob.Size = new System.Drawing.Size(112, 24);
            this.buttonNewJob.TabIndex = 6;
            this.buttonNewJob.Text = "NewJob";
            this.buttonNewJob.UseVisualStyleBackColor = false;
            this.buttonNewJob.Click += new System.EventHandler(this.buttonNewJob_Click);
            // 
            // panelPatientSelection
            // 
            this.panelPatientSelection.Controls.Add(this.panelPatientSelectionBody);
            this.panelPatientSelection.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPatientSelection.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.panelPatientSelection.HeaderText = "";
            this.panelPatientSelection.HeaderTextColor = System.Drawing.Color.White;
            this.panelPatientSelection.Location = new System.Drawing.Point(0, 0);
            this.panelPatientSelection.Name = "panelPatientSelection";
            this.panelPatientSelection.Size = new System.Drawing.Size(368, 541);
            this.panelPatientSelection.TabIndex = 26;
            this.panelPatientSelection.Resize += new System.EventHandler(this.panelPatientSelection_Resize);
            // 
            // panelPatientSelectionBody
            // 
            this.panelPatientSelectionBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPatientSelectionBody.Controls.Add(this.panelPatientSelectionPatients);
            this.panelPatientSelectionBody.Controls.Add(this.panelPatientSelectionGroups);
            this.panelPatientSelectionBody.Controls.Add(this.panelPatientSelectionButton);
            this.panelPatientSelectionBody.Location = new System.Drawing.Point(0, 0);
            this.panelPatientSelectionBody.Name = "panelPatientSelectionBody";
            this.panelPatientSelectionBody.Size = new System.Drawing.Size(364, 541);
            this.panelPatientSelectionBody.TabIndex = 25;
            // 
            // panelPatientSelectionPatients
            // 
            this.panelPatientSelectionPatients.Controls.Add(this.panelSearch);
            this.panelPatientSelectionPatients.Controls.Add(this.buttonNewPatient);
            this.panelPatientSelectionPatients.Controls.Add(this.listPatients);
            this.panelPatientSelectionPatients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPatientSelectionPatients.Location = new System.Drawing.Point(204, 0);
            this.panelPatientSelectionPatients.Name = "panelPatientSelectionPatients";
            this.panelPatientSelectionPatients.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.panelPatientSelectionPatients.Size = new System.Drawing.Size(160, 541);
            this.panelPatientSelectionPatients.TabIndex = 33;
            // 
            // panelSearch
            // 
            this.panelSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSearch.BackColor = System.Drawing.SystemColors.Control;
            this.panelSearch.Controls.Add(this.textSearch);
            this.panelSearch.Controls.Add(this.pictureBoxSearchIcon);
            this.panelSearch.Location = new System.Drawing.Point(8, 32);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(144, 20);
            this.panelSearch.TabIndex = 3;
            // 
            // textSearch
            // 
            this.textSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textSearch.Location = new System.Drawing.Point(18, 0);
            this.textSearch.Name = "textSearch";
            this.textSearch.Size = new System.Drawing.Size(126, 21);
            this.textSearch.TabIndex = 0;
            this.textSearch.TextChanged += new System.EventHandler(this.textSearch_TextChanged);
            this.textSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyUp);
            // 
            // pictureBoxSearchIcon
            // 
            this.pictureBoxSearchIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxSearchIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSearchIcon.Image")));
            this.pictureBoxSearchIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxSearchIcon.Name = "pictureBoxSearchIcon";
            this.pictureBoxSearchIcon.Size = new System.Drawing.Size(18, 20);
            this.pictureBoxSearchIcon.TabIndex = 2;
            this.pictureBoxSearchIcon.TabStop = false;
            // 
            // buttonNewPatient
            // 
            this.buttonNewPatient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNewPatient.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNewPatient.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonNewPatient.Location = new System.Drawing.Point(40, 493);
            this.buttonNewPatient.Name = "buttonNewPatient";
            this.buttonNewPatient.Size = new System.Drawing.Size(112, 24);
            this.buttonNewPatient.TabIndex = 1;
            this.buttonNewPatient.Text = "New Patient";
            this.buttonNewPatient.UseVisualStyleBackColor = false;
            this.buttonNewPatient.Click += new System.EventHandler(this.buttonNewPatient_Click);
            // 
            // listPatients
            // 
            this.listPatients.AllowDrop = true;
            this.listPatients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listPatients.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listPatients.HorizontalScrollbar = true;
            this.listPatients.Location = new System.Drawing.Point(8, 64);
            this.listPatients.Name = "listPatients";
            this.listPatients.Size = new System.Drawing.Size(144, 419);
            this.listPatients.TabIndex = 0;
            this.listPatients.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.listPatients_QueryContinueDrag);
            this.listPatients.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listPatients_MouseUp);
            this.listPatients.VisibleChanged += new System.EventHandler(this.listPatients_VisibleChanged);
            this.listPatients.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listPatients_DrawItem);
            this.listPatients.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listPatients_MeasureItem);
            this.listPatients.Enter += new System.EventHandler(this.listPatients_Enter);
            this.listPatients.DragDrop += new System.Windows.Forms.DragEventHandler(this.listPatients_DragDrop);
            this.listPatients.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listPatients_MouseMove);
            this.listPatients.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listPatients_MouseDown);
            this.listPatients.DragEnter += new System.Windows.Forms.DragEventHandler(this.listPatients_DragEnter);
            this.listPatients.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listPatients_KeyPress);
            this.listPatients.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listPatients_KeyUp);
            // 
            // panelPatientSelectionGroups
            // 
            this.panelPatientSelectionGroups.Controls.Add(this.textSearchGroupList);
            this.panelPatientSelectionGroups.Controls.Add(this.listGroups);
            this.panelPatientSelectionGroups.Controls.Add(this.buttonNewGroup);
            this.panelPatientSelectionGroups.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPatientSelectionGroups.Location = new System.Drawing.Point(40, 0);
            this.panelPatientSelectionGroups.Name = "panelPatientSelectionGroups";
            this.panelPatientSelectionGroups.Size = new System.Drawing.Size(164, 541);
            this.panelPatientSelectionGroups.TabIndex = 31;
            // 
            // textSearchGroupList
            // 
            this.textSearchGroupList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textSearchGroupList.Location = new System.Drawing.Point(8, 32);
            this.textSearchGroupList.Name = "textSearchGroupList";
            this.textSearchGroupList.Size = new System.Drawing.Size(144, 21);
            this.textSearchGroupList.TabIndex = 0;
            this.textSearchGroupList.TextChanged += new System.EventHandler(this.textSearchGroupList_TextChanged);
            this.textSearchGroupList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textSearchGroupList_KeyUp);
            // 
            // listGroups
            // 
            this.listGroups.AllowDrop = true;
            this.listGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listGroups.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listGroups.Location = new System.Drawing.Point(8, 64);
            this.listGroups.Name = "listGroups";
            this.listGroups.Size = new System.Drawing.Size(144, 419);
            this.listGroups.TabIndex = 1;
            this.listGroups.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listGroups_MouseUp);
            this.listGroups.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listGroups_DrawItem);
            this.listGroups.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listGroups_MeasureItem);
            this.listGroups.DragOver += new System.Windows.Forms.DragEventHandler(this.listGroups_DragOver);
            this.listGroups.Enter += new System.EventHandler(this.listGroups_Enter);
            this.listGroups.DragDrop += new System.Windows.Forms.DragEventHandler(this.listGroups_DragDrop);
            this.listGroups.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listGroups_MouseMove);
            this.listGroups.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listGroups_MouseDown);
            this.listGroups.DragEnter += new System.Windows.Forms.DragEventHandler(this.listGroups_DragEnter);
            this.listGroups.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listGroups_KeyUp);
            // 
            // buttonNewGroup
            // 
            this.buttonNewGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNewGroup.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNewGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonNewGroup.Location = new System.Drawing.Point(40, 493);
            this.buttonNewGroup.Name = "buttonNewGroup";
            this.buttonNewGroup.Size = new System.Drawing.Size(112, 24);
            this.buttonNewGroup.TabIndex = 2;
            this.buttonNewGroup.Text = "New Group";
            this.buttonNewGroup.UseVisualStyleBackColor = false;
            this.buttonNewGroup.Click += new System.EventHandler(this.buttonNewGroup_Click);
            // 
            // panelPatientSelectionButton
            // 
            this.panelPatientSelectionButton.Controls.Add(this.buttonShowGroups);
            this.panelPatientSelectionButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPatientSelectionButton.Location = new System.Drawing.Point(0, 0);
            this.panelPatientSelectionButton.Name = "panelPatientSelectionButton";
            this.panelPatientSelectionButton.Padding = new System.Windows.Forms.Padding(0, 24, 0, 0);
            this.panelPatientSelectionButton.Size = new System.Drawing.Size(40, 541);
            this.panelPatientSelectionButton.TabIndex = 25;
            // 
            // buttonShowGroups
            // 
            this.buttonShowGroups.BackColor = System.Drawing.SystemColors.Control;
            this.buttonShowGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonShowGroups.Location = new System.Drawing.Point(8, 64);
            this.buttonShowGroups.Name = "buttonShowGroups";
            this.buttonShowGroups.Size = new System.Drawing.Size(24, 24);
            this.buttonShowGroups.TabIndex = 0;
            this.buttonShowGroups.Text = ">";
            this.buttonShowGroups.UseVisualStyleBackColor = false;
            this.buttonShowGroups.Click += new System.EventHandler(this.buttonShowGroups_Click);
            // 
            // PatientDetails
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelPatientData);
            this.Controls.Add(this.panelPatientSelection);
            this.EditorMenu = this.mnuStripPatientDetails;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.MinimumSize = new System.Drawing.Size(1015, 473);
            this.Name = "PatientDetails";
            this.Size = new System.Drawing.Size(1015, 541);
            this.mnuStripPatientDetails.ResumeLayout(false);
            this.panelPatientData.ResumeLayout(false);
            this.panelPatientDataBody.ResumeLayout(false);
            this.panelPatientDataBodyNotes.ResumeLayout(false);
            this.selectionHandleGroupMember.ResumeLayout(false);
            this.selectionHandleOrder.ResumeLayout(false);
            this.selectionHandlePatientNotes.ResumeLayout(false);
            this.selectionHandleJobNotes.ResumeLayout(false);
            this.selectionHandleCustomerNotes.ResumeLayout(false);
            this.panelPatientDataBodyDetails.ResumeLayout(false);
            this.panelPatientDataBodyDetails.PerformLayout();
            this.panelGender.ResumeLayout(false);
            this.panelPatientSelection.ResumeLayout(false);
            this.panelPatientSelectionBody.ResumeLayout(false);
            this.panelPatientSelectionPatients.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchIcon)).EndInit();
            this.panelPatientSelectionGroups.ResumeLayout(false);
            this.panelPatientSelectionGroups.PerformLayout();
            this.panelPatientSelectionButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
