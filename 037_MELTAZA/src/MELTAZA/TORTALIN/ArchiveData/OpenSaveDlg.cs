/*
 * Implements a dialog that opens or saves archived EMG recordings: a list of stored items, a file
 * name box and a preview view inherited from EMGDlgForm. The mode is fixed at construction by
 * ArchiveType, and it decides which controls are enabled, which captions are shown and whether
 * selecting an item loads data. All storage access goes through three events: OnQueryPackages
 * fills the list through AddListItem, OnPrompForDelete decides whether a delete goes ahead, and
 * GetJobData returns the bytes for a selected name. Boost, electrode and amputation settings for
 * the loaded item are then pushed through static Elbow calls keyed by EmgView.Index. A nested Imex
 * class reads a .myo file and passes its sample block to a static import routine.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using MELTAZA.TORTALIN.EMG;
using Elbow=MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG;

namespace MELTAZA.TORTALIN.ArchiveData
{
    /// <summary>
    /// Called by RefreshFileList after the list has been cleared, with the name of the item to
    /// delete, or null for a plain reload; handlers are expected to repopulate the list through
    /// AddListItem.
    /// </summary>
    public delegate void QueryPackages(OpenSaveDlg dlg,string strIgnoreDelete);
    /// <summary>
    /// Invoked by the Delete button handler: true passes the selected name into the refresh as the
    /// item to delete, false only reloads the list.
    /// </summary>
    public delegate bool PrompForDelete();
    /// <summary>
    /// Returns the stored bytes for a name; when several handlers are combined, delegate invocation
    /// returns only the last handler's result, and a null result leaves the preview properties
    /// unchanged.
    /// </summary>
    public delegate byte[] GetJobData(OpenSaveDlg dlg,string fileName);

    public class OpenSaveDlg:EMGDlgForm{
        private System.ComponentModel.IContainer components;
        public static readonly string ArchiveClassName="ValvoVikEMG";
        /// <summary>
        /// Set once by the main constructor; ForSave and ForOpen both compare against it, so every
        /// mode-dependent branch follows this value.
        /// </summary>
        public ArchiveType m_ArchiveType;
        /// <summary>
        /// Assigned only by the three-argument constructor.
        /// </summary>
        protected byte _emgIndex;
        private ListViewColumnSorter lvwColumnSorter;
        private MyListView listFiles;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label labFileName;
        private bool m_bInfoEnabled=false;
        /// <summary>
        /// Rename limit used by the two-argument NameTooLong; as a byte, any limit stored here must
        /// lie between 0 and 255.
        /// </summary>
        private static byte _MaxNameLength=128;
        /// <summary>
        /// Backing field for the custom accessors, kept so RefreshFileList can test it for null and
        /// invoke it directly.
        /// </summary>
        private QueryPackages _queryPackages;
        public event QueryPackages OnQueryPackages
           {
            // Delegate.Combine appends the handler, so several subscribers run in the order they
            // subscribed.
            add {_queryPackages=(QueryPackages)Delegate.Combine(_queryPackages,value);}
            remove {_queryPackages=(QueryPackages)Delegate.Remove(_queryPackages,value);}
           }
        private PrompForDelete _prompForDelete;
        public event PrompForDelete OnPrompForDelete
           {
            add {_prompForDelete=(PrompForDelete)Delegate.Combine(_prompForDelete,value);}
            remove {_prompForDelete=(PrompForDelete)Delegate.Remove(_prompForDelete,value);}
           }
        private GetJobData _getJobData;
        public event GetJobData GetJobData
        {
            add {_getJobData=(GetJobData)Delegate.Combine(_getJobData,value);}
            remove {_getJobData=(GetJobData)Delegate.Remove(_getJobData,value);}
        }

        /// <summary>
        /// Null means no stored boost values; Boost1 and Boost2 fill slots 0 and 1, which the
        /// selection handler applies to channels 0 and 1.
        /// </summary>
        public double[ ] _Boost;
        private System.Windows.Forms.Button btDelete;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colDateTime;
        private System.Windows.Forms.Button btRename;

        /// <summary>
        /// The zoom argument is not used; this overload always builds a save-mode dialog.
        /// </summary>
        public  OpenSaveDlg(byte PCCode,int zoom):this(ArchiveType.ForSave,PCCode)
        {
        }

        /// <summary>
        /// Builds an open-mode dialog.
        /// </summary>
        public OpenSaveDlg(byte PCCode):this(ArchiveType.ForOpen,PCCode)
        {
        }

        /// <summary>
        /// Chains to the main constructor with a fixed PC code, then reads the current boost values
        /// for emgIndex and sets the view's boost state, which OnLoad later uses to fill the boost
        /// labels.
        /// </summary>
        public OpenSaveDlg(byte emgIndex,ArchiveType archiveType,BoostState bstState):this(archiveType,121)
        {
            GetCurrentBoostValue(emgIndex);
            this.EmgView.BoostState=bstState;
            _emgIndex=emgIndex;
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed (e);
        }

        protected override void OnCancel()
        {
            // Only in save mode is the list's view for EmgView.Index restored before the base
            // cancel runs.
            if (this.ForSave) {
                listFiles.RestoreView(EmgView.Index);
            }
            base.OnCancel();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad (e);
            // The boost labels are filled only at run time, never in the designer.
            if(!base.DesignMode) {
                BoostLevelsShowEx(this.EmgView.BoostState,_curBoost1,_curBoost2);
            }
            // With no items, a width of -2 sizes each column to its header, and the selection
            // handler is called with null arguments so the buttons are disabled. Otherwise -1
            // sizes Type and Date to their content and Name takes what is left: with a 488 px
            // list, 80 px type text and 100 px date text, Name gets 488-80-100-15=293.
            if(this.listFiles.Items.Count==0) {
                colName.Width=-2;
                colType.Width=-2;
                colDateTime.Width=-2;
                ListFilesItemSelectionChanged(this.listFiles,null);
            }else {
                colType.Width=-1;
                colDateTime.Width=-1;
                Graphics g=this.listFiles.CreateGraphics();
                colName.Width=this.listFiles.Width-this.GetColumnWidth(g,this.listFiles,1)-
                                                  this.GetColumnWidth(g,this.listFiles,2)-15;
                g.Dispose();
            }
            // Runs in both branches, after the columns have been sized.
            this.listFiles.LoadView(this.EmgView.Index);

        }


        /// <summary>
        /// Measures every item's text in the given column with the caller's Graphics and returns
        /// the widest value truncated to int; an empty list gives 0. Any exception, such as an item
        /// with too few subitems, is shown in a message box and also gives 0.
        /// </summary>
        private int GetColumnWidth(Graphics g,ListView lst,int column) {
            try {
                float maxWidth=0;
                foreach(ListViewItem item in lst.Items){
                    float tmp=g.MeasureString(item.SubItems[column].Text,item.SubItems[column].Font).Width;
                    if(tmp>maxWidth)
                        maxWidth=tmp;
                }
                return (int)maxWidth;

            }catch(Exception ex) {
                 MessageBox.Show(ex.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Main constructor; the order matters: controls must exist before the mode is stored, and
        /// the mode must be stored before Initialise and EmgView.Init read it. The sorter is
        /// attached here so column clicks can sort the list.
        /// </summary>
        public OpenSaveDlg(ArchiveType archiveType,byte PCCode):base(PCCode)
        {
            this.InitializeComponent();
            this.m_ArchiveType=archiveType;
            EmgView.ArchiveType=archiveType;
            Initialise();
            listFiles.AfterLabelEdit +=new LabelEditEventHandler(AfterLabelEdit);
            EmgView.Init(ForOpen);
            this.ShowInTaskbar=false;
            lvwColumnSorter=new ListViewColumnSorter();
            listFiles.ListViewItemSorter=lvwColumnSorter;
            this.m_bInfoEnabled=!ForOpen;
            lblBoostFactCh1.Enabled=false;
            lblBoostFactCh2.Enabled=false;
            // In save mode the name box comes first in tab order, and every edit re-evaluates the
            // Save button through OnChanged; in open mode the editing controls are disabled and
            // tab order starts at the list.
            if(ForSave) {
                txtFileName.TabIndex=0;
                txtFileName.TextChanged+=new EventHandler(OnTextChanged);
            }else {
                txtFileName.Enabled=false;
                leftAmputation.Enabled=false;
                RightAmputation.Enabled=false;
                txtCh1.Enabled=false;
                txtCh2.Enabled=false;
                listFiles.TabIndex=0;
                btOpenSave.TabIndex=1;
                btCancel.TabIndex=2;
                btDelete.TabIndex=3;
                btRename.TabIndex=4;
            }
            labFileName.Left=8;
            listFiles.Left=8;
            btRename.Font=OBStdFont;
            btDelete.Font=OBStdFont;
            // Marks the form as fully configured once every control above has been set up.
            this.m_bFormReady=true;
        }

        protected override void OnVisibleChanged(EventArgs e) {
            // Each time the form becomes visible, the preview is re-initialised for the mode and
            // the layout is recomputed from the current client size.
            if(this.Visible) {
                this.EmgView.Visible=true;
                this.EmgView.Initialise(this.m_ArchiveType);

                this.ResizeMe(this.ClientSize.Width,this.ClientSize.Height);
            }
            base.OnVisibleChanged (e);

        }

        protected override bool CancelClose {
            get { 
                // In save mode closing is blocked while the typed name exactly matches an existing
                // item, checked case-sensitively and without a message.
                if(ForSave && NameExist(listFiles.Items,txtFileName.Text,false)>=0)
                    return true;
                return base.CancelClose;
            }
        }

        protected override byte  PreviewMode {
            get { 
                // Save mode reports 1 and open mode 2; the base class interprets the value.
                return ForSave?(byte)1:(byte)2;
            }
        }
        
        private void OnTextChanged(object sender,EventArgs e) {
            OnChanged();
        }


        private bool m_bFirstPaint=true;
        public double[ ] m_fEle=new double[2];
        #region Sizing
        /// <summary>
        /// Lays out the form from the bottom up with 8 px gaps. With cy=664 and 27 px buttons,
        /// Cancel's top is 664-27-8=629 and Open/Save's is 629-27-8=594; the groups stack above
        /// those, and the list starts at the slider group or, when the slider is hidden, at the
        /// electrode group.
        /// </summary>
        protected override void ResizeMe(int cx,int cy) {
            base.ResizeMe (cx,cy);
            listFiles.Width=grpEleSetting.Left-24;
            btCancel.Left=btOpenSave.Left=cx-btCancel.Width-8;
            btCancel.Top=cy-btCancel.Height-8;
            btOpenSave.Top=btCancel.Top-btOpenSave.Height-8;
            grpBoostFactor.Top=btOpenSave.Top-grpAmputationSize.Height-8;
            if(grpBoostFactor.Visible==true)
                grpAmputationSize.Top=grpBoostFactor.Top-grpAmputationSize.Height-8;
            else
                grpAmputationSize.Top=grpBoostFactor.Top;
            grpEleSetting.Top=grpAmputationSize.Top-grpEleSetting.Height-8;
            grpSlider.Top=grpEleSetting.Top-grpSlider.Height-8;
            if(grpSlider.Visible==true)
                listFiles.Top=grpSlider.Top;
            else
                listFiles.Top=grpEleSetting.Top;

            // The label is measured before the text box is placed, because the box starts 8 px to
            // the right of it.
            labFileName.Width=Form_GetMinimumWith(labFileName.Text,labFileName.Font);
            txtFileName.Left=labFileName.Left+labFileName.Width+8;
            labFileName.Top=txtFileName.Top=cy-txtFileName.Height-8;
            // The list fills the space down to 8 px above the file name row.
            listFiles.Height=txtFileName.Top-listFiles.Top-8;
            txtFileName.Width=listFiles.Right-labFileName.Right-8;
            btDelete.Top=btCancel.Top;
            btRename.Top=btOpenSave.Top;
            // Delete and Rename share a column 24 px past the list's width, level with Cancel and
            // Open/Save.
            btRename.Left=btDelete.Left=listFiles.Width+24;
            // The preview spans the client width less 16 and ends 8 px above the list; ResizeMe
            // then lets the view lay out its own content.
            EmgView.ClientSize=new System.Drawing.Size(cx-16,listFiles.Top-EmgView.Top-8);
            EmgView.ResizeMe();
        }
        #endregion


        #region Implement OpenSaveDlg properties
        public override bool ForSave {
            get { return this.m_ArchiveType==ArchiveType.ForSave;}
        }

        public override bool ForOpen {
            get { return this.m_ArchiveType==ArchiveType.ForOpen;}
        }

        public string FileName {
            get { return this.txtFileName.Text;}
            set { this.txtFileName.Text=value;}
        }
        #endregion

        /// <summary>
        /// Only save mode touches the button here: Save needs a non-empty name and a nonzero
        /// m_bAmputation. In open mode the selection handler sets it instead.
        /// </summary>
        protected override void OnChanged()
        {
            if(this.ForSave ) {
                btOpenSave.Enabled=this.txtFileName.Text!="";
                if(m_bAmputation==0) //don't save
                    btOpenSave.Enabled=false;
            }
        }

        #region Layout Parameters
        /// <summary>
        /// Empty hooks that OnCreate calls once per mode, for derived dialogs to override.
        /// </summary>
        protected virtual void OnForOpenDlg() {
        }

        protected virtual void OnForSaveDlg() {
        }

        #endregion
        #region Translation Support

        protected override void TranslateText()
        {
            // Each caption is looked up by code, with the current text passed as the fallback.
            base.TranslateText ();
            if(this.ForOpen)
            {
                this.Text=TranslateItem(55116,this.Text);
                btOpenSave.Text=TranslateItem(55010,this.btOpenSave.Text);
            }else 
            {
                this.Text=TranslateItem(55114,this.Text);
                btOpenSave.Text=TranslateItem(55107,this.btOpenSave.Text);
            }

            labFileName.Text=TranslateItem(55154,this.labFileName.Text);
            btDelete.Text=TranslateItem(55109,btDelete.Text);
            btRename.Text=TranslateItem(55110,btRename.Text);
            listFiles.Columns[0].Text=TranslateItem(55155,listFiles.Columns[0].Text);
            listFiles.Columns[1].Text=TranslateItem(55156,listFiles.Columns[1].Text);
            listFiles.Columns[2].Text=TranslateItem(55157,listFiles.Columns[2].Text);
        }
        #endregion

        #region Handle Form events
        /// <summary>
        /// Both buttons start disabled until a selection or a typed name enables them. In open
        /// mode, selecting the first item raises ItemSelectionChanged, which loads that item; an
        /// empty list gets an empty buffer instead. TranslateText runs after the hard-coded English
        /// captions so that translations replace them.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate ();
            this.btOpenSave.Enabled=false;
            this.btDelete.Enabled=false;
            this.btRename.Enabled=false;
            RefreshFileList(null);
            if(this.ForOpen)
            {
                this.Text="Open Data";
                this.btOpenSave.Text="Open";
                this.OnForOpenDlg();
                if(listFiles.Items.Count>0) {
                    this.listFiles.Items[0].Selected=true;
                }else {
                    m_Data=GetEMGBuffer();
                }
            }else
            {
                this.grpSlider.Visible=false;
                this.btOpenSave.Text="Save";
                this.Text="Save Data";
                // The amputation boxes are editable only when m_bAmputation is 0, and in that same
                // case OnChanged keeps Save disabled.
                this.m_bAmpEnabled=m_bAmputation==0;
                this.leftAmputation.Enabled=this.m_bAmpEnabled;
                this.RightAmputation.Enabled=this.m_bAmpEnabled;
                m_Data=GetEMGBuffer();
                OnForSaveDlg();
            }
            TranslateText();
            txtCh1.Enabled=this.ForSave;
            txtCh2.Enabled=this.ForSave;
            txtFileName.Enabled=this.ForSave;

        }

        #endregion
        #region Management of columns

        /// <summary>
        /// tm is read as DateTime ticks and shown in the short general "g" format; values outside
        /// the tick range make the DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public void AddListItem(string strName,string strType,long tm) {
            ListViewItem item;
            item=new ListViewItem(new string[] {strName,strType,new DateTime(tm).ToString("g")},-1);
            this.listFiles.Items.AddRange(new ListViewItem[] {item});

        }
        private void RefreshFileList(string strDeleteName) {
            // The list is emptied first so the handler repopulates it from scratch; with no
            // handler attached the list stays empty.
            this.listFiles.Items.Clear();
            if(_queryPackages!=null) {
                _queryPackages(this,strDeleteName);
            }

        }

        public void OnDelete(string name) {
        }

        protected void OnDeleteEx(object sender,EventArgs e) {
            // The confirmation defaults to No (Button2); OnDelete(string) is called only for Yes
            // while an item is selected.
            DialogResult res=MessageBox.Show(TranslateItem(0,"DeleteConfirmation"),
                                             TranslateItem(0,"DeleteSignal"),
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Exclamation,
                                             MessageBoxDefaultButton.Button2);
            if(res==DialogResult.Yes && this.listFiles.SelectedItems.Count>0)
                OnDelete(this.listFiles.SelectedItems[0].Text);
        }

        /// <summary>
        /// Resets the form after a delete. In save mode the electrode values are restored from
        /// m_fEleSettting and editing is re-enabled; in open mode the preview data for the index is
        /// cleared, the fields are zeroed and the list is deselected. Both modes redraw the
        /// preview.
        /// </summary>
        private void ClearData() {
            if(this.ForSave) {
                this.LeftEle=m_fEleSettting[0];
                this.RightEle=m_fEleSettting[1];
                this.txtCh1.Enabled=true;
                this.txtCh2.Enabled=true;
                this.txtFileName.Enabled=true;
                if(m_bAmpEnabled) {
                    this.leftAmputation.Enabled  =true;
                    this.RightAmputation.Enabled =true;
                }
                this.txtFileName.Focus();
                

            }else {
                Elbow.ClearEMGData(EmgView.Index,m_Data);
                this.LeftEle=0;
                this.RightEle=0;
                txtFileName.Text="";
                this.leftAmputation.Checked=false;
                this.RightAmputation.Checked=false;
                listFiles.Unselect();
                                                                  
            }
            this.EmgView.RefreshEMG(1);

        }
        /// <summary>
        /// Delete button handler: the prompt is asked only when an item is selected, and the
        /// refresh then rebuilds the list. Any selection still present afterwards is removed, open
        /// mode clears the preview, and any exception is shown in a message box.
        /// </summary>
        private void OnDelete(object sender,EventArgs e) {
            try {
                if(listFiles.SelectedItems.Count>0)
                    if(_prompForDelete()) {
                        RefreshFileList(listFiles.SelectedItems[0].Text);
                    }else {
                        RefreshFileList(null);
                    }
                if(listFiles.SelectedItems.Count>0) {
                    listFiles.SelectedItems[0].Selected=false;
                    listFiles.SelectedItems[0].Remove();
                    listFiles.SelectedItems.Clear();
                }

                if(!ForSave )
                    ClearData();

                this.OnChanged();
            }catch(Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        #region sort for listFile
        /// <summary>
        /// Clicking the sorted column flips its direction; clicking another column makes it the
        /// sort column, ascending.
        /// </summary>
        private void ListFileColumnClick(object sender,ColumnClickEventArgs e) {
            // Determine if clicked column is already the column that is  
            // being sorted.  
            if ( e.Column == lvwColumnSorter.SortColumn ) {  
                // Reverse the current sort direction for this column.  
                if (lvwColumnSorter.Order == SortOrder.Ascending) {  
                    lvwColumnSorter.Order = SortOrder.Descending;  
                }
                else {  
                    lvwColumnSorter.Order = SortOrder.Ascending;  
                }  
            }
            else {  
                // Set the column number that is to be sorted; default to ascending.  
                lvwColumnSorter.SortColumn = e.Column;  
                lvwColumnSorter.Order = SortOrder.Ascending;  
            }  
            listFiles.Sort();
        }
        /// <summary>
        /// In either mode, Rename and Delete follow whether anything is selected. Only open mode
        /// loads data: the view is disabled while it updates, the previous item's view is stored,
        /// the new item's bytes are fetched, and its zoom, electrode, amputation and boost settings
        /// are applied before one redraw.
        /// </summary>
        private void ListFilesItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            btRename.Enabled=listFiles.SelectedItems.Count>0;
            btDelete.Enabled=listFiles.SelectedItems.Count>0;
            if(ForOpen)
            {
                EmgView.Enabled=false;
                btOpenSave.Enabled=listFiles.SelectedItems.Count>0;
                if(listFiles.SelectedItems.Count>0) {
                    btOpenSave.Enabled=listFiles.SelectedItems.Count>0;
                    FileName=listFiles.SelectedItems[0].SubItems[0].Text;
                    if(_getJobData!=null) {
                        if(this.m_Data!=null) {//save the prev one
                            listFiles.RestoreView(EmgView.Index);
                        }
                        // m_Data is replaced by the returned bytes; view properties are applied
                        // only when they are not null.
                        m_Data=_getJobData(this,FileName);

                        if(m_Data!=null) {
                            this.SetEMGProp(m_Data);
                            listFiles.LoadView(EmgView.Index);
                        }
                       
                            #region Boost Level Determination
                        // Zoom is taken from the view, and the view then gets the slider's value.
                        Zoom=EmgView.EMGZoom;
                        EmgView.SetViewProp((byte)this.EMGZoomSlider.Value);
                        GetEleSetting();
                        // GetEleSetting runs first; after this call m_fEle supplies the LeftEle
                        // and RightEle values set below.
                        Elbow.DLLArchiveEleSetting(EmgView.Index,1,m_fEle);


                        //amputation
                        Amputation=Elbow.DLLSetAmputationSide(EmgView.Index,255);
                        LeftEle=m_fEle[0];
                        RightEle=m_fEle[1];
                        //default value
                        if(this.BoostState==MELTAZA.TORTALIN.EMG.BoostState.Current) {
                            // Boost priority: the Current state uses the current channel boosts;
                            // with no stored _Boost, both channels are set to 1 and the state
                            // becomes Default; otherwise the stored values are used and the state
                            // becomes Saved.
                            this.grpBoostFactor.Text=TranslateItem(55250,"Boost (DynamicArm)");
                            Elbow.DLLSetEMGBoost(EmgView.Index,(byte)0,_curBoost1);
                            Elbow.DLLSetEMGBoost(EmgView.Index,(byte)1,_curBoost2);
                        }else if(_Boost==null) {
                            Elbow.DLLSetEMGBoost(EmgView.Index,(byte)0,1);
                            Elbow.DLLSetEMGBoost(EmgView.Index,(byte)1,1);
                            this.grpBoostFactor.Text=TranslateItem(55251,"Boost (default)");
                            EmgView.BoostState=MELTAZA.TORTALIN.EMG.BoostState.Default;
                        }else {
                            // With fewer than two stored values the channels keep their boosts,
                            // but the state is still marked Saved.
                            if(_Boost.Length>=2) {
                                Elbow.DLLSetEMGBoost(EmgView.Index,(byte)0,_Boost[0]);
                                Elbow.DLLSetEMGBoost(EmgView.Index,(byte)1,_Boost[1]);
                            }
                            this.grpBoostFactor.Text=TranslateItem(55252,"Boost (from job)");
                            EmgView.BoostState=MELTAZA.TORTALIN.EMG.BoostState.Saved;
                        }
                    }
                    string b1="";
                    string b2="";
                    // Runs whether or not a GetJobData handler exists; the results of the calls
                    // with -1 for each channel are formatted into b1 and b2 for the labels.
                    OnBoostLevelsDetermine(Elbow.DLLSetEMGBoost(EmgView.Index,(byte)0,-1),Elbow.DLLSetEMGBoost(EmgView.Index,(byte)1,-1),ref b1,ref b2);
                    this.lblBoostFactCh1.Text=b1;
                    this.lblBoostFactCh2.Text=b2;
                        #endregion
                    
                    OnChanged();
                    if(EMGZoomSlider!=null) {
                        EMGZoomSlider.Enabled=true;
                        EmgView.ScrlCtrl.Enabled=true;
                    }
                }else
                {
                    // With nothing selected, the view is stored, the data for the index is cleared
                    // and zoom and scrolling are disabled.
                    listFiles.RestoreView(EmgView.Index);
                    Elbow.ClearEMGData(EmgView.Index,null);
                    listFiles.Unselect();
                    if(EMGZoomSlider!=null) 
                    {
                        EMGZoomSlider.Enabled=false;
                        EmgView.ScrlCtrl.Enabled=false;
                    }
                }
                EmgView.Enabled=true;
                EmgView.RefreshEMG(1);
                
            }

        }

        private void OnRename(object sender,EventArgs e) {
            if(this.listFiles.SelectedItems.Count>0) {
                // Starts in-place editing of the first column; AfterLabelEdit decides whether the
                // new text is kept.
                this.listFiles.SelectedItems[0].BeginEdit();
            }
        }
        private void AfterLabelEdit(object sender,LabelEditEventArgs e) {
            try {
                if(this.listFiles.SelectedItems.Count>0) {
                    // e.Label is null when the user leaves the text unchanged or cancels, and
                    // OnRename rejects null, so the edit is cancelled. Exceptions are swallowed
                    // and leave the edit as it is.
                    e.CancelEdit=(!OnRename(listFiles.SelectedItems[0].Text,e.Label));
                }
            }catch(Exception) {
            }
        }

        /// <summary>
        /// Unlike the other overload, this one creates its own Graphics from the list and does not
        /// catch exceptions.
        /// </summary>
        private int  GetColumnWidth(ListView lst,int column) {
            Graphics g=lst.CreateGraphics();
            float maxWidth=0;
            foreach(ListViewItem item in lst.Items){
                float tmp=g.MeasureString(item.SubItems[column].Text,item.SubItems[column].Font).Width;
                if(tmp>maxWidth)
                    maxWidth=tmp;
            }
            return (int)maxWidth;
        }
        #endregion


        #region Rename garantee
        /// <summary>
        /// Rejects the new name when it is null, unchanged, empty, longer than _MaxNameLength or
        /// already listed, in that order; only the last two checks show a message. For example,
        /// renaming "A" to "A" fails silently, while a 129-character name shows the too-long
        /// warning before the base rename is reached.
        /// </summary>
        protected override bool OnRename(string oldname,string newname) {
            if(newname==null || oldname==null) 
                return false;
            if(oldname==newname) 
                return false;
            if(newname.Length==0)
                return false;
            if(NameTooLong(newname,true)) {
                return false;
            }
            if(NameExist(listFiles.Items,newname,true)>=0)
                return false;
            return base.OnRename (oldname,newname);
        }


        /// <summary>
        /// Returns true when the name exceeds nMax, optionally showing a warning with %NAMELEN%
        /// replaced by the limit, so a limit of 128 appears as "128".
        /// </summary>
        protected bool NameTooLong(string newname,int nMax,bool showInfo) {
            if(newname.Length>nMax) {
                if(showInfo)
                    MessageBox.Show(TranslateItem(55253,"FileNameTooLong").Replace("%NAMELEN%",nMax.ToString()),
                                    TranslateItem(55255,"FileNameTooLongCaption"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return true;
            }
            return false;
        }

        protected bool NameTooLong(string newname,bool showInfo) {
            return NameTooLong(newname,_MaxNameLength,showInfo);
        }

        /// <summary>
        /// Compares each item's first-column text by exact ordinal equality and returns the index
        /// of the first match, or -1 if none; the warning is shown only when showInfo is set.
        /// </summary>
        protected int NameExist(ListView.ListViewItemCollection items,string FileName,bool showInfo) {
            foreach(ListViewItem item in items) {
                if(item.Text ==FileName) {
                    if(showInfo) 
                        MessageBox.Show(TranslateItem(55254,"FileNameExists"),
                            TranslateItem(55256,"FileNameExistsCaption"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    return (int)items.IndexOf(item);
                }
            }
            return -1;            
        }

        #endregion

        /// <summary>
        /// A non-null value creates a two-slot array if needed and parses the value's string form
        /// with the current culture; null discards both slots, so Boost2 takes effect only after a
        /// non-null Boost1.
        /// </summary>
        public override object Boost1 {
            set { 
                if(value!=null) {
                    if(this._Boost==null)
                        this._Boost=new double[2];
                    this._Boost[0]=double.Parse(value.ToString());
                }else {
                    this._Boost=null;
                }
            }
        }
        public override object Boost2 {
            set { 
                // Ignored while _Boost is null.
                if(this._Boost!=null && value!=null)
                    this._Boost[1]=double.Parse(value.ToString());
            }
        }
        private void FileNameChanged(object sender, System.EventArgs e)
        {
            OnChanged();
        }

        private void OpenSaveDlg_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Runs once, on the first paint: primary screen height at most 768 gives Top 10, at
            // most 864 gives 40, at most 960 gives 100, and taller screens keep the current Top. A
            // 900 px screen, for example, gives 100; Left always comes from DlgPosLeft.
            if(m_bFirstPaint==true) {
                m_bFirstPaint=false;
                int h=SystemInformation.PrimaryMonitorSize.Height;
                if(h<=768) 
                    this.Top=10;
                else if(h<=864) 
                    this.Top=40;
                else if(h<=960) 
                    this.Top=100;
                this.Left=DlgPosLeft;
            }
            
        }



        #region Designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem item1 = new System.Windows.Forms.ListViewItem(new string[] {
            "File Name",
            "Type",
            "256"}, -1);
            this.listFiles = new MyListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colDateTime = new System.Windows.Forms.ColumnHeader();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.labFileName = new System.Windows.Forms.Label();
            this.btDelete = new System.Windows.Forms.Button();
            this.btRename = new System.Windows.Forms.Button();
            this.grpSlider.SuspendLayout();
            this.grpEleSetting.SuspendLayout();
            this.grpAmputationSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSlider
            // 
            this.grpSlider.Location = new System.Drawing.Point(633, 333);
            // 
            // grpEleSetting
            // 
            this.grpEleSetting.Location = new System.Drawing.Point(633, 413);
            // 
            // EmgView
            // 
            this.EmgView.Size = new System.Drawing.Size(854, 285);
            // 
            // grpAmputationSize
            // 
            this.grpAmputationSize.Location = new System.Drawing.Point(633, 480);
            // 
            // listFiles
            // 
            this.listFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colType,
            this.colDateTime});
            this.listFiles.FullRowSelect = true;
            this.listFiles.HideSelection = false;
            this.listFiles.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            item1});
            this.listFiles.LabelEdit = true;
            this.listFiles.Location = new System.Drawing.Point(16, 360);
            this.listFiles.MultiSelect = false;
            this.listFiles.Name = "listFiles";
            this.listFiles.Size = new System.Drawing.Size(488, 240);
            this.listFiles.TabIndex = 0;
            this.listFiles.UseCompatibleStateImageBehavior = false;
            this.listFiles.View = System.Windows.Forms.View.Details;
            this.listFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListFileColumnClick);
            this.listFiles.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ListFilesItemSelectionChanged);
            // 
            // colName
            // 
            this.colName.Text = "File Names";
            this.colName.Width = 214;
            // 
            // colType
            // 
            this.colType.Text = "Signal Type";
            this.colType.Width = 141;
            // 
            // colDateTime
            // 
            this.colDateTime.Text = "Modify Time";
            this.colDateTime.Width = 128;
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(152, 616);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(352, 20);
            this.txtFileName.TabIndex = 0;
            this.txtFileName.TextChanged += new System.EventHandler(this.FileNameChanged);
            // 
            // labFileName
            // 
            this.labFileName.ForeColor = System.Drawing.Color.Blue;
            this.labFileName.Location = new System.Drawing.Point(16, 616);
            this.labFileName.Name = "labFileName";
            this.labFileName.Size = new System.Drawing.Size(128, 16);
            this.labFileName.TabIndex = 9;
            this.labFileName.Text = "File Name";
            this.labFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btDelete
            // 
            this.btDelete.Location = new System.Drawing.Point(136, 328);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(112, 27);
            this.btDelete.TabIndex = 10;
            this.btDelete.Text = "Delete";
            this.btDelete.UseVisualStyleBackColor = true;
            this.btDelete.Click += new System.EventHandler(this.OnDelete);
            // 
            // btRename
            // 
            this.btRename.Location = new System.Drawing.Point(256, 328);
            this.btRename.Name = "btRename";
            this.btRename.Size = new System.Drawing.Size(112, 27);
            this.btRename.TabIndex = 11;
            this.btRename.Text = "Rename";
            this.btRename.UseVisualStyleBackColor = true;
            this.btRename.Click += new System.EventHandler(this.OnRename);
            // 
            // OpenSaveDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(870, 664);
            this.Controls.Add(this.btRename);
            this.Controls.Add(this.btDelete);
            this.Controls.Add(this.labFileName);
            this.Controls.Add(this.listFiles);
            this.Controls.Add(this.txtFileName);
            this.Name = "OpenSaveDlg";
            this.Text = "OpenSaveDlg";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OpenSaveDlg_Paint);
            this.Controls.SetChildIndex(this.txtFileName, 0);
            this.Controls.SetChildIndex(this.listFiles, 0);
            this.Controls.SetChildIndex(this.labFileName, 0);
            this.Controls.SetChildIndex(this.btDelete, 0);
            this.Controls.SetChildIndex(this.btRename, 0);
            this.Controls.SetChildIndex(this.btOpenSave, 0);
            this.Controls.SetChildIndex(this.grpAmputationSize, 0);
            this.Controls.SetChildIndex(this.btCancel, 0);
            this.Controls.SetChildIndex(this.EmgView, 0);
            this.Controls.SetChildIndex(this.labEMGView, 0);
            this.Controls.SetChildIndex(this.grpEleSetting, 0);
            this.Controls.SetChildIndex(this.grpSlider, 0);
            this.grpSlider.ResumeLayout(false);
            this.grpEleSetting.ResumeLayout(false);
            this.grpEleSetting.PerformLayout();
            this.grpAmputationSize.ResumeLayout(false);
            this.grpAmputationSize.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion


        #region Import from & Export to the Paula.myo dll
        /// <summary>
        /// Captures the view's data buffer and index at construction; Import writes into that
        /// buffer, so it should be created only after the view holds its data.
        /// </summary>
        public class Imex {
            private byte[ ] _emg;
            private Translate _translate;
            /// <summary>
            /// Supplies translations; with no subscriber, TranslateItem returns the key's text
            /// unchanged.
            /// </summary>
            public event Translate Translale
            {
                add {_translate=(Translate)Delegate.Combine(_translate,value);}
                remove {_translate=(Translate)Delegate.Remove(_translate,value);}
            }
            private byte _Index;
            public Imex(MELTAZA.TORTALIN.EMG.emgWindow emg) {
                _emg=emg.EMGData;
                _Index=emg.Index;
            }

            /// <summary>
            /// Returns false if the dialog cannot be created or the user does not confirm it.
            /// </summary>
            public bool Import() {
                FileDialog dlg=CreateImportDlg();
                if(dlg!=null && dlg.ShowDialog()==DialogResult.OK) {
                    return Import(dlg.FileName);
                }
                return false;
            }

            private bool Import(string fileName) {
                try {
                    // The file is opened read-only, and the using block closes it on every path,
                    // including the early returns.
                    using(BinaryReader imp=new BinaryReader(File.Open(fileName,FileMode.Open,FileAccess.Read))) {
                        byte[ ] buf=null;
                        char[ ] flags=new char[16];
                        imp.Read(flags,0,8);
                        // The file must begin with 'M', 'O', 'T' in its first three characters;
                        // otherwise the import stops and returns false.
                        if((flags[0])!= 'M') {TranslateItem(0,"NoPaulaFile");return false;}
                        if((flags[1])!= 'O') {TranslateItem(0,"NoPaulaFile");return false;}
                        if((flags[2])!= 'T') {TranslateItem(0,"NoPaulaFile");return false;}
                        // Three more characters, then 136 bytes and 888 bytes, are read and
                        // discarded; only the following 60000-byte block is kept.
                        imp.Read(flags,0,3);
                        buf=new byte[888];
                        imp.Read(buf,0,136);
                        imp.Read(buf,0,buf.Length);
                        buf=new byte[60000];
                        imp.Read(buf,0,buf.Length);
                        // Passes the block and the captured buffer, with their lengths, to the
                        // static import routine for this index.
                        EMGDlgForm.DLLImportFromPaula(this._Index,buf,buf.Length,this._emg,this._emg.Length);
                        return true;
                    }
                }catch(Exception) {
                    // Any failure while opening or reading the file gives false.
                    return false;
                }
                
            }

            /// <summary>
            /// Builds an open dialog filtered to *.myo files and starting at c:\; any exception
            /// while setting it up gives null.
            /// </summary>
            private System.Windows.Forms.FileDialog CreateImportDlg() {
                try {
                    System.Windows.Forms.FileDialog dlg=new System.Windows.Forms.OpenFileDialog();
                    dlg.DefaultExt="Myo";
                    dlg.Filter="MyoTest files (*.myo)|*.myo";
                    dlg.InitialDirectory="c:\\" ;
                    dlg.ShowHelp=false;
                    dlg.Title=TranslateItem(55246,"Import From");
                    dlg.FileOk+=new System.ComponentModel.CancelEventHandler(ImportDialog_FileOk);
                    return dlg;
                }catch(Exception) {
                }
                return null;
            }

            private void ImportDialog_FileOk(object sender,CancelEventArgs e) {
            }

            /// <summary>
            /// Mirrors the import dialog but uses a SaveFileDialog.
            /// </summary>
            private System.Windows.Forms.FileDialog CreateExportDlg() {
                try {
                    System.Windows.Forms.FileDialog dlg=new System.Windows.Forms.SaveFileDialog();
                    dlg.DefaultExt="Myo";
                    dlg.Filter="MyoTest files (*.myo)|*.myo";
                    dlg.InitialDirectory="c:\\" ;
                    dlg.ShowHelp=false;
                    dlg.Title=TranslateItem(0,"Export To");
                    dlg.FileOk+=new System.ComponentModel.CancelEventHandler(ExportDialog_FileOk);
                    return dlg;
                }catch(Exception) {
                }
                return null;
            }

            private string TranslateItem(int code,object key) {
                if(_translate!=null)
                    return _translate(code,key);
                return key.ToString();
            }
            private void ExportDialog_FileOk(object sender,CancelEventArgs e) {
            }
        }
        #endregion
    }
}
