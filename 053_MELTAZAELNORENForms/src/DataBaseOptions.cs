/*
 * Lets the user choose between SQL Server and SQL Server CE, a server and database or a database
 * file, and a connection method, and copies those choices to and from an IDBConnectionParameter
 * object. Setting ConnectionParameter fills the controls from the object; reading it writes the
 * current control state back into the same object before returning it. Server lists, database
 * lists, connection tests and translated texts are all obtained by raising the public events, so
 * the host must subscribe to them for those features to do anything. The radio-button handlers and
 * DbmsSelectionEnable keep the enabled state of the controls in step with the chosen DBMS and
 * method.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms
{
    public partial class DataBaseOptions : UserControl, IDataBaseOptions
    {
        /// <summary>
        /// Defaults applied by the constructor before any ConnectionParameter is set.
        /// </summary>
        private const DbConnectionMethod myDefaultConnectionMethod = DbConnectionMethod.DefaultConnection;
        private const DbmsSys myDefaultDbms = DbmsSys.SqlServerCe;
        /// <summary>
        /// Updated by the connection-method radio handlers and seeded by the constructor.
        /// </summary>
        private DbConnectionMethod myConnectionMethod;
        /// <summary>
        /// Written by DbmsSelectionEnable each time a DBMS is chosen.
        /// </summary>
        private DbmsSys myDbms;
        /// <summary>
        /// Held only to be handed to the backup dialog.
        /// </summary>
        private IApplicationSettings appSettings;
        /// <summary>
        /// Shared with the host: the getter writes UI values into this same object, and the setter
        /// reads from it.
        /// </summary>
        private IDBConnectionParameter connectionParameter;

        /// <summary>
        /// Raised when the user commits a server choice; the handler fills the event args'
        /// GetDatabaseList.
        /// </summary>
        public event EventHandler<ListSqlServerDatabaseEventArgs> GetDataBases;
        public event EventHandler<ListSqlServersEventArgs> GetSqlServers;
        public event EventHandler<GetTranslationEventArgs> GetTranslation;
        public event EventHandler<TestConnectionEventArgs> TestConnection;

        /// <summary>
        /// The designer already checks the CE radio button before the handlers are attached, so no
        /// CheckedChanged fires for it; SetDbSystem and SetConnectionMethod are called to apply the
        /// matching enabled states explicitly.
        /// </summary>
        public DataBaseOptions()
        {
            InitializeComponent();
            myConnectionMethod = myDefaultConnectionMethod;
            myDbms = myDefaultDbms;
            SetDbSystem(myDbms);
            SetConnectionMethod(myConnectionMethod);
        }

        public IApplicationSettings AppSettings
        {
            set { appSettings = value; }
            get { return appSettings; }
        }

        /// <summary>
        /// Getter and setter are not symmetric: the getter changes the stored object from the UI,
        /// while the setter changes the UI from the object and clears its Modified flag. With a
        /// null object both do nothing beyond storing or returning null.
        /// </summary>
        public IDBConnectionParameter ConnectionParameter
        {
            get
            {
                UpdateConnectionParameter();
                return connectionParameter;
            }
            set
            {
                connectionParameter = value;
                ApplyConnectionSettings();
            }
        }

        public bool EnableBackup
        {
            get { return buttonBackup.Enabled; }
            set { buttonBackup.Enabled = value; }
        }

        /// <summary>
        /// Only the fields for the checked DBMS are written; for SQL Server CE, for example,
        /// ServerName and DatabaseName keep whatever they held. The user name and password are
        /// written only for the custom method. If no radio button of a group is checked, that part
        /// of the object stays unchanged.
        /// </summary>
        private void UpdateConnectionParameter()
        {
            if (connectionParameter != null)
            {
                if (radioButtonSqlServerDbms.Checked)
                {
                    connectionParameter.DatabaseSystem = (int)DbmsSys.SqlServer;
                    connectionParameter.ServerName = comboBoxServers.Text;
                    connectionParameter.DatabaseName = comboBoxDataBaseName.Text;
                }
                else if (radioButtonSqlServerCEDbms.Checked)
                {
                    connectionParameter.DatabaseSystem = (int)DbmsSys.SqlServerCe;
                    connectionParameter.DatabaseFilename = textBoxSqlCEFileName.Text;
                }

                if (radioButtonDefaultConnectionMethod.Checked)
                {
                    connectionParameter.DataBaseConnectionMethod = (int)DbConnectionMethod.DefaultConnection;
                }
                else if (radioButtonWindowsAuthentication.Checked)
                {
                    connectionParameter.DataBaseConnectionMethod = (int)DbConnectionMethod.WaConnection;
                }
                else if (radioButtonCustomConnectionMethod.Checked)
                {
                    connectionParameter.DataBaseConnectionMethod = (int)DbConnectionMethod.SqlConnection;
                    connectionParameter.DatabaseUser = textBoxUserName.Text;
                    connectionParameter.DatabasePasswordPlain = textBoxtUserPWD.Text;
                }
            }
        }

        /// <summary>
        /// The DBMS is applied before the connection method, because choosing CE can move a checked
        /// Windows Authentication button to the default method, and the switch below then sets the
        /// method stored in the object.
        /// </summary>
        private void ApplyConnectionSettings()
        {
            if (connectionParameter != null)
            {
                if (connectionParameter.DatabaseSystem == (int)DbmsSys.SqlServer)
                {
                    // Checking this radio button raises its CheckedChanged handler, which also
                    // runs DbmsSelectionEnable when the state actually changes.
                    radioButtonSqlServerDbms.Checked = true;
                    radioButtonSqlServerCEDbms.Checked = false;
                    comboBoxServers.Text = connectionParameter.ServerName;
                    comboBoxDataBaseName.Text = connectionParameter.DatabaseName;
                    comboBoxServers.Enabled = true;
                    comboBoxDataBaseName.Enabled = true;
                    textBoxSqlCEFileName.Enabled = false;
                }
                else if(connectionParameter.DatabaseSystem == (int)DbmsSys.SqlServerCe)
                {
                    radioButtonSqlServerCEDbms.Checked = true;
                    radioButtonSqlServerDbms.Checked = false;
                    textBoxSqlCEFileName.Text = connectionParameter.DatabaseFilename;
                    textBoxSqlCEFileName.Enabled = true;
                    comboBoxServers.Enabled = false;
                    comboBoxDataBaseName.Enabled = false;
                    // Windows Authentication is not offered for CE, so a checked Windows button is
                    // moved to the default method before it is disabled.
                    if (radioButtonWindowsAuthentication.Checked) radioButtonDefaultConnectionMethod.Checked = true;
                    radioButtonWindowsAuthentication.Enabled = false;
                }
                // An unknown method value falls to the default case and leaves the method radio
                // buttons and the panel as they were.
                switch ((DbConnectionMethod)connectionParameter.DataBaseConnectionMethod)
                {
                    case DbConnectionMethod.DefaultConnection:
                        radioButtonDefaultConnectionMethod.Checked = true;
                        panelAuthenticationSQL.Enabled = false;
                        break;
                    case DbConnectionMethod.WaConnection:
                        radioButtonWindowsAuthentication.Checked = true;
                        panelAuthenticationSQL.Enabled = false;
                        break;
                    case DbConnectionMethod.SqlConnection:
                        radioButtonCustomConnectionMethod.Checked = true;
                        textBoxUserName.Text = connectionParameter.DatabaseUser;
                        textBoxtUserPWD.Text = connectionParameter.DatabasePasswordPlain;
                        panelAuthenticationSQL.Enabled = true;
                        break;
                    default:
                        break;
                }
                // Runs after every control update, so the object reads as unmodified right after
                // it has been loaded into the form.
                connectionParameter.Modified = false;
            }
        }

        /// <summary>
        /// The list is cleared first, so listing servers again replaces the entries rather than
        /// adding duplicates. An empty collection leaves the box empty. Selecting the first entry
        /// in code does not raise SelectionChangeCommitted, so its databases are loaded only after
        /// the user commits a choice.
        /// </summary>
        private void AddServerInfoToCombobox(ReadOnlyCollection<string> servers)
        {
            comboBoxServers.Items.Clear();
            if (servers.Count > 0)
            {
                foreach (string server in servers)
                {
                    comboBoxServers.Items.Add(server);
                }
                if (comboBoxServers.Items.Count > 0) comboBoxServers.SelectedIndex = 0;
            }
        }

        private void buttonBackup_Click(object sender, EventArgs e)
        {
            // Receives the stored connectionParameter field directly, so the dialog sees the
            // values from the last get or set of ConnectionParameter, not edits made since.
            DataBaseBackup dbBackup = new DataBaseBackup(connectionParameter, appSettings);
            // The dialog's translation requests are forwarded to this control's own GetTranslation
            // subscribers, and the subscription must come before TranslateUI so its texts are
            // translated.
            dbBackup.GetTranslation += new EventHandler<GetTranslationEventArgs>(
                this.dbBackup_GetTranslation);
            dbBackup.StartPosition = FormStartPosition.CenterParent;
            dbBackup.TranslateUI();
            dbBackup.ShowDialog(this);
            // Runs after the modal dialog has closed.
            dbBackup.Dispose();
        }

        private void buttonListServers_Click(object sender, EventArgs e)
        {
            ListAllSqlServers();
        }

        private void buttonSqlCEOpenFile_Click(object sender, EventArgs e)
        {
            OpenSQLCeFile();
        }

        private void buttonTestConnection_Click(object sender, EventArgs e)
        {
            OnTestConnection();
        }

        /// <summary>
        /// Invalidate and DoEvents repaint the control before the database lookup blocks the UI
        /// thread. Without a GetDataBases subscriber the database box keeps its old items. The
        /// finally block restores the cursor even if the handler throws.
        /// </summary>
        private void comboBoxServers_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Invalidate();
            Application.DoEvents();
            if (GetDataBases != null)
            {
                try
                {
                    comboBoxDataBaseName.Items.Clear();
                    this.UseWaitCursor = true;
                    Application.DoEvents();
                    // SelectedItem is null when the text was typed rather than picked, and then no
                    // lookup is made.
                    string serverName = comboBoxServers.SelectedItem as string;
                    if (serverName != null)
                    {
                        ListSqlServerDatabaseEventArgs e1 = new ListSqlServerDatabaseEventArgs(serverName);
                        GetDataBases(this, e1);
                        if (e1.GetDatabaseList != null)
                        {
                            foreach (string dbName in e1.GetDatabaseList)
                            {
                                comboBoxDataBaseName.Items.Add(dbName);
                            }
                            if (comboBoxDataBaseName.Items.Count > 0) comboBoxDataBaseName.SelectedIndex = 0;
                        }
                    }
                }
                finally
                {
                    this.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Falls back to DefaultConnection when neither Windows Authentication nor the custom
        /// method is checked.
        /// </summary>
        private DbConnectionMethod ConnectionMethod()
        {
            DbConnectionMethod dbConnectionMethod = DbConnectionMethod.DefaultConnection;
            if (radioButtonWindowsAuthentication.Checked)
            {
                dbConnectionMethod = DbConnectionMethod.WaConnection;
            }
            else if (radioButtonCustomConnectionMethod.Checked)
            {
                dbConnectionMethod = DbConnectionMethod.SqlConnection;
            }
            return dbConnectionMethod;
        }

        private void dbBackup_GetTranslation(object sender, GetTranslationEventArgs e)
        {
            if (GetTranslation != null) GetTranslation(sender, e);
        }

        /// <summary>
        /// Anything other than a checked SQL Server button counts as SQL Server CE.
        /// </summary>
        private DbmsSys Dbms()
        {
            DbmsSys dbms = DbmsSys.SqlServerCe;
            if (radioButtonSqlServerDbms.Checked)
            {
                dbms = DbmsSys.SqlServer;
            }
            return dbms;
        }

        /// <summary>
        /// For CE, only the file name and browse button stay enabled, and Windows Authentication is
        /// disabled and replaced by the default method if it was checked. For SQL Server the
        /// opposite set is enabled. Calling it twice with the same value gives the same state.
        /// </summary>
        private void DbmsSelectionEnable(DbmsSys dbms)
        {
            myDbms = dbms;
            switch (dbms)
            {
                case DbmsSys.SqlServerCe:
                    textBoxSqlCEFileName.Enabled = true;
                    buttonSqlCEOpenFile.Enabled = true;
                    comboBoxServers.Enabled = false;
                    comboBoxDataBaseName.Enabled = false;
                    buttonListServers.Enabled = false;
                    radioButtonWindowsAuthentication.Enabled = false;
                    if (radioButtonWindowsAuthentication.Checked)
                        radioButtonDefaultConnectionMethod.Checked = true;
                    break;
                case DbmsSys.SqlServer:
                    textBoxSqlCEFileName.Enabled = false;
                    buttonSqlCEOpenFile.Enabled = false;
                    comboBoxServers.Enabled = true;
                    comboBoxDataBaseName.Enabled = true;
                    buttonListServers.Enabled = true;
                    radioButtonWindowsAuthentication.Enabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// DoEvents lets the wait cursor appear before the possibly slow server enumeration runs.
        /// The finally block resets it if the handler throws.
        /// </summary>
        private void ListAllSqlServers()
        {
            try
            {
                this.UseWaitCursor = true;
                Application.DoEvents();
                OnGetSqlServers();
            }
            finally
            {
                this.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// A null server list leaves the combo box untouched, while an empty list clears it through
        /// AddServerInfoToCombobox.
        /// </summary>
        private void OnGetSqlServers()
        {
            if (GetSqlServers != null)
            {
                ListSqlServersEventArgs hlpEventArgs = new ListSqlServersEventArgs();
                GetSqlServers(this, hlpEventArgs);
                if (hlpEventArgs.GetServerList != null) AddServerInfoToCombobox(hlpEventArgs.GetServerList);
            }
        }

        /// <summary>
        /// Returns defTxt unchanged when nobody subscribes; otherwise it returns whatever TransText
        /// holds after the handlers have run.
        /// </summary>
        private string OnGetTranslation(int id, string defTxt)
        {
            string returnText = defTxt;
            if (GetTranslation != null)
            {
                GetTranslationEventArgs tEventArgs = new GetTranslationEventArgs(id, defTxt);
                GetTranslation(this, tEventArgs);
                returnText = tEventArgs.TransText;
            }
            return returnText;
        }

        /// <summary>
        /// The event args carry the user name and password for every method, not only the custom
        /// one. The handler is raised only when the required fields are filled: for SQL Server both
        /// the server and the database name. The result message box is shown whenever there is a
        /// subscriber, even if the handler was not raised.
        /// </summary>
        private void OnTestConnection()
        {
            if (TestConnection != null)
            {
                TestConnectionEventArgs hlpEventArgs = new TestConnectionEventArgs();
                hlpEventArgs.ConnectionMethod = ConnectionMethod();
                hlpEventArgs.Dbms = Dbms();
                hlpEventArgs.PassWord = textBoxtUserPWD.Text;
                hlpEventArgs.UserName = textBoxUserName.Text;
                if (hlpEventArgs.Dbms == DbmsSys.SqlServer)
                {
                    hlpEventArgs.SqlCeFileName = this.textBoxSqlCEFileName.Text;
                    hlpEventArgs.SqlServerDatabase = this.comboBoxDataBaseName.Text;
                    hlpEventArgs.SqlServerName = this.comboBoxServers.Text;
                    if (hlpEventArgs.SqlServerDatabase.Length > 0 && hlpEventArgs.SqlServerName.Length > 0)
                        TestConnection(this, hlpEventArgs);
                }
                else if (hlpEventArgs.Dbms == DbmsSys.SqlServerCe)
                {
                    // For CE the file path is split: for example, C:\Data\app.sdf gives
                    // SqlServerDatabase "app.sdf" and SqlServerName "C:\Data", so handlers can
                    // read the same two fields for either DBMS.
                    hlpEventArgs.SqlCeFileName = this.textBoxSqlCEFileName.Text;
                    if (hlpEventArgs.SqlCeFileName.Length > 0)
                    {
                        hlpEventArgs.SqlServerDatabase
                            = System.IO.Path.GetFileName(hlpEventArgs.SqlCeFileName);
                        hlpEventArgs.SqlServerName
                            = System.IO.Path.GetDirectoryName(hlpEventArgs.SqlCeFileName);
                        TestConnection(this, hlpEventArgs);
                    }
                }
                if (hlpEventArgs.TestResult)
                {
                    MessageBox.Show(this,
                        OnGetTranslation(13138, "Connection test was successful.")
                        );
                }
                else
                {
                    MessageBox.Show(this,
                        OnGetTranslation(13139, "Connection test failed.")
                        );
                }
            }
        }

        private void OpenSQLCeFile()
        {
            OpenFileDialog ofdOpenSQLCeFile = new OpenFileDialog();
            ofdOpenSQLCeFile.InitialDirectory = SqlCEPath();
            ofdOpenSQLCeFile.CheckFileExists = true;
            ofdOpenSQLCeFile.CheckPathExists = true;
            // The translated filter must keep the "description|pattern" form, because
            // OpenFileDialog throws ArgumentException for a malformed Filter string.
            ofdOpenSQLCeFile.Filter = OnGetTranslation(13155, "SQL Server CE Database File (*.sdf)|*.sdf");
            ofdOpenSQLCeFile.Multiselect = false;
            ofdOpenSQLCeFile.ShowHelp = false;
            ofdOpenSQLCeFile.Title 
                = OnGetTranslation(13156, "Select SQL Server Compact Edition Database File");
            if (ofdOpenSQLCeFile.ShowDialog(this) == DialogResult.OK)
            {
                string strDirectory = System.IO.Path.GetDirectoryName(ofdOpenSQLCeFile.FileName);
                // Only files whose folder OBFileUtilities.FolderIsLocal accepts are copied into
                // the text box; otherwise a warning is shown and the box keeps its previous text.
                if (OBFileUtilities.FolderIsLocal(strDirectory))
                {
                    textBoxSqlCEFileName.Text = ofdOpenSQLCeFile.FileName;
                }
                else
                {
                    MessageBox.Show(this,
                        OnGetTranslation(13157,
                        "Please select a database from your local hard drive"),
                        OnGetTranslation(10000,
                        "Data Station"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            ofdOpenSQLCeFile.Dispose();
        }

        /// <summary>
        /// When the text box has content, that text is returned as it stands. Otherwise the common
        /// application data subfolder path is taken one level up and DataBase is appended, so the
        /// result is a sibling of the last folder in AppDataAllUsersDSPath. DirectoryInfo does not
        /// require the folder to exist.
        /// </summary>
        private string SqlCEPath()
        {
            string directory = textBoxSqlCEFileName.Text;
            if (directory.Length == 0)
            {
                System.IO.DirectoryInfo dirInfo 
                    = new System.IO.DirectoryInfo(AppDataAllUsersDSPath());
                directory = System.IO.Path.Combine(dirInfo.Parent.FullName, "DataBase");
            }
            return directory;
        }

        /// <summary>
        /// Built under CommonApplicationData, the all-users application data folder; the path is
        /// not checked for existence here.
        /// </summary>
        private static string AppDataAllUsersDSPath()
        {
            return System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"EvvoDor\DataStation");
        }

        /// <summary>
        /// Raised both when the button becomes checked and when it is cleared, so the credential
        /// panel's enabled state always follows this button.
        /// </summary>
        private void radioButtonCustomConnectionMethod_CheckedChanged(object sender, EventArgs e)
        {
            panelAuthenticationSQL.Enabled = radioButtonCustomConnectionMethod.Checked;
            myConnectionMethod = DbConnectionMethod.SqlConnection;
        }

        private void radioButtonDefaultConnectionMethod_CheckedChanged(object sender, EventArgs e)
        {
            myConnectionMethod = DbConnectionMethod.DefaultConnection;
        }

        /// <summary>
        /// CheckedChanged fires for the button being cleared as well, so only the newly checked
        /// button calls DbmsSelectionEnable; otherwise both DBMS states would be applied in turn.
        /// </summary>
        private void radioButtonSqlServerDbms_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton hlpRadioButton = sender as RadioButton;
            if (hlpRadioButton != null && hlpRadioButton.Checked)
                DbmsSelectionEnable(DbmsSys.SqlServer);
        }

        private void radioButtonSqlServerCEDbms_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton hlpRadioButton = sender as RadioButton;
            if (hlpRadioButton != null && hlpRadioButton.Checked)
                DbmsSelectionEnable(DbmsSys.SqlServerCe);
        }

        /// <summary>
        /// DbmsSelectionEnable is called directly because setting Checked to a value it already has
        /// raises no event; when it does change, the handler runs it too, with the same result.
        /// </summary>
        private void SQLServerCESelected()
        {
            radioButtonSqlServerCEDbms.Checked = true;
            radioButtonSqlServerDbms.Checked = false;
            DbmsSelectionEnable(DbmsSys.SqlServerCe);
        }

        private void SQLServerSelected()
        {
            radioButtonSqlServerDbms.Checked = true;
            radioButtonSqlServerCEDbms.Checked = false;
            DbmsSelectionEnable(DbmsSys.SqlServer);
        }

        private void radioButtonWindowsAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            myConnectionMethod = DbConnectionMethod.WaConnection;
        }

        /// <summary>
        /// Checking one method clears the others in the same group box. The closing direct call
        /// syncs the credential panel, since the custom button raises no event when it stays
        /// unchecked.
        /// </summary>
        private void SetConnectionMethod(DbConnectionMethod connectionMethod)
        {
            switch (connectionMethod)
            {
                case DbConnectionMethod.SqlConnection:
                    radioButtonCustomConnectionMethod.Checked = true;
                    break;
                case DbConnectionMethod.DefaultConnection:
                    radioButtonDefaultConnectionMethod.Checked = true;
                    break;
                case DbConnectionMethod.WaConnection:
                    radioButtonWindowsAuthentication.Checked = true;
                    break;
                default:
                    break;
            }
            radioButtonCustomConnectionMethod_CheckedChanged(null, null);
        }

        /// <summary>
        /// Values other than the two known systems leave the radio buttons unchanged.
        /// </summary>
        private void SetDbSystem(DbmsSys dbms)
        {
            switch (dbms)
            {
                case DbmsSys.SqlServerCe:
                    SQLServerCESelected();
                    break;
                case DbmsSys.SqlServer:
                    SQLServerSelected();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Should run after GetTranslation is subscribed, otherwise every text falls back to its
        /// default. The designer leaves the label texts equal to the control names, so those labels
        /// show readable text only after this runs.
        /// </summary>
        public void TranslateUI()
        {
            radioButtonSqlServerCEDbms.Text = 
                OnGetTranslation(13121, "SQL Server CE");
            labelSqlCEFileName.Text = OnGetTranslation(13122, "Filename");
            groupBoxSqlServerSettings.Text =
                OnGetTranslation(13142, "Database settings");
            radioButtonSqlServerDbms.Text =
                OnGetTranslation(13124, "SQL Server");
            labelServerName.Text =
                OnGetTranslation(13137, "SQL Server Name");
            labelDatabaseName.Text =
                OnGetTranslation(13126, "Database Name");
            groupBoxDBSettingsAdvanced.Text =
                OnGetTranslation(13127,
                                 "Database Connection Settings");
            radioButtonDefaultConnectionMethod.Text =
                OnGetTranslation(13128,
                                 "Default Connection Method");
            radioButtonWindowsAuthentication.Text =
                OnGetTranslation(13129, "Windows Authentication Connection Method");
            radioButtonCustomConnectionMethod.Text =
                OnGetTranslation(13130, "Custom Connection Method");
            labelUserName.Text = OnGetTranslation(13131, "User name");
            labelUserPWD.Text = OnGetTranslation(13132, "Password");
            buttonTestConnection.Text =
                OnGetTranslation(13133, "Test connection");
            toolTip1.SetToolTip(this.buttonSqlCEOpenFile,
                OnGetTranslation(13134, "Browse for a database file"));
            toolTip1.SetToolTip(buttonListServers,
                OnGetTranslation(13135, "Get a list of availble SQL Servers"));
            toolTip1.SetToolTip(buttonTestConnection,
                OnGetTranslation(13136,
                "Test the connection with the current settings"));
            buttonBackup.Text =
                OnGetTranslation(13154, "Database backup/restore");
        }
    }
}
