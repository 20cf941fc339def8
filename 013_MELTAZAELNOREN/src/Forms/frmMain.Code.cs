/*
 * Holds the main window's control fields, the data layer and the shared text table, and wires each
 * menu item and header-strip event to a method of the class that does the work. The default
 * constructor builds the controls and loads the static DSTranslation once per process. The
 * constructor that takes the data layer chains to it, stores the data layer and then runs the four
 * Init methods in turn. The File and Import/Export menus work out which items are enabled each
 * time they drop down. The header strip's TabChanging answer comes from ScreenMayBeLeft, and its
 * TabChanged shows the screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Forms {
	/// <summary>
	/// The main window: the menus, the header strip with one tab a screen, and the panel that
	/// shows the selected screen. The layout is built by InitializeComponent (frmMain.cs).
	/// </summary>
	public partial class frmMain {
		#region controls
		/// <summary>
		/// Container for components the designer adds; Dispose disposes it only when disposing is
		/// true, and it stays null when there are none.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Panel pnlMain;
		private OBHeaderStrip obHeaderStrip;
		private MenuStrip mnuStripMain;
		private OBMenuStripItem mnuFile;
		private OBMenuStripSeparator mnuFileSeparator1;
		private OBMenuStripItem mnuFileSave;
		private OBMenuStripSeparator mnuFileSeparator2;
		private OBMenuStripSeparator mnuFileSeparator3;
		private OBMenuStripItem mnuFilePageSetup;
		private OBMenuStripItem mnuFilePrint;
		private OBMenuStripSeparator mnuFileSeparator5;
		private OBMenuStripItem mnuFileImpExp;
		private OBMenuStripItem mnuFileImpExpExportOBD;
		private OBMenuStripItem mnuFileImpExpImportOBD;
		private OBMenuStripItem mnuFileImpExpImportBD4;
		private ToolStripMenuItem mnuFileImpExpExportBD4;
		private OBMenuStripSeparator mnuFileSeparator6;
		private OBMenuStripItem mnuFileCloseJob;
		private ToolStripSeparator toolStripSeparator1;
		private OBMenuStripItem mnuExtraLogoutUser;
		private OBMenuStripSeparator mnuFileSeparator7;
		private OBMenuStripItem mnuFileExit;
		private OBMenuStripItem mnuEdit;
		private ToolStripMenuItem mnuEditUndo;
		private ToolStripMenuItem mnuEditRedo;
		private ToolStripSeparator mnuEditSeparator1;
		private ToolStripMenuItem mnuEditCut;
		private ToolStripMenuItem mnuEditCopy;
		private ToolStripMenuItem mnuEditPaste;
		private ToolStripSeparator mnuEditSeparator2;
		private ToolStripMenuItem mnuEditSelectAll;
		private OBMenuStripItem mnuExtras;
		private OBMenuStripItem mnuExtraRefresh;
		private OBMenuStripSeparator mnuExtrasSeparator;
		private OBMenuStripItem mnuExtrasChangePassword;
		private OBMenuStripItem mnuExtrasDeleteLoggedinUser;
		private OBMenuStripSeparator mnuExtrasSeparator2;
		private OBMenuStripItem mnuExtrasSynchronize;
		private OBMenuStripSeparator mnuExtrasSeparator3;
		private OBMenuStripItem mnuExtrasOptions;
		private OBMenuStripItem mnuExtrasOptionsDesigner;
		private OBMenuStripItem mnuExtrasJobLanguageOptions;
		private OBMenuStripItem mnuWindow;
		private OBMenuStripItem mnuHelp;
		private OBMenuStripItem mnuHelpDSHelp;
		private OBMenuStripSeparator MnuHelpSep1;
		private OBMenuStripItem mnuHelpLicence;
		private OBMenuStripItem mnuHelpUpdate;
		private OBMenuStripSeparator mnuHelpSep2;
		private OBMenuStripItem mnuHelpAbout;
		private OBMenuStripItem mnuDebug;
		private OBMenuStripItem mnuCreateConfigFiles;
		private OBMenuStripItem mnuDebugOrder;
		private OBMenuStripItem mnuDebugShowMergeOrder;
		private OBMenuStripItem mnuDebugSoftwareEdition;
		private OBMenuStripItem mnuDebugSoftwareEditionStandard;
		private OBMenuStripItem mnuDebugSoftwareEditionProfessional;
		private OBMenuStripItem mnuDebugSoftwareEditionProduction;
		private OBMenuStripItem mnuDebugDB;
		private OBMenuStripItem mnuDebugDBCreateNew;
		private OBMenuStripItem mnuDebugDBImport;
		private OBMenuStripItem mnuDebugConfirmEmail;
		private OBMenuStripItem mnuDebugConfirmEmailImport;
		private OBMenuStripItem mnuDebugConfirmEmailManufacturing;
		private OBMenuStripItem mnuDebugConfirmEmailClose;
		private OBMenuStripItem mnuDebugCollectLibraryValueSets;
		private OBMenuStripItem mnuDebugViewLibraryValueSets;
		private OBMenuStripItem mnuReadLicenceInfo;
		private ToolStripMenuItem dataStationRestartToolStripMenuItem;
		private OBMenuStripItem mnuDebugResolution;
		private OBMenuStripItem mnuDebugResolution1024x600;
		private OBMenuStripItem mnuDebugResolution1024x768;
		private OBMenuStripItem mnuIconSave;
		private OBMenuStripItem mnuIconPrint;
		private OBMenuStripItem mnuDebugGarbageCollect;
		#endregion

		#region member variables
		/// <summary>
		/// The program's data layer (the local database), handed in by the start.
		/// </summary>
		private IAlveRix alveRix;
		#endregion

		#region static members
		/// <summary>
		/// The program's texts (DataStationText.dat beside the program), read by the forms it
		/// opens.
		/// </summary>
		public static OBTranslation DSTranslation;
		#endregion

		#region constructors
		public frmMain()
		{
			InitializeComponent();
			// DSTranslation is static, so only the first main window created in the process loads
			// DataStationText.dat; later windows keep that table.
			if (DSTranslation == null)
			{
				DSTranslation = new OBTranslation(Path.Combine(Application.StartupPath, "DataStationText.dat"), "English", true);
			}
		}

		/// <summary>
		/// The main window on the program's data layer.
		/// </summary>
		public frmMain(IAlveRix alveRix)
			: this()
		{
			// By now this() has built the controls and loaded DSTranslation; alveRix is set before
			// the Init calls, so it is not null while they run.
			this.alveRix = alveRix;
			InitPatientDetails();
			InitJobHost();
			InitPrintHost();
			InitImportExport();
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose; on the finalizer path, where
			// disposing is false, only the base class runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region menu and header strip handlers

		private void dataStationRestartToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RestartProgram();
		}

		private void menuItemCreateConfigfiles_Click(object sender, EventArgs e)
		{
			CreateConfigFiles();
		}

		private void mnuDebugCollectLibraryValueSets_Click(object sender, EventArgs e)
		{
			CollectLibraryValueSets();
		}

		private void mnuDebugConfirmEmailClose_Click(object sender, EventArgs e)
		{
			// The three confirmation items share ConfirmEmail and differ only in the menu item
			// handed to it.
			ConfirmEmail(mnuDebugConfirmEmailClose);
		}

		private void mnuDebugConfirmEmailImport_Click(object sender, EventArgs e)
		{
			ConfirmEmail(mnuDebugConfirmEmailImport);
		}

		private void mnuDebugConfirmEmailManufacturing_Click(object sender, EventArgs e)
		{
			ConfirmEmail(mnuDebugConfirmEmailManufacturing);
		}

		private void mnuDebugDBCreateNew_Click(object sender, EventArgs e)
		{
			AttachDatabase();
		}

		private void mnuDebugDBImport_Click(object sender, EventArgs e)
		{
			ImportOldDatabase();
		}

		private void mnuDebugGarbageCollect_Click(object sender, EventArgs e)
		{
			// Collects first, then blocks until the finalizers queued by that collection have run,
			// so the handler returns only after they finish.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		private void mnuDebugOrder_Click(object sender, EventArgs e)
		{
			SendOrder();
		}

		private void mnuDebugResolution1024x600_Click(object sender, EventArgs e)
		{
			// Restores a maximized or minimized window first, because setting Size in those states
			// only changes the restore bounds; a maximized window would otherwise stay full-screen
			// instead of 1024×600.
			WindowState = FormWindowState.Normal;
			Size = new Size(1024, 600);
		}

		private void mnuDebugResolution1024x768_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Normal;
			Size = new Size(1024, 768);
		}

		private void mnuDebugShowMergeOrders_Click(object sender, EventArgs e)
		{
			ShowMergeOrder();
		}

		private void mnuDebugViewLibraryValueSets_Click(object sender, EventArgs e)
		{
			ViewLibraryValueSets();
		}

		private void mnuExtraLogoutUser_Click_1(object sender, EventArgs e)
		{
			LogOutUser();
		}

		private void mnuExtrasChangePassword_Click(object sender, EventArgs e)
		{
			ChangePassword();
		}

		private void mnuExtrasDeleteLoggedinUser_Click(object sender, EventArgs e)
		{
			DeleteLoggedOnUser();
		}

		private void mnuExtrasJobLanguageOptions_Click(object sender, EventArgs e)
		{
			ChooseJobLanguage();
		}

		private void mnuExtrasOptions_Click(object sender, EventArgs e)
		{
			// If FindHomeCompany returns null, OptionsDialog starts from a new company from the
			// data layer; the using block disposes the dialog after ShowDialog, and the dialog's
			// closed handler has already disposed the country-settings plug-ins by then.
			using (OptionsDialog dialog = new OptionsDialog(alveRix, appSettings, DSTranslation, FindHomeCompany(),
				Application.StartupPath, patientDetails.JobTypeSummaryTexts))
			{
				// A result of OK here means the options were saved, because the dialog's closing
				// handler cancels the close when saving fails; Cancel or closing the window leaves
				// the lists untouched.
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The home company (its name or country) may have changed.
					patientDetails.HomeCompany = FindHomeCompany();
					patientDetails.RefreshLists();
				}
			}
		}

		private void mnuFile_DropDownOpening(object sender, EventArgs e)
		{
			// Worked out on every opening, so the items match the job and user state at that
			// moment rather than at start-up.
			EnableJobAndUserMenus();
			UpdateJobMenus();
		}

		private void mnuFileCloseJob_Click(object sender, EventArgs e)
		{
			CloseJob();
		}

		private void mnuFileExit_Click(object sender, EventArgs e)
		{
			// Close raises the form's usual closing events rather than ending the program
			// directly.
			Close();
		}

		private void mnuFileImpExp_DropDownOpening(object sender, EventArgs e)
		{
			// The import/export submenu is enabled the same way, each time it opens.
			EnableImportExportMenus();
		}

		private void mnuFileImpExpExportBD4_Click(object sender, EventArgs e)
		{
			// Both export items take the job from JobToExport and differ only in the format
			// string, bd4 here and obd below.
			ExportJobChosen(JobToExport(), "bd4");
		}

		private void mnuFileImpExpExportOBD_Click(object sender, EventArgs e)
		{
			ExportJobChosen(JobToExport(), "obd");
		}

		private void mnuFileImpExpImportBD4_Click(object sender, EventArgs e)
		{
			// The import items likewise differ only in the format string they pass.
			ImportJobFileChosen("bd4");
		}

		private void mnuFileImpExpImportOBD_Click(object sender, EventArgs e)
		{
			ImportJobFileChosen("obd");
		}

		private void mnuFilePageSetup_Click(object sender, EventArgs e)
		{
			ShowPageSetup();
		}

		private void mnuFileSave_Click(object sender, EventArgs e)
		{
			// The File menu's Save and the save icon (mnuIconSave_Click) run the same SaveJob.
			SaveJob();
		}

		private void mnuHelpAbout_Click(object sender, EventArgs e)
		{
			// The using block disposes the modal form after it closes; the result of ShowDialog is
			// ignored.
			using (AboutForm about = new AboutForm(alveRix, DSTranslation))
			{
				about.ShowDialog(this);
			}
		}

		/// <summary>
		/// Opens the program's help file, DataStation.chm beside the program.
		/// </summary>
		private void mnuHelpDSHelp_Click(object sender, EventArgs e)
		{
			string helpFile = Path.Combine(Application.StartupPath, "DataStation.chm");
			// The file is checked first, so a missing file gives a message with its full path,
			// captioned with the product name, instead of an attempt to open it.
			if (File.Exists(helpFile))
			{
				Help.ShowHelp(this, helpFile);
			}
			else
			{
				MessageBox.Show(this, "The help file " + helpFile + " was not found.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// The licence dialog for the home company: licence key entry, and the registration sent by
		/// clipboard, e-mail or printer.
		/// </summary>
		private void mnuHelpLicence_Click(object sender, EventArgs e)
		{
			// The licence dialog gets the home company looked up at click time, so a company
			// changed in Options is the one used.
			using (Registration registration = new Registration(FindHomeCompany(), DSTranslation, alveRix))
			{
				registration.ShowDialog(this);
			}
		}

		private void mnuHelpUpdate_Click(object sender, EventArgs e)
		{
			UpdateApplications();
		}

		private void mnuIconSave_Click(object sender, EventArgs e)
		{
			SaveJob();
		}

		/// <summary>
		/// Shows each piece of licence information, or the licence library's refusal.
		/// </summary>
		private void mnuReadLicenceInfo_Click_Click(object sender, EventArgs e)
		{
			System.Text.StringBuilder info = new System.Text.StringBuilder();
			// Enum.GetValues yields every LicenceInfoType value, so each value of the enum gets
			// its own line in the message.
			foreach (MELTAZA.ELNOREN.Applications.SynoRa.LicenceInfoType infoType in
				Enum.GetValues(typeof(MELTAZA.ELNOREN.Applications.SynoRa.LicenceInfoType)))
			{
				string answer;
				// Only OBRegistrationException is caught, and per value, so one refused item still
				// lets the others be listed; any other exception leaves the handler.
				try
				{
					answer = MELTAZA.ELNOREN.Applications.SynoRa.GetLicenceInfo(infoType);
				}
				catch (MELTAZA.Vienna.Registration.OBRegistrationException ex)
				{
					answer = ex.Message;
				}
				info.AppendLine(infoType + ": " + answer);
			}
			// The menu item's own text becomes the caption of the message box.
			MessageBox.Show(this, info.ToString(), mnuReadLicenceInfo.Text);
		}

		private void obHeaderStrip_LogoutClick(object sender, EventArgs e)
		{
			// The header-strip logout and the mnuExtraLogoutUser item both call LogOutUser.
			LogOutUser();
		}

		private void obHeaderStrip_TabChanged(object sender, string tabName)
		{
			ShowScreen(tabName);
		}

		private void obHeaderStrip_TabChanging(object sender, string currentTabName, string newTabName, ref bool cancel)
		{
			// The cancel flag goes back to the header strip through ref and is true when
			// ScreenMayBeLeft returns false for currentTabName; newTabName is not looked at.
			cancel = !ScreenMayBeLeft(currentTabName);
		}

		private void SoftwareEditionChange(object sender, EventArgs e)
		{
			// The sender is passed on unchanged, so ChooseSoftwareEdition gets the edition item
			// that raised Click.
			ChooseSoftwareEdition(sender);
		}
		#endregion
	}
}
