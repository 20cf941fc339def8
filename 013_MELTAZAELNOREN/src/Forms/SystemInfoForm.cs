/*
 * Gathers machine, runtime, database and assembly details into SystemInfo rows and shows them in a
 * two-pane dialog. The left list picks a category, and the right list shows the rows that
 * category's Get method rebuilds each time the selection changes. The same Get methods also feed
 * the clipboard copy and the Save menu's text file, so every copy or save queries the data again.
 * Callers assign the properties after construction. Assigning ObTranslation is what fills the
 * category list, while DataLayer, ApplicationContents and AppInfo are read only when their
 * categories are gathered.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;
using System.Data.SqlClient;
using System.Text;
using System.Reflection;

namespace MELTAZA.ELNOREN.Forms {

  /// <summary>
  /// Summary description for SystemInfoForm.
  /// </summary>
  internal class SystemInfoForm : System.Windows.Forms.Form {
    /// <summary>
    /// Names of SQL Server databases whose DBConfig table SqlServerInfo reads; it is filled once in
    /// the constructor.
    /// </summary>
    private List<string> dataBaseList   = null;
    private System.Windows.Forms.Button buttonCopyToClipboard;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.ListView listSelect;
    private System.Windows.Forms.ListView listInfo;
    /// <summary>
    /// Set by the first Activated event so that CenterOnScreen runs only once, not on every
    /// refocus.
    /// </summary>
    private bool isActivated;
    private AboutForm frmAbout;
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Splitter splitter1;
    private IApplicationContentsReader applicationContents; 
    /// <summary>
    /// Items collection handed in by the caller; only entries implementing IAboutPlugin are shown
    /// or copied, and any others are skipped.
    /// </summary>
    private ListBox.ObjectCollection appInfo;
    private MELTAZA.ELNOREN.Data.DBConnectionParameter connectionParameter;
    private MELTAZA.ELNOREN.Data.OBTranslation obTranslation;
    /// <summary>
    /// Data layer for the database category; while it is null, GetDatabaseInformation returns an
    /// empty list.
    /// </summary>
    private IAlveRix dsdl;
    private System.ComponentModel.Container components;

    #region Construction and Destruction
    /// <summary>
    /// InitializeComponent must run first, because FillInfoListView sizes its columns from
    /// listInfo's width.
    /// </summary>
    public SystemInfoForm() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      FillTheDataBaseList();
      dsdl               = null;
      this.isActivated   = false;
      this.appInfo       = null;

      MELTAZA.CI.OBLayout.ActivateXPStyle(this);

      FillInfoListView();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ){
      if( disposing ){
        if(components != null){
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion
    #region Eigenschaften
    /// <summary>
    /// Write-only and read lazily, so it only has to be set before the user views, copies or saves
    /// database information.
    /// </summary>
    public IAlveRix DataLayer {
      set {
        this.dsdl   = value;
      }
    }// public IAlveRix DataLayer ... 

    /// <summary>
    /// Each assignment runs TranslateUI, which appends a column and five category items to
    /// listSelect without clearing it first, so it is meant to be assigned once.
    /// </summary>
    public MELTAZA.ELNOREN.Data.OBTranslation ObTranslation {
      set {
        this.obTranslation = value;
        TranslateUI();
      }// set...
    }//public OBTranslation ObTranslation ...

    public AboutForm MyParent {
      get {
        return this.frmAbout;
      }
      set {
        this.frmAbout   = value;
      }
    }// public AboutForm MyParent ...

    public IApplicationContentsReader ApplicationContents {
      get {
        return this.applicationContents;
      }
      set {
        this.applicationContents = value;
      }
    }

    public System.Windows.Forms.ListBox.ObjectCollection AppInfo {
      get {
        return this.appInfo;
      }
      set {
        this.appInfo   = value;
      }
    }// public ObjectCollection AppInfo#

    public MELTAZA.ELNOREN.Data.DBConnectionParameter ConnectionParameter {
      get {
        return this.connectionParameter;
      }
      set {
        this.connectionParameter = value;
      }
    }// public DBConnectionPassameter ConnectionParameter...

    #endregion
    #region Ereignisbehandlung
    private void buttonCopyToClipboard_Click(object sender, System.EventArgs e) {
      CopyInfoToClipboard();
    }//buttonCopyToClipboard_Click
    /// <summary>
    /// Centres the form horizontally and places it one third down the full bounds of the owner's
    /// screen, or this form's screen when there is no owner. Example: bounds 0,0,1920x1080 and a
    /// 640x400 form give x = (1920-640)/2 = 640 and y = (1080-400)/3 = 226. Bounds includes the
    /// taskbar area.
    /// </summary>
    private void CenterOnScreen() {
      Form owner = this.Owner;
      if (owner == null)
        owner = this;
      Screen screen = Screen.FromControl(owner);
      System.Drawing.Rectangle bounds = screen.Bounds;
      int x = bounds.X + (bounds.Width - this.Width)/2;
      int y = bounds.Y + (bounds.Height - this.Height)/3;
      this.Location = new System.Drawing.Point(x, y);
      return;
    }// private void CenterOnScreen ...

    /// <summary>
    /// Builds one text block with a "==&gt; ..." header per section and one "ItemText: SubItemText"
    /// line per row; Note is left out. Database rows have an empty SubItemText, so those lines end
    /// in ": ". The application section writes each IAboutPlugin's ToString.
    /// </summary>
    private void CopyInfoToClipboard() {
      // Additional Infos to Clipboard...
#region copy to clipboard
      string clipBoardString = string.Empty;
      // System
      ArrayList systemInformation = GetSystemInformation();
      // Each section is gathered afresh here, so copying reopens the database and rereads assembly
      // files.
      ArrayList envInformation    = GetEnvironmentInformation();
      ArrayList dbInformation     = GetDatabaseInformation();
      ArrayList assemblyInformation = GetAssemblyInformation();
      
      clipBoardString += "==> System information: " + Environment.NewLine;
      foreach (SystemInfo systemInfo in systemInformation) {
        clipBoardString += systemInfo.ItemText + ": " + systemInfo.SubItemText + Environment.NewLine;
      }
      // Environment
      clipBoardString += "==> Environment information: " + Environment.NewLine;
      foreach (SystemInfo envInfo in envInformation) {
        clipBoardString += envInfo.ItemText + ": " + envInfo.SubItemText + Environment.NewLine;
      }
      // Database
      clipBoardString += "==> Database information: " + Environment.NewLine;
      foreach (SystemInfo dbInfo in dbInformation) {
        clipBoardString += dbInfo.ItemText + ": " + dbInfo.SubItemText + Environment.NewLine;
      }
      // Assemblies
      clipBoardString += "==> Assembly information: " + Environment.NewLine;
      foreach (SystemInfo assemblyInfo in assemblyInformation) {
        clipBoardString += assemblyInfo.ItemText + ": " + 
                           assemblyInfo.SubItemText + Environment.NewLine;
      }
      // Application related Infos
      clipBoardString += "==> Application information: " + Environment.NewLine;

      { // jeder Eintrag in einer neuen Zeile
        if (this.appInfo != null) {
          for (int i = 0; i < this.appInfo.Count; i++) {
            MELTAZA.ELNOREN.Tools.IAboutPlugin info = this.appInfo[i] as MELTAZA.ELNOREN.Tools.IAboutPlugin; 
            if (info!= null) {
              clipBoardString += info.ToString() + Environment.NewLine;
            }
          }// foreach string appInfo...
        }
        // Passing true keeps the text on the clipboard after the application exits.
        Clipboard.SetDataObject(clipBoardString, true);
      }
#endregion
    }// private void CopyInfoToClipboad ... 

    /// <summary>
    /// Adds three blank-titled columns, each half of listInfo's width at this moment, so together
    /// they are wider than the view. The first column's title is later replaced with the selected
    /// category's name.
    /// </summary>
    private void FillInfoListView() {
      this.listInfo.View = View.Details;
      this.listInfo.GridLines = true;
      // Infoanzeige
      ColumnHeader listInfoHeader = new ColumnHeader();
      listInfoHeader.Name      = "header1";
      listInfoHeader.Text      = string.Empty;
      // With the designer width of 506, each column is 253 pixels wide.
      listInfoHeader.Width     = this.listInfo.Width / 2;
      this.listInfo.Columns.Add (listInfoHeader);

      // SubInfoanzeige
      listInfoHeader = new ColumnHeader();
      listInfoHeader.Name      = "header2";
      listInfoHeader.Text      = string.Empty;
      listInfoHeader.Width     = this.listInfo.Width / 2;
      this.listInfo.Columns.Add (listInfoHeader);

      // SubInfoanzeige
      listInfoHeader = new ColumnHeader();
      listInfoHeader.Name = "header3";
      listInfoHeader.Text = string.Empty;
      listInfoHeader.Width = this.listInfo.Width / 2;
      this.listInfo.Columns.Add(listInfoHeader);


    }//FillInfoListView...
    /// <summary>
    /// Creates one full-width column and five category items whose Tag carries the SystemSelection
    /// value that listSelect_SelectedIndexChanged switches on. Labels come from GetTranslation, so
    /// obTranslation should be set before this runs.
    /// </summary>
    private void FillSelectListView() {
      this.listSelect.View = View.Details;
      this.listSelect.GridLines = true;
      ColumnHeader listSelectHeader = new ColumnHeader();
      listSelectHeader.Text = string.Empty;
      listSelectHeader.Width = this.listSelect.Width;
      this.listSelect.Columns.Add (listSelectHeader);

      ListViewItem itemSystemInformation = this.listSelect.Items.Add (GetTranslation(17008, "Systeminformation"));
      itemSystemInformation.Tag = SystemSelection.SystemInformation;
      // Marks System information as the initial choice.
      itemSystemInformation.Selected = true;

      ListViewItem itemOperationSystem = this.listSelect.Items.Add (GetTranslation(17009, "Operation System"));
      itemOperationSystem.Tag = SystemSelection.OperationSystem;

      ListViewItem itemDatabase = this.listSelect.Items.Add (GetTranslation(17010, "Database"));
      itemDatabase.Tag = SystemSelection.Database;

      ListViewItem itemAssemblies = this.listSelect.Items.Add (GetTranslation(17011, "Datastation and editors"));
      itemAssemblies.Tag = SystemSelection.AssemblyInfo;

      ListViewItem itemApplications = this.listSelect.Items.Add(GetTranslation(17004, "Installed Applications"));
      itemApplications.Tag = SystemSelection.ApplicationInfo;

    }//FillSelectListView ...

    /// <summary>
    /// Matching against server database names is ordinal and case-insensitive, so entries can be
    /// added in any letter case.
    /// </summary>
    private void FillTheDataBaseList() {
      this.dataBaseList = new List<string>();
      //Hier hinzufügen für die Suche nach Datenbankversionsnummern
      this.dataBaseList.Add("ULProstheticsConfig");
      this.dataBaseList.Add("ULProstheticsQA");
      this.dataBaseList.Add("LLProstheticsConfig");
      this.dataBaseList.Add("LLProstheticsQA");
    }//FillTheDataBaseList

    /// <summary>
    /// Reads info for the startup folder first, then for every editor DLL listed by
    /// applicationContents. Only files that exist are included, and paths differing only in case
    /// count once. All editor paths go to Info.GetInfo in a single call, and both results are
    /// parsed by AppendToAssemblyInfoList.
    /// </summary>
    private ArrayList GetAssemblyInformation() {
      // AssemblyInformations ...
  		ArrayList assemblyInfoList = new ArrayList();
  		MELTAZA.ELNOREN.Tools.Info info = new MELTAZA.ELNOREN.Tools.Info(); 
  		string filePath = Application.StartupPath;
  		string infoString = info.GetInfo(filePath);
  		assemblyInfoList = SystemInfoForm.AppendToAssemblyInfoList(assemblyInfoList, infoString);

      if (this.applicationContents != null) {
        ArrayList editorDLLList = new ArrayList(); // without duplicates
        foreach (IEditorDefinition item in this.applicationContents.EditorDefinitionsSortedByID) {
          if (System.IO.File.Exists(item.EditorDLL.FullPath)) {
            if (!SystemInfoForm.ListContains(editorDLLList, item.EditorDLL.FullPath)) {
              editorDLLList.Add(item.EditorDLL.FullPath);
            }
          }
        }// foreach IEditorDefinition item ...
        if (editorDLLList.Count > 0) {
          infoString = info.GetInfo(editorDLLList);
          assemblyInfoList = SystemInfoForm.AppendToAssemblyInfoList(assemblyInfoList, infoString);
        }
      }// if (this.applicationContents != null) ...

      return assemblyInfoList;
    }//GetAssemblyInformation
    #region static methods!
    /// <summary>
    /// Parses records separated by '#' with fields separated by '|'. Example:
    /// "C:\A\x.dll|1.0#C:\A\y.dll|2.1" adds two rows: ItemText "x.dll", SubItemText "1.0", Note
    /// "C:\A\x.dll", and likewise for y. Records without a '|' are skipped and fields after the
    /// second are ignored. The given list is modified and returned.
    /// </summary>
    private static ArrayList AppendToAssemblyInfoList(ArrayList assemblyInfoList, string infoString) {
	    SystemInfo assemblyInfo = null;
  		if (infoString.Length > 0) {
  			foreach (string part in infoString.Split('#')) {
  				string[] partInfo = part.Split('|');
          if (partInfo.Length > 1) {
    				assemblyInfo = new SystemInfo();
    				assemblyInfo.ItemText    = Path.GetFileName(partInfo[0]);
    				assemblyInfo.SubItemText = partInfo[1];
    				assemblyInfo.Note        = partInfo[0];
    				assemblyInfoList.Add(assemblyInfo);
          }
  			}
      }
      return assemblyInfoList;
    }

    /// <summary>
    /// Static because it reads only process-wide values; its labels are fixed strings and are not
    /// translated.
    /// </summary>
    private static ArrayList GetEnvironmentInformation() {
      ArrayList envInfoList   = new ArrayList();
      // Environment Infos
      SystemInfo envInfo      = new SystemInfo();
      envInfo.ItemText        = "Version CLR";
      envInfo.SubItemText     = Environment.Version.ToString();
      envInfoList.Add(envInfo);

      envInfo = new SystemInfo();
      envInfo.ItemText        = "OSVersion";
      envInfo.SubItemText     = Environment.OSVersion.ToString();
      envInfoList.Add(envInfo);

      envInfo = new SystemInfo();
      envInfo.ItemText        = "OSFullName";
      envInfo.SubItemText     = BD4ImportVB.OSInfo.SystemInfo();
      envInfoList.Add(envInfo);
      return envInfoList;
    }

    /// <summary>
    /// Linear ordinal, case-insensitive search used to keep editor DLL paths unique.
    /// </summary>
    private static bool ListContains(ArrayList confirmedEditorDlls, string dllName) {
      bool found = false;
      foreach (string item in confirmedEditorDlls) {
        if (String.Compare(item, dllName, StringComparison.OrdinalIgnoreCase) == 0) {
          found = true;
          break;
        }
      }
      return found;
    }//ListContains

    /// <summary>
    /// Ordinal, case-insensitive equality used for the adapter's DbType check.
    /// </summary>
    private static bool StrEq(string s1, string s2) {
      bool found = false;
      if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0) {
        found = true;
      }
      return found;      
    }

    #endregion
    /// <summary>
    /// Only runs when dsdl is set and its adapter opens. Each DBVersionInfo entry is a string array
    /// whose first two elements become ItemText, e.g. {"Schema","5"} gives "Schema: 5", leaving
    /// SubItemText empty. SQL Server adapters then add DBConfig rows from SqlServerInfo.
    /// </summary>
    private ArrayList GetDatabaseInformation() {

      ArrayList dbInformationList = new ArrayList();
      SystemInfo dbInfo    = null;

      if (this.dsdl != null) {
        if (this.dsdl.DataAdapter.Open()) {
          ArrayList tmp1  = this.dsdl.DBVersionInfo();
          foreach (string[] item in tmp1) {
            dbInfo          = new SystemInfo();
            dbInfo.ItemText = item[0] + ": " + item[1];
            dbInformationList.Add (dbInfo);
          }

          OBDA obda = this.dsdl.DataAdapter as OBDA;

          // DbType is compared without regard to case, so "SQL" and "sql" both take this path.
          if (StrEq(obda.DbType, "sql")) {
            SqlServerInfo(dbInformationList, dbInfo);
          }
        }
      }// if this.dsdl != null ...
      return dbInformationList;
    }

    /// <summary>
    /// Four rows with translated labels; the network row shows a translated yes or no instead of
    /// the raw boolean.
    /// </summary>
    private ArrayList GetSystemInformation() {
      ArrayList systemInfoList = new ArrayList();
      // System Hardware information
      SystemInfo systemInfo    = new SystemInfo();
      systemInfo.ItemText      = GetTranslation(17012,"Computername");
      systemInfo.SubItemText   = SystemInformation.ComputerName;
      systemInfoList.Add(systemInfo);

      systemInfo = new SystemInfo();
      systemInfo.ItemText      = GetTranslation(17013,"Connected to Network");
      if (SystemInformation.Network) {
        systemInfo.SubItemText = GetTranslation(10015,"yes");
      }
      else {
        systemInfo.SubItemText = GetTranslation(10016,"no");
      }
      systemInfoList.Add(systemInfo);

      systemInfo = new SystemInfo();
      systemInfo.ItemText      = GetTranslation(17014, "DomainName");
      systemInfo.SubItemText   = SystemInformation.UserDomainName;
      systemInfoList.Add(systemInfo);

      systemInfo = new SystemInfo();
      systemInfo.ItemText      = GetTranslation(17015, "UserName");
      systemInfo.SubItemText   = SystemInformation.UserName;
      systemInfoList.Add(systemInfo);
      return systemInfoList;
    }//GetSystemInformation
    /// <summary>
    /// Without a translation object the default text is returned unchanged. Otherwise a translation
    /// starting with '?' gets the default appended, e.g. "?abc" becomes "?abc - Computername", so
    /// the label stays readable.
    /// </summary>
    private string GetTranslation (long textID, string defaultString) {
      string translation = defaultString;
      if (this.obTranslation != null) {
        translation         = obTranslation.GetTranslation(textID);

        if (string.Compare(translation.Substring(0,1),"?",StringComparison.OrdinalIgnoreCase) == 0) {
          translation = translation + " - " + defaultString;
        }
      }
      return translation;
    }
    /// <summary>
    /// Keeps the single category column as wide as the list whenever the list is resized, for
    /// instance by the splitter.
    /// </summary>
    private void listSelect_Resize(object sender, System.EventArgs e) {
      ColumnHeader header     = this.listSelect.Columns[0];
      header.Width            = this.listSelect.Width;
    }

    /// <summary>
    /// This event also fires when the selection is cleared; then only the cursor reset below runs.
    /// DoEvents lets the wait cursor appear before slow gathering such as database queries. The
    /// first info column's title is set to the chosen category's text before the rows are refilled.
    /// </summary>
    private void listSelect_SelectedIndexChanged(object sender, System.EventArgs e) {
		
      if (this.listSelect.SelectedItems.Count > 0) {
        this.Cursor = Cursors.WaitCursor;
        Application.DoEvents();

        object tag = this.listSelect.SelectedItems[0].Tag;
        if (tag != null) {
          SystemSelection infoSelection = (SystemSelection) tag;
          string selText = this.listSelect.SelectedItems[0].Text;
          ColumnHeader header = this.listInfo.Columns[0];
          header.Text = selText;

          switch (infoSelection) {
            case SystemSelection.SystemInformation:
              this.ShowSystemInformation(this.GetSystemInformation());
              break;
            case SystemSelection.OperationSystem:
              //Environment Info
              this.ShowSystemInformation(GetEnvironmentInformation());
              break;
            case SystemSelection.Database:
              this.ShowSystemInformation(this.GetDatabaseInformation());
              break;
            case SystemSelection.AssemblyInfo:
              this.ShowSystemInformation(this.GetAssemblyInformation());
              break;
            case SystemSelection.ApplicationInfo:
              this.ShowApplicationInformation();
              break;
            case SystemSelection.JobTpyeInfo:
              this.ShowInstalledJobTypes();
              break;
            default:
              break;
          }
        }//if (tag != null) ...
      }///if (this.listSelect.SelectedItems.Count > 0) ... 
      // Reset outside the if so the cursor is restored even when nothing is selected or the tag is
      // missing.
      this.Cursor = Cursors.Default;
    }//listSelect_SelectedIndexChanged
    /// <summary>
    /// Writes system, environment, database and assembly rows as "ItemText SubItemText", trimmed,
    /// with no section headers, no Note and no application entries. The chosen file is overwritten
    /// and written with Encoding.Default. Every section is gathered again here.
    /// </summary>
    private void menuItem2_Click(object sender, System.EventArgs e) {
      SaveFileDialog diag = new SaveFileDialog();
      diag.AddExtension = true;
      diag.DefaultExt = "txt";
      diag.Filter = "Systeminfo *.txt|*.txt";
      if (diag.ShowDialog(this) == DialogResult.OK) {
        StreamWriter sw = new StreamWriter(diag.FileName, false, Encoding.Default);

        ArrayList systemInformation;
        systemInformation = this.GetSystemInformation();
        foreach (SystemInfo item in systemInformation) {
          string textLine = item.ItemText + " " + item.SubItemText;
          sw.WriteLine(textLine.Trim());
        }

        systemInformation = GetEnvironmentInformation();
        foreach (SystemInfo item in systemInformation) {
          string textLine = item.ItemText + " " + item.SubItemText;
          sw.WriteLine(textLine.Trim());
        }

        systemInformation = this.GetDatabaseInformation();
        foreach (SystemInfo item in systemInformation) {
          string textLine = item.ItemText + " " + item.SubItemText;
          sw.WriteLine(textLine.Trim());
        }

        systemInformation = this.GetAssemblyInformation();
        foreach (SystemInfo item in systemInformation) {
          string textLine = item.ItemText + " " + item.SubItemText;
          sw.WriteLine(textLine.Trim());
        }
        sw.Close();
      }// if (diag.ShowDialog(this) == DialogResult.OK) ...
    }//private void menuItem2_Click(object sender, System.EventArgs e) ...

    /// <summary>
    /// Fills the view with one ToString line per IAboutPlugin entry, in the order of the caller's
    /// collection.
    /// </summary>
    private void ShowApplicationInformation() {
      this.listInfo.Items.Clear();
      
      if (this.appInfo != null) {
        for (int i = 0; i < this.appInfo.Count; i++) {
          MELTAZA.ELNOREN.Tools.IAboutPlugin info = this.appInfo[i] as MELTAZA.ELNOREN.Tools.IAboutPlugin; 
          if (info!= null) {
            listInfo.Items.Add(info.ToString());
          }
        }// foreach string appInfo...
      }//if (this.appInfo != null) ...
      
    }//ShowApplicationInformation

    /// <summary>
    /// Lists each editor as "EditorID (EditorVersion)", skipping definitions with a null or empty
    /// ID.
    /// </summary>
    private void ShowInstalledJobTypes() {
  	  listInfo.Items.Clear();
      if (this.applicationContents != null) {
        IList<IEditorDefinition> editorDefinitions = this.applicationContents.EditorDefinitionsSortedByID;
        if (editorDefinitions != null) {
          string line;
          foreach (IEditorDefinition item in editorDefinitions) {
            if (!string.IsNullOrEmpty(item.EditorID)) {
              line = item.EditorID + " (" + item.EditorVersion + ")";
              listInfo.Items.Add(line);
            }
          }//foreach ...
        }// if (editorDefinitions != null) ...
      }// if (this.applicationContents != null) ...
    }// private void ShowInstalledJobTypes () ...

    /// <summary>
    /// A subitem is added only when its text is non-empty. A row with an empty SubItemText but a
    /// Note therefore shows the Note in the second column, not the third.
    /// </summary>
    private void ShowSystemInformation(ArrayList infoList) {
		listInfo.Items.Clear();
		ListViewItem lvi;

      foreach (SystemInfo info in infoList) {
        lvi = listInfo.Items.Add (info.ItemText);
        if (info.SubItemText.Length > 0) {
          lvi.SubItems.Add (info.SubItemText);
        }
        if (info.Note.Length > 0) {
          lvi.SubItems.Add(info.Note);
        }
      }//foreach ....
    }//ShowSystemInformation(...

    /// <summary>
    /// First lists every database on the server through an adapter given dbSource and empty strings
    /// for the other three arguments. Then, for each server database whose name matches a
    /// dataBaseList entry, it opens a new adapter with that name and the stored credentials. It
    /// adds one row per DBConfig row, built as "name: column2 (column3)". The dbInf argument is
    /// only reused as a scratch variable.
    /// </summary>
    private void SqlServerInfo (ArrayList dbInfoList, SystemInfo dbInf) {
      ArrayList allDatabases = null;
      string dbSource        = this.dsdl.DataAdapter.DbSource;
      string userName        = this.dsdl.DataAdapter.UserName;
      string passWord        = this.dsdl.DataAdapter.PassWord;
      using (OBDA oda = new OBDA()) {
        oda.InitObDataAdapter("sql", dbSource, "", "", "");
        allDatabases = oda.ListAllDatabaseOfServer();
      }
      foreach (string db in allDatabases) {

        foreach (string dbForSearch in this.dataBaseList) {
          if (String.Compare(db, dbForSearch, StringComparison.OrdinalIgnoreCase) == 0) {
            using (OBDA oda = new OBDA()) {
              oda.InitObDataAdapter("sql", dbSource, dbForSearch, userName, passWord);
              if (oda.Open()) {
                SqlCommand getDBConfig    = new SqlCommand();
                getDBConfig.CommandType   = System.Data.CommandType.Text;
                // Columns are read by position (indexes 2 and 3) below, so the DBConfig column
                // order matters.
                getDBConfig.CommandText   = @"select * from DBConfig";
                DataTable tmp             = oda.QueryDT(getDBConfig, true);
                if (tmp != null && tmp.Rows.Count > 0) {
                  foreach (DataRow row in tmp.Rows) {
                    dbInf = new SystemInfo();
                    dbInf.ItemText = dbForSearch + ": " + row[2].ToString() + 
                                     " (" + row[3].ToString() + ")";
                    dbInfoList.Add (dbInf);
                  }
                }// if (tmp != null) ...
              }// if oda.Open() ...
            }
          }//if string.Compare(...
        }//foreach string dbForSearch ...
      }//foreach string db in DataBase ...
    }

    /// <summary>
    /// Centring waits for the first activation, so the form's final size and owner are known by
    /// then.
    /// </summary>
    private void SystemInfoForm_Activated(object sender, System.EventArgs e) {
      if (!isActivated) {
        CenterOnScreen();
        isActivated   = true;
      }
    }
    /// <summary>
    /// The category list is filled before the captions are set. Text ID 17008 labels both the first
    /// category and the window title.
    /// </summary>
    private void TranslateUI() {
      FillSelectListView();
      this.buttonCopyToClipboard.Text  = GetTranslation(17007,"copy to clipboard");
      this.buttonClose.Text      = GetTranslation(17002,"OK");
      this.Text                  = GetTranslation(17008,"System information");
      this.menuItem1.Text        = GetTranslation(10100,"&File");
      this.menuItem2.Text        = GetTranslation(10121,"&Save");
    }//TranslateUI...
    #endregion

#region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.buttonCopyToClipboard = new System.Windows.Forms.Button();
      this.buttonClose = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.listInfo = new System.Windows.Forms.ListView();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.listSelect = new System.Windows.Forms.ListView();
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonCopyToClipboard
      // 
      this.buttonCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCopyToClipboard.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonCopyToClipboard.Location = new System.Drawing.Point(272, 322);
      this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
      this.buttonCopyToClipboard.Size = new System.Drawing.Size(152, 24);
      this.buttonCopyToClipboard.TabIndex = 1;
      this.buttonCopyToClipboard.Text = "Copy to Clipboard";
      this.buttonCopyToClipboard.Click += new System.EventHandler(this.buttonCopyToClipboard_Click);
      // 
      // buttonClose
      // 
      this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonClose.Location = new System.Drawing.Point(460, 322);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(152, 24);
      this.buttonClose.TabIndex = 2;
      this.buttonClose.Text = "Close";
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.Controls.Add(this.listInfo);
      this.panel1.Controls.Add(this.splitter1);
      this.panel1.Controls.Add(this.listSelect);
      this.panel1.Location = new System.Drawing.Point(5, 5);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(608, 304);
      this.panel1.TabIndex = 3;
      // 
      // listInfo
      // 
      this.listInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.listInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listInfo.Location = new System.Drawing.Point(102, 0);
      this.listInfo.Name = "listInfo";
      this.listInfo.Size = new System.Drawing.Size(506, 304);
      this.listInfo.TabIndex = 2;
      // 
      // splitter1
      // 
      this.splitter1.Location = new System.Drawing.Point(96, 0);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(6, 304);
      this.splitter1.TabIndex = 1;
      this.splitter1.TabStop = false;
      // 
      // listSelect
      // 
      this.listSelect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.listSelect.Dock = System.Windows.Forms.DockStyle.Left;
      this.listSelect.Location = new System.Drawing.Point(0, 0);
      this.listSelect.Name = "listSelect";
      this.listSelect.Size = new System.Drawing.Size(96, 304);
      this.listSelect.TabIndex = 0;
      this.listSelect.Resize += new System.EventHandler(this.listSelect_Resize);
      this.listSelect.SelectedIndexChanged += new System.EventHandler(this.listSelect_SelectedIndexChanged);
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 0;
      this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2});
      this.menuItem1.Text = "File";
      // 
      // menuItem2
      // 
      this.menuItem2.Index = 0;
      this.menuItem2.Text = "Daten speichern";
      this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
      // 
      // SystemInfoForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.buttonClose;
      this.ClientSize = new System.Drawing.Size(620, 356);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonCopyToClipboard);
      // Mono draws no main menu (File › Save) on a tool window: an ordinary sizable window.
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Menu = this.mainMenu1;
      this.Name = "SystemInfoForm";
      this.ShowInTaskbar = false;
      this.Text = "SystemInfoForm";
      this.Activated += new System.EventHandler(this.SystemInfoForm_Activated);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
#endregion
  }// public class SystemInfoForm ...
  /// <summary>
  /// One display row: ItemText feeds the first column, SubItemText the second and Note the third.
  /// All three start as empty strings, so the Length checks in ShowSystemInformation hold unless a
  /// caller assigns null.
  /// </summary>
  public class SystemInfo {
    private string itemText;
    private string subItemText;
    private string note;

    public SystemInfo () {
      this.itemText = string.Empty;
      this.subItemText = string.Empty;
      this.note = string.Empty;
    }
    #region Eigenschaften
    public string  Note {
      get {
        return this.note;
      }
      set {
        this.note = value;
      }
    }

    public string  ItemText {
      get {
        return this.itemText;
      }
      set {
        this.itemText = value;
      }
    }

    public string  SubItemText {
      get {
        return this.subItemText;
      }
      set {
        this.subItemText = value;
      }
    }
    #endregion
  }// public class SystemInfo ...

}
