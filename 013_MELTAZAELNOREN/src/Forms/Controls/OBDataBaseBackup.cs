using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// The backup dialog's page: a backup file to write and a backup file to restore from. Each
	/// button raises DataBaseBackup (task "backup" or "restore") for the host to do the work, and
	/// the result is shown below the buttons. Both files start as the database's name with .bak
	/// in the folder Backup of the all-users settings folder.
	/// </summary>
	public class OBDataBaseBackup : UserControl, IOBDataBaseBackup
	{
		private IDBConnectionParameter connectionParameters;
		private IApplicationSettings appSettings;
		private DbmsSys dbms;

		private GroupBox groupBoxBackup;
		private Label labelBackupFile;
		private TextBox textBoxBackupFile;
		private Button buttonBrowseBackup;
		private Button buttonBackup;
		private Label labelRestoreFile;
		private TextBox textBoxRestoreFile;
		private Button buttonBrowseRestore;
		private Button buttonRestore;
		private Label labelResult;

		public event EventHandler<DataBaseBackupEventArgs> DataBaseBackup;
		public event EventHandler<GetTranslationEventArgs> GetTranslation;

		public OBDataBaseBackup()
		{
			InitializeComponent();
			dbms = DbmsSys.SqlServerCe;
		}

		/// <summary>
		/// The database to back up or restore; setting it proposes the backup file.
		/// </summary>
		public IDBConnectionParameter ConnectionParameters
		{
			get { return connectionParameters; }
			set
			{
				connectionParameters = value;
				ProposeBackupFile();
			}
		}

		/// <summary>
		/// The program's settings, whose all-users folder holds the proposed backup file.
		/// </summary>
		public IApplicationSettings AppSettings
		{
			get { return appSettings; }
			set
			{
				appSettings = value;
				ProposeBackupFile();
			}
		}

		public DbmsSys DBMS
		{
			get { return dbms; }
			set { dbms = value; }
		}

		public void TranslateUI()
		{
			groupBoxBackup.Text = OnGetTranslation(13089, groupBoxBackup.Text);
		}

		private string OnGetTranslation(int id, string defaultText)
		{
			string text = defaultText;
			if (GetTranslation != null)
			{
				GetTranslationEventArgs e = new GetTranslationEventArgs(id, defaultText);
				GetTranslation(this, e);
				text = e.TransText;
			}
			return text;
		}

		private void ProposeBackupFile()
		{
			if (connectionParameters != null && appSettings != null && textBoxBackupFile.Text.Length == 0)
			{
				string name = Path.GetFileNameWithoutExtension(connectionParameters.DatabaseName) + ".bak";
				string file = Path.Combine(Path.Combine(appSettings.PathAllUsers, "Backup"), name);
				textBoxBackupFile.Text = file;
				textBoxRestoreFile.Text = file;
			}
		}

		/// <summary>
		/// Asks the host to do the task with the file, and shows the outcome.
		/// </summary>
		private bool RunTask(string task, string file)
		{
			DataBaseBackupEventArgs e = new DataBaseBackupEventArgs(connectionParameters, file, task);
			if (DataBaseBackup != null)
			{
				DataBaseBackup(this, e);
			}
			labelResult.ForeColor = e.Success ? OBColor.Black : Color.Red;
			labelResult.Text = (e.Success ? "Done: " : "Failed: ") + task + " " + file;
			return e.Success;
		}

		private void buttonBackup_Click(object sender, EventArgs e)
		{
			string file = textBoxBackupFile.Text.Trim();
			if (file.Length > 0)
			{
				string folder = Path.GetDirectoryName(Path.GetFullPath(file));
				try
				{
					Directory.CreateDirectory(folder);
				}
				catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
				{
					// A folder that cannot be made, or that the system refuses, fails the backup
					// below, which the result line shows.
				}
				if (RunTask("backup", file))
				{
					// The backup just written is the one to restore.
					textBoxRestoreFile.Text = file;
				}
			}
		}

		private void buttonRestore_Click(object sender, EventArgs e)
		{
			string file = textBoxRestoreFile.Text.Trim();
			if (file.Length > 0)
			{
				RunTask("restore", file);
			}
		}

		private void buttonBrowseBackup_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.FileName = textBoxBackupFile.Text;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxBackupFile.Text = dialog.FileName;
				}
			}
		}

		private void buttonBrowseRestore_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.FileName = textBoxRestoreFile.Text;
				dialog.CheckFileExists = true;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxRestoreFile.Text = dialog.FileName;
				}
			}
		}

		private void InitializeComponent()
		{
			groupBoxBackup = new GroupBox();
			labelBackupFile = new Label();
			textBoxBackupFile = new TextBox();
			buttonBrowseBackup = new Button();
			buttonBackup = new Button();
			labelRestoreFile = new Label();
			textBoxRestoreFile = new TextBox();
			buttonBrowseRestore = new Button();
			buttonRestore = new Button();
			labelResult = new Label();
			groupBoxBackup.SuspendLayout();
			SuspendLayout();
			// 
			// groupBoxBackup
			// 
			groupBoxBackup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBoxBackup.Controls.Add(labelBackupFile);
			groupBoxBackup.Controls.Add(textBoxBackupFile);
			groupBoxBackup.Controls.Add(buttonBrowseBackup);
			groupBoxBackup.Controls.Add(buttonBackup);
			groupBoxBackup.Controls.Add(labelRestoreFile);
			groupBoxBackup.Controls.Add(textBoxRestoreFile);
			groupBoxBackup.Controls.Add(buttonBrowseRestore);
			groupBoxBackup.Controls.Add(buttonRestore);
			groupBoxBackup.Location = new Point(8, 8);
			groupBoxBackup.Name = "groupBoxBackup";
			groupBoxBackup.Size = new Size(577, 160);
			groupBoxBackup.TabIndex = 0;
			groupBoxBackup.TabStop = false;
			groupBoxBackup.Text = "Database backup/restore";
			// 
			// labelBackupFile
			// 
			labelBackupFile.Location = new Point(12, 24);
			labelBackupFile.Name = "labelBackupFile";
			labelBackupFile.Size = new Size(400, 16);
			labelBackupFile.Text = "Write a backup of the database to:";
			// 
			// textBoxBackupFile
			// 
			textBoxBackupFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxBackupFile.Location = new Point(12, 44);
			textBoxBackupFile.Name = "textBoxBackupFile";
			textBoxBackupFile.Size = new Size(376, 20);
			textBoxBackupFile.TabIndex = 0;
			// 
			// buttonBrowseBackup
			// 
			buttonBrowseBackup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonBrowseBackup.Location = new Point(396, 42);
			buttonBrowseBackup.Name = "buttonBrowseBackup";
			buttonBrowseBackup.Size = new Size(32, 24);
			buttonBrowseBackup.TabIndex = 1;
			buttonBrowseBackup.Text = "...";
			buttonBrowseBackup.Click += new EventHandler(buttonBrowseBackup_Click);
			// 
			// buttonBackup
			// 
			buttonBackup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonBackup.Location = new Point(440, 42);
			buttonBackup.Name = "buttonBackup";
			buttonBackup.Size = new Size(125, 24);
			buttonBackup.TabIndex = 2;
			buttonBackup.Text = "Backup";
			buttonBackup.Click += new EventHandler(buttonBackup_Click);
			// 
			// labelRestoreFile
			// 
			labelRestoreFile.Location = new Point(12, 88);
			labelRestoreFile.Name = "labelRestoreFile";
			labelRestoreFile.Size = new Size(400, 16);
			labelRestoreFile.Text = "Replace the database by the backup in:";
			// 
			// textBoxRestoreFile
			// 
			textBoxRestoreFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxRestoreFile.Location = new Point(12, 108);
			textBoxRestoreFile.Name = "textBoxRestoreFile";
			textBoxRestoreFile.Size = new Size(376, 20);
			textBoxRestoreFile.TabIndex = 3;
			// 
			// buttonBrowseRestore
			// 
			buttonBrowseRestore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonBrowseRestore.Location = new Point(396, 106);
			buttonBrowseRestore.Name = "buttonBrowseRestore";
			buttonBrowseRestore.Size = new Size(32, 24);
			buttonBrowseRestore.TabIndex = 4;
			buttonBrowseRestore.Text = "...";
			buttonBrowseRestore.Click += new EventHandler(buttonBrowseRestore_Click);
			// 
			// buttonRestore
			// 
			buttonRestore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonRestore.Location = new Point(440, 106);
			buttonRestore.Name = "buttonRestore";
			buttonRestore.Size = new Size(125, 24);
			buttonRestore.TabIndex = 5;
			buttonRestore.Text = "Restore";
			buttonRestore.Click += new EventHandler(buttonRestore_Click);
			// 
			// labelResult
			// 
			labelResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelResult.Location = new Point(8, 176);
			labelResult.Name = "labelResult";
			labelResult.Size = new Size(577, 36);
			// 
			// OBDataBaseBackup
			// 
			Controls.Add(groupBoxBackup);
			Controls.Add(labelResult);
			Name = "OBDataBaseBackup";
			Size = new Size(593, 219);
			groupBoxBackup.ResumeLayout(false);
			groupBoxBackup.PerformLayout();
			ResumeLayout(false);
		}
	}
}
