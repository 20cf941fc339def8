using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Plugins;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Tools.Undo;

namespace MELTAZA.ELNOREN.Forms {
	/// <summary>
	/// The editor host: a new job starts on the job type selection screen (tab JobType); the
	/// configuration confirmed there, or the one of a stored job, names the job's editors, which
	/// are loaded by their definitions and shown as screens (one tab each, under the editor's
	/// name) on the job's DataBlob. Save stores the blob through the data layer.
	/// </summary>
	public partial class frmMain {
		#region member variables
		/// <summary>
		/// The tab of the job type selection, under the name PatientDetails asks for.
		/// </summary>
		private const string JobTypeTabName = "JobType";
		private JobTypeSelectionEditor jobTypeSelection;
		private IJobIndex openJob;
		private DataBlob openJobBlob;
		private IJobTypeConfiguration openJobConfiguration;
		private readonly List<Editor> jobEditors = new List<Editor>();
		private readonly CommandManager jobCommands = new CommandManager();
		#endregion

		#region host
		/// <summary>
		/// Answers the patients screen's job events and keeps the job's screens in step with the
		/// header strip.
		/// </summary>
		private void InitJobHost()
		{
			patientDetails.NewJobSelected += new EventHandler<PatientSelectedEventArgs>(patientDetails_NewJobSelected);
			patientDetails.JobSelected += new EventHandler<JobSelectedEventArgs>(patientDetails_JobSelected);
			patientDetails.CheckJobLoadedInfo += new EventHandler<CheckJobLoadedInfoEventArgs>(patientDetails_CheckJobLoadedInfo);
			patientDetails.TabSwitchRequested += new TabSwitchRequestedEventHandler(patientDetails_TabSwitchRequested);
			obHeaderStrip.TabChanging += new SelectedTabChanging(jobScreen_TabChanging);
			obHeaderStrip.TabChanged += new SelectedTabChanged(jobScreen_TabChanged);
			mnuEditUndo.Click += new EventHandler(mnuEditUndo_Click);
			mnuEditRedo.Click += new EventHandler(mnuEditRedo_Click);
			UpdateJobMenus();
		}

		/// <summary>
		/// The program's root folder, one above the program's own.
		/// </summary>
		private static string RootPath
		{
			get { return Path.GetDirectoryName(Application.StartupPath); }
		}

		/// <summary>
		/// The job type selection screen; it reads the definitions in the Applications folder
		/// beside the program when the main window first asks for the installed job types.
		/// </summary>
		public JobTypeSelectionEditor JobTypeSelection
		{
			get
			{
				if (jobTypeSelection == null)
				{
					jobTypeSelection = new JobTypeSelectionEditor();
					jobTypeSelection.ApplicationDefinitionsRootPath = Path.Combine(Application.StartupPath, "Applications");
					jobTypeSelection.OBRootPath = RootPath;
					jobTypeSelection.JobTypeConfigurationConfirmed += new EventHandler<JobTypeConfigurationSelectedEventArgs>(jobTypeSelection_JobTypeConfigurationConfirmed);
				}
				return jobTypeSelection;
			}
		}

		private ApplicationContentsManager ApplicationContents
		{
			get
			{
				if (!JobTypeSelection.IsInitialised)
				{
					JobTypeSelection.Initialise();
				}
				return (ApplicationContentsManager)JobTypeSelection.ApplicationContents;
			}
		}

		/// <summary>
		/// The installed job types, one for each job type of the definitions that the job type
		/// selection reads; a job type is orderable when one of its applications allows ordering.
		/// </summary>
		private ArrayList InstalledJobTypes()
		{
			ArrayList jobTypes = new ArrayList();
			foreach (JobTypeDefinition definition in ApplicationContents.JobTypeDefinitions.Values)
			{
				JobTypeGroup jobType = new JobTypeGroup();
				jobType.JobTypeName = definition.ID;
				jobType.JobTypeSummaryText = definition.DisplayTextShort;
				jobType.JobTypeFullText = definition.DisplayText;
				foreach (IApplicationDefinition application in definition.RelatedApplications)
				{
					jobType.Orderable |= application.AllowsOrdering;
				}
				jobTypes.Add(jobType);
			}
			return jobTypes;
		}

		/// <summary>
		/// Shows the job type selection, where a new job's type is chosen.
		/// </summary>
		public void ShowJobTypeSelection()
		{
			if (ApplicationContents != null && ScreenOf(JobTypeTabName) == null)
			{
				AddScreen(JobTypeTabName, "Job Type", JobTypeSelection);
			}
			UpdateJobMenus();
			obHeaderStrip.SelectTab(JobTypeTabName);
		}

		/// <summary>
		/// Opens a job with the editors of a configuration: each is loaded by its definition,
		/// handed the job's blob and shown as a tab; the first tab is selected. Returns false when
		/// none of the editors could be loaded.
		/// </summary>
		public bool OpenJob(IJobIndex job, DataBlob blob, IJobTypeConfiguration configuration)
		{
			openJob = job;
			openJobBlob = blob;
			openJobConfiguration = configuration;
			string firstTab = null;
			foreach (IEditorDefinition editorDefinition in configuration.LoadableEditors)
			{
				Editor editor = LoadEditor(editorDefinition, blob);
				if (editor != null)
				{
					jobEditors.Add(editor);
					if (editor.EditorTabVisible)
					{
						AddScreen(editor.MyName, editor.MyDisplayName, editor);
						firstTab = firstTab ?? editor.MyName;
					}
				}
			}
			if (jobEditors.Count == 0)
			{
				ClearOpenJob();
				return false;
			}
			RemoveScreen(JobTypeTabName);
			if (patientDetails != null)
			{
				patientDetails.JobIsOpen = true;
			}
			mnuEditUndo.Visible = true;
			mnuEditRedo.Visible = true;
			UpdateJobMenus();
			if (firstTab != null)
			{
				obHeaderStrip.SelectTab(firstTab);
			}
			return true;
		}

		/// <summary>
		/// Opens a stored job (its blob read by the patients screen) with the configuration of its
		/// job type whose editors are the job's owners, else the job type's default; with
		/// offerJobContentModification the user may choose another configuration first.
		/// </summary>
		private bool OpenStoredJob(IJobIndex job, DataBlob blob, bool offerJobContentModification)
		{
			IJobTypeDefinition jobType = ApplicationContents.GetJobTypeDefinition(job.JobType, true);
			if (jobType == null)
			{
				MessageBox.Show(this, "The job type " + job.JobType + " is not installed.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			IJobTypeConfiguration configuration = jobType.FindDefaultConfiguration();
			List<IEditorDefinition> owners = new List<IEditorDefinition>();
			foreach (DataBlobOwner owner in blob.GetOwnersList())
			{
				EditorDefinition ownerDefinition = new EditorDefinition();
				ownerDefinition.EditorID = owner.Name;
				owners.Add(ownerDefinition);
			}
			foreach (IJobTypeConfiguration candidate in jobType.ValidJobTypeConfigurations)
			{
				if (candidate.EquivalentToEditorCombination(owners, true, false))
				{
					configuration = candidate;
				}
			}
			if (offerJobContentModification)
			{
				configuration = JobTypeSelection.OfferJobTypeConfigurationDialog(jobType, configuration, Cursor.Position);
			}
			return configuration != null && OpenJob(job, blob, configuration);
		}

		/// <summary>
		/// Creates an editor of the job (an editor behind a log-on asks for it, and the header strip
		/// shows the user who passed it) and readies it on the job's blob; null, after telling the
		/// user, when it cannot be loaded (not found, refused by its log-on or licence check, or
		/// failing).
		/// </summary>
		private Editor LoadEditor(IEditorDefinition editorDefinition, DataBlob blob)
		{
			Editor editor = null;
			try
			{
				object loaded = Loader.CreateEditor(editorDefinition.EditorDLL, editorDefinition.EditorClassName, Application.StartupPath);
				editor = loaded as Editor;
				IEditorLauncher launcher = loaded as IEditorLauncher;
				if (launcher != null)
				{
					using (LoginCheck login = new LoginCheck(this, launcher, blob, editorDefinition.EditorID, alveRix, DSTranslation,
						new ApplicationSettings(Assembly.GetExecutingAssembly().GetName())))
					{
						editor = login.Login() as Editor;
						obHeaderStrip.LoggedOnUser = LoginCheck.GetUserName(blob);
					}
				}
				if (editor == null)
				{
					MessageBox.Show(this, "The editor " + editorDefinition.EditorID + " (" + editorDefinition.EditorClassName + ") was not found.",
						Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
				editor.OBRootPath = RootPath;
				editor.Language = DSTranslation.CurrentLanguage;
				editor.CmdManager = jobCommands;
				editor.SetDataBlob(blob);
				editor.Initialise();
			}
			catch (Exception ex)
			{
				if (ex is TargetInvocationException && ex.InnerException != null)
				{
					ex = ex.InnerException;
				}
				MivaTiaLoadException refused = ex as MivaTiaLoadException;
				MessageBox.Show(this, refused != null ? refused.UserMessage : ex.Message, editorDefinition.EditorID, MessageBoxButtons.OK,
					refused != null ? MessageBoxIcon.Information : MessageBoxIcon.Error);
				if (editor != null)
				{
					editor.Dispose();
				}
				return null;
			}
			editor.SaveMyData += new MELTAZA.ELNOREN.Editors.SaveMyDataEventHandler(editor_SaveMyData);
			editor.TabSwitchRequested += new TabSwitchRequestedEventHandler(editor_TabSwitchRequested);
			editor.RequestCloseJob += new System.ComponentModel.CancelEventHandler(editor_RequestCloseJob);
			editor.RequestCloseJobImmediately += new System.ComponentModel.CancelEventHandler(editor_RequestCloseJob);
			editor.EditorAvailabilityChanged += new EventHandler(editor_EditorAvailabilityChanged);
			editor.LibraryValueSetQueryOfType += new EventHandler<LibraryValueSetQueryEventArgs>(editor_LibraryValueSetQueryOfType);
			editor.LibraryValueSetSaveRequired += new EventHandler<LibraryValueSetQueryEventArgs>(editor_LibraryValueSetSaveRequired);
			editor.LibraryValueSetLoadRequired += new EventHandler<LibraryValueSetQueryEventArgs>(editor_LibraryValueSetLoadRequired);
			editor.LibraryValueSetDeletionRequired += new EventHandler<LibraryValueSetQueryEventArgs>(editor_LibraryValueSetDeletionRequired);
			editor.JobDataToControlValues();
			editor.CompleteJobInitialisation();
			return editor;
		}

		/// <summary>
		/// Saves the open job: each editor checks its values, a new job is given its reference
		/// (AskJobReference; the data layer keys a patient's jobs by it), and each editor readies
		/// its data; the blob, with the configuration's editors as its owners, is stored through
		/// the data layer and the job appears in the patients screen.
		/// </summary>
		public bool SaveJob()
		{
			if (openJob == null)
			{
				return false;
			}
			CommitShownEditor();
			foreach (Editor editor in jobEditors)
			{
				InvalidElements invalidElements = new InvalidElements();
				if (editor.ControlValuesValid(invalidElements) == ValidStatus.Invalid || !editor.CheckSaveAllowed())
				{
					MessageBox.Show(this, editor.MyDisplayName + ": " + invalidElements.ValidationMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			if (openJobBlob.NewJob && !AskJobReference())
			{
				return false;
			}
			foreach (Editor editor in jobEditors)
			{
				editor.PrepareForSave();
			}
			openJobBlob.ClearOwnersList();
			foreach (IEditorDefinition editorDefinition in openJobConfiguration.Editors)
			{
				openJobBlob.AddOwner(editorDefinition.EditorID, editorDefinition.EditorVersion, Guid.Empty);
			}
			openJob.JobType = openJobConfiguration.JobTypeDefinition.ID;
			openJob.Application = openJobConfiguration.ApplicationDefinition.ID;
			openJob.AppVersion = ((ApplicationDefinition)openJobConfiguration.ApplicationDefinition).AppVersion ?? string.Empty;
			if (alveRix.JobAdd(openJob, openJobBlob, false, false) < 0)
			{
				MessageBox.Show(this, "The job could not be saved.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			openJobBlob.NewJob = false;
			openJobBlob.AcceptChanges();
			if (patientDetails != null)
			{
				patientDetails.CurrentJob = openJob;
				patientDetails.UpdateJobList(patientDetails.CurrentPatient);
			}
			return true;
		}

		/// <summary>
		/// Asks for the open job's reference until the user gives one that ValidateJobReference
		/// accepts; false when the user cancels. Each ask is a new dialog (Mono keeps a shown
		/// dialog's result when it is shown again).
		/// </summary>
		private bool AskJobReference()
		{
			ValidateJobReferenceEventArgs e = new ValidateJobReferenceEventArgs(openJob.CustomersJobRef, openJob);
			do
			{
				using (DialogFormOneTextbox dialog = new DialogFormOneTextbox())
				{
					dialog.Text = Text;
					dialog.LabelText = DSTranslation.GetTranslation(21111, "Job reference");
					dialog.TextMaxLength = 40;
					dialog.TextBoxText = e.JobReference;
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						return false;
					}
					e = new ValidateJobReferenceEventArgs(dialog.TextBoxText, openJob);
				}
				ValidateJobReference(this, e);
			} while (!e.ValidatedOK);
			openJob.CustomersJobRef = e.JobReference;
			return true;
		}

		/// <summary>
		/// Refuses an empty job reference, and one that the job's patient already uses, as the
		/// job list's rename does (with its warning).
		/// </summary>
		private void ValidateJobReference(object sender, ValidateJobReferenceEventArgs e)
		{
			IJobIndex job = alveRix.JobNew();
			job.PatientID = e.JobData.PatientID;
			job.CustomersJobRef = e.JobReference;
			if (e.JobReference.Length == 0)
			{
				e.ValidatedOK = false;
			}
			else if (alveRix.JobRefExists(job))
			{
				string message = "Die Bezeichnung %CustomerJobRef% wird bereits für eine andere Aufgabe verwendet.";
				message += Environment.NewLine + "Bitte verwenden Sie eine neue Bezeichnung.";
				message = DSTranslation.GetTranslation(21205, message).Replace("%CustomerJobRef%", e.JobReference);
				MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.ValidatedOK = false;
			}
		}

		/// <summary>
		/// Closes the open job's editors (after offering to save changed data) and the job type
		/// selection. Returns false when the user keeps the job open.
		/// </summary>
		private bool CloseOpenJob()
		{
			if (openJob != null)
			{
				CommitShownEditor();
				if (openJobBlob.JobDataDirty || openJobBlob.NewJob)
				{
					DialogResult answer = MessageBox.Show(this, "Save the changes of the job?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (answer == DialogResult.Cancel || (answer == DialogResult.Yes && !SaveJob()))
					{
						return false;
					}
				}
				foreach (Editor editor in jobEditors)
				{
					if (!editor.PrepareForClose())
					{
						return false;
					}
				}
			}
			if (patientDetails != null)
			{
				obHeaderStrip.SelectTab(PatientTabName);
			}
			RemoveScreen(JobTypeTabName);
			ClearOpenJob();
			return true;
		}

		private void ClearOpenJob()
		{
			foreach (Editor editor in jobEditors)
			{
				RemoveScreen(editor.MyName);
				editor.Dispose();
			}
			jobEditors.Clear();
			jobCommands.Clear();
			openJob = null;
			openJobBlob = null;
			openJobConfiguration = null;
			mnuEditUndo.Visible = false;
			mnuEditRedo.Visible = false;
			UpdateJobMenus();
		}

		/// <summary>
		/// Takes the shown editor's values into the job's blob.
		/// </summary>
		private void CommitShownEditor()
		{
			Editor shown = ScreenOf(obHeaderStrip.SelectedTab);
			if (shown != null && jobEditors.Contains(shown))
			{
				shown.ControlValuesToJobData();
			}
		}

		/// <summary>
		/// Removes a screen and its tab.
		/// </summary>
		private void RemoveScreen(string name)
		{
			Editor editor = ScreenOf(name);
			if (editor != null)
			{
				if (shownTab == name)
				{
					editor.BecomeInactive("");
					UnmergeMenus(editor);
					shownTab = "";
				}
				screens.Remove(name);
				pnlMain.Controls.Remove(editor);
				obHeaderStrip.RemoveTab(name);
			}
		}

		/// <summary>
		/// Save, Close Job and Print serve an open job (Close Job also the job type selection);
		/// the job's language options and undo show while a job is open.
		/// </summary>
		private void UpdateJobMenus()
		{
			bool jobOpen = openJob != null;
			mnuFileSave.Enabled = jobOpen;
			mnuIconSave.Enabled = jobOpen;
			mnuFilePrint.Enabled = jobOpen;
			mnuIconPrint.Enabled = jobOpen;
			mnuFileCloseJob.Enabled = jobOpen || ScreenOf(JobTypeTabName) != null;
			mnuExtrasJobLanguageOptions.Visible = jobOpen;
		}

		/// <summary>
		/// Offers the languages of the open job's editors; the one chosen becomes their language.
		/// </summary>
		private void ChooseJobLanguage()
		{
			ContextMenuStrip languages = new ContextMenuStrip();
			foreach (Editor editor in jobEditors)
			{
				ICollection<string> editorLanguages = editor.GetValidLanguagesForEditor();
				if (editorLanguages != null)
				{
					foreach (string language in editorLanguages)
					{
						if (!languages.Items.ContainsKey(language))
						{
							ToolStripMenuItem item = new ToolStripMenuItem(language);
							item.Name = language;
							item.Checked = language == editor.Language;
							item.Click += new EventHandler(jobLanguage_Click);
							languages.Items.Add(item);
						}
					}
				}
			}
			languages.Show(Cursor.Position);
		}

		/// <summary>
		/// Runs the update plug-ins (PlugIns\ApplicationUpdates of the program folder below the
		/// root) whose databases need an update, and reports what they did.
		/// </summary>
		private void UpdateApplications()
		{
			ApplicationSettings settings = new ApplicationSettings(Assembly.GetExecutingAssembly().GetName());
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabasePasswordEncrypted = settings.GetMachineSetting("SQLPassword");
			ApplicationUpdatePluginHandler handler = new ApplicationUpdatePluginHandler(settings.GetMachineSetting("SQLServer"),
				settings.GetMachineSetting("SQLLogin"), connection.DatabasePasswordPlain);
			ReadOnlyCollection<IApplicationUpdatePlugin> plugins = handler.CollectPluginsRequiringUpdate(RootPath);
			StringBuilder report = new StringBuilder();
			if (plugins != null)
			{
				foreach (IApplicationUpdatePlugin plugin in plugins)
				{
					if (plugin.IsUpdateRequired() == ApplicationUpdateStatus.UpdateNeeded)
					{
						report.AppendLine(plugin.PluginName + ": " + (plugin.PerformUpdate() ? "updated" : "update failed"));
					}
				}
			}
			if (report.Length == 0)
			{
				report.Append(plugins == null ? "No application update is installed." : "The applications are up to date.");
			}
			MessageBox.Show(this, report.ToString(), mnuHelpUpdate.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region host events
		private void patientDetails_NewJobSelected(object sender, PatientSelectedEventArgs e)
		{
			if (CloseOpenJob())
			{
				e.DlgResult = DialogResult.OK;
			}
		}

		private void patientDetails_JobSelected(object sender, JobSelectedEventArgs e)
		{
			if (!CloseOpenJob() || !OpenStoredJob(e.Job, (DataBlob)e.JobBlob, e.OfferJobContentModification))
			{
				e.DlgResult = DialogResult.Cancel;
				if (openJob == null)
				{
					// The patients screen offers new jobs again.
					patientDetails.CloseJob();
				}
			}
		}

		/// <summary>
		/// The patients screen's new job asks for the job type selection.
		/// </summary>
		private void patientDetails_TabSwitchRequested(object sender, TabSwitchRequestedEventArgs e)
		{
			if (e.TargetTabName == JobTypeTabName)
			{
				ShowJobTypeSelection();
			}
		}

		private void patientDetails_CheckJobLoadedInfo(object sender, CheckJobLoadedInfoEventArgs e)
		{
			IJobIndex job = e.Job as IJobIndex;
			e.JobLoaded = openJob != null && job != null && job.JobID >= 0 && job.JobID == openJob.JobID;
		}

		/// <summary>
		/// A new job of the confirmed configuration: the patients screen's new job (or a job of
		/// the selected company) with its head data in a new blob.
		/// </summary>
		private void jobTypeSelection_JobTypeConfigurationConfirmed(object sender, JobTypeConfigurationSelectedEventArgs e)
		{
			DataBlob blob = new DataBlob();
			blob.NewJob = true;
			IJobIndex job = alveRix.JobNew();
			string jobType = e.SelectedConfiguration.JobTypeDefinition.ID;
			if (patientDetails != null)
			{
				if (patientDetails.CurrentJob != null)
				{
					patientDetails.CurrentJob.JobType = jobType;
				}
				patientDetails.FillHeadDataForJob(patientDetails.CurrentJob, blob, jobType);
				job = patientDetails.CurrentJob;
			}
			job.JobType = jobType;
			OpenJob(job, blob, e.SelectedConfiguration);
		}

		private void jobScreen_TabChanging(object sender, string currentTabName, string newTabName, ref bool cancel)
		{
			Editor leaving = ScreenOf(currentTabName);
			if (!cancel && leaving != null && jobEditors.Contains(leaving))
			{
				leaving.ControlValuesToJobData();
			}
		}

		private void jobScreen_TabChanged(object sender, string tabName)
		{
			Editor entering = ScreenOf(tabName);
			if (entering != null && jobEditors.Contains(entering))
			{
				entering.JobDataToControlValues();
			}
		}

		private SuccessFlags editor_SaveMyData(object sender, SaveMyDataEventArgs e)
		{
			return SaveJob() ? SuccessFlags.sfSuccessful : SuccessFlags.sfUnsuccessful;
		}

		private void editor_RequestCloseJob(object sender, System.ComponentModel.CancelEventArgs e)
		{
			BeginInvoke(new MethodInvoker(CloseJob));
		}

		private void editor_EditorAvailabilityChanged(object sender, EventArgs e)
		{
			Editor editor = (Editor)sender;
			if (editor.EditorTabVisible && ScreenOf(editor.MyName) == null)
			{
				AddScreen(editor.MyName, editor.MyDisplayName, editor);
			}
			else if (!editor.EditorTabVisible)
			{
				RemoveScreen(editor.MyName);
			}
		}

		private void editor_LibraryValueSetQueryOfType(object sender, LibraryValueSetQueryEventArgs e)
		{
			alveRix.LibraryValueSetQueryOfType(e);
		}

		private void editor_LibraryValueSetSaveRequired(object sender, LibraryValueSetQueryEventArgs e)
		{
			alveRix.LibraryValueSetSaveRequired(e);
		}

		private void editor_LibraryValueSetLoadRequired(object sender, LibraryValueSetQueryEventArgs e)
		{
			alveRix.LibraryValueSetLoadRequired(e);
		}

		private void editor_LibraryValueSetDeletionRequired(object sender, LibraryValueSetQueryEventArgs e)
		{
			alveRix.LibraryValueSetDeletionRequired(e);
		}

		private void mnuEditUndo_Click(object sender, EventArgs e)
		{
			jobCommands.Undo();
		}

		private void mnuEditRedo_Click(object sender, EventArgs e)
		{
			jobCommands.Redo();
		}

		private void jobLanguage_Click(object sender, EventArgs e)
		{
			foreach (Editor editor in jobEditors)
			{
				editor.Language = ((ToolStripItem)sender).Text;
			}
		}
		#endregion
	}
}
