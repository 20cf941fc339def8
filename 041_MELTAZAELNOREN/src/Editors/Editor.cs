/*
 * Supplies the shared plumbing for job editor controls through virtual hooks that the host calls
 * over an editor's life. SetDataBlob attaches the shared job data and restores the saved
 * activation and validity status. Initialise loads a translator and translates the UI,
 * JobDataToControlValues and ControlValuesToJobData move values between the data and the controls,
 * and PrepareForSave writes the status back. Every value is read and written through the blob
 * under the editor's MyName, and change notifications from other editors set a flag that
 * JobDataValid checks. Static helpers flatten, merge, remove and tidy menu trees, so each editor's
 * menus can be combined into the host's menu bar and later taken out again by owner name.
 */
using System;
using OBData = MELTAZA.ELNOREN.Data;
using OBForms = MELTAZA.ELNOREN.Forms;
using ValidStatus = MELTAZA.ELNOREN.Forms.ValidStatus;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Drawing;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Tools.Undo;
using MELTAZA.ELNOREN.Printing;
using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Editors
{
    // Editor is the base class for all job editors.  The base class is a user control.
    // Common functions that may need to be overridden are
    //    SetDataBlob
    //    Initialise
    //    JobDataValid
    //    ControlValuesToJobData
    //    JobDataToControlValues
    //    GetPrintableReportDetails
    //    PreparePrintableReport

	[ LoadableEditor( false ) ]
	public class Editor : UserControl, IEditor
	{
		#region Constants

		/// <summary>
		/// Package group under which each status value below is stored. The package name is the
		/// editor's MyName, so each editor keeps its own status entries inside the job.
		/// </summary>
		private const string EDITORSTATUS = "EditorStatus";
		/// <summary>
		/// Key that SetDataBlob reads as the first fallback for the validity status.
		/// MostRecentJobValidityStatus also reads it.
		/// </summary>
		private const string LASTJMIVATIASTATUS = "PreviousEditorStatus";
		/// <summary>
		/// Key that holds the validity status PrepareForSave writes as an int. SetDataBlob reads it
		/// after LASTJMIVATIASTATUS, so a stored current status overrides the previous one.
		/// </summary>
		private const string CURRENTJMIVATIASTATUS = "CurrentEditorStatus";
		/// <summary>
		/// Key that persists hasBeenActivated. An editor opened in an earlier session therefore
		/// still reports HasBeenActivated after the job is reloaded.
		/// </summary>
		private const string EDITORACTIVATIONSTATUS = "EditorActivationStatus";

        #endregion

        #region Fields

        private OBData.IDataAccessible myDataBlob;
        /// <summary>
        /// Set by myDataBlob_JobDataChanged when another editor changes InPlay or Historical data.
        /// RefreshJobLogic clears it in the base class, and JobDataValid reports Invalid if it is
        /// still set after that call.
        /// </summary>
        private bool requiresUpdate;
        private string langID;
        private string countryID;
        private string obRootPath;
        private bool isInitialised;
        protected ContextMenu negotiateContainerMenu;
        private bool isActive;
        /// <summary>
        /// Becomes true on the first call to BecomeActive(string) and is never reset in this class.
        /// It is saved and restored through the EDITORACTIVATIONSTATUS key.
        /// </summary>
        private bool hasBeenActivated;
        private CommandManager cmdManager;
        private string executionPath;
        private OBData.IOBTranslation translator;
        private ApplicationSettings appSettings;
        private bool dbUseSQLServerSecurity;
        private bool generateThumbnailImages;
        private IContainer components;
        private Image thumbnailImage;
        private ContextMenuStrip editorMenu;
        private MenuItem mnuLegacyWarning;
        protected TranslationExtender translationExtender;
        /// <summary>
        /// Every menu ever assigned to EditorMenu, in assignment order. GetRequiredMenus walks all
        /// of them, not just the latest one.
        /// </summary>
        private List<ContextMenuStrip> cumulativeEditorMenus;
        private IApplicationSettings commonAppSettings;
        private OBForms.FrmControlModalDialog dlgTabModalWarning;
        private bool requiredJobDataAvailable;
        /// <summary>
        /// True while the warning dialog on screen was opened by ShowFirstQueuedTabModalWarning.
        /// This lets a later call close that dialog once the queue is empty, without touching
        /// dialogs opened by other code.
        /// </summary>
        private bool shownWarningIsAutomatic;
        /// <summary>
        /// Restored from the job in SetDataBlob and written back in PrepareForSave. It stays
        /// Unspecified until a stored value or a subclass sets it.
        /// </summary>
        private ValidStatus currentValidityStatus = ValidStatus.Unspecified;
        /// <summary>
        /// Warnings waiting to be shown when the editor is activated. Only the first entry is
        /// displayed, and entries stay in the list until ClearTabModalWarningQueue empties it.
        /// </summary>
        private readonly List<TabModalWarning> queuedTabModalWarnings = new List<TabModalWarning>();
        private string currentStatusMessage = string.Empty;

        #endregion

        #region Events

        /// <summary>
        /// Each On... method below raises its matching event only after checking that a handler is
        /// attached. The first three events are virtual, so a subclass can override their
        /// accessors.
        /// </summary>
        public virtual event StatusStringUpdateEventHandler UpdateStatusString;
        public virtual event SaveMyDataEventHandler SaveMyData;
        public virtual event TabSwitchRequestedEventHandler TabSwitchRequested;
        public event PrintMyDataEventHandler PrintMyData;
        public event EmailReplyRequestEventHandler EmailReplyRequest;
        public event OrderSummaryRequestedEventHandler OrderSummaryRequested;
        public event ProgressEventHandler LoadingProgress;
        public event CancelEventHandler RequestCloseJob;
        public event CancelEventHandler RequestCloseJobImmediately;
        public event EventHandler<ContextHelpRequestEventArgs> ContextHelpRequest;
        public event EventHandler EditorAvailabilityChanged;
        public event EventHandler<OBData.LibraryValueSetQueryEventArgs> LibraryValueSetQueryOfType;
        public event EventHandler<OBData.LibraryValueSetQueryEventArgs> LibraryValueSetSaveRequired;
        public event EventHandler<OBData.LibraryValueSetQueryEventArgs> LibraryValueSetLoadRequired;
        public event EventHandler<OBData.LibraryValueSetQueryEventArgs> LibraryValueSetDeletionRequired;
        public event EventHandler<ValidityStatusChangedEventArgs> ValidityStatusChanged;
        public event EventHandler<ValidityStatusRequestedEventArgs> ValidityStatusRequested;
        public event EventHandler<OverallValidityStatusRequestedEventArgs> OverallValidityStatusRequested;

        #endregion

        #region Construction

        /// <summary>
        /// Defaults the execution path to the folder of the running executable.
        /// InitialiseTranslator later combines this path with TextDBFilename to find the text
        /// database.
        /// </summary>
        public Editor()
            : this(Path.GetDirectoryName(Application.ExecutablePath))
        {
        }

        /// <summary>
        /// Both settings stores are opened only when not in design mode. Both are keyed by the
        /// assembly of the runtime type, so a subclass in its own assembly gets its own settings.
        /// The second store reads CommonSettings.config, which holds values shared across editors.
        /// </summary>
        public Editor(string executionPath)
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                appSettings = new ApplicationSettings(Assembly.GetAssembly(this.GetType()).GetName());
                commonAppSettings = new ApplicationSettings(Assembly.GetAssembly(this.GetType()).GetName(), "CommonSettings.config");
                obRootPath = string.Empty;
                langID = string.Empty;
                this.executionPath = executionPath;
                countryID = string.Empty;
                // The default server name is this computer's name followed by the SQLEXPRESS
                // instance, for example MYPC\SQLEXPRESS. SetDatabaseDefaults may replace it later.
                dbDefaultServerName = SystemInformation.ComputerName + "\\SQLEXPRESS";
            }
        }

        #endregion

        /// <summary>
        /// Call this before any use of GetJobValue or SetJobValue, since those methods dereference
        /// the blob directly. Job and state notifications go to the same two handlers, so the
        /// update flag reacts to either kind of data. Validity is restored in two steps. First the
        /// previous status is read with Unspecified as its default. Then the current status is read
        /// with that result as its default, so a stored current value wins and the previous one is
        /// used only when the current is missing.
        /// </summary>
        public virtual bool SetDataBlob(OBData.IDataAccessible whichDataBlob)
        {
            myDataBlob = whichDataBlob;
            myDataBlob.JobDataChanged += new OBData.DataChangedEventHandler(myDataBlob_JobDataChanged);
            MyDataBlob.JobDataChangeProposed += new OBData.DataChangedEventHandler(myDataBlob_JobDataChangeProposed);
            MyDataBlob.StateDataChanged += new OBData.DataChangedEventHandler(myDataBlob_JobDataChanged);
            MyDataBlob.StateDataChangeProposed += new OBData.DataChangedEventHandler(myDataBlob_JobDataChangeProposed);

            hasBeenActivated = (bool)GetJobValue(EDITORACTIVATIONSTATUS, false, EDITORSTATUS, MyName);
            currentValidityStatus = (ValidStatus)GetJobValue(LASTJMIVATIASTATUS, ValidStatus.Unspecified, EDITORSTATUS, MyName);
            currentValidityStatus = (ValidStatus)GetJobValue(CURRENTJMIVATIASTATUS, currentValidityStatus, EDITORSTATUS, MyName);

            return true;
        }

        public virtual void PrepareForVisibility()
        {
        }

        /// <summary>
        /// CompleteJobInitialisation calls this only when the attached blob reports a new job.
        /// </summary>
        protected virtual void PrefillHistoricalValues()
        {
        }

        /// <summary>
        /// The UI is translated between BatchTranslationBegin and BatchTranslationEnd, so the
        /// translator's connection stays open for the whole TranslateUI pass. IsInitialised becomes
        /// true only here. From then on, changing Language repeats the same sequence.
        /// </summary>
        public virtual bool Initialise()
        {
            InitialiseTranslator();
            BatchTranslationBegin();
            TranslateUI();
            BatchTranslationEnd();

            isInitialised = true;
            return isInitialised;
        }

        /// <summary>
        /// Returns null rather than an empty list when no translator could be loaded or it reports
        /// no languages, so callers must check for null. The call also initialises the translator,
        /// which can show the missing-database message box.
        /// </summary>
        public virtual ICollection<string> GetValidLanguagesForEditor()
        {
            List<string> languages = null;

            InitialiseTranslator();
            if (Translator != null)
            {
                string[] available = Translator.getAvailableLanguages();
                if (available != null && available.Length > 0)
                {
                    languages = new List<string>(available);
                }
            }

            return languages;
        }

        public virtual ValidStatus ControlValuesValid(OBForms.IInvalidElementCollection controls)
        {
            return ValidStatus.VALID;
        }

        protected virtual ValidStatus LocalJobDataValid(OBForms.IInvalidElementCollection controls)
        {
            return ValidStatus.VALID;
        }

        /// <summary>
        /// RefreshJobLogic runs first so a subclass can recompute derived values and clear
        /// RequiresUpdate. If the flag is still set afterwards, the result is Invalid and the local
        /// check is skipped. Otherwise any non-VALID result from LocalJobDataValid replaces VALID,
        /// so, for example, Incomplete from the local check is returned unchanged.
        /// </summary>
        public virtual ValidStatus JobDataValid(OBForms.IInvalidElementCollection controls)
        {
            ValidStatus status = ValidStatus.VALID;

            RefreshJobLogic();
            if (requiresUpdate)
            {
                status = ValidStatus.Invalid;
            }

            if (status != ValidStatus.Invalid)
            {
                ValidStatus localStatus = LocalJobDataValid(controls);
                if (localStatus != ValidStatus.VALID)
                {
                    status = localStatus;
                }
            }

            return status;
        }

        /// <summary>
        /// Returns an empty typed array rather than null, so callers can iterate the result without
        /// a check. Subclasses supply their own report entries.
        /// </summary>
        public virtual PrintableReportDetails[] GetPrintableReportDetails()
        {
            ArrayList reports = new ArrayList();
            return (PrintableReportDetails[])reports.ToArray(typeof(PrintableReportDetails));
        }

        public virtual bool PreparePrintableReport(PrintableReportDetails reportDetails)
        {
            return true;
        }

        public virtual bool PreparePrintableReportForOrder()
        {
            return true;
        }

        /// <summary>
        /// Only the editor's own settings store is written here. Changes made through the common
        /// store are not written by this method.
        /// </summary>
        public virtual bool PrepareForClose()
        {
            if (AppSettings != null)
            {
                AppSettings.WriteSettings();
            }

            return true;
        }

        /// <summary>
        /// Both values go to the Cumulative category under the editor's status package.
        /// myDataBlob_JobDataChanged ignores Cumulative changes, so saving status never marks other
        /// editors as needing an update.
        /// </summary>
        public virtual void PrepareForSave()
        {
            SetJobValue(CURRENTJMIVATIASTATUS, (int)CurrentValidityStatus, OBData.Category.Cumulative, EDITORSTATUS, MyName);
            SetJobValue(EDITORACTIVATIONSTATUS, hasBeenActivated, OBData.Category.Cumulative, EDITORSTATUS, MyName);
        }

        public virtual bool CheckSaveAllowed()
        {
            return true;
        }

        #region Properties
        protected ApplicationSettings AppSettings
        {
            get { return appSettings; }
        }

        public bool GenerateThumbnailImages
        {
            get { return generateThumbnailImages; }
            set { generateThumbnailImages = value; }
        }

        public Image Thumbnail
        {
            get { return thumbnailImage; }
            set { thumbnailImage = value; }
        }

        /// <summary>
        /// Reads are layered. The caller's default is handed to the common store, and whatever that
        /// returns becomes the default given to the editor's own store, so the editor's store is
        /// consulted last. A null store is skipped, and with both stores null the caller's default
        /// comes back unchanged.
        /// </summary>
        protected string GetMachineSetting(string setting, string defaultValue)
        {
            string val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.GetMachineSetting(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.GetMachineSetting(setting, val);
            }

            return val;
        }

        /// <summary>
        /// The typed machine-setting readers follow the same common-then-editor order as
        /// GetMachineSetting and differ only in which typed store method they call.
        /// </summary>
        protected bool GetMachineSettingBoolean(string setting, bool defaultValue)
        {
            bool val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.getMachineSettingBoolean(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.getMachineSettingBoolean(setting, val);
            }

            return val;
        }

        protected int GetMachineSettingInt(string setting, int defaultValue)
        {
            int val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.getMachineSettingInt(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.getMachineSettingInt(setting, val);
            }

            return val;
        }

        protected double GetMachineSettingDouble(string setting, double defaultValue)
        {
            double val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.getMachineSettingDouble(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.getMachineSettingDouble(setting, val);
            }

            return val;
        }

        protected float GetMachineSettingFloat(string setting, float defaultValue)
        {
            float val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.getMachineSettingFloat(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.getMachineSettingFloat(setting, val);
            }

            return val;
        }

        protected long GetMachineSettingLong(string setting, long defaultValue)
        {
            long val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.getMachineSettingLong(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.getMachineSettingLong(setting, val);
            }

            return val;
        }

        /// <summary>
        /// Per-user counterpart of GetMachineSetting with the same layering. The typed variants
        /// below repeat that order.
        /// </summary>
        protected string GetUserSetting(string setting, string defaultValue)
        {
            string val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.GetUserSetting(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.GetUserSetting(setting, val);
            }

            return val;
        }

        protected bool GetUserSettingBoolean(string setting, bool defaultValue)
        {
            bool val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.GetUserSettingBool(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.GetUserSettingBool(setting, val);
            }

            return val;
        }

        protected int GetUserSettingInt(string setting, int defaultValue)
        {
            int val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.GetUserSettingInt(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.GetUserSettingInt(setting, val);
            }

            return val;
        }

        protected double GetUserSettingDouble(string setting, double defaultValue)
        {
            double val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.GetUserSettingDouble(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.GetUserSettingDouble(setting, val);
            }

            return val;
        }

        protected float GetUserSettingFloat(string setting, float defaultValue)
        {
            float val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.GetUserSettingFloat(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.GetUserSettingFloat(setting, val);
            }

            return val;
        }

        protected long GetUserSettingLong(string setting, long defaultValue)
        {
            long val = defaultValue;

            if (CommonAppSettings != null)
            {
                val = CommonAppSettings.GetUserSettingLong(setting, val);
            }

            if (AppSettings != null)
            {
                val = AppSettings.GetUserSettingLong(setting, val);
            }

            return val;
        }

        /// <summary>
        /// Writes go to exactly one store chosen by the flag, never both. The result is false when
        /// the chosen store is null; otherwise it is whatever that store reports.
        /// </summary>
        protected bool SetUserSetting(string setting, string val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetUserSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetUserSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetUserSetting(string setting, long val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetUserSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetUserSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetUserSetting(string setting, int val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetUserSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetUserSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetUserSetting(string setting, double val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetUserSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetUserSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetUserSetting(string setting, bool val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetUserSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetUserSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetUserSetting(string setting, float val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetUserSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetUserSetting(setting, val);
                }
            }

            return isCommitted;
        }

        /// <summary>
        /// Machine-level counterpart of SetUserSetting. It makes the same single-store choice and
        /// returns false when the chosen store is missing.
        /// </summary>
        protected bool SetMachineSetting(string setting, string val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetMachineSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetMachineSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetMachineSetting(string setting, long val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetMachineSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetMachineSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetMachineSetting(string setting, int val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetMachineSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetMachineSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetMachineSetting(string setting, double val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetMachineSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetMachineSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetMachineSetting(string setting, bool val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetMachineSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetMachineSetting(setting, val);
                }
            }

            return isCommitted;
        }

        protected bool SetMachineSetting(string setting, float val, bool useCommonApplicationSettings)
        {
            bool isCommitted = false;

            if (useCommonApplicationSettings)
            {
                if (CommonAppSettings != null)
                {
                    isCommitted = CommonAppSettings.SetMachineSetting(setting, val);
                }
            }
            else
            {
                if (AppSettings != null)
                {
                    isCommitted = AppSettings.SetMachineSetting(setting, val);
                }
            }

            return isCommitted;
        }

        #endregion

        #region IEditor Interface

        public virtual void BlobDataRefreshed()
        {
        }

        /// <summary>
        /// Lists the items of every menu assigned to EditorMenu, in assignment order, followed by
        /// the items of negotiateContainerMenu. As built, negotiateContainerMenu holds the hidden
        /// mnuLegacyWarning item. Each tree is flattened parent-first, so a parent always comes
        /// before its children.
        /// </summary>
        public virtual ArrayList GetRequiredMenus()
        {
            ArrayList retVal = new ArrayList();

            if (cumulativeEditorMenus != null) {
                foreach(ContextMenuStrip menu in cumulativeEditorMenus) {
                    retVal.AddRange(GetRequiredMenus(menu, null));
                }
            }

            retVal.AddRange(GetRequiredMenus(negotiateContainerMenu, null));

            return retVal;
        }

        /// <summary>
        /// Walks a legacy menu depth-first, adding each item before its children and passing the
        /// same list through the recursion. Unlike the ContextMenuStrip overload, rootMenu must not
        /// be null.
        /// </summary>
        protected virtual ArrayList GetRequiredMenus(Menu rootMenu, ArrayList appendArray)
        {
            ArrayList retVal;
            if (appendArray == null)
            {
                retVal = new ArrayList();
            }
            else
            {
                retVal = appendArray;
            }

            foreach (MenuItem menu in rootMenu.MenuItems)
            {
                retVal.Add(menu);
                if (menu.IsParent)
                {
                    retVal = GetRequiredMenus(menu, retVal);
                }
            }

            return retVal;
        }

        /// <summary>
        /// A null strip adds nothing, which covers a null assigned to EditorMenu. Only
        /// ToolStripMenuItem entries with drop-down items are descended into; separators and other
        /// item types are added but not expanded.
        /// </summary>
        protected virtual ArrayList GetRequiredMenus(ContextMenuStrip rootMenu, ArrayList appendArray)
        {
            ArrayList retVal;
            if (appendArray == null)
            {
                retVal = new ArrayList();
            }
            else
            {
                retVal = appendArray;
            }

            if (rootMenu != null) {
                foreach (ToolStripItem menu in rootMenu.Items)
                {
                    retVal.Add(menu);
                    if(menu is ToolStripMenuItem && ( (ToolStripMenuItem)menu).HasDropDownItems)
                    {
                        retVal = GetRequiredMenus((ToolStripMenuItem)menu, retVal);
                    }
                }
            }

            return retVal;
        }


        /// <summary>
        /// Recursive step for strip menus: appends each drop-down item, then that item's own
        /// drop-down items, to the shared list.
        /// </summary>
        protected virtual ArrayList GetRequiredMenus(ToolStripMenuItem rootMenu, ArrayList appendArray)
        {
            ArrayList retVal;
            if (appendArray == null)
            {
                retVal = new ArrayList();
            }
            else
            {
                retVal = appendArray;
            }

            foreach (ToolStripItem menu in rootMenu.DropDownItems)
            {
                retVal.Add(menu);
                if(menu is ToolStripMenuItem && ( (ToolStripMenuItem)menu).HasDropDownItems)
                {
                    retVal = GetRequiredMenus((ToolStripMenuItem)menu, retVal);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Database connection defaults. The constructor replaces the server name when not in
        /// design mode, and only SetDatabaseDefaults sets the user name and password.
        /// </summary>
        private string dbDefaultServerName = "";
        private string dbDefaultUserName = "";
        private string dbDefaultUserPassword ="";



        /// <summary>
        /// Creates the translator only once. When none exists, the database path is ExecutionPath
        /// combined with TextDBFilename. If either is empty, no translator is made, which is the
        /// case in this class because TextDBFilename returns an empty string. Once a translator
        /// exists, later calls only switch its language. A missing database file shows a blocking
        /// message box and leaves Translator null, so the box appears again on each later call.
        /// </summary>
        protected virtual void InitialiseTranslator()
        {
            const string DEFAULT_LANGUAGE = "English";

            string languageReference = DEFAULT_LANGUAGE;
            string translationDBPath = "";

            // get machine setting for debugging
            bool showSummary = CommonAppSettings.getMachineSettingBoolean("ShowDebugTranslationTooltips", false);
            // The editor's own setting is read with the common setting as its fallback.
            showSummary = AppSettings.getMachineSettingBoolean("ShowDebugTranslationTooltips", showSummary);

            translationExtender.SummaryTooltipsEnabled = showSummary;

            // A null or empty Language falls back to English, so the translator is never asked for
            // a blank language.
            if (Language != null && Language.Length > 0)
            {
                languageReference = Language;
            }

            if (Translator == null)
            {
                if (ExecutionPath != null && ExecutionPath.Length > 0)
                {
                    if (TextDBFilename != null && TextDBFilename.Length > 0)
                    {
                        translationDBPath = Path.Combine(ExecutionPath, TextDBFilename);
                    }
                }

                if (translationDBPath.Length > 0)
                {
                    if (File.Exists(translationDBPath))
                    {
                        Translator = new Data.OBTranslation(translationDBPath, languageReference, TextDBXML);
                    }
                    else
                    {
                        MessageBox.Show("Translation database not found: " + translationDBPath, "Text database missing", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            else
            {
                Translator.CurrentLanguage = languageReference;
            }
        }

        /// <summary>
        /// Without a translator the id is returned as a marker string, for example 1042 gives
        /// #1042, so untranslated text still shows which entry it came from.
        /// </summary>
        protected virtual string GetTranslation(long id)
        {
            if (Translator != null)
            {
                return Translator.GetTranslation(id);
            }
            else
            {
                return "#" + id;
            }

        }

        /// <summary>
        /// The id is narrowed to int for the translator call. Without a translator both parts are
        /// shown, so id 12 with the default Save gives #12: Save.
        /// </summary>
        protected virtual string GetTranslation(long id, string defaultValue)
        {
            string translation = string.Empty;

            if (Translator != null)
            {
                translation = Translator.GetTranslation((int)id, defaultValue);
            }
            else
            {
                translation = "#" + id + ": " + defaultValue;
            }

            return translation;
        }

        /// <summary>
        /// Opens the translator connection for a batch and should be paired with
        /// BatchTranslationEnd. Both methods do nothing when no translator exists.
        /// </summary>
        protected void BatchTranslationBegin()
        {
            if (Translator != null)
            {
                Translator.OpenConnection();
            }
        }

        protected void BatchTranslationEnd()
        {
            if (Translator != null)
            {
                Translator.CloseConnection();
            }
        }

        /// <summary>
        /// Hands the current translator, which may be null, to the extender before asking it to
        /// translate every registered control.
        /// </summary>
        protected virtual void TranslateUI()
        {
            translationExtender.Translator = Translator;
            translationExtender.TranslateAll();
        }

        /// <summary>
        /// The job overloads all lead to the six-argument form. Their defaults are the InPlay
        /// category, no preservation of existing values, and empty package group and package names.
        /// </summary>
        protected virtual bool SetJobValue(string key, object value)
        {
            return SetJobValue(key, value, OBData.Category.InPlay);
        }

        protected virtual bool SetJobValue(string key, object value, OBData.Category cat)
        {
			return SetJobValue(key, value, cat, false);
		}

		protected virtual bool SetJobValue(string key, object value, OBData.Category cat, string packageGroupName, string packageName)
		{
			return SetJobValue(key, value, cat, false, packageGroupName, packageName);
        }

        protected virtual bool SetJobValue(string key, object value, OBData.Category cat, bool keepExistingValues)
        {
            return SetJobValue(key, value, cat, keepExistingValues, "", "");
        }

        /// <summary>
        /// With keepExistingValues set, an existing key makes the call return true without touching
        /// the stored value, because the short-circuit runs SetJobValue only for a missing key.
        /// Every write is tagged with MyName, which is how myDataBlob_JobDataChanged in each editor
        /// recognises its own changes.
        /// </summary>
        protected virtual bool SetJobValue(string key, object value, OBData.Category cat, bool keepExistingValues, string packageGroupName, string packageName)
        {
            if (keepExistingValues)
            {
                return myDataBlob.JobValueExists(key) ||
                    myDataBlob.SetJobValue(key, value, cat, MyName, packageGroupName, packageName);
            }
            else
            {
                return myDataBlob.SetJobValue(key, value, cat, MyName, packageGroupName, packageName);
            }
        }

        /// <summary>
        /// State values default to the Cumulative category, unlike job values, which default to
        /// InPlay.
        /// </summary>
        protected virtual bool SetStateValue(string key, object value)
        {
            return SetStateValue(key, value, OBData.Category.Cumulative);
        }

        protected virtual bool SetStateValue(string key, object value, OBData.Category cat)
        {
            return SetStateValue(key, value, cat, false);
        }

        /// <summary>
        /// Uses the same keep-existing short-circuit as SetJobValue: an existing state key makes
        /// the call return true without writing.
        /// </summary>
        protected virtual bool SetStateValue(string key, object value, OBData.Category cat, bool keepExistingValues)
        {
            if (keepExistingValues)
            {
                return myDataBlob.StateValueExists(key) ||
                    myDataBlob.SetStateValue(key, value, cat, MyName);
            }
            else
            {
                return myDataBlob.SetStateValue(key, value, cat, MyName);
            }
        }

        /// <summary>
        /// Pads the order number with leading zeros to six characters, so 42 becomes 000042.
        /// Numbers of six digits or more are returned as they are, for example 1234567.
        /// </summary>
        protected virtual string FormattedOrderID(int orderID)
        {
            return orderID.ToString().PadLeft(6, '0');
        }

        /// <summary>
        /// Retrieve the ID of the curent order for this blob from state data.
        /// </summary>
        /// <returns>Returns the ID of the current order stored in State data, or of the most
        /// recent order if there is no order information in the state data.</returns>

        protected virtual int GetCurrentOrderID()
        {
            // -1 means there is no current order in state data. Any negative value triggers the
            // fallback to the most recent order, and -1 is returned when the blob has no orders
            // either. The stored value must be an int for the cast to succeed.
            int retVal = (int)GetStateValue("CurrentOrderID", -1);
            if (retVal < 0)
            {
                OBData.IDataBlobOrderSection lastOrder = MyDataBlob.GetMostRecentOrder();
                if (lastOrder != null)
                {
                    retVal = lastOrder.OrderID;
                }
            }

            return retVal;
        }

        protected virtual object GetJobValue(string key)
        {
            return myDataBlob.GetJobValue(key);
        }

        protected virtual object GetJobValue(string key, object defaultValue)
        {
            return myDataBlob.GetJobValue(key, defaultValue);
        }

        protected virtual object GetJobValue(string key, object defaultValue, string packageGroupName, string packageName)
        {
            return MyDataBlob.GetJobValue(key, defaultValue, packageGroupName, packageName);
        }

        protected virtual object GetStateValue(string key)
        {
            return myDataBlob.GetStateValue(key);
        }

        protected virtual object GetStateValue(string key, object defaultValue)
        {
            return myDataBlob.GetStateValue(key, defaultValue);
        }

		/// <summary>
		/// The base version only clears RequiresUpdate. An override should recompute whatever
		/// depends on other editors' data and clear the flag once that is done, because
		/// JobDataValid treats a flag still set afterwards as Invalid.
		/// </summary>
		protected virtual void RefreshJobLogic()
		{
            requiresUpdate = false;
		}

        protected OBData.IDataAccessible MyDataBlob
        {
            get { return myDataBlob; }
            set { myDataBlob = value; }
        }

        protected bool RequiresUpdate
        {
            get { return requiresUpdate; }
            set { requiresUpdate = value; }
        }


		/// <summary>
		/// With several handlers attached, the delegate call returns the last handler's result.
		/// sfSystemError is returned when no handler is attached, so an unhandled save can be told
		/// apart from a real outcome.
		/// </summary>
		protected virtual SuccessFlags OnSaveMyData(SaveData saveDataFlags)
		{
			if (SaveMyData != null)
			{
				return SaveMyData(this, new SaveMyDataEventArgs((OBData.IDataStorable)MyDataBlob, saveDataFlags));
			}

			return SuccessFlags.sfSystemError;
		}


		// CheckRequiredJobDataAvailable should be overridden for each editor.  It should
        //    test whether any values are available for use by the editor, depending on local logic.

        protected virtual bool CheckRequiredJobDataAvailable()
        {
            return true;
        }

        /// <summary>
        /// Holds the result of CheckRequiredJobDataAvailable from the last JobDataToControlValues
        /// call, not a live value.
        /// </summary>
        protected bool RequiredJobDataAvailableWhenArrivedAtTab
        {
            get { return requiredJobDataAvailable; }
            set { requiredJobDataAvailable = value; }
        }

        /// <summary>
        /// Passes the blob itself along with the requested printout type, and does nothing when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnPrintMyData(PrintoutType printoutType)
        {
            if (PrintMyData != null)
            {
                PrintMyData(this, new PrintJobEventArgs(MyDataBlob, printoutType));
            }
        }

		protected virtual void OnEmailReplyRequest(EmailReplyRequestEventArgs e)
		{
			if (EmailReplyRequest != null)
			{
				EmailReplyRequest(this, e);
			}
		}

		protected virtual SuccessFlags OnSaveMyData()
		{
			return SaveMyData(this, new SaveMyDataEventArgs((OBData.IDataStorable)MyDataBlob));
		}

		protected virtual void OnTabSwitchRequest(TabSwitchRequestedEventArgs e)
		{
			if (TabSwitchRequested != null)
			{
				TabSwitchRequested(this, e);
			}
		}

		protected virtual void OnStatusStringUpdate(string message)
		{
			if (UpdateStatusString != null)
			{
				UpdateStatusString(this, new StatusStringUpdateEventArgs(message));
			}
		}

		protected virtual void OnStatusStringUpdate(int panelNumber, string message)
		{
			if (UpdateStatusString != null)
			{
				UpdateStatusString(this, new StatusStringUpdateEventArgs(panelNumber, message));
			}
		}

		protected virtual void OnStatusStringUpdate(int panelNumber, string message, bool visible, StatusBarPanelAutoSize autosize)
		{
			if (UpdateStatusString != null)
			{
				UpdateStatusString(this, new StatusStringUpdateEventArgs(panelNumber, message, visible, autosize));
			}
		}

		protected virtual void OnContextHelpRequest(ContextHelpRequestEventArgs eventArgs)
		{
			if (ContextHelpRequest != null)
			{
				ContextHelpRequest(this, eventArgs);
			}
		}

		protected virtual void OnLibraryValueSetQueryOfType(OBData.LibraryValueSetQueryEventArgs eventArgs)
		{
			if (LibraryValueSetQueryOfType != null)
			{
				LibraryValueSetQueryOfType(this, eventArgs);
			}
		}

		protected virtual void OnLibraryValueSetSaveRequired(OBData.LibraryValueSetQueryEventArgs eventArgs)
		{
			if (LibraryValueSetSaveRequired != null)
			{
				LibraryValueSetSaveRequired(this, eventArgs);
			}
		}

		protected virtual void OnLibraryValueSetLoadRequired(OBData.LibraryValueSetQueryEventArgs eventArgs)
		{
			if (LibraryValueSetLoadRequired != null)
			{
				LibraryValueSetLoadRequired(this, eventArgs);
			}
		}

		protected virtual void OnLibraryValueSetDeletionRequired(OBData.LibraryValueSetQueryEventArgs eventArgs)
		{
			if (LibraryValueSetDeletionRequired != null)
			{
				LibraryValueSetDeletionRequired(this, eventArgs);
			}
		}

		protected virtual void OnValidityStatusChanged(ValidityStatusChangedEventArgs eventArgs)
		{
            if (ValidityStatusChanged != null)
            {
                ValidityStatusChanged(this, eventArgs);
            }
		}

		protected virtual void OnOverallValidityStatusRequested(OverallValidityStatusRequestedEventArgs eventArgs)
		{
			if (OverallValidityStatusRequested != null)
			{
				OverallValidityStatusRequested(this, eventArgs);
			}
		}

		protected virtual void OnValidityStatusRequested(ValidityStatusRequestedEventArgs eventArgs)
		{
			if (ValidityStatusRequested != null)
			{
				ValidityStatusRequested(this, eventArgs);
			}
		}

        /// <summary>
        /// Combines two statuses by severity. Invalid outranks IncompleteDataChange, which outranks
        /// Incomplete, and anything else gives VALID. For example, Incomplete with
        /// IncompleteDataChange gives IncompleteDataChange, and Unspecified with VALID gives VALID
        /// because Unspecified is not one of the ranked values.
        /// </summary>
        public static ValidStatus GetCombinedStatus(ValidStatus status1, ValidStatus status2)
        {
            if (status1 == ValidStatus.Invalid || status2 == ValidStatus.Invalid)
            {
                return ValidStatus.Invalid;
            }
            else if (status1 == ValidStatus.IncompleteDataChange || status2 == ValidStatus.IncompleteDataChange)
            {
                return ValidStatus.IncompleteDataChange;
            }
            else if (status1 == ValidStatus.Incomplete || status2 == ValidStatus.Incomplete)
            {
                return ValidStatus.Incomplete;
            }
            else
            {
                return ValidStatus.VALID;
            }
        }

		#endregion

        /// <summary>
        /// Builds one row of five columns. The first column is the editor's MyName, and the
        /// remaining columns are fixed literals in this class. The method is virtual, so a subclass
        /// can return its own values.
        /// </summary>
        public virtual string[,] GetDBInfo(string dsServer, string dsUsername, string dsPassword)
		{
			string[,] dbInfo = new string[1, 5];  // don't change row cardinality without changing Course Administrator
			dbInfo[0, 0] = MyName;
			dbInfo[0, 1] = "(local)\\sqlexpress";
			dbInfo[0, 2] = "LLProstheticsConfig";
			dbInfo[0, 3] = "0001.0047";
			dbInfo[0, 4] = "26/01/08";

			return dbInfo; 
		}

		/// <summary>
		/// The base version only captures a thumbnail, and only when GenerateThumbnailImages is
		/// set.
		/// </summary>
		public virtual bool ControlValuesToJobData()
		{
            if (GenerateThumbnailImages)
            {
                GenerateThumbnail();
            }

			return true;
		}

		/// <summary>
		/// The order matters. Job logic is refreshed first, warnings queued during an earlier load
		/// are discarded, subclass values needed by the check are set, and only then is the
		/// availability result stored in RequiredJobDataAvailableWhenArrivedAtTab. Warnings queued
		/// after this point are shown by the next BecomeActive.
		/// </summary>
		public virtual bool JobDataToControlValues()
		{
			RefreshJobLogic();           

            ClearTabModalWarningQueue();
            SetLocalValuesRequiredBeforeJobDataAvailabilityCheck();
            RequiredJobDataAvailableWhenArrivedAtTab = CheckRequiredJobDataAvailable();
            
            return true;
		}

        protected virtual void SetLocalValuesRequiredBeforeJobDataAvailabilityCheck()
        {
            // When availability is first checked, certain values may need to be set for
            // the job data availability check to work properly. Override this method to 
            // set them here.
        }

        /// <summary>
        /// Reports the control's current size rather than a fixed design size, so the value changes
        /// when the host resizes the editor.
        /// </summary>
        public virtual int DesignHeight
        {
            get { return this.Size.Height; }
        }

        public virtual int MinWidth
        {
            get { return 0; }
        }

        public virtual int EmailStatus
        {
			get { return (int)OBData.EmailStatuses.esNotStarted; }
        }

        public virtual bool EditorTabVisible
        {
            get { return true; }
        }

        public virtual bool EditorTabEnabled
        {
            get { return true; }
        }

        public virtual bool IsInitialised
        {
            get { return isInitialised; }
        }

        public virtual void ShowEditor()
        {

        }

        public virtual int MinHeight
        {
            get { return 0; }
        }

        public virtual int DesignWidth
        {
            get { return this.Size.Width; }
        }

        /// <summary>
        /// Identifies the editor in the job data. It tags each write, names the status package and
        /// lets the change handler ignore the editor's own writes, so two editors sharing a name
        /// would ignore each other's changes.
        /// </summary>
        public virtual string MyName
        {
            get { return "BaseEditor"; }
        }

        public virtual string MyDisplayName
        {
            get { return MyName; }
        }

        /// <summary>
        /// Validation status of most recent data input by the operator
        /// </summary>
        public ValidStatus CurrentValidityStatus
        {
            get { return currentValidityStatus; }
            // Assigning a new value raises no ValidityStatusChanged event. Code that needs the
            // container informed must call OnValidityStatusChanged itself.
            set
            {
                if (currentValidityStatus != value)
                {
                    currentValidityStatus = value;
                }
            }
        }

        public virtual string CurrentStatusMessage
        {
            get { return currentStatusMessage; }
            set { currentStatusMessage = value; }
        }

        /// <summary>
        /// Reads the LASTJMIVATIASTATUS entry from the job rather than the in-memory status. It
        /// returns Unspecified when no blob has been attached yet.
        /// </summary>
        public ValidStatus MostRecentJobValidityStatus
        {
            get
            {
                if (MyDataBlob != null)
                {
                    return (ValidStatus)GetJobValue(LASTJMIVATIASTATUS, ValidStatus.Unspecified, EDITORSTATUS, MyName);
                }
                else
                { return ValidStatus.Unspecified; }
            }
        }

        public virtual string DataVersion
        {
            get { return null; }
        }

        // CountryID and LangID

        public virtual string CountryID
        {
            get { return countryID; }
            set { countryID = value; }
        }

        /// <summary>
        /// Before Initialise, setting the language only stores it. Afterwards, it reloads or
        /// switches the translator and retranslates the whole UI in one batch.
        /// </summary>
        public virtual string Language
        {
            get { return langID; }
            set
            {
                langID = value;
                if (IsInitialised)
                {
                    InitialiseTranslator();
                    BatchTranslationBegin();
                    TranslateUI();
                    BatchTranslationEnd();
                }
            }
        }

        /// <summary>
        /// Sets the server name and clears DBUseSQLServerSecurity, leaving the stored user name and
        /// password as they were.
        /// </summary>
        public void SetDatabaseDefaults(string defaultServerName)
        {
            DBDefaultServerName = defaultServerName;
            DBUseSQLServerSecurity = false;
        }

        #region IEditor Members

        /// <summary>
        /// When settingsAreDefault is true, the passed values are ignored and fixed built-in
        /// credentials are applied with an empty server name, which keeps the current server.
        /// Otherwise the three given values go to the three-argument overload.
        /// </summary>
        public virtual void SetDatabaseDefaults(string defaultServerName, string userName, string userPassword, bool settingsAreDefault)
        {
            if (settingsAreDefault == true) //fixed details to save someone creating settings file in hs
            {
                string defaultUserName = "ZENSAREXUser";
                string defaultPassword = "<encrypted-password>";  //encrypted on disk so edtable if needed
                this.SetDatabaseDefaults("", defaultUserName, defaultPassword);
            }
            else
                this.SetDatabaseDefaults(defaultServerName, userName, userPassword);
        }

        /// <summary>
        /// Each part is applied separately. The server changes only for a non-empty name, and the
        /// user name is always replaced. The password is decrypted and replaced only when
        /// non-empty; otherwise the previous password stays. Server security is turned on only when
        /// both the user name and the password are non-empty. For example, ("", "ops", "") keeps
        /// the server and password, sets the user to ops and turns server security off.
        /// </summary>
        public virtual void SetDatabaseDefaults(string defaultServerName, string userName, string userPassword)
        {
            if (string.IsNullOrEmpty(defaultServerName) == false)
            {
                DBDefaultServerName = defaultServerName;
            }

            DBDefaultUserName = userName;
            if ((userPassword != null) && (userPassword != ""))
            {
                Crypto cp = new Crypto();
                DBDefaultUserPassword = cp.DecryptPwd(userPassword);
            }

            if (((userName != null) && (userName != "")) && ((userPassword != null) && (userPassword != "")))
            {
                DBUseSQLServerSecurity = true;
            }
            else
            {
                DBUseSQLServerSecurity = false;
            }
        }

        #endregion

        protected string DBDefaultServerName
        {
            get { return dbDefaultServerName; }
            set { dbDefaultServerName = value; }
        }

        protected bool DBUseSQLServerSecurity
        {
            get { return dbUseSQLServerSecurity; }
            set { dbUseSQLServerSecurity = value; }
        }

        protected string DBDefaultUserName
        {
            get { return dbDefaultUserName; }
            set { dbDefaultUserName = value; }
        }
        protected string DBDefaultUserPassword
        {
            get { return dbDefaultUserPassword; }
            set { dbDefaultUserPassword = value; }
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so a design-time value is
        /// never written into generated form code. The constructor or the host sets it.
        /// </summary>
        [System.ComponentModel.Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ExecutionPath
        {
            get { return executionPath; }
            set { executionPath = value; }
        }

        /// <summary>
        /// Name of the text database.  To be overridden, as default text database is not valid
        /// Should return path relative to ExecutionPath
        /// </summary>
        protected virtual string TextDBFilename
        {
            get { return ""; }
        }

        /// <summary>
        /// Whether the text db being accessed is XML format or MDB format
        /// field is intended to be overridden
        /// </summary>
        protected virtual bool TextDBXML
        {
            get { return false; }
        }

        public virtual bool UseDefaultValidationIcons
        {
            get{return true;}
        }

        /// <summary>
        /// Allow an editor to return a custom validation icon (instead of passing a ValidStatus
        /// to the container). Return null from the Validation Icon property to use the container's
        /// default icons.
        /// </summary>
        public virtual Image CustomValidationIcon
        {
            get { return null; }
        }

        public virtual bool ShowBeforeBecomeActive
        {
            get { return false; }
        }

        public IApplicationSettings CommonAppSettings
        {
            get { return commonAppSettings; }
            set { commonAppSettings = value; }
        }


		public virtual string OBRootPath
		{
			get{ return obRootPath; }
			set{ obRootPath = value; }
		}

        /// <summary>
        /// This method will be called when the customer choice editor starts, after an order
        /// is completed, and when the logistics editor starts. Override it to initialise data
        /// you need to have correctly initialised for the new job to work properly (as
        /// opposed to initialisation when switching between orders, where you need to see the
        /// old values to decide how the new ones should be initialised).
        /// </summary>
        public virtual bool CompleteJobInitialisation()
        {
            // Historical prefill runs only for a new job. For an existing job, or before a blob is
            // attached, the method does nothing and still reports success.
            if (MyDataBlob != null && MyDataBlob.NewJob == true)
            {
                // Give the editor the opportunity to insert values from a historical database
                PrefillHistoricalValues();
            }

            return true;
        }


		protected Data.IOBTranslation Translator
		{
			get{ return translator; }
			set{ translator = value; }
		}

        /// <summary>
		/// Allows all editors containers the opportunity to become active by making buttons and
		/// menus available etc
		/// </summary>
        public virtual void BecomeActive()
		{	
		}

		/// <summary>
		/// Marks the editor active and activated before showing any queued warning. It then calls
		/// the parameterless BecomeActive, so subclass activation code runs after the warning
		/// dialog is up.
		/// </summary>
		public virtual void BecomeActive(string previousActiveTabName)
		{
            isActive = true;
            hasBeenActivated = true;

            ShowFirstQueuedTabModalWarning();

			BecomeActive();
		}

		public virtual void BecomeInactive()
		{
            // Close the tab modal warning dialog. If the current editor is becomming inactive we cannot
            // be sure that it will receive enough messages to relinquish control of the dialog, so
            // closing it is the only safe option.
            try
            {
                if (DlgTabModalWarning != null)
                {
                    DlgTabModalWarning.Close();
                    DlgTabModalWarning = null;
                }
            }
            catch (Exception)
            {
                // Closing the dialog occasionally throws when it has already been closed by the
                // operator; the dialog is gone either way, so the exception is ignored.
            }
		}

		/// <summary>
		/// Clears IsActive and closes any warning dialog, then calls the parameterless overload,
		/// which clears the dialog reference inside its try block.
		/// </summary>
		public virtual void BecomeInactive(string newActiveTabName)
		{
            isActive = false;
            if (DlgTabModalWarning != null)
            {
                DlgTabModalWarning.Close();
            }
			BecomeInactive();
		}

        /// <summary>
        /// Generates a thumbnail of the editors output.
        /// </summary>
        protected virtual void GenerateThumbnail()
        {
            // Renders the whole control at its current size. Each call replaces the bitmap held by
            // Thumbnail.
            Bitmap bitmap = GraphicUtilities.DrawControlToBitmap(this);
            thumbnailImage = bitmap;
        }

        protected virtual void OnOrderSummaryRequested(OrderSummaryRequestedEventArgs e)
        {
            if (OrderSummaryRequested != null)
            {
                OrderSummaryRequested(this, e);
            }
        }

        /// <summary>
        /// Handlers may set Cancel on the passed arguments, and the caller reads it from the same
        /// object after this method returns.
        /// </summary>
        protected virtual void OnRequestCloseJob(CancelEventArgs e)
        {
            if (RequestCloseJob != null)
            {
                RequestCloseJob(this, e);
            }
        }

        protected virtual void OnRequestCloseJobImmediately(CancelEventArgs e)
        {
            if (RequestCloseJobImmediately != null)
            {
                RequestCloseJobImmediately(this, e);
            }
        }

        protected virtual void OnEditorAvailabilityChanged()
        {
            if (EditorAvailabilityChanged != null)
            {
                EditorAvailabilityChanged(this, EventArgs.Empty);
            }
        }

        public virtual ArrayList RecentPropertiesRequired()
        {
            return null;
        }

        public virtual ArrayList HistoricalPropertiesRequired()
        {
            return null;
        }

        /// <summary>
        /// Marks the editor for update only when InPlay or Historical data was actually changed by
        /// a different editor. Cumulative writes, the editor's own writes and notifications with
        /// DataChanged false are ignored. Through the subscription made in SetDataBlob, state
        /// changes arrive here too.
        /// </summary>
        protected virtual void myDataBlob_JobDataChanged(object sender, OBData.DataChangedEventArgs e)
        {
            if (e.Category == OBData.Category.InPlay || e.Category == OBData.Category.Historical)
            {
                if (e.Editor != MyName && e.DataChanged)
                {
                    requiresUpdate = true;
                }
            }
        }

        private void InitializeComponent()
        {
            this.negotiateContainerMenu = new System.Windows.Forms.ContextMenu();
            this.mnuLegacyWarning = new System.Windows.Forms.MenuItem();
            this.translationExtender = new MELTAZA.ELNOREN.Forms.Controls.TranslationExtender();
            this.SuspendLayout();
            // 
            // negotiateContainerMenu
            // 
            this.negotiateContainerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuLegacyWarning});
            this.negotiateContainerMenu.Popup += new System.EventHandler(this.negotiateContainerMenu_Popup);
            // 
            // mnuLegacyWarning
            // 
            this.mnuLegacyWarning.Index = 0;
            this.mnuLegacyWarning.Text = "This is for legacy applications only.  New menus should be added using OBMenuStripItems - see ELNORENWiki entry: http://wiki.example/index.php?title=Setting_up_Editor_Menus";
            this.mnuLegacyWarning.Visible = false;
            // 
            // translationExtender
            // 
            this.translationExtender.SummaryTooltipsEnabled = false;
            this.translationExtender.Translator = null;
            // 
            // Editor
            // 
            this.Name = "Editor";
            this.Size = new System.Drawing.Size(150, 123);
            this.ResumeLayout(false);
        }

        protected virtual void myDataBlob_JobDataChangeProposed(object sender, OBData.DataChangedEventArgs e)
        {
        }

        private void negotiateContainerMenu_Popup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Set by the BecomeActive and BecomeInactive overloads that take a tab name. The public
        /// setter also lets the host change it directly.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        /// <summary>
        /// Restored from the job in SetDataBlob, so it can be true before this session's first
        /// activation.
        /// </summary>
        public bool HasBeenActivated
        {
            get { return hasBeenActivated; }
        }

        public CommandManager CmdManager
        {
            get { return cmdManager; }
            set { cmdManager = value; }
        }

        /// <summary>
        /// The getter returns only the latest menu. Each assignment, including a repeat of the same
        /// menu or a null, is also appended to the cumulative list used by GetRequiredMenus, and
        /// nothing is ever removed from that list.
        /// </summary>
        public ContextMenuStrip EditorMenu
        {
            get { return editorMenu; }
            set
            {
                if (cumulativeEditorMenus == null)
                {
                    cumulativeEditorMenus = new List<ContextMenuStrip>();
                }

                cumulativeEditorMenus.Add(value);
                editorMenu = value;
            }
        }

        protected virtual void OnLoadingProgress(ProgressEventArgs e)
        {
            if (LoadingProgress != null)
            {
                LoadingProgress(this, e);
            }
        }

        protected OBForms.FrmControlModalDialog DlgTabModalWarning
        {
            get { return dlgTabModalWarning; }
            set { dlgTabModalWarning = value; }
        }

        protected List<TabModalWarning> QueuedTabModalWarnings
        {
            get { return queuedTabModalWarnings; }
        }

        protected bool ShownWarningIsAutomatic
        {
            get { return shownWarningIsAutomatic; }
            set { shownWarningIsAutomatic = value; }
        }

		/// <summary>
		/// Registers each item with the global equivalents list of targetMenu, tagged with
		/// ownerName so RemoveJobMenus can later take it out. OBMenuStripItem and separator entries
		/// honour cloneMenus, TaggedMenuItem entries are added without that option, and any other
		/// item type is ignored. Nothing is registered when targetMenu is null.
		/// </summary>
		public static void NegotiateMenus(MenuStrip targetMenu, ArrayList mergeMenus, string ownerName, bool cloneMenus)
		{
			EquivalentMenuList allMenus = EquivalentMenuList.GetGlobalEquivalentsList(targetMenu);

			if (targetMenu != null)
			{
				foreach (object menu in mergeMenus)
				{
                    if (menu is MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem)
                    {
                        MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem obMenu = (MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem)menu;
                        allMenus.AddMenu(obMenu, ownerName, cloneMenus);
                    }
                    else if (menu is MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator)
                    {
                        MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator obMenu = (MELTAZA.ELNOREN.Forms.Controls.OBMenuStripSeparator)menu;
                        allMenus.AddMenu(obMenu, ownerName, cloneMenus);
                    }
                    else if (menu is TaggedMenuItem)
                    {
                        TaggedMenuItem tagMenu = (TaggedMenuItem)menu;
                        allMenus.AddMenu(tagMenu, ownerName);
                    }
				}
			}
		}

		/// <summary>
		/// Keeps a table keyed by GlobalMenuName across calls. A name already present has its
		/// sub-items merged into the existing entry, is removed from its own parent and is recorded
		/// as an equivalent. A new name is stored and may be inserted into targetMenu. Items
		/// without an owner take ownerName. The returned table, created when null is passed in, is
		/// the one to pass on the next call and to RemoveJobMenus.
		/// </summary>
		public static Hashtable NegotiateMenus(MainMenu targetMenu, ArrayList mergeMenus, Hashtable existingMenuItems, string ownerName)
		{
			if (existingMenuItems == null)
			{
				existingMenuItems = new Hashtable();
			}

			if (targetMenu != null)
			{
				foreach (object menu in mergeMenus)
				{
					if (menu is TaggedMenuItem)
					{
						TaggedMenuItem tempMenuItem = (TaggedMenuItem)menu;


						if (tempMenuItem.OwnerName.Length == 0)
						{
							tempMenuItem.OwnerName = ownerName;
						}

						if (existingMenuItems.ContainsKey(tempMenuItem.GlobalMenuName))
						{
							TaggedMenuItem compareMenuItem = (TaggedMenuItem)existingMenuItems[tempMenuItem.GlobalMenuName];

							compareMenuItem.AddMenuSubItems(tempMenuItem);
							tempMenuItem.Parent.MenuItems.Remove(tempMenuItem);
							compareMenuItem.AddEquivalentMenu(tempMenuItem);
						}
						else
						{
							existingMenuItems.Add(tempMenuItem.GlobalMenuName, tempMenuItem);

							// The item goes in at the index of the first existing top-level item
							// with a larger MergeOrder, or at the end when there is none.
							int targetIndex = targetMenu.MenuItems.Count;
							
							// find the the location where this item should be inserted
							// we can find this by examining where existing menu items are
							foreach(MenuItem emenu in targetMenu.MenuItems)
							{
                                // The comparison is strict, so an item with the same MergeOrder as
                                // an existing one goes after it. For example, with existing orders
                                // 0, 10 and 20, a new 15 gets index 2, while a new 30 leaves the
                                // index at the end.
                                if (emenu.MergeOrder > tempMenuItem.MergeOrder)
								{
									targetIndex = emenu.Index;
									break;
								}
							}

							// Only an item whose parent is its containing context menu, that is a
							// top-level item, is moved into the main menu. Nested items stay in
							// place under their own parent.
							if (tempMenuItem.Parent == tempMenuItem.GetContextMenu())
							{
								tempMenuItem.OwnerName = ownerName;
								targetMenu.MenuItems.Add(targetIndex, tempMenuItem);
							}
						}
					}
				}
			}

			return existingMenuItems;
		}

		/// <summary>
		/// An empty ownerName matches every entry. Permanent entries and entries with no owning
		/// strip are kept. Equivalents with the given owner are removed from every link, whether or
		/// not the link's main entry is removed.
		/// </summary>
		public static void RemoveJobMenus(MenuStrip rootMenu, string ownerName)
		{
			ArrayList deadLinks = new ArrayList();

			EquivalentMenuList allMenus = EquivalentMenuList.GetGlobalEquivalentsList(rootMenu);

			if (allMenus != null)
			{
				foreach (EquivalentMenuLink link in allMenus)
				{
					MELTAZA.ELNOREN.Forms.Controls.IOBLinkableMenu mainMenu = link.MainEntry;
					link.RemoveEquivalentsWithOwnerName(ownerName);
					
					if ((ownerName.Length > 0 && ownerName == mainMenu.OwnerName) ||
						ownerName.Length == 0)
					{
						if (!mainMenu.IsPermanent)
						{
							if (mainMenu.Owner != null)
							{
								mainMenu.Owner.Items.Remove((ToolStripItem)mainMenu);
                                deadLinks.Add(link);
							}
						}
					}
				}

				// Links are unhooked and dropped only after the loop, because the equivalents list
				// is still being enumerated above.
				foreach (EquivalentMenuLink link in deadLinks)
				{
					link.RemoveEventHandlers();
					allMenus.RemoveLink(link);
				}
			}
		}

        /// <summary>
        /// Hides menu separators if there are no visible menu items following them,
        /// and hides unnecessary multiple separators.
        /// </summary>
        public static void TidyMenuSeparators(MenuStrip targetMenu)
        {
            // Only top-level strip items that open drop-downs are tidied; separators placed
            // directly on the strip are left alone.
            foreach (ToolStripItem menu in targetMenu.Items)
            {
                if (menu is ToolStripDropDownItem)
                {
                    TidyMenuSeparators((ToolStripDropDownItem)menu);
                }
            }
        }

        /// <summary>
        /// priorItemIsSeparator starts true, so a leading separator is hidden. priorItemIsMenu is
        /// set to true after each separator, so a separator right after another one is hidden.
        /// isLastMenuItem is the 1-based position used to hide a trailing separator.
        /// ToolStripMenuItem is a drop-down item, so ordinary entries take the first branch and are
        /// tidied recursively.
        /// </summary>
        public static void TidyMenuSeparators(ToolStripDropDownItem targetMenuItem)
        {
            bool priorItemIsSeparator = true;
            bool priorItemIsMenu = false;
            int isLastMenuItem = 1;

            foreach (ToolStripItem menuItem in targetMenuItem.DropDownItems)
            {
                if (menuItem is ToolStripDropDownItem)
                {
                    TidyMenuSeparators((ToolStripDropDownItem)menuItem);
                    priorItemIsMenu = false;
                }
                else if (menuItem is ToolStripSeparator)
                {
                    if (menuItem.Available == true)
                    {
                        // For the items Sep, A, Sep, Sep, B, Sep, the first is hidden as leading
                        // and the third stays. The fourth follows a separator and is hidden, and
                        // the sixth is last and hidden. A separator that is already hidden still
                        // counts as a prior separator for the next one.
                        if (priorItemIsSeparator || priorItemIsMenu ||
                            isLastMenuItem == targetMenuItem.DropDownItems.Count)
                        {
                            menuItem.Available = false;
                        }
                    }

                    priorItemIsMenu = true;
                }
                else
                {
                    priorItemIsMenu = false;
                }

                priorItemIsSeparator = false;
                isLastMenuItem++;
            }
        }

		/// <summary>
		/// Uses the same owner matching as the strip version, and ClearEquivalentMenus runs for
		/// every entry whether or not it is removed. Removed keys are collected first and deleted
		/// afterwards, because a Hashtable cannot change while it is being enumerated. Each removed
		/// item is then disposed.
		/// </summary>
		public static void RemoveJobMenus(Hashtable existingMenuItems, string ownerName)
		{
			TaggedMenuItem tempItem;
			ArrayList deadItems = new ArrayList();

			foreach (DictionaryEntry item in existingMenuItems)
			{
				tempItem = (TaggedMenuItem)item.Value;

				if ((ownerName.Length > 0 && ownerName == tempItem.OwnerName) ||
					ownerName.Length == 0)
				{
					if (!tempItem.IsPermanent)
					{
						if (tempItem.Parent != null)
						{
							tempItem.Parent.MenuItems.Remove(tempItem);
							deadItems.Add(tempItem.GlobalMenuName);
						}
					}
				}

				tempItem.ClearEquivalentMenus(ownerName);
			}

			foreach (string tempKey in deadItems)
			{
				tempItem = (TaggedMenuItem)existingMenuItems[tempKey];
				existingMenuItems.Remove(tempKey);
				tempItem.Dispose();
			}
		}

		#region Private Methods

		/// <summary>
		/// Traverses the menu structure and collects every menu item it contains.
		/// </summary>
		public static ArrayList InitialiseRequiredMenus(MenuStrip sourceMenu)
		{
			ArrayList retVal = new ArrayList();

			if (sourceMenu != null)
			{
				foreach (ToolStripItem menu in sourceMenu.Items)
				{
					retVal.Add(menu);
					// Descends only into ToolStripMenuItem entries that have drop-down items. The
					// list is parent-first: a File menu holding Open and a Recent submenu with A
					// and B, followed by Edit, gives File, Open, Recent, A, B, Edit.
					if (menu is ToolStripMenuItem && ((ToolStripMenuItem)menu).HasDropDownItems)
					{
						retVal = InitialiseRequiredMenus((ToolStripMenuItem)menu, retVal);
					}
				}
			}

			return retVal;
		}

        /// <summary>
        /// ContextMenuStrip counterpart of the MenuStrip traversal, returning an empty list for
        /// null.
        /// </summary>
        public static ArrayList InitialiseRequiredMenus(ContextMenuStrip sourceMenu)
        {
            ArrayList retVal = new ArrayList();

            if (sourceMenu != null)
            {
                foreach (ToolStripItem menu in sourceMenu.Items)
                {
                    retVal.Add(menu);
                    if (menu is ToolStripMenuItem && ((ToolStripMenuItem)menu).HasDropDownItems)
                    {
                        retVal = InitialiseRequiredMenus((ToolStripMenuItem)menu, retVal);
                    }
                }
            }

            return retVal;
        }

		private static ArrayList InitialiseRequiredMenus(ToolStripMenuItem rootMenu, ArrayList appendArray)
		{
			ArrayList retVal;
			if (appendArray == null)
			{
				retVal = new ArrayList();
			}
			else
			{
				retVal = appendArray;
			}

			foreach (ToolStripItem menu in rootMenu.DropDownItems)
			{
				retVal.Add(menu);
				if (menu is ToolStripMenuItem && ((ToolStripMenuItem)menu).HasDropDownItems)
				{
					retVal = InitialiseRequiredMenus((ToolStripMenuItem)menu, retVal);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Traverses the menu structure and collects every menu item it contains.
		/// </summary>
		public static ArrayList InitialiseRequiredMenus(Menu sourceMenu)
		{
			ArrayList retVal = new ArrayList();

			if (sourceMenu != null)
			{
				foreach (MenuItem menu in sourceMenu.MenuItems)
				{
					retVal.Add(menu);
					// IsParent is true for items with children. Those children are flattened into
					// the same list right after their parent.
					if (menu.IsParent)
					{
						retVal = InitialiseRequiredMenus(menu, retVal);
					}
				}
			}

			return retVal;
		}

		private static ArrayList InitialiseRequiredMenus(Menu rootMenu, ArrayList appendArray)
		{
			ArrayList retVal;
			if (appendArray == null)
			{
				retVal = new ArrayList();
			}
			else
			{
				retVal = appendArray;
			}

			foreach (MenuItem menu in rootMenu.MenuItems)
			{
				retVal.Add(menu);
				if (menu.IsParent)
				{
					retVal = InitialiseRequiredMenus(menu, retVal);
				}
			}

			return retVal;
		}

        /// <summary>
        /// Returns true only when a new dialog was created. With replaceExistingWarning false, an
        /// open dialog is kept along with its content and false is returned. With it true, any open
        /// dialog is closed first and a fresh one is always made. A new dialog targets this editor
        /// and reports its buttons to DlgTabModalWarning_ButtonPressed.
        /// </summary>
        protected bool CreateTabModalWarningDialog(bool replaceExistingWarning)
        {
            if (DlgTabModalWarning != null)
            {
                if (replaceExistingWarning)
                {
                    DlgTabModalWarning.Close();
                    DlgTabModalWarning = null;
                }
            }

            if (DlgTabModalWarning == null)
            {
                DlgTabModalWarning = new OBForms.FrmControlModalDialog();
                DlgTabModalWarning.TargetContainer = this;
                DlgTabModalWarning.ButtonPressed += new MELTAZA.ELNOREN.Forms.DialogButtonPressedEventHandler(DlgTabModalWarning_ButtonPressed);
                return true;
            }
            
            return false;
        }

        protected void ClearTabModalWarningQueue()
        {
            QueuedTabModalWarnings.Clear();
        }

        /// <summary>
        /// Appends without checking for duplicates. ShowFirstQueuedTabModalWarning displays only
        /// the first queued warning.
        /// </summary>
        protected void QueueTabModalWarning(TabModalWarning warning)
        {
            queuedTabModalWarnings.Add(warning);
        }

        /// <summary>
        /// The first queued warning is shown but not removed, so each activation shows it again
        /// until the queue is cleared. When the queue is empty, a dialog this method opened earlier
        /// is closed, while one opened by other code is left alone. The automatic flag is reset on
        /// entry and set again only when a warning is shown.
        /// </summary>
        protected virtual void ShowFirstQueuedTabModalWarning()
        {
            bool wasShownWarningAutomatic = ShownWarningIsAutomatic;
            ShownWarningIsAutomatic = false;

            if (QueuedTabModalWarnings != null && QueuedTabModalWarnings.Count > 0)
            {
                TabModalWarning firstWarning = QueuedTabModalWarnings[0];
                if (CreateTabModalWarningDialog(true))
                {
                    DlgTabModalWarning.HeaderText = firstWarning.HeaderText;
                    DlgTabModalWarning.MessageText = firstWarning.MessageText;
                    foreach (TabModalWarningButton warningButton in firstWarning.Buttons)
                    {
                        dlgTabModalWarning.AddButton(warningButton.Text, warningButton.Key, warningButton.IsCancelButton, warningButton.IsAcceptButton);
                    }

                    // A warning may name its own target container; otherwise the dialog stays
                    // attached to this editor.
                    if (firstWarning.TargetContainer != null)
                    {
                        DlgTabModalWarning.TargetContainer = firstWarning.TargetContainer;
                    }
                    else
                    {
                        DlgTabModalWarning.TargetContainer = this;
                    }

                    ShownWarningIsAutomatic = true;
                    DlgTabModalWarning.Show(this);
                }
            }
            else if (wasShownWarningAutomatic && DlgTabModalWarning != null)
            {
                DlgTabModalWarning.Close();
            }
        }

        protected virtual void DlgTabModalWarning_ButtonPressed(object sender, OBForms.DialogButtonPressedEventArgs e)
        {
            HandleTabModalButtonClick(e.ButtonKey);
        }

        /// <summary>
        /// Receives the Key of the TabModalWarningButton that was pressed. The base class ignores
        /// it and does not close the dialog.
        /// </summary>
        protected virtual void HandleTabModalButtonClick(string buttonKey)
        {
            // Override to handle tab modal warning buttons
        }
        #endregion
    }
}
