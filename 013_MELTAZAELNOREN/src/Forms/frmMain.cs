/*
 * Builds the main window: a menu strip, a header strip and a fill panel, with their event handlers
 * wired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Forms {
	public partial class frmMain : System.Windows.Forms.Form {
		/// <summary>
		/// Controls are added with the fill panel first, so docking places the menu strip, then the
		/// header, above it.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.obHeaderStrip = new MELTAZA.ELNOREN.Forms.Controls.OBHeaderStrip();
			this.mnuStripMain = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileSeparator1 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuFileSave = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileSeparator2 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuFileSeparator3 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuFilePageSetup = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFilePrint = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileSeparator5 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuFileImpExp = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileImpExpExportOBD = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileImpExpImportOBD = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileImpExpImportBD4 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileImpExpExportBD4 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSeparator6 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuFileCloseJob = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExtraLogoutUser = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuFileSeparator7 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuFileExit = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuEdit = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExtras = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuExtraRefresh = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuExtrasSeparator = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuExtrasChangePassword = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuExtrasDeleteLoggedinUser = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuExtrasSeparator2 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuExtrasSynchronize = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuExtrasSeparator3 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuExtrasOptions = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuExtrasOptionsDesigner = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuExtrasJobLanguageOptions = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuWindow = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuHelp = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuHelpDSHelp = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.MnuHelpSep1 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuHelpLicence = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuHelpUpdate = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuHelpSep2 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator();
			this.mnuHelpAbout = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebug = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuCreateConfigFiles = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugOrder = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugShowMergeOrder = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugSoftwareEdition = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugSoftwareEditionStandard = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugSoftwareEditionProfessional = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugSoftwareEditionProduction = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugDB = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugDBCreateNew = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugDBImport = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugConfirmEmail = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugConfirmEmailImport = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugConfirmEmailManufacturing = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugConfirmEmailClose = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugCollectLibraryValueSets = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugViewLibraryValueSets = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuReadLicenceInfo = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.dataStationRestartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDebugResolution = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugResolution1024x600 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugResolution1024x768 = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuIconSave = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuIconPrint = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuDebugGarbageCollect = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
			this.mnuStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 79);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(1016, 590);
			this.pnlMain.TabIndex = 1;

			this.obHeaderStrip.BackColor = System.Drawing.Color.DarkBlue;
			this.obHeaderStrip.ButtonBackgroundColor = System.Drawing.Color.DarkBlue;
			this.obHeaderStrip.ButtonBorderColor = System.Drawing.Color.Silver;
			this.obHeaderStrip.ButtonPressedBackgroundColor = System.Drawing.Color.White;
			this.obHeaderStrip.ButtonPressedBorderColor = System.Drawing.Color.White;
			this.obHeaderStrip.Caption = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.obHeaderStrip.DisabledButtonBackgroundColor = System.Drawing.Color.Gray;
			this.obHeaderStrip.DisabledButtonBorderColor = System.Drawing.Color.White;
			this.obHeaderStrip.Dock = System.Windows.Forms.DockStyle.Top;
			this.obHeaderStrip.KeepFocus = false;
			this.obHeaderStrip.Location = new System.Drawing.Point(0, 23);
			this.obHeaderStrip.LoggedOnUser = "";
			this.obHeaderStrip.Name = "obHeaderStrip";
			this.obHeaderStrip.Size = new System.Drawing.Size(1016, 56);
			this.obHeaderStrip.TabIndex = 0;
			this.obHeaderStrip.TabChanging += new MELTAZA.ELNOREN.Forms.Controls.SelectedTabChanging(this.obHeaderStrip_TabChanging);
			this.obHeaderStrip.LogoutClick += new System.EventHandler(this.obHeaderStrip_LogoutClick);
			this.obHeaderStrip.TabChanged += new MELTAZA.ELNOREN.Forms.Controls.SelectedTabChanged(this.obHeaderStrip_TabChanged);

			this.mnuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						   this.mnuFile,
																						   this.mnuEdit,
																						   this.mnuExtras,
																						   this.mnuWindow,
																						   this.mnuHelp,
																						   this.mnuDebug,
																						   this.mnuIconSave,
																						   this.mnuIconPrint});
			this.mnuStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.mnuStripMain.Location = new System.Drawing.Point(0, 0);
			this.mnuStripMain.Name = "mnuStripMain";
			this.mnuStripMain.ShowItemToolTips = true;
			this.mnuStripMain.Size = new System.Drawing.Size(1016, 23);
			this.mnuStripMain.TabIndex = 2;

			this.mnuFile.DirectlyAccessible = true;
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							 this.mnuFileSeparator1,
																							 this.mnuFileSave,
																							 this.mnuFileSeparator2,
																							 this.mnuFileSeparator3,
																							 this.mnuFilePageSetup,
																							 this.mnuFilePrint,
																							 this.mnuFileSeparator5,
																							 this.mnuFileImpExp,
																							 this.mnuFileSeparator6,
																							 this.mnuFileCloseJob,
																							 this.toolStripSeparator1,
																							 this.mnuExtraLogoutUser,
																							 this.mnuFileSeparator7,
																							 this.mnuFileExit});
			this.mnuFile.GlobalMenuName = "File";
			this.mnuFile.IsPermanent = true;
			this.mnuFile.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.mnuFile.MergeIndex = 0;
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Size = new System.Drawing.Size(35, 17);
			this.mnuFile.Text = "&File";
			this.mnuFile.DropDownOpening += new System.EventHandler(this.mnuFile_DropDownOpening);

			this.mnuFileSeparator1.DirectlyAccessible = true;
			this.mnuFileSeparator1.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator1.IsPermanent = false;
			this.mnuFileSeparator1.MergeIndex = 100;
			this.mnuFileSeparator1.Name = "mnuFileSeparator1";
			this.mnuFileSeparator1.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator1.Size = new System.Drawing.Size(169, 6);

			this.mnuFileSave.DirectlyAccessible = true;
			this.mnuFileSave.GlobalMenuName = "save";
			this.mnuFileSave.IsPermanent = false;
			this.mnuFileSave.MergeIndex = 101;
			this.mnuFileSave.Name = "mnuFileSave";
			this.mnuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.mnuFileSave.Size = new System.Drawing.Size(172, 22);
			this.mnuFileSave.Text = "save";
			this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);

			this.mnuFileSeparator2.DirectlyAccessible = true;
			this.mnuFileSeparator2.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator2.IsPermanent = false;
			this.mnuFileSeparator2.MergeIndex = 200;
			this.mnuFileSeparator2.Name = "mnuFileSeparator2";
			this.mnuFileSeparator2.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator2.Size = new System.Drawing.Size(169, 6);

			this.mnuFileSeparator3.DirectlyAccessible = true;
			this.mnuFileSeparator3.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator3.IsPermanent = false;
			this.mnuFileSeparator3.MergeIndex = 300;
			this.mnuFileSeparator3.Name = "mnuFileSeparator3";
			this.mnuFileSeparator3.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator3.Size = new System.Drawing.Size(169, 6);

			this.mnuFilePageSetup.DirectlyAccessible = true;
			this.mnuFilePageSetup.GlobalMenuName = "PageSetup";
			this.mnuFilePageSetup.IsPermanent = false;
			this.mnuFilePageSetup.MergeIndex = 401;
			this.mnuFilePageSetup.Name = "mnuFilePageSetup";
			this.mnuFilePageSetup.Size = new System.Drawing.Size(172, 22);
			this.mnuFilePageSetup.Text = "PageSetup";
			this.mnuFilePageSetup.Click += new System.EventHandler(this.mnuFilePageSetup_Click);

			this.mnuFilePrint.DirectlyAccessible = true;
			this.mnuFilePrint.Enabled = false;
			this.mnuFilePrint.GlobalMenuName = "FilePrint";
			this.mnuFilePrint.IsPermanent = false;
			this.mnuFilePrint.MergeIndex = 402;
			this.mnuFilePrint.Name = "mnuFilePrint";
			this.mnuFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.mnuFilePrint.Size = new System.Drawing.Size(172, 22);
			this.mnuFilePrint.Text = "print";

			this.mnuFileSeparator5.DirectlyAccessible = true;
			this.mnuFileSeparator5.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator5.IsPermanent = false;
			this.mnuFileSeparator5.MergeIndex = 500;
			this.mnuFileSeparator5.Name = "mnuFileSeparator5";
			this.mnuFileSeparator5.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator5.Size = new System.Drawing.Size(169, 6);

			this.mnuFileImpExp.DirectlyAccessible = true;
			this.mnuFileImpExp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								   this.mnuFileImpExpExportOBD,
																								   this.mnuFileImpExpImportOBD,
																								   this.mnuFileImpExpImportBD4,
																								   this.mnuFileImpExpExportBD4});
			this.mnuFileImpExp.GlobalMenuName = "FileImportExport";
			this.mnuFileImpExp.IsPermanent = false;
			this.mnuFileImpExp.MergeIndex = 501;
			this.mnuFileImpExp.Name = "mnuFileImpExp";
			this.mnuFileImpExp.Size = new System.Drawing.Size(172, 22);
			this.mnuFileImpExp.Text = "mnuFileImpExp";
			this.mnuFileImpExp.DropDownOpening += new System.EventHandler(this.mnuFileImpExp_DropDownOpening);
			// 
			// mnuFileImpExpExportOBD
			// 
			this.mnuFileImpExpExportOBD.DirectlyAccessible = true;
			this.mnuFileImpExpExportOBD.GlobalMenuName = "exportOBD";
			this.mnuFileImpExpExportOBD.IsPermanent = false;
			this.mnuFileImpExpExportOBD.Name = "mnuFileImpExpExportOBD";
			this.mnuFileImpExpExportOBD.Size = new System.Drawing.Size(138, 22);
			this.mnuFileImpExpExportOBD.Text = "exportOBD";
			this.mnuFileImpExpExportOBD.Click += new System.EventHandler(this.mnuFileImpExpExportOBD_Click);
			// 
			// mnuFileImpExpImportOBD
			// 
			this.mnuFileImpExpImportOBD.DirectlyAccessible = true;
			this.mnuFileImpExpImportOBD.GlobalMenuName = "importOBD";
			this.mnuFileImpExpImportOBD.IsPermanent = false;
			this.mnuFileImpExpImportOBD.Name = "mnuFileImpExpImportOBD";
			this.mnuFileImpExpImportOBD.Size = new System.Drawing.Size(138, 22);
			this.mnuFileImpExpImportOBD.Text = "importOBD";
			this.mnuFileImpExpImportOBD.Click += new System.EventHandler(this.mnuFileImpExpImportOBD_Click);
			// 
			// mnuFileImpExpImportBD4
			// 
			this.mnuFileImpExpImportBD4.DirectlyAccessible = true;
			this.mnuFileImpExpImportBD4.GlobalMenuName = "importBD4";
			this.mnuFileImpExpImportBD4.IsPermanent = false;
			this.mnuFileImpExpImportBD4.Name = "mnuFileImpExpImportBD4";
			this.mnuFileImpExpImportBD4.Size = new System.Drawing.Size(138, 22);
			this.mnuFileImpExpImportBD4.Text = "importBD4";
			this.mnuFileImpExpImportBD4.Click += new System.EventHandler(this.mnuFileImpExpImportBD4_Click);
			// 
			// mnuFileImpExpExportBD4
			// 
			this.mnuFileImpExpExportBD4.Name = "mnuFileImpExpExportBD4";
			this.mnuFileImpExpExportBD4.Size = new System.Drawing.Size(138, 22);
			this.mnuFileImpExpExportBD4.Text = "exportBD4";
			this.mnuFileImpExpExportBD4.Click += new System.EventHandler(this.mnuFileImpExpExportBD4_Click);

			this.mnuFileSeparator6.DirectlyAccessible = true;
			this.mnuFileSeparator6.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator6.IsPermanent = false;
			this.mnuFileSeparator6.MergeIndex = 600;
			this.mnuFileSeparator6.Name = "mnuFileSeparator6";
			this.mnuFileSeparator6.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator6.Size = new System.Drawing.Size(169, 6);

			this.mnuFileCloseJob.DirectlyAccessible = true;
			this.mnuFileCloseJob.Enabled = false;
			this.mnuFileCloseJob.GlobalMenuName = "CloseJob";
			this.mnuFileCloseJob.IsPermanent = false;
			this.mnuFileCloseJob.MergeIndex = 601;
			this.mnuFileCloseJob.Name = "mnuFileCloseJob";
			this.mnuFileCloseJob.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
			this.mnuFileCloseJob.Size = new System.Drawing.Size(172, 22);
			this.mnuFileCloseJob.Text = "CloseJob";
			this.mnuFileCloseJob.Click += new System.EventHandler(this.mnuFileCloseJob_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
			// 
			// mnuExtraLogoutUser
			// 
			this.mnuExtraLogoutUser.DirectlyAccessible = true;
			this.mnuExtraLogoutUser.Enabled = false;
			this.mnuExtraLogoutUser.GlobalMenuName = "LogOut User";
			this.mnuExtraLogoutUser.IsPermanent = false;
			this.mnuExtraLogoutUser.MergeIndex = 701;
			this.mnuExtraLogoutUser.Name = "mnuExtraLogoutUser";
			this.mnuExtraLogoutUser.Size = new System.Drawing.Size(172, 22);
			this.mnuExtraLogoutUser.Text = "LogOut User";
			this.mnuExtraLogoutUser.Click += new System.EventHandler(this.mnuExtraLogoutUser_Click_1);

			this.mnuFileSeparator7.DirectlyAccessible = true;
			this.mnuFileSeparator7.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator7.IsPermanent = false;
			this.mnuFileSeparator7.MergeIndex = 700;
			this.mnuFileSeparator7.Name = "mnuFileSeparator7";
			this.mnuFileSeparator7.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuFileSeparator7.Size = new System.Drawing.Size(169, 6);

			this.mnuFileExit.DirectlyAccessible = true;
			this.mnuFileExit.GlobalMenuName = "Exit";
			this.mnuFileExit.IsPermanent = true;
			this.mnuFileExit.MergeIndex = 1001;
			this.mnuFileExit.Name = "mnuFileExit";
			this.mnuFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.mnuFileExit.Size = new System.Drawing.Size(172, 22);
			this.mnuFileExit.Text = "e&xit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);

			this.mnuEdit.DirectlyAccessible = true;
			this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							  this.mnuEditUndo,
																							  this.mnuEditRedo,
																							  this.mnuEditSeparator1,
																							  this.mnuEditCut,
																							  this.mnuEditCopy,
																							  this.mnuEditPaste,
																							  this.mnuEditSeparator2,
																							  this.mnuEditSelectAll});
			this.mnuEdit.GlobalMenuName = "Edit";
			this.mnuEdit.IsPermanent = false;
			this.mnuEdit.MergeIndex = 100;
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.Size = new System.Drawing.Size(37, 17);
			this.mnuEdit.Text = "&edit";
			// 
			// mnuEditUndo
			// 
			this.mnuEditUndo.Name = "mnuEditUndo";
			this.mnuEditUndo.Size = new System.Drawing.Size(124, 22);
			this.mnuEditUndo.Text = "undo";
			this.mnuEditUndo.Visible = false;
			// 
			// mnuEditRedo
			// 
			this.mnuEditRedo.Name = "mnuEditRedo";
			this.mnuEditRedo.Size = new System.Drawing.Size(124, 22);
			this.mnuEditRedo.Text = "redo";
			this.mnuEditRedo.Visible = false;
			// 
			// mnuEditSeparator1
			// 
			this.mnuEditSeparator1.Name = "mnuEditSeparator1";
			this.mnuEditSeparator1.Size = new System.Drawing.Size(121, 6);
			this.mnuEditSeparator1.Visible = false;
			// 
			// mnuEditCut
			// 
			this.mnuEditCut.Name = "mnuEditCut";
			this.mnuEditCut.Size = new System.Drawing.Size(124, 22);
			this.mnuEditCut.Text = "cut";
			this.mnuEditCut.Visible = false;
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.Name = "mnuEditCopy";
			this.mnuEditCopy.Size = new System.Drawing.Size(124, 22);
			this.mnuEditCopy.Text = "copy";
			this.mnuEditCopy.Visible = false;
			// 
			// mnuEditPaste
			// 
			this.mnuEditPaste.Name = "mnuEditPaste";
			this.mnuEditPaste.Size = new System.Drawing.Size(124, 22);
			this.mnuEditPaste.Text = "paste";
			this.mnuEditPaste.Visible = false;
			// 
			// mnuEditSeparator2
			// 
			this.mnuEditSeparator2.Name = "mnuEditSeparator2";
			this.mnuEditSeparator2.Size = new System.Drawing.Size(121, 6);
			this.mnuEditSeparator2.Visible = false;
			// 
			// mnuEditSelectAll
			// 
			this.mnuEditSelectAll.Name = "mnuEditSelectAll";
			this.mnuEditSelectAll.Size = new System.Drawing.Size(124, 22);
			this.mnuEditSelectAll.Text = "selectAll";
			this.mnuEditSelectAll.Visible = false;

			this.mnuExtras.DirectlyAccessible = true;
			this.mnuExtras.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							   this.mnuExtraRefresh,
																							   this.mnuExtrasSeparator,
																							   this.mnuExtrasChangePassword,
																							   this.mnuExtrasDeleteLoggedinUser,
																							   this.mnuExtrasSeparator2,
																							   this.mnuExtrasSynchronize,
																							   this.mnuExtrasSeparator3,
																							   this.mnuExtrasOptions,
																							   this.mnuExtrasOptionsDesigner,
																							   this.mnuExtrasJobLanguageOptions});
			this.mnuExtras.GlobalMenuName = "extras";
			this.mnuExtras.IsPermanent = false;
			this.mnuExtras.MergeIndex = 300;
			this.mnuExtras.Name = "mnuExtras";
			this.mnuExtras.Size = new System.Drawing.Size(50, 17);
			this.mnuExtras.Text = "extras";
			// 
			// mnuExtraRefresh
			// 
			this.mnuExtraRefresh.DirectlyAccessible = true;
			this.mnuExtraRefresh.GlobalMenuName = "Refresh";
			this.mnuExtraRefresh.IsPermanent = false;
			this.mnuExtraRefresh.MergeIndex = 100;
			this.mnuExtraRefresh.Name = "mnuExtraRefresh";
			this.mnuExtraRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.mnuExtraRefresh.Size = new System.Drawing.Size(192, 22);
			this.mnuExtraRefresh.Text = "mnuExtraRefresh";

			this.mnuExtrasSeparator.DirectlyAccessible = true;
			this.mnuExtrasSeparator.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuExtrasSeparator.IsPermanent = false;
			this.mnuExtrasSeparator.MergeIndex = 700;
			this.mnuExtrasSeparator.Name = "mnuExtrasSeparator";
			this.mnuExtrasSeparator.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuExtrasSeparator.Size = new System.Drawing.Size(189, 6);

			this.mnuExtrasChangePassword.DirectlyAccessible = true;
			this.mnuExtrasChangePassword.Enabled = false;
			this.mnuExtrasChangePassword.GlobalMenuName = "ChangePassword";
			this.mnuExtrasChangePassword.IsPermanent = false;
			this.mnuExtrasChangePassword.MergeIndex = 702;
			this.mnuExtrasChangePassword.Name = "mnuExtrasChangePassword";
			this.mnuExtrasChangePassword.Size = new System.Drawing.Size(192, 22);
			this.mnuExtrasChangePassword.Text = "ChangePassword";
			this.mnuExtrasChangePassword.Click += new System.EventHandler(this.mnuExtrasChangePassword_Click);

			this.mnuExtrasDeleteLoggedinUser.DirectlyAccessible = true;
			this.mnuExtrasDeleteLoggedinUser.Enabled = false;
			this.mnuExtrasDeleteLoggedinUser.GlobalMenuName = "DeleteLoggedInUser";
			this.mnuExtrasDeleteLoggedinUser.IsPermanent = false;
			this.mnuExtrasDeleteLoggedinUser.MergeIndex = 703;
			this.mnuExtrasDeleteLoggedinUser.Name = "mnuExtrasDeleteLoggedinUser";
			this.mnuExtrasDeleteLoggedinUser.Size = new System.Drawing.Size(192, 22);
			this.mnuExtrasDeleteLoggedinUser.Text = "DeleteLoggedInUser";
			this.mnuExtrasDeleteLoggedinUser.Click += new System.EventHandler(this.mnuExtrasDeleteLoggedinUser_Click);

			this.mnuExtrasSeparator2.DirectlyAccessible = true;
			this.mnuExtrasSeparator2.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuExtrasSeparator2.IsPermanent = false;
			this.mnuExtrasSeparator2.Name = "mnuExtrasSeparator2";
			this.mnuExtrasSeparator2.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuExtrasSeparator2.Size = new System.Drawing.Size(189, 6);
			this.mnuExtrasSeparator2.Visible = false;

			this.mnuExtrasSynchronize.DirectlyAccessible = true;
			this.mnuExtrasSynchronize.GlobalMenuName = "synchronize";
			this.mnuExtrasSynchronize.IsPermanent = false;
			this.mnuExtrasSynchronize.Name = "mnuExtrasSynchronize";
			this.mnuExtrasSynchronize.Size = new System.Drawing.Size(192, 22);
			this.mnuExtrasSynchronize.Text = "synchronise";
			this.mnuExtrasSynchronize.Visible = false;

			this.mnuExtrasSeparator3.DirectlyAccessible = true;
			this.mnuExtrasSeparator3.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuExtrasSeparator3.IsPermanent = false;
			this.mnuExtrasSeparator3.Name = "mnuExtrasSeparator3";
			this.mnuExtrasSeparator3.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuExtrasSeparator3.Size = new System.Drawing.Size(189, 6);

			this.mnuExtrasOptions.DirectlyAccessible = true;
			this.mnuExtrasOptions.GlobalMenuName = "Options";
			this.mnuExtrasOptions.IsPermanent = false;
			this.mnuExtrasOptions.MergeIndex = 9001;
			this.mnuExtrasOptions.Name = "mnuExtrasOptions";
			this.mnuExtrasOptions.Size = new System.Drawing.Size(192, 22);
			this.mnuExtrasOptions.Text = "&Options";
			this.mnuExtrasOptions.Click += new System.EventHandler(this.mnuExtrasOptions_Click);

			this.mnuExtrasOptionsDesigner.DirectlyAccessible = true;
			this.mnuExtrasOptionsDesigner.GlobalMenuName = "OptionsDesigner";
			this.mnuExtrasOptionsDesigner.IsPermanent = false;
			this.mnuExtrasOptionsDesigner.MergeIndex = 9002;
			this.mnuExtrasOptionsDesigner.Name = "mnuExtrasOptionsDesigner";
			this.mnuExtrasOptionsDesigner.Size = new System.Drawing.Size(192, 22);
			this.mnuExtrasOptionsDesigner.Text = "OptionsDesigner";
			this.mnuExtrasOptionsDesigner.Visible = false;

			this.mnuExtrasJobLanguageOptions.DirectlyAccessible = true;
			this.mnuExtrasJobLanguageOptions.GlobalMenuName = "JobLanguageOptions";
			this.mnuExtrasJobLanguageOptions.IsPermanent = false;
			this.mnuExtrasJobLanguageOptions.MergeIndex = 90003;
			this.mnuExtrasJobLanguageOptions.Name = "mnuExtrasJobLanguageOptions";
			this.mnuExtrasJobLanguageOptions.Size = new System.Drawing.Size(192, 22);
			this.mnuExtrasJobLanguageOptions.Text = "Job &Language Options";
			this.mnuExtrasJobLanguageOptions.Visible = false;
			this.mnuExtrasJobLanguageOptions.Click += new System.EventHandler(this.mnuExtrasJobLanguageOptions_Click);

			this.mnuWindow.DirectlyAccessible = true;
			this.mnuWindow.GlobalMenuName = "window";
			this.mnuWindow.IsPermanent = false;
			this.mnuWindow.MergeIndex = 400;
			this.mnuWindow.Name = "mnuWindow";
			this.mnuWindow.Size = new System.Drawing.Size(55, 17);
			this.mnuWindow.Text = "window";
			this.mnuWindow.Visible = false;

			this.mnuHelp.DirectlyAccessible = true;
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							  this.mnuHelpDSHelp,
																							  this.MnuHelpSep1,
																							  this.mnuHelpLicence,
																							  this.mnuHelpUpdate,
																							  this.mnuHelpSep2,
																							  this.mnuHelpAbout});
			this.mnuHelp.GlobalMenuName = "?";
			this.mnuHelp.IsPermanent = false;
			this.mnuHelp.MergeIndex = 99999;
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Size = new System.Drawing.Size(24, 17);
			this.mnuHelp.Text = "?";

			this.mnuHelpDSHelp.DirectlyAccessible = true;
			this.mnuHelpDSHelp.GlobalMenuName = "EvvoDorDatastationHelp";
			this.mnuHelpDSHelp.IsPermanent = false;
			this.mnuHelpDSHelp.Name = "mnuHelpDSHelp";
			this.mnuHelpDSHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.mnuHelpDSHelp.Size = new System.Drawing.Size(225, 22);
			this.mnuHelpDSHelp.Text = "EvvoDorDatastationHelp";
			this.mnuHelpDSHelp.Click += new System.EventHandler(this.mnuHelpDSHelp_Click);

			this.MnuHelpSep1.DirectlyAccessible = true;
			this.MnuHelpSep1.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.MnuHelpSep1.IsPermanent = false;
			this.MnuHelpSep1.Name = "MnuHelpSep1";
			this.MnuHelpSep1.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.MnuHelpSep1.Size = new System.Drawing.Size(222, 6);

			this.mnuHelpLicence.DirectlyAccessible = true;
			this.mnuHelpLicence.GlobalMenuName = "mnuHelpLicence";
			this.mnuHelpLicence.IsPermanent = false;
			this.mnuHelpLicence.Name = "mnuHelpLicence";
			this.mnuHelpLicence.Size = new System.Drawing.Size(225, 22);
			this.mnuHelpLicence.Text = "mnuHelpLicence";
			this.mnuHelpLicence.Click += new System.EventHandler(this.mnuHelpLicence_Click);

			this.mnuHelpUpdate.DirectlyAccessible = true;
			this.mnuHelpUpdate.GlobalMenuName = "mnuHelpUpdate";
			this.mnuHelpUpdate.IsPermanent = false;
			this.mnuHelpUpdate.Name = "mnuHelpUpdate";
			this.mnuHelpUpdate.Size = new System.Drawing.Size(225, 22);
			this.mnuHelpUpdate.Text = "mnuHelpUpdate";
			this.mnuHelpUpdate.Click += new System.EventHandler(this.mnuHelpUpdate_Click);

			this.mnuHelpSep2.DirectlyAccessible = true;
			this.mnuHelpSep2.GlobalMenuName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuHelpSep2.IsPermanent = false;
			this.mnuHelpSep2.Name = "mnuHelpSep2";
			this.mnuHelpSep2.OwnerName = MELTAZA.ELNOREN.Applications.SmartGroupsTemplates.PatientJobImpNotForwarded;
			this.mnuHelpSep2.Size = new System.Drawing.Size(222, 6);

			this.mnuHelpAbout.DirectlyAccessible = true;
			this.mnuHelpAbout.GlobalMenuName = "about";
			this.mnuHelpAbout.IsPermanent = false;
			this.mnuHelpAbout.Name = "mnuHelpAbout";
			this.mnuHelpAbout.Size = new System.Drawing.Size(225, 22);
			this.mnuHelpAbout.Text = "mnuHelpAbout";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);

			this.mnuDebug.DirectlyAccessible = true;
			this.mnuDebug.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							  this.mnuCreateConfigFiles,
																							  this.mnuDebugOrder,
																							  this.mnuDebugShowMergeOrder,
																							  this.mnuDebugSoftwareEdition,
																							  this.mnuDebugDB,
																							  this.mnuDebugConfirmEmail,
																							  this.mnuDebugCollectLibraryValueSets,
																							  this.mnuDebugViewLibraryValueSets,
																							  this.mnuReadLicenceInfo,
																							  this.dataStationRestartToolStripMenuItem,
																							  this.mnuDebugResolution,
																							  this.mnuDebugGarbageCollect});
			this.mnuDebug.GlobalMenuName = "Debug";
			this.mnuDebug.IsPermanent = false;
			this.mnuDebug.MergeIndex = 600;
			this.mnuDebug.Name = "mnuDebug";
			this.mnuDebug.Size = new System.Drawing.Size(50, 17);
			this.mnuDebug.Text = "&Debug";
			this.mnuDebug.Visible = false;

			this.mnuCreateConfigFiles.DirectlyAccessible = true;
			this.mnuCreateConfigFiles.GlobalMenuName = "CreateConfigFiles";
			this.mnuCreateConfigFiles.IsPermanent = false;
			this.mnuCreateConfigFiles.Name = "mnuCreateConfigFiles";
			this.mnuCreateConfigFiles.Size = new System.Drawing.Size(243, 22);
			this.mnuCreateConfigFiles.Text = "Create &config files";
			this.mnuCreateConfigFiles.Click += new System.EventHandler(this.menuItemCreateConfigfiles_Click);

			this.mnuDebugOrder.DirectlyAccessible = true;
			this.mnuDebugOrder.GlobalMenuName = "DebugOrder";
			this.mnuDebugOrder.IsPermanent = false;
			this.mnuDebugOrder.Name = "mnuDebugOrder";
			this.mnuDebugOrder.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugOrder.Text = "&Order";
			this.mnuDebugOrder.Click += new System.EventHandler(this.mnuDebugOrder_Click);

			this.mnuDebugShowMergeOrder.DirectlyAccessible = true;
			this.mnuDebugShowMergeOrder.GlobalMenuName = "DebugShowMenuMergeOrder";
			this.mnuDebugShowMergeOrder.IsPermanent = false;
			this.mnuDebugShowMergeOrder.Name = "mnuDebugShowMergeOrder";
			this.mnuDebugShowMergeOrder.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugShowMergeOrder.Text = "Show menu merge order";
			this.mnuDebugShowMergeOrder.Click += new System.EventHandler(this.mnuDebugShowMergeOrders_Click);

			this.mnuDebugSoftwareEdition.DirectlyAccessible = true;
			this.mnuDebugSoftwareEdition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																											 this.mnuDebugSoftwareEditionStandard,
																											 this.mnuDebugSoftwareEditionProfessional,
																											 this.mnuDebugSoftwareEditionProduction});
			this.mnuDebugSoftwareEdition.GlobalMenuName = "SoftwareEdition";
			this.mnuDebugSoftwareEdition.IsPermanent = false;
			this.mnuDebugSoftwareEdition.Name = "mnuDebugSoftwareEdition";
			this.mnuDebugSoftwareEdition.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugSoftwareEdition.Text = "SoftwareEdition";
			// 
			// mnuDebugSoftwareEditionStandard
			// 
			this.mnuDebugSoftwareEditionStandard.Checked = true;
			this.mnuDebugSoftwareEditionStandard.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuDebugSoftwareEditionStandard.DirectlyAccessible = true;
			this.mnuDebugSoftwareEditionStandard.GlobalMenuName = "SoftwareEditionStandard";
			this.mnuDebugSoftwareEditionStandard.IsPermanent = false;
			this.mnuDebugSoftwareEditionStandard.Name = "mnuDebugSoftwareEditionStandard";
			this.mnuDebugSoftwareEditionStandard.Size = new System.Drawing.Size(143, 22);
			this.mnuDebugSoftwareEditionStandard.Text = "standard";
			this.mnuDebugSoftwareEditionStandard.Click += new System.EventHandler(this.SoftwareEditionChange);
			// 
			// mnuDebugSoftwareEditionProfessional
			// 
			this.mnuDebugSoftwareEditionProfessional.DirectlyAccessible = true;
			this.mnuDebugSoftwareEditionProfessional.GlobalMenuName = "SoftwareEditionProfessional";
			this.mnuDebugSoftwareEditionProfessional.IsPermanent = false;
			this.mnuDebugSoftwareEditionProfessional.Name = "mnuDebugSoftwareEditionProfessional";
			this.mnuDebugSoftwareEditionProfessional.Size = new System.Drawing.Size(143, 22);
			this.mnuDebugSoftwareEditionProfessional.Text = "professional";
			this.mnuDebugSoftwareEditionProfessional.Click += new System.EventHandler(this.SoftwareEditionChange);
			// 
			// mnuDebugSoftwareEditionProduction
			// 
			this.mnuDebugSoftwareEditionProduction.DirectlyAccessible = true;
			this.mnuDebugSoftwareEditionProduction.GlobalMenuName = "SoftwareEditionProduction";
			this.mnuDebugSoftwareEditionProduction.IsPermanent = false;
			this.mnuDebugSoftwareEditionProduction.Name = "mnuDebugSoftwareEditionProduction";
			this.mnuDebugSoftwareEditionProduction.Size = new System.Drawing.Size(143, 22);
			this.mnuDebugSoftwareEditionProduction.Text = "production";
			this.mnuDebugSoftwareEditionProduction.Click += new System.EventHandler(this.SoftwareEditionChange);

			this.mnuDebugDB.DirectlyAccessible = true;
			this.mnuDebugDB.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								 this.mnuDebugDBCreateNew,
																								 this.mnuDebugDBImport});
			this.mnuDebugDB.GlobalMenuName = "DebugDatabase";
			this.mnuDebugDB.IsPermanent = false;
			this.mnuDebugDB.Name = "mnuDebugDB";
			this.mnuDebugDB.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugDB.Text = "Database";
			// 
			// mnuDebugDBCreateNew
			// 
			this.mnuDebugDBCreateNew.DirectlyAccessible = true;
			this.mnuDebugDBCreateNew.GlobalMenuName = "DebugDBAttach";
			this.mnuDebugDBCreateNew.IsPermanent = false;
			this.mnuDebugDBCreateNew.Name = "mnuDebugDBCreateNew";
			this.mnuDebugDBCreateNew.Size = new System.Drawing.Size(166, 22);
			this.mnuDebugDBCreateNew.Text = "Attach Database";
			this.mnuDebugDBCreateNew.Click += new System.EventHandler(this.mnuDebugDBCreateNew_Click);
			// 
			// mnuDebugDBImport
			// 
			this.mnuDebugDBImport.DirectlyAccessible = true;
			this.mnuDebugDBImport.GlobalMenuName = "DebugDBImport";
			this.mnuDebugDBImport.IsPermanent = false;
			this.mnuDebugDBImport.Name = "mnuDebugDBImport";
			this.mnuDebugDBImport.Size = new System.Drawing.Size(166, 22);
			this.mnuDebugDBImport.Text = "Import Database";
			this.mnuDebugDBImport.Click += new System.EventHandler(this.mnuDebugDBImport_Click);

			this.mnuDebugConfirmEmail.DirectlyAccessible = true;
			this.mnuDebugConfirmEmail.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																										   this.mnuDebugConfirmEmailImport,
																										   this.mnuDebugConfirmEmailManufacturing,
																										   this.mnuDebugConfirmEmailClose});
			this.mnuDebugConfirmEmail.GlobalMenuName = "DebugConfirmEmail";
			this.mnuDebugConfirmEmail.IsPermanent = false;
			this.mnuDebugConfirmEmail.Name = "mnuDebugConfirmEmail";
			this.mnuDebugConfirmEmail.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugConfirmEmail.Text = "ConfirmEmail";
			// 
			// mnuDebugConfirmEmailImport
			// 
			this.mnuDebugConfirmEmailImport.DirectlyAccessible = true;
			this.mnuDebugConfirmEmailImport.GlobalMenuName = "DebugConfirmEmailImport";
			this.mnuDebugConfirmEmailImport.IsPermanent = false;
			this.mnuDebugConfirmEmailImport.Name = "mnuDebugConfirmEmailImport";
			this.mnuDebugConfirmEmailImport.Size = new System.Drawing.Size(154, 22);
			this.mnuDebugConfirmEmailImport.Text = "Import";
			this.mnuDebugConfirmEmailImport.Click += new System.EventHandler(this.mnuDebugConfirmEmailImport_Click);
			// 
			// mnuDebugConfirmEmailManufacturing
			// 
			this.mnuDebugConfirmEmailManufacturing.DirectlyAccessible = true;
			this.mnuDebugConfirmEmailManufacturing.GlobalMenuName = "DebugConfirmEmailManufacturing";
			this.mnuDebugConfirmEmailManufacturing.IsPermanent = false;
			this.mnuDebugConfirmEmailManufacturing.Name = "mnuDebugConfirmEmailManufacturing";
			this.mnuDebugConfirmEmailManufacturing.Size = new System.Drawing.Size(154, 22);
			this.mnuDebugConfirmEmailManufacturing.Text = "Manufacturing";
			this.mnuDebugConfirmEmailManufacturing.Click += new System.EventHandler(this.mnuDebugConfirmEmailManufacturing_Click);
			// 
			// mnuDebugConfirmEmailClose
			// 
			this.mnuDebugConfirmEmailClose.DirectlyAccessible = true;
			this.mnuDebugConfirmEmailClose.GlobalMenuName = "DebugConfirmEmailClose";
			this.mnuDebugConfirmEmailClose.IsPermanent = false;
			this.mnuDebugConfirmEmailClose.Name = "mnuDebugConfirmEmailClose";
			this.mnuDebugConfirmEmailClose.Size = new System.Drawing.Size(154, 22);
			this.mnuDebugConfirmEmailClose.Text = "Close";
			this.mnuDebugConfirmEmailClose.Click += new System.EventHandler(this.mnuDebugConfirmEmailClose_Click);

			this.mnuDebugCollectLibraryValueSets.DirectlyAccessible = true;
			this.mnuDebugCollectLibraryValueSets.GlobalMenuName = "DebugCollectLibraryValueSets";
			this.mnuDebugCollectLibraryValueSets.IsPermanent = false;
			this.mnuDebugCollectLibraryValueSets.Name = "mnuDebugCollectLibraryValueSets";
			this.mnuDebugCollectLibraryValueSets.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugCollectLibraryValueSets.Text = "Collect Library Value Sets";
			this.mnuDebugCollectLibraryValueSets.Click += new System.EventHandler(this.mnuDebugCollectLibraryValueSets_Click);

			this.mnuDebugViewLibraryValueSets.DirectlyAccessible = true;
			this.mnuDebugViewLibraryValueSets.GlobalMenuName = "DebugViewLibraryValueSetsRetrieved";
			this.mnuDebugViewLibraryValueSets.IsPermanent = false;
			this.mnuDebugViewLibraryValueSets.Name = "mnuDebugViewLibraryValueSets";
			this.mnuDebugViewLibraryValueSets.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugViewLibraryValueSets.Text = "View Li&brary Value Sets retrieved";
			this.mnuDebugViewLibraryValueSets.Click += new System.EventHandler(this.mnuDebugViewLibraryValueSets_Click);

			this.mnuReadLicenceInfo.DirectlyAccessible = true;
			this.mnuReadLicenceInfo.GlobalMenuName = "DebugReadLicenceInfo";
			this.mnuReadLicenceInfo.IsPermanent = false;
			this.mnuReadLicenceInfo.Name = "mnuReadLicenceInfo";
			this.mnuReadLicenceInfo.Size = new System.Drawing.Size(243, 22);
			this.mnuReadLicenceInfo.Text = "ReadLicenceInfo";
			this.mnuReadLicenceInfo.Click += new System.EventHandler(this.mnuReadLicenceInfo_Click_Click);
			// 
			// dataStationRestartToolStripMenuItem
			// 
			this.dataStationRestartToolStripMenuItem.Name = "dataStationRestartToolStripMenuItem";
			this.dataStationRestartToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
			this.dataStationRestartToolStripMenuItem.Text = "DataStation Restart";
			this.dataStationRestartToolStripMenuItem.Click += new System.EventHandler(this.dataStationRestartToolStripMenuItem_Click);

			this.mnuDebugResolution.DirectlyAccessible = true;
			this.mnuDebugResolution.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																										this.mnuDebugResolution1024x600, 
																										this.mnuDebugResolution1024x768});
			this.mnuDebugResolution.GlobalMenuName = "DebugResolution";
			this.mnuDebugResolution.IsPermanent = false;
			this.mnuDebugResolution.Name = "mnuDebugResolution";
			this.mnuDebugResolution.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugResolution.Text = "Set Resolution";

			this.mnuDebugResolution1024x600.DirectlyAccessible = true;
			this.mnuDebugResolution1024x600.GlobalMenuName = "DebugResolution1024x600";
			this.mnuDebugResolution1024x600.IsPermanent = false;
			this.mnuDebugResolution1024x600.Name = "mnuDebugResolution1024x600";
			this.mnuDebugResolution1024x600.Size = new System.Drawing.Size(231, 22);
			this.mnuDebugResolution1024x600.Text = "1024 x 600 (notebook)";
			this.mnuDebugResolution1024x600.Click += new System.EventHandler(this.mnuDebugResolution1024x600_Click);

			this.mnuDebugResolution1024x768.DirectlyAccessible = true;
			this.mnuDebugResolution1024x768.GlobalMenuName = "DebugResolution1024x768";
			this.mnuDebugResolution1024x768.IsPermanent = false;
			this.mnuDebugResolution1024x768.Name = "mnuDebugResolution1024x768";
			this.mnuDebugResolution1024x768.Size = new System.Drawing.Size(231, 22);
			this.mnuDebugResolution1024x768.Text = "1024 x 768 (min. requirement)";
			this.mnuDebugResolution1024x768.Click += new System.EventHandler(this.mnuDebugResolution1024x768_Click);

			this.mnuIconSave.DirectlyAccessible = true;
			this.mnuIconSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mnuIconSave.GlobalMenuName = "SaveIcon";
			this.mnuIconSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuIconSave.Image")));
			this.mnuIconSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnuIconSave.IsPermanent = false;
			this.mnuIconSave.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
			this.mnuIconSave.Name = "mnuIconSave";
			this.mnuIconSave.Size = new System.Drawing.Size(26, 17);
			this.mnuIconSave.Text = "Save";
			this.mnuIconSave.Click += new System.EventHandler(this.mnuIconSave_Click);

			this.mnuIconPrint.DirectlyAccessible = true;
			this.mnuIconPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mnuIconPrint.Enabled = false;
			this.mnuIconPrint.GlobalMenuName = "PrintIcon";
			this.mnuIconPrint.Image = ((System.Drawing.Image)(resources.GetObject("mnuIconPrint.Image")));
			this.mnuIconPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnuIconPrint.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuIconPrint.IsPermanent = false;
			this.mnuIconPrint.Name = "mnuIconPrint";
			this.mnuIconPrint.Size = new System.Drawing.Size(26, 19);
			this.mnuIconPrint.Text = "Print";
			// 
			// mnuDebugGarbageCollect
			// 
			this.mnuDebugGarbageCollect.DirectlyAccessible = true;
			this.mnuDebugGarbageCollect.GlobalMenuName = "DebugGarbageCollect";
			this.mnuDebugGarbageCollect.IsPermanent = false;
			this.mnuDebugGarbageCollect.Name = "mnuDebugGarbageCollect";
			this.mnuDebugGarbageCollect.Size = new System.Drawing.Size(243, 22);
			this.mnuDebugGarbageCollect.Text = "Garbage Collect";
			this.mnuDebugGarbageCollect.Click += new System.EventHandler(this.mnuDebugGarbageCollect_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(212)), ((System.Byte)(232)));
			this.ClientSize = new System.Drawing.Size(1016, 669);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.obHeaderStrip);
			this.Controls.Add(this.mnuStripMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmMain";
			this.Text = "frmMain";
			this.mnuStripMain.ResumeLayout(false);
			this.mnuStripMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
