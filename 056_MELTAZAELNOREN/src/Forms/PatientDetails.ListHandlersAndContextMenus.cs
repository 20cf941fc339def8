/*
 * Handles the mouse, keyboard, drag and label-edit events of the groups list box, the patients
 * list box and the jobs list view of the PatientDetails editor, and the clicks of the context and
 * file menu entries tied to them. Selection runs from group to patient to job: a group mouse-up
 * reloads the patient list, a patient mouse-up refreshes the patient details, and a job click
 * fills the order panel and the notes editor. The shared selectedItems object keeps a New and a
 * Current entry for each list, so a click can be compared with the previous selection or undone.
 * While a job is open (JobIsOpen), group clicks put the list back on the stored index instead of
 * switching groups. Drops on the patient and job lists are passed to dragDropTimer, and a patient
 * drag is shown by transpForm following the cursor.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.CI;
using System.IO.Compression;
using System.Xml.XPath;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// Hosting control for <b>PatientDetails</b>.
    /// </summary>
    public partial class PatientDetails : Editor
    {
        #region events
        #region control event handler
        /// <summary>
        /// Sets up mnuContextGroups for the item under the cursor and selects that item, then shows
        /// the menu on a right click. Which entries appear depends on the type in the row's
        /// "Object" column: the home company gets only Edit/View, other companies get Hide, Delete
        /// and Edit/View, an IGroupDetails gets Delete and Edit, and an IJobTypeGroup or a plain
        /// DataRow gets only Hide.
        /// </summary>
        private void listGroups_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.ListBox listBox = sender as System.Windows.Forms.ListBox;
            // The else branch below runs when the sender is not a ListBox or a job is open. It
            // re-selects the stored group index so the click does not change the group.
            if (listBox != null && !JobIsOpen)
            {
                int index = listBox.IndexFromPoint(e.X, e.Y);
                // Only a hit on an actual item sets up the menu and moves the selection. A click
                // on empty space returns ListBox.NoMatches and goes straight to the right-click
                // test, so the menu keeps the entry settings of the previous item.
                if (index >= 0 && index != ListBox.NoMatches && index < 64000)
                {
                    DataRowView dataRowView = listBox.Items[index] as DataRowView;
                    if (dataRowView != null)
                    {
                        // The list items are DataRowViews, and the "Object" column holds the
                        // domain object whose type decides the menu layout.
                        ICompanyDetails companyDetails = dataRowView["Object"] as ICompanyDetails;
                        if (companyDetails != null)
                        {
                            // The home company can be viewed or edited from this menu, but it is
                            // never offered for hiding or deleting.
                            if (HomeCompany != null && companyDetails.CompanyID == HomeCompany.CompanyID)
                            {
                                mnuContextGroupsHide.Visible = false;
                                mnuContextGroupsDelete.Visible = false;
                                mnuContextGroupsCompanyEditView.Visible = true;
                                mnuContextGroupsCompanyEditView.Text = GetTranslation(11005) + "...";
                            }
                            else
                            {
                                mnuContextGroupsHide.Visible = true;
                                mnuContextGroupsDelete.Visible = true;
                                mnuContextGroupsCompanyEditView.Visible = true;
                                // Only the edit entry's label depends on the edition here; the
                                // Hide and Delete labels are the same in every edition.
                                if(IsProductionEdition())
                                {
                                    mnuContextGroupsCompanyEditView.Text = GetTranslation(20214);
                                }
                                else
                                {
                                    mnuContextGroupsCompanyEditView.Text = GetTranslation(11005) + "...";
                                }
                                mnuContextGroupsHide.Text = GetTranslation(20219);
                                mnuContextGroupsDelete.Text = GetTranslation(20220);
                            }
                        }
                        else if (dataRowView["Object"] is IGroupDetails)
                        {
                            mnuContextGroupsHide.Visible = false;
                            mnuContextGroupsDelete.Visible = true;
                            mnuContextGroupsCompanyEditView.Visible = true;
                            mnuContextGroupsCompanyEditView.Text = GetTranslation(20215);
                            mnuContextGroupsDelete.Text = GetTranslation(20216);
                        }
                        else if (dataRowView["Object"] is IJobTypeGroup)
                        {
                            mnuContextGroupsHide.Visible = true;
                            mnuContextGroupsDelete.Visible = false;
                            mnuContextGroupsCompanyEditView.Visible = false;
                            mnuContextGroupsHide.Text = GetTranslation(20217);
                        }
                        else if (dataRowView["Object"] is DataRow)
                        {
                            mnuContextGroupsHide.Visible = true;
                            mnuContextGroupsDelete.Visible = false;
                            mnuContextGroupsCompanyEditView.Visible = false;
                            mnuContextGroupsHide.Text = GetTranslation(20217);
                        }
                    }
                    // Whether "new company" is shown depends only on the edition, not on the type
                    // of item clicked.
                    mnuContextGroupsCompanyNew.Visible = IsProductionEdition();
                    // The selection is moved here on mouse-down, so listGroups_MouseUp already
                    // sees the clicked item as selected.
                    listBox.SelectedIndex = index;
                }

                if (e.Button == MouseButtons.Right)
                {
                    // The menu state is refreshed before the menu opens at the click point, in
                    // listGroups coordinates.
                    UpdateMenu(listGroups);
                    mnuContextGroups.Show(listGroups, new System.Drawing.Point(e.X, e.Y));
                }
            }
            else if (selectedItems.CurrentGroupItem >= 0 && selectedItems.CurrentGroupItem < listGroups.Items.Count)
            {
                listGroups.SelectedIndex = selectedItems.CurrentGroupItem; // Restores the former list index after restoring the object to its previously selected list index.
            }
        }

        /// <summary>
        /// Keeps the group tooltip in step with the item under the cursor. In the Professional
        /// edition, the tooltip holds the display name with company info added, and it is rebuilt
        /// only when the mouse reaches a different index. In other editions, it shows the plain
        /// name only when the name would be clipped. For example, a name measuring 200 px plus 35
        /// px padding gives 235, which is wider than a 220 px list, so the tooltip is set; a 150 px
        /// name gives 185, so the tooltip is cleared.
        /// </summary>
        private void listGroups_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            bool isProductonEdition = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Professional);
            ListBox listBox = (ListBox)sender;
            System.Drawing.Point mp = new System.Drawing.Point(e.X, e.Y);
            int index = listBox.IndexFromPoint(mp);
            if (index >= 0 && listBox.Items.Count > 0)
            {
                // The cast assumes every item in the list is a DataRowView, as the group list
                // binding provides.
                DataRowView drv = (DataRowView)listBox.Items[index];
                string displayName = drv["DisplayName"].ToString();
                // The Graphics from CreateGraphics is disposed once the text is measured.
                Graphics g = listBox.CreateGraphics();
                SizeF textSizeF = g.MeasureString(displayName, listBox.Font);
                g.Dispose();
                Int32 textSizeWtSpace = ((Int32)textSizeF.Width) + 35; // 35 is the space aside: 17 space between number and group name + icon spacing + ToolTip to be shown (when text is to large to be displayed fully).
                if ((textSizeWtSpace > listBox.Width) && (!isProductonEdition))
                {
                    // Comparing with the current tooltip avoids calling SetToolTip again with the
                    // same text on every mouse move.
                    if (displayName != ttListGroups.GetToolTip(listBox))
                    {
                        ttListGroups.SetToolTip(listBox, displayName);
                    }
                }
                else if (isProductonEdition)
                {
                    // indexOfGroupUnderMouse is updated only in this branch. AddCompanyInfo
                    // therefore runs once per item entered, not on every mouse move over the same
                    // item.
                    if (indexOfGroupUnderMouse != index)
                    {
                        if (displayName != ttListGroups.GetToolTip(listBox))
                        {
                            displayName = AddCompanyInfo(displayName, drv);
                            ttListGroups.SetToolTip(listBox, displayName);
                        }
                        indexOfGroupUnderMouse = index;
                    }
                }
                else
                {
                    ttListGroups.SetToolTip(listBox, string.Empty);
                }
            }
            else
            {
                ttListGroups.SetToolTip(listBox, string.Empty);
            }
        }
		
		/// <summary>
		/// Commits a group change on mouse release. With no job open, the handler saves the current
		/// job notes and checks whether the patient needs saving, and only then reloads the patient
		/// list and clears the patient panel. The clicked index becomes CurrentGroupItem only after
		/// that sequence. With a job open, a click on a different group shows a message and puts
		/// the selection back.
		/// </summary>
		private void listGroups_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.ListBox listBox = sender as System.Windows.Forms.ListBox;
            if (listBox != null)
            {
                // NewGroupItem holds the released-on index. It is compared with CurrentGroupItem
                // in the open-job branch and copied into it after a successful switch.
                selectedItems.NewGroupItem = SelectedIndex(sender, e);
                if (!JobIsOpen)
                {
                    if (listBox.SelectedItems.Count > 0)
                    {
                        // The wait cursor covers the patient list reload and is turned off again
                        // once the new group is current.
                        this.UseWaitCursor = true;
                        StoreJobNotes();
                        DisableJobNotesSelectionHandle();
                        // The notes are stored and the patient save check runs before
                        // UpdatePatientList and ClearPatientDetails replace what the panel shows.
                        PatientDataSaveRequired();
                        UpdatePatientList();
                        PanelPatientDataEnabled(false);
                        ClearPatientDetails();
                        selectedItems.CurrentGroupItem = selectedItems.NewGroupItem;
                        this.UseWaitCursor = false;
                    }
                }
                else if (selectedItems.NewGroupItem >= 0 && selectedItems.NewGroupItem != selectedItems.CurrentGroupItem)
                {
                    ChangeGroupMessage();
                    if (selectedItems.CurrentGroupItem >= 0)
                    {
                        listBox.SelectedIndex = selectedItems.CurrentGroupItem; // Restores the former list index after restoring the object to its previously selected list index.
                    }
                }
            }

            // The list is focused after every release so that later key events reach it.
            if (!listBox.Focused)
            {
                listBox.Focus();
            }
        }

        /// <summary>
        /// Returns false only when the given menu object is mnuFileGroupDelete and neither
        /// listGroups nor any of its children has focus. Any other menu counts as focused. For
        /// example, passing mnuContextGroups returns true even when focus is elsewhere.
        /// </summary>
        private bool ListGroupsHasFocus(object mnu)
        {
            bool hasFocus = true;
            if (mnu.Equals(mnuFileGroupDelete) && !listGroups.ContainsFocus)
            {
                hasFocus = false;// On context menu click when the list has no focus
            }
            return hasFocus;
        }
		
        /// <summary>
        /// Renames a job after in-place editing. WinForms reports a null Label when the edit is
        /// cancelled, and both null and empty labels are refused. A label equal to the current text
        /// (by StrEq) changes nothing. Otherwise the user must confirm. The new reference is then
        /// checked for uniqueness through a query job with the same PatientID before the existing
        /// job is rewritten.
        /// </summary>
        private void listJobs_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label != null && e.Label.Length >= 1)
            {
                ListView listView = sender as ListView;
                if (listView != null)
                {
                    JobIndexListItem jobIndexListItem = listView.Items[e.Item] as JobIndexListItem;
                    if (jobIndexListItem != null)
                    {
                        if (!StrEq(e.Label, jobIndexListItem.Text))
                        {
                            string message = GetTranslation(21203, "Möchten Sie die Aufgabe %CustomerJobRef% umbennen?");
                            // %CustomerJobRef% is replaced with the job's current name, so the
                            // question refers to the name before the rename.
                            message = message.Replace("%CustomerJobRef%", jobIndexListItem.Text);
                            string caption = GetTranslation(21204, "Aufgabe umbenennen");
                            DialogResult result = MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes)
                            {
                                // This job from JobNew is used only as the query for JobRefExists.
                                // Only the patient and the new reference are set on it, and it is
                                // never stored.
                                IJobIndex job = dsdl.JobNew();
                                job.PatientID = jobIndexListItem.Job.PatientID;
                                job.CustomersJobRef = e.Label;
                                if (!dsdl.JobRefExists(job))
                                {
                                    // The new reference is written onto the listed job itself and
                                    // saved through JobAdd, so the list item and the data layer
                                    // hold the same object.
                                    jobIndexListItem.Job.CustomersJobRef = e.Label;
                                    dsdl.JobAdd(jobIndexListItem.Job, CurrentPatient, true, false); // Just overwrites the existing entry in the DataLayer - it must allready exist!
                                }
                                else
                                {
                                    message = "Die Bezeichnung %CustomerJobRef% wird bereits für eine andere Aufgabe verwendet.";
                                    message += Environment.NewLine + "Bitte verwenden Sie eine neue Bezeichnung.";
                                    message = GetTranslation(21205, message);
                                    message = message.Replace("%CustomerJobRef%", e.Label);
                                    MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // CancelEdit puts the old label back in the list view when the
                                    // name is already taken or the user answers No.
                                    e.CancelEdit = true;
                                }
                            }
                            else
                            {
                                e.CancelEdit = true;
                            }
                        }
                    }
                }
            }
            else
            {
                e.CancelEdit = true; // Doesn't accept an empty string as a valid new label.
            }
        }

        /// <summary>
        /// Sorts the job list by the clicked column and flips the direction of the previous sort.
        /// If the current sorter uses one of the four known orders, the opposite order is taken;
        /// for example, ProgressStatusAscending becomes ProgressStatusDescending. In any other case
        /// the order falls back to JobSortOrder. The flip depends only on the previous order, not
        /// on whether the same column was clicked again. Assigning a new sorter to
        /// ListViewItemSorter makes the list view sort again.
        /// </summary>
        private void listJobs_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            JobSort jobSortOrder = JobSortOrder;
            ListViewColumnSorter sorter = listJobs.ListViewItemSorter as ListViewColumnSorter;
            if (sorter != null)
            {
                switch (sorter.JobSortOrder)
                {
                    case JobSort.JobTicketNoAscending:
                        jobSortOrder = JobSort.JobTicketNoDescending;
                        break;
                    case JobSort.JobTicketNoDescending:
                        jobSortOrder = JobSort.JobTicketNoAscending;
                        break;
                    case JobSort.ProgressStatusAscending:
                        jobSortOrder = JobSort.ProgressStatusDescending;
                        break;
                    case JobSort.ProgressStatusDescending:
                        jobSortOrder = JobSort.ProgressStatusAscending;
                        break;
                }
            }
            sorter = new ListViewColumnSorter(jobSortOrder, e.Column);
            listJobs.ListViewItemSorter = sorter;
        }

        /// <summary>
        /// The drop is not handled here. The event args are stored in dragDropTimer.Tag and the
        /// timer is started, so the drop event returns at once and the work is left to the timer.
        /// </summary>
        private void listJobs_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            dragDropTimer.Tag = e;
            dragDropTimer.Start();
        }

        private void listJobs_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Accepts ordinary file drops (FileDrop) as well as the "FileGroupDescriptor" format
            // used for dragged virtual files, both as Copy. Any other data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Entering the job list switches the menu state to job actions.
        /// </summary>
        private void listJobs_Enter(object sender, EventArgs e)
        {
            UpdateMenu(listJobs);
            ModifyEditMenu();
        }

        private void listJobs_KeyDown(object sender, KeyEventArgs e)
        {
            if (listJobs.Focused)
            {
                // F2 starts in-place renaming, as in Explorer, but only while the job list itself
                // has focus.
                if (e.KeyCode == Keys.F2)
                {
                    EditJobListLabel(listJobs);
                }
            }
        }
        private void listJobs_KeyUp(object sender, KeyEventArgs e)
        {
            if (listJobs.Focused)
            {
                // Delete is handled on key release, and only while the job list has focus, so a
                // Delete typed in another control does not remove jobs.
                if (e.KeyCode == Keys.Delete)
                {
                    DeleteJobs();
                }
            }
        }
        /// <summary>
        /// Clears the menu Tag and turns LabelEdit off, so an ordinary click does not start a
        /// rename. It then records the job under the cursor. A job that differs from the current
        /// one is loaded through ListJobsSelectedIndexChanged and becomes CurrentJobItem. A right
        /// click shows the job menu. A left double click, which WinForms reports as a MouseDown
        /// with Clicks == 2, opens the job only if the patient details validate and save. A click
        /// on empty space does nothing.
        /// </summary>
        private void listJobs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListView listView = sender as ListView;
            mnuContextJobs.Tag = null;
            if (listView != null)
            {
                listView.LabelEdit = false;
                selectedItems.NewJobItem = listView.GetItemAt(e.X, e.Y) as JobIndexListItem;

                if (selectedItems.NewJobItem != null)
                {
                    if (!selectedItems.NewJobEqualCurrent())
                    {
                        selectedItems.CurrentJobItem = ListJobsSelectedIndexChanged(e);
                    }

                    if (e.Button == MouseButtons.Right)
                    {
                        ShowJobListContextMenu(listView, selectedItems.CurrentJobItem, e);
                    }
                    else if (e.Button == MouseButtons.Left && e.Clicks == 2 && ValidateAndSavePatientDetails())
                    {
                        OpenJob();
                    }
                }
            }
        }
		
        /// <summary>
        /// Shows a tooltip built by AddToolTip for the job under the cursor, replacing it only when
        /// its text changes. Moving off any item removes all job tooltips. Layout is suspended
        /// around the update.
        /// </summary>
        private void listJobs_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListView lv = (ListView)sender;

            lv.SuspendLayout();
            JobIndexListItem job = lv.GetItemAt(e.X, e.Y) as JobIndexListItem;
            if (job != null)
            {
                toolTipJob.AutomaticDelay = 100;
                toolTipJob.AutoPopDelay = 5000;

                string toolTipText = AddToolTip(job);
                string oldToolTipText = toolTipJob.GetToolTip(listJobs);
                if (!StrEq(toolTipText, oldToolTipText))
                {
                    toolTipJob.SetToolTip(listJobs, toolTipText);
                }
            }
            else
            {
                toolTipJob.RemoveAll();
            }
            lv.ResumeLayout();
        }
		
        /// <summary>
        /// Switches the detail panels to selectedItems.NewJobItem. The notes of the previous job
        /// are stored first, and the notes editor is cleared with its selection handle disabled.
        /// The order panel is then given the new job and its settings. Only a single left click
        /// loads the images and the notes and re-enables the handles, so after a right click or a
        /// double click the order panel shows the new job while the notes stay blank. The returned
        /// item is what listJobs_MouseDown stores as CurrentJobItem.
        /// </summary>
        private JobIndexListItem ListJobsSelectedIndexChanged(MouseEventArgs e)
        {
            StoreJobNotes();
            selectionHandleJobNotes.Enabled = false;
            obNoteJob.Clear();
            if (selectedItems.NewJobItem != null)
            {
                CurrentJob = selectedItems.NewJobItem.Job;
                // The order panel's ProductionVersion flag is true for both the Professional and
                // the Production edition.
                obOrderDetails1.ProductionVersion = IsProfessionalEdition() || IsProductionEdition();
                obOrderDetails1.Translation = patientTranslation;
                obOrderDetails1.DataLayer = dsdl;
                obOrderDetails1.CIFont = Font;
                obOrderDetails1.Job = CurrentJob;
                if (CurrentJob != null && e.Clicks == 1 && e.Button == MouseButtons.Left)
                {
                    selectionHandleJobNotes.Enabled = true;
                    selectionHandleOrder.Enabled = true;
                    CurrentJob.ImageList = ShowImages("JobIndex", CurrentJob.JobID);
                    obNoteJob.DataLayerObject = CurrentJob;
                    obNoteJob.NotesText = CurrentJob.Notes;
                    // The flag is reset after the notes are filled in, so the freshly loaded text
                    // starts out as unchanged.
                    currentJobNoteChanged = false;
                }
            }
            return selectedItems.NewJobItem;
        }
        /// <summary>
        /// Patient drops go through the same dragDropTimer path as job drops.
        /// </summary>
        private void listPatients_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            dragDropTimer.Tag = e;
            dragDropTimer.Start();
        }

        private void listPatients_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Uses the same acceptance rule as the job list: real or virtual files are copied,
            // anything else is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Owner-draws a patient row: dark gray fill when selected, white otherwise, with black
        /// text in OBFont.Standard. The index is checked against the bound DataView's Count,
        /// because DrawItem can arrive with -1 or an index the view no longer has. The text is
        /// drawn 2 px below the top, which matches the 4 px that listPatients_MeasureItem adds to
        /// each row height.
        /// </summary>
        private void listPatients_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            ListBox lb = sender as ListBox;
            if (lb != null)
            {
                if (e.Index >= 0)
                {
                    Brush black = Brushes.Black;
                    Brush white = Brushes.White;
                    Brush darkGray = Brushes.DarkGray;

                    DataView dv = lb.DataSource as DataView;
                    if (dv != null)
                    {
                        if (dv.Count > 0 && (e.Index < dv.Count && e.Index >= 0))
                        {
                            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                            DataRowView row = dv[e.Index];
                            string displayText = row["DisplayName"].ToString();
                            if (selected)
                            {
                                e.Graphics.FillRectangle(darkGray, e.Bounds);
                            }
                            else
                            {
                                e.Graphics.FillRectangle(white, e.Bounds);
                            }
                            e.Graphics.DrawString(displayText, OBFont.Standard, black, e.Bounds.X, e.Bounds.Y + 2);
                        }
                    }
                }
            }
        }

        private void listPatients_Enter(object sender, EventArgs e)
        {
            UpdateMenu(listPatients);
            ModifyEditMenu();
        }
		
        private void listPatients_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 3 is what the keyboard sends for Ctrl+C, so this is the list's copy
            // shortcut.
            if (e.KeyChar == 3) // Copy information to clipboard
            {
                ListBox lb = (ListBox)sender;
                CopyPatientToClipboard(lb, lb.SelectedIndex);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The ListBox has already moved the selection when Up or Down is released. The details are
        /// refreshed for the new row and focus is returned to the list. The key is marked handled
        /// whichever key it was.
        /// </summary>
        private void listPatients_KeyUp(object sender, KeyEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            if (listBox.Focused)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    RefreshPatientDetails();
                    listBox.Focus();
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Row height is the measured DisplayName height plus 4 px, truncated. For example, a
        /// measured 15.3 px gives 19.3 and an ItemHeight of 19.
        /// </summary>
        private void listPatients_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            if (e.Index >= 0)
            {
                ListBox ListBox = (ListBox)sender;
                DataRowView drowv = (DataRowView)ListBox.Items[e.Index];
                string text = drowv["DisplayName"].ToString();
                SizeF textSizeF = e.Graphics.MeasureString(text, OBFont.Standard);
                textSizeF.Height += 4.0f;
                e.ItemHeight = (int)textSizeF.Height;
            }
        }

        /// <summary>
        /// Clears CurrentPatientSelectedItem and stores the press point in mouseMoveStartPt. A left
        /// press prepares transpForm, which later follows the cursor during a drag.
        /// </summary>
        private void listPatients_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            CurrentPatientSelectedItem = null;
            mouseMoveStartPt.X = e.X;
            mouseMoveStartPt.Y = e.Y;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                PrepareTranspForm(lb, e);
            }
        }

        /// <summary>
        /// Starts a patient drag only when the left button is held, StartDragDrop(e) is true, and a
        /// prepared transpForm with a selected item exists from the mouse-down. DoDragDrop runs
        /// until the drag ends. listPatientsMouseDown is cleared after the first qualifying move,
        /// so one press starts at most one drag.
        /// </summary>
        private void listPatients_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && StartDragDrop(e) == true)
            {
                if (listPatientsMouseDown && transpForm != null)
                {
                    object selectedItem = transpForm.SelectedItem;
                    if (selectedItem != null)
                    {
                        ListBox lb = (ListBox)sender;
                        lb.DoDragDrop(selectedItem, DragDropEffects.Copy | DragDropEffects.Move);
                        screenOffset = SystemInformation.WorkingArea.Location;
                    }
                }
                listPatientsMouseDown = false;
            }
        }

        /// <summary>
        /// Acts only when the selected patient differs from currentPatientDetails. In that case it
        /// stores the job notes, clears the selection handles and refreshes the details, then shows
        /// the context menu for a right click and removes the drag form. Because of this check, a
        /// right click on the patient already shown opens no menu.
        /// </summary>
        private void listPatients_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListBox listBox = sender as System.Windows.Forms.ListBox;
            if (listBox != null)
            {
                listPatientsMouseDown = false;
                selectedItems.NewPatientItem = listBox.SelectedIndex;
                if (!PatientItemsEqual(currentPatientDetails, GetPatientDetails(listBox.SelectedIndex)))
                {
                    StoreJobNotes();
                    ClearHandles();
                    RefreshPatientDetails();
                    selectionHandleJobNotes.Enabled = false;
                    ListPatientsMouseUpContextMenu(listBox, e);
                    DeleteTranspForm();
                }
            }
        }

        /// <summary>
        /// Returns the patient row at the index, or null for an index outside the list, such as -1
        /// when nothing is selected.
        /// </summary>
        private DataRowView GetPatientListItem(int index)
        {
            DataRowView dataRowView = null;
            if (index >= 0 && index < listPatients.Items.Count)
            {
                dataRowView = listPatients.Items[index] as DataRowView;
            }
            return dataRowView;
        }

        /// <summary>
        /// Bounds-checked lookup that passes the row to the static overload. It yields null for -1,
        /// an index past the end, or a row without an IPatientDetails.
        /// </summary>
        private IPatientDetails GetPatientDetails(int index)
        {
            IPatientDetails iPatientDetails = null;
            if (index >= 0 && index < listPatients.Items.Count)
            {
                DataRowView drowv = listPatients.Items[index] as DataRowView;
                iPatientDetails = GetPatientDetails(drowv);
            }
            return iPatientDetails;
        }

        /// <summary>
        /// Searches the list linearly and returns the first row whose "PatientID" matches the given
        /// patient, or null if there is no match or the argument is null. The cast requires the
        /// column to hold an int.
        /// </summary>
        private DataRowView GetSelectedPatientItem(IPatientDetails patDtls)
        {
            DataRowView result = null;
            if (patDtls != null)
            {
                foreach (DataRowView drv in listPatients.Items)
                {
                    if (((int)drv["PatientID"]) == patDtls.PatientID)
                    {
                        result = drv;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The patient object travels in the row's "PatientDetailsObject" column. A value of any
        /// other type yields null.
        /// </summary>
        private static IPatientDetails GetPatientDetails(DataRowView drv)
        {
            if (drv != null)
            {
                return drv["PatientDetailsObject"] as IPatientDetails;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Patients count as equal only when both are non-null and share a PatientID. Two nulls are
        /// not equal, so in listPatients_MouseUp a first click, made before any patient is current,
        /// always counts as a change.
        /// </summary>
        private static bool PatientItemsEqual(IPatientDetails firstPatient, IPatientDetails secondPatient)
        {
            bool equal = false;
            if (firstPatient != null && secondPatient != null)
            {
                if (firstPatient.PatientID == secondPatient.PatientID)
                {
                    equal = true;
                }
            }
            return equal;
        }

        /// <summary>
        /// Runs repeatedly during a patient drag. While the drag continues, transpForm is shown and
        /// placed 2 px right and below the cursor. The drag is cancelled once the cursor, shifted
        /// by screenOffset, leaves the host form's DesktopBounds; for example, with bounds from
        /// Left 100 to Right 900 and no offset, X = 950 cancels. A cancel set here falls straight
        /// into the cleanup below in the same call, as does a drop or a cancel from the system.
        /// </summary>
        private void listPatients_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
            if (sender != null)
            {
                if (e.Action == DragAction.Continue)
                {
                    ListBox listBox = (ListBox)sender;
                    Form form = listBox.FindForm();
                    if (transpForm != null)
                    {
                        if (!transpForm.Visible)
                        {
                            transpForm.Visible = true;
                        }
                        transpForm.Location = new Point(Control.MousePosition.X + 2, Control.MousePosition.Y + 2);
                        transpForm.Location = new Point(Control.MousePosition.X + 2, Control.MousePosition.Y + 2);
                    }

                    if (!((Control.MousePosition.X - screenOffset.X) >= form.DesktopBounds.Left &&
                        (Control.MousePosition.X - screenOffset.X) <= form.DesktopBounds.Right &&
                        (Control.MousePosition.Y - screenOffset.Y) >= form.DesktopBounds.Top &&
                         (Control.MousePosition.Y - screenOffset.Y) <= form.DesktopBounds.Bottom))
                    {
                        e.Action = DragAction.Cancel;
                    }
                }
                if (e.Action != DragAction.Continue)
                {
                    if (transpForm != null)
                    {
                        transpForm.Dispose();
                        transpForm = null;
                    }
                    listPatientsMouseDown = false;
                    // Ending a drag disposes the drag form, clears the press flag, resets
                    // lastItemIndex to -1 and repaints listGroups.
                    lastItemIndex = -1;
                    listGroups.Invalidate();
                }
            }
        }
		
        private void listPatients_VisibleChanged(object sender, EventArgs e)
        {
            // Putting back CurrentPatientSelectedItem when the list becomes visible again restores
            // the selection. Because listPatients_MouseDown sets it to null, this can also leave
            // no row selected.
            if (listPatients.Visible)
            {
                listPatients.SelectedItem = CurrentPatientSelectedItem;
            }
        }
        private void ListPatientsMouseUpContextMenu(ListBox lb, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) // Only for showing the context menu
            {
                ShowContextMenu(lb, e);
            }
        }
        /// <summary>
        /// Opens a job, or a new empty one when job is null, under a wait cursor. The new patient
        /// and new job actions are disabled first, and they stay disabled even if nothing ends up
        /// loaded. Nothing is fetched when OnCheckJobLoadedInfo reports the job as already loaded,
        /// or when the data adapter fails to open. Otherwise JobGet fills dataBlob, the adapter is
        /// closed in the finally block even if JobGet throws, and OnJobSelected is raised. The
        /// current group and patient indexes are recorded unless that handler reports Cancel.
        /// </summary>
        private void LoadJob(IJobIndex job, bool offerJobContentModification)
        {
            bool loaded = false;
            DataBlob dataBlob = new DataBlob();
            System.Windows.Forms.Cursor previousCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            toolTipJob.RemoveAll();

            MenusChangesOnLoadJob();

            if (job != null)
            {
                loaded = OnCheckJobLoadedInfo(job);
            }

            if (loaded == false && dsdl.DataAdapter.Open())
            {
                if (job == null)
                {
                    job = dsdl.JobNew();
                }
                try
                {
                    dsdl.JobGet(job, dataBlob, JobSort.JobTicketNoAscending);
                }
                finally
                {
                    dsdl.DataAdapter.Close();
                }
                dataBlob.AcceptChanges();

                JobSelectedEventArgs jobArgs = new JobSelectedEventArgs(job, dataBlob, offerJobContentModification);
                OnJobSelected(jobArgs);

                // Recording the indexes lets the group list snap back to them while the job is
                // open (see listGroups_MouseDown).
                if (jobArgs.DlgResult != DialogResult.Cancel)
                {
                    selectedItems.CurrentGroupItem = listGroups.SelectedIndex;
                    selectedItems.CurrentPatientItem = listPatients.SelectedIndex;
                }
            }
            System.Windows.Forms.Cursor.Current = previousCursor;
        }
		
        /// <summary>
        /// Undoes MenusChangesOnLoadJob: both entries and the new job button are re-enabled.
        /// </summary>
        private void MenusChangesOnCloseJob()
        {
            mnuFilePatientNew.Enabled = true;
            mnuFileJobNew.Enabled = true;
            buttonNewJob.Enabled = true;
        }

        private void MenusChangesOnLoadJob()
        {
            mnuFilePatientNew.Enabled = false;
            mnuFileJobNew.Enabled = false;
            buttonNewJob.Enabled = false;
        }
		
        /// <summary>
        /// Acts on the selected group by the type of its "Object". A company raises
        /// ShowCompanyDetails if anyone subscribed, a user group opens the group dialog in "edit"
        /// mode, and a smart group opens SmartGroupDialog and updates the list on OK. A plain
        /// DataRow item does nothing.
        /// </summary>
        private void mnuContextGroupsCompanyEditView_Click(object sender, EventArgs e)
        {
            if (listGroups.SelectedIndex >= 0)
            {
                DataRowView dataRowView = (DataRowView)listGroups.Items[listGroups.SelectedIndex];
                object dataObject = dataRowView["Object"];
                if (typeof(ICompanyDetails).IsAssignableFrom(dataObject.GetType()))
                {
                    if (ShowCompanyDetails != null)
                    {
                        CompanyDetailsEventArgs eventArgs = new CompanyDetailsEventArgs((ICompanyDetails)dataObject);
                        ShowCompanyDetails(this, eventArgs);
                    }
                }
                else if (typeof(IGroupDetails).IsAssignableFrom(dataObject.GetType()))
                {
                    OpenUserGroupDialog("edit");
                }
                else if (typeof(IJobTypeGroup).IsAssignableFrom(dataObject.GetType()))
                {
                    SmartGroupDialog sg = InitSmartGroupDialog();
                    if (sg.ShowDialog(this) == DialogResult.OK)
                    {
                        UpdateGroupList(sg);
                    }
                    // The smart group dialog is disposed after use whether or not it returned OK.
                    sg.Dispose();
                }
            }
        }
		
        private void mnuContextGroupsCompanyNew_Click(object sender, EventArgs e)
        {
            CompanyNewAdd();
        }

        private void mnuContextGroupsDelete_Click(object sender, EventArgs e)
        {
            // The context menu object is passed on. ListGroupsHasFocus reports it as focused,
            // unlike mnuFileGroupDelete.
            DeleteGroups(mnuContextGroups);
        }

        // smart groups
        private void mnuContextGroupsHide_click(object sender, EventArgs e)
        {
            // Hiding is requested for the SmartGroup kind whatever item type the menu was opened
            // on.
            HideGroups(GroupIconsEnum.SmartGroup);
        }
		
        private void mnuContextJobExportBd4_Click(object sender, EventArgs e)
        {
            // The string names the export format that is handed on with the export event.
            RaiseExportJobEvent("bd4");
        }
		
        private void mnuContextJobExportObd_Click(object sender, EventArgs e)
        {
            RaiseExportJobEvent("obd");
        }

        private void mnuContextJobImportBd4_Click(object sender, EventArgs e)
        {
            // The argument is an OpenFileDialog filter of the form description|pattern, limiting
            // the picker to .bd4 files.
            ImportChosenJobFile("BD4 files (*.bd4)|*.bd4");
        }

        private void mnuContextJobImportObd_Click(object sender, EventArgs e)
        {
            ImportChosenJobFile("OBD files (*.obd)|*.obd");
        }

        /// <summary>
        /// Lets the user choose a job file of the filter's kind and hands it to the job import as
        /// a dropped file is handed; the imported job is then selected.
        /// </summary>
        private void ImportChosenJobFile(string filter)
        {
            // The dialog is disposed by the using block when the import finishes or the user
            // cancels.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    FileNameEventArgs fileArgs = new FileNameEventArgs(dialog.FileName);
                    OnImportedFileNameDropped(fileArgs);
                    // Only a JobID of zero or more is treated as an imported job. The lists are
                    // refreshed first so the new job is present when SelectJob looks for it.
                    if (fileArgs.JobID >= 0)
                    {
                        RefreshLists();
                        SelectJob(fileArgs.JobID);
                    }
                }
            }
        }
        private void mnuContextJobMarkAsClosed_Click(object sender, EventArgs e)
        {
            // Delegates to JobMarkAsClosed for the selected job.
            JobMarkAsClosed();
        }
        private void mnucontextJobNew_Click(object sender, EventArgs e)
        {
            NewJob();
        }

        private void mnucontextJobOpen_Click(object sender, EventArgs e)
        {
            OpenJob();
        }
		
        private void mnuContextJobRenameJob_Click(object sender, EventArgs e)
        {
            // Uses the same in-place rename as F2, so listJobs_AfterLabelEdit applies the same
            // checks.
            EditJobListLabel(listJobs);
        }
		
        private void mnucontextJobsDelete_Click(object sender, EventArgs e)
        {
            DeleteJobs();
        }
		
        private void mnucontextJobsModifyContents_Click(object sender, EventArgs e)
        {
            ModifyJobContents();
        }
		
        private void mnuContextPatientsDelete_Click(object sender, EventArgs e)
        {
            DeletePatients();
        }
		
        private  void mnuEditFind_Click(object sender, System.EventArgs e)
        {
            // Only the Professional edition has a search. In every other edition the menu click
            // does nothing.
            switch( SynoRa.ValidSoftwareEdition )
            {
                case SoftwareEdition.Professional:
                    ProductionSearch form = new ProductionSearch();

                    form.PatientTranslation = patientTranslation;
                    form.DsDl = dsdl;
                    // The dialog's OpenJob option starts from the "OpenJobAfterClose" user
                    // setting, with false as default. It is written back below after the dialog
                    // closes, whether it was confirmed or cancelled.
                    form.OpenJob = (Boolean)GetAppSetting("OpenJobAfterClose", false);
                    if( form.ShowDialog( this ) == DialogResult.OK )
                    {
                        // Clears the search filters so that the lists show all entries before scrolling to the found item
                        textSearchGroupList.Text = String.Empty;
                        textSearchGroupList.Invalidate();

                        textSearch.Text = String.Empty;
                        textSearch.Invalidate();

                        // Processes pending messages so the cleared search boxes take effect
                        // before the lists are searched for the found IDs.
                        Application.DoEvents();
                        int jobID = form.JobID;
                        int comID = form.CompanyID;
                        int patID = form.PatientID;
                        // The patient and the job are looked for only when a company was found.
                        // The job is still looked for even when no patient row matched.
                        if( comID >= 0 )
                        {
                            SelectCompany( comID );
                            if( patID >= 0 )
                            {
                                for( int i = 0; i < listPatients.Items.Count; i++ )
                                {
                                    DataRowView row = (DataRowView)listPatients.Items[i];
                                    if( ((Int32)row["PatientID"]) == patID )
                                    {
                                        listPatients.SelectedIndex = i;
                                        // Keeps the selected patient visible
                                        listPatients.TopIndex = listPatients.SelectedIndex;
                                        listPatients.Focus();
                                        RefreshPatientDetails();

                                        break;
                                    }
                                }
                            }
                            if( jobID >= 0 )
                            {
                                //Select Job and align visible, needs to scroll
                                for( int i = 0; i < listJobs.Items.Count; i++ )
                                {
                                    JobIndexListItem jii = listJobs.Items[i] as JobIndexListItem;
                                    if( jii != null )
                                    {
                                        if( jii.Job.JobID == jobID )
                                        {
                                            listJobs.Focus();
                                            // Focusing the list first and then calling
                                            // EnsureVisible shows the found job as selected and
                                            // scrolls it into view.
                                            jii.Selected = true;
                                            jii.EnsureVisible();
                                            listJobs.Refresh();
                                            break;
                                        }
                                    }
                                }

                                if( form.OpenJob )
                                {
                                    // The job is fetched again by ID with no sorting, and the
                                    // first match is loaded without offering content modification.
                                    IJobIndex[] foundJobs = dsdl.JobGet( jobID, null, JobSort.NoSort );
                                    if( ( foundJobs != null ) && ( foundJobs.Length > 0 ) )
                                    {
                                        LoadJob( foundJobs[0], false );
                                    }
                                }
                            }
                        }
                    }
                    // The search dialog is disposed only after its OpenJob value has been saved to
                    // the user settings.
                    if( appSettings != null )
                    {
                        appSettings.SetUserSetting( "OpenJobAfterClose", form.OpenJob );
                    }

                    form.Dispose();
                    break;

                default:
                    break;
            }
        }
		
        private void mnuExtrasRefresh_Click(object sender, EventArgs e)
        {
            // Reloads all lists from the data layer.
            RefreshLists();
        }
		
        private void mnuFileGroupBranchNew_Click(object sender, EventArgs e)
        {
            // Same action as the "new company" entry of the group context menu.
            CompanyNewAdd();
        }
		
        private void mnuFileGroupDelete_Click(object sender, EventArgs e)
        {
            DeleteGroups(mnuFileGroupDelete);
        }
		
        private void mnuFileGroupNew_Click(object sender, EventArgs e)
        {
            // The mode string tells the shared group dialog whether to create a group or rename
            // the selected one.
            OpenUserGroupDialog("new");
        }

        private void mnuFileGroupRename_Click(object sender, EventArgs e)
        {
            OpenUserGroupDialog("edit");
        }

        // smart groups
        private void mnuFileGroupSmartEdit_Click(object sender, EventArgs e)
        {
            // Layout is suspended while the smart group dialog is open and the group list is
            // updated, then resumed after the dialog is disposed.
            this.SuspendLayout();
            SmartGroupDialog sg = InitSmartGroupDialog();
            if (sg.ShowDialog() == DialogResult.OK)
            {
                UpdateGroupList(sg);
            }
            sg.Dispose();
            this.ResumeLayout();
        }
        #endregion
        #endregion
    }
}
