/*
 * Supplies part of the patient editor form: it sets translated UI texts, builds display strings
 * for group entries and job tooltips, fills the job-type image list with status variants, imports
 * dropped files as jobs, and deletes groups, jobs and patients through the dsdl data layer. These
 * helpers share the form's state, such as CurrentPatient, currentAddressDetails,
 * changeAddressControlCountryID and the selectedItems tracker. Most of them read the current
 * selection in listGroups, listPatients or listJobs before they act. TranslateUI opens the
 * translation connection before its lookups and closes it after TranslateGroupList, so the helpers
 * it calls run while the connection is open.
 */
#region Using directives
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Forms.Controls;
#endregion

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Description of PatientDetails.
	/// </summary>
	public partial class PatientDetails : Editor
	{
		#region Protected methods
		
		/// <summary>
		/// Sets the text of every menu, label, header, button and context-menu entry in one pass
		/// between OpenConnection and CloseConnection, so the lookups share a single open
		/// connection.
		/// </summary>
		protected override void TranslateUI()
		{
			patientTranslation.OpenConnection();
			
			mnuFile.Text = GetTranslation(10100);
			mnuFilePatientNew.Text = GetTranslation(20110);
			mnuFileJobNew.Text = GetTranslation(10110);
			mnuEditJobDelete.Text = GetTranslation(10141);
			mnuFileGroup.Text = GetTranslation(20200);
			mnuFileGroupNew.Text = GetTranslation(20210);
			mnuFileGroupSmartNew.Text = GetTranslation(20211);
			mnuFileGroupSmartEdit.Text = GetTranslation(20212);
			mnuFileGroupBranchNew.Text = GetTranslation(20213);
			mnuFileGroupBranchEdit.Text = GetTranslation(20214);
			mnuFileGroupRename.Text = GetTranslation(20215);
			mnuFileGroupDelete.Text = GetTranslation(20216);
			mnuEditPatientDelete.Text = GetTranslation(20111);

			labelLastName.Text = GetTranslation(21101);
			labelFirstName.Text = GetTranslation(21102);
			labelBirthday.Text = GetTranslation(21103);
			radioFemale.Text = GetTranslation(21104);
			radioMale.Text = GetTranslation(21105);
			labelInsurance.Text = GetTranslation(21106);
			labelJob.Text = GetTranslation(21107);
			labelGender.Text = GetTranslation(21116);

			panelPatientData.HeaderText = GetTranslation(20001);
			
			buttonNewGroup.Text = GetTranslation(20210);
			buttonNewPatient.Text = GetTranslation(20110);
			buttonNewJob.Text = GetTranslation(10110);
			
			selectionHandleOptionalData.HeaderText = GetTranslation(21108);
			selectionHandlePatientNotes.HeaderText = GetTranslation(21109);
			selectionHandleJobNotes.HeaderText = GetTranslation(21110);
			selectionHandleGroupMember.HeaderText = GetTranslation(21117);
			selectionHandleOrder.HeaderText = GetTranslation(21120, "Order information");
			selectionHandleCustomerNotes.HeaderText = GetTranslation(21131, "Customer Note");

			TranslateAddressControl();
			
			mnuContextGroupsCompanyNew.Text = GetTranslation(20213);
			mnuContextGroupsCompanyEditView.Text = GetTranslation(20214);
			mnuContextGroupsDelete.Text = GetTranslation(20216);
			mnuContextGroupsHide.Text = GetTranslation(20217);
			
			mnucontextJobsDelete.Text = GetTranslation(10141);
			mnucontextJobNew.Text = GetTranslation(10110);
			mnucontextJobOpen.Text = GetTranslation(21200);
			mnucontextJobsModifyContents.Text = GetTranslation(21201);
			mnuContextPatientsDelete.Text = GetTranslation(20111);
			mnuContextJobMarkAsClosed.Text = GetTranslation(20236, "Mark job as closed");
			mnuContextJobRenameJob.Text = GetTranslation(14002, "Rename job");
			mnuContextJobExportObd.Text = GetTranslation(10161, "Export OBD file ...");
			mnuContextJobImportObd.Text = GetTranslation(10162, "Import OBD file ...");
			mnuContextJobImportBd4.Text = GetTranslation(10163, "Import BD4 file ...");
			mnuContextJobExportBd4.Text = GetTranslation(10164, "Export BD4 file ...");
			
			// Either note control may be null, so each is checked before it gets the shared
			// translation object and a file-dialog filter made of two parts: an image-file entry
			// followed by an all-files entry.
			if (this.obNotePatient != null)
			{
				this.obNotePatient.ObTranslation = this.patientTranslation;
				this.obNotePatient.FileDialogFilter = GetTranslation(13025, "Bitmap Files") + " (*.bmp; *.jpg; *.gif, *.wmf)|*.bmp; *.jpg; *.gif; *.wmf";
				this.obNotePatient.FileDialogFilter += "|" + GetTranslation(13027, "all Files") + " (*.*)|*.*";
			}
			
			if (this.obNoteJob != null)
			{
				this.obNoteJob.ObTranslation = this.patientTranslation;
				this.obNoteJob.FileDialogFilter = GetTranslation(13025, "Bitmap Files") + " (*.bmp; *.jpg; *.gif, *.wmf)|*.bmp; *.jpg; *.gif; *.wmf";
				this.obNoteJob.FileDialogFilter += "|" + GetTranslation(13027, "All Files") + " (*.*)|*.*";
			}
			// This runs before CloseConnection, so the group list is translated while the
			// connection is still open.
			TranslateGroupList();
			patientTranslation.CloseConnection();
		}
		
		/// <summary>
		/// This only ever enables the new-job button, and only when no job is open and a patient is
		/// selected; in every other case the button keeps its current state.
		/// </summary>
		private void ChangeControlStatus()
		{
			if (!JobIsOpen && CurrentPatient != null)
			{
				buttonNewJob.Enabled = true;
			}
		}
		
		/// <summary>
		/// Only in the Professional edition, and only when the row's Object is a company, this
		/// looks up the company address by AddressID and appends one extra line to the item text.
		/// Each branch assigns tmp rather than adding to it. For example, Address "Main St 1",
		/// PostCode "12345" and City "" give itemText + NewLine + "12345", so the street appears
		/// only when both postcode and city are empty.
		/// </summary>
		private string AddCompanyInfo(string itemText, DataRowView rvw)
		{
			string groupDisplayName = itemText;
			
			bool isOBedPro = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Professional);
			
			if (isOBedPro)
			{
				if (rvw["Object"] is MELTAZA.ELNOREN.DataLayer.ICompanyDetails)
				{
					MELTAZA.ELNOREN.DataLayer.ICompanyDetails cpnyDetails = (MELTAZA.ELNOREN.DataLayer.ICompanyDetails)rvw["Object"];
					MELTAZA.ELNOREN.Data.IAddressDetails searchAddress = dsdl.AddressNew();
					searchAddress.AddressID = cpnyDetails.AddressID;
					MELTAZA.ELNOREN.Data.IAddressDetails[] companyAddress = dsdl.AddressGet(searchAddress);
					// Only the first matching address is used; a null or empty result leaves the
					// item text unchanged.
					if (companyAddress != null && companyAddress.Length > 0)
					{
						string tmp = string.Empty;
						if (companyAddress[0].Address.Trim().Length > 0)
						{
							tmp = Environment.NewLine + companyAddress[0].Address;
						}
						if (companyAddress[0].PostCode.Trim().Length > 0 && companyAddress[0].City.Trim().Length > 0)
						{
							tmp = Environment.NewLine + companyAddress[0].PostCode + " " + companyAddress[0].City;
						}
						else if (companyAddress[0].PostCode.Trim().Length > 0 && companyAddress[0].City.Trim().Length == 0)
						{
							tmp = Environment.NewLine + companyAddress[0].PostCode;
						}
						else if (companyAddress[0].PostCode.Trim().Length == 0 && companyAddress[0].City.Trim().Length > 0)
						{
							tmp = Environment.NewLine + companyAddress[0].City;
						}
						if (tmp.Length > 0)
						{
							groupDisplayName += tmp;
						}
					}
				}
			}
			
			return groupDisplayName;
		}
		
		/// <summary>
		/// For each plugin with a non-empty JobType, the same image is stored under the "Standard"
		/// key and under one key for every status. The 18x18 icon is preferred, with a fallback to
		/// the 16x16 one. The image is handed to UpdateImages as is, with no overlay applied here.
		/// </summary>
		private void AddIconsToImageListJobType(ReadOnlyCollection<IJobTypeDescription> jobListImagesPlugins, string[] status)
		{
			if (jobListImagesPlugins != null && jobListImagesPlugins.Count > 0)
			{
				foreach (IJobTypeDescription jobType in jobListImagesPlugins)
				{
					if (jobType.JobType.Length > 0)
					{
						string imgKey = ImgListKey(jobType.JobType, "Standard");
						Image img = jobType.Icon18x18;
						if (img == null)
						{
							img = jobType.Icon16x16;
						}
						UpdateImages(imgKey, img);
						for (int idx = 0; idx < status.Length; idx++)
						{
							imgKey = ImgListKey(jobType.JobType, status[idx]);
							UpdateImages(imgKey, img);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sorting by creation date, ascending or descending, shows DateCreated under a "Created"
		/// header; every other sort order shows DateSaved under "Modified". The header is set again
		/// for each item added.
		/// </summary>
		private void AddJobDate(JobIndexListItem item)
		{
			if (jobSortOrder == JobSort.JobDate ||
				jobSortOrder == JobSort.JobDateDesc)
			{
				item.SubItems.Add(item.DateCreated);
				SetColumnHeaderText("JobDate", GetTranslation(21112, "Created"), listJobs);
			}
			else
			{
				item.SubItems.Add(item.DateSaved);
				SetColumnHeaderText("JobDate", GetTranslation(21113, "Modified"), listJobs);
			}
		}
		
		/// <summary>
		/// Nothing happens when no patient is current, no group is selected, or the selected row's
		/// Object is not an IGroupDetails (for example a company or smart-group row).
		/// </summary>
		private void AddPatientToGroupList()
		{
			if (CurrentPatient != null)
			{
				DataRowView rvw = (System.Data.DataRowView)listGroups.SelectedItem;
				if (rvw != null && rvw["Object"] is MELTAZA.ELNOREN.DataLayer.IGroupDetails)
				{
					MELTAZA.ELNOREN.DataLayer.IGroupDetails group = (MELTAZA.ELNOREN.DataLayer.IGroupDetails)rvw["Object"];
					dsdl.GroupAddPatient(group, CurrentPatient);
				}
			}
		}
		
		/// <summary>
		/// The plugin name is passed to GetTranslation with the smart group's TranslationId. The
		/// row stores the smart group object itself, -1, the smart-group icon and the group's own
		/// Sort value, so CreateGroupsDataView sorts it by that value.
		/// </summary>
		private void AddSmartGoupItem(MELTAZA.ELNOREN.Applications.ISmartGroups smartGroup, DataTable groupsTable)
		{
			string smartGroupDisplayName = ((IObPlugin)smartGroup).Name;
			smartGroupDisplayName = GetTranslation(smartGroup.TranslationId, smartGroupDisplayName);
			AddGroupsTableRow(groupsTable, smartGroupDisplayName, -1, (object)smartGroup,
			                  GroupIconsEnum.SmartGroup, smartGroup.Sort);
		}
		
		/// <summary>
		/// Builds a multi-line tooltip. It starts with the customer job reference and the job type,
		/// which is swapped for the summary text of the first JobTypeSummaryTexts entry whose name
		/// matches. Created and modified dates follow, then dates taken from the first order only.
		/// </summary>
		private string AddToolTip(JobIndexListItem listItem)
		{
			string NewLine = Environment.NewLine;
			string item = listItem.Job.CustomersJobRef + NewLine;
			string jobType = listItem.Job.JobType;
			if (JobTypeSummaryTexts != null)
			{
				foreach (MELTAZA.ELNOREN.DataLayer.IJobTypeGroup jobTypeGroup in JobTypeSummaryTexts)
				{
					if (DBUtilities.StrEq(jobTypeGroup.JobTypeName, listItem.Job.JobType))
						{
							jobType = jobTypeGroup.JobTypeSummaryText;
							break;
						}
				}
			}
			// An empty job type skips this line; otherwise the %JobType% placeholder in
			// translation 20231 is replaced with the type text.
			if (jobType.Length > 0)
			{
				item += GetTranslation(20231).Replace("%JobType%", jobType) + NewLine;
			}
			item += GetTranslation(21112) + ": " + listItem.DateCreated + NewLine;
			item += GetTranslation(21113) + ": " + listItem.DateSaved;
			
			if (listItem.Job.Orders != null && listItem.Job.Orders.Length > 0)
			{
				MELTAZA.ELNOREN.DataLayer.IOrders job = (MELTAZA.ELNOREN.DataLayer.IOrders)listItem.Job.Orders[0];

				
				// The sent date is shown only when it is later than MinDate, while the dispatch
				// and closed dates are shown whenever they differ from it.
				if ((job.DateSent) > DBUtilities.MinDate)
				{
					item += NewLine + GetTranslation(21114) + ": " + DateToString((listItem.Job.Orders[0].DateSent));
				}
				
				if ((job.DateToBeDispached) != DBUtilities.MinDate)
				{
					item += NewLine + GetTranslation(21115) + ": " + DateToString((listItem.Job.Orders[0].DateToBeDispached));
				}
				
				if (SynoRa.ValidSoftwareEdition == SoftwareEdition.Professional)
				{
					if ((job.DateClosed) != DBUtilities.MinDate)
					{
						item += NewLine + GetTranslation(20237, "Closed") + ": " + DateToString((listItem.Job.Orders[0].DateClosed));
					}
					
					// Only the date parts are compared, so a tool path date on the same day as
					// MinDate is not shown, whatever its time.
					if ((job.ToolPathDate).Date.CompareTo(DBUtilities.MinDate.Date) > 0)
					{
						item += NewLine + GetTranslation(21118, "Toolpathdate") + ": " + DateToString((listItem.Job.Orders[0].ToolPathDate));
					}
				}
			}
			return item;
		}
		
		/// <summary>
		/// Production shows OBD export and BD4 export, Professional shows OBD export and BD4
		/// import, and Standard shows OBD export only; OBD import is hidden in all three. When none
		/// of the edition checks match, the menu visibility is left unchanged.
		/// </summary>
		private void AppendExportMenuItems()
		{
			if (IsProductionEdition())
			{
				mnuContextJobSep1.Visible = true;
				mnuContextJobExportObd.Visible = true;
				mnuContextJobImportObd.Visible = false;
				mnuContextJobExportBd4.Visible = true;
				mnuContextJobImportBd4.Visible = false;
			}
			else if (IsProfessionalEdition())
			{
				mnuContextJobSep1.Visible = true;
				mnuContextJobExportObd.Visible = true;
				mnuContextJobImportObd.Visible = false;
				mnuContextJobExportBd4.Visible = false;
				mnuContextJobImportBd4.Visible = true;
			}
			else if (IsStandardEdition())
			{
				mnuContextJobSep1.Visible = true;
				mnuContextJobExportObd.Visible = true;
				mnuContextJobImportObd.Visible = false;
				mnuContextJobExportBd4.Visible = false;
				mnuContextJobImportBd4.Visible = false;
			}
		}
		
		/// <summary>
		/// Does nothing unless DataAdapter.Open() returns true. A negative AddressID, a null lookup
		/// result, or a lookup that does not return exactly one match all lead to a fresh empty
		/// address. On each path currentAddressDetails and obAddress.Address end up referring to
		/// the same object, and the adapter is closed before returning.
		/// </summary>
		private void AssignAddress(MELTAZA.ELNOREN.DataLayer.IPatientDetails patient)
		{
			if (dsdl.DataAdapter.Open())
			{
				if (patient.AddressID >= 0)
				{
					MELTAZA.ELNOREN.Data.IAddressDetails searchAddress = dsdl.AddressNew();
					searchAddress.AddressID = patient.AddressID;
					MELTAZA.ELNOREN.Data.IAddressDetails[] addresses = dsdl.AddressGet(searchAddress);
					if (addresses != null)
					{
						if (addresses.Length == 1)
							obAddress.Address = addresses[0];
						else
							obAddress.Address = dsdl.AddressNew();
						currentAddressDetails = obAddress.Address;
					}
					else
					{
						currentAddressDetails = dsdl.AddressNew();
						obAddress.Address = (MELTAZA.ELNOREN.Data.IAddressDetails)currentAddressDetails;
					}
					dsdl.DataAdapter.Close();
					return;
				}
				currentAddressDetails = dsdl.AddressNew();
				obAddress.Address = (MELTAZA.ELNOREN.Data.IAddressDetails)currentAddressDetails;
				dsdl.DataAdapter.Close();
			}
		}
		
		private void BD4DragDrop(DragEventArgs e)
		{
			int jobId = -1;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// DoEvents lets the wait cursor appear before the import starts.
				Application.DoEvents();
				
				// A plain file drop is checked first; the FileGroupDescriptor path is used only
				// when no file list is present.
				if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
				{
					jobId = BD4DropFileDrop(e);
				}
				else if (e.Data.GetDataPresent("FileGroupDescriptor"))
				{
					jobId = BD4DropFileGroupDrop(e);
				}
				// A job id of -1 means nothing was imported, so the lists are only refreshed and a
				// job only selected when a handler reported an id of 0 or more.
				if (jobId >= 0)
				{
					RefreshLists();
					SelectJob(jobId);
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Each dropped file is raised through OnImportedFileNameDropped, and the handler reports
		/// the new job in fileArgs.JobID. Only the last file's id is kept: files yielding 5, 6 and
		/// -1 return -1, so no job is selected.
		/// </summary>
		private int BD4DropFileDrop(DragEventArgs e)
		{
			int jobId = -1;
			string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
			foreach(string fileToProcess in fileList)
			{
				FileNameEventArgs fileArgs = new FileNameEventArgs (fileToProcess);
				OnImportedFileNameDropped(fileArgs);
				jobId = fileArgs.JobID;
			}
			return jobId;
		}
		
		/// <summary>
		/// GetFile supplies a file name for the dragged item. After the import event has run, that
		/// file is deleted, so the handler must finish with it during the event.
		/// </summary>
		private int BD4DropFileGroupDrop(DragEventArgs e)
		{
			int jobId = -1;
			DragDropFromOutlook ddfo = new DragDropFromOutlook();
			string filename = ddfo.GetFile(e);
			FileNameEventArgs fileArgs = new FileNameEventArgs (filename);
			OnImportedFileNameDropped(fileArgs);
			jobId = fileArgs.JobID;
			DragDropFromOutlook.DeleteFile (filename);
			return jobId;
		}
		
		/// <summary>
		/// Requires a key containing '#'; the text after the first '#' picks an overlay from
		/// imageListSourceStatus by position 0 to 4. Any other status, such as "Standard", returns
		/// the input image unchanged.
		/// </summary>
		private Image BuildOverlayImage(string imgKey, Image img)
		{
			Image result = img;
			
			string[] keyParts = imgKey.Split('#');
			if (StrEq(keyParts[1],"emailed"))
			{
				result = GraphicUtilities.OverlayImage(img, imageListSourceStatus.Images[0]);
			}
			else if (StrEq(keyParts[1],"warning"))
			{
				result = GraphicUtilities.OverlayImage(img, imageListSourceStatus.Images[1]);
			}
			else if (StrEq(keyParts[1],"carved"))
			{
				result = GraphicUtilities.OverlayImage(img, imageListSourceStatus.Images[2]);
			}
			else if (StrEq(keyParts[1],"forwarded"))
			{
				result = GraphicUtilities.OverlayImage(img, imageListSourceStatus.Images[3]);
			}
			else if (StrEq(keyParts[1],"closed"))
			{
				result = GraphicUtilities.OverlayImage(img, imageListSourceStatus.Images[4]);
			}

			return result;
		}
		
		private void buttonNewGroup_Click(object sender, EventArgs e)
		{
			OpenUserGroupDialog("new");
		}
		
		private void buttonNewJob_Click(object sender, EventArgs e)
		{
			NewJob();
		}
		
		private void buttonNewPatient_Click(object sender, EventArgs e)
		{
			NewPatient();
		}
		
		private void buttonShowGroups_Click(object sender, EventArgs e)
		{
			GroupsChangeVisible();
		}
		
		/// <summary>
		/// Runs only when the pending job differs from the current one. It clears the selection and
		/// reselects the current job's item if it is still in the list, resetting NewJobItem to
		/// match. If that item is gone, the list is left with nothing selected.
		/// </summary>
		private void CancelJobChange()
		{
			if (!selectedItems.NewJobEqualCurrent())
			{
				listJobs.SelectedIndices.Clear();
				listJobs.SelectedItems.Clear();
				if (listJobs.Items.Count > 0 && selectedItems.CurrentJobItem != null)
				{
					if (listJobs.Items.Contains((ListViewItem)selectedItems.CurrentJobItem))
					{
						int idx = listJobs.Items.IndexOf((ListViewItem)selectedItems.CurrentJobItem);
						listJobs.SelectedIndices.Add(idx);
						selectedItems.NewJobItem = selectedItems.CurrentJobItem;
					}
				}
			}
		}
		
		/// <summary>
		/// An empty id is first replaced by a default, and the control is only rebuilt when the
		/// resulting country differs from the last one used. The control is either created fresh
		/// when it has no parent, or swapped in place inside its parent. Its event handlers are
		/// then attached again, its labels translated and the current address restored. Finally it
		/// is added to the optional-data panel if missing.
		/// </summary>
		private void ChangeAddressControl(string countryID)
		{
			countryID = CountryIdDefault(countryID);
			if (countryID != null
			    && !StrEq(countryID, changeAddressControlCountryID)
			    && this.obAddress != null)
			{
				if (obAddress == null || obAddress.Parent == null)
				{
					this.obAddress = OBAddressLoader.InitialiseAddressControl(countryID);
				}
				else
				{
					this.obAddress = OBAddressLoader.ReplaceAddressControl(obAddress.Parent, this.obAddress, countryID);
				}
				obAddress.CountryChanged += new CountryChangedEventHandler(obAddress_CountryChanged);
				obAddress.Dock = DockStyle.Fill;
				TranslateAddressControl();
				
				changeAddressControlCountryID = countryID;
				
				if (currentAddressDetails != null)
				{
					obAddress.Address = (MELTAZA.ELNOREN.Data.IAddressDetails)currentAddressDetails;
				}
				
				obAddress.ValueChanged += new OnValueChanged(patientDetails_ValueChanged);
				if (!selectionHandleOptionalData.Controls.Contains(this.obAddress))
					selectionHandleOptionalData.AddControl(this.obAddress);
			}
		}
		
		/// <summary>
		/// Runs only when HomeCompany is set. Precedence is the patient's address country, then the
		/// value from GetCompanyCountryID, then the home company's country. A reference that is not
		/// a patient, or an address with an empty Country, keeps the earlier value.
		/// </summary>
		private void ChangeCountryID(object reference)
		{
			if (HomeCompany != null)
			{
				PatientCountryID = HomeCompany.CountryID;
				
				IPatientDetails selectedPatient = reference as IPatientDetails;
				if (selectedPatient != null)
				{
					PatientCountryID = GetCompanyCountryID(selectedPatient, PatientCountryID);
					
					if (selectedPatient.AddressID > -1)
					{
						MELTAZA.ELNOREN.Data.IAddressDetails searchAddress = dsdl.AddressNew();
						searchAddress.AddressID = selectedPatient.AddressID;
						MELTAZA.ELNOREN.Data.IAddressDetails[] addresses = dsdl.AddressGet(searchAddress);
						if (addresses != null && addresses.Length > 0)
						{
							string tmp =addresses[0].Country;
							if (tmp != null && tmp.Length > 0)
								PatientCountryID = tmp;  
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The literal text is passed to GetTranslation together with id 16310, and the message box
		/// is owned by this form.
		/// </summary>
		private void ChangeGroupMessage()
		{
			string text = "Bitte schliessen Sie zunächst die Bearbeitung der Aufgabe ab," + Environment.NewLine + " bevor Sie eine andere Gruppe auswählen.";
			string caption = GetTranslation(10000, "Medifit Data Station");
			
			text = GetTranslation(16310, text);
			
			MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		/// <summary>
		/// Disables and empties the job notes, and detaches the job from the order details control.
		/// </summary>
		private void ClearHandles()
		{
			this.selectionHandleJobNotes.Enabled = false;
			this.obNoteJob.Clear();
			this.obOrderDetails1.Job = null;
		}
		
		/// <summary>
		/// Resets every patient field and sets CurrentPatient to null. The address control gets a
		/// fresh address object from the data layer, not null.
		/// </summary>
		private void ClearPatientDetails()
		{
			textInsurance.Text = "";
			textLastName.Text = "";
			textFirstName.Text = "";
			InitDateBirthDay();
			textInsurance.Text = "";
			listJobs.Items.Clear();
			radioFemale.Checked = false;
			radioMale.Checked = false;
			obNotePatient.NotesText = "";
			obAddress.Address = dsdl.AddressNew();
			listJobs.Items.Clear();
			CurrentPatient = null;
			obNotePatient.Clear();
		}
		
		/// <summary>
		/// Acts only when productionFeature is true and a job is selected. The item is visible only
		/// for jobs with at least one order, and its text offers the opposite of the job's Closed
		/// state. In every other case the item is left as it was.
		/// </summary>
		private void CloseOrReopenJobMenu(bool productionFeature)
		{
			if (productionFeature)
			{
				if (CurrentlySelectedJob != null)
				{
					MELTAZA.ELNOREN.DataLayer.IOrders[] allOrders = CurrentlySelectedJob.Orders;
					if (allOrders != null && allOrders.Length > 0)
					{
						mnuContextJobMarkAsClosed.Visible = true;
						if (CurrentlySelectedJob.Closed)
						{
							this.mnuContextJobMarkAsClosed.Text = GetTranslation(20238, "Mark job as open");
						}
						else
						{
							this.mnuContextJobMarkAsClosed.Text = GetTranslation(20236, "Mark job as closed");
						}
					}
					else
					{
						this.mnuContextJobMarkAsClosed.Visible = false;
					}
				}
			}
		}
		
		/// <summary>
		/// The details event is raised only when a handler is attached, but the group list is
		/// refreshed either way.
		/// </summary>
		private void CompanyNewAdd()
		{
			MELTAZA.ELNOREN.DataLayer.ICompanyDetails newCompany = dsdl.CompanyNew();
			if (ShowCompanyDetails != null)
			{
				MELTAZA.ELNOREN.DataLayer.CompanyDetailsEventArgs args = new MELTAZA.ELNOREN.DataLayer.CompanyDetailsEventArgs(newCompany);
				ShowCompanyDetails(this, args);
			}
			UpdateGroupList();
		}
		
		/// <summary>
		/// Copies only a small descriptor, "Patient" plus the patient id, and not the patient
		/// object. It needs a selection, an index below the item count, a row with a
		/// PatientDetailsObject column, and dsdl being an AlveRix.
		/// </summary>
		private void CopyPatientToClipboard(System.Windows.Forms.ListBox lb, int index)
		{
			if (lb.SelectedIndex >= 0 && index < lb.Items.Count)
			{
				DataRowView drv = lb.Items[index] as DataRowView;
				if (drv != null
				    && drv.Row.Table.Columns.Contains("PatientDetailsObject"))
				{
					MELTAZA.ELNOREN.DataLayer.IPatientDetails patient = drv["PatientDetailsObject"] as MELTAZA.ELNOREN.DataLayer.IPatientDetails;
					MELTAZA.ELNOREN.DataLayer.AlveRix alveRix = dsdl as MELTAZA.ELNOREN.DataLayer.AlveRix;
				
					if (patient != null && alveRix != null)
					{
				        MELTAZA.ELNOREN.DataLayer.DataLayerObject item = new MELTAZA.ELNOREN.DataLayer.DataLayerObject();
				        item.ObjectDescription = "Patient";
				        item.ObjectId = patient.PatientID;
				        
				        ClipboardUtils.CopyToClipboard(item, false);
					}
				}
			}
		}
		
		/// <summary>
		/// An empty or null id becomes the home company's country when HomeCompany is set.
		/// Otherwise it becomes the current culture's two-letter language code, for example "de"
		/// under a German culture. A non-empty id is returned unchanged.
		/// </summary>
		private string CountryIdDefault(string countryID)
		{
			if (countryID == null || countryID.Length == 0)
			{
				countryID = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				if (HomeCompany != null)
				{
					countryID = HomeCompany.CountryID;
				}
			}
			return countryID;
		}
		
		/// <summary>
		/// Rows are ordered by their Sort value first and by display name second, so smart groups
		/// and ordinary groups can be ranked apart.
		/// </summary>
		private void CreateGroupsDataView(DataTable groupsTable)
		{
			DataView dv = new DataView(groupsTable);
			dv.Sort = "Sort ASC, DisplayName ASC";
			listGroups.DataSource = dv;
			listGroups.DisplayMember = "DisplayName";
		}
		
		/// <summary>
		/// The icon and name counts, and the overlay and status counts, must match by position,
		/// otherwise only a message is shown. Each icon gets one plain "Standard" entry and one
		/// overlaid entry per status. For example, 3 icons and 5 statuses add 3 × (1 + 5) = 18
		/// images.
		/// </summary>
		private void CreateIconsAddToImageListJobType(String[] iconNames, String[] status, ImageList imageListIcons)
		{
			if (iconNames.Length != imageListIcons.Images.Count
			    || imageListSourceStatus.Images.Count != status.Length)
			{
				MessageBox.Show(this, "The number of icons provided does not match the number of names provided. Please check source code!","CreateIconsAddToImageListJobType", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				int icnIdx = 0;
				foreach (Image img in imageListIcons.Images)
				{
					string imgKey = ImgListKey(iconNames[icnIdx], "Standard");
					this.imageListJobType.Images.Add(imgKey, img);
					for (int idx = 0; idx < status.Length; idx++)
					{
						imgKey = ImgListKey(iconNames[icnIdx], status[idx]);
						Image tmpImage = GraphicUtilities.OverlayImage(img, imageListSourceStatus.Images[idx]);
						this.imageListJobType.Images.Add(imgKey, tmpImage);
					}
					icnIdx++;
				}
			}
		}
		
		/// <summary>
		/// Returns the incoming result unchanged unless the current patient has unsaved changes. In
		/// that case the user's answer is returned, and on Yes the list items are updated first.
		/// </summary>
		private DialogResult CurrentPatientDetailsChangedCheck(DialogResult result, DataRowView selectedPatient)
		{
			if (CurrentPatient != null)
			{
				if (CurrentPatient.Changed)
				{
					result = ShowQuestionSavePatientDetails();
					if (result == DialogResult.Yes)
					{
						UpdatePatientListItems(selectedPatient);
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// A company row is deleted only when it is not the home company and CompanyDelete reports
		/// more than 0 rows; the home company gets a warning instead. Any other row is deleted only
		/// when GroupDelete succeeds. The list row is removed only after a successful data-layer
		/// delete.
		/// </summary>
		private bool DeleteGroup(object selectedItem)
		{
			bool deleted = false;
			DataRowView rvw = selectedItem as DataRowView;
			
			if (rvw != null)
			{
				MELTAZA.ELNOREN.DataLayer.ICompanyDetails company = rvw["Object"] as MELTAZA.ELNOREN.DataLayer.ICompanyDetails;
				if (company != null)
				{
					if (!IsHomeCompany(company))
					{
						if (dsdl.CompanyDelete(company) > 0)
						{
							rvw.Delete();
							deleted = true;
						}
					}
					else
					{
						MessageBox.Show(this, GetTranslation(16010),
						                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				else
				{
					MELTAZA.ELNOREN.DataLayer.IGroupDetails selectedGroup = rvw["Object"] as MELTAZA.ELNOREN.DataLayer.IGroupDetails;
					if (selectedGroup != null && dsdl.GroupDelete(selectedGroup))
					{
						rvw.Delete();
						deleted = true;
					}
				}
			}
			return deleted;
		}
		
		/// <summary>
		/// The confirmation defaults to No. Selected items are walked from the end, because
		/// deleting a row changes SelectedItems. isDeleted holds the result of the final call,
		/// which is the first selected item, and the patient panel is cleared only when that call
		/// reports a deletion.
		/// </summary>
		private void DeleteGroups(object mnu)
		{
			if (ListGroupsHasFocus(mnu) &&
				listGroups.SelectedItems != null &&
			    listGroups.SelectedItems.Count > 0)
			{
				DialogResult result = MessageBox.Show(this, 
				                                      GetTranslation(16011),
				                                      GetTranslation(16012),
				                                      MessageBoxButtons.YesNo,
				                                      MessageBoxIcon.Exclamation,
				                                      MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes)
				{
					DataView dv = listGroups.DataSource as DataView;
					if (dv != null)
					{
						bool isDeleted = false;
						for(int index = listGroups.SelectedItems.Count - 1; index >= 0; index--)
						{
							isDeleted = DeleteGroup(listGroups.SelectedItems[index]);
						}
						if (isDeleted)
						{
							listPatients.DataSource = null;
							ClearPatientDetails();
							PanelPatientDataEnabled(false);
							CurrentPatient = null;
							CurrentPatientSelectedItem = null;
						}
						listGroups.Focus();
					}
				}
			}
		}
		
		/// <summary>
		/// The prompt appears when at least one job is selected; with none selected, nothing is
		/// asked and the loop does not run. The loop runs backwards because each Remove shrinks
		/// SelectedItems. The group-member list is refreshed after every removal.
		/// </summary>
		private void DeleteJobs()
		{
			if (listJobs.SelectedItems != null)
			{
				if (listJobs.SelectedItems.Count >= 1)
				{
					DialogResult result = MessageBox.Show(this, 
					                                      GetTranslation(16006),
					                                      GetTranslation(16007),
					                                      MessageBoxButtons.YesNo,
					                                      MessageBoxIcon.Exclamation,
					                                      MessageBoxDefaultButton.Button2);
					if (result == DialogResult.No)
					{
						return;
					}
				}
				
				for(int index = listJobs.SelectedItems.Count - 1; index >= 0; index--)
				{
					JobIndexListItem jobItem = listJobs.SelectedItems[index] as JobIndexListItem;
					if (jobItem != null)
					{
						dsdl.JobDelete(jobItem.Job);
					}
					listJobs.SelectedItems[index].Remove();
					if (CurrentPatientSelectedItem != null && CurrentPatientSelectedItem.Row.Table.Columns.Contains("PatientDetailsObject"))
					{
						UpdateGroupMemberListBox(CurrentPatientSelectedItem["PatientDetailsObject"]);
					}
				}
			}
		}
		
		/// <summary>
		/// Every entry must be a DataRowView whose PatientDetailsObject holds an IPatientDetails,
		/// otherwise the cast throws.
		/// </summary>
		private void DeletePatient(ArrayList itemsList)
		{
			foreach(System.Data.DataRowView dr in itemsList)
			{
				MELTAZA.ELNOREN.DataLayer.IPatientDetails patientToDelete = (MELTAZA.ELNOREN.DataLayer.IPatientDetails)dr["PatientDetailsObject"];
				dsdl.PatientDelete(patientToDelete);
			}
		}
		
		/// <summary>
		/// The selected rows are copied into an ArrayList first, because removing them from the
		/// list box would change SelectedItems during the loop.
		/// </summary>
		private void DeletePatients()
		{
			if (listPatients.SelectedItems != null && listPatients.SelectedItems.Count > 0)
			{
				DataRowView selectedGroupItem = (System.Data.DataRowView)listGroups.SelectedItem;
				Object tmp = selectedGroupItem["Object"];
				ArrayList patientsToDelete = new ArrayList();
				DialogResult result;
				foreach(DataRowView row in listPatients.SelectedItems)
				{
					patientsToDelete.Add(row);
				}
				{
				    // Delete Patient
					if (typeof(MELTAZA.ELNOREN.DataLayer.ICompanyDetails).IsAssignableFrom(tmp.GetType()))
					{
						if (listPatients.SelectedItems.Count >= 1)
						{
							result = MessageBox.Show(this,
                              GetTranslation(20113),
                              GetTranslation(20111),
                              MessageBoxButtons.YesNo,
                              MessageBoxIcon.Exclamation,
                              MessageBoxDefaultButton.Button2);
							if (result == DialogResult.No)
							{
								return;
							}
						}
						DeletePatient(patientsToDelete);
						RemovePatientFromListBox(patientsToDelete);
					}
					else if (!typeof(MELTAZA.ELNOREN.DataLayer.IJobTypeGroup).IsAssignableFrom(tmp.GetType()) &&
					         typeof(MELTAZA.ELNOREN.DataLayer.IGroupDetails).IsAssignableFrom(tmp.GetType()))
					{
				        // Remove Patient from Group
						MELTAZA.ELNOREN.DataLayer.IGroupDetails group = (MELTAZA.ELNOREN.DataLayer.IGroupDetails)tmp;
						RemovePatientsFromGroup(group, patientsToDelete);
						RemovePatientFromListBox(patientsToDelete);
					}
					CurrentPatientSelectedItem = null;
					ClearPatientDetails();
					PanelPatientDataEnabled(false);
				}
			}
		}
		
		/// <summary>
		/// Disposes the form and sets the field to null, so a second call does nothing.
		/// </summary>
		private void DeleteTranspForm()
		{
			if (transpForm != null)
			{
				transpForm.Dispose();
				transpForm = null;
			}
		}
		#endregion
	}
}
