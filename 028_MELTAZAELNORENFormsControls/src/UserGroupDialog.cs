#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using MELTAZA.CI;

#endregion

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A dialog to either modify an existing user group or create a new user group
	/// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class UserGroupDialog : BaseForm
	{
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "It is also the designer's job to properly dispose of any child controls they declare.")]
		private System.Windows.Forms.Label labelNewGroupName;

		[SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "It is also the designer's job to properly dispose of any child controls they declare.")]
		private System.Windows.Forms.TextBox txtNewGroupName;

		private System.ComponentModel.Container components;

		#region Member variables
		/// <summary>
		/// Stored in upper case; every comparison below uses "NEW" or "EDIT".
		/// </summary>
		private string dialogType;
		private int groupID;
		private IGroupDetails newGroup;
		private IAlveRix dsdl;
		private object groups;
		/// <summary>
		/// Filled only by the Groups setter; OK in EDIT mode needs Groups to have been set, or this
		/// is null.
		/// </summary>
		private ArrayList selectedItems;
		#endregion

		#region Constructors
		/// <summary>
		/// .Constructor
		/// </summary>
		/// <param name="dialogType">Type of dialog NEW or EDIT</param>
		/// <param name="dsdl">Data layer</param>
		public UserGroupDialog(String dialogType, IAlveRix dsdl)
		{
			this.InitializeComponent();
			this.groupID = -1;
			this.dsdl = dsdl;
			// Throws if dialogType is null.
			this.dialogType = dialogType.ToUpperInvariant();
			this.InitUI();
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Property to get the newly created group
		/// </summary>
		/// <value>The new group of users</value>
		public IGroupDetails NewGroup
		{
			get { return this.newGroup; }
		}

		/// <summary>
		/// Property to get/set the selected groups shown in the dialog's input field
		/// </summary>
		/// <value>The groups</value>
		public object Groups
		{
			get { return this.groups; }
			set { 
					this.groups = value;
					this.ShowSelectedItems();
				}
		}	
		#endregion

		#region Events
		/// <summary>
		/// Event triggered when a new group has been added
		/// </summary>
		public event EventHandler<GroupAddedEventArgs> GroupAdded;

		/// <summary>
		/// Event triggered when a group has been modified
		/// </summary>
		public event EventHandler<GroupModifiedEventArgs> GroupModified;		
		#endregion
		
		#region Protected methods
        /// <summary>
        /// Dispose of any allocated resources
        /// </summary>
        /// <param name="disposing">Are we disposing</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (this.components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initialise the main user interface
		/// </summary>
		protected override void InitUI()
		{
			base.InitUI();
			
			this.labelNewGroupName.Font = OBFont.Standard;
			this.buttonOK.Font = OBFont.Standard;
            this.buttonCancel.Font = OBFont.Standard;
            this.labelNewGroupName.BackColor = Color.Transparent;
			OBLayout.ActivateXPStyle(this);
			if (StrEq(dialogType, "NEW"))
			{
                this.Text = "New group";
			}
            else if (StrEq(dialogType, "EDIT"))
			{	
                this.Text = "Edit group";
			}
		}

        /// <summary>
        /// Translate the user interface
        /// </summary>
		protected override void TranslateUI()
		{
			base.TranslateUI();
			if (StrEq(this.dialogType, "NEW"))
			{
				this.labelNewGroupName.Text = this.GetTranslation(20234, labelNewGroupName.Text);
				// The NEW and EDIT titles use different text IDs; the label text is shared.
				this.Text = this.GetTranslation(20235, this.Text);				
			}
			else
			{
				this.labelNewGroupName.Text = this.GetTranslation(20234, labelNewGroupName.Text);
				this.Text = this.GetTranslation( 20215, this.Text);				
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Even triggered when the OK button has been clicked
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Nothing happens with an empty name or with no home company.
			if (this.txtNewGroupName.Text.Length > 0 && this.HomeCompanyID >= 0)
			{
				if (StrEq(this.dialogType, "EDIT"))
				{
					if (this.selectedItems.Count > 0)
					{
						this.newGroup = this.selectedItems[0] as IGroupDetails;
						if (this.newGroup != null)
						{
							this.newGroup.GroupName = this.txtNewGroupName.Text;
							this.newGroup.CompanyID = this.HomeCompanyID;
							// Saves the edited group and returns its ID; the time stamp is then
							// read back so the held object matches the stored row.
							this.groupID = this.dsdl.GroupAdd(this.newGroup, false);
							IGroupDetails[] groups = dsdl.GroupGet(this.groupID);
							if (groups != null && groups.Length > 0)
							{
								IGroupDetails group = groups[0];
								this.newGroup.TimeStamp = group.TimeStamp;								
							}

							OnGroupModified(this.groupID, this.newGroup.GroupName);
						}
					}
				}
				else if (StrEq(this.dialogType, "NEW"))
				{
					newGroup = dsdl.GroupNew();
					newGroup.GroupName = this.txtNewGroupName.Text;
					newGroup.CompanyID = this.HomeCompanyID;
					try
					{
						// Matches the text box MaxLength of 20, so a name set another way is cut
						// to the same limit.
						if (this.newGroup.GroupName.Length > 20)
						{
                            this.newGroup.GroupName = this.newGroup.GroupName.Substring(0, 20);
						}
						this.groupID = dsdl.GroupAdd(this.newGroup, false);
						OnGroupAdded(groupID);	
					}					
					catch (Exception ex)
					{
						Console.WriteLine(ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Fires the GroupAdded event when a new group has been added to the data layer
		/// </summary>
		/// <param name="groupID">Identifier of the recently added group</param>
		private void OnGroupAdded(int groupID)
		{
			if (GroupAdded != null)
			{
				GroupAddedEventArgs gaea = new GroupAddedEventArgs(groupID);
				this.GroupAdded(this, gaea);
			}
		}

		/// <summary>
		/// Fires the GroupModified event when an existing group has been updated in the data layer
		/// </summary>
		/// <param name="groupID">Identifier of the recently modified group</param>
		/// <param name="groupName">The modified group name</param>
		private void OnGroupModified(int groupID, string groupName)
		{
			if (GroupModified != null)
			{
				GroupModifiedEventArgs gmea = new GroupModifiedEventArgs(groupID, groupName);
				this.GroupModified(this, gmea);
			}
		}

		/// <summary>
		/// Displays an item's name in the title bar.
		/// </summary>
		/// <param name="name">Name of the group</param>
		private void ShowItemInTitle(string name)
		{
			// The title is plain English here and is not translated.
			this.Text = "Edit " + name;
			this.txtNewGroupName.Text = name;
		}

		/// <summary>
		/// Obtains a reference to the first selected items and displays it
		/// </summary>
		private void ShowSelectedItems()
		{
			this.selectedItems = new ArrayList();
			if (StrEq(this.dialogType, "EDIT") && groups != null)
			{				
				System.Windows.Forms.ListBox.SelectedObjectCollection slist  
					= groups as System.Windows.Forms.ListBox.SelectedObjectCollection;
				if (slist != null)
				{
					// Each selected entry must be a DataRowView with an "Object" column, or the
					// cast or lookup throws.
					foreach (DataRowView drv in slist)
					{
						object o = drv["Object"];
						if (o is ICompanyDetails)
						{
							ICompanyDetails cd = o as ICompanyDetails;
							this.selectedItems.Add(cd);
							// With several entries selected, the last one shown wins in the title
							// and text box, while OK edits the first.
							this.ShowItemInTitle(cd.DisplayName);
						}
						else if (o is IGroupDetails)
						{
							IGroupDetails gd = o as IGroupDetails;
							this.selectedItems.Add(gd);
							this.ShowItemInTitle(gd.GroupName);
						}
						
					}
				}
			}
			
		}

		#endregion
		private void UserGroupDialog_Activated(object sender, EventArgs e)
		{
			this.txtNewGroupName.Focus();	
		}

		private void UserGroupDialog_Load(object sender, EventArgs e)
		{
		
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void InitializeComponent()
		{
			this.txtNewGroupName = new System.Windows.Forms.TextBox();
			this.labelNewGroupName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(242, 58);
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(378, 58);
			// 
			// txtNewGroupName
			// 
			this.txtNewGroupName.Location = new System.Drawing.Point(176, 24);
			this.txtNewGroupName.MaxLength = 20;
			this.txtNewGroupName.Name = "txtNewGroupName";
			this.txtNewGroupName.Size = new System.Drawing.Size(320, 20);
			this.txtNewGroupName.TabIndex = 1;
			// 
			// labelNewGroupName
			// 
			this.labelNewGroupName.BackColor = System.Drawing.SystemColors.Control;
			this.labelNewGroupName.Location = new System.Drawing.Point(16, 24);
			this.labelNewGroupName.Name = "labelNewGroupName";
			this.labelNewGroupName.Size = new System.Drawing.Size(160, 24);
			this.labelNewGroupName.TabIndex = 3;
			this.labelNewGroupName.Text = "Enter new group name here:";
			// 
			// UserGroupDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(506, 100);
			this.Controls.Add(this.txtNewGroupName);
			this.Controls.Add(this.labelNewGroupName);
			this.HelpButton = false;
			this.Name = "UserGroupDialog";
			this.Text = "UserGroupDialog";
			this.Activated += new System.EventHandler(this.UserGroupDialog_Activated);
			this.Load += new System.EventHandler(this.UserGroupDialog_Load);
			this.Controls.SetChildIndex(this.labelNewGroupName, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.txtNewGroupName, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
