/*
 * PatientDetails is an Editor screen for picking a patient from group and patient lists, editing
 * that patient's data and listing their jobs. The constructor must run InitializeComponent first
 * and then wire handles, menus, image lists and defaults, leaving the data panel disabled.
 * CurrentPatient and CurrentPatientSelectedItem each fill the other lazily, and setters such as
 * DateHideJobsOlder and JobSortOrder refresh the job list at once. Static helpers build and fill
 * the DataTables behind the list boxes from an embedded groups schema. Other helpers compare
 * strings without case and read the software edition from SynoRa.ValidSoftwareEdition on each
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Summary description for PatientDetails.
	/// </summary>
	public partial class PatientDetails : Editor
	{
		#region Private Fields
		
		#region Consts
		private const string SmartGoupDefFile = "SmartGroupsDef.resx";
		private const string SmartGoupTemplateFile = "SmartGroupsTemplates.resx";
		#endregion Consts
		
		#region Instance Variables
		/// <summary>
		/// Starts empty, and the constructor calls Translation without storing the language here,
		/// so the first Language assignment re-translates even when it repeats the constructor's
		/// language.
		/// </summary>
		private string currentlanguage = String.Empty;
		
		/// <summary>
		/// MinValue is the start value; the DateHideJobsOlder setter refreshes the job list only
		/// when the value actually changes.
		/// </summary>
		private DateTime dateHideJobsOlder = DateTime.MinValue;
		private JobSort jobSortOrder = JobSort.DateDesc;
		
		private ReadOnlyCollection<IJobTypeDescription> myJobListImagesPlugins;
		private ReadOnlyCollection<ISmartGroups> mySmartPlugins;
		
		private Queue<SelectionHandle> selHdlExpandedList;
		private string patientCountryID;
		private string changeAddressControlCountryID;
		private bool patientChangedCancel;
		private bool listPatientsMouseDown;
		private Timer dragDropTimer = new Timer();
		private bool loadinglistPatient;
		private bool currentJobNoteChanged;
		
		private bool jobIsOpen;
		private ApplicationSettings appSettings;
		private ArrayList jobTypeSummaryTexts;
		
		// context menus specific to this class
		private ContextMenuStrip mnuStripPatientDetails;
		
		/// <summary>
		/// Paired with currentPatientDetails: the CurrentPatientSelectedItem and CurrentPatient
		/// getters each rebuild one field from the other when it is null.
		/// </summary>
		private DataRowView currentPatientSelectedItem;
		private Point mouseMoveStartPt;
		private int lastItemIndex;
		private int indexOfGroupUnderMouse;
		private HandleExpanded lastHandleExpanded;
		private IAddressDetails currentAddressDetails;
		private ICompanyDetails homeCompany;
		private IJobIndex currentJobIndex;
		private IAlveRix dsdl;
		private IPatientDetails currentPatientDetails;
		private ItemCheck selectedItems;
		private OBAddress obAddress;
		private OBDateTimePicker dateBirthday;
		private OBTextBox textLastName;
		private OBTextBox textFirstName;
		private OBTextBox textInsurance;
		private OBTextBox textSearchGroupList;
		private OBTextBox textSearch;
		private SelectionHandle selectionHandleJobNotes;
		private SelectionHandle selectionHandlePatientNotes;
		private SelectionHandle selectionHandleOptionalData;
		private SelectionHandle selectionHandleGroupMember;
		private OBHeadedPanel panelPatientSelection;
		private OBHeadedPanel panelPatientData;
		private OBMenuStripItem mnuFile;
		private OBMenuStripItem mnuFilePatientNew;
		private OBMenuStripItem mnuFileJobNew;
		private OBMenuStripItem mnuFileGroup;
		private OBMenuStripItem mnuFileGroupNew;
		private OBMenuStripItem mnuFileGroupRename;
		private OBMenuStripItem mnuFileGroupDelete;
		private OBMenuStripItem mnuFileGroupSmartNew;
		private OBMenuStripItem mnuFileGroupSmartEdit;
		private OBMenuStripItem mnuFileGroupBranchNew;
		private OBMenuStripItem mnuFileGroupBranchEdit;
		private OBMenuStripItem mnuExtras;
		private OBMenuStripItem mnuExtrasRefresh;
		private OBMenuStripItem mnuEdit;
		private OBMenuStripItem mnuEditPatientDelete;
		private OBMenuStripItem mnuEditJobDelete;
		private OBMenuStripItem mnuEditFind;
		private OBNote obNoteCustomer;
		private OBOrderDetails obOrderDetails1;
		private OBTranslation patientTranslation;
		private Point screenOffset;
		private SelectionHandle selectionHandleOrder;
		private SelectionHandle selectionHandleCustomerNotes;
		/// <summary>
		/// ControlValuesValid validates the name and gender fields only while this flag is true.
		/// </summary>
		private bool panelPatientDataIsEnabled;
		private bool listGroupsUpdating;
		
		//note events
		private ZensaRexNoteObj obNoteJob;
		private ZensaRexNoteObj obNotePatient;
		private IContainer components;
		
		private Button buttonShowGroups;
		private Button buttonNewJob;
		private Button buttonNewGroup;
		private Button buttonNewPatient;
		private ContextMenu mnuContextGroups;
		private ContextMenu mnuContextPatients;
		private ContextMenu mnuContextJobs;
		private ImageList imageListGroups;
		private ImageList imageListSourceJobType;
		private ImageList imageListSourceStatus;
		private ImageList imageListJobType;
		private ImageList imageListMiscellenious;
		private Label labelRequiredGender;
		private Label labelRequiredFirstName;
		private Label labelRequiredLastName;
		private Label labelJob;
		private Label labelBirthday;
		private Label labelInsurance;
		private Label labelFirstName;
		private Label labelLastName;
		private Label labelGender;
		private ListBox listPatients;
		private ListBox listGroups;
		private ListBox listBoxGroupMember;
		private ListView listJobs;
		private MenuItem mnuContextGroupsCompanyEditView;
		private MenuItem mnuContextGroupsDelete;
		private MenuItem mnuContextPatientsDelete;
		private MenuItem mnucontextJobsDelete;
		private MenuItem mnucontextJobNew;
		private MenuItem mnucontextJobOpen;
		private MenuItem mnuContextGroupsHide;
		private MenuItem mnucontextJobsModifyContents;
		private MenuItem mnuContextGroupsCompanyNew;
		private MenuItem mnuContextJobMarkAsClosed;
		private MenuItem mnuContextJobSep1;
		private MenuItem mnuContextJobExportObd;
		private MenuItem mnuContextJobImportObd;
		private MenuItem mnuContextJobExportBd4;
		private MenuItem mnuContextJobImportBd4;
		private MenuItem mnuContextJobRenameJob;
		private Panel panelPatientSelectionBody;
		private Panel panelPatientSelectionButton;
		private Panel panelPatientDataBody;
		private Panel panelPatientDataBodyNotes;
		private Panel panelPatientDataBodyDetails;
		private Panel panelGender;
		private Panel panelPatientSelectionGroups;
		private Panel panelPatientSelectionPatients;
		private Panel panelSearch;
		private PictureBox pictureBoxSearchIcon;
		private RadioButton radioMale;
		private RadioButton radioFemale;
		private ToolTip toolTipJob;
		private ToolTip ttListGroups;
		private TranspForm transpForm;
		
		#endregion Instance Variables
		
		#endregion Private Fields
		
		#region Constructors
		
		/// <summary>
		/// Order matters: InitializeComponent creates the handles and lists used below, and dsdl
		/// and patientTranslation are set before InitAddressControl and Translation run.
		/// </summary>
		public PatientDetails(IAlveRix myDSdl, 
		                      OBTranslation myTranslation, 
		                      string obRootPath)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			lastHandleExpanded = HandleExpanded.None;
			OBRootPath = obRootPath;
			
			selectedItems = new ItemCheck();
			
			// Subscribed after InitializeComponent, because the handle fields are only created
			// there.
			selectionHandleJobNotes.Expanded += selectionHandleJobNotes_Expanded;
			selectionHandlePatientNotes.Expanded += selectionHandlePatientNotes_Expanded;
			
			appSettings = null;
			lastItemIndex = -1;
			ttListGroups = new ToolTip();
			ttListGroups.ShowAlways = true;
			// The tooltip starts with empty text for listGroups; later code can change the text
			// without registering the control again.
			ttListGroups.SetToolTip(listGroups, String.Empty);
			listGroupsUpdating = false;
			listPatientsMouseDown = false;
			changeAddressControlCountryID = String.Empty;
			
			dsdl = myDSdl;
			patientTranslation = myTranslation;
			obAddress = InitAddressControl(obAddress); //to ensure always valid
			// Uses the translation object's current language; the currentlanguage field keeps its
			// empty start value.
			Translation(myTranslation.CurrentLanguage);
			
			// ensure Notes tab order
			InitOrderHandle();
			SetCI();
			
			// menus
			InitMenu();
			InitImageListJobType();
			SetDefaults();
			
			ClearPatientDetails();
			
			InitDragDropTimer();
			
			PanelPatientDataEnabled(false);
			
			// -1 means no group is under the mouse, like lastItemIndex above.
			indexOfGroupUnderMouse = -1;
		}
		
		#endregion Constructors
		
		#region Properties (18) 
		
		/// <summary>
		/// Returns the Job of the first selected item, and null when nothing is selected or that
		/// item is not a JobIndexListItem. Unlike CurrentJob, it reads the list view directly.
		/// </summary>
		public IJobIndex CurrentlySelectedJob
		{
			get
			{
				IJobIndex selectedJob = null;
				if (listJobs.SelectedItems.Count > 0) {
					JobIndexListItem lvi = listJobs.SelectedItems[0] as JobIndexListItem;
					if (lvi != null) {
						selectedJob = lvi.Job;
					}
				}
				return selectedJob;
			}
		}
		
		/// <summary>
		/// True when the current patient reports Changed or the current job note changed. Reading
		/// CurrentPatient here can itself load the patient from the selected list item.
		/// </summary>
		public bool Dirty { get {
				bool patientDetailsDirty = false;
				if (CurrentPatient != null) {
					patientDetailsDirty = CurrentPatient.Changed;
				}
				// also consider notes:
				if (patientDetailsDirty) {
					return true;
				}
				if (currentJobNoteChanged) {
					return true;
				}
				return false;
			} }
		
		/// <summary>
		/// StrEq ignores case, so setting "EN" when "en" is stored does not translate again.
		/// </summary>
		public override string Language { get {
				return currentlanguage;
			}
			set {
				if (!StrEq(value, currentlanguage)) {
					currentlanguage = value;
					Translation(currentlanguage);
				}
			} }
		
		public string PatientCountryID { get {
				return patientCountryID;
			}
			set {
				patientCountryID = value;
			} }
		
		/// <summary>
		/// The setter calls ChangeControlStatus on every assignment, even when the value is
		/// unchanged.
		/// </summary>
		public bool JobIsOpen { get {
				return jobIsOpen;
			}
			set {
				jobIsOpen = value;
				ChangeControlStatus();
			} }
		
		/// <summary>
		/// The getter reads the groups panel's Visible flag, which WinForms reports as false while
		/// any parent is hidden, even after GroupsChangeVisible set it to true.
		/// </summary>
		public bool GroupVisible {
			get {
				return panelPatientSelectionGroups.Visible;
			}
			set {
				GroupsChangeVisible(value);
			}
		}
		
		/// <summary>
		/// Each assignment, including null, runs InitPatientDetails again.
		/// </summary>
		public ApplicationSettings AppSettings {
			get {
				return appSettings;
			}
			set {
				appSettings = value;
				InitPatientDetails();
			}
		}
		
		public ArrayList JobTypeSummaryTexts {
			get {
				return jobTypeSummaryTexts;
			}
			set {
				jobTypeSummaryTexts = value;
			}
		}
		
		public ICompanyDetails HomeCompany {
			get {
				return homeCompany;
			}
			set {
				homeCompany = value;
			}
		}
		
		/// <summary>
		/// The setter stores currentJobIndex, but the getter returns the result of GetCurrentJob
		/// rather than that field.
		/// </summary>
		public IJobIndex CurrentJob {
			get {
				return GetCurrentJob();
			}
			set {
				currentJobIndex = value;
			}
		}
		
		/// <summary>
		/// Lazy: when no item is stored but a patient is, GetSelectedPatientItem finds the matching
		/// list item, and the result is cached.
		/// </summary>
		public DataRowView CurrentPatientSelectedItem {
			get {
				if ((currentPatientSelectedItem == null) &&
				    (currentPatientDetails != null)) {
					currentPatientSelectedItem = GetSelectedPatientItem(currentPatientDetails);
				}
				return currentPatientSelectedItem;
			}
			set {
				currentPatientSelectedItem = value;
			}
		}
		
		/// <summary>
		/// Lazy: when no patient is stored, GetPatientDetails builds one from the selected list
		/// item. Setting null makes the next read load it again.
		/// </summary>
		public IPatientDetails CurrentPatient {
			get {
				if (currentPatientDetails == null) {
					currentPatientDetails = GetPatientDetails(currentPatientSelectedItem);
				}
				return currentPatientDetails;
			}
			set {
				currentPatientDetails = value;
			}
		}
		
		/// <summary>
		/// Unlike JobSortOrder, this setter calls UpdateJobList even when CurrentPatient is null.
		/// </summary>
		public DateTime DateHideJobsOlder {
			get {
				return dateHideJobsOlder;
			}
			set {
				if (dateHideJobsOlder != value) {
					dateHideJobsOlder = value;
					UpdateJobList(CurrentPatient);
				}
			}
		}
		
		/// <summary>
		/// Expands the handle that matches the value; any other value, such as None, expands
		/// nothing but is still stored. No other handle is collapsed here.
		/// </summary>
		public HandleExpanded HandleToExpand {
			get {
				return this.lastHandleExpanded;
			}
			set {
				switch (value) {
					case HandleExpanded.JobNotes:
						{
							selectionHandleJobNotes.IsExpanded = true;
							break;
						}
					case HandleExpanded.Optional:
						{
							selectionHandleOptionalData.IsExpanded = true;
							break;
						}
					case HandleExpanded.PatientNotes:
						{
							selectionHandlePatientNotes.IsExpanded = true;
							break;
						}
					case HandleExpanded.Group:
						{
							selectionHandleGroupMember.IsExpanded = true;
							break;
						}
					case HandleExpanded.Order:
						{
							selectionHandleOrder.IsExpanded = true;
							break;
						}
					case HandleExpanded.CustomerNotes:
						{
							selectionHandleCustomerNotes.IsExpanded = true;
							break;
						}
				}
				lastHandleExpanded = value;
			}
		}
		
		/// <summary>
		/// Always stores the new order, but refreshes the job list only when a patient is current.
		/// </summary>
		public JobSort JobSortOrder {
			get {
				return jobSortOrder;
			}
			set {
				jobSortOrder = value;
				if (CurrentPatient != null) {
					UpdateJobList(CurrentPatient);
				}
			}
		}
		
		#endregion Properties 
		
		#region Events (10) 
		
		// **********************************************************
		public event EventHandler<CheckJobLoadedInfoEventArgs> CheckJobLoadedInfo;

		// **********************************************************
		public event EventHandler<CountryChangedEventArgs> CountryChanged;
		
		// **********************************************************
		public event EventHandler<JobSelectedEventArgs> ExportJob;
		
		// **********************************************************
		public event EventHandler<FileNameEventArgs> ImportedFileNameDropped;
		
		// **********************************************************
		public event EventHandler<JobSelectedEventArgs> JobSelected;
		
		// ************************************************************
		public event EventHandler<PatientSelectedEventArgs> NewGroupSelected;
		
		// ************************************************************
		public event EventHandler<PatientSelectedEventArgs> NewJobSelected;
		
		// ************************************************************
		public event EventHandler<PatientSelectedEventArgs> NewPatientSelected;
		
		// ************************************************************
		public event EventHandler<PatientSelectedEventArgs> PatientSelected;
		
		// **********************************************************
		public event EventHandler<CompanyDetailsEventArgs> ShowCompanyDetails;
		
		#endregion Events 
		
		#region Methods (138) 
		
		#region: Public Methods
		/// <summary>
		/// The base class deactivates first; UpdateMenu(null) then runs.
		/// </summary>
		public override void BecomeInactive()
		{
			base.BecomeInactive();
			// remove the menu items
			UpdateMenu(null);
		}
		
		/// <summary>
		/// Every validator runs, with no early exit, so all invalid controls are added to
		/// invalidControls. Last name is always checked while the panel is enabled; first name and
		/// gender are skipped in the Production edition.
		/// </summary>
		public override ValidStatus ControlValuesValid(IInvalidElementCollection invalidControls)
		{
			ValidStatus controlsValid = ValidStatus.VALID;
			if (panelPatientDataIsEnabled) {
				controlsValid = GetoverallStatus(ValidateLastName(invalidControls), controlsValid);
				if (!IsProductionEdition()) {
					controlsValid = GetoverallStatus(ValidateFirstName(invalidControls), controlsValid);
					controlsValid = GetoverallStatus(ValidateGender(invalidControls), controlsValid);
				}
			}
			return controlsValid;
		}
		#endregion: Public Methods
		
		#region: Static Private Methods
		
		/// <summary>
		/// Fills the columns of the embedded groups schema. AcceptChanges marks the new row
		/// Unchanged, so it does not appear as a pending insert.
		/// </summary>
		private  static DataRow AddGroupsTableRow(DataTable groupsTable, string displayName,
		                                          int companyID, object groupObject,
		                                          GroupIconsEnum iconNo,
		                                                            int sort)
		{
			DataRow newRow = groupsTable.NewRow();
			newRow["DisplayName"] = displayName;
			newRow["CompanyID"] = companyID;
			newRow["Object"] = groupObject;
			newRow["Icon"] = iconNo;
			newRow["Sort"] = sort;
			groupsTable.Rows.Add(newRow);
			newRow.AcceptChanges();
			return newRow;
		}
		
		/// <summary>
		/// The view is sorted by PatientID so Find can look up IDs. It is live, so rows added in
		/// this loop are found too: with 7 in the table and input IDs 7, 9, 9, only one row for 9
		/// is added. A null or empty array changes nothing.
		/// </summary>
		private static void AddPatientsToPatientTable(IPatientDetails[] patients, DataTable dtPatient)
		{
			if ((patients != null) && (patients.Length > 0)) {
				DataView tableView = new DataView(dtPatient);
				tableView.Sort = "PatientID";
				foreach (IPatientDetails patientDetails in patients) {
					int found = tableView.Find(patientDetails.PatientID);
					if (found < 0) {
						DataRow newRow = dtPatient.NewRow();
						newRow["DisplayName"] = patientDetails.DisplayName;
						newRow["LastName"] = patientDetails.LastName;
						newRow["FirstName"] = patientDetails.FirstName;
						newRow["InsuranceNumber"] = patientDetails.InsuranceNumber;
						newRow["PatientDetailsObject"] = patientDetails;
						newRow["PatientID"] = patientDetails.PatientID;
						dtPatient.Rows.Add(newRow);
					}
				}
				dtPatient.AcceptChanges();
			}
		}
		
		/// <summary>
		/// Moves every sibling SelectionHandle below localHandle by ExpandedHeight minus
		/// HeaderHeight. For example, with 200 and 24, they move up 176 pixels on collapse and down
		/// 176 on expand. The exact type test skips subclasses, and localHandle must have a parent.
		/// </summary>
		private static void ArrangeSelectionHandles(SelectionHandle localHandle, bool collapse)
		{
			foreach (Control contr in localHandle.Parent.Controls) {
				if ((contr.GetType() == typeof(SelectionHandle)) &&
				    !contr.Equals(localHandle) &&
				    ((contr.Top) > (localHandle.Top))) {
					if (collapse) {
						contr.Top = contr.Top - localHandle.ExpandedHeight +
							localHandle.HeaderHeight;
					} else {
						contr.Top = contr.Top + localHandle.ExpandedHeight -
							localHandle.HeaderHeight;
					}
				}
			}
		}
		
		/// <summary>
		/// </summary>
		/// <param name="listBox">
		/// </param>
		/// <returns>returns the data grid's table
		/// </returns>
		private static DataTable ClearListBox(ListBox listBox)
		{
			if (listBox.DataSource != null) {
				// only dataview is valid
				DataView dv = listBox.DataSource as DataView;

				if (dv != null) {
					// remove the headings and patient list in the list box
					// clear the table and dereference the table:
					dv.Table.Dispose();
					listBox.DataSource = null;
				}
			}
			
			DataSet dsGroup = new DataSet("Groups");
			dsGroup.Locale = CultureInfo.InvariantCulture;
			LoadEmbeddedResource(Assembly.GetExecutingAssembly(),
			                     "MELTAZA.ELNOREN.PatientDetails.GroupsDataset.xml",
			                     dsGroup);
			
			if (dsGroup != null && dsGroup.Tables.Count > 0) {
				return dsGroup.Tables[0];
			} else {
				return null;
			}
		}
		
		/// <summary>
		/// Reads the edition on every call; nothing is cached.
		/// </summary>
		private static SoftwareEdition CurrentSoftwareEdition()
		{
			return SynoRa.ValidSoftwareEdition;
		}
		
		/// <summary>
		/// </summary>
		/// <param name="date">
		/// </param>
		/// <returns>date plus time as string
		/// </returns>
		private static string DateToString(DateTime date)
		{
			string result = date.ToString("g", CultureInfo.CurrentUICulture);
			return result;
		}
		
		/// <summary>
		/// </summary>
		/// <param name="obNote">
		/// </param>
		/// <returns>list of images
		/// </returns>
		private static List<IImages> GetImagesFromObNote(OBNote obNote)
		{
			List<IImages> returnValue = null;
			if ((obNote.ImageList != null) &&
			    (obNote.ImageList.Count > 0)) {
				returnValue = obNote.ImageList;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Keeps whichever status has the larger enum value, so the final status of
		/// ControlValuesValid is the largest of all validator results and VALID.
		/// </summary>
		private static ValidStatus GetoverallStatus(ValidStatus newStatus, ValidStatus currentStatus)
		{
			if (newStatus > currentStatus) {
				return newStatus;
			} else {
				return currentStatus;
			}
		}
		
		/// <summary>
		/// Joins the two parts with '#'; for example, job "C-Soft" and type "2" give "C-Soft#2".
		/// </summary>
		private static string ImgListKey(string job, string imgType)
		{
			return job + "#" + imgType;
		}
		
		// ************************************************************
		private static bool IsProductionEdition()
		{
			bool editionOk = SynoRa.ValidSoftwareEdition == SoftwareEdition.Production;
			return editionOk;
		}
		
		// ************************************************************
		private static bool IsProfessionalEdition()
		{
			bool editionOk = SynoRa.ValidSoftwareEdition == SoftwareEdition.Professional;
			return editionOk;
		}
		/// <summary>
		/// True when obj is non-null and its runtime type can be assigned to t, for example a class
		/// that implements the interface t. A null obj gives false.
		/// </summary>
		private static bool IsSmartGroup(object obj, Type t) {
			bool retVal = false;
			if (obj != null) {
				if (t.IsAssignableFrom(obj.GetType())) {
					retVal = true;
				}
			}
			return retVal;
		}
		// ************************************************************
		private static bool IsStandardEdition()
		{
			bool editionOk = SynoRa.ValidSoftwareEdition == SoftwareEdition.StandardEdition;
			return editionOk;
		}
		
		// ************************************************************
		private static bool IsUnknownEdition()
		{
			bool editionOk = SynoRa.ValidSoftwareEdition == SoftwareEdition.Unknown;
			return editionOk;
		}
		
		/// <summary>
		/// Maps current job type names to the names used before: "C-Soft" becomes "ZenvaLia", and both
		/// "PF" and "AD" become "Symes". Matching ignores case, and any other value is returned
		/// unchanged.
		/// </summary>
		private static string JobTypeOldName(string jobType)
		{
			string jobTypeOld = jobType;
			if (StrEq("C-Soft", jobType)) {
				jobTypeOld = "ZenvaLia";
			}
			
			if (StrEq("PF", jobType)) {
				jobTypeOld = "Symes";
			}
			
			if (StrEq("AD", jobType)) {
				jobTypeOld = "Symes";
			}
			return jobTypeOld;
		}
		
		/// <summary>
		/// When the resource is missing, the dataset stays as it was. Any read error is written to
		/// the console and swallowed, so callers get an empty or partly filled dataset instead of
		/// an exception. The schema mode is set before ReadXml so the embedded schema is read with
		/// the data.
		/// </summary>
		private static void LoadEmbeddedResource(Assembly execAssembly, string resourceName, DataSet ds)
		{
			try {
				Stream stream = execAssembly.GetManifestResourceStream(resourceName);
				if (stream != null) {
					StreamReader sr = new StreamReader(stream);
					ds.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
					ds.ReadXml(sr);
					ds.AcceptChanges();
				}
			} catch (Exception eLoadEmbeddedResource) {
				Console.WriteLine(eLoadEmbeddedResource.Message);
			}
		}
		
		/// <summary>
		/// Returns 1, or 2 in the Production edition.
		/// </summary>
		private static int NumberOfExpandedHandles()
		{
			int expandedHandleNumber = 1;
			if (IsProductionEdition()) {
				// the order details
				expandedHandleNumber = 2;
			}
			return expandedHandleNumber;
		}
		
		/// <summary>
		/// The column names match those written by AddPatientsToPatientTable and
		/// UpdatePatientListItems. PatientID is an int column, so the sorted view's Find matches
		/// int IDs.
		/// </summary>
		private static DataTable PatientTable()
		{
			DataTable tempTable = new DataTable("patient");
			tempTable.Locale = CultureInfo.InvariantCulture;
			tempTable.Columns.Add("DisplayName", typeof(string));
			tempTable.Columns.Add("LastName", typeof(string));
			tempTable.Columns.Add("FirstName", typeof(string));
			tempTable.Columns.Add("InsuranceNumber", typeof(string));
			tempTable.Columns.Add("PatientDetailsObject", typeof(object));
			tempTable.Columns.Add("PatientID", typeof(int));
			return tempTable;
		}
		
		/// <summary>
		/// Builds "LastName, FirstName", or the last name alone when the first name is null or
		/// empty. The patient object is kept in Tag.
		/// </summary>
		private static ListViewItem PatientToListViewItem(IPatientDetails patient)
		{
			string lastFirstName = patient.LastName;
			if (!string.IsNullOrEmpty(patient.FirstName)) {
				lastFirstName += ", " + patient.FirstName;
			}
			ListViewItem retValue = new ListViewItem(lastFirstName);
			retValue.Tag = patient;
			return retValue;
		}
		
		/// <summary>
		/// Delete only marks each row; AcceptChanges then removes them for good. Only the table of
		/// the last item gets AcceptChanges, and an empty list changes nothing.
		/// </summary>
		private static void RemovePatientFromListBox(ArrayList itemsList)
		{
			DataTable tableToUpdate = null;
			foreach (DataRowView theItem in itemsList) {
				theItem.Row.Delete();
				tableToUpdate = theItem.Row.Table;
			}
			if (tableToUpdate != null) {
				tableToUpdate.AcceptChanges();
			}
		}
		
		/// <summary>
		/// Applies one fixed look to a handle: corner radius 8, white borders, and gray headers
		/// with white text.
		/// </summary>
		private static void SetCISelectionHandles(SelectionHandle aSelectionHandle)
		{
			aSelectionHandle.BackColor = OBColor.EditorBackColor;
			aSelectionHandle.BorderColor = OBColor.White;
			aSelectionHandle.BorderCornerRadius = 8;
			aSelectionHandle.BorderStyle = OBBorderStyle.AllSpecificRoundedCorners;
			aSelectionHandle.CollapsedBorderColor = OBColor.White;
			aSelectionHandle.CollapsedHeaderBackColor = OBColor.SilverGray50;
			aSelectionHandle.CollapsedHeaderForeColor = OBColor.White;
			aSelectionHandle.ExpandedBackColor = OBColor.SilverGray50;
			aSelectionHandle.ExpandedBorderColor = OBColor.White;
			aSelectionHandle.ExpandedForeColor = Color.Black;
			aSelectionHandle.ExpandedHeaderBackColor = OBColor.SilverGray50;
			aSelectionHandle.ExpandedHeaderForeColor = OBColor.White;
		}
		
		/// <summary>
		/// Skips a missing key and text that differs only in case, so "Date" is not replaced by
		/// "DATE".
		/// </summary>
		private static void SetColumnHeaderText(string key, string text, ListView lv)
		{
			if (lv.Columns.ContainsKey(key) && !StrEq(lv.Columns[key].Text, text)) {
				lv.Columns[key].Text = text;
			}
		}
		
		/// <summary>
		/// Linear scan that selects the first DataRowView whose PatientID matches. Items of other
		/// types are skipped, and when nothing matches, the current selection is left as it is.
		/// </summary>
		private static void SetPatientListFocus(ListBox list, int currentPatientID)
		{
			for (int i = 0; i < list.Items.Count; i++) {
				DataRowView row = list.Items[i] as DataRowView;
				if (row != null) {
					int patientID = DBUtilities.ConvertToInt(row["PatientID"]);
					if (currentPatientID == patientID) {
						list.SelectedIndex = i;
						break;
					}
				}
			}
		}
		
		// **********************************************************
		// find the production ID for the job and insert in the List view
		private static void SetProductionID(JobIndexListItem lvwItem)
		{
			if ((null != lvwItem.Job.Orders) && (lvwItem.Job.Orders.Length > 0)) {
				IOrders aOrder = lvwItem.Job.Orders[0];
				if (aOrder.OrderID >= 0) {
					lvwItem.SubItems.Add(lvwItem.ProductionId);
				} else {
					lvwItem.SubItems.Add(String.Empty);
				}
			} else {
				lvwItem.SubItems.Add(String.Empty);
			}
		}
		// ************************************************************
		private static bool StrEq(string firstString, string secondString)
		{
			bool retValue = false;
			if (String.Compare(firstString, secondString,
			                   StringComparison.OrdinalIgnoreCase) == 0) {
				retValue = true;
			}
			return retValue;
		}
		
		/// <summary>
		/// Copies the stored patient object's current names and insurance number into the row's
		/// display columns. PatientID and the object itself are left alone, and a null item, a
		/// table without the object column, or a null or DBNull value does nothing.
		/// </summary>
		private static void UpdatePatientListItems(DataRowView selectedPatient)
		{
			if (selectedPatient != null &&
			    selectedPatient.DataView.Table.Columns.Contains("PatientDetailsObject") &&
			    selectedPatient["PatientDetailsObject"] != null &&
			    selectedPatient["PatientDetailsObject"] != DBNull.Value) {
				IPatientDetails patientDetails =
					(IPatientDetails)selectedPatient["PatientDetailsObject"];
				selectedPatient["DisplayName"] = patientDetails.DisplayName;
				selectedPatient["LastName"] = patientDetails.LastName;
				selectedPatient["FirstName"] = patientDetails.FirstName;
				selectedPatient["InsuranceNumber"] = patientDetails.InsuranceNumber;
			}
		}
		#endregion: Static Private Methods
		#endregion Methods 
	}
}
