using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms {
	/// <summary>
	/// The screens of the main window: each is an editor shown in pnlMain under a tab of the header
	/// strip, the patients screen (PatientDetails) first. The selected screen's menus join the main
	/// menu (entries of the same global name act as one); leaving a screen hides its own entries.
	/// </summary>
	public partial class frmMain {
		#region member variables
		/// <summary>
		/// The tab of the patients screen, under the name PatientDetails asks for.
		/// </summary>
		private const string PatientTabName = "Patient";
		private const string MainMenuOwner = "frmMain";
		private readonly Dictionary<string, Editor> screens = new Dictionary<string, Editor>();
		private string shownTab = "";
		private PatientDetails patientDetails;
		private ApplicationSettings appSettings;
		#endregion

		#region screens
		/// <summary>
		/// Creates the patients screen on the program's data layer, shows it as the first tab and
		/// fills its lists.
		/// </summary>
		private void InitPatientDetails()
		{
			appSettings = new ApplicationSettings(Assembly.GetExecutingAssembly().GetName());
			// The user's settings folder, where the screens' dialogs keep their files.
			Directory.CreateDirectory(appSettings.PathCurrentUser);
			RegisterMainMenus(mnuStripMain.Items);
			patientDetails = new PatientDetails(alveRix, DSTranslation, Path.GetDirectoryName(Application.StartupPath));
			patientDetails.HomeCompany = FindHomeCompany();
			patientDetails.AppSettings = appSettings;
			patientDetails.JobTypeSummaryTexts = InstalledJobTypes();
			patientDetails.ShowCompanyDetails += new EventHandler<CompanyDetailsEventArgs>(patientDetails_ShowCompanyDetails);
			patientDetails.PatientSelected += new EventHandler<PatientSelectedEventArgs>(patientDetails_PatientSwitch);
			patientDetails.NewPatientSelected += new EventHandler<PatientSelectedEventArgs>(patientDetails_PatientSwitch);
			patientDetails.NewGroupSelected += new EventHandler<PatientSelectedEventArgs>(patientDetails_PatientSwitch);
			patientDetails.TabSwitchRequested += new TabSwitchRequestedEventHandler(editor_TabSwitchRequested);
			AddScreen(PatientTabName, DSTranslation.GetTranslation(20001, "Patient"), patientDetails);
			patientDetails.RefreshLists();
			obHeaderStrip.SelectTab(PatientTabName);
			Shown += new EventHandler(frmMain_Shown);
			mnuExtras.DropDownOpening += new EventHandler(mnuExtras_DropDownOpening);
		}

		/// <summary>
		/// Adds a screen (hidden) to pnlMain and its tab to the header strip.
		/// </summary>
		private void AddScreen(string name, string text, Editor editor)
		{
			screens[name] = editor;
			editor.Dock = DockStyle.Fill;
			editor.Visible = false;
			pnlMain.Controls.Add(editor);
			obHeaderStrip.AddTab(name, text);
		}

		private Editor ScreenOf(string name)
		{
			Editor editor;
			screens.TryGetValue(name ?? "", out editor);
			return editor;
		}

		/// <summary>
		/// Whether the screen of a tab may be left: the patients screen is left only with valid
		/// patient details, saved when changed.
		/// </summary>
		private bool ScreenMayBeLeft(string name)
		{
			if (name == PatientTabName && patientDetails.CurrentPatient != null)
			{
				return patientDetails.ValidateAndSavePatientDetails();
			}
			return true;
		}

		/// <summary>
		/// Hides the shown screen and shows the screen of a tab instead, moving the menus along.
		/// </summary>
		private void ShowScreen(string newName)
		{
			string oldName = shownTab;
			Editor oldScreen = ScreenOf(oldName);
			Editor newScreen = ScreenOf(newName);
			if (newScreen == null || newScreen == oldScreen)
			{
				return;
			}
			shownTab = newName;
			if (oldScreen != null)
			{
				oldScreen.BecomeInactive(newName);
				UnmergeMenus(oldScreen);
				oldScreen.Visible = false;
			}
			newScreen.Visible = true;
			newScreen.BringToFront();
			MergeMenus(newScreen);
			newScreen.BecomeActive(oldName);
		}

		private void frmMain_Shown(object sender, EventArgs e)
		{
			if (patientDetails.HomeCompany == null)
			{
				// A database without companies: the user enters the home company first.
				EditCompany(alveRix.CompanyNew());
				patientDetails.HomeCompany = FindHomeCompany();
				patientDetails.RefreshLists();
			}
		}

		/// <summary>
		/// The home company: the company entered first; null while there is none.
		/// </summary>
		private ICompanyDetails FindHomeCompany()
		{
			ICompanyDetails homeCompany = null;
			ICompanyDetails[] companies = alveRix.CompanyGet(null);
			if (companies != null)
			{
				foreach (ICompanyDetails company in companies)
				{
					if (homeCompany == null || company.CompanyID < homeCompany.CompanyID)
					{
						homeCompany = company;
					}
				}
			}
			return homeCompany;
		}

		private void EditCompany(ICompanyDetails company)
		{
			using (EditCompanyDetails dialog = new EditCompanyDetails(company, alveRix, false))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Closes the open job and shows the patients screen again.
		/// </summary>
		private void CloseJob()
		{
			if (!CloseOpenJob())
			{
				return;
			}
			patientDetails.JobIsOpen = false;
			patientDetails.CloseJob();
			obHeaderStrip.SelectTab(PatientTabName);
		}
		#endregion

		#region menus
		private EquivalentMenuList MenuList
		{
			get { return EquivalentMenuList.GetGlobalEquivalentsList(mnuStripMain); }
		}

		/// <summary>
		/// Registers the main menu's own entries, so that screens' entries of the same global name
		/// join them.
		/// </summary>
		private void RegisterMainMenus(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				IOBLinkableMenu menu = item as IOBLinkableMenu;
				if (menu != null)
				{
					MenuList.AddMenu(menu, MainMenuOwner, false);
				}
				ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
				if (dropDown != null)
				{
					RegisterMainMenus(dropDown.DropDownItems);
				}
			}
		}

		private void MergeMenus(Editor editor)
		{
			foreach (object item in editor.GetRequiredMenus())
			{
				IOBLinkableMenu menu = item as IOBLinkableMenu;
				if (menu != null)
				{
					MenuList.AddMenu(menu, editor.Name, true);
				}
			}
		}

		private void UnmergeMenus(Editor editor)
		{
			foreach (EquivalentMenuLink link in MenuList)
			{
				link.RemoveEquivalentsWithOwnerName(editor.Name);
				if (link.MainEntry.OwnerName == editor.Name)
				{
					link.MainEntry.Available = false;
				}
			}
		}
		#endregion

		#region users
		/// <summary>
		/// Close Job is offered while a job is open, the user entries while a user is logged on.
		/// </summary>
		private void EnableJobAndUserMenus()
		{
			bool loggedOn = obHeaderStrip.LoggedOnUser.Length > 0;
			mnuFileCloseJob.Enabled = patientDetails != null && patientDetails.JobIsOpen;
			mnuExtraLogoutUser.Enabled = loggedOn;
			mnuExtrasChangePassword.Enabled = loggedOn;
			mnuExtrasDeleteLoggedinUser.Enabled = loggedOn;
		}

		private void mnuExtras_DropDownOpening(object sender, EventArgs e)
		{
			EnableJobAndUserMenus();
		}

		/// <summary>
		/// The user logged on to the protected editors (shown in the header strip); null when
		/// nobody is logged on or the user is not in the database.
		/// </summary>
		private IUserDetails LoggedOnUser()
		{
			if (obHeaderStrip.LoggedOnUser.Length > 0)
			{
				IUserDetails[] users = alveRix.UserDetailsGet(null);
				if (users != null)
				{
					foreach (IUserDetails user in users)
					{
						if (user.UserName == obHeaderStrip.LoggedOnUser)
						{
							return user;
						}
					}
				}
			}
			return null;
		}

		private void LogOutUser()
		{
			obHeaderStrip.LoggedOnUser = "";
		}

		/// <summary>
		/// Lets the logged on user choose a new personal password.
		/// </summary>
		private void ChangePassword()
		{
			IUserDetails user = LoggedOnUser();
			if (user != null)
			{
				using (NewPasswordDialog dialog = new NewPasswordDialog(user.UserName, user.OBTP))
				{
					dialog.GetTranslation += new EventHandler<LoginDialogBase.GetTranslationEventArgs>(loginDialog_GetTranslation);
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						user.PUP = dialog.ValidatedPassword;
						alveRix.UserDetailsAdd(user);
					}
				}
			}
		}

		/// <summary>
		/// Removes the logged on user from the database and logs him out.
		/// </summary>
		private void DeleteLoggedOnUser()
		{
			IUserDetails user = LoggedOnUser();
			if (user != null)
			{
				alveRix.UserDetailsDelete(user);
				LogOutUser();
			}
		}

		private void loginDialog_GetTranslation(object sender, LoginDialogBase.GetTranslationEventArgs e)
		{
			e.TransText = DSTranslation.GetTranslation(e.TextID, e.TransText);
		}
		#endregion

		#region screen events
		private void patientDetails_ShowCompanyDetails(object sender, CompanyDetailsEventArgs e)
		{
			EditCompany(e.CompanyDetails);
		}

		/// <summary>
		/// Another patient (or a new one, or the groups dialog) may be chosen while no job is open.
		/// </summary>
		private void patientDetails_PatientSwitch(object sender, PatientSelectedEventArgs e)
		{
			e.DlgResult = patientDetails.JobIsOpen ? DialogResult.Cancel : DialogResult.OK;
		}

		private void editor_TabSwitchRequested(object sender, TabSwitchRequestedEventArgs e)
		{
			obHeaderStrip.SelectTab(e.TargetTabName);
		}
		#endregion
	}
}
