/*
 * Implements the public operations of the patient editor, which selects a group (company), then a
 * patient, then a job, and edits that job's head data, notes and images through the data layer
 * held in dsdl. Selection cascades upward: SelectJob loads the job and calls SelectPatient, which
 * loads the patient and calls SelectCompany, and each then highlights its own list. The
 * selectedItems object keeps list positions (current and new patient and job items) that CloseJob,
 * SelectNewJob and SelectPreviousPatient read or reset. The software edition decides which menus
 * are shown and which company a new job's head data is tied to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Forms
{
     /// <summary> 
    /// The Edit Data Form for the Patientdata.
    ///</summary>      
    public partial class PatientDetails : Editor
    {
        /// <summary>
        /// Clears the stored group, patient and job positions, but not CurrentPatient itself, so
        /// the job list is rebuilt for the same patient with no job selected.
        /// </summary>
        public void CloseJob()
        {
       
            // reset to no current group, patient or job
            selectedItems.CurrentGroupItem = -1;
            selectedItems.CurrentPatientItem = -1;
            selectedItems.CurrentJobItem = null;

            // show menus for no job selected            
            MenusChangesOnCloseJob();

            // update job type groups, if smartgroups are active
            UpdateJobTypeSmartGroups();

            // repopulate job list without showing current job (closed)
            UpdateJobList(CurrentPatient);
        }

        /// <summary>
        /// An existing job keeps its patient's company, but only when a patient is current;
        /// otherwise jobIndex is ignored and a fresh job of jobType is built. For example, a null
        /// jobIndex in a non-Personal edition with no selected company and a current patient whose
        /// CompanyID is 5 gives a new job tied to company 5.
        /// </summary>
        public void FillHeadDataForJob(IJobIndex jobIndex, IDataAccessible whichDataBlob, string jobType)
        {

            if (jobIndex != null && CurrentPatient != null)
            {
                dsdl.SetDataBlobHeadData(jobIndex, whichDataBlob, CurrentPatient.CompanyID);
                CurrentJob = jobIndex;
            }
            else
            {
                IJobIndex job = dsdl.JobNew();

                job.JobType = jobType;

                if (CurrentPatient != null)
                {
                    job.PatientID = CurrentPatient.PatientID;
                }

                // Personal edition always uses the home company; other editions prefer the
                // selected group, then the patient's company, then the home company.
                if (SynoRa.ValidSoftwareEdition == SoftwareEdition.Personal)
                {
                    dsdl.SetDataBlobHeadData(job, whichDataBlob, HomeCompany.CompanyID);
                }
                else
                {
                    ICompanyDetails cd = SelectedCompany();

                    if (cd != null)
                    {
                        dsdl.SetDataBlobHeadData(job, whichDataBlob, cd.CompanyID);
                    }
                    else
                    {
                        if (CurrentPatient != null)
                        {
                            dsdl.SetDataBlobHeadData(job, whichDataBlob, CurrentPatient.CompanyID);
                        }
                        else
                        {
                            dsdl.SetDataBlobHeadData(job, whichDataBlob, HomeCompany.CompanyID);
                        }
                    }
                }
                CurrentJob = job;
            }
        }

        /// <summary>
        /// The four menu entries appear only in the Enterprise edition and are hidden in every
        /// other edition.
        /// </summary>
        public void InitMenu()
        {
            bool visible = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Enterprise);
            mnuFileGroupBranchEdit.Visible = visible;
            mnuFileGroupBranchNew.Visible = visible;
            mnuEditFind.Visible = visible;
            mnuContextJobMarkAsClosed.Visible = visible;
        }

        /// <summary>
        /// A Cancel from the save prompt leaves the lists and selection untouched; any other answer
        /// reloads groups and patients and clears the selection.
        /// </summary>
        public void RefreshLists()
        {
            if (SavePatientDetails() == DialogResult.Cancel) return;

            UpdateGroupList();
            UpdatePatientList(HomeCompany);
            listPatients.SelectedItem = null;
            CurrentPatient = null;
            CurrentJob = null;
            PanelPatientDataEnabled(false);
            // CurrentPatient is null here, so UpdateJobList only empties the job list.
            UpdateJobList(CurrentPatient);
        }

        /// <summary>
        /// A negative ID does nothing; otherwise the first group row whose "Object" column holds a
        /// company with that ID is selected, scrolled to the top and focused, and its patients are
        /// loaded. With no match the current selection stays as it is.
        /// </summary>
        public void SelectCompany(int companyID)
        {
            if (companyID >= 0)
            {
                listGroups.SuspendLayout();
                foreach (DataRowView drv in listGroups.Items)
                {
                    ICompanyDetails currentData = drv["Object"] as ICompanyDetails;
                    if (currentData != null && currentData.CompanyID == companyID)
                    {                       
                        listGroups.SelectedItem = drv;
                        listGroups.TopIndex = listGroups.SelectedIndex;
                        listGroups.Focus();
                        UpdatePatientList();
                        break;
                    }
                }
                listGroups.ResumeLayout();
            }
        }

        /// <summary>
        /// Selecting a job first selects its patient, which in turn selects the patient's company,
        /// so that the job is present in the job list before it is highlighted. A negative ID or a
        /// job not found in the database leaves the lists unchanged.
        /// </summary>
        public void SelectJob(int jobID)
        {
            if (jobID >= 0)
            {
                listJobs.SuspendLayout();
                IJobIndex dbJobIndex = GetJobFromDataBase(jobID);
                if (dbJobIndex != null)
                {                    
                    SelectPatient(dbJobIndex.PatientID);                          
                    SelectJobInListView(dbJobIndex);
                }
                listJobs.ResumeLayout();
            }

        }

        /// <summary>
        /// Acts only when the pending job item differs from the current one, some job is already
        /// selected and the pending item is in the list; the selection is then replaced by that
        /// single item and becomes the current job.
        /// </summary>
        public void SelectNewJob()
        {
            if (!selectedItems.NewJobEqualCurrent() && listJobs.SelectedIndices.Count > 0 && listJobs.Items.Contains(selectedItems.NewJobItem))
            {
                listJobs.SelectedIndices.Clear();
                int pos = listJobs.Items.IndexOf(selectedItems.NewJobItem);
                listJobs.SelectedIndices.Add(pos);
                CurrentJob = GetCurrentJob();
                selectedItems.CurrentJobItem = selectedItems.NewJobItem;
            }
        }

        /// <summary>
        /// A negative ID clears the current patient, its selected item and address, and disables
        /// the patient panel; a non-negative ID that is not in the database changes nothing.
        /// </summary>
        public void SelectPatient(int patientID)
        {
            if (patientID >= 0)
            {
                listPatients.SuspendLayout();
                IPatientDetails dbPatient = GetPatientFromDataBase(patientID);
                if (dbPatient != null)
                {
                    SelectCompany(dbPatient.CompanyID);
                    SelectPatientInListView(dbPatient);
                }
                listPatients.ResumeLayout();
            }
            else
            {
                CurrentPatient = null;
                CurrentPatientSelectedItem = null;
                currentAddressDetails = null;
                PanelPatientDataEnabled(false);
            }
        }

        /// <summary>
        /// Restores the stored patient position and, when it is still listed, the stored job item,
        /// but only if the pending patient differs from the current one and the stored index is
        /// inside the list's range.
        /// </summary>
        public void SelectPreviousPatient()
        {
            if (!selectedItems.NewPatientEqualCurrent())
            {
                if (selectedItems.CurrentPatientItem >= 0 && selectedItems.CurrentPatientItem < listPatients.Items.Count)
                {
                    listPatients.ClearSelected();
                    listPatients.SelectedIndex = selectedItems.CurrentPatientItem;
                    listJobs.SelectedIndices.Clear();
                    if (listJobs.Items.Contains(selectedItems.CurrentJobItem))
                    {
                        int pos = listJobs.Items.IndexOf(selectedItems.CurrentJobItem);
                        listJobs.SelectedIndices.Add(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Always returns a list, never null; it is empty for a negative owner ID or when the
        /// search finds nothing. The search is by example: a new image record carries only the
        /// owner name and ID.
        /// </summary>
        public List<IImages> ShowImages(string owner, int ownerID)
        {
            List<IImages> images = new List<IImages>();
            if (ownerID >= 0)
            {
                IImages imageSearch = dsdl.ImageNew();
                imageSearch.Owner = owner;
                imageSearch.OwnerID = ownerID;
                IImages[] jobImages = dsdl.ImageGet(imageSearch);
                if (jobImages != null && jobImages.Length > 0)
                {
                    for (int i = 0; i < jobImages.Length; i++)
                    {
                        images.Add(jobImages[i]);
                    }
                }
            }
            return images;
        }

        public void SoftwareEditionChanged()
        {
            SetDefaults();
            InitMenu();
        }

        /// <summary>
        /// A null list does nothing. Images marked Deleted are removed only if they already have a
        /// non-negative ImageID; Added images take the owner first and are written only for a
        /// non-negative owner ID; images with any other status are left alone.
        /// </summary>
        public void StoreImages(int ownerID, string owner, List<IImages> images)
        {
            if (images != null)
            {
                foreach (IImages image in images)
                {
                    if (image.Status == ImageStatus.Deleted && image.ImageID >= 0)
                    {
                        image.Owner = owner;
                        image.OwnerID = ownerID;
                        dsdl.ImageDelete(image);
                    }

                    if (image.Status == ImageStatus.Added)
                    {
                        image.Owner = owner;
                        image.OwnerID = ownerID;
                        // Images for an owner with a negative ID are not added. Their status stays
                        // Added.
                        if (image.OwnerID >= 0)
                        {
                            dsdl.ImageAdd(image, true);
                        }                       
                    }
                }
            }
        }

        /// <summary>
        /// The notes are trimmed and copied onto dbJobIndex, but the images come from CurrentJob's
        /// list, not from dbJobIndex. The result is true only when a StoreImages call completes,
        /// and false for a null argument.
        /// </summary>
        public bool StoreJobData(IJobIndex dbJobIndex)
        {
            bool stored = false;

            if (dbJobIndex != null)
            {
                dbJobIndex.Notes = obNoteJob.NotesText.Trim();
                try
                {
                    if (dbJobIndex.JobID >= 0)
                    {
                        StoreImages(dbJobIndex.JobID, "JobIndex", CurrentJob.ImageList);
                        currentJobNoteChanged = false;
                        stored = true;
                    }
                }
                catch
                {
                    if (dbJobIndex.JobID < 0)
                    {
                        StoreImages(dbJobIndex.JobID, "JobIndex", CurrentJob.ImageList);
                        currentJobNoteChanged = false;
                        stored = true;
                    }
                }
            }

            return stored;
        }
      
        /// <summary>
        /// The job list is emptied and repainted on every call; it is refilled, sorted by date and
        /// sized only when reference is a patient, so any other value, null included, leaves it
        /// empty.
        /// </summary>
        public void UpdateJobList(object reference)  
        {
            UseWaitCursor = true;
            listJobs.Items.Clear();
            listJobs.Refresh();
            listJobs.SuspendLayout();

            if ((reference as IPatientDetails) != null)
            {              
                LayoutJobList();
                FillJobList(reference as IPatientDetails);
                SetJobDateColumn(JobSortOrder);
                SetJobListColumnWidth();
            }

            listJobs.ResumeLayout();
            UseWaitCursor = false;
        }

        /// <summary>
        /// A disabled patient panel counts as valid without checking anything; otherwise the
        /// controls are checked and, if they fail, InvalidPatientDetails decides the result from
        /// the collected invalid elements and status.
        /// </summary>
        public bool ValidatePatientDetails()
        {
            bool isValid = false;
            if (!panelPatientDataIsEnabled)
            {
                isValid = true;
            }
            else
            {
                InvalidElements invalidCollection = new InvalidElements();
                ValidStatus status = ControlValuesValid(invalidCollection);
                if (status == ValidStatus.VALID)
                {
                    isValid = true;
                }
                else
                {
                    isValid = InvalidPatientDetails(invalidCollection, status, isValid);
                }
            }
            return isValid;
        }

        /// <summary>
        /// Managed components are released only when disposing is true; the base editor is then
        /// disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // get rid of any components
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
