namespace MELTAZA.ELNOREN.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Forms;
    using MELTAZA.ELNOREN.Applications;
    using MELTAZA.ELNOREN.DataLayer;
    using MELTAZA.ELNOREN.Editors;
    using MELTAZA.ELNOREN.Forms.Controls;
    using MELTAZA.ELNOREN.Tools;
    using MELTAZA.CI;
    using MELTAZA.ELNOREN.Data;

    public partial class PatientDetails : MELTAZA.ELNOREN.Editors.Editor
    {
        /// <summary>
        /// Opens the dialog for a new smart group.
        /// </summary>
        private void mnuFileGroupSmartNew_Click(object sender, EventArgs e)
        {
            this.SuspendLayout();

            // Creates the smart group dialog and shows it modally. It is disposed after closing
            // because a form shown with ShowDialog is not disposed when it closes.
            SmartGroupDialog frm = InitSmartGroupDialog();
            frm.ShowDialog();
            frm.Dispose();

            this.ResumeLayout();
        }

        private void mnuFileJobDelete_Click(object sender, EventArgs e)
        {
            // Jobs are deleted only while the job list has focus, so the shared menu command
            // cannot act on a selection in another list.
            if (listJobs.Focused)
            {
                this.DeleteJobs();
            }
        }

        private void mnuFileJobNew_Click(object sender, EventArgs e)
        {
            this.NewJob();
        }

        private void mnuFilePatientDelete_Click(object sender, EventArgs e)
        {
            // Patients are deleted only while the patient list has focus, so the command never
            // removes patients whose list is not the active one.
            if (listPatients.Focused)
            {
                this.DeletePatients();
            }
        }

        private void ModifyEditMenu()
        {
            // With no group selected, the menu text stays as it was. The text switches to group
            // deletion only when the selected item's "Object" is an IGroupDetails.
            DataRowView selGroup = listGroups.SelectedItem as DataRowView;
            if (selGroup != null)
            {
                object selItem = selGroup["Object"];
                if (typeof(IGroupDetails).IsAssignableFrom(selItem.GetType()))
                {
                    mnuEditPatientDelete.Text = GetTranslation(20112);  //Delete Groups...
                }
                else
                {
                    mnuEditPatientDelete.Text = GetTranslation(20111);  //Delete Patients...
                }
            }
        }

        /// <summary>
        /// Handles the state of the job is well defined.
        /// We are using this routine to ensure that the job is not loaded in the job editor.
        /// </summary>
        private void ModifyJobContents()
        {
            // Opens a job only when exactly one job is selected. With zero or several selected,
            // nothing is loaded.
            if (listJobs.SelectedItems.Count == 1)
            {
                JobIndexListItem jiLitem = listJobs.SelectedItems[0] as JobIndexListItem;
                if (jiLitem != null)
                {
                    LoadJob(jiLitem.Job, true);
                }
            }
        }

        private void ModifyPatientList(IPatientDetails currentPatient)
        {
            // If the patient already has a row, that row is updated in place. Otherwise a new row
            // is appended.
            DataRowView drV = this.FindPatient(currentPatient);

            if (drV != null)
            {
                // A clone is stored so the row keeps its own copy of the patient and later edits
                // to the current patient do not reach it unseen.
                drV["PatientDetailsObject"] = currentPatient.Clone();
                drV["DisplayName"] = currentPatient.DisplayName;
                drV["LastName"] = currentPatient.LastName;
                drV["FirstName"] = currentPatient.FirstName;
                drV["InsuranceNumber"] = currentPatient.InsuranceNumber;
                drV["PatientID"] = currentPatient.PatientID;
                // AcceptChanges marks the row as unchanged, so these display updates are not
                // treated as pending edits of the table.
                drV.Row.AcceptChanges();
            }
            else
            {
                // This branch reads CurrentPatient, not the currentPatient parameter. Both are
                // expected to refer to the same patient here.
                DataTable patientTable = ((DataView)this.listPatients.DataSource).Table;
                DataRow row = patientTable.NewRow();

                row["DisplayName"] = CurrentPatient.DisplayName;
                row["LastName"] = CurrentPatient.LastName;
                row["FirstName"] = CurrentPatient.FirstName;
                row["InsuranceNumber"] = CurrentPatient.InsuranceNumber;
                row["PatientDetailsObject"] = CurrentPatient.Clone();
                row["PatientID"] = CurrentPatient.PatientID;

                patientTable.Rows.Add(row);
                row.AcceptChanges();
            }
        }

        /// <summary>
        /// Called to collapsing selection handle event is fired when the collapsing of a selection handle.
        /// Even the sender must cancle it, when the collapsing is not possible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveButtonsCollapsing(object sender, CancelEventArgs e)
        {
            SelectionHandle shSender = sender as SelectionHandle;

            // Only handles inside the notes body panel are tracked in the expansion queue. Other
            // handles only cause the status to be saved.
            if ((shSender != null) && (shSender.Parent.Equals(panelPatientDataBodyNotes)))
            {
                ArrangeSelectionHandles(shSender, true);
                // Takes the collapsed handle out of the queue so it does not count toward the
                // expansion limit.
                this.RemoveFromQueue(shSender);
            }
            this.SaveSelectionHandleStatus();
        }

        /// <summary>
        /// Called to expanding selection handle. Event is fired when the expanding of a selection handle.
        /// Even the sender must cancle it, when the expand opertion is not possible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveButtonsExpanding(object sender, CancelEventArgs e)
        {
            // The queue is created lazily on the first expansion. Other code must allow it to be
            // null until then.
            if (this.selHdlExpandedList == null)
            {
                selHdlExpandedList = new Queue<SelectionHandle>();
            }
            SelectionHandle shSender = sender as SelectionHandle;

            if ((shSender != null) && (shSender.Parent.Equals(panelPatientDataBodyNotes)))
            {
                // Zuklappen, wenn Maximum der zulässigen Expansionen erreicht ist.
                if (selHdlExpandedList.Count >= NumberOfExpandedHandles())
                {
                    // The queue acts as FIFO. When the limit is reached, the handle expanded
                    // longest ago is collapsed first. For example, with a limit of 2 and handles A
                    // then B expanded, expanding C collapses A and leaves B and C in the queue.
                    SelectionHandle dequeueSH = selHdlExpandedList.Dequeue();
                    dequeueSH.IsExpanded = false;
                }
                selHdlExpandedList.Enqueue(shSender);
                ArrangeSelectionHandles(shSender, false);
            }
            this.SaveSelectionHandleStatus();
        }

        private void NewJob()
        {
            // With no current patient, the job type tab opens without checks. Otherwise listeners
            // may veto the new job, and the patient must validate and save first.
            if (CurrentPatient != null)
            {
                if (OnNewJobSelected())
                {
                    if (ValidateAndSavePatientDetails())
                    {
                        this.MenusChangesOnLoadJob();
                        // The new job is tied to the current patient's ID before the tab switch,
                        // so the job type page works with an owned job.
                        this.CurrentJob = this.dsdl.JobNew();
                        this.CurrentJob.PatientID = CurrentPatient.PatientID;
                        OnTabSwitchRequest(new TabSwitchRequestedEventArgs("JobType"));
                    }
                }
            }
            else
            {
                MenusChangesOnLoadJob();
                OnTabSwitchRequest(new TabSwitchRequestedEventArgs("JobType"));
            }
        }


        private void NewPatient()
        {
            bool newPatient = true;

            // A negative company ID means no group is available to hold the patient. The message
            // depends on the software edition.
            int companyId = GetCurrentCompanyID();
            // check if at least one group is available
            if (companyId < 0)
            {
                if (CurrentSoftwareEdition() == SoftwareEdition.Client)
                {
                    MessageBox.Show(this, GetTranslation(16008), GetTranslation(16009), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(this, GetTranslation(16026), GetTranslation(16009), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            if ((NewPatientSelected != null) && (CurrentPatient != null))
            {
                PatientSelectedEventArgs eventArgs = new PatientSelectedEventArgs();
                eventArgs.CurrentPatientID = CurrentPatient.PatientID;
                // The default is Cancel, so a listener must set a different result for the new
                // patient to go ahead.
                eventArgs.DlgResult = DialogResult.Cancel;

                NewPatientSelected(this, eventArgs);

                if (eventArgs.DlgResult == DialogResult.Cancel)
                {
                    newPatient = false;
                }
            }

            if (newPatient)
            {
                OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Patient"));

                // Pending edits of the shown patient go through the change check before the fields
                // are cleared. Otherwise they would be lost.
                if (textLastName.Text.Length > 0 || textFirstName.Text.Length > 0)
                {
                    PatientChanged((DataRowView)listPatients.SelectedItem);
                }

                this.ClearPatientDetails();

                this.CurrentPatient = this.dsdl.PatientNew();
                // New guid
                CurrentPatient.PatientGUID = Guid.NewGuid();
                CurrentPatient.CompanyID = companyId;
                CurrentPatient.Changed = true;

                ChangeAddressControl(this.HomeCompany.CountryID);
                obAddress.Address = dsdl.AddressNew();
                PanelPatientDataEnabled(true);

                // Clears the list selection so that no existing patient row stays linked to the
                // new record.
                listPatients.SelectedIndex = -1;
                listPatients.SelectedItem = null;
                CurrentPatientSelectedItem = null;

                textLastName.Focus();
            }
        }

        private void obAddress_CountryChanged(object sender, CountryChangedEventArgs e)
        {
            // Replaces the address control with one for the new country. The new instance needs
            // its handlers attached again, because the handlers belonged to the old control.
            this.obAddress.CountryID = e.CountryID;

            this.obAddress = OBAddressLoader.ReplaceAddressControl(obAddress.Parent, obAddress, this.obAddress.CountryID);
            this.obAddress.CountryChanged += new CountryChangedEventHandler(this.obAddress_CountryChanged);
            this.obAddress.ValueChanged += new OnValueChanged(patientDetails_ValueChanged);
            this.TranslateAddressControl();

            OnCountryChanged(e);

            this.obAddress.SetFocusToCountry();
        }

        private void obNoteCustomer_Validated(object sender, EventArgs e)
        {
            ICompanyDetails cd = this.obNoteCustomer.Tag as ICompanyDetails;
            // The comparison ignores case, so changes in case alone are not written back to the
            // company.
            if ((cd != null) && (string.Compare(obNoteCustomer.NoteText, cd.Notes, true, CultureInfo.CurrentCulture) != 0))
            {
                cd.Notes = obNoteCustomer.NoteText;
                // Saves the company right away when the customer note loses validation focus.
                dsdl.CompanyAdd(cd, null, true);
            }
        }

        private void obNoteJob_NoteModified(object sender, NoteModifiedEventArgs e)
        {
            if ((CurrentPatient != null) && sender.Equals(obNoteJob))
            {
                CurrentJob.Notes = e.Note;
                currentJobNoteChanged = true;
            }
        }

        private void obNoteJob_SetTabPageText(object sender, ref string tabPageText)
        {
            DialogFormOneTextbox dlg = new DialogFormOneTextbox();

            dlg.ShowInTaskbar = false;
            dlg.ShowIcon = false;
            dlg.Text = GetTranslation(10000, "Medora Data Station");
            dlg.LabelText = GetTranslation(21015, "Rename Image");

            dlg.TextBoxText = tabPageText;
            // Limits names to 30 characters. An empty entry or Cancel keeps the existing tab text.
            dlg.TextMaxLength = 30;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                if (dlg.TextBoxText.Length > 0)
                {
                    tabPageText = dlg.TextBoxText;
                }
            }
            dlg.Dispose();
        }

        private void obNoteJob_Validated(object sender, EventArgs e)
        {
            if (CurrentPatient != null)
            {
                if (sender.Equals(obNoteJob) && currentJobNoteChanged)
                {
                    // Notes are stored only if they changed since the last store, which avoids
                    // needless writes on every validation.
                    StoreJobNotes();
                }
            }
        }

        private void obNotePatient_GetTranslation(ref string trans, int translationID)
        {
            trans = GetTranslation(translationID, trans);
        }

        // Befehl vom OBNote, wenn sich an der Bemerkung etwas geändert hat (eine Buchstabe eingegeben worden ist).
        private void obNotePatient_NoteModified(object sender, NoteModifiedEventArgs e)
        {
            if (sender.Equals(obNotePatient))
            {
                // Patient notes are marked changed on each keystroke so that the later save check
                // picks them up.
                CurrentPatient.Notes = e.Note;
                CurrentPatient.Changed = true;
            }
        }

        private bool OnCheckJobLoadedInfo(IJobIndex job)
        {
            bool jobLoaded = false;

            // With no subscriber, the job counts as not loaded.
            if (CheckJobLoadedInfo != null)
            {
                CheckJobLoadedInfoEventArgs eventArgs = new CheckJobLoadedInfoEventArgs(job, false);
                CheckJobLoadedInfo(this, eventArgs);
                jobLoaded = eventArgs.JobLoaded;
            }
            return jobLoaded;
        }

        private void OnCountryChanged(CountryChangedEventArgs e)
        {
            if (CountryChanged != null)
            {
                CountryChanged(this, e);
            }
        }

        private void OnImportedFileNameDropped(FileNameEventArgs e)
        {
            if (ImportedFileNameDropped != null)
            {
                ImportedFileNameDropped(this, e);
            }
        }

        /// <summary>
        /// event executed when a new job type is selected
        /// </summary>
        /// <param name="e">
        /// contains information which job was selected
        /// </param>
        private void OnJobSelected(JobSelectedEventArgs e)
        {
            // Set the selected job
            this.CurrentJob = e.Job;

            if (JobSelected != null)
            {
                this.JobSelected(this, e);

                // A listener can refuse the job change by leaving Cancel, and then the change is
                // rolled back.
                if (e.DlgResult == DialogResult.Cancel)
                {
                    CancelJobChange();
                }
            }
        }

        private bool OnNewJobSelected()
        {
            bool newJob = true;

            if (NewJobSelected != null)
            {
                PatientSelectedEventArgs eventArgs =
                    new PatientSelectedEventArgs();
                eventArgs.CurrentPatientID = CurrentPatient.PatientID;
                // Starts as Cancel, so a subscriber must approve for the new job to go ahead. With
                // no subscriber, a new job is allowed.
                eventArgs.DlgResult = DialogResult.Cancel;

                NewJobSelected(this, eventArgs);

                if (eventArgs.DlgResult == DialogResult.Cancel)
                {
                    newJob = false;
                }
            }

            return newJob;
        }

        private void OpenJob()
        {
            if (CurrentJob != null)
            {
                // Notes of current job must be saved first because the patient notes will
                // be destroed on querying the notes for the job to open.
            
                StoreJobNotes();

                LoadJob(CurrentJob, false);
            }
        }

        /// <summary>
        /// Open the "Groups" dialog
        /// </summary>
        /// <param name="dialogType">
        /// </param>
        private void OpenUserGroupDialog(string dialogType)
        {
            bool openDialog = true;

            if ((NewGroupSelected != null) && (CurrentPatient != null))
            {
                PatientSelectedEventArgs eventArgs = new PatientSelectedEventArgs();
                eventArgs.CurrentPatientID = CurrentPatient.PatientID;
                eventArgs.DlgResult = DialogResult.Cancel;

                NewGroupSelected(this, eventArgs);

                if (eventArgs.DlgResult == DialogResult.Cancel)
                {
                    openDialog = false;
                }
            }

            if (openDialog)
            {
                // The user group dialog is opened only if no listener vetoes the selection change.
                UserGroupDialog frm = new UserGroupDialog(dialogType, this.dsdl);

                frm.Groups = this.listGroups.SelectedItems;
                frm.HomeCompanyID = HomeCompany.CompanyID;
                frm.Translation = this.patientTranslation;
                frm.GroupAdded += new EventHandler<GroupAddedEventArgs>(group_GroupAdded);
                frm.GroupModified += new EventHandler<GroupModifiedEventArgs>(group_GroupModified);

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // Änderung von Ü1954 vom 23-11-05
                    this.listPatients.DataSource = null;
                    this.listPatients.Items.Clear();

                    this.listJobs.Items.Clear();
                    this.selectedItems.Clear();
                    this.CurrentPatientSelectedItem = null;
                    this.CurrentPatient = null;
                    this.CurrentJob = null;
                    this.PanelPatientDataEnabled(false);
                }
                frm.Dispose();
            }
        }

        private bool PanelPatientDataEnabled(bool enabled)
        {
            // Disabling the panel also clears the visible patient fields and the job list.
            panelPatientDataIsEnabled = enabled;

            buttonNewJob.Enabled = enabled;
            listJobs.Enabled = enabled;
            this.textInsurance.Enabled = enabled;
            radioMale.Enabled = enabled;
            radioFemale.Enabled = enabled;
            dateBirthday.Enabled = enabled;
            textFirstName.Enabled = enabled;
            textLastName.Enabled = enabled;
            mnuFileJobNew.Enabled = enabled;
            selectionHandleOptionalData.Enabled = enabled;
            selectionHandlePatientNotes.Enabled = enabled;
            selectionHandleJobNotes.Enabled = enabled;
            selectionHandleGroupMember.Enabled = enabled;
            selectionHandleOrder.Enabled = enabled;

            if (!enabled)
            {
                textFirstName.Text = String.Empty;
                textLastName.Text = String.Empty;
                radioMale.Checked = false;
                radioFemale.Checked = false;
                textInsurance.Text = String.Empty;
                listJobs.Clear();
            }

            return enabled;
        }

        /// <summary>
        /// Method is called when the resise event of the patien selection panel is
        /// raisied.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// The evenetargs of the event.
        /// </param>
        private void panelPatientSelection_Resize(object sender, EventArgs e)
        {
            if (panelPatientSelection.Visible)
            {
                this.SuspendLayout();

                // Leaves 5 pixels of margin beside the button panel. For example, a width of 400
                // with a button panel of 45 gives 350, and each inner panel gets 175.
                int innerPanelsWidth =
                    this.panelPatientSelection.Width - this.panelPatientSelectionButton.Width - 5;
                int buttonsWidth =
                    this.buttonNewGroup.Width + this.buttonNewPatient.Width;

                // Calculate the inner panels width depending if the button width
                // or the panel width is greater.
                if (innerPanelsWidth >= buttonsWidth)
                {
                    if (this.panelPatientSelectionGroups.Visible)
                    {
                        this.panelPatientSelectionGroups.Width =
                            innerPanelsWidth / 2;
                        this.panelPatientSelectionPatients.Width =
                            innerPanelsWidth / 2;
                    }
                }
                else
                {
                    // Widens the panel so the two buttons stay fully visible.
                    this.panelPatientSelection.Width = buttonsWidth;
                }

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Checks the current patient for changes and selects the given patient.
        /// </summary>
        /// <param name="selectedPatient">
        /// The patient to select.
        /// </param>
        private DialogResult PatientChanged(DataRowView selectedPatient)
        {
            DialogResult dialogResultToReturn = DialogResult.Ignore;

            // If the current job cannot be saved, the previous patient is selected again and the
            // change check is skipped.
            if (SaveCurrentJob())
            {
                // Check if the patient details data are changed
                dialogResultToReturn = CurrentPatientDetailsChangedCheck(dialogResultToReturn, selectedPatient);

                // Yes, No and Ignore all let the switch go ahead. Only Cancel keeps the current
                // patient.
                if ((dialogResultToReturn == DialogResult.Yes)
                    || (dialogResultToReturn == DialogResult.Ignore)
                    || (dialogResultToReturn == DialogResult.No))
                {
                    SelectPatient(selectedPatient);
                }
                else if (dialogResultToReturn == DialogResult.Cancel)
                {
                    DontSelectPatient();
                }
            }
            else
            {
                SelectCurrentPatient();
            }
            return dialogResultToReturn;
        }

            
        /// <summary>
        /// Uebergibt einen Auftrag zum Speichern der Patienten/Bestellungsdaten.
        /// </summary>
        private void PatientDataSaveRequired()
        {
            if (CurrentPatientSelectedItem != null)
            {
                // no cancellation is needed
                if (this.PatientChanged(this.CurrentPatientSelectedItem) !=
                    DialogResult.Cancel)
                { 
                    listPatients.SelectedItem = null;
                    RefreshPatientDetails();
                }
            }            
        }

        /// <summary>
        /// Handels the event ValueChange from the OBAdress group box and the OBNote.
        /// This method set the value of a field  in the object Patient by a change in an Edit control.
        /// </summary>
        /// <param name="sender">Object type: TextBox (normally) </param>
        /// <param name="e"></param>
        private void patientDetails_ValueChanged(object sender, EventArgs e)
        {
            if (CurrentPatient != null)
            {
                // Checks if the event appears from a textbox (first and last name of the patient) or a group of radio buttons (sex)
                try
                {
                    if (sender == this.textFirstName)
                    {
                        CurrentPatient.FirstName = textFirstName.Text.Trim();
                    }

                    if (sender == this.textLastName)
                    {
                        CurrentPatient.LastName = textLastName.Text.Trim();
                    }

                    if (sender == this.dateBirthday)
                    {
                        // An unchecked date box means no birth date. DBUtilities.MinDate is stored
                        // as the empty value.
                        if (this.dateBirthday.CheckMark)
                        {
                            CurrentPatient.DateOfBirth = this.dateBirthday.DateTimePickerValue;
                        }
                        else
                        {
                            this.InitDateBirthDay();
                            CurrentPatient.DateOfBirth = DBUtilities.MinDate;
                        }
                    }

                    if (sender == this.radioFemale || sender == this.radioMale)
                    {
                        PatientGender currentGender;

                        // If neither radio button is checked, the gender is set to Unknown.
                        if (radioFemale.Checked)
                        {
                            currentGender = PatientGender.Female;
                        }
                        else if (radioMale.Checked)
                        {
                            currentGender = PatientGender.Male;
                        }
                        else
                        {
                            currentGender = PatientGender.Unknown;
                        }
                        CurrentPatient.Gender = currentGender;
                    }

                    if (sender == this.textInsurance)
                    {
                        CurrentPatient.InsuranceNumber = textInsurance.Text.Trim();
                    }

                    // Sets the object Patient (object Company) to changed so that the changes of the note would save
                    if (sender == this.obNotePatient)
                    {
                        CurrentPatient.Changed = true;
                    }

                    // Changes of the address
                    if (sender == this.obAddress)
                    {
                        CurrentPatient.Changed = true;
                    }
                }
                catch (FieldStringToLongExeption ex)
                {
                    // Texts that are too long are reported with the maximum length filled into the
                    // translated message. The field keeps its previous value.
                    MessageBox.Show
                        (
                        GetTranslation(16301).Replace
                        (
                        "%characters%",
                        ex.MaxFieldLength.ToString(CultureInfo.CurrentCulture)
                        )
                        );
                }
            }
        }

        /// <summary>
        /// Message box on current patient changed.
        /// </summary>
        /// <param name="msgButtons">
        /// The message box buttons to use.
        /// </param>
        /// <returns>
        /// The dialog result of the message box.
        /// </returns>
        private DialogResult PatientDetailsMessageBox(MessageBoxButtons msgButtons)
        {
            // Ignore means no save requested.
            DialogResult dialogResult = DialogResult.Ignore;

            // Asks only when there is a patient whose last name is not null. Otherwise Ignore is
            // returned and nothing is saved.
            if ((CurrentPatient != null) && (CurrentPatient.LastName != null))
            {
                string lastname = CurrentPatient.LastName;
                // FirstName is assumed to be non-null here, because it is read without a check.
                if (CurrentPatient.FirstName.Length > 0)
                {
                    lastname += ", " + CurrentPatient.FirstName;
                }
                dialogResult = MessageBox.Show(this, GetTranslation(16013), lastname, msgButtons, MessageBoxIcon.Question);
            }

            return dialogResult;
        }

        /// <summary>
        /// Creates the patient view for the list box.
        /// </summary>
        /// <param name="dtPatient">
        /// The datatable that holds the patients.
        /// </param>
        private void PatientsListDataView(DataTable dtPatient)
        {
            // fill the list box
            DataView dataview = new DataView(dtPatient);
            // Sorting by last name sets the order of the list. Stored list indices refer to this
            // sorted order.
            dataview.Sort = "LastName ASC";

            this.listPatients.DataSource = dataview;

            if (listPatients.DisplayMember != "DisplayName")
            {
                listPatients.DisplayMember = "DisplayName";
            }

            // Starts without a selection, so binding the list does not trigger a patient switch.
            this.listPatients.SelectedIndex = -1;
        }

        private void PrepareTranspForm(ListBox lb, MouseEventArgs e)
        {
            int index = lb.IndexFromPoint(e.X, e.Y);

            if (index >= 0)
            {
                listPatientsMouseDown = true;

                // The drag window is created once and reused on later drags.
                if (this.transpForm == null)
                {
                    transpForm = new TranspForm();
                }

                this.transpForm.Font = this.Font;
                if (lb.Items.Count >= index)
                {
                    this.transpForm.SelectedItem = lb.Items[index];
                }
            }
        }

        /// <summary>
        /// Raises the export event for the currently selected job.
        /// </summary>
        /// <param name="fileType"></param>
        private void RaiseExportJobEvent(string fileType)
        {
            IJobIndex job = this.CurrentlySelectedJob;

            // Does nothing when no job is selected or no one listens for exports.
            if ((job != null) && (ExportJob != null))
            {
                JobSelectedEventArgs eventargs = new JobSelectedEventArgs(job, fileType);
                ExportJob(this, eventargs);
            }
        }

        private void RefreshCustomerNotes(object obj)
        {
            // Customer notes are only handled in the production edition.
            if (IsProductionEdition())
            {
                obNoteCustomer.Clear();
                obNoteCustomer.Tag = null;
                ICompanyDetails cd = obj as ICompanyDetails;

                if (cd != null)
                {
                    obNoteCustomer.NoteText = cd.Notes;
                    obNoteCustomer.Tag = cd;
                    selectionHandleCustomerNotes.Enabled = true;
                }
                else
                {
                    obNoteCustomer.NoteText = String.Empty;
                    obNoteCustomer.Tag = null;
                    // With no company, the customer notes handle is collapsed and disabled, so
                    // empty notes cannot be edited.
                    selectionHandleCustomerNotes.IsExpanded = false;
                    selectionHandleCustomerNotes.Enabled = false;
                }
            }
        }

        private void RefreshPatientDetails()
        {
            // Wait for the user to select another patient.
            this.UseWaitCursor = true;

            // Check if the Job was saved
            DialogResult dialogResultToReturn = DialogResult.None;

            // patientChangedCancel= true indicates a press to thet cancel button
            if ((listPatients.SelectedIndex >= 0) && (patientChangedCancel == false))
            {
                DataRowView drV = GetPatientListItem(listPatients.SelectedIndex);
                if (drV != null)
                {
                    dialogResultToReturn = PatientChanged(drV);
                    ShowPatientDetails(
                        dialogResultToReturn, GetPatientListItem(listPatients.SelectedIndex));
                }

                // After Cancel, the panel state is left as it is. Otherwise it follows whether a
                // patient is selected.
                if (dialogResultToReturn != DialogResult.Cancel) PanelPatientDataEnabled(CurrentPatientSelectedItem!=null);
            }

            // show selected patient in the list box
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// This method removes all smart groups from the listGroups.
        /// This is necessary because at the moment (v4.4) it's impossible to edit the smart groups referred to specific job
        /// </summary>
        private void RemoveAllJobTypeSmartGroups()
        {
            DataView groups = listGroups.DataSource as DataView;
            if (groups != null)
            {
                // Iterates backward so that deleting rows does not shift the indices still to be
                // visited.
                for (int i = groups.Count - 1; i >= 0; i--)
                {
                    DataRowView drv = groups[i];
                    IJobTypeGroup jobSmartGroup = drv["Object"] as IJobTypeGroup;
                    if (jobSmartGroup != null)
                    {
                        groups.Delete(i);
                    }
                }
            }
        }

        private void RemoveFromQueue(SelectionHandle localHandle)
        {
            if ((selHdlExpandedList != null) && (selHdlExpandedList.Count > 0))
            {
                // Rebuilds the queue without the given handle while keeping the order of the rest,
                // because Queue has no method to remove one item.
                Queue<SelectionHandle> oldQueue = new Queue<SelectionHandle>(this.selHdlExpandedList.ToArray());
                selHdlExpandedList.Clear();
                foreach (SelectionHandle sh in oldQueue)
                {
                    if (!sh.Equals(localHandle))
                    {
                        selHdlExpandedList.Enqueue(sh);
                    }
                }
                oldQueue.Clear();
            }
        }

        /// <summary>
        /// Remove all patients from group contained in the list.
        /// </summary>
        /// <param name="group">
        /// The group from which to remove the patients.
        /// </param>
        /// <param name="itemsList">
        /// The list of patients that will be removed from the group.
        /// </param>
        private void RemovePatientsFromGroup(IGroupDetails group, ArrayList itemsList)
        {
            IPatientDetails iPatient;

            foreach (DataRowView drV in itemsList)
            {
                iPatient = (IPatientDetails)drV["PatientDetailsObject"];
                this.dsdl.GroupRemovePatient(group, iPatient);
            }
        }

        ///<summary>
        ///reanmes the selected job
        ///</summary>
        private void renameItemToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.listJobs.Focused)
            {
                this.EditJobListLabel(this.listJobs);
            }
        }

        /// <summary>
        /// Store the status text so that the handles can be displayed as
        /// expanded or not on next program start.
        /// </summary>
        private void SaveSelectionHandleStatus()
        {
            // The format is the handle names, each followed by "|", in the order they were
            // expanded, for example "a|b|".
            if (IsProductionEdition() && (appSettings != null) && (this.selHdlExpandedList != null))
            {
                string s = String.Empty;
                foreach (SelectionHandle sh in this.selHdlExpandedList)
                {
                    s = s + sh.Name + "|";
                }
                appSettings.SetUserSetting("SelectionHandleStatus", s);
            }
        }

        private void SelectCurrentPatient()
        {
            //indicates that this is called due to a press on the cancel button
            patientChangedCancel = true;

            listPatients.ClearSelected();
            if ((!selectedItems.NewGroupEqualCurrent() && (selectedItems.CurrentGroupItem >= 0)))
            {
                listGroups.SelectedIndex = selectedItems.CurrentGroupItem;                
            }
            if  (!selectedItems.NewPatientEqualCurrent() 
                && (selectedItems.CurrentPatientItem >= 0)
                && (selectedItems.CurrentPatientItem < listPatients.Items.Count))
            {
                listPatients.SelectedIndex = selectedItems.CurrentPatientItem;
            }

            patientChangedCancel = false;
        }

        /// <summary>
        /// gets the selected company from the group box
        /// </summary>
        private ICompanyDetails SelectedCompany()
        {
            // retrieve the selected item from the DataRowView
            DataRowView item = (DataRowView)this.listGroups.SelectedItem;
            // get the encapsulated object
            object obj = item["Object"];
            // make sure it is a company
            if (typeof(ICompanyDetails).IsAssignableFrom(obj.GetType()))
            {
                return (ICompanyDetails)obj;
            }

            return null;
        }

        /// <summary>
        /// Returns the index of the item that was doubleclicked, too.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>Returns -1 if the click was not on any item.</returns>
        private int SelectedIndex(object sender, MouseEventArgs e)
        {
            // receive the clicked index, but senders index should be the above one.
            int index = -1;
            ListBox lb = (ListBox) sender;
            Point point = new Point(e.X, e.Y);
            int selLoc = lb.IndexFromPoint(point);
            // IndexFromPoint returns a negative value when no item is under the point. In that
            // case -1 is returned and the selection does not change.
            if (selLoc >= 0 && selLoc < lb.Items.Count)
            {
                lb.SelectedIndex = selLoc;
                index = lb.SelectedIndex;
            }
            return index;
        }

        private bool SelectedPatientSwitchCheck(IPatientDetails selectedPatient)
        {
            bool switchEnabled = true;

            // We want to switch... does anyone except us want to be informed?
            PatientSelectedEventArgs eventArgs = new PatientSelectedEventArgs();
            // Assumes that CurrentPatient is not null. A listener must change the result from
            // Cancel to allow the switch.
            eventArgs.CurrentPatientID = CurrentPatient.PatientID;
            eventArgs.SelectedPatientID = selectedPatient.PatientID;
            eventArgs.DlgResult = System.Windows.Forms.DialogResult.Cancel;

            OnPatientSelectedEvent(eventArgs);

            if (eventArgs.DlgResult == System.Windows.Forms.DialogResult.Cancel)
            {
                switchEnabled = false;
            }
            return switchEnabled;
        }

        private void OnPatientSelectedEvent(PatientSelectedEventArgs e)
        {
            if (PatientSelected != null)
            {
                PatientSelected(this, e);
            }
        }

        /// <summary>
        /// This event must be handled at the moment to change the focus and the value of the note to the
        /// note control. The cause for this behaviour is, that the  transfer of the style information
        /// between the controls, and the setting of the focus, could happen only from a control of the
        /// same type directly above it in the tabindex order.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectionHandleJobNotes_Expanded(object sender, EventArgs e)
        {
            // Activates only the first OBNote found among the child controls.
            IDictionaryEnumerator enumDictionaryItem = selectionHandleJobNotes.ChildControls.GetEnumerator();
            while (enumDictionaryItem.MoveNext())
            {
                if (enumDictionaryItem.Value is OBNote)
                {
                    OBNote obNote = (OBNote)enumDictionaryItem.Value;

                    obNote.Activate();
                    break;
                }
            }
        }

        /// <summary>
        /// This event must be handled at the moment to change the focus and the value of the note to the
        /// note control. The cause for this behaviour is, that the  transfer of the style information
        /// between the controls, and the setting of the focus, could happen only from a control of the
        /// same type directly above it in the tabindex order.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectionHandlePatientNotes_Expanded(object sender, EventArgs e)
        {
            IDictionaryEnumerator enumDictionaryItem = selectionHandlePatientNotes.ChildControls.GetEnumerator();
            while (enumDictionaryItem.MoveNext())
            {
                if (enumDictionaryItem.Value is OBNote)
                {
                    OBNote obNote = (OBNote)enumDictionaryItem.Value;

                    obNote.Activate();
                    break;
                }
            }
        }

        /// <summary>
        /// Locates and selects the job with the given ID in the jobListView.
        /// </summary>
        /// <param name="jobIndex"></param>
        private void SelectJobInListView(IJobIndex jobIndex)
        {
            int i = 0;
            foreach (ListViewItem item in listJobs.Items)
            {
                JobIndexListItem jiItem = item as JobIndexListItem;
                // Matches by JobID, not by reference, because the list items hold their own job
                // objects.
                if ((jiItem != null) && (jiItem.Job.JobID == jobIndex.JobID))
                {
                    listJobs.Focus();
                    listJobs.Items[i].Selected = true;
                    listJobs.Items[i].EnsureVisible();
                    listJobs.Refresh();
                    break;
                }
                i++;
            }
        }

        private void SelectPatient(DataRowView selectedPatient)
        {
            if (selectedPatient != null)
            {
                UpdatePatientDetails(selectedPatient);
                ChangeCountryID(selectedPatient["PatientDetailsObject"]);
                // The country must be known before the address control is switched, so the right
                // layout shows the patient's address.
                ChangeAddressControl(PatientCountryID);
                UpdateJobList(selectedPatient["PatientDetailsObject"]);
                this.UpdateGroupMemberListBox(selectedPatient["PatientDetailsObject"]);
                // Display the changed item in a 3DLook.
                listPatients.Refresh();
            }
        }

        /// <summary>
        /// Locates and selects the patient with the given ID in the patientListView.
        /// </summary>
        /// <param name="patient"></param>
        private void SelectPatientInListView(IPatientDetails patient)
        {
            int i = 0;
            foreach (DataRowView drV in listPatients.Items)
            {
                // Column 4 of the row view is read as the patient object, so it depends on the
                // table's column order.
                IPatientDetails item = drV[4] as IPatientDetails;
                if (item != null && item.PatientID == patient.PatientID)
                {
                    listPatients.SelectedItem = drV;

                    SetCurrentPatient(drV);
                    
                    selectedItems.CurrentPatientItem = listPatients.SelectedIndex;
                    // Scrolls so that the found patient is the top visible row.
                    listPatients.TopIndex = selectedItems.CurrentPatientItem;

                    this.RefreshPatientDetails();

                    break;
                }
                i++;
            }
        }

        private void SetCI()
        {
            // OBForm
            this.BackColor = OBColor.SilverGray50;

            //controls
            this.Font = OBFont.Standard;
            panelPatientSelection.HeaderBackColor = OBColor.HeaderPanelBack;
            panelPatientSelection.HeaderTextColor = OBColor.HeaderPanelFore;
            panelPatientData.HeaderBackColor = OBColor.HeaderPanelBack;
            panelPatientData.HeaderTextColor = OBColor.HeaderPanelFore;
            
            panelSearch.BackColor = OBColor.SilverGray50;

            this.labelJob.Font = OBFont.HandleBold;
            this.labelJob.ForeColor = OBColor.White;

            // OBLabel
            SetCISelectionHandles(selectionHandleOptionalData);
            SetCISelectionHandles(selectionHandleJobNotes);
            SetCISelectionHandles(selectionHandlePatientNotes);
            SetCISelectionHandles(selectionHandleGroupMember);
            SetCISelectionHandles(selectionHandleOrder);
            SetCISelectionHandles(selectionHandleCustomerNotes);
        }

        /// <summary>
        /// Stores the given list item as the currently selected patient.
        /// </summary>
        private void SetCurrentPatient(DataRowView drV)
        {
            CurrentPatientSelectedItem = drV;
        }

        private void SetCurrentPatient()
        {
            // An index outside the list clears the current patient item instead of throwing.
            if ((this.listPatients.SelectedIndex >= 0) && 
                (this.listPatients.SelectedIndex < listPatients.Items.Count))
            {
                DataRowView drV = listPatients.Items[listPatients.SelectedIndex] as DataRowView;
                SetCurrentPatient(drV);
            }
            else
            {
                SetCurrentPatient(null);
            }
        }
    }
}
