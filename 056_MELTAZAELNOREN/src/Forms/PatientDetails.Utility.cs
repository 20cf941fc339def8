/*
 * Code for the patient editor form that keeps the group list, the patient list and the job list in
 * step with each other, filters them from search boxes, builds their context menus, saves patient
 * and job data through dsdl, and checks required fields. SetDefaults must run before validation,
 * because each Validate method reads the Visible flag of the matching required-field label that
 * SetDefaults sets. UpdateGroupList rebuilds the group table from several sources. Whichever group
 * is selected then drives UpdatePatientList, UpdateGroupMemberListBox and the job colouring. The
 * flags loadinglistPatient, listGroupsUpdating and currentJobNoteChanged are shared across these
 * methods so that reloads are not mistaken for user edits.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
	public partial class PatientDetails : Editor
	{
        #region Methods
        /// <summary>
        /// The required-field labels also act as validation switches. Production shows only the
        /// last-name marker, Standard and Professional show all three markers, and any other
        /// edition shows none. The group search box appears only in Production.
        /// </summary>
        private void SetDefaults()
        {
            bool requireLastFirstName = (SynoRa.ValidSoftwareEdition == SoftwareEdition.StandardEdition);
            bool requireLastFirstNameGender = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Professional);
            bool requireAll = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Production);
            labelRequiredLastName.Visible = requireLastFirstName || requireLastFirstNameGender || requireAll;
            labelRequiredFirstName.Visible = requireLastFirstName || requireLastFirstNameGender;
            labelRequiredGender.Visible = requireLastFirstName || requireLastFirstNameGender;
            this.textSearchGroupList.Visible = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Production);
        }
		private void SetGroupFocus(IGroupDetails newGroup)
		{
			// realIndex counts every item, so it stays equal to the item's position in listGroups.
			// The loop stops at the first group that equals newGroup. If none matches, the current
			// selection is left as it is.
			int realIndex = 0;
			foreach (object item in listGroups.Items)
			{
				DataRowView drv = item as DataRowView;
				if (item != null)
				{
					IGroupDetails grp = drv["Object"] as IGroupDetails;
					if (grp != null)
					{
						if (grp.Equals(newGroup))
						{
							// Both SelectedItem and SelectedIndex are set to the same entry.
							listGroups.SelectedItem  = drv;
							listGroups.SelectedIndex = realIndex;
							break;
						}
					}
				}
				realIndex++;
			}
		}
		/// <summary>
		/// Greys out a job that does not fit the selected smart group. A job that fits keeps its
		/// current colour, because only the grey branches change ForeColor.
		/// </summary>
		private void SetJobForeColour(JobIndexListItem item, ListViewItem lvwItem)
		{
			object       groupObject = GroupListSelectedItem();
			IJobIndex    job         = item.Job;
			
			// Smart groups?
			if (IsSmartGroup(groupObject, typeof(DataRow)))
			{
				DataRow slSmartGroup = (DataRow)groupObject;
				string  id          = DBUtilities.ConvertToString(slSmartGroup["id"]);
				// Only the first order is checked. A job whose first order has DateClosed later
				// than DBUtilities.MinDate counts as closed and is greyed.
				if(StrEq(id, "PatientJobImpNotClosed"))
				{
					if(job.Orders != null && job.Orders.Length>0)
					{
						IOrders order = job.Orders[0];
						if(order.DateClosed > DBUtilities.MinDate)
						{
							lvwItem.ForeColor = OBColor.SilverGray75;
							return;
						}
					}
				}
				else if(StrEq(id, "PatientJobNotSent"))
				{
					// For this group, a job with a sent first order is greyed, and so is a job
					// with no orders at all.
					if(job.Orders != null && job.Orders.Length>0)
					{
						IOrders order = job.Orders[0];
						if(order.DateSent > DBUtilities.MinDate)
						{
							lvwItem.ForeColor = OBColor.SilverGray75;
							return;
						}
					}
					else
					{
						lvwItem.ForeColor = OBColor.SilverGray75;
						return;
					}
				}		
			}
			// jobtypes smart group
			else if(IsSmartGroup(groupObject, typeof(JobTypeGroup)))
			{
				JobTypeGroup jtg = (JobTypeGroup)groupObject;
				// For a job-type group, any job whose JobType differs from the group's
				// JobTypeName, as compared by StrEq, is greyed.
				if(StrEq(jtg.JobTypeName, job.JobType) == false)
				{
					lvwItem.ForeColor = OBColor.SilverGray75;
				}
			}
		}

        /// <summary>
        /// Every column is sized to its header text and left-aligned in either branch.
        /// </summary>
        private void SetJobListColumnWidth()
		{
		    bool columnTextAlignment = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Production);
			foreach (ColumnHeader header in listJobs.Columns)
            {
                if (columnTextAlignment)
                {
                    header.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                else
                {
                    header.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                header.TextAlign = HorizontalAlignment.Left;
            }
		}
		/// <summary>
		/// The patient context menu opens only when at least one patient is selected and the
		/// selected group is a company or a user group. Each case sets a different translated text
		/// on the delete item. A job-type group shows no menu. The menu is anchored to lb at the
		/// mouse position in e.
		/// </summary>
		private void ShowContextMenu(ListBox lb,System.Windows.Forms.MouseEventArgs e)
		{

			// Get the data object
			DataRowView drv =  listGroups.SelectedItem as DataRowView;
			if (drv!=null)
			{
				object      groupObject = drv["Object"];
				Type t = groupObject.GetType();
				if (typeof (ICompanyDetails).IsAssignableFrom(t))
				{
					if (listPatients.SelectedItems.Count > 0)
					{
						mnuContextPatientsDelete.Text = GetTranslation(20111);
						Point point = new Point(e.X, e.Y);
						UpdateMenu(listPatients);
						mnuContextPatients.Show(lb,point);
					}
				}
				else if (typeof (IJobTypeGroup).IsAssignableFrom(t))
				{
					// JobTypeGroup - just return
					return;
				}
				else if (typeof (IGroupDetails).IsAssignableFrom(t) &&
					listPatients.SelectedItems.Count > 0)
				{
					// IGroupDetails - Local groups only
					mnuContextPatientsDelete.Text = GetTranslation(20112);
					Point point = new Point(e.X, e.Y);
					UpdateMenu(listPatients);
					mnuContextPatients.Show(lb,point);
				}
			}
		}
		/// <summary>
		/// Export items are hidden first and added back only when jobs are selected. Rename is
		/// offered only while no job is open. Modify-contents is visible when the patient belongs
		/// to the home company or the edition is Production. With no selection every item is
		/// hidden, but the menu still opens.
		/// </summary>
		private void ShowJobListContextMenu(ListView lv,JobIndexListItem item,System.Windows.Forms.MouseEventArgs e)
		{
		    bool columnTextAlignment = (SynoRa.ValidSoftwareEdition == SoftwareEdition.Production);
			bool isCurrentPatientHomeCompany = CurrentPatient.CompanyID.Equals(HomeCompany.CompanyID);
			
			HideExportMenuItems();
			
			if(lv.SelectedItems.Count>0)
			{

				mnucontextJobOpen.Visible = true;

				mnucontextJobsDelete.Visible          = true;
				if(!JobIsOpen)
				{
					mnuContextJobRenameJob.Visible        =true;
				}
				else
				{
					mnuContextJobRenameJob.Visible        =false;
				}
												
				mnucontextJobNew.Visible              = false;
				mnucontextJobsModifyContents.Visible  = isCurrentPatientHomeCompany || columnTextAlignment;

				// Passes the Production-edition flag through so that the close and reopen items
				// follow the same edition rule.
				CloseOrReopenJobMenu(columnTextAlignment);

				AppendExportMenuItems();
			
			}
			else
			{
				mnucontextJobOpen.Visible            =false; 
				mnucontextJobsModifyContents.Visible =false;
				mnucontextJobsDelete.Visible         = false;
				mnucontextJobNew.Visible             =false;
				mnuContextJobMarkAsClosed.Visible    =false;
				mnuContextJobRenameJob.Visible       =false;
			}
			Point point = new Point(e.X, e.Y);
			UpdateMenu(listJobs);
			// The clicked item is kept in Tag so that the menu handlers can read it later.
			mnuContextJobs.Tag = item;
			mnuContextJobs.Show(lv,point);
		}

		/// <summary>
		/// Only Yes, Ignore or No switch to the new patient. Any other result, such as Cancel,
		/// leaves the current patient and its notes untouched.
		/// </summary>
		private void ShowPatientDetails(DialogResult dlgResult, DataRowView drV)
		{
			if (dlgResult==DialogResult.Yes ||
				dlgResult==DialogResult.Ignore ||
				dlgResult==DialogResult.No)
			{
				obNotePatient.Clear();

				// Remeber that we are changing to new patient
				this.SetCurrentPatient();

				// Images and notes come from the row's PatientDetailsObject. A missing row or
				// object leaves the note control cleared.
				if (drV!=null)
				{
					IPatientDetails patient = drV["PatientDetailsObject"] as IPatientDetails;
					if (patient!=null)
					{
						this.CurrentPatient.ImageList = this.ShowImages("Patient", patient.PatientID);
						this.obNotePatient.DataLayerObject = this.CurrentPatient;
						this.obNotePatient.NotesText = patient.Notes;
					}
				}
				
				// Both change flags are reset last, so loading a patient's data is not counted as
				// an edit.
				this.CurrentPatient.Changed = false;
				currentJobNoteChanged = false;
			}
		}
        /// <summary>
        /// The plugins are loaded on first use and cached in mySmartPlugins. If the collection call
        /// returns null, it is tried again on the next call.
        /// </summary>
        private ReadOnlyCollection<ISmartGroups> SmartGroupPlugins()
        {
            if (this.mySmartPlugins == null)
            {
                this.mySmartPlugins = MELTAZA.ELNOREN.Forms.Controls.Plugins.CollectSmartGroupPlugins(this.OBRootPath, this.HomeCompany);
            }
            return this.mySmartPlugins;
        }
		
		/// <summary>
		/// Dragging starts once the pointer has moved more than one pixel on either axis from
		/// mouseMoveStartPt. For example, a start of (10,10) and a position of (12,10) give deltaX
		/// 2 and return true, while (11,11) returns false.
		/// </summary>
		private bool StartDragDrop(MouseEventArgs e)
		{
			bool start = false;
			int deltaX = System.Math.Abs(mouseMoveStartPt.X - e.X);
			int deltaY = System.Math.Abs(mouseMoveStartPt.Y - e.Y);
			if ((deltaX >1)||(deltaY > 1))
			{
				start = true;
			}
			
			return start;
		}
		
		/// <summary>
		/// The user is asked only when the job note changed and a job with JobID &gt;= 0 exists.
		/// The job is saved through JobAdd, and its images are then stored under the returned id.
		/// </summary>
		private void StoreJobNotes()
		{
			if (currentJobNoteChanged)
			{
				if (this.CurrentJob != null)
				{
					if (this.CurrentJob.JobID >= 0)
					{
						DialogResult res = this.JobDetailsMessageBox(MessageBoxButtons.YesNo);
						if (res == DialogResult.Yes)
						{
							this.CurrentJob.Notes = this.obNoteJob.NotesText;
							int jobId = dsdl.JobAdd(CurrentJob, CurrentPatient, false, false);
							this.StoreImages(jobId, "JobIndex", CurrentJob.ImageList);
						}
						// The flag is cleared after either answer, so the same change is not asked
						// about twice.
						currentJobNoteChanged = false;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the saved patient id, or -1 when the user cancels after a concurrency conflict.
		/// Exceptions other than DBConcurrencyException reach the caller.
		/// </summary>
		private int StorePatientDetails(IPatientDetails dbPatient)
		{
			int patientId = -1;
			try 
			{
				patientId = dsdl.PatientAdd(dbPatient, obAddress.Address, false);
				this.StoreImages(patientId, "Patient", dbPatient.ImageList);
			}
			catch(DBConcurrencyException)
			{
				string message = GetTranslation(16004, "Someone has changed the patient details before! Overwrite?");
				// Button2, No, is the default answer. Yes overwrites the stored record, No reloads
				// it, and Cancel keeps neither.
				DialogResult res = MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No)
				{
					// Reloading only reassigns the local parameter. The caller's object is
					// unchanged, and only the id of the stored copy is returned.
					dbPatient = dsdl.PatientGet(dbPatient.PatientID, DateTime.MinValue)[0];
					patientId = dbPatient.PatientID;
				}
				else if (res == DialogResult.Cancel)
				{
					message = GetTranslation(16005, "Patient data not updated!");
					MessageBox.Show(message, Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else 
				{
					// Passing true as the third argument repeats the save as the overwriting call.
					patientId = dsdl.PatientAdd(dbPatient, obAddress.Address, true);
				}
			}
			return patientId;
		}
		/// <summary>
		/// Doubles single quotes so that the text stays inside a RowFilter string literal. For
		/// example, O'Neil becomes O''Neil.
		/// </summary>
		private static string EscapeFilterText(string text)
		{
			return text.Replace("'", "''");
		}
		/// <summary>
		/// Clearing the box raises TextChanged, which removes the patient filter.
		/// </summary>
		private void textSearch_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(textSearch.Focused && e.KeyCode == Keys.Delete)
			{
				textSearch.Text = String.Empty;
			}
		}
		/// <summary>
		/// Empty text produces an empty filter, which shows all rows. Typing "ann" matches any row
		/// where LastName, FirstName or InsuranceNumber contains "ann".
		/// </summary>
		private void textSearch_TextChanged(object sender, System.EventArgs e)
		{
			DataView dv = (DataView)listPatients.DataSource;
			if (dv != null)
			{
				TextBox tb = (TextBox)sender;
				string filter = String.Empty;

                //oldFilter for restoring,if error at new filter
                string oldFilter = dv.RowFilter;

				if(tb.Text.Length > 0)
				{
					string searchText = EscapeFilterText(textSearch.Text);
					// The '*' wildcards make this a "contains" match. Filter characters such as
					// '*' or '[' typed by the user are not escaped, which is why a syntax error or
					// an invalid LIKE pattern is caught below.
					filter = filter + "LastName LIKE '*" 
						+ searchText
						+ "*' OR ";
                    filter = filter + "FirstName LIKE '*" 
                        + searchText
                        + "*' OR ";
					filter = filter + "InsuranceNumber LIKE '*" 
                        + searchText
						+ "*'";
				} 
				try 
				{
					dv.RowFilter = filter;
				} 
				catch(InvalidExpressionException sydex) 
				{
                    // The filter that was active before this change is restored, so the list keeps
                    // its last valid view.
                    dv.RowFilter = oldFilter;
                    MessageBox.Show(this, sydex.Message, String.Empty);
				}
			}
		}
		private void textSearchGroupList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(textSearchGroupList.Focused && e.KeyCode == Keys.Delete)
			{
				textSearchGroupList.Text = String.Empty;
			}
		}
		/// <summary>
		/// Filters the group list by DisplayName. The patient list is then refreshed for the group
		/// that is now selected.
		/// </summary>
		private void textSearchGroupList_TextChanged(object sender, System.EventArgs e)
		{
			DataView dv = (DataView)listGroups.DataSource;
			TextBox tb = (TextBox)sender;
			if (dv != null)
			{
				// Saved so that an invalid pattern can be rolled back.
				string rowFilter = dv.RowFilter;
				try
				{
					string filter = "DisplayName LIKE '*" + EscapeFilterText(textSearchGroupList.Text) + "*'";
					dv.RowFilter = filter;
                    if (dv.Count > 0)
                    {
                        UpdatePatientList();
                    }
                    else
                    {
                        //new filter has no result but not a error -  set the right states
                        //clear all
                        listJobs.Items.Clear();
                        // When no group matches, the patient and job lists are emptied, the
                        // patient panel is disabled and the current patient is marked unchanged.
                        listPatients.DataSource = null;
                        listPatients.Items.Clear();

                        PanelPatientDataEnabled(false);
                        if (this.CurrentPatient != null)
                        {
                            this.CurrentPatient.Changed = false;
                        }
                    }


				}
				catch(InvalidExpressionException sydex)
				{
					dv.RowFilter = rowFilter;
					MessageBox.Show(this, sydex.Message, String.Empty);
				}
			}
			
			// Set Caret
			tb.Focus();
			// Puts the caret at the end of the text, with a selection length of one.
			tb.SelectionStart=tb.Text.Length;
			tb.SelectionLength=1;
		}
		
		/// <summary>
		/// One translation connection is opened for all lookups and closed at the end. Refresh
		/// shows the new texts. There are three sets of texts: field labels, error messages and
		/// required-field messages.
		/// </summary>
		private void TranslateAddressControl()
		{
			this.patientTranslation.OpenConnection();
			// Translate Address Control
			this.obAddress.Translation.LabelAddress     = this.GetTranslation(30001);
			this.obAddress.Translation.LabelCity        = this.GetTranslation(30003);
			this.obAddress.Translation.LabelCountry     = this.GetTranslation(30004);
			this.obAddress.Translation.LabelPhone       = this.GetTranslation(30005);
			this.obAddress.Translation.LabelMobile      = this.GetTranslation(30006);
			this.obAddress.Translation.LabelFax         = this.GetTranslation(30007);
			this.obAddress.Translation.LabelEmail       = this.GetTranslation(30008);
			this.obAddress.Translation.LabelZip         = this.GetTranslation(30002);
			this.obAddress.Translation.LabelCountyState = this.GetTranslation(30009);

			this.obAddress.Translation.ErrorAddress     = this.GetTranslation(30201);
			this.obAddress.Translation.ErrorCity        = this.GetTranslation(30203);
			this.obAddress.Translation.ErrorCountry     = this.GetTranslation(30204);
			this.obAddress.Translation.ErrorPhone       = this.GetTranslation(30205);
			this.obAddress.Translation.ErrorMobile      = this.GetTranslation(30206);
			this.obAddress.Translation.ErrorFax         = this.GetTranslation(30207);
			this.obAddress.Translation.ErrorEmail       = this.GetTranslation(30208);
			this.obAddress.Translation.ErrorZip         = this.GetTranslation(30202);
			this.obAddress.Translation.ErrorCountyState = this.GetTranslation(30209);

			this.obAddress.Translation.RequiredAddress     = this.GetTranslation(30101);
			this.obAddress.Translation.RequiredCity        = this.GetTranslation(30103);
			this.obAddress.Translation.RequiredCountry     = this.GetTranslation(30104);
			this.obAddress.Translation.RequiredPhone       = this.GetTranslation(30105);
			this.obAddress.Translation.RequiredMobile      = this.GetTranslation(30106);
			this.obAddress.Translation.RequiredFax         = this.GetTranslation(30107);
			this.obAddress.Translation.RequiredEmail       = this.GetTranslation(30108);
			this.obAddress.Translation.RequiredZip         = this.GetTranslation(30102);
			this.obAddress.Translation.RequiredCountyState = this.GetTranslation(30109);
			
			this.obAddress.Refresh();
			this.patientTranslation.CloseConnection();
		}

		/// <summary>
		/// Rebuilds the group list only when it already has items. The layout is suspended while
		/// the rows are rebuilt in the new language.
		/// </summary>
		private void TranslateGroupList()
		{
			if (this.listGroups.Items.Count > 0)
			{
				this.listGroups.SuspendLayout();
				this.UpdateGroupList();
				this.listGroups.ResumeLayout();
			}
		}
		/// <summary>
		/// The language is changed only when it differs from the current one, but TranslateUI runs
		/// in every case.
		/// </summary>
		private void Translation(string language)
		{
			if (this.patientTranslation != null &&
				language != this.patientTranslation.CurrentLanguage)
			{
				this.patientTranslation.CurrentLanguage = language;
			}
			this.TranslateUI();
		}

		/// <summary>
		/// With no patient list bound yet, the full list is loaded for the home company using
		/// DateTime.MinValue. Otherwise, the existing list is updated in place through
		/// ModifyPatientList.
		/// </summary>
		private void UpdateCurrentPatient(IPatientDetails currentPatient)
		{
			if (listPatients.DataSource == null)
			{
				UpdatePatientList(HomeCompany,DateTime.MinValue);
			}
			else
			{
				ModifyPatientList(currentPatient);
			}
		}
		
		/// <summary>
		/// InitSmartGroupDialog supplies which groups are selected for display.
		/// </summary>
		private void UpdateGroupList()
		{
            SmartGroupDialog smartGroup = this.InitSmartGroupDialog();
            this.UpdateGroupList(smartGroup);
		}
		
		/// <summary>
		/// When the data adapter cannot open, the list is left untouched.
		/// </summary>
		private void UpdateGroupList(SmartGroupDialog group)
		{
			if (dsdl.DataAdapter.Open())
			{
				// Rows are added in a fixed order: home company, job types, smart-group plugins,
				// other companies, then user groups. Each source passes its own last argument to
				// AddGroupsTableRow.
				DataTable groupsTable = ClearListBox(listGroups);

				listGroups.BeginUpdate();
				// With this flag it is possible to detect run time changes inside
				// function UpdateGroupListBox
				listGroupsUpdating = true;

				this.UpdateHomeCompany(groupsTable);
				this.UpdateGroupListJobTypes(group, groupsTable);
                this.UpdateGroupListJobTypesSmart(group, groupsTable);
				this.UpdateGroupListCompanies(group, groupsTable);
				this.UpdateGroupListUserDefGroups(groupsTable);

				// The finished table is bound through a DataView, which the group search filter
				// later acts on.
				CreateGroupsDataView(groupsTable);

				dsdl.DataAdapter.Close();

				// get new values from groupbox
				this.RefreshCustomerNotes(GroupListSelectedItem());
				
				listGroups.EndUpdate();
				listGroupsUpdating = false;
			}
		}
		
		/// <summary>
		/// The home company is skipped here because UpdateHomeCompany has already added it. With no
		/// dialog, selected stays true and every other company is added. With no home company,
		/// every company is added without consulting the dialog.
		/// </summary>
		private void UpdateGroupListCompanies(SmartGroupDialog group, DataTable groupsTable)
		{
			bool selected = true;
			ICompanyDetails[] cmps = dsdl.CompanyGet(null);
			if (cmps!=null)
			{
				for (int i=0; i < cmps.Length; i++)
				{
					ICompanyDetails cmp = cmps[i];
					if (this.HomeCompany!=null)
					{
						if (!cmp.CompanyGUID.Equals(this.HomeCompany.CompanyGUID))
						{
							if (group != null)
							{
								selected = group.IsCompanySelected(cmp.CompanyGUID);
							}
							if (selected)
							{
								AddGroupsTableRow(groupsTable,cmp.DisplayName,cmp.CompanyID,cmp,GroupIconsEnum.BranchesSmartGroup,5);
							}
						}
					}
					if (this.HomeCompany==null)
					{
						AddGroupsTableRow(groupsTable,cmp.DisplayName,cmp.CompanyID,cmp,GroupIconsEnum.BranchesSmartGroup,5);
					}
				}
			}
		}

		/// <summary>
		/// The "%JobType%" template is filled per group by DisplayNameFromJobTypeSummary. Job-type
		/// rows carry -1 in place of a company id.
		/// </summary>
		private void UpdateGroupListJobTypes(SmartGroupDialog group, DataTable groupsTable)
        {
			bool selected = true;
			string patientOf = this.GetTranslation(20230,"My %JobType% patients");
			IJobTypeGroup[] jobTypeGroups = this.GetJobTypeGroups();
			if (jobTypeGroups!=null)
			{
				for (int i= 0;i<jobTypeGroups.Length;i++)
				{
					if (group != null)
					{
						selected = group.IsJobTypeSelected(jobTypeGroups[i].JobTypeName);
					}
					if (selected)
					{
						string displayName = this.DisplayNameFromJobTypeSummary(patientOf,jobTypeGroups[i]);
						AddGroupsTableRow(groupsTable, displayName,-1,jobTypeGroups[i],GroupIconsEnum.SmartGroup,3);
					}
				}
			}
		}

        /// <summary>
        /// A null dialog adds no plugin groups at all, unlike the companies and job types. The
        /// cached plugin list is read twice without reloading.
        /// </summary>
        private void UpdateGroupListJobTypesSmart(SmartGroupDialog group, DataTable groupsTable)
        {
            if (this.SmartGroupPlugins() != null && group != null)
			{
				// Enter the loop with the list of plugins
                foreach (ISmartGroups plugin in this.SmartGroupPlugins())
				{
                    // Verify that the selected Smart Group plugin is checked in the Groups settings form for display
					if(group.IsSmartGroupSelected(plugin))
					{
						// Check that the SG can be displayed according to the edition
                        if (IsProductionEdition())
                        {
                            // Production entries
                            if (plugin.SwEdition == SoftwareEdition.Production)
                            {
                                this.AddSmartGoupItem(plugin, groupsTable);
                            }
                        }
                        else if (IsStandardEdition())
                        {
                            // Standard and Classic entries
                            if (plugin.SwEdition == SoftwareEdition.StandardEdition || plugin.SwEdition == SoftwareEdition.Classic)
                            {
                                this.AddSmartGoupItem(plugin, groupsTable);
                            }
                        }
                        else if (IsProfessionalEdition())
                        {
                            if (plugin.SwEdition == SoftwareEdition.StandardEdition ||
                                plugin.SwEdition == SoftwareEdition.Classic  || 
                                plugin.SwEdition == SoftwareEdition.Professional || 
                                this.SmartGroupRequired(plugin, "jobimportedasbd4"))
                            {
                                this.AddSmartGoupItem(plugin, groupsTable);
                            }
                        }
					}
				}
			}
		}

        /// <summary>
        /// Matches by plugin Name using StrEq. Returns false when smartGroup is null or is not an
        /// IObPlugin.
        /// </summary>
        private bool SmartGroupRequired(ISmartGroups smartGroup, string requiredName)
        {
			bool match = false;
            if (smartGroup != null)
            {
                IObPlugin plugin = smartGroup as IObPlugin;
                if (plugin != null)
                {
                    // Check if they match the name of the plugin to see if it's required for display
                    match = StrEq(plugin.Name, requiredName);
                }
            }
			return match;
		}

		/// <summary>
		/// A blank group that carries only the home company id serves as the query criteria. Each
		/// result row uses ToString as its display text.
		/// </summary>
		private void UpdateGroupListUserDefGroups(DataTable groupsTable)
		{
			if (this.HomeCompany!=null)
			{
				IGroupDetails blank = dsdl.GroupNew();
				blank.CompanyID = this.HomeCompany.CompanyID;
				IGroupDetails[] grps = dsdl.GroupGet(blank);
				if (grps!= null)
				{
					for (int i=0; i < grps.Length; i++)
					{
						AddGroupsTableRow(groupsTable,grps[i].ToString(),-1,grps[i],GroupIconsEnum.PatientsSmartGroup,2);
					}
				}
			}
		}
		
		/// <summary>
		/// Lists the groups the given patient belongs to, taken from the items in listGroups, so
		/// the group search filter limits what is checked. A reference that is not an
		/// IPatientDetails leaves the list unchanged.
		/// </summary>
		private void UpdateGroupMemberListBox(object reference)
		{
            string patientOf = this.GetTranslation(20230);
			if (reference is IPatientDetails)
			{
				listBoxGroupMember.Items.Clear();
				IPatientDetails patient = (IPatientDetails)reference;
				foreach (DataRowView view in listGroups.Items)
				{
					object       groupObject = view["Object"];
					if (groupObject is ICompanyDetails)
					{
						ICompanyDetails drv = (ICompanyDetails)groupObject;
						if (drv.CompanyID == patient.CompanyID)
						{
							listBoxGroupMember.Items.Add(drv.DisplayName);
						}
					}
					else if (groupObject is System.Data.DataRow)
					{
						// Plugin rows store a translation id in their "translation" column. That
						// id becomes the listed name.
						System.Data.DataRow drv      = (DataRow)groupObject;
						int          translation     = (int)drv["translation"];
                        if (dsdl.PatientMemberOfGroup(drv, patient.PatientID))
						{
							listBoxGroupMember.Items.Add(GetTranslation(translation));
						}
					}
					else if (groupObject is IGroupDetails)
					{
						IGroupDetails grp = (IGroupDetails)groupObject;
						if(dsdl.PatientMemberOfGroup(grp, patient.PatientID))
						{
							listBoxGroupMember.Items.Add(grp.GroupName);
						}
					}
					else if(groupObject is JobTypeGroup)
					{
						JobTypeGroup jobtypeGroup = groupObject as JobTypeGroup;
						if(dsdl.PatientMemberOfGroup(jobtypeGroup, patient.PatientID))
						{
							// Uses the same templated display name as the group list so that the
							// two match.
							string displayName = this.DisplayNameFromJobTypeSummary(patientOf,jobtypeGroup);
							listBoxGroupMember.Items.Add(displayName);
						}
						
					}
				}
			}
		}
		
		/// <summary>
		/// Looks up the home company by GUID and adds a row for each match found.
		/// </summary>
		private void UpdateHomeCompany(DataTable groupsTable)
		{
			if (this.HomeCompany!=null)
			{
				ICompanyDetails blank= dsdl.CompanyNew();
				blank.CompanyGUID = this.HomeCompany.CompanyGUID;
				ICompanyDetails[] homeCompany = dsdl.CompanyGet(blank);
				if (homeCompany!=null)
				{
					for (int i=0; i<homeCompany.Length; i++)
					{
						ICompanyDetails cmp = homeCompany[i];
						AddGroupsTableRow(groupsTable, cmp.DisplayName, cmp.CompanyID, cmp,GroupIconsEnum.BranchesSmartGroup,1);
					}
				}
			}
		}
		
		/// <summary>
		/// A null image does nothing. An existing key is replaced only when an overlay could be
		/// built. Otherwise the old image stays.
		/// </summary>
		private void UpdateImages(string imgKey, Image img)
		{
			if(img != null) 
			{
				if(!imageListJobType.Images.ContainsKey(imgKey))
				{

					Image imgCheck = BuildOverlayImage(imgKey,img);
					// Add/remove to/from image List as needed
					if (imgCheck != null)
					{
						imageListJobType.Images.Add(imgKey, imgCheck);
					}
				}
				else 
				{
					Image imgCheck = BuildOverlayImage(imgKey,img);
					if (imgCheck != null)
					{
						imageListJobType.Images.RemoveByKey(imgKey);
						imageListJobType.Images.Add(imgKey,imgCheck);
					}
				}
			}
		}

        /// <summary>
        /// Refreshes only the job-type rows in the bound table, and only when the data source is a
        /// DataView. The dialog is disposed once it has been read.
        /// </summary>
        private void UpdateJobTypeSmartGroups()
        {
            DataView dataview = listGroups.DataSource as DataView;
            if (dataview != null)
            {
                SmartGroupDialog group = this.InitSmartGroupDialog();
                if (group != null)
                {
                    this.RemoveAllJobTypeSmartGroups();
                    this.UpdateGroupListJobTypes(group, dataview.Table);
                    group.Dispose();
                }
            }
        }
		
		/// <summary>
		/// Every delete item and its shortcut is reset first, so the Delete key is bound to at most
		/// one menu item. A null sender leaves them all disabled.
		/// </summary>
		private void UpdateMenu(object sender)
		{
			mnuEditJobDelete.ShortcutKeys      = Keys.None;
			mnuEditPatientDelete.ShortcutKeys  = Keys.None;

			mnuFileGroup.Enabled               = false;
			mnuEditJobDelete.Enabled           = false;
			mnuEditPatientDelete.Enabled       = false;
			mnucontextJobsDelete.Enabled       = false;
			mnuContextPatientsDelete.Enabled   = false;
			if (sender == null)
			{
				return;
			}

			mnuEditPatientDelete.Enabled = false;
			if (sender.Equals(this.listPatients))
			{
				// Deleting is allowed only while no job is open.
				mnuEditPatientDelete.Enabled   = (JobIsOpen == false);
				mnuEditPatientDelete.ShortcutKeys = Keys.Delete;
						
			}
			else if (sender.Equals(this.listJobs))
			{
				mnuEditJobDelete.Enabled       = (JobIsOpen == false);
				mnuEditJobDelete.ShortcutKeys     = Keys.Delete;
			}
			else if (sender.Equals(this.listGroups))
			{
				mnuFileGroup.Enabled           = true;
			}

			// The context-menu delete items mirror the Edit menu items.
			mnucontextJobsDelete.Enabled         = mnuEditJobDelete.Enabled;
			mnuContextPatientsDelete.Enabled     = mnuEditPatientDelete.Enabled;
		}
		
		/// <summary>
		/// A patient that is not yet saved (PatientID &lt;= 0) is given the current company id.
		/// Notes and images are taken from the note control.
		/// </summary>
		private IPatientDetails UpdatePatientDetails()
		{
			if (this.CurrentPatient.PatientID <= 0)
			{
				this.CurrentPatient.CompanyID = this.GetCurrentCompanyID();
			}
			this.CurrentPatient.Notes = this.obNotePatient.NotesText;
			this.CurrentPatient.ImageList = GetImagesFromObNote(this.obNotePatient);
			return this.CurrentPatient;
		}
		
		/// <summary>
		/// Ignored while loadinglistPatient is set, so selection events raised during a reload do
		/// nothing. Deleted and detached rows are also skipped.
		/// </summary>
		private void UpdatePatientDetails(object reference)
		{
			if (this.loadinglistPatient == false && reference != null)
			{
				DataRowView drv = reference as DataRowView;
				if (drv!=null)
				{
					if (drv.Row.RowState!=DataRowState.Deleted && drv.Row.RowState != DataRowState.Detached)
					{
						if (drv["PatientDetailsObject"] is IPatientDetails)
						{
							IPatientDetails pd = (IPatientDetails)drv["PatientDetailsObject"];
							// CurrentPatient is set from pd.Clone(), while the form fields are
							// filled from pd itself.
							this.CurrentPatient = pd.Clone();
							this.textFirstName.Text = pd.FirstName;
							this.textLastName.Text = pd.LastName;
							this.textInsurance.Text = pd.InsuranceNumber;
							this.obNotePatient.NotesText = pd.Notes;
							// Unknown gender clears both radio buttons.
							if (pd.Gender != PatientGender.Unknown)
							{
								if (pd.Gender == PatientGender.Female)
								{
									this.radioFemale.Checked = true;
									this.radioMale.Checked = false;
								}
								else if (pd.Gender == PatientGender.Male)
								{
									this.radioFemale.Checked = false;
									this.radioMale.Checked = true;
								}
							}
							else
							{
								this.radioFemale.Checked = false;
								this.radioMale.Checked = false;
							}
							// Dates at or before DBUtilities.MinDate count as no birthday, so the
							// picker is reset.
							if (pd.DateOfBirth <= DBUtilities.MinDate)
							{
								this.InitDateBirthDay();
							}
							else 
							{
								this.dateBirthday.SuspendLayout();
								this.dateBirthday.DateTimePickerValue = pd.DateOfBirth;
								this.dateBirthday.CheckMark = true;
								this.dateBirthday.ResumeLayout();
							}
							this.panelPatientData.Refresh();
							this.AssignAddress(pd);
						}
						// Marks the patient unchanged so that filling the form is not counted as
						// an edit.
						if (this.CurrentPatient != null)
						{
							this.CurrentPatient.Changed = false;
						}
					}
				}
			}
		}
		
		private void UpdatePatientList(object reference)
		{
			// The dateHideJobsOlder date becomes the lastAccess argument.
			this.UpdatePatientList(reference, this.dateHideJobsOlder.Date);
		}
		
		private void UpdatePatientList(object reference, DateTime lastAccess)
		{
			// loadinglistPatient brackets the whole reload, even when the adapter does not open. A
			// null result clears the list.
			this.loadinglistPatient = true;
			listPatients.BeginUpdate();

			if (reference != null && dsdl.DataAdapter.Open() == true)
			{
				// Fill patient listbox column listBoxGroupMember
				this.listBoxGroupMember.Items.Clear();
				
				IPatientDetails[] patients = this.dsdl.PatientGet(reference, lastAccess);
				if (null == patients)
				{
					this.listPatients.DataSource = null;
					this.listPatients.Items.Clear();
				}
				else 
				{
					this.FillPatientListBox(patients);
				}
			
				dsdl.DataAdapter.Close();

			}
			listPatients.EndUpdate();
			this.loadinglistPatient = false;
		}

		/// <summary>
		/// Does nothing when no group is selected.
		/// </summary>
		private void UpdatePatientList()
		{
			object reference = this.GroupListSelectedItem();
			if (reference != null)
			{
				this.ModifyEditMenu();
				this.UpdatePatientList(reference);
				this.RefreshCustomerNotes(reference);
			}
		}
		
		/// <summary>
		/// Copies the stored TimeStamp onto dbPatient. If no record is found, dbPatient is left
		/// unchanged.
		/// </summary>
		private void UpdatePatientTimeStamp(IPatientDetails dbPatient)
		{
			IPatientDetails[] patients = dsdl.PatientGet(dbPatient.PatientID, DateTime.MinValue);
			if (patients.Length > 0)
			{
				dbPatient.TimeStamp = patients[0].TimeStamp;
			}
		}
		
		/// <summary>
		/// Checked only when the required marker is visible. Text made only of whitespace counts as
		/// empty.
		/// </summary>
		private ValidStatus ValidateFirstName(IInvalidElementCollection controls)
		{
			ValidStatus validStatus = ValidStatus.VALID;
			if (this.labelRequiredFirstName.Visible)
			{
				if (this.textFirstName.Text.Trim().Length == 0)
				{
					controls.AddInvalidElement(this.textFirstName, GetTranslation(21005));
					validStatus = ValidStatus.Error;				
				}
			}
			return validStatus;
		}
		/// <summary>
		/// Fails when neither radio button is checked. The error is attached to the gender panel.
		/// </summary>
		private ValidStatus ValidateGender(IInvalidElementCollection controls)
		{
			ValidStatus validStatus = ValidStatus.VALID;
			if (this.labelRequiredGender.Visible)
			{
				if (this.radioFemale.Checked == false && this.radioMale.Checked == false)
				{
					controls.AddInvalidElement(this.panelGender, GetTranslation(21004));
					validStatus = ValidStatus.Error;
				}
			}
			return validStatus;
		}
		/// <summary>
		/// Same rule as the first name, applied to the last-name field.
		/// </summary>
		private ValidStatus ValidateLastName(IInvalidElementCollection controls)
		{
			ValidStatus validStatus = ValidStatus.VALID;
			if (this.labelRequiredLastName.Visible)
			{
				if (this.textLastName.Text.Trim().Length == 0)
				{
					controls.AddInvalidElement(this.textLastName, GetTranslation(21003));
					validStatus = ValidStatus.Error;				
				}
			}
			return validStatus;
		}
		#endregion

	}
}
