/*
 * Supports a patient editor form by filling, drawing and sorting its patient, group and job lists,
 * choosing job icons and column titles, and handling drag-and-drop and clipboard pastes of
 * patients onto groups. Records come from the data layer object dsdl and go either into DataTables
 * and DataViews bound to listGroups and listPatients, or into JobIndexListItem rows in listJobs.
 * Several methods share form state: lastItemIndex is written while dragging and read when group
 * rows are drawn, and patientChangedCancel is raised while the patient selection is rewritten. The
 * software edition decides which columns, icons, selection handles and companies apply. Column
 * setup has an order: LayoutJobList creates the first columns, then SetJobDateColumn adds the date
 * column and installs the sorter.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.CI;

#endregion

namespace MELTAZA.ELNOREN.Forms {
    public partial class PatientDetails : Editor {
        /// <summary>
        /// Switches off both job-related selection handles and empties the job note and order
        /// detail views, so no details of an earlier job stay on screen.
        /// </summary>
        private void DisableJobNotesSelectionHandle() {
            selectionHandleJobNotes.Enabled = false;
            selectionHandleOrder.Enabled = false;
            obNoteJob.Clear();
            obOrderDetails1.Job = null;
        }

        /// <summary>
        /// Builds a display name by replacing "%JobType%" in the template. It starts with the raw
        /// job type name, then looks for a summary entry with an equal name (plain ==). If that
        /// entry's summary text is non-empty, the text is used instead. For example, "My %JobType%
        /// jobs" with name "A" and summary "Alpha" gives "My Alpha jobs", and with an empty summary
        /// it stays "My A jobs". Both branches break, so only the first matching entry counts.
        /// </summary>
        private string DisplayNameFromJobTypeSummary(string myPatientsStr, IJobTypeGroup jobTypeGroup) {
            string displayName = myPatientsStr.Replace("%JobType%", jobTypeGroup.JobTypeName);
            if (JobTypeSummaryTexts != null) {
                foreach (IJobTypeGroup summaryText in JobTypeSummaryTexts) {
                    if (summaryText.JobTypeName == jobTypeGroup.JobTypeName) {
                        // only change the summary if the text in not empty
                        if (String.IsNullOrEmpty(summaryText.JobTypeSummaryText)) {
                            break;
                        }
                        displayName = myPatientsStr.Replace("%JobType%", summaryText.JobTypeSummaryText);
                        break;
                    }
                }
            }
            return displayName;
        }

        /// <summary>
        /// Puts the patient list selection back on the current patient, for example when a change
        /// of patient must not happen. patientChangedCancel is true only while the selection is
        /// being rewritten, so code that reacts to selection changes during these calls can tell
        /// they are programmatic. It must be reset at the end.
        /// </summary>
        private void DontSelectPatient() {
            patientChangedCancel = true;
            // Single selection is switched on first, so ClearSelected followed by SelectedItem
            // leaves exactly one item selected before multi-extended selection comes back.
            listPatients.SelectionMode = SelectionMode.One; // enable singleSelect for the list
            listPatients.ClearSelected();
            listPatients.SelectedItem = CurrentPatientSelectedItem;
            listPatients.SelectionMode = SelectionMode.MultiExtended; // disable singleSelect for the list
            patientChangedCancel = false;
        }

        /// <summary>
        /// Runs a drop that was deferred through dragDropTimer, which keeps the pending
        /// DragEventArgs in its Tag. Stopping the timer first makes each drop run once. Clearing
        /// Tag afterwards stops a later tick from replaying the same drop.
        /// </summary>
        private void dragDropTimer_Tick(object sender, EventArgs e) {
            dragDropTimer.Stop();
            if (dragDropTimer.Tag != null && dragDropTimer.Tag is DragEventArgs) {
                BD4DragDrop((DragEventArgs) dragDropTimer.Tag);
            }
            dragDropTimer.Tag = null;
        }

        /// <summary>
        /// Starts in-place renaming of the first selected item, and does nothing while a job is
        /// open or when nothing is selected. LabelEdit on listJobs is switched on just before
        /// BeginEdit.
        /// </summary>
        private void EditJobListLabel(ListView lv) {
            if (JobIsOpen == true) {
                return;
            }

            if (lv.SelectedItems.Count > 0) {
                listJobs.LabelEdit = true;
                ListViewItem editItem = lv.SelectedItems[0];
                editItem.BeginEdit();
            }
        }

        /// <summary>
        /// Expands each selection handle in the notes panel whose Name matches the given name
        /// through StrEq. A control with a matching name that is not a SelectionHandle is skipped.
        /// </summary>
        private void ExpandSelectionHandle(string selHadlName) {
            foreach (Control ctrl in panelPatientDataBodyNotes.Controls) {
                if (StrEq(ctrl.Name, selHadlName)) {
                    Controls.SelectionHandle tmp = ctrl as Controls.SelectionHandle;
                    if (tmp != null) {
                        tmp.IsExpanded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the jobs of a patient to listJobs. It does nothing unless reference is an
        /// IPatientDetails and the data adapter opens. Jobs arrive in jobSortOrder. Only jobs
        /// created on a date strictly after dateHideJobsOlder are added, comparing dates without
        /// times: with a cutoff of 1 March, a job from 1 March is hidden and one from 2 March is
        /// shown. Existing items are not cleared here.
        /// </summary>
        private void FillJobList(object reference) {
            if (reference is IPatientDetails && dsdl.DataAdapter.Open()) {
                listJobs.SuspendLayout();
                IJobIndex[] jobIndexItems = dsdl.JobGet(reference as IPatientDetails, null, jobSortOrder);
                if (jobIndexItems != null) {
                    foreach (IJobIndex iji in jobIndexItems) {
                        if (DateTime.Compare(iji.DateCreated.Date, dateHideJobsOlder.Date) > 0) {
                            JobIndexListItem item = new JobIndexListItem(iji, SynoRa.ValidSoftwareEdition);
                            if (IsProductionEdition()) {
                                SetProductionID(item);
                            }
                            AddJobDate(item);
                            item.ImageIndex = GetIconIndex(item);
                            // The production ID, date and icon are set on the item before it is
                            // added, and the colour goes onto the ListViewItem returned by Add.
                            ListViewItem lvi = listJobs.Items.Add(item);
                            SetJobForeColour(item, lvi);
                        }
                    }
                }
                listJobs.ResumeLayout();
            }
        }

        /// <summary>
        /// Rebuilds the patient list: it creates the table, fills it with the given patients and
        /// binds a view of it. SetCurrentPatient runs last, so it works on the new binding.
        /// </summary>
        private void FillPatientListBox(IPatientDetails[] patients) {
            DataTable t = PatientTable();
            AddPatientsToPatientTable(patients, t);
            PatientsListDataView(t);
            SetCurrentPatient();
        }

        /// <summary>
        /// Finds the row of a patient by PatientID in the table behind listPatients. A separate
        /// DataView over the same table is sorted by PatientID so Find can search it without
        /// changing the order of the bound view. It returns null when the patient is null, the list
        /// is empty, the source is not a DataView or no row matches.
        /// </summary>
        private DataRowView FindPatient(IPatientDetails currentPatientDetails) {
            DataRowView foundItem = null;
            if (currentPatientDetails != null && listPatients.Items.Count > 0) {
                DataView dataSrcView = listPatients.DataSource as DataView;
                if (dataSrcView != null) {
                    DataView myData = new DataView(dataSrcView.Table);
                    myData.Sort = "PatientID";
                    int idx = myData.Find(currentPatientDetails.PatientID);
                    if (idx >= 0) {
                        foundItem = myData[idx];
                    }
                }
            }
            return foundItem;
        }

        /// <summary>
        /// Reads a user setting, choosing the getter from the type of the default: a bool default
        /// uses the bool getter and an int default uses the int getter. Any other default type, or
        /// a missing appSettings, returns defVal unchanged, so GetAppSetting("X", "a") always
        /// returns "a".
        /// </summary>
        object GetAppSetting(string which, object defVal) {
            object retVal = defVal;
            if (appSettings != null) {
                if (defVal is bool) {
                    retVal = appSettings.GetUserSettingBool(which, (bool) defVal);
                }
                if (defVal is int) {
                    retVal = appSettings.GetUserSettingInt(which, (int) defVal);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the CountryID of the first company linked to the patient. It falls back to
        /// patientCountryID when the lookup returns null or an empty array.
        /// </summary>
        private string GetCompanyCountryID(IPatientDetails patientDetails, string patientCountryID) {
            string retVal = patientCountryID;
            ICompanyDetails[] companies = dsdl.CompanyGet(patientDetails);
            if (companies != null && companies.Length > 0) {
                ICompanyDetails company = companies[0];
                retVal = company.CountryID;
            }
            return retVal;
        }

        /// <summary>
        /// Returns -1 when no company applies. Standard and Professional editions use the home
        /// company. Production uses the CompanyID of the Object in the one selected group row, but
        /// only if that Object is a patient or a company. Zero or several selected rows, or any
        /// other edition, give -1.
        /// </summary>
        private int GetCurrentCompanyID() {
            int retVal = -1;

            if (CurrentSoftwareEdition() == SoftwareEdition.StandardEdition || CurrentSoftwareEdition() == SoftwareEdition.Professional) {
                // 'classic'/'professional' has one company only
                retVal = HomeCompany.CompanyID;
            }
            else if (CurrentSoftwareEdition() == SoftwareEdition.Production && listGroups.SelectedItems.Count == 1) {
                // production can have several companies in the list, return selected
                DataRowView selectedGroup = (DataRowView) listGroups.SelectedItems[0];
                object o = selectedGroup["Object"];
                if (o is IPatientDetails) {
                    retVal = ((IPatientDetails) o).CompanyID;
                }
                else if (o is ICompanyDetails) {
                    retVal = ((ICompanyDetails) o).CompanyID;
                }
                else {
                    retVal = -1;
                }

            }
            return retVal;
        }

        /// <summary>
        /// Prefers currentJobIndex. Only when it is null and exactly one job row is selected does
        /// it take that row's job, storing it in selectedItems.CurrentJobItem and CurrentJob along
        /// the way. With no or several selected rows it returns null.
        /// </summary>
        private IJobIndex GetCurrentJob() {
            IJobIndex retVal = currentJobIndex;
            if (retVal == null && listJobs.SelectedItems != null && listJobs.SelectedItems.Count == 1) {
                JobIndexListItem jili = listJobs.SelectedItems[0] as JobIndexListItem;
                if (jili != null) {
                    selectedItems.CurrentJobItem = jili;
                    CurrentJob = selectedItems.CurrentJobItem.Job;
                    retVal = CurrentJob;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Works out the image-list index for a job row. Each check below overrides the ones before
        /// it, so a production job that is both emailed and closed gets "Closed", and an emailed
        /// job with a non-zero Status gets "Emailed". Forwarded counts only in the standard
        /// edition; Carved and Closed count only in production.
        /// </summary>
        private int GetIconIndex(JobIndexListItem item) {
            int retVal = 0;

            string icn = "Standard";
            IJobIndex fItem = item.Job;
            bool cssEdition = SynoRa.ValidSoftwareEdition == SoftwareEdition.StandardEdition;
            bool sssEdition = SynoRa.ValidSoftwareEdition == SoftwareEdition.Production;

            if (fItem.Status != 0) {
                icn = "Warning";
            }
            if (fItem.Emailed) {
                icn = "Emailed";
            }
            if (cssEdition && fItem.Forwarded) {
                icn = "Forwarded";
            }
            if (sssEdition && fItem.Carved) {
                icn = "Carved";
            }
            if (sssEdition && fItem.Closed) {
                icn = "Closed";
            }

            string imgKey = ImgListKey(JobTypeOldName(fItem.JobType), icn);
            string defKey = ImgListKey("Default", icn);
            // The job-type image is used only if it exists and the job type is listed in
            // JobTypeSummaryTexts. Otherwise the "Default" image with the same state is used, and
            // index 0 if neither image exists.
            if (imageListJobType.Images.ContainsKey(imgKey) && JobTypeInstalled(fItem.JobType)) {
                retVal = imageListJobType.Images.IndexOfKey(imgKey);
            }
            else if (imageListJobType.Images.ContainsKey(defKey)) {
                retVal = imageListJobType.Images.IndexOfKey(defKey);
            }

            return retVal;
        }

        /// <summary>
        /// True when JobTypeSummaryTexts holds an entry whose name matches through
        /// DBUtilities.StrEq. False when the list is null or nothing matches.
        /// </summary>
        private bool JobTypeInstalled(string jobType) {
            bool retVal = false;
            if (JobTypeSummaryTexts != null) {
                foreach (IJobTypeGroup summaryText in JobTypeSummaryTexts) {
                    if (DBUtilities.StrEq(summaryText.JobTypeName, jobType)) {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Loads a job by ID, using a new job object with only JobID set as the query template.
        /// Returns the first match, or null when the query returns null or an empty array.
        /// </summary>
        private IJobIndex GetJobFromDataBase(int jobID) {
            IJobIndex newJob = dsdl.JobNew();
            newJob.JobID = jobID;
            IJobIndex[] ji = dsdl.JobGet(newJob, null, JobSort.JobReference);
            if (ji != null && ji.Length > 0) {
                newJob = ji[0];
            }
            else {
                newJob = null;
            }
            return newJob;
        }

        /// <summary>
        /// Production and Professional editions load all job type groups through a null filter.
        /// Other editions load only the groups of the home company, and get null when there is no
        /// home company.
        /// </summary>
        private IJobTypeGroup[] GetJobTypeGroups() {
            IJobTypeGroup[] retVal = null;
            if (IsProductionEdition() || IsProfessionalEdition()) {
                retVal = dsdl.JobTypeGroupGet(null);
            }
            else {
                if (HomeCompany != null) {
                    IJobTypeGroup jobTypeGroup = dsdl.JobTypeGroupNew();
                    jobTypeGroup.CompanyID = HomeCompany.CompanyID;
                    retVal = dsdl.JobTypeGroupGet(jobTypeGroup);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Pastes a patient from the clipboard into the selected group. Only the ObjectId of the
        /// clipboard object is carried over, into a new patient object used as the key. The patient
        /// list is refreshed only when the add succeeds. Nothing happens if the clipboard holds no
        /// such object, no group row is selected, or the selected row's Object is not a group.
        /// </summary>
        private void GetPatientFromClipboard() {
            DataLayerObject o = ClipboardUtils.GetPatientDataFromClipboard(typeof(DataLayerObject)) as DataLayerObject;
            if (o != null && listGroups.SelectedIndex >= 0) {
                DataRowView item = listGroups.Items[listGroups.SelectedIndex] as DataRowView;
                IGroupDetails g = item["Object"] as IGroupDetails;
                if (g != null) {
                    IPatientDetails p = dsdl.PatientNew();
                    p.PatientID = o.ObjectId;
                    if (dsdl.GroupAddPatient(g, p)) {
                        UpdatePatientList();
                    }
                }
            }
        }

        /// <summary>
        /// Loads a patient by ID with a template that has only PatientID set, passing
        /// DateTime.MinValue as the date argument. Returns the first match, or null when nothing
        /// comes back.
        /// </summary>
        private IPatientDetails GetPatientFromDataBase(int patientID) {
            IPatientDetails pd = dsdl.PatientNew();
            pd.PatientID = patientID;
            IPatientDetails[] p = dsdl.PatientGet(pd, DateTime.MinValue);
            if (p != null && p.Length > 0) {
                pd = p[0];
            }
            else {
                pd = null;
            }
            return pd;
        }

        /// <summary>
        /// Returns the translation for id, or "#" followed by the id in invariant digits (for
        /// example "#16049") when no translation source is loaded.
        /// </summary>
        private string GetTranslation(int id) {
            string retVal = "#" + id.ToString(CultureInfo.InvariantCulture);
            if (patientTranslation != null) {
                retVal = patientTranslation.GetTranslation((long) id);
            }
            return retVal;
        }

        /// <summary>
        /// Passes the default text on to the translation source. Without a source the result is
        /// still "#" plus the id, not defaultValue.
        /// </summary>
        private string GetTranslation(int id, string defaultValue) {
            string retVal = "#" + id.ToString(CultureInfo.InvariantCulture);
            if (patientTranslation != null) {
                retVal = patientTranslation.GetTranslation(id, defaultValue);
            }
            return retVal;
        }

        /// <summary>
        /// Adds a newly created group to the list. It ignores null arguments and negative IDs,
        /// reloads the group by ID within the home company, and appends a row with the smart-group
        /// icon and the Descending sort value to the table behind listGroups. It then focuses the
        /// new row. BeginUpdate and EndUpdate hold back repaints until the row is in place.
        /// </summary>
        private void group_GroupAdded(object sender, GroupAddedEventArgs e) {
            if (e != null && e.GroupID >= 0) {
                listGroups.BeginUpdate();
                IGroupDetails newGroup = dsdl.GroupNew();
                newGroup.GroupID = e.GroupID;
                newGroup.CompanyID = HomeCompany.CompanyID;
                IGroupDetails[] ngl = dsdl.GroupGet(newGroup);
                if (ngl != null && ngl.Length > 0) {
                    DataView dataSrcView = listGroups.DataSource as DataView;
                    if (dataSrcView != null) {
                        AddGroupsTableRow(dataSrcView.Table, ngl[0].ToString(), -1, ngl[0], GroupIconsEnum.PatientsSmartGroup,
                            (int) SortOrder.Descending);
                        SetGroupFocus(ngl[0]);
                    }
                }
                listGroups.EndUpdate();
            }
        }

        /// <summary>
        /// Renames the first selected group row: the new name goes into DisplayName at once. The
        /// row's Object is replaced only if the group can be reloaded by ID within the home
        /// company.
        /// </summary>
        private void group_GroupModified(object sender, GroupModifiedEventArgs e) {
            DataRowView selectedGroup = (DataRowView) listGroups.SelectedItems[0];
            selectedGroup["DisplayName"] = e.GroupName;

            IGroupDetails newGroup = dsdl.GroupNew();
            newGroup.GroupID = e.GroupID;
            newGroup.CompanyID = HomeCompany.CompanyID;
            IGroupDetails[] ngl = dsdl.GroupGet(newGroup);
            if (ngl != null && ngl.Length > 0) {
                IGroupDetails group = ngl[0];
                selectedGroup["Object"] = group; // save the new object name
                selectedGroup.Row.AcceptChanges(); // and accept the changes otherwise they are reverted
            }
        }

#pragma warning disable 168
        /// <summary>
        /// Returns the Object column of the first selected group row, or null when nothing is
        /// selected or the item is not a DataRowView.
        /// </summary>
        private object GroupListSelectedItem() {
            object retVal = null;
            if (listGroups.SelectedItems != null && listGroups.SelectedItems.Count > 0) {
                DataRowView drv = listGroups.SelectedItems[0] as DataRowView;
                if (drv != null) {
                    retVal = drv["Object"];
                }
            }
            return retVal;
        }
#pragma warning restore 168

        /// <summary>
        /// Toggles the groups panel by asking for the opposite of its current visibility.
        /// </summary>
        private void GroupsChangeVisible() {
            GroupsChangeVisible(!panelPatientSelectionGroups.Visible);
        }

        /// <summary>
        /// Acts only when the patient selection panel is visible and the requested state differs
        /// from the current one, so widths are never adjusted twice. Hiding shrinks the selection
        /// panel by the groups panel width and widens the details panel by half of it; showing
        /// reverses both. With a 200-pixel groups panel, the selection panel loses 200 and the
        /// details panel gains 100. The button arrow and the group menu item follow the state.
        /// </summary>
        private void GroupsChangeVisible(bool visible) {
            if (panelPatientSelection.Visible && panelPatientSelectionGroups.Visible != visible) {
                panelPatientSelectionGroups.Visible = visible;
                if (panelPatientSelectionGroups.Visible == false) {
                    buttonShowGroups.Text = "<";
                    panelPatientSelection.Width = panelPatientSelection.Width - panelPatientSelectionGroups.Width;
                    panelPatientDataBodyDetails.Width = panelPatientDataBodyDetails.Width + (panelPatientSelectionGroups.Width / 2);
                    mnuFileGroup.Enabled = false;
                }
                else {
                    buttonShowGroups.Text = ">";
                    panelPatientSelection.Width = panelPatientSelection.Width + panelPatientSelectionGroups.Width;
                    panelPatientDataBodyDetails.Width = panelPatientDataBodyDetails.Width - (panelPatientSelectionGroups.Width / 2);
                    mnuFileGroup.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Hides the separator and the four export/import entries of the job context menu.
        /// </summary>
        private void HideExportMenuItems() {
            mnuContextJobSep1.Visible = false;
            mnuContextJobExportObd.Visible = false;
            mnuContextJobImportObd.Visible = false;
            mnuContextJobExportBd4.Visible = false;
            mnuContextJobImportBd4.Visible = false;
        }

        /// <summary>
        /// Acts only for smart groups: it builds a configured smart-group dialog, refreshes the
        /// group list from it, then disposes it.
        /// </summary>
        private void HideGroups(GroupIconsEnum groupType) {
            if (groupType == GroupIconsEnum.SmartGroup) {
                SmartGroupDialog sgd = InitSmartGroupDialog();
                UpdateGroupList(sgd);
                sgd.Dispose();
            }
        }

        /// <summary>
        /// Returns a new address control for the current UI language. A control passed in is
        /// disposed first, so the caller must replace its own reference with the returned one. The
        /// new control is wired to the value-changed and country-changed handlers.
        /// </summary>
        private OBAddress InitAddressControl(OBAddress ctrl) {
            if (ctrl != null) {
                ctrl.Dispose();
                ctrl = null;
            }
            if (ctrl == null) {
                ctrl = OBAddressLoader.InitialiseAddressControl(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                ctrl.ValueChanged += patientDetails_ValueChanged;
                ctrl.CountryChanged += obAddress_CountryChanged;
            }
            return ctrl;
        }

        /// <summary>
        /// Sets up the birthday picker with a default of 1 January 1950, a range from
        /// DBUtilities.MinDate to today, a translated hint and no check mark. Layout is suspended
        /// while these properties change.
        /// </summary>
        private void InitDateBirthDay() {
            dateBirthday.SuspendLayout();

            dateBirthday.DateTimePickerDefaultValue = new DateTime(1950, 1, 1);
            dateBirthday.DateTimePickerMaxDate = DateTime.Today;
            dateBirthday.DateTimePickerMinDate = DBUtilities.MinDate;

            dateBirthday.InfoText = GetTranslation(21202, "It's possible to enter a date directly into the fields.");
            dateBirthday.CheckMark = false;

            dateBirthday.ResumeLayout();
        }

        private void InitDragDropTimer() {
            // dragDropTimer is drag/drop delay timer used to set focus on patient records list box
            dragDropTimer.Interval = 10;
            // Each call attaches another Tick handler, so this set-up is meant to run once.
            dragDropTimer.Tick += dragDropTimer_Tick;
        }

        /// <summary>
        /// Rebuilds the job icon list: it clears it, then adds state icons for the default and
        /// built-in job types from two source image lists. Keys combine job type and state,
        /// matching the keys looked up in GetIconIndex. Plugin images are collected from OBRootPath
        /// and added only while myJobListImagesPlugins is still null.
        /// </summary>
        private void InitImageListJobType() {
            string[] imgKey = { "Emailed", "Warning", "Carved", "Forwarded", "Closed" };
            imageListJobType.Images.Clear();

            string[] jobTypeDefault = { "Default", "ZenvaLia", "ShapeSystem", "ValvoVik" };
            CreateIconsAddToImageListJobType(jobTypeDefault, imgKey, imageListMiscellenious);

            string[] jobTypeSource = { "SD", "TH", "ED", "TR", "WD", "TC", "HD", "TF", "KD", "TT", "Symes", "Chopart"};
            CreateIconsAddToImageListJobType(jobTypeSource, imgKey, imageListSourceJobType);

            if (myJobListImagesPlugins == null) {
                myJobListImagesPlugins = MELTAZA.ELNOREN.Forms.Controls.Plugins.CollectImagesPlugins(OBRootPath);
                AddIconsToImageListJobType(myJobListImagesPlugins, imgKey);
            }
        }

        /// <summary>
        /// The order handle shows in the Production and Professional editions; the customer notes
        /// handle shows only in Production.
        /// </summary>
        private void InitOrderHandle() {
            selectionHandleOrder.Visible = IsProductionEdition() || IsProfessionalEdition();
            selectionHandleCustomerNotes.Visible = IsProductionEdition();
        }

        /// <summary>
        /// Restores expanded selection handles from the user setting "SelectionHandleStatus".
        /// Nothing happens when appSettings is null.
        /// </summary>
        void InitPatientDetails() {
            if (appSettings != null) {
                string sels = appSettings.GetUserSetting("SelectionHandleStatus", String.Empty);
                InitSelectionHandles(sels);
            }
        }

        /// <summary>
        /// Call this function during the initialisation of the editor
        /// </summary>
        /// <param name="setting"></param>
        void InitSelectionHandles(string setting) {
            // Runs only in the Production edition. The setting is a "|"-separated list of handle
            // names with empty entries dropped, so "A||B" expands A and B.
            if (IsProductionEdition()) {
                string[] selections = setting.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < selections.Length; i++) {
                    ExpandSelectionHandle(selections[i]);
                }
            }
        }

        /// <summary>
        /// Returns null when there is no home company. Otherwise it creates the dialog and sets the
        /// data layer, user path, home company ID, edition and summary texts, calling InitDialog
        /// last once all of them are in place. The caller owns the dialog and disposes it.
        /// </summary>
        private SmartGroupDialog InitSmartGroupDialog() {
            SmartGroupDialog sgd = null;
            if (HomeCompany != null) {
                sgd = new SmartGroupDialog(OBRootPath, patientTranslation);
                sgd.DataLayer = dsdl;
                sgd.PathCurrentUser = appSettings.PathCurrentUser;
                if (HomeCompany != null) {
                    sgd.HomeCompanyID = HomeCompany.CompanyID;
                }
                else {
                    sgd.HomeCompanyID = -1;
                }
                sgd.SWEdition = SynoRa.ValidSoftwareEdition;
                sgd.JobTypeSummaryTexts = JobTypeSummaryTexts;
                sgd.InitDialog();
            }
            return sgd;
        }

        /// <summary>
        /// Shows validation failures: it highlights the invalid controls, shows the message with a
        /// warning icon for recoverable failures and an error icon otherwise, then removes the
        /// highlight. When a control for focus exists it gets focus and the result becomes false;
        /// otherwise the incoming result is returned unchanged.
        /// </summary>
        private bool InvalidPatientDetails(InvalidElements myInvalidElements, ValidStatus validateResult, bool result) {
            myInvalidElements.HighlightAllControls();
            MessageBoxIcon messageBoxIcon = MessageBoxIcon.Error;
            if (validateResult == ValidStatus.recoverable) {
                messageBoxIcon = MessageBoxIcon.Warning;
            }
            MessageBox.Show(this, myInvalidElements.ValidationMessage, Application.ProductName, MessageBoxButtons.OK, messageBoxIcon);
            myInvalidElements.UnHighlightAllControls();
            if (myInvalidElements.ControlForFocus != null) {
                myInvalidElements.ControlForFocus.SetFocus();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Compares companies by CompanyGUID; a null company gives false. HomeCompany must not be
        /// null here.
        /// </summary>
        private bool IsHomeCompany(ICompanyDetails company) {
            bool retVal = false;
            if (company != null && company.CompanyGUID == HomeCompany.CompanyGUID) {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Asks a question using translation 16049 as the text and the job's customer reference as
        /// the caption. It returns Ignore without showing anything when there is no current job or
        /// its JobID is negative.
        /// </summary>
        private DialogResult JobDetailsMessageBox(MessageBoxButtons msgButtons) {
            DialogResult retVal = DialogResult.Ignore;
            if (CurrentJob != null && CurrentJob.JobID >= 0) {
                string s = CurrentJob.CustomersJobRef;
                retVal = MessageBox.Show(this, GetTranslation(16049), s, msgButtons, MessageBoxIcon.Question);
            }
            return retVal;
        }
    

        /// <summary>
        /// Mark job as closed. If job was not closed this updates the database 
        /// with current date. If the job was closed then the date is changed to
        /// minimum date meaning that the flag is disabled (Closed = false).
        /// </summary>
        private void JobMarkAsClosed() {
            // The closed state lives in the DateClosed of the job's first order; nothing happens
            // when the job has no orders. Reopening stores DBUtilities.MinDate and refreshes the
            // list without any email. Closing stamps the current time and refreshes. Then, if the
            // context menu Tag holds a job item, it loads that job's data into a DataBlob and
            // raises an email reply request of type SendStatusClosed.
            IOrders[] jo = CurrentlySelectedJob.Orders;
            if (jo != null && jo.Length > 0) {
                if (CurrentlySelectedJob.Closed) {
                    jo[0].DateClosed = DBUtilities.MinDate;
                    dsdl.OrderUpdate(jo[0]);
                    UpdateJobList(CurrentPatient);
                    return;
                }
                jo[0].DateClosed = DateTime.Now;
                dsdl.OrderUpdate(jo[0]);
                UpdateJobList(CurrentPatient);
                DataBlob db = new DataBlob();
                JobIndexListItem ji = mnuContextJobs.Tag as JobIndexListItem;
                if (ji != null) {
                    dsdl.JobGet(ji.Job, db, JobSort.DateCreated);
                    OnEmailReplyRequest(new EmailReplyRequestEventArgs(EmailReplyRequestType.SendStatusClosed, db));
                }
            }
        }

        /// <summary>
        /// Installs a new sorter on listJobs. If a sorter already exists, its SortColumn replaces
        /// the sortColumn passed in, so the column the user sorted by is kept when the sort order
        /// changes.
        /// </summary>
        private void SetJobListColumnSorter(JobSort jobSortOrder, int sortColumn) {
            ListViewColumnSorter jobListColumnSorter = listJobs.ListViewItemSorter as ListViewColumnSorter;
            if (jobListColumnSorter != null) {
                sortColumn = jobListColumnSorter.SortColumn;
            }
            jobListColumnSorter = new ListViewColumnSorter(jobSortOrder, sortColumn);
            listJobs.ListViewItemSorter = jobListColumnSorter;
        }

        /// <summary>
        /// Creates the columns only once: the reference column, plus ProductionID in production, in
        /// details view. Headers are clickable only in production. When columns already exist it
        /// only clears the items. The date column is added separately by SetJobDateColumn.
        /// </summary>
        private void LayoutJobList() {
            bool production = SynoRa.ValidSoftwareEdition == SoftwareEdition.Production;
            if (listJobs.Columns.Count == 0) {
                ColumnHeader ch = listJobs.Columns.Add(GetTranslation(21111, "Job reference"), 200, HorizontalAlignment.Left);
                ch.Name = ColJobs.JobReference.ToString();
                if (production) {
                    ch = listJobs.Columns.Add(GetTranslation(21130, "ProductionID"), 100, HorizontalAlignment.Center);
                    ch.Name = ColJobs.ProductionID.ToString();
                }
                listJobs.View = View.Details;
                // To avoid problems with the column header response the column widths will remain
                // fixed if the ProductionID column is missing.
                if (production) {
                    listJobs.HeaderStyle = ColumnHeaderStyle.Clickable;
                }
                else {
                    listJobs.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                }
            }
            else {
                listJobs.Items.Clear();
            }
        }

        /// <summary>
        /// Makes sure the date column exists and titles it "Modified" for modified-date orders in
        /// either direction, or "Created" for any other order. A new column is 75 pixels wide and
        /// right-aligned. Its index is then passed to the sorter set-up.
        /// </summary>
        private void SetJobDateColumn(JobSort sortOrder) {
            int colIdx = 0;
            ColumnHeader ch = listJobs.Columns[ColJobs.JobDate.ToString()];
            if (ch != null) {
                if (sortOrder == JobSort.DateModified || sortOrder == JobSort.DateModifiedReverse) {
                    ch.Text = GetTranslation(21113, "Modified");
                    colIdx = ch.Index;
                }
                else {
                    ch.Text = GetTranslation(21112, "Created");
                    colIdx = ch.Index;
                }
            }
            else {
                if (sortOrder == JobSort.DateModified || sortOrder == JobSort.DateModifiedReverse) {
                    ch = listJobs.Columns.Add(GetTranslation(21113, "Modified"), 75, HorizontalAlignment.Right);
                    ch.Name = ColJobs.JobDate.ToString();
                    colIdx = ch.Index;
                }
                else {
                    ch = listJobs.Columns.Add(GetTranslation(21112, "Created"), 75, HorizontalAlignment.Right);
                    ch.Name = ColJobs.JobDate.ToString();
                    colIdx = ch.Index;
                }
            }
            SetJobListColumnSorter(JobSortOrder, colIdx);
        }

#pragma warning disable 168
        /// <summary>
        /// Maps the drop point from screen to list coordinates to find the group row under the
        /// cursor. If the dragged data is a DataRowView whose table has a PatientDetailsObject
        /// column holding a patient, that patient is added to the row's group. The lists are not
        /// refreshed here.
        /// </summary>
        private void listGroups_DragDrop(object sender, DragEventArgs e) {
            ListBox lb = (ListBox) sender;
            Point locationDrop = lb.PointToClient(new Point(e.X, e.Y));
            int idx = lb.IndexFromPoint(locationDrop);
            DataRowView dataItem = idx >= 0 ? (DataRowView) lb.Items[idx] : null;
            if (dataItem != null) {
                object groupObject = dataItem["Object"];
                IGroupDetails group = groupObject as IGroupDetails;
                if (groupObject != null) {
                    object o = e.Data.GetData(typeof(DataRowView));
                    if (o != null) {
                        DataRowView dataRowView = (DataRowView) o;
                        if (dataRowView.Row.Table.Columns.Contains("PatientDetailsObject")) {
                            if (dataRowView["PatientDetailsObject"] is IPatientDetails) {
                                IPatientDetails patientObject = (IPatientDetails) dataRowView["PatientDetailsObject"];
                                dsdl.GroupAddPatient(group, patientObject);
                            }
                        }
                    }
                }
            }
        }
#pragma warning restore

        /// <summary>
        /// Allows a copy only when the dragged data carries a DataRowView; anything else is
        /// refused.
        /// </summary>
        private void listGroups_DragEnter(object sender, DragEventArgs e) {
            object o = e.Data.GetData(typeof(DataRowView));
            if (o != null) {
                e.Effect = DragDropEffects.Copy;
            }
            else {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Keeps lastItemIndex on the row under the cursor and invalidates the list when that row
        /// changes, so DrawItem repaints the highlight. Copy is allowed only over rows whose Object
        /// is a group. Outside any row, both the effect and lastItemIndex stay as they were. The
        /// row is read from the DataView by the list index, so the view order must match the list
        /// order.
        /// </summary>
        private void listGroups_DragOver(object sender, DragEventArgs e) {
            ListBox lb = (ListBox) sender;
            Point dropPoint = new Point(e.X, e.Y);
            Point mouseClient = lb.PointToClient(dropPoint);
            int idx = lb.IndexFromPoint(mouseClient);
            if (idx >= 0) {
                if (lastItemIndex != idx) {
                    lb.Invalidate();
                }
                e.Effect = DragDropEffects.None;
                DataView dataSrcView = lb.DataSource as DataView;
                if (dataSrcView != null) {
                    if (dataSrcView.Count > 0) {
                        DataRowView dataItem = dataSrcView[idx];
                        object groupObject = dataItem["Object"];
                        if (groupObject is IGroupDetails) {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                }
                lastItemIndex = idx;
            }
        }

        /// <summary>
        /// Owner-draws a group row. Selected rows get dark grey; the row under a drag
        /// (lastItemIndex) gets light blue if its Object is a group; other rows get white. The icon
        /// is drawn at 18×18 on the left, and the name starts at the icon's width, 2 pixels down. A
        /// Sort value of 1 draws the name bold and blue, any other value normal and black.
        /// </summary>
        private void listGroups_DrawItem(object sender, DrawItemEventArgs e) {
            Brush bgcolor = Brushes.White, fgNormal = Brushes.Black, bgSelected = Brushes.DarkGray, fgSmart = Brushes.Blue;
            ListBox lb = sender as ListBox;
            if (lb != null && e.Index >= 0) {
                DataView dataSrcView = lb.DataSource as DataView;
                if (dataSrcView != null) {
                    if (dataSrcView.Count > 0 && e.Index < dataSrcView.Count) {
                        bool itemSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                        DataRowView group = dataSrcView[e.Index];
                        string groupName = group["DisplayName"].ToString();
                        int groupIcon = (int) group["Icon"];
                        int groupSort = (int) group["Sort"];
                        Image groupImage = imageListGroups.Images[groupIcon];

                        if (lastItemIndex == e.Index) {
                            object o = group["Object"] as IGroupDetails;
                            if (o != null) {
                                bgcolor = Brushes.LightBlue;
                            }
                        }

                        if (itemSelected) {
                            e.Graphics.FillRectangle(bgSelected, e.Bounds);
                        }
                        else {
                            e.Graphics.FillRectangle(bgcolor, e.Bounds);
                        }
                        e.Graphics.DrawImage(groupImage, e.Bounds.X, e.Bounds.Y, 18, 18);

                        if (groupSort == 1) {
                            e.Graphics.DrawString(groupName, OBFont.StandardBold, fgSmart, groupImage.Width, e.Bounds.Y + 2);
                        }
                        else {
                            e.Graphics.DrawString(groupName, OBFont.Standard, fgNormal, groupImage.Width, e.Bounds.Y + 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the menus for the group list whenever it gets focus.
        /// </summary>
        private void listGroups_Enter(object sender, EventArgs e) {
            UpdateMenu(listGroups);
        }

        /// <summary>
        /// Ctrl+V, handled on key up, pastes a patient from the clipboard into the selected group.
        /// </summary>
        private void listGroups_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.V && e.Control) {
                GetPatientFromClipboard();
            }
        }

        /// <summary>
        /// Sets the row height to the measured height of the name in the standard font plus 4
        /// pixels of padding, cut to an int: a measured 15.6 gives 19.
        /// </summary>
        private void listGroups_MeasureItem(object sender, MeasureItemEventArgs e) {
            if (e.Index >= 0) {
                ListBox lb = (ListBox) sender;
                DataRowView group = (DataRowView) lb.Items[e.Index];
                string groupname = group["DisplayName"].ToString();
                SizeF size = e.Graphics.MeasureString(groupname, OBFont.Standard);
                size.Height += 4;
                e.ItemHeight = (int) size.Height;
            }
        }
    }
}
