/*
 * Dialog that shows the target database, lets the user pick a local .dat file as the import
 * source, lists that file's job types as checkboxes and runs the import for the checked ones. The
 * caller sets ConnectionParameter, which relabels the read-only server fields for the database
 * system, and UpdateManager, which fills the source path, initializes the import and loads the job
 * type list. Start hands the checked job types to the manager, subscribes to its progress and
 * calls StartImport while the updating flag blocks closing. Texts are translated through the
 * GetTranslation event, falling back to built-in English defaults.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Dialog to import data into datastation
	/// </summary>
	internal class DBUpdateManUI : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.TextBox textServer;
		private System.Windows.Forms.TextBox textDatabase;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblLocalDb;
		private System.Windows.Forms.TextBox textLocalDatabase;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ListView lvwJobTypes;
		private System.Windows.Forms.ColumnHeader chdJobType;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// True only while StartImport runs. FormClosing reads it to refuse closing, and the Start
		/// handler reads it to ignore another click that DoEvents in the progress handler could let
		/// through.
		/// </summary>
		private bool updating= false;

		/// <summary>
		/// Retranslate events
		/// </summary>
		public event System.EventHandler<MELTAZA.ELNOREN.Applications.GetTranslationEventArgs> GetTranslation;
		/// <summary>
		/// This is passed from the caller
		/// </summary>
		DBConnectionParameter connectionParameter;
		/// <summary>
		/// Designer
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Data Manager component
		/// </summary>
		IDBUpdateManager updateMng = null;
		System.Collections.ArrayList jobTypes;
		Hashtable jobTypeList = null;
		private ToolTip toolTip1;


		/// <summary>
		/// Dialog for import or merge of databases
		/// </summary>
		public DBUpdateManUI()
		{
			//
			// Windows Form Designer support.
			//
			InitializeComponent();
			// Clears the designer's "label1" placeholder so the status area stays blank until the
			// first progress report.
			label1.Text = string.Empty;
			BackColor = OBColor.White;
			Font = OBFont.Standard;
		}

		/// <summary>
		/// Default target database for import
		/// </summary>
		public DBConnectionParameter ConnectionParameter
		{
			get { return connectionParameter; }
			set 
			{ 
				connectionParameter = value; 
				// Labels are switched at once. A null value keeps the previous labels and texts.
				SetTargetDataBase();
			}
		}
		/// <summary>
		/// The data manager component to use
		/// </summary>
		public IDBUpdateManager UpdateManager
		{
			get { return updateMng; }
			set 
			{ 
				updateMng = value; 
				if (updateMng != null)
				{
					textLocalDatabase.Text = updateMng.DataBaseSource;
					updateMng.InitImport();
					ShowJobTypes();
				}
			}
		}
		/// <summary>
		/// Cleanup
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
				components.Dispose();

			base.Dispose( disposing );
		}
		/// <summary>
		/// Dialog close
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();			
		}
		/// <summary>
		/// Select a databse file to import or merge 
		/// </summary>
		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			string programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
			string searchpath	= "ExampleVendor\\Database";
			string path			= Path.Combine(programFiles, searchpath);

			OpenFileDialog dialog = new OpenFileDialog();
			dialog.InitialDirectory	= path;
			dialog.Filter =	"DAT Files (*.dat)|*.dat|All Files (*.*)|*.*" ;
			dialog.Multiselect = false ;
            if (dialog.ShowDialog(this.ParentForm) == System.Windows.Forms.DialogResult.OK)
			{
				textLocalDatabase.Text = dialog.FileName;
				// The manager gets the new path before ShowJobTypes runs, so the list shows the
				// job types of the newly chosen file.
				updateMng.DataBaseSource = dialog.FileName;
				ShowJobTypes();
			}
		}
		/// <summary>
		/// Start the import or merge function
		/// </summary>
		private void buttonStart_Click(object sender, System.EventArgs e)
		{
			// buttonStart has DialogResult OK, so a modal dialog closes after this handler
			// returns, whether or not InitImport succeeded, unless FormClosing cancels it.
			if(!updating)
			{
				// If InitImport returns false, nothing is imported and no message is shown.
				if( updateMng.InitImport())
				{
					updateMng.JobTypesToImport = SelectedJobTypes();
					updateMng.ImportProgress += new MELTAZA.ELNOREN.Data.OnImportProgress(updateMng_ImportProgress);
					updating = true;
					try
					{
						updateMng.StartImport();
					}
					finally
					{
						// Runs even when StartImport throws, so the dialog can still be closed
						// afterwards.
						updating = false;
					}
				}
			}
		}
		/// <summary>
		/// Not allowed to close the Dialog during Importof merge
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DBUpdateManUI_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(updating)
			{
				// Keeps the dialog open during the import, including close requests handled by
				// DoEvents in the progress handler.
				e.Cancel = true;
			}
		}
		private void DBUpdateManUI_Load(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Enlarge column with to client with
		/// </summary>
		private void lvwJobTypes_Resize(object sender, System.EventArgs e)
		{
			// Keeps the single column as wide as the visible list, replacing the fixed designer
			// width of 573.
			chdJobType.Width = lvwJobTypes.ClientSize.Width;
		}
		/// <summary>
		/// Call the delegate if we have one
		/// </summary>
		/// <param name="id"></param>
		/// <param name="defTxt"></param>
		/// <returns></returns>
		private string OnGetTranslation(int id, string defTxt)
		{
			// Without a subscriber the default text is returned. With one, the handler's TransText
			// is used unchanged.
			string res = defTxt;
			if (GetTranslation != null)
			{
				GetTranslationEventArgs e =	new GetTranslationEventArgs(id, defTxt);
				GetTranslation(this, e);
				res =  e.TransText;
			}
			return res;
		}

		/// <summary>
		/// Build a collection of JobTypes to import
		/// </summary>
		/// <returns></returns>
		private System.Collections.ArrayList SelectedJobTypes()
		{
			System.Collections.ArrayList jt = new System.Collections.ArrayList();
			foreach(ListViewItem itm in lvwJobTypes.CheckedItems)
			{
			    // When jobTypeList is set, each checked item's text is used as a key and the
			    // mapped value's string is sent. Otherwise the displayed text itself is sent.
			    if (jobTypeList != null)
			    {
                    jt.Add(jobTypeList[itm.Text].ToString());
			    }
                else
			    {
			        jt.Add(itm.Text);
			    }
			}
			return jt;;
		}
		/// <summary>
		/// Take care of the kind of target databse
		/// </summary>
		private void SetTargetDataBase()
		{
			if(connectionParameter!=null)
			{
				// Any other database system keeps whatever labels are currently shown.
				switch((DbmsSys)connectionParameter.DatabaseSystem)
				{
					case DbmsSys.SqlServer:
						SQLServerDatabase();
						break;
					case DbmsSys.SqlServerCe:
						SQLServerCompactEditionDatabase();
						break;
					default:
						break;

				}
			}
		}
		/// <summary>
		/// View all jobtypes in list
		/// </summary>
		private void ShowJobTypes()
		{
			if(updateMng != null)
			{
				updateMng.InitImport();
				jobTypes = (System.Collections.ArrayList)updateMng.JobTypes();
				if(jobTypes !=null)
				{
					lvwJobTypes.Items.Clear();
					foreach(string p in jobTypes)
					{
					    // Empty names are skipped. Every item starts unchecked, so nothing is
					    // imported until the user checks an entry.
					    if(p.Length > 0)
					    {
					        ListViewItem itm = lvwJobTypes.Items.Add(p);
					        itm.Checked = false;
					    }
					}
				}
			}
		}


		/// <summary>
		/// Change labels
		/// </summary>
		private void SQLServerCompactEditionDatabase()
		{
			textServer.Text						= connectionParameter.ServerName;
			textDatabase.Text					= connectionParameter.DatabaseName;
			lblServer.Text						= "Folder";
			lblDatabase.Text					= "Filename";
			groupBox1.Text = "SQL Server Compact Edition";			
		}

		/// <summary>
		/// Change labels
		/// </summary>
		private void SQLServerDatabase()
		{
		
			textServer.Text = connectionParameter.ServerName;
			textDatabase.Text = connectionParameter.DatabaseName;
			groupBox1.Text = "SQL Server";
			lblServer.Text = "Server";
			lblDatabase.Text = "Database";
		}
		
		/// <summary>
		/// Give some progress information to caller
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void updateMng_ImportProgress(object sender, ImportProgressEventArgs args)
		{
			// For CurrentAction "Orders", Counter 3 and MaxValue 10 this gives "Importing Orders(3
			// of 10)", with the numbers formatted in the current culture.
			string message = "Importing " + args.CurrentAction + 
				"(" + args.Counter.ToString(System.Globalization.CultureInfo.CurrentCulture) + 
				" of " + args.MaxValue.ToString(System.Globalization.CultureInfo.CurrentCulture) + ")";
			label1.Text = message;
			Invalidate();
			label1.Refresh();
			// Processes pending window messages so the new text is painted. It also lets clicks
			// and close requests through, which the updating flag guards against.
			System.Windows.Forms.Application.DoEvents(); 
		}
		/// <summary>
        /// Tmp Transla 
		/// </summary>
		public void TranslatUI()
		{
			// The numbers are translation ids passed to OnGetTranslation. This overwrites the
			// group and label texts set by SetTargetDataBase, so calling it after
			// ConnectionParameter replaces the database-specific captions.
			groupBox1.Text = OnGetTranslation(13123, "Server");
			lblServer.Text = OnGetTranslation(13124, "Server");
			lblDatabase.Text = OnGetTranslation(13126, "Database");
			groupBox2.Text = OnGetTranslation(13120, "Local Database");
			lblLocalDb.Text = OnGetTranslation(13122, "Database");
			toolTip1.SetToolTip(buttonSearch, OnGetTranslation(13134, "search"));
			groupBox3.Text = OnGetTranslation(11023, "Job Types");
			chdJobType.Text = OnGetTranslation(13077, "Job Types");
			buttonStart.Text = OnGetTranslation(10011, "Start");
			buttonCancel.Text = OnGetTranslation(10012, "Cancel");
			Text = OnGetTranslation(10000, "Data Station");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textDatabase = new System.Windows.Forms.TextBox();
			this.textServer = new System.Windows.Forms.TextBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.lblServer = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.textLocalDatabase = new System.Windows.Forms.TextBox();
			this.lblLocalDb = new System.Windows.Forms.Label();
			this.buttonStart = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lvwJobTypes = new System.Windows.Forms.ListView();
			this.chdJobType = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.textDatabase,
            this.textServer,
            this.lblDatabase,
            this.lblServer});
			this.groupBox1.Location = new System.Drawing.Point(10, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(613, 115);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Server";
			// 
			// textDatabase
			// 
			this.textDatabase.BackColor = System.Drawing.SystemColors.Window;
			this.textDatabase.Location = new System.Drawing.Point(148, 71);
			this.textDatabase.Name = "textDatabase";
			this.textDatabase.ReadOnly = true;
			this.textDatabase.Size = new System.Drawing.Size(447, 20);
			this.textDatabase.TabIndex = 3;
			// 
			// textServer
			// 
			this.textServer.BackColor = System.Drawing.SystemColors.Window;
			this.textServer.Location = new System.Drawing.Point(148, 42);
			this.textServer.Name = "textServer";
			this.textServer.ReadOnly = true;
			this.textServer.Size = new System.Drawing.Size(447, 20);
			this.textServer.TabIndex = 2;
			// 
			// lblDatabase
			// 
			this.lblDatabase.Location = new System.Drawing.Point(18, 72);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(115, 18);
			this.lblDatabase.TabIndex = 1;
			this.lblDatabase.Text = "Database:";
			this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblServer
			// 
			this.lblServer.Location = new System.Drawing.Point(18, 43);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(115, 18);
			this.lblServer.TabIndex = 0;
			this.lblServer.Text = "Server:";
			this.lblServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.buttonSearch,
            this.textLocalDatabase,
            this.lblLocalDb});
			this.groupBox2.Location = new System.Drawing.Point(10, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(613, 77);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Local";
			// 
			// buttonSearch
			// 
			this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSearch.Location = new System.Drawing.Point(540, 30);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(52, 20);
			this.buttonSearch.TabIndex = 4;
			this.buttonSearch.Text = "...";
			this.toolTip1.SetToolTip(this.buttonSearch, "Browse for a database file");
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// textLocalDatabase
			// 
			this.textLocalDatabase.Location = new System.Drawing.Point(148, 30);
			this.textLocalDatabase.Name = "textLocalDatabase";
			this.textLocalDatabase.Size = new System.Drawing.Size(382, 20);
			this.textLocalDatabase.TabIndex = 3;
			// 
			// lblLocalDb
			// 
			this.lblLocalDb.Location = new System.Drawing.Point(18, 32);
			this.lblLocalDb.Name = "lblLocalDb";
			this.lblLocalDb.Size = new System.Drawing.Size(115, 18);
			this.lblLocalDb.TabIndex = 1;
			this.lblLocalDb.Text = "Database:";
			this.lblLocalDb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonStart
			// 
			this.buttonStart.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonStart.Location = new System.Drawing.Point(288, 438);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(160, 26);
			this.buttonStart.TabIndex = 2;
			this.buttonStart.Text = "Start";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(464, 438);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(160, 26);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "close";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lvwJobTypes});
			this.groupBox3.Location = new System.Drawing.Point(10, 249);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(613, 167);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Job types";
			// 
			// lvwJobTypes
			// 
			this.lvwJobTypes.CheckBoxes = true;
			this.lvwJobTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chdJobType});
			this.lvwJobTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvwJobTypes.Location = new System.Drawing.Point(18, 23);
			this.lvwJobTypes.Name = "lvwJobTypes";
			this.lvwJobTypes.Size = new System.Drawing.Size(578, 133);
			this.lvwJobTypes.TabIndex = 0;
			this.lvwJobTypes.UseCompatibleStateImageBehavior = false;
			this.lvwJobTypes.View = System.Windows.Forms.View.Details;
			this.lvwJobTypes.Resize += new System.EventHandler(this.lvwJobTypes_Resize);
			// 
			// chdJobType
			// 
			this.chdJobType.Text = "Job Types";
			this.chdJobType.Width = 573;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 438);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(242, 26);
			this.label1.TabIndex = 5;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DBUpdateManUI
			// 
			this.AcceptButton = this.buttonStart;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(637, 477);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.label1,
            this.groupBox3,
            this.buttonCancel,
            this.buttonStart,
            this.groupBox2,
            this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DBUpdateManUI";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Databases";
			this.Load += new System.EventHandler(this.DBUpdateManUI_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DBUpdateManUI_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
