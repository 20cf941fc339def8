/*
 * Implements the shared base for a set of tab editors that drive one connected device through a
 * native wrapper (m_oElb). Each tab is a WinForms control, but most state is static and shared by
 * all tabs: the connection and dump flags, the wizard dialog, the offline data, the ini files, the
 * pinned buffers, the timers and the Bluetooth adapter driver. Messages numbered 257 reach
 * WndProc, which splits wParam into a sub-code (the high word) and a payload and dispatches to the
 * connection, progress, wizard, EMG and settings handlers. Tabs also notify each other by sending
 * that same message to all opened editors, so many helpers here only pack a sub-code and let
 * WndProc on each tab do the work. The constructor registers the tab in a shared editor list,
 * HandleCreated creates the native part and runs the first-instance setup once, and a one-second
 * timer watches that dump data keeps arriving or polls the battery while idle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using MELTAZA.ELNOREN.Forms.Controls;
using ValvoVik;
using MELTAZA.Vienna.OBComLib;
using MELTAZA.Vienna.ElbSftCommon;

namespace MELTAZA.ELNOREN.Editors{
    /// <summary>
    /// Summary description for EdElbBASE.
    /// </summary>
    [LoadableEditor(true)]
    public class EdElbBASE : MELTAZA.TORTALIN.ValvoVik.Editors.ElbowEditor,
                             ValvoVik.IBeMoTranslation,
                             MELTAZA.Vienna.OBComLib.IOBBA,
                             IOfflineData
    {

        #region ###EVENTS#####################################################################

        /// <summary>
        /// Stays true until the first tab's HandleCreated runs the one-time logon, user-data and
        /// buffer setup. HandleDestroyMe sets it to the result of DllWrapper.Clean(), and WndProc
        /// sub-code 818 sets it back to true, so that setup can run again on the next handle
        /// creation.
        /// </summary>
        private static bool m_bFirstInstance = true;
        public delegate void OnCreation(object sender, EventArgs e);
        /// <summary>
        /// Raised at the end of EdElbBASE_HandleCreated, after the native part is created and the
        /// ini files are read, but before the EMG struct and the tab-specific setup run.
        /// </summary>
        public event OnCreation MyOnCreationEvent; 

        /// <summary>
        /// Raised through OnCalibrationModeChanged when WndProc receives sub-code 830, just before
        /// the wizard is popped at step 3.
        /// </summary>
        public event MELTAZA.Vienna.ElbSftCommon.CalibModeChanged CalibrationModeChanged;
        private void OnCalibrationModeChanged(EventArgs e) {
            if (CalibrationModeChanged != null) CalibrationModeChanged(this, e);
        }
        #endregion

        #region ###CONSTS#####################################################################
        /// <summary>
        /// Tab codes kept in m_nTabCode. The value 0 also serves as "no tab open" in
        /// m_nTabCurrentlyOpened, and the shared editor list holds at most one editor per code.
        /// </summary>
        public const int OB_ELB_ED_UNKNOWNTAB = 0;
        public const int OB_ELB_ED_MYOTEST = 1;
        public const int OB_ELB_ED_CALIBRATION = 2;
        public const int OB_ELB_ED_SELECTION = 3;
        public const int OB_ELB_ED_SETUP = 4;
        public const int OB_ELB_ED_CUSTOMIZING = 5;

        /// <summary>
        /// Wizard position used for every step except the centred attention steps 9 to 12 in
        /// WizardDlgPop.
        /// </summary>
        public const int STATICWIZARD_LEFT = 16;
        public const int STATICWIZARD_TOP = 48;
    
        public const int ID_MAINTABBTN1_MTE = 241;
        public const int ID_MAINTABBTN2_CAL = 242;
        public const int ID_MAINTABBTN3_SEL = 243;
        public const int ID_MAINTABBTN4_SET = 244;
        public const int ID_MAINTABBTN5_CUS = 245;

        public const int OB_WNDCTRL_CUSTEMG = 1;
        public const int OB_WNDCTRL_CUSTEMGONOFF = 3;
        public const int OB_WNDCTRL_CUSTEMGSAVE = 7;
        public const int OB_WNDCTRL_CUSTEMGLOAD = 8;

        public const int OB_WNDCTRL_SUPEMG = 2;
        public const int OB_WNDCTRL_SUPEMGONOFF = 4;

        public const int OB_WNDCTRL_MTEEMG = 5;
        public const int OB_WNDCTRL_MTEEMGONOFF = 6;

        public const int OB_WNDCTRL_WIZARD = 7;

        /// <summary>
        /// Distinct single-bit values that can be OR-ed together; 0 means that no flag is set.
        /// </summary>
        public const int PROGSETSTATE_SAVED = 0x00;
        public const int PROGSETSTATE_NONAME = 0x01;
        public const int PROGSETSTATE_NOFAVORIT = 0x02;
        public const int PROGSETSTATE_DIFFER = 0x04;

        /// <summary>
        /// SHAREDBUFFERSIZE sizes m_byaBUFFER, which HandleCreated passes to the native side
        /// through EMGBufferSet; EMGBUFFERSIZE sizes m_byaEMG. CreateCommBuffer pins both arrays.
        /// </summary>
        public const int SHAREDBUFFERSIZE = 2000;
        public const int EMGBUFFERSIZE    = 30000;

        /// <summary>
        /// WndProc returns at once when the whole wParam equals this value, before any sub-code is
        /// examined.
        /// </summary>
        public const int OB_ELB_CMD_MAINTAB_SELECT = 33100;
        #endregion

        #region #####FIELDS#################################################################

        /// <summary>
        /// True from HandleCreated until HandleDestroyed; translation refreshes for the native part
        /// run only while it is set.
        /// </summary>
        private bool _bValidWindow = false;
        private static int m_nGValue = 0;
        public int m_nTabCode = 0;
        public bool m_bTranslationReady = false;
        private int m_nTabBtnTranslationCode = 0;
        
        /// <summary>
        /// Shared across all tabs: the tab code of the tab that last received BecomeActive, and 0
        /// once a tab goes inactive or its handle is destroyed.
        /// </summary>
        public static int m_nTabCurrentlyOpened = 0;

        public static string m_strEMGbtnText = "";
        public static string m_strProgSaveTMEM = "";

        /// <summary>
        /// Shared ini-file content. CreateIniFileReader creates it once, guarded by
        /// m_bIniFilesCreated, and RefreshIniFiles and ProgramFromElbow_Check re-read it.
        /// </summary>
        public static MELTAZA.ELNOREN.Editors.ElbIniFiles m_oIniFiles = null;
        private static bool m_bIniFilesCreated = false;

        public ValvoVik.WRalneRex m_oElb = null;
        private bool m_bTabActivated = false;

        /// <summary>
        /// Pinned arrays whose addresses the native side uses. WndProc sub-codes 35 and 37 read
        /// dump blocks from m_byaBUFFER. The GCHandles keep both arrays fixed in memory until
        /// HandleDestroyMe frees them.
        /// </summary>
        protected static byte[] m_byaBUFFER = null;
        protected static byte[] m_byaEMG = null;
        private static System.Runtime.InteropServices.GCHandle gcHandle1;
        private static System.Runtime.InteropServices.GCHandle gcHandleEMGinternal;
        private static bool m_bBuffersAvailable = false;

        /// <summary>
        /// One idle-check timer shared by all tabs. Every instance attaches a Tick handler, but
        /// m_nTimerTabCode records the tab that created the timer, and only that tab's handler
        /// acts.
        /// </summary>
        private static System.Windows.Forms.Timer m_oTimer = null;
        private static int m_nTimerTabCode = -1;
        /// <summary>
        /// The shared wizard-delay timer. m_bTmrWizardDelayRequested is set when the user stops a
        /// running connection attempt from the wizard. When the Bluetooth driver later reports
        /// AdapterError, DeviceError, LastStage or None, this timer re-opens the wizard after one
        /// second.
        /// </summary>
        private static System.Windows.Forms.Timer m_oTmrWzrdDelay = null;
        private static int m_nTmrWzrdDelayTabCode = -1;
        private static bool m_bTmrWizardDelayRequested = false;

        /// <summary>
        /// Working rectangle for the wizard's position and size; WizardDlgPop rewrites it on every
        /// call before applying it to the dialog.
        /// </summary>
        private System.Drawing.Rectangle m_oWizardRect = new Rectangle(250, 100, 300, 200);
        /// <summary>
        /// True while an EMG save or load (sub-codes 815 and 816) has closed the wizard;
        /// WizardDlgPop ignores every call in the meantime.
        /// </summary>
        private static bool m_bWizardSuspend = false;

        private static bool m_bTestValue = false;
        /// <summary>
        /// Set by OnIdleCheckFailed so that a lost connection is handled only once. It is cleared
        /// by OnIdle_Start and by the wizard's bottom button in the connection step, and it selects
        /// the "connection lost" text in that step.
        /// </summary>
        private static bool m_bConnectionJustLost = false;

        /// <summary>
        /// Progress dialog shared by all tabs. DlgProgressOpen and DlgProgressSaveProgramOPEN
        /// create it; the two close methods dispose it and set it to null.
        /// IniProgramButtonStatesGet skips its TMEM update while the dialog exists.
        /// </summary>
        public static ValvoVik.DlgElbCmnProgress m_DlgCmnProgress = null;
        private bool m_bDlgCmnProgressInitialized = false;
        private bool m_bDlgCmnProgressStartedTMEM = false;


        public bool m_bEMG = false;

        /// <summary>
        /// Current wizard opacity, used only while m_bWzrdDlgOpacity is set. Each signal block
        /// lowers it by 0.01 until it reaches the minimum. With the constructor's values of 1.0 and
        /// 0.6, about 40 blocks fade the wizard down, and starting a signal dump resets it to 1.0.
        /// </summary>
        private static double m_dWizardOpacity = 0.0;
        private static double m_dWizardOpacityMin = 0.0;
        public bool m_bWzrdDlgOpacity = false;
        /// <summary>
        /// While true, the timer tick does nothing. It is set around synchronous device operations
        /// so that their silence is not taken for a lost connection.
        /// </summary>
        private static bool m_bSuspendOnIdleCheck = false;
        /// <summary>
        /// Sum of the byte counts of the dump blocks received since the last tick. A tick in dump
        /// or calibration mode that finds 0 here treats the connection as lost.
        /// </summary>
        public static uint m_unOnIdleDumpBlockCnt = 0;

        /// <summary>
        /// The single wizard dialog shared by all tabs; null while no wizard is shown.
        /// </summary>
        private static ValvoVik.LorvorixWizardDlg m_oWizardDlg = null;

        private static eMteWzrdState m_eMteWzrdState = eMteWzrdState.eMwsConnection;
        private static eSelWzrdState m_eSelWzrdState = eSelWzrdState.eSwsSignalAndCoCo;
        private static eSetWzrdState m_eSetWzrdState = eSetWzrdState.eSpwsELEopt;

        /// <summary>
        /// Step code of the open wizard; WizardDlgPush resets it to 0 when the dialog closes.
        /// </summary>
        private static int m_nWizardCurrStepCode = 0;

        /// <summary>
        /// Re-entry guard for IniProgramButtonStatesGet, which can be called again while its
        /// synchronous device query is still running.
        /// </summary>
        private static bool m_bBlockProgramState = false;

        public System.Windows.Forms.ToolTip m_oTT;

        /// <summary>
        /// Offline settings shared by all tabs; the constructor of the MyoTest tab, or of the first
        /// tab built, creates it.
        /// </summary>
        private static OfflineData m_oOffDat = null;

        private static string m_strUserName = "";
        private static string m_strUdCompany = "";
        private static string m_strUdAttention = "";
        private static int m_nSecurityLevel = 0;

        /// <summary>
        /// Geometry of the device selection dialog. Only the MyoTest tab reads or saves it, through
        /// sub-codes 880 and 881.
        /// </summary>
        private static int m_nDynArmSelectionDlgPosX = 0;
        private static int m_nDynArmSelectionDlgPosY = 0;
        private static int m_nDynArmSelectionDlgWidth = 0;
        private static int m_nDynArmSelectionDlgHeight= 0;
        /// <summary>
        /// Whether the connection wizard should try the last Bluetooth device again.
        /// LastDevice_Read loads it from the "LastBluetoothDevice_Try" machine setting.
        /// </summary>
        private static bool m_bOBBAlastDeviceUse = true;

        /// <summary>
        /// One adapter driver shared by all tabs, created by the first instance. Every instance
        /// subscribes to its ConnectionStateChanged event.
        /// </summary>
        private static MELTAZA.Vienna.OBComLib.OBBAdriver m_oOBBAdriver = null;
        /// <summary>
        /// Last connection state seen from the adapter driver; the handler ignores notifications
        /// that repeat this state.
        /// </summary>
        private static MELTAZA.Vienna.OBComLib.ConnectionState m_eOBBAConnState = MELTAZA.Vienna.OBComLib.ConnectionState.Unknown;
        private static string m_strOBBAlastDeviceName = "";
        private static string m_strOBBAlastDeviceAddress = "";
        private static int m_snBTstateCounter = 0;
        /// <summary>
        /// Set by OBBAConnectionStop and cleared by OBBA_StopPortComm. While it is set, the
        /// wizard's connection step disables its bottom button.
        /// </summary>
        private static bool m_bCurrentlyOBBAshutdown = false;
        private static string m_strOBBAprogress = "";
        /// <summary>
        /// Wizard text saved by WizardDlgPush while Bluetooth mode is on. WizardDlgPop copies it
        /// into the next new dialog, so search progress survives a tab switch, and then clears it.
        /// </summary>
        private static string m_strWzrdTextBody4otherTab = "";

        /// <summary>
        /// True only during the OnWizardDlgOpened call made for the ribbon calibration step;
        /// derived tabs read it through SuppressPaintOfDerivedClass.
        /// </summary>
        private bool m_bSuppressPaintOfDerivedClass = false;

        private static int m_gICnt = 0;
        public string m_strName = "";
        public string m_strTabBtnCaption = "";

        public string m_strProgramSelected = "";
        public string m_strProgramLastSelected = "";
        public string m_strProgramSelectedNone = "";
        public string m_strModified = "";
        public string m_strSavingUD2Elbow = "";
        public string m_strSavingProgramSettings2Elbow = "";
        public string m_strSaveProgramTitle = "";
        public string m_strLogChangeTitle = "";

        private string m_strDlgProgressPortOpening;
        private string m_strDlgProgressElbFoundAtPort;
        private string m_strDlgProgressDownloadingData;
        private string m_strDlgProgressCaption;
        private string m_strDlgProgressOpeningPorts;
        private string m_strDlgProgressBtnCancel;
        private string m_strCommFailedAtCmd;
        private string m_strCommErrCaption;
        private string m_strDlgProgressInspectingElbAtPort;
        private string m_strObbaConn_55217;
        private string m_strObbaConn_55218;
        private string m_strObbaConn_55219;
        private string m_strObbaConn_55220;
        private string m_strObbaConn_55221;
        private string m_strObbaConn_55222;
        private string m_strObbaConn_55223;
        private string m_strObbaConn_55224;
        private string m_strObbaConn_55225;
        private string m_strObbaConn_55226;
        private string m_strObbaConn_55227;
        private string m_strObbaConn_55228;
        private string m_strObbaConn_55229;
        private string m_strObbaConn_55230;

        /// <summary>
        /// Static thresholds as percentages, drawn as the HIGH and ON lines of the EMG window. The
        /// defaults are 90 and 25; after a connection they become the device's raw values divided
        /// by 2.55.
        /// </summary>
        private static byte m_byStaticThresholdHIGH = 90;
        private static byte m_byStaticThresholdON = 25;

        /// <summary>
        /// Hidden form created once in OnLoad; its ShutdownMessage event triggers
        /// frmDummy_ShutdownMessage.
        /// </summary>
        private static   frmDummyForm4Listening frmDummy = null;

        private System.Windows.Forms.ContextMenuStrip mnuStripEditor;
        private System.ComponentModel.IContainer components;
        
        OBMenuStripItem fileToolStripMenuItem;
        OBMenuStripItem importExportToolStripMenuItem;
        OBMenuStripItem importMyosignalsToolStripMenuItem;

        /// <summary>
        /// Connection indicator that a derived tab provides through ConnProgCtrl.
        /// ConProgrCtrl_StateSet updates the indicator of every tab together.
        /// </summary>
        private MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl _oConnProgCtrl;

        /// <summary>
        /// Standard wizard width, returned by WizardGetDlgWidth and used by OnDrawEx for the wizard
        /// button.
        /// </summary>
        public int m_nWizardStdWidth = 200;

        public int m_nWizardStdLeft = 16;

        public int m_nOffsetBattCtrl_Left = -30;

        public System.Drawing.Size m_oSize = new Size(new Point(30, 40));



        #endregion

        #region #####INIT#################################################################

		/// <summary>
		/// Each tab passes its tab code, name, caption translation code and whether it shows an EMG
		/// window. The shared statics are reset or created here, so tabs share one connection and
		/// one wizard.
		/// </summary>
		public EdElbBASE(int nTabCode, string strName, string strTabBtnCaption, int nTabBtnTranslationCode, bool bEMG) : base(bEMG)
		{

            m_nTabBtnTranslationCode = nTabBtnTranslationCode;

            m_nTabCode = nTabCode;
            m_strName = strName;

            // The MyoTest tab, or the first tab built without it (refused by its password or
            // licence check), creates the shared editor list and the shared offline data that
            // every other tab relies on.
            if (nTabCode == OB_ELB_ED_MYOTEST || m_oEditors == null) {
                // A fresh list replaces any earlier one, so re-creating the MyoTest tab drops
                // registrations left from an earlier set of tabs.
                m_oEditors = new ElbSftEditors();
                // m_nTabCode is already set, which matters because LastDevice_Read loads the
                // stored device only on the MyoTest tab.
                LastDevice_Read();
                if (m_oOffDat != null) {
                    m_oOffDat = null;
                }
                m_oOffDat = new MELTAZA.ELNOREN.Editors.OfflineData(this);
            }

            // A second tab with the same code is not added; EditorByTabCodeAdd returns -1 instead.
            EditorByTabCodeAdd(m_nTabCode, this);

            m_oWizardRect = new Rectangle(250, 100, 300, 200);
            m_bWizardSuspend = false;
            m_bBlockProgramState = false;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Every new tab clears the shared user name and security level; GetLogonData fills
            // them again only on the first handle creation.
            m_strUserName = "";
            m_nSecurityLevel = 0;

            this.Text = strName;
            m_eMteWzrdState = eMteWzrdState.eMwsConnection;
            m_eSelWzrdState = eSelWzrdState.eSwsSignalAndCoCo;
            m_eSetWzrdState = eSetWzrdState.eSpwsELEopt;
            m_dWizardOpacity = 1.0;
            m_dWizardOpacityMin = 0.6;
            m_nWizardCurrStepCode = 0;
            m_oWizardDlg = null;
            
            m_bEMG = bEMG;
            
            // The threshold lines start at the same 90 and 25 percent as the static defaults,
            // until a connection reads the device's own values.
            if (m_bEMG == true) {
                emgWindow1.Visible = true;
                emgWindow1.SetRedBoost(1.0);
                emgWindow1.SetBlueBoost(1.0);
                emgWindow1.SetHITH(90, Color_HI);
                emgWindow1.SetOnTH(25, Color_ON);
            }
            
			m_strEMGbtnText="";
			m_strProgSaveTMEM="";
           
            if (strName.Length <= 0) {
                strName = "ValvoVik Tab " + m_gICnt.ToString();
            }


            if (strTabBtnCaption.Length <= 0) {
                strTabBtnCaption = "Tab" + m_gICnt.ToString();
            }
            // Each tab has its own native wrapper, bound to its tab code and to this control.
            m_oElb = new ValvoVik.WRalneRex(m_nTabCode, this);

            this.HandleCreated += new EventHandler(EdElbBASE_HandleCreated);
            this.HandleDestroyed += new EventHandler(EdElbBASE_HandleDestroyed);
            // Created only by the first tab. That tab's code is recorded so that only its Tick
            // handler does any work.
            if (m_oTimer == null) {
                m_oTimer = new System.Windows.Forms.Timer();
                m_nTimerTabCode = m_nTabCode;
            }
            if (m_oTmrWzrdDelay == null) {
                m_oTmrWzrdDelay = new System.Windows.Forms.Timer();
                m_nTmrWzrdDelayTabCode = m_nTabCode;
            }
            // Every instance subscribes; EdElbBASE_HandleDestroyed removes these handlers again.
            m_oTimer.Tick += new EventHandler(m_oTimer_Tick);
            m_oTmrWzrdDelay.Tick += new EventHandler(m_oTmrWzrdDelay_Tick);

            // Used by SetToolTip4BatteryState for the battery control: 800 ms until it shows, 5 s
            // visible, shown even when the form is inactive.
            m_oTT = new ToolTip();
            m_oTT.AutoPopDelay = 5000;
            m_oTT.InitialDelay = 800;
            m_oTT.ReshowDelay = 500;
            m_oTT.ShowAlways = true;

            if (m_oOBBAdriver == null) {
                m_oOBBAdriver = new MELTAZA.Vienna.OBComLib.OBBAdriver(this);
            }
            // Each tab's handler receives every state change of the shared driver, and each
            // handler keeps its own m_eOBBAConnState check.
            m_oOBBAdriver.ConnectionStateChanged += new MELTAZA.Vienna.OBComLib.ConnectionStateChangedEventHandler(m_oOBBAdriver_ConnectionStateChanged);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // base.OnHandleDestroyed raises HandleDestroyed, so this reset runs before
            // EdElbBASE_HandleDestroyed.
            m_nTabCurrentlyOpened = 0; //CAUTION: MUST ALWAYS BE DONE HERE!!!!!
            base.OnHandleDestroyed(e);
        }

        public int TabCodeCurrentTab{
            get{
                return m_nTabCurrentlyOpened;
            }
        }



        private void m_oTmrWzrdDelay_Tick(object sender, EventArgs e) {
            // One-shot: it re-opens the wizard at the step that was open when the delay was
            // requested, with originator 400, then stops the timer and clears the request flag.
            this.WizardDlgPop(m_nWizardCurrStepCode, 400);
            m_oTmrWzrdDelay.Stop();
            m_bTmrWizardDelayRequested = false;
        }

        protected override void Dispose(bool disposing)
        {
            // DisposeEx runs first, so the editor leaves the shared list before the control is
            // torn down.
            DisposeEx();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Removes this tab from the shared list. When the last tab is gone the list is set to
        /// null, so the next tab constructed creates a new list and new offline data. The MyoTest
        /// tab also disables the EMG save button.
        /// </summary>
        public void DisposeEx() 
        {
            if( m_nTabCode == EdElbBASE.OB_ELB_ED_MYOTEST 
             && m_oElb != null) {
                m_oElb.BtnEMGsaveEnable = false;
            }
            mnuStripEditor=null;
            if (m_oEditors != null) {
                m_oEditors.m_aData.Remove(this);
                if (m_oEditors.Count == 0) {
                    m_oEditors = null;
                }
            }
        }

        private static ElbSftEditors m_oEditors = null;
        public ElbSftEditors Editors{
            get{
                return m_oEditors;
            }
        }

        /// <summary>
        /// Linear scan by tab code. It returns -1 for a duplicate code, otherwise whatever
        /// m_aData.Add returns. Reset is called before each foreach over the shared list.
        /// </summary>
        public int EditorByTabCodeAdd(int nTabCode, EdElbBASE oEditorNew) {
            m_oEditors.Reset();
            foreach (EdElbBASE oEd in this.Editors) {
                if (oEd != null) {
                    if (oEd.m_nTabCode == nTabCode) {
                        return -1;
                    }
                }
            }
            return m_oEditors.m_aData.Add(oEditorNew);
        }
        /// <summary>
        /// Returns the registered editor with that tab code, or null when none is registered.
        /// </summary>
        public EdElbBASE EditorByTabCodeGet(int nTabCode) {
            m_oEditors.Reset();
            foreach (EdElbBASE oEd in this.Editors) {
                if (oEd != null) {
                    if (oEd.m_nTabCode == nTabCode) {
                        return oEd;
                    }
                }
            }
            return null;
        }

        

        public bool TestValue{
            get{
                return m_bTestValue;
            }
            set{
                m_bTestValue = value;
           }
        }

        /// <summary>
        /// Writes to the native log only while the native logging state is on.
        /// </summary>
        public void Log(string strMsg) {
            bool bLogging = m_oElb.LogStateGet;
            if (bLogging) {
                m_oElb.Log(strMsg);
            }

        }
        public bool LogEnabled {
            get {
                return m_oElb.LogStateGet;
            }
        }



        public MELTAZA.ELNOREN.Data.IDataAccessible MyDataBlobEx {
            get {
                return base.MyDataBlob;
            }
        }


        /// <summary>
        /// Works only while connected; when disconnected it returns false and leaves oSettings
        /// untouched. It fills the settings from the native side, copies the current program name
        /// and standard-program flag only when the name is non-empty, and stores the Bluetooth name
        /// that the adapter driver currently uses.
        /// </summary>
        public bool TransferUIvalues2OfflineData(ref DynamicArmSettings oSettings) {
            if (this.Connected) {
                oSettings.Initialize();
                m_oElb.OfflineDataGet(ref oSettings._sOffDat);
                eProgDescription oProgDescr = new eProgDescription(false);
                m_oElb.IniProgramGetCurrent(ref oProgDescr.nZbProgInd, ref oProgDescr.strProgName, ref oProgDescr.bIsStdProgr, ref oProgDescr.nStdProgNo, ref oProgDescr.bDiffer, oProgDescr.byLoggingCode);

                if (oProgDescr.strProgName.Length > 0) {
                    oSettings._sOffDat._strInternalProgramName = oProgDescr.strProgName;
                    oSettings._sOffDat._bStandardProgram = oProgDescr.bIsStdProgr;
                    if (oProgDescr.bIsStdProgr){
                        oSettings._sOffDat._nStdProgramNo = oProgDescr.nStdProgNo;
                    }
                }
                oSettings._sOffDat._strBluetoothID = m_oOBBAdriver.PortSettings.BluetoothName;
                return true;
            }
            return false;
        }

        
        /// <summary>
        /// Pushes the shared offline settings to the native side and refreshes the program name on
        /// every tab; it always returns true.
        /// </summary>
        public bool TransferOfflineData2UIvalues(MELTAZA.ELNOREN.Editors.DynamicArmSettings oSettings) {
            OfflineDataSet(m_oOffDat.Settings._sOffDat, true);
            return true;
        }


        /// <summary>
        /// Hands the shared offline settings and their stored Bluetooth ID to the native part. It
        /// then refreshes the program-name display on every registered tab, or only on this one,
        /// and finally shows the connection indicator as disconnected.
        /// </summary>
        public void OfflineDataSet( ValvoVik.sSettings sOffDat, bool bDo4AllTabs) {
            m_oElb.OfflineDataSet(m_oOffDat.Settings._sOffDat, m_oOffDat.Settings._sOffDat._strBluetoothID);
            if(bDo4AllTabs){
                m_oEditors.Reset();
                foreach(EdElbBASE oEd in this.Editors) {
                    oEd.OfflineDataProgramNameDisplay();
                }
            }else{
                OfflineDataProgramNameDisplay();
            }
            ConProgrCtrl_StateSet(MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsDisconnected);

        }
        
        /// <summary>
        /// Hook for derived tabs; they call the label overload below with their own labels.
        /// </summary>
        public virtual void OfflineDataProgramNameDisplay(){
        }
        

        /// <summary>
        /// Clears both labels. Only while the native wrapper exists and is not connected does it
        /// show the last-selected caption and a program name: the translated standard-program name
        /// for a standard program, the stored internal name otherwise, and the "none selected" text
        /// when that name is empty.
        /// </summary>
        public void OfflineDataProgramNameDisplay(ref Label oLabelCaption, ref Label oLabelProgName) {
            if (oLabelCaption == null || oLabelProgName == null) {
                return;
            }
            oLabelCaption.Text = "";
            oLabelProgName.Text = "";
            oLabelProgName.Font = MELTAZA.Vienna.ElbSftCommon.OBCI.OBStdFont;

            if (m_oElb != null && m_oElb.Connected() == false) {
                oLabelCaption.Text = m_strProgramLastSelected;
                string strProgramName = "";
                if (m_oOffDat.Settings._sOffDat._bStandardProgram) {
                    strProgramName = StandardProgramNameGet(m_oOffDat.Settings._sOffDat._nStdProgramNo);
                }else{
                    strProgramName = m_oOffDat.Settings._sOffDat._strInternalProgramName;
                } 
                if(strProgramName.Length > 0) {
                    oLabelProgName.Text = strProgramName;
                } else {
                    oLabelProgName.Text = m_strProgramSelectedNone;
                }
                oLabelCaption.Font= oLabelProgName.Font=MELTAZA.Vienna.ElbSftCommon.OBCI.OBStdFont;
            }
            
        }
        
        bool _bOfflineDataLoaded = false;
        /// <summary>
        /// Only the MyoTest tab loads the offline data from the data blob, and it does so before
        /// the base initialisation completes.
        /// </summary>
        public override bool CompleteJobInitialisation()
        {
            if(this.m_nTabCode == EdElbBASE.OB_ELB_ED_MYOTEST){
                OfflineDataLOADfromDB();
            }
            return base.CompleteJobInitialisation();
        }
        public void OfflineDataLOADfromDB(){
            // Records whether the load succeeded.
            _bOfflineDataLoaded = m_oOffDat.OfflineData_LoadFromDataBlob();
        }

        
        
        public void OfflineDataSAVEtoDB() {
            m_oOffDat.OfflineData_SaveToDataBlob();
        }

        /// <summary>
        /// Fixed layout values for the program-name labels of the derived tabs.
        /// </summary>
        public int ProgramLabelTop {
            get {
                return 14;
            }
        }
        public int ProgramLabelHeigth {
            get {
                return 16;
            }
        }
        public int ProgramLabelLeft {
            get {
                return 350;
            }
        }

        /// <summary>
        /// Runs each second, but only in the tab that owns the shared timer. In dump or calibration
        /// mode it checks that dump data arrived: the first tick after a start or a suspend is
        /// skipped, and a tick that finds m_unOnIdleDumpBlockCnt at 0 handles a lost connection;
        /// the counter is then reset for the next second. Outside those modes it sends an
        /// asynchronous battery command, whose reply arrives as sub-code 840.
        /// </summary>
        private void m_oTimer_Tick(object sender, EventArgs e) {
            if( m_bSuspendOnIdleCheck == true ) {
                return;
            }


            if (m_nTimerTabCode == this.m_nTabCode) {
                
                if (m_bDumpMode == true || m_bCalibrationMode == true) {
                    if (m_bDumpModeJustStarted == true) {
                        m_bDumpModeJustStarted = false;
                        return; // at first time in an OFF mode after going INTO that mode not yet really finished.
                    }
                    if (m_unOnIdleDumpBlockCnt == 0) {
                        OnIdleCheckFailed();
                    } 
                    m_unOnIdleDumpBlockCnt = 0;
                } else {
                    m_oElb.BatteryPercentage_GetAsyncAliveCmd();
                }
            }
        }
        
        /// <summary>
        /// Clears the "just lost" flag so that a later failure is handled again, and starts the
        /// one-second check.
        /// </summary>
        private void OnIdle_Start(){
            m_bConnectionJustLost = false;
            if (m_oTimer != null) {
                m_oTimer.Interval = 1000;
                m_oTimer.Start();
                m_oElb.Log("OnIdle: started timer");
            }
        }
        private void OnIdle_Stop() {
            if (m_oTimer != null) {
                m_oTimer.Stop();
                m_oElb.Log("OnIdle: stopped timer");
            }
        }
        /// <summary>
        /// Shared connection flags. Only WndProc's connection sub-codes, the property setters and
        /// the shutdown paths change them.
        /// </summary>
        private static bool m_bConnected = false;
        private static bool m_bConnecting = false;
        private static bool m_bDumpMode = false;
        private static bool m_bCalibrationMode = false;
        private static bool m_bDumpModeJustStarted = false;
        public bool Connected{ 
            get{
                return m_bConnected;
            }
        }
        /// <summary>
        /// The setter acts only on a real change: true runs _ConnectionEstablished, false runs
        /// _ConnectionSuspended.
        /// </summary>
        private bool ConnectedEx {
            get {
                return m_bConnected;
            }
            set {
                if (m_bConnected != value) {
                    m_bConnected = value;
                    if (m_bConnected) {
                        _ConnectionEstablished();
                    } else {
                        _ConnectionSuspended();
                    }
                }
            }
        }
        private bool ConnectingEx {
            get {
                return m_bConnecting;
            }
            set {
                // The connection indicator of every tab is updated only when the value changes.
                // Setting false shows eCsDisconnected, even when the connection has just succeeded.
                if(m_bConnecting != value){ //set only if state changes!
                    m_bConnecting = value;
                    ConProgrCtrl_StateSet(m_bConnecting == true ? MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsWorking : MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsDisconnected);
                }
            }
        }
        /// <summary>
        /// Builds one tooltip and applies it, with the given state, to the indicator of every tab
        /// that has one. When connected, the tooltip names the current Bluetooth device; when
        /// disconnected with offline data, it names the last stored Bluetooth ID; otherwise it is
        /// empty.
        /// </summary>
        private void ConProgrCtrl_StateSet(MELTAZA.Vienna.ElbSftCommon.eConnectionState eConnState) {
            string strConnProgToolTip = "";
            if (Connected == true) {
                strConnProgToolTip = translate(55243).Replace("%BTID%", m_oOBBAdriver.PortSettings.BluetoothName);
            } else if (m_oOffDat.OfflineDataAvailable == true) {
                strConnProgToolTip = translate(55258).Replace("%LASTBTID%", m_oOffDat._oSettings._sOffDat._strBluetoothID);
            }
            m_oEditors.Reset();
            foreach (EdElbBASE oEd in this.Editors) {
                if (oEd._oConnProgCtrl != null) {
                    oEd._oConnProgCtrl.ConnectionState = eConnState;               
                    oEd._oConnProgCtrl.ToolTipText = strConnProgToolTip;
                }
            }
        }

        /// <summary>
        /// Derived tabs must override this. The base version shows an error box and returns
        /// IntPtr.Zero, which EdElbBASE_HandleCreated would pass to m_oElb.Create.
        /// </summary>
        public virtual IntPtr HWND{
			get{
                System.Windows.Forms.MessageBox.Show("Error at EdElbBase.cs: The HWND must be overwritten by " + this.m_strName, "Internal Error at ValvoVik Editor");
                return IntPtr.Zero;
			}
		}

		public virtual bool DumpData{
			get{
				return false;
			}
		}

        private void EdElbBASE_Move(System.Object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Bytes 4 to 7 of a block hold its byte count, least significant byte first. For example,
        /// 0x10, 0x02, 0x00, 0x00 gives 0x210, which is 528 and is added to the idle counter before
        /// the four bytes are zeroed.
        /// </summary>
        public virtual void FetchSignalDumpData(byte[] byaBuffer){
            int nByteCount = (byaBuffer[7] << 24) | (byaBuffer[6]<<16) | (byaBuffer[5]<<8) | (byaBuffer[4]);
            
            m_unOnIdleDumpBlockCnt += (uint) nByteCount;
            for(int n=4; n < 8; n++){//>start<overwrite the byte count. The slave actually sends 8 bytes for this command...
                byaBuffer[n] = 0;    //....the last 4 bytes are to be ignored...
            }	
		}
        /// <summary>
        /// Reads the same byte-count layout as FetchSignalDumpData and adds it to the same idle
        /// counter, so motion dumps also keep the idle check satisfied.
        /// </summary>
        public virtual void FetchMotionDumpData(byte[] byaBuffer){
            int nByteCount = (byaBuffer[7] << 24) | (byaBuffer[6]<<16) | (byaBuffer[5]<<8) | (byaBuffer[4]);

            m_unOnIdleDumpBlockCnt += (uint) nByteCount;
            for(int n=4; n < 8; n++){//>start<overwrite the byte count. The slave actually sends 8 bytes for this command...
                byaBuffer[n] = 0;    //....the last 4 bytes are to be ignored...
            }	
		}
		
        public override string MyDisplayName{
			get{
				return this.m_strTabBtnCaption;
			}
		}
		public override string MyName{
			get{
				return this.m_strName;
			}
		}
		
        public ElbIniFiles IniFiles{
			get{
				return m_oIniFiles;
			}
		}


        /// <summary>
        /// Creates the native part with the derived tab's HWND; a non-zero result is shown as an
        /// error box, and the tab is then not marked as activated. The first instance then reads
        /// the logon data, passes the user data to the native part and creates the pinned buffers.
        /// Every tab then makes sure the ini reader exists and raises MyOnCreationEvent. The
        /// MyoTest tab checks for older custom programs, the Customizing tab lays out its
        /// indicator, and any tab applies the offline data if it is available.
        /// </summary>
        public virtual void EdElbBASE_HandleCreated(object sender, System.EventArgs e)
        {
            _bValidWindow = true;

            base.AutoScaleMode = AutoScaleMode.None;

            int nRv = 0;
            nRv = m_oElb.Create(this.HWND);
            if (nRv == 0) {
                m_bTabActivated = true;
            } else {
                System.Windows.Forms.MessageBox.Show(m_oElb.GetErrorString(nRv), "Elb4DS.dll returned error");
            }

            if (m_bFirstInstance) {
                GetLogonData();
                m_oElb.UserData_Set(m_strUserName, m_strUdAttention, m_strUdCompany);                    
                m_bFirstInstance = false;
                CreateCommBuffer();	
                m_oElb.EMGBufferSet(m_byaBUFFER, SHAREDBUFFERSIZE);
            }

            CreateIniFileReader();
            if (MyOnCreationEvent != null) {
                MyOnCreationEvent(this, new EventArgs());
            }


            if (this.IsEMGAvailable) {
                OnSetEMGStruct();
            }
            if (this.IsEMGAvailable) {
                OnSetEMGStruct();
                if (Connected) {
                    emgWindow1.Visible = true;
                }
                emgWindow1.Visible = true;
            }
            if (m_nTabCode == OB_ELB_ED_MYOTEST) {
                Try2ConvertCustProgs();
            } else if (m_nTabCode == OB_ELB_ED_CUSTOMIZING) {
                ResizeEdElbBASE(m_nTabCode, ClientRectangle.Width, ClientRectangle.Height);
            }
            if (m_oOffDat.OfflineDataAvailable) {
                OfflineDataSet(m_oOffDat.Settings._sOffDat, false);
            }
        }


        /// <summary>
        /// Starts at security level 0. With a data blob present, it decrypts the stored user name
        /// and password and has the password library rate them. Only a result from 0 to 15 is
        /// accepted and logged; anything else, including the -1 used when no user name is stored,
        /// resets the level to 0 and shows the error box.
        /// </summary>
        public virtual void GetLogonData(){
            m_strUserName = "";
            m_nSecurityLevel = 0;
            m_oElb.SecurityLevelSet((byte)m_nSecurityLevel);

            MELTAZA.ELNOREN.Data.IDataAccessible oDataBlob = this.MyDataBlob;
            if (oDataBlob != null) {

                MELTAZA.ELNOREN.Tools.Crypto oCrypto = new MELTAZA.ELNOREN.Tools.Crypto();


                string strUsrNameEncrypted = (string)oDataBlob.GetStateValue("uName", "");
                m_strUserName = oCrypto.DecryptPwd(strUsrNameEncrypted);
                string strUsrPassEncrypted = (string)oDataBlob.GetStateValue("uPass", "");
                string strUsrPass = oCrypto.DecryptPwd(strUsrPassEncrypted);
                object oUsrSecLvlVal = oDataBlob.GetStateValue("uLevel", "");
                if (oUsrSecLvlVal.ToString().Length > 0) {
                    int nUsrSecLvl = (int)oDataBlob.GetStateValue("uLevel", "");
                }

                if (m_strUserName.Length > 0) {
                    string strFullFilename = Path.Combine(Application.StartupPath, "obdlib.dll");
                    ValvoVik.OBDLibWrap oOBDLibWrap = new OBDLibWrap(strFullFilename);
                    m_nSecurityLevel = oOBDLibWrap.CheckPassword(string.Empty, "AELB", m_strUserName, strUsrPass);
                    oOBDLibWrap.Dispose();
                } else {
                    m_nSecurityLevel = -1;
                }

                if (m_nSecurityLevel >= 0 && m_nSecurityLevel <= 15) {
                    m_oElb.SecurityLevelSet((byte)m_nSecurityLevel);
                    string strLogMsg = "  Password Security Level (range 0-to-15): " + m_nSecurityLevel.ToString();
                    m_oElb.Log(strLogMsg);
                    return;
                } else {
                    //an invalid result must throw this error message box. The consequencs is, that all fingers will be set to offline compatibility level!!
                    m_nSecurityLevel = 0;
                    m_oElb.SecurityLevelSet((byte)0);
                    string strLogMsg = "Invaid DataStation startup for ValvoVik 1.2. Missing result of user name and password check. Please contact Contoso software support for solving this problem.";
                    MessageBox.Show(strLogMsg, "Internal Error", MessageBoxButtons.OK);
                }
            }
        }
        /// <summary>
        /// Runs once per machine: when the "CustomProgsOvertakenSinceVer_1.6" machine setting is
        /// empty, it asks the native part to take over older custom programs, re-reads the ini
        /// files when programs were taken over, and stores the current DateTimeString under that
        /// key so that later starts skip the check.
        /// </summary>
        private void Try2ConvertCustProgs() {    
            Log("");  
            Log("Checking wether there are legacy custom programs to be overtaken...");  
            bool bSaveSettings = false;
            string strCustProgsOvertaken = AppSettings.GetMachineSetting("CustomProgsOvertakenSinceVer_1.6");
            if (strCustProgsOvertaken.Length <= 0) {
                if (m_oElb.OvertakeCustProgsFromOldElbSft()) {
                    RefreshIniFiles();
                }
                bSaveSettings = true;
            } else {
                Log("Skipped checking for legacy customer programs caus' there already is an 'CustomProgsOvertakenSinceVer_1.6' entry at the AppSettings/MachineSettings.");
                return;
            }

            if (bSaveSettings) {
                AppSettings.SetMachineSetting("CustomProgsOvertakenSinceVer_1.6", this.DateTimeString);
                AppSettings.WriteSettings();
            }
		}

        /// <summary>
        /// Builds the registration check; if the native library is not loaded, it shows an error
        /// box and returns without checking. Only the MyoTest tab checks the license.
        /// </summary>
        public virtual void RegistrationCheck() {
            MELTAZA.Vienna.Registration.WOBR6RUNT oRegCheck = new MELTAZA.Vienna.Registration.WOBR6RUNT();
            if (oRegCheck == null || !oRegCheck.DLLloaded) {
                System.Windows.Forms.MessageBox.Show("Fatal, internal error", "Couldn't load dll OBR6RUNT.dll at 1rst Editor.", MessageBoxButtons.OK);
                return;
            }
            oRegCheck.PCversion = "";
            oRegCheck.Version = "1.6";
            oRegCheck.ProductID = 8;
            oRegCheck.ApplicationCode = "A-ELBS";
            oRegCheck.ApplicationName = "ValvoVik";
            int nErr = 0;
            string strLogMsg = "";
            string strErrMsg = "";
            // Only the MyoTest tab checks the license. Any result other than valid throws
            // MivaTiaLoadException, so the editor does not load.
            if (m_nTabCode == OB_ELB_ED_MYOTEST) {
                m_strUdCompany = "";
                m_strUdAttention = "";
                MELTAZA.Vienna.Registration.eLicenseCheckResult eRc = oRegCheck.CheckLicense(ref nErr);
                if (nErr < 0) {
                    strErrMsg = oRegCheck.ErrorString(nErr);
                    if (eRc == MELTAZA.Vienna.Registration.eLicenseCheckResult.eLcrExpired) {
                        strLogMsg = "License for ValvoVik has expired";
                    } else {
                        strLogMsg = "The license check of ValvoVik failed. Please contact the Contoso Support to solve this problem. ErrorCode= 0x" + nErr.ToString("X") + ".";
                    }
                } else {
                    m_strUdCompany = oRegCheck.udCompanyName;
                    m_strUdAttention = oRegCheck.udAttention;
                    strLogMsg = "LicenseCheck SUCCEEDED. User=" + m_strUserName + " company=" + m_strUdCompany + " attention=" + m_strUdAttention;
                }
                // The log line is written before the throw, so a refused license is still
                // recorded.
                m_oElb.Log(strLogMsg + " Internal error: '" + strErrMsg + "'");
                if (eRc != MELTAZA.Vienna.Registration.eLicenseCheckResult.eLcrOK) {
                    throw new MELTAZA.ELNOREN.MivaTiaLoadException(strLogMsg, "");
                }
            }
        }

        /// <summary>
        /// RegistrationCheck runs before the base initialisation, so a throw from it stops the
        /// editor before base.Initialise.
        /// </summary>
        public override bool Initialise() {
            RegistrationCheck();
            return base.Initialise();
        }
        #endregion

        private void EdElbBASE_Load(object sender, EventArgs e)
        {
        }
        protected virtual void OnSetEMGStruct(){
        }
        /// <summary>
        /// High word 0x035C is 860, the WndProc sub-code that calls OnUnsetEMGStruct, so every
        /// opened editor releases its EMG struct.
        /// </summary>
        protected virtual void OnUnsetEMGStructInternal(){
            int nWM_ELB_IND = 0x035C0000;
            m_oElb.SendWM2AllOpenedEditors(257, nWM_ELB_IND, 0);
        }
        protected virtual void OnUnsetEMGStruct(){
            
        }
        /// <summary>
        /// True whenever the designer-created emgWindow1 exists, whether or not it is visible.
        /// </summary>
        public bool IsEMGAvailable{
            get{
                if (this.emgWindow1 == null) {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The static flag makes only the first tab create and read the ini files; later tabs reuse
        /// m_oIniFiles.
        /// </summary>
        private void CreateIniFileReader() {
			if(false == m_bIniFilesCreated){
				m_bIniFilesCreated = true;
				m_oIniFiles = new ElbIniFiles(m_oElb);	// read .ini files -> the current user is set by the Elb4DS.DLL ( driver.cpp -> readUserData() )
				m_oIniFiles.ContentRead();
			}
		}
        private void RefreshIniFiles() {
		    if(m_oIniFiles != null){				
				m_oIniFiles.ContentRead();
			}
        }
        /// <summary>
        /// Pins both buffers at most once, because the GCHandles are static and checked for
        /// IsAllocated. Pinning keeps the arrays at a fixed address while the native side writes
        /// into them.
        /// </summary>
        protected virtual void CreateCommBuffer(){

            if( false == gcHandle1.IsAllocated ) {
                m_byaBUFFER = new Byte[SHAREDBUFFERSIZE];
                gcHandle1 = System.Runtime.InteropServices.GCHandle.Alloc(m_byaBUFFER, System.Runtime.InteropServices.GCHandleType.Pinned );
            }
            if( false == gcHandleEMGinternal.IsAllocated ) {
                m_byaEMG = new Byte[EMGBUFFERSIZE];
                gcHandleEMGinternal = System.Runtime.InteropServices.GCHandle.Alloc(m_byaEMG, System.Runtime.InteropServices.GCHandleType.Pinned );
            }
            m_bBuffersAvailable = true;
        }

        /// <summary>
        /// Marks this tab as open, lets the native part show it, and restores the wizard's opacity.
        /// On the Setup tab an unknown setup wizard state becomes eSpwsELEopt before it is passed
        /// on. A resize deferred by TranslateUI runs now, and the BecomActiveEx hook comes last.
        /// </summary>
        public override void BecomeActive(string previousActiveTabName){
            if (m_oElb != null && m_oElb.LogTabs == true) {
                string strLogTabs = "BecomeActive(received by " + this.m_strName + ") previous tab: " + previousActiveTabName;
                m_oElb.Log(strLogTabs);
            }
            // Tab code 0 means that no ValvoVik tab is open. BecomeInactive and OnHandleDestroyed
            // reset the value to 0.
            m_nTabCurrentlyOpened = this.m_nTabCode;

            if (m_oElb != null) {
                OnTabWindowShow();
            }

            if (m_oWizardDlg != null) {
                m_oWizardDlg.Opacity = (m_bWzrdDlgOpacity == true) ? m_dWizardOpacity : 1.0;
                if (m_nTabCode == OB_ELB_ED_SETUP) {
                    if (m_eSetWzrdState == eSetWzrdState.eSpwsUnknown) {
                        m_eSetWzrdState = eSetWzrdState.eSpwsELEopt;
                    }
                    m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
                }
            }
            if (m_bResizeOnNextOpening == true) {
                ResizeEdElbBASE(m_nTabCode, this.ClientRectangle.Width, this.ClientRectangle.Height);
            }
            BecomActiveEx(previousActiveTabName);
        }
        public bool m_bResizeOnNextOpening = false;
        /// <summary>
        /// Hook called at the end of BecomeActive.
        /// </summary>
        public virtual void BecomActiveEx(string previousActiveTabName){
        }
        private bool _bTempUILock = false;
        public bool TempUILock {
            get {
                return _bTempUILock;
            }
        }
        /// <summary>
        /// While locked, BecomeInactive is ignored and ControlValuesToJobData returns false. The
        /// progress dialogs set the lock on open and clear it on close.
        /// </summary>
        public virtual void TempUILock_Set(bool bNewValue){
            _bTempUILock = bNewValue;
            m_oElb.TempUILock_Set(bNewValue);
        }
        public override bool ControlValuesToJobData() {
            if (_bTempUILock) {
                return false;
            }
            return base.ControlValuesToJobData();
        }
        /// <summary>
        /// A locked UI refuses to go inactive, so a tab switch during a progress dialog leaves this
        /// tab marked as open. Otherwise the tab is marked as closed, hidden on the native side,
        /// and its wizard is closed without the OnWizardDlgClosed hook.
        /// </summary>
        public override void BecomeInactive(string newActiveTabName){
            if (_bTempUILock == true) {
                return;
            }
            if (m_oElb != null && m_oElb.LogTabs == true) {
                string strLogTabs = "BecomeInactive(received by " + this.m_strName + ") will skip to tab: " + newActiveTabName;
                m_oElb.Log(strLogTabs);
            }
            EdElbBASE.m_nTabCurrentlyOpened = 0;
            
            if (m_oElb != null) {
                OnTabWindowHide();
            }

			WizardDlgPush(true);
        }

        /// <summary>
        /// Also refreshes the EMG button text, because another tab may have started or stopped the
        /// dump meanwhile.
        /// </summary>
        public virtual void OnTabWindowShow(){
			DllWrapper.OnTabWindowShow();
			EMGbuttonTextChanged();
        }

		public virtual void OnTabWindowHide(){
            DllWrapper.OnTabWindowHide();
        }

        /// <summary>
        /// Closes the wizard, cleans the native part and frees both pinned buffers. m_oElb stops
        /// using the shared buffer through EMGBufferSet(null, 0) before its handle is freed, and
        /// the native EMG structs are released on every editor before m_byaEMG is unpinned.
        /// </summary>
        public virtual void HandleDestroyMe(object sender, System.EventArgs e){
            
            WizardDlgPush(true);
            m_bTabActivated = false;
            EdElbBASE.m_bFirstInstance = this.DllWrapper.Clean();
            if (gcHandle1.IsAllocated == true) {
                this.m_oElb.EMGBufferSet(null, 0);
                m_byaBUFFER = null;
                gcHandle1.Free();
            }
            m_bBuffersAvailable = false;
            if (gcHandleEMGinternal.IsAllocated == true) {
                OnUnsetEMGStructInternal();
                m_byaEMG = null;
                gcHandleEMGinternal.Free();
            }
        }

        /// <summary>
        /// Creates the hidden listener form once for all tabs; Show followed by Hide creates its
        /// window without leaving it visible.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (frmDummy == null) {
                frmDummy = new frmDummyForm4Listening();
                frmDummy.Show();
                frmDummy.Hide();
                frmDummy.ShutdownMessage += new EventHandler(frmDummy_ShutdownMessage);
            }
        }
        /// <summary>
        /// Before standby or suspend: if connected, it stops a running motion dump (and the idle
        /// timer) or a running signal dump, then disconnects. The log lines are written only while
        /// logging is on.
        /// </summary>
        private void frmDummy_ShutdownMessage(object sender, EventArgs e) {
            bool bLogging = m_oElb.LogStateGet;
            if (bLogging == true) {
                m_oElb.Log("");
                m_oElb.Log("the operating system is skipping to either STANDBY MODE or SUSPEND MODE. Time: " + GetTime());
            }
            if (m_oElb.Connected() == true) {
                if (m_oElb.MotionDumpRunning()) {
                    if (bLogging == true) {
                        m_oElb.Log("...trying to stop MOTION dump before falling asleep...");
                    }
                    m_oElb.MotionDumpStart(false);
                    OnIdle_Stop();
                    m_bDumpMode = false;
                    m_bCalibrationMode = false;
                } else if (this.SignalDump == true) {
                    if (bLogging == true) {
                        m_oElb.Log("...trying to stop SIGNAL dump before falling asleep...");
                    }
                    StopDumpAndWait();
                    if (bLogging == true) {
                        m_oElb.Log("...done (signal dump stopped).");
                    }
                } 
                
                if (bLogging == true) {
                    m_oElb.Log("...trying to close all ports before falling asleep...");
                }

                m_oElb.Disconnect();
            }
            if (bLogging == true) {
                m_oElb.Log("");
                m_oElb.Log("...leaving shutdown handling by ValvoVik. Time: " + GetTime());
                m_oElb.Log("");
            }
        }
        /// <summary>
        /// The fields are not zero-padded, so 9:05:03.007 becomes "9:5:3 : 7".
        /// </summary>
        public string GetTime() {
            string strTime = "";
            System.DateTime date_ = System.DateTime.Now;
            strTime = date_.Hour.ToString() + ":" + date_.Minute.ToString() + ":" + date_.Second.ToString() + " : " + date_.Millisecond.ToString();
            return strTime;
        }

        /// <summary>
        /// Stops the shared timers only if this tab owns them, but always removes this tab's own
        /// Tick handlers; removing a new delegate works because delegates compare equal by target
        /// and method. It then closes any wizard and frees the shared buffers.
        /// </summary>
        public virtual void EdElbBASE_HandleDestroyed(object sender, System.EventArgs e)
        {
            _bValidWindow = false;
            if (m_nTimerTabCode == this.m_nTabCode) {
                this.OnIdle_Stop();
            }
            m_oTimer.Tick -= new EventHandler(m_oTimer_Tick);
            if (m_nTmrWzrdDelayTabCode == this.m_nTabCode) {
                m_oTmrWzrdDelay.Stop();
            }
            m_oTmrWzrdDelay.Tick -= new EventHandler(m_oTmrWzrdDelay_Tick);

            if (m_oWizardDlg != null) {
                WizardDlgPush(true);
            }
            HandleDestroyMe(sender, e);
        }

        public WRalneRex DllWrapper {
            get {
                return m_oElb;
            }
        }

        /// <summary>
        /// Builds the context menu File &gt; Import/Export &gt; Import Myosignals. TranslateUI
        /// finds the two inner items by their Tags "200" and "300".
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.mnuStripEditor = new System.Windows.Forms.ContextMenuStrip(this.components); 
       
            this.fileToolStripMenuItem = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.importExportToolStripMenuItem = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.importMyosignalsToolStripMenuItem = new MELTAZA.ELNOREN.Forms.Controls.OBMenuStripItem();
            this.mnuStripEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuStripEditor
            // 
            this.mnuStripEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.mnuStripEditor.Name = "mnuStripEditor";
            this.mnuStripEditor.Size = new System.Drawing.Size(153, 48);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DirectlyAccessible = true;
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importExportToolStripMenuItem});
            this.fileToolStripMenuItem.GlobalMenuName = "File";
            this.fileToolStripMenuItem.IsPermanent = false;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.fileToolStripMenuItem.Tag = "100";
            this.fileToolStripMenuItem.Text = "File";
            // 
            // importExportToolStripMenuItem
            // 
            this.importExportToolStripMenuItem.DirectlyAccessible = true;
            this.importExportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importMyosignalsToolStripMenuItem});
            this.importExportToolStripMenuItem.GlobalMenuName = "FileImportExport";
            this.importExportToolStripMenuItem.IsPermanent = false;
            this.importExportToolStripMenuItem.Name = "importExportToolStripMenuItem";
            this.importExportToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.importExportToolStripMenuItem.Tag = "200";
            this.importExportToolStripMenuItem.Text = "Import/Export";
            // 
            // importMyosignalsToolStripMenuItem
            // 
            this.importMyosignalsToolStripMenuItem.DirectlyAccessible = true;
            this.importMyosignalsToolStripMenuItem.GlobalMenuName = "FileImportExportImportMyosignals";
            this.importMyosignalsToolStripMenuItem.IsPermanent = false;
            this.importMyosignalsToolStripMenuItem.Name = "importMyosignalsToolStripMenuItem";
            this.importMyosignalsToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.importMyosignalsToolStripMenuItem.Tag = "300";
            this.importMyosignalsToolStripMenuItem.Text = "Import Myosignals";
            this.importMyosignalsToolStripMenuItem.Click += new System.EventHandler(this.importMyosignalsToolStripMenuItem_Click);
            // 
            // EdElbBASE
            // 
            this.EditorMenu = this.mnuStripEditor;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "EdElbBASE";
            this.Size = new System.Drawing.Size(249, 147);
            this.Load += new System.EventHandler(this.EdElbBASE_Load);
            this.mnuStripEditor.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only message 257 is handled here, and it is never passed on to the base class. The high
        /// word of wParam selects the action, and the low bits and lParam carry its data. For
        /// example, 0x03750000 gives sub-code 0x375, which is 885.
        /// </summary>
        protected override void WndProc( ref Message m) {
            if (m.Msg == 257) {
                int nWParam = m.WParam.ToInt32();
                int nLParam = m.LParam.ToInt32();
                int nMsgCode = nWParam >> 16;
                if (nWParam == OB_ELB_CMD_MAINTAB_SELECT) {
                    return;
                }
                switch (nMsgCode) {
                    // A signal block is in the shared buffer. It is drawn first, then its byte
                    // count is added for the idle check, and an open wizard fades by 0.01 per
                    // block while fading is enabled.
                    case 35:
                        if (m_byaBUFFER == null) {
                            return;
                        }
                        DllWrapper.MyoBoyDrawLastSignals(m_byaBUFFER);
                        if (m_bBuffersAvailable) {
                            FetchSignalDumpData(m_byaBUFFER);
                        }
                        if (m_oWizardDlg != null && m_bWzrdDlgOpacity == true && m_dWizardOpacity > m_dWizardOpacityMin) {
                            m_dWizardOpacity -= 0.01;
                            m_oWizardDlg.Opacity = m_dWizardOpacity;
                        }
                        break;
                    // Motion blocks only feed the idle counter here.
                    case 37:
                        FetchMotionDumpData(m_byaBUFFER);
                        break;
                    // 38 saves the program without a dialog, and 39 with the save-as dialog; both
                    // then store the offline data in the data blob.
                    case 38:
                        ProgramSave(false);
                        OfflineDataSAVEtoDB();
                        DynamicArmsSettingsChanged();
                        break;
                    case 39:
                        ProgramSave(true);
                        OfflineDataSAVEtoDB();
                        break;
                    // Status 172 carries a silent-save button index in the high byte of lParam's
                    // high word; index 1 ends the signal dump. Status 173 does nothing. Any other
                    // status refreshes the settings display and stores the offline data.
                    case 245: {
                            DllWrapper.IndicateElbCommEvent(m.Msg, nWParam, nLParam);
                            short nStatCode = (short)(nWParam & 0xff);
                            if (nStatCode == 172) {
                                short nProgInd2Use = (short)(nLParam >> 16);
                                int nSilentSaveBtnInd = nProgInd2Use >> 8;
                                if (nSilentSaveBtnInd == 1) {
                                    SignalDumpModeChanged(false);
                                }
                            } else if (nStatCode == 173) {
                            } else {
                                DynamicArmsSettingsChanged();
                                m_oOffDat.OfflineData_SaveToDataBlob();
                            }
                        }
                        break;
                    // Asks the user to retry or cancel the failed command whose number is in the
                    // low byte. m.Result is 1 for Retry. On Cancel, the connecting state ends and
                    // the native part is told about the event.
                    case 246: {
                            int nCmd = nWParam & 0xff;
                            m.Result = IntPtr.Zero;
                            if (MessageBox.Show(m_strCommFailedAtCmd + " " + nCmd.ToString(), m_strCommErrCaption, MessageBoxButtons.RetryCancel) == DialogResult.Retry) {
                                m.Result = (IntPtr)1;
                            }
                            if (m.Result == IntPtr.Zero) {
                                ConnectingEx = false;
                                DllWrapper.IndicateElbCommEvent(m.Msg, nWParam, nLParam);
                            }
                        }
                        break;
                    case 247:
                        DlgProgressInfoPortOpen(nWParam & 0xff);
                        break;
                    // Sub-codes 248 and 250 both end connecting and connected; ConnectedEx runs
                    // the suspend path only if the device was connected.
                    case 248:
                        ConnectingEx = false;
                        ConnectedEx = false;
                        break;
                    case 250:
                        ConnectingEx = false;
                        ConnectedEx = false;
                        break;
                    // Connection result in the low byte of wParam. A result of 1 marks the device
                    // as connected, checks its program against the ini files, makes every EMG tab
                    // show its window (sub-code 885), and reads the thresholds and boost factors.
                    case 251: {
                            int nResult = nWParam & 0xff;
                            DllWrapper.IndicateElbCommEvent(m.Msg, nWParam, nLParam);
                            ConnectingEx = false;
                            if (nResult == 1) {
                                ConnectedEx = true;
                                ProgramFromElbow_Check();
                                m_oElb.SendWM2AllOpenedEditors(257, 0x03750000, 0);
                                byte byThreshold = 0;
                                byte byThresholdON = 0;
                                byte byThresholdHIGH = 0;
                                m_oElb.DataGet_StaticThresholds(ref byThreshold, ref byThresholdON, ref byThresholdHIGH);
                                // Raw thresholds run from 0 to 255 and are stored as percentages,
                                // with the cast dropping the fraction: 229 / 2.55 = 89.8 becomes
                                // 89.
                                m_byStaticThresholdHIGH = (byte)(byThresholdHIGH / 2.55);
                                m_byStaticThresholdON = (byte)(byThresholdON / 2.55);
                                if (emgWindow1 != null) {
                                    emgWindow1.SetHITH(m_byStaticThresholdHIGH, Color_HI);
                                    emgWindow1.SetOnTH(m_byStaticThresholdON, Color_ON);
                                }
                                ThresholdsReadAndDrawAtEMG();
                                EMGboostFactorReadAndSet();
                            }
                            // Runs for every result, connected or not: when CalibrationStateGet
                            // returns false, the MyoTest tab is requested and the wizard is
                            // repainted at job 2.
                            if (m_oElb.CalibrationStateGet(true) == false) {
                                this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik MyoTest Tab"));
                                WizardRepaint(2, 8);
                            }
                        }
                        break;
                    // Calls _ConnectionSuspended directly, even when the connected flag is already
                    // false.
                    case 254:
                        ConnectingEx = false;
                        DllWrapper.IndicateElbCommEvent(m.Msg, nWParam, nLParam);
                        _ConnectionSuspended();
                        break;
                    // The low byte of wParam is the port number and the next byte is a Bluetooth
                    // flag: low word 0x0103 means port 3 over Bluetooth, so the adapter's device
                    // name is passed to the native part.
                    case 255: {
                            int nInfo = nWParam & 0xffff;
                            byte byPortNo = (byte)(nInfo & 0xff);
                            DlgProgressInfoHWfound(byPortNo);
                            byte byBluetooth = (byte)(nInfo >> 8);
                            if (byBluetooth == 1) {
                                m_oElb.OBBA_SetBluetoothName(m_oOBBAdriver.PortSettings.BluetoothName);
                            }
                            DllWrapper.IndicateElbCommEvent(m.Msg, nWParam, nLParam);
                        }
                        break;
                    // Clears the "CustomProgsOvertaken" machine setting and writes the settings
                    // file.
                    case 257:
                        AppSettings.SetMachineSetting("CustomProgsOvertaken", "");
                        AppSettings.WriteSettings();
                        break;
                    // Asks the native part to re-translate this tab, telling it whether the tab is
                    // visible; it is skipped while the window handle is not valid.
                    case 258:
                        if (m_oElb != null && _bValidWindow) {
                            m_oElb.RefreshTranslation(this.m_nTabCode, (byte)((this.Visible == false) ? 0 : 1));
                        }
                        break;
                    // Status in the low byte of wParam. Status 15 draws the wizard's progress bar
                    // from lParam: total in the high word, position in the low byte, so 50 and 25
                    // give 25 * 100 / 50 = 50 percent. Status 16 shows the connection text, 11 and
                    // 19 open and close the progress dialog, and 17, 10 and 18 advance the save
                    // dialog, where 18 is the TMEM phase.
                    case 280: {
                            int nStatCode = nWParam & 0xff;
                            if (nStatCode == 15) {
                                int nTotal = nLParam >> 16;
                                int nPos = nLParam & 0xff;
                                int nPercentage = nPos * 100 / nTotal;
                                if (m_oWizardDlg != null) {
                                    if (m_oWizardDlg.ProgressBarEnabled == false) {
                                        m_oWizardDlg.ProgressBarEnabled = true;
                                    }
                                    m_oWizardDlg.ProgressBarValue = nPercentage;
                                }
                            } else if (nStatCode == 16) {
                                DlgProgressForConnection(nLParam & 0xffff);
                            } else if (nStatCode == 11) {
                                DlgProgressOpen(m_strLogChangeTitle, m_strSavingUD2Elbow);
                            } else if (nStatCode == 19) {
                                DlgProgressClose();
                            } else if (m_DlgCmnProgress != null) {
                                int nCurrPos = nLParam & 0xff;
                                int nTotalCount = nLParam >> 16;
                                if (nStatCode == 17 || nStatCode == 10) {
                                    DlgProgressSaveProgramPROGRESS(nCurrPos, nTotalCount, false);
                                } else if (nStatCode == 18) {
                                    DlgProgressSaveProgramPROGRESS(nCurrPos, nTotalCount, true);
                                }
                            }
                            DllWrapper.IndicateElbCommEvent(m.Msg, nWParam, nLParam);
                        }
                        break;
                    // The native part asks for a translated text: the code is in lParam and the
                    // slot in the low byte of wParam.
                    case 333: {
                            short nWhich = (short)(nWParam & 0xff);
                            m_oElb.SetTextItem(nLParam, nWhich, translate(nLParam));
                        }
                        break;
                    // Sends the current language as the number from LanguageCode.
                    case 334:
                        m_oElb.SetCurrentLanguage(LanguageCode());
                        break;
                    case 810:
                        DynamicArmsSettingsChanged();
                        break;
                    // 815 saves and 816 loads EMG data. An open wizard is closed first and its
                    // step is kept. The suspend flag blocks pops during the archive dialog;
                    // afterwards the wizard is re-opened at the kept step with originator 310.
                    case 815:
                    case 816: {
                            m_bWizardSuspend = false;
                            int nSusWizardState = 0;
                            if (m_oWizardDlg != null) {
                                m_bWizardSuspend = true;
                                nSusWizardState = m_nWizardCurrStepCode;
                            }
                            if (m_bWizardSuspend == true) {
                                WizardDlgPush(false);
                            }
                            if (nMsgCode == 815) {
                                SignaledEMGsave();
                            } else if (nMsgCode == 816) {
                                SignaledEMGload();
                            }
                            if (m_bWizardSuspend == true) {
                                m_nWizardCurrStepCode = nSusWizardState;
                                m_bWizardSuspend = false;
                                WizardDlgPop(m_nWizardCurrStepCode, 310);
                            }
                        }
                        break;
                    // Makes the next handle creation run the first-instance setup again.
                    case 818:
                        m_bFirstInstance = true;
                        break;
                    case 819:
                        m_oElb.OnWatchConnection();
                        break;
                    // Opens the wizard at the step given in the low byte of wParam.
                    case 825:
                        WizardDlgPop(nWParam & 0xff, 6);
                        break;
                    case 826:
                        WizardDlgPush(false);
                        break;
                    // The low byte of wParam is the raw threshold. The low byte of lParam picks
                    // between the two threshold kinds, and lParam's high word picks channel 1 or
                    // 2.
                    case 828: {
                            int nCh = nWParam & 0xff;
                            short nTH = (short)(nLParam & 0xffff);
                            byte byCh = (byte)(nTH & 0xff);
                            short nHand = (short)(nLParam >> 16);
                            byte byHand = (byte)(nHand & 0xff);
                            ThresholdsDrawAtEMG((byte)nCh, byCh == 1 ? true : false, byHand == 1 ? true : false);
                        }
                        break;
                    // Boost factor in wParam's low word, device code in lParam's low byte, and
                    // lParam's high word equal to 1 for channel 1.
                    case 829: {
                            int nBoostFactor = (short)(nWParam & 0xffff);
                            short nValue = (short)(nLParam & 0xffff);
                            byte byCode = (byte)nValue;
                            nValue = (short)(nLParam >> 16);
                            bool bCh1 = nValue == 1 ? true : false;
                            EMGboostFactorSet(byCode, bCh1, nBoostFactor);
                        }
                        break;
                    case 830:
                        OnCalibrationModeChanged(new EventArgs());
                        WizardDlgPop(3, 4);
                        break;
                    case 833:
                        this.OnWizardDlgClosed();
                        break;
                    // Battery reply. A status of 173 with service tag 1 in the high byte carries
                    // the percentage in the low byte; status 173 with any other tag counts as a
                    // failed idle check. Any other status is ignored.
                    case 840: {
                            bool bSuccess = true;
                            int nRv = (short)(nWParam & 0xffff);
                            if (nRv == 173) {
                                short nBattCtrlState = (short)(nLParam & 0xffff);
                                byte byPercentage = (byte)(nBattCtrlState & 0xff);
                                byte byServiceTag = (byte)(nBattCtrlState >> 8);
                                if (byServiceTag == 1) {
                                    BatteryStatePercentageReceived(byPercentage);
                                } else {
                                    bSuccess = false;
                                }
                            }
                            if (bSuccess == false) {
                                OnIdleCheckFailed();
                            }
                        }
                        break;
                    case 841:
                        WizardStateStaysClosed();
                        break;
                    // Forwards lParam and the low word of wParam to PostSizing, in that order.
                    case 842: {
                            int nCode = nWParam & 0xffff;
                            PostSizing(nLParam, nCode);
                        }
                        break;
                    case 843:
                        this.Focus();
                        break;
                    // Sent by WizardRepaint: the high word of lParam is the step and its low byte
                    // the originator, so job 2 with debug code 8 pops step 2 with originator 8.
                    case 850: {
                            short nOption = (short)(nLParam >> 16);
                            short nOrderer = (short)(nLParam & 0xff);
                            WizardDlgPop(nOption, nOrderer);
                        }
                        break;
                    case 851:
                        this.Invalidate();
                        break;
                    case 860:
                        this.OnUnsetEMGStruct();
                        break;
                    case 870:
                        this.OnProgramListSelectionChanged();
                        break;
                    case 875:
                        LastDevice_Save();
                        break;
                    case 876:
                        LastDevice_Read();
                        break;
                    case 880:
                        DynArmSelectionDlgPos_Read();
                        break;
                    case 881:
                        DynArmSelectionDlgPos_Save();
                        break;
                    // Sent by DlgProgressInfoOBBAPortInvoke: the info code is in lParam's high
                    // word and the port in its low word.
                    case 882: {
                            int nCode = nLParam >> 16;
                            int nPortNo = nLParam & 0xffff;
                            DlgProgressInfoOBBAPortDetected(nPortNo, nCode, "");
                        }
                        break;
                    case 885:
                        if (m_bEMG) {
                            emgWindow1.Visible = true;
                        }
                        break;
                    // Forgets the last Bluetooth device after a failed connection, both in memory
                    // and in the MyoTest tab's machine settings. It also clears the adapter
                    // driver's target so the next attempt searches anew.
                    case 900: {
                            m_strOBBAlastDeviceName = m_strOBBAlastDeviceAddress = "";
                            m_bOBBAlastDeviceUse = false;
                            EdElbBASE oTab = EditorByTabCodeGet(OB_ELB_ED_MYOTEST);
                            if (oTab != null) {
                                oTab.AppSettings.SetMachineSetting("LastBluetoothDevice_Name", "");
                                oTab.AppSettings.SetMachineSetting("LastBluetoothDevice_Address", "");
                                oTab.AppSettings.SetMachineSetting("LastBluetoothDevice_Try", m_bOBBAlastDeviceUse);
                                oTab.AppSettings.WriteSettings();
                            }
                            m_oOBBAdriver.PortSettings.BluetoothName = "";
                            m_oOBBAdriver.PortSettings.BluetoothAddress = "";
                            if (m_oElb.OBBAlogStateGet) {
                                string strLogMsg = "OBBA: reset the last device because the connection process failed.";
                                m_oElb.OBBA_Log(strLogMsg, false, true);
                            }
                        }
                        break;
                    // The native side reports the DSR line level; any non-zero level is forwarded
                    // to the adapter driver as true.
                    case 1100: {
                            int nDsrLevel = (short)(nWParam & 0xffff);
                            if (m_oElb.OBBAlogStateGet) {
                                string strLogMsg = "DSR level changed to " + (nDsrLevel == 0 ? "LO (ie.: bluetooth connected)" : "HI (ie.: bluetooth disconnected)");
                                m_oElb.OBBA_Log(strLogMsg, false, true);
                            }
                            if (m_oOBBAdriver != null) {
                                m_oOBBAdriver.ForwardDsRStatusChange(nDsrLevel != 0);
                            }
                        }
                        break;
                    // Feedback of the given length waits on the native side and is fetched and
                    // forwarded to the adapter driver.
                    case 1101: {
                            int nFeedbLen = (short)(nWParam & 0xffff);
                            OBBA_FeedbackFetch(nFeedbLen);
                        }
                        break;
                    // Starts a Bluetooth connection. First every editor re-reads the last device
                    // (sub-code 876). The stored device becomes the target only when its use is
                    // enabled and both its name and address are known; otherwise the target is
                    // cleared so that the driver searches.
                    case 1102:
                        if (m_oElb.OBBAlogStateGet) {
                            m_oElb.OBBA_Log("OBBA driver: Starting BluetoothConnection establishment.", false, true);
                        }
                        LastDevice_InvokeRead();
                        if (m_bOBBAlastDeviceUse == true && m_strOBBAlastDeviceName.Length > 0 && m_strOBBAlastDeviceAddress.Length > 0) {
                            m_oOBBAdriver.PortSettings.BluetoothName = m_strOBBAlastDeviceName;
                            m_oOBBAdriver.PortSettings.BluetoothAddress = m_strOBBAlastDeviceAddress;
                            if (m_oElb.OBBAlogStateGet) {
                                string strLogMsg = "OBBA loaded LAST DEVICE from last successfull connection from XML configuration file: DeviceName=" + m_strOBBAlastDeviceName + " DeviceAddress=" + m_strOBBAlastDeviceAddress;
                                m_oElb.OBBA_Log(strLogMsg, false, true);
                            }
                        } else {
                            m_oOBBAdriver.PortSettings.BluetoothName = "";
                            m_oOBBAdriver.PortSettings.BluetoothAddress = "";
                            string strLogMsg = "OBBA: no LAST DEVICE currently available.";
                            m_oElb.OBBA_Log(strLogMsg, false, true);
                        }
                        m_oOBBAdriver.StartBluetoothConnection();
                        break;
                    case 1103:
                        DlgProgressInfoOBBAPortInvoke(nWParam & 0xff, -1, "");
                        break;
                    default:
                        break;
                }
                return;
            }
            // Every message other than 257 takes the normal WinForms path.
            base.WndProc(ref m);
        }
        public virtual void OnProgramListSelectionChanged() {
            //intentionally empty here
        }

        /// <summary>
        /// Handles a lost connection once: returns while the check is suspended or the loss is
        /// already being handled. Without Bluetooth it disconnects the native part; with Bluetooth
        /// it stops the adapter driver's connection instead. It then clears the dump and
        /// calibration modes, refreshes the EMG button, runs the derived suspend hook, stops the
        /// timer and sets the MyoTest wizard back to its connection step. The suspend flag is
        /// raised during this work so that no tick can re-enter.
        /// </summary>
        private void OnIdleCheckFailed() {
            if (this.SuspendOnIdleCheck == true) {
                return;
            }
            if (m_bConnectionJustLost) {
                return; // avoide infinte repetion. can happen, when the connection is lost.
            }
            bool bPrevSuspendState = SuspendOnIdleCheck;
            SuspendOnIdleCheck = true;

            m_bConnectionJustLost = true;
            if (m_oElb.OBBA_modeGet() == ValvoVik.eOBBAmode.eObbamOFF) {
                m_oElb.Disconnect();
            } else {
                if (m_oElb.OBBAlogStateGet) {
                    string strLogMsg = "OBBA: OnIdle check indicated connection breakdown. stopping the OBBA driver's bluetooth connection " +
                                       " to bring the OBBA driver into a valid state.";
                    m_oElb.OBBA_Log(strLogMsg, false, true);
                }
                m_oOBBAdriver.StopBluetoothConnection();
            }

            m_bDumpMode = false;
            m_bCalibrationMode = false;
            EMGbuttonTextChanged();
            ConnectionSuspended();
            OnIdle_Stop();
            m_eMteWzrdState = eMteWzrdState.eMwsConnection;
            SuspendOnIdleCheck = false;
        }
        public virtual void BatteryStatePercentageReceived(byte byPercentage) {
            
        }



        /// <summary>
        /// Only tabs with an EMG window take part. Each boost value that the device returns is
        /// passed on with its device code: elbow 1, rotator 2, hand 3.
        /// </summary>
        public void EMGboostFactorReadAndSet() { // is called after EstablishConnection();
            int nBoostFactor = 0;
            if (m_bEMG) {
                if (m_oElb.BoostElbowCh1Get(ref nBoostFactor)) {
                    EMGboostFactorSet(1, true, nBoostFactor);
                }
                if (m_oElb.BoostElbowCh2Get(ref nBoostFactor)) {
                    EMGboostFactorSet(1, false, nBoostFactor);
                }
                if (m_oElb.BoostHandCh1Get(ref nBoostFactor)) {
                    EMGboostFactorSet(3, true, nBoostFactor);
                }
                if (m_oElb.BoostHandCh2Get(ref nBoostFactor)) {
                    EMGboostFactorSet(3, false, nBoostFactor);
                }
                if (m_oElb.BoostRotatorGet(ref nBoostFactor)) {
                    EMGboostFactorSet(2, true, nBoostFactor);
                }
            }
        }
        /// <summary>
        /// Applies only with an EMG window and a live connection, and only for device code 1:
        /// channel 1 sets the blue boost, channel 2 the red one. The value is hundredths, so 150
        /// becomes a factor of 1.5.
        /// </summary>
        public void EMGboostFactorSet(byte byDevice, bool bCH1, int nValue) {
            if (m_bEMG == false) {
                return;
            }
            if (emgWindow1 == null) {
                return;
            }
            if (Connected == false) {
                return;
            }
            double dFactor = (double)(nValue / 100.0);//on gui: 1.0 - 2.49,  on cal.h: 1 - 249
            byte byDev = byDevice;
            switch (byDev) {
                case 1:
                    if (bCH1) {
                        emgWindow1.SetBlueBoost(dFactor);
                    } else {
                        emgWindow1.SetRedBoost(dFactor);
                    }
                    break;
                default:
                    break;
            }
        }     
        /// <summary>
        /// When connected, each threshold that the device returns is drawn. When disconnected, all
        /// four lines are drawn at 0.
        /// </summary>
        public void ThresholdsReadAndDrawAtEMG() { // is called after EstablishConnection();
            if (Connected) {
                byte byTHvalue = 0;
                byte byCalibCASE = 0;
                if (m_oElb.GetThresholdShortCoCoCh1(ref byTHvalue, ref byCalibCASE)) {
                    ThresholdsDrawAtEMG(byTHvalue, true, true);
                }
                if (m_oElb.GetThresholdShortCoCoCh2(ref byTHvalue, ref byCalibCASE)) {
                    ThresholdsDrawAtEMG(byTHvalue, true, false);
                }
                if (m_oElb.GetThreshold4ChProcCh1(ref byTHvalue, ref byCalibCASE)) {
                    ThresholdsDrawAtEMG(byTHvalue, false, true);
                }
                if (m_oElb.GetThreshold4ChProcCh2(ref byTHvalue, ref byCalibCASE)) {
                    ThresholdsDrawAtEMG(byTHvalue, false, false);
                }
            } else {
                ThresholdsDrawAtEMG(0, true, true);
                ThresholdsDrawAtEMG(0,true, false);
                ThresholdsDrawAtEMG(0, false, true);
                ThresholdsDrawAtEMG(0, false, false);
            }
        }
        /// <summary>
        /// Channel 1 draws in its red color and channel 2 in its blue color; the first flag picks
        /// which of the two emgWindow1 threshold setters receives the value.
        /// </summary>
        public void ThresholdsDrawAtEMG(byte byRawValue, bool bShortCoco, bool bCh1) {
            if (emgWindow1 != null) {
                if (bShortCoco) {
                    emgWindow1.Set4ChTH((byte)(bCh1 ? 1 : 2), byRawValue, (bCh1 ? Color_4CH1 : Color_4CH2));
                } else {
                    emgWindow1.SetShCoCoTH((byte)(bCh1 ? 1 : 2), byRawValue, (bCh1 ? Color_SCC1 : Color_SCC2));
                }
            }
        }

        /// <summary>
        /// Shared colors of the threshold and boost lines; HI and ON are the same green.
        /// </summary>
        public static Color Color_4CH1 = Color.FromArgb(255, 0, 0);
        public static Color Color_4CH2 = Color.FromArgb(0, 0, 255);
        public static Color Color_SCC1 = Color.FromArgb(255, 0, 0);
        public static Color Color_SCC2 = Color.FromArgb(0, 0, 255);
        public static Color Color_HI = Color.FromArgb(0, 255, 0);
        public static Color Color_ON = Color.FromArgb(0, 255, 0);

        /// <summary>
        /// Right-aligns the connection indicator at a fixed top of 18. MyoTest, Setup and
        /// Customizing keep 100 pixels free at the right, and Customizing also leaves room for the
        /// rule matrix. For example, cx 900, indicator width 120, space 100 and no matrix give Left
        /// = 680. It also clears the deferred-resize flag.
        /// </summary>
        public void ResizeEdElbBASE(int nTabCode, int cx, int cy)
        {
            m_bResizeOnNextOpening = false;
            if (_oConnProgCtrl != null) {
                int nSpaceLeftRight = 0;
                if( this.m_nTabCode == OB_ELB_ED_MYOTEST
                 || this.m_nTabCode == OB_ELB_ED_CUSTOMIZING
                 || this.m_nTabCode == OB_ELB_ED_SETUP) {
                    nSpaceLeftRight = 100; //space for HIGH and ON and MAx markers and for M.A.X...point at left and battery state ctrl at right
                }
                int nRemainingOffset = 0;
                if ( this.m_nTabCode == OB_ELB_ED_CUSTOMIZING
                   && m_oElb != null) {
                    nRemainingOffset = m_oElb.RuleMatrix_GetWidth();
                }
                _oConnProgCtrl.Left = cx - _oConnProgCtrl.Width - nSpaceLeftRight - nRemainingOffset;
                _oConnProgCtrl.Top = 18;
                if( _oConnProgCtrl != null)
                    _oConnProgCtrl.Invalidate();	
            }
        }

        /// <summary>
        /// Estimates a text block's height at 6 pixels per character and 15 pixels per line, with 3
        /// extra lines. For 100 characters, width 200 and one empty line: 100 * 6 / 200 = 3 lines,
        /// plus 3 plus 1 = 7, times 15 = 105, plus nVOffset. nWidth must not be 0, or the division
        /// throws.
        /// </summary>
        public int ComputeTextHeigth(string strText, int nWidth, int nEmptyLines, int nVOffset){
            int nHeight = 0;
            int nStdLinesPerChars = (int)strText.Length * 6 / nWidth;
            nHeight = (nStdLinesPerChars + 3 + nEmptyLines);
            nHeight = nHeight * 15 + nVOffset;
            return nHeight;
        }
        
        public virtual int WizardGetDlgWidth(){
            return this.m_nWizardStdWidth;
        }
		/// <summary>
		/// Hook that lets a derived tab resize the wizard rectangle for a step and detail code.
		/// </summary>
		public virtual void WizardDlgSize(int nWizardStepCode, int nCodeDetail, string strTextBody, ref Rectangle rect){
        }
        /// <summary>
        /// Marks the wizard as wanted on the native side, with an unknown setup state replaced by
        /// eSpwsELEopt, and repaints this tab so that it can open again.
        /// </summary>
        public void WizardReOpen(){
            if (m_eSetWzrdState == eSetWzrdState.eSpwsUnknown) {
                m_eSetWzrdState = eSetWzrdState.eSpwsELEopt;
            }
            m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
            m_oElb.WizardWantedStateSet(true);
            this.Invalidate();
        }

        private void WizardDlgPush() {
            WizardDlgPush(false);
        }
        /// <summary>
        /// Closes and disposes the shared wizard and resets the step to 0. Its text is kept for the
        /// next tab while Bluetooth mode is on. When leaving a tab, the OnWizardDlgClosed hook is
        /// skipped.
        /// </summary>
        private void WizardDlgPush(bool bLeavingTab) {
            
			if (m_oWizardDlg != null) {
                if (m_oElb.OBBA_modeGet() != ValvoVik.eOBBAmode.eObbamOFF) { //retain search progress info in wizard dialog
                    m_strWzrdTextBody4otherTab = m_oWizardDlg.TextBody;
                } else {
                    m_strWzrdTextBody4otherTab = "";
                }
                WizardArrBtnsDisable();
                m_oWizardDlg.Close();
				m_oWizardDlg.Dispose();
				m_oWizardDlg=null;
                if (bLeavingTab == false) {
                    OnWizardDlgClosed();
                }
                m_nWizardCurrStepCode = 0;
            }
        }
        /// <summary>
        /// Creates the shared wizard if needed, or updates it for the given step: title, body,
        /// arrows, bottom button, size and position. The step and originator are packed by callers
        /// such as WizardRepaint; the originator is only used by callers for tracing.
        /// </summary>
        private void WizardDlgPop(int nWizardStepCode, int nCodeOriginator) {
            if (m_bWizardSuspend == true) {
                return;
            }
            // Step 0 with no open wizard means there is nothing to close or show.
            if (nWizardStepCode == 0 && m_oWizardDlg == null) {
                return;
            }

            // True when the step code differs from the last one, so OnWizardDlgOpened at the end
            // runs only when the step changes.
            bool bSuccessiveCallForSameState = (m_nWizardCurrStepCode == nWizardStepCode) ? false : true ;
            m_nWizardCurrStepCode = nWizardStepCode;

            bool bProgBarEnabled = false;
            bool bNewDlg = false;
            // Each handler is attached only when a dialog is created, so a reused dialog never
            // gets duplicate handlers.
            if (m_oWizardDlg == null) {// new wizard dialog!
                bNewDlg = true;
                m_oWizardDlg = new LorvorixWizardDlg();
                m_oWizardDlg.ControlToLockTo = this;
                m_oWizardDlg.Text = "";
                m_oWizardDlg.BottomBtnClicked += new ButtonClicked(m_oWizardDlg_BottomBtnClicked);
                m_oWizardDlg.LeftBtnClicked += new ButtonClicked(m_oWizardDlg_LeftBtnClicked);
                m_oWizardDlg.RightBtnClicked += new ButtonClicked(m_oWizardDlg_RightBtnClicked);
                m_oWizardDlg.CancelBtnClicked += new ButtonClicked(m_oWizardDlg_CancelBtnClicked);
                m_oWizardDlg.Paint += new PaintEventHandler(m_oWizardDlg_Paint);
                m_oWizardDlg.LastDeviceStateChanged += new StateChanged(m_oWizardDlg_LastDeviceStateChanged);
                if (m_oElb.OBBA_modeGet() != ValvoVik.eOBBAmode.eObbamOFF) { //restore search progress info in wizard dialog
                    m_oWizardDlg.TextBody = m_strWzrdTextBody4otherTab;
                }
            }
            m_strWzrdTextBody4otherTab = ""; //<--- now its committed


            m_oWizardDlg.ChkLastDeviceVisible = false;

            m_oWizardDlg.Opacity=
                (this.m_bWzrdDlgOpacity == true) ? m_dWizardOpacity : 1.0;

            int nCodeDetail = 0;
            bool bLeftBtn = true;
            bool bRightBtn = true;
            bool bCancelBtn = m_oElb.CalibrationStateGet(true);
            int nCurrStepNr = 0;                           
            int nBottomBtnTextCode = 0;
            string strLegalEleText = "";
            string strCurrEleText = "";
			
            // set the rect properties
            m_oWizardRect.Width = WizardGetDlgWidth();


            string strWizBody = m_oWizardDlg.TextBody;
            // Steps 9 to 12 use the attention layout, centred on the tab: a tab 800 wide and a
            // dialog 300 wide give a left edge of (800 - 300) / 2 = 250. Other steps sit at
            // STATICWIZARD_LEFT and STATICWIZARD_TOP with their body cleared.
            if (nWizardStepCode == 9 || nWizardStepCode == 10 || nWizardStepCode == 11 ||
                nWizardStepCode == 12) { // @calib
                if (m_oWizardDlg.AttentionDlgMode == false) {
                    m_oWizardDlg.AttentionDlgMode = true;
                }
                m_oWizardRect.Height = 200;
                m_oWizardDlg.WizardPosLeft = m_oWizardRect.X = (this.Width - m_oWizardDlg.Width) / 2;
                m_oWizardDlg.WizardPosTop = m_oWizardRect.Y = (this.Height - m_oWizardDlg.Height) / 2;
            } else {
                if (m_oWizardDlg.AttentionDlgMode == true) {
                    m_oWizardDlg.AttentionDlgMode = false;
                }
                m_oWizardRect.Height = 200;
                m_oWizardDlg.WizardPosLeft = m_oWizardRect.X = STATICWIZARD_LEFT;
                m_oWizardDlg.WizardPosTop = m_oWizardRect.Y = STATICWIZARD_TOP;
                strLegalEleText = translate(55150);
                strCurrEleText = translate(55149);
                m_oWizardDlg.TextBody = "";
            }

            switch ((int)nWizardStepCode) {
                default:
                    // An unknown step closes the wizard.
                    WizardDlgPush(false);
                    return;
                case (int)eWizState.eWzrdMyoTestConnection:
                case (int)eWizState.eWzrdMyoTestSignal:
                    if (m_nTabCode == OB_ELB_ED_SELECTION) {
                        m_oWizardRect.Height = 250;
                    }
                    // The connection step is shown while the MyoTest wizard is still at its
                    // connection state, while the device is not connected, or while a connection
                    // is being made. Otherwise the signal step is shown.
                    if (m_eMteWzrdState == eMteWzrdState.eMwsConnection || m_oElb.Connected() == false || m_bConnecting == true) {
                        m_oWizardRect.Height = 250;
                        nCurrStepNr = 1;
                        strCurrEleText = translate(55149) + ": " + translate(55130);
                        nBottomBtnTextCode = 55073;
                        m_oWizardDlg.TextTitle = translate(55125);
						
                        bLeftBtn = bRightBtn = false;

                        // The "use last device" box appears only when both the name and the
                        // address of a device are stored; it stays disabled except in the
                        // idle-disconnected branch below.
                        if (m_strOBBAlastDeviceName.Length > 0 && m_strOBBAlastDeviceAddress.Length > 0) {
                            m_oWizardDlg.ChkLastDeviceVisible = true;
                            m_oWizardDlg.ChkLastDeviceChecked = m_bOBBAlastDeviceUse;
                            m_oWizardDlg.ChkLastDeviceText = GetTranslation(55247).Replace("%DEVICE%", "DynamicArm®") + ":";
                            string strToolTip = GetTranslation(55248).Replace("%BTNAME%", m_strOBBAlastDeviceName);
                            m_oWizardDlg.ChkLastDeviceToolTip = strToolTip.Trim();
                            m_oWizardDlg.ChkLastDeviceEnabled = false;
                        }
						
                        // While connecting, Cancel is disabled. The body shows the fixed
                        // connecting text without Bluetooth, or keeps the existing progress text
                        // with Bluetooth.
                        if (m_bConnecting == true) {
                            bCancelBtn = false;
                            if (m_oElb.OBBA_modeGet() == ValvoVik.eOBBAmode.eObbamOFF) {
                                m_oWizardDlg.TextBody = translate(55137);
                            } else {
                                m_oWizardDlg.TextBody = strWizBody;
                            }
                        } else if (m_bCurrentlyOBBAshutdown == true) {
                            m_oWizardDlg.BottomBtnEnabled = false;
                            DlgProgressInfoOBBAPortInvoke(0, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoUserDecision, "");
                        } else if (m_oElb.Connected() == true) {
                            m_oWizardDlg.TextBody = translate(55136);
                            nBottomBtnTextCode = 55135;
                            bRightBtn = true;
                        } else {
                            bCancelBtn = false;
                            if (m_bConnectionJustLost == true) {
                                m_oWizardDlg.TextBody = translate(55167);
                            } else {
                                m_oWizardDlg.TextBody = translate(55127);
                            }
                            nBottomBtnTextCode = 55126;
                            m_oWizardDlg.ChkLastDeviceEnabled = true;
                            m_oWizardDlg.BottomBtnEnabled = true;
                            m_oWizardDlg.Invalidate();
                        }

                    } else {
                        nCurrStepNr = 2;
                        strLegalEleText = translate(55150) + ": " + translate(55125);
                        strCurrEleText = translate(55149) + ": " + translate(55132);
                        m_oWizardDlg.TextTitle = translate(55130);
                        m_oWizardDlg.TextBody = translate(55131);
                        if (this.SignalDump == true) {
                            nBottomBtnTextCode = 55035;
                        } else {
                            nBottomBtnTextCode = 55034;
                        }
                    }
                    break;
                // While a motion dump runs, the step is taller and both arrows are disabled;
                // otherwise the right arrow is enabled only when CalibrationStateGet returns true.
                case (int)eWizState.eWzrdMyoTestMotion:
                    nCurrStepNr = 3;
                    m_oWizardDlg.TextTitle = translate(55132);
                    if (m_oElb.MotionDumpRunning() == true) {
                        nCodeDetail = 2;
                        m_oWizardRect.Height = 360;
                        m_oWizardDlg.TextBody = translate(55134);
                        nBottomBtnTextCode = 55200;
                        bRightBtn = false;
                        bLeftBtn = false;
                    } else {
                        m_oWizardRect.Height = 240;
                        strLegalEleText = translate(55150) + ": " + translate(55130);
                        strCurrEleText = translate(55149) + ": " + translate(55138);
                        nCodeDetail = 1;

                        m_oWizardDlg.TextBody = translate(55133) + "\r\n\r\n" + translate(55242);
                        nBottomBtnTextCode = 55041;
                        if (m_oElb.CalibrationStateGet(true) == false) {
                            bRightBtn = false;
                        }
                    }
                    WizardDlgSize(nWizardStepCode, nCodeDetail, m_oWizardDlg.TextBody, ref m_oWizardRect);
                    break;
                // The Selection steps: signal and co-contraction first (step 4), then the
                // component selector (step 5), whose body text names the translated "show all"
                // check box.
                case (int)eWizState.eWzrdElbContactIdeal1:
                    if (m_eSelWzrdState == eSelWzrdState.eSwsSignalAndCoCo) {
                        nCurrStepNr = 4;
                        strLegalEleText = translate(55150) + ": " + translate(55132);
                        strCurrEleText = translate(55149) + ": " + translate(55140);
                        m_oWizardDlg.TextTitle = translate(55138);
                        m_oWizardDlg.TextBody = translate(55139);
                        m_oWizardRect.Height = 250;
                    } else if (m_eSelWzrdState == eSelWzrdState.eSwsComponentSelector) {
                        nCurrStepNr = 5;
                        strLegalEleText = translate(55150) + ": " + translate(55138);
                        strCurrEleText = translate(55149) + ": " + translate(55143);
                        m_oWizardDlg.TextTitle = translate(55140);
                        string strWzrdMsgStr = translate(55141);
                        m_oWizardDlg.TextBody = strWzrdMsgStr.Replace("%SHOWALLCHKTEXT%", translate(54117));
                        m_oWizardRect.Height = 440;
                    }
                    break;

                // The Setup sub-state picks steps 6 to 8, and WizardDlgSize receives detail codes
                // 1 to 3 for them.
                case (int)eWizState.eWzrdSettingsELEopt:
                    m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);

                    if (m_eSetWzrdState == eSetWzrdState.eSpwsELEopt) {
                        strLegalEleText = translate(55150) + ": " + translate(55140);
                        strCurrEleText = translate(55149) + ": " + translate(55144);
                        nCurrStepNr = 6;
                        m_oWizardDlg.TextTitle = translate(55143);
                        m_oWizardDlg.TextBody = translate(55142);
                        WizardDlgSize(nWizardStepCode, 1, "", ref m_oWizardRect);
                    } else if (m_eSetWzrdState == eSetWzrdState.eSpwsFeedback) {
                        strLegalEleText = translate(55150) + ": " + translate(55143);
                        strCurrEleText = translate(55149) + ": " + translate(55146);
                        nCurrStepNr = 7;
                        m_oWizardDlg.TextTitle = translate(55144);
                        m_oWizardDlg.TextBody = translate(55145);
                        WizardDlgSize(nWizardStepCode, 2, "", ref m_oWizardRect);
                    } else if (m_eSetWzrdState == eSetWzrdState.eSpwsSpeed) {
                        strLegalEleText = translate(55150) + ": " + translate(55144);
                        strCurrEleText = translate(55152);
                        nCurrStepNr = 8;
                        m_oWizardDlg.TextTitle = translate(55146);
                        m_oWizardDlg.TextBody = translate(55147);
                        WizardDlgSize(nWizardStepCode, 3, "", ref m_oWizardRect);
                    }
                    break;
                case (int)eWizState.eWzrdCalibrationWardRestartDlg:
                    if (m_nTabCode == OB_ELB_ED_SELECTION) {
                        m_oWizardDlg.TextBody = translate(55177);
                    } else {
                        m_oWizardDlg.TextBody = translate(55176);
                    }
                    nBottomBtnTextCode = 55175;
                    m_oWizardRect.Width = 300;
                    break;
                // The derived tab's opened hook runs with its painting suppressed, and the wizard
                // is then marked as wanted again.
                case (int)eWizState.eWzrdCalibrationWardRibbonDlg:
                    m_bSuppressPaintOfDerivedClass = true;
                    OnWizardDlgOpened();
                    m_bSuppressPaintOfDerivedClass = false;
                    WizardReOpen();
                    m_oWizardDlg.TextBody = translate(55181);
                    nBottomBtnTextCode = 55175;
                    m_oWizardRect.Width = 300;
                    break;
                case (int)eWizState.eWzrdCalibrationECstartConfirm:
                    m_oWizardDlg.TextBody = translate(55182);
                    nBottomBtnTextCode = 55183;
                    m_oWizardRect.Width = 300;
                    break;
                case (int)eWizState.eWzrdCalibrationFinished:
                    m_oWizardDlg.TextBody = translate(55184);
                    nBottomBtnTextCode = 0;
                    m_oWizardRect.Width = 300;
                    break;
            }

            // Shows the step as "n / 8"; steps that set no number show "0 / 8".
            m_oWizardDlg.TextBottom = nCurrStepNr.ToString() + " / 8";
            m_oWizardDlg.TopArrBtnLeftToolTipText = strLegalEleText;
            m_oWizardDlg.TopArrBtnRightToolTipText = strCurrEleText;


            m_oWizardDlg.CancelBtnToolTipText = translate(55148);

            m_oWizardDlg.m_nCurrentState = nWizardStepCode;

            m_oWizardDlg.Width = m_oWizardRect.Width;
            m_oWizardDlg.Height = m_oWizardRect.Height;


            m_oWizardDlg.CancelBtnEnabled = bCancelBtn;
            if (nBottomBtnTextCode > 0) {
                m_oWizardDlg.BottomBtn = translate(nBottomBtnTextCode);
            }else{
                m_oWizardDlg.BottomBtn = "";
            }
            m_oWizardDlg.ProgressBarEnabled = bProgBarEnabled;

            m_oWizardDlg.TopArrBtnLeftEnabled = bLeftBtn;
            m_oWizardDlg.TopArrBtnRightEnabled = bRightBtn;

            // A new dialog is shown with the tab's top-level control as its owner; an existing one
            // is only updated.
            if (bNewDlg == true) {
                m_oWizardDlg.Show(this.TopLevelControl);
            }
            // Passes both window handles and the wizard position to the EMG library.
            MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetWizardWnd(this.Handle, m_oWizardDlg.Handle, m_oWizardRect.X, m_oWizardRect.Y);

            m_oWizardDlg.Invalidate();

            if (bSuccessiveCallForSameState == true) {
                OnWizardDlgOpened();
            }
        }
        private void m_oWizardDlg_Paint(object sender, PaintEventArgs e) {

        }

        /// <summary>
        /// Stores the user's choice in memory and in the MyoTest tab's machine settings, because
        /// only that tab reads the setting back.
        /// </summary>
        private void m_oWizardDlg_LastDeviceStateChanged(bool bState) {
            m_bOBBAlastDeviceUse = bState;
            EdElbBASE oTab = (EdElbBASE)EditorByTabCodeGet(MELTAZA.ELNOREN.Editors.EdElbBASE.OB_ELB_ED_MYOTEST);
            if (oTab != null) {
                oTab.AppSettings.SetMachineSetting("LastBluetoothDevice_Try", m_bOBBAlastDeviceUse);
                oTab.AppSettings.WriteSettings();
            }
        }
        public virtual void OnWizardDlgOpened(){
			//intentionally left blank here  
        }
        public virtual void OnWizardDlgClosed(){
			//intentionally left blank here  
        }
        public bool WizardOpened {
            get {
                if (m_oWizardDlg == null) {
                    return false;
                }
                return true;
            }
        }

        private void m_oWizardDlg_CancelBtnClicked(object sender, System.EventArgs e){
            WizardClose();
        }


        /// <summary>
        /// Disables the dialog first so that no further click arrives while it closes. It then
        /// tells the native side that the wizard is no longer wanted, and the high word 0x0341
        /// (833) makes the active tab run OnWizardDlgClosed.
        /// </summary>
        public void WizardClose() {
            if (m_oWizardDlg != null) {

                m_oWizardDlg.CancelBtnEnabled = false;
                m_oWizardDlg.Enabled = false;
                WizardDlgPush();
                m_oElb.SetupTabWizardStateSet((byte)eSetWzrdState.eSpwsUnknown); // Pseudostate unknown...when told so, it's good enough.
                m_oElb.WizardWantedStateSet(false);
                ActiveEditorRepaint();
                int nESMSG_WM = 0x03410000;
                m_oElb.SendWM2ActiveTab(257, nESMSG_WM, 0);
            }
        }

        /// <summary>
        /// The action depends on the wizard's current step.
        /// </summary>
        private void m_oWizardDlg_BottomBtnClicked(object sender, System.EventArgs e){
            int nWM_ELB_MTE_START_WIZARD = 0;
            switch (m_oWizardDlg.m_nCurrentState) {
                case (int)eWizState.eWzrdMyoTestConnection:
                case (int)eWizState.eWzrdMyoTestSignal:
                    // At the connection state, the button toggles: a running or pending connection
                    // is stopped (through the adapter driver with Bluetooth, otherwise by
                    // disconnecting), and the wizard delay is requested only if a connection was
                    // still pending. Otherwise a connection is started, and connecting is flagged
                    // before Connect so that the wizard shows the connecting text.
                    if (m_eMteWzrdState == eMteWzrdState.eMwsConnection) {
                        m_bConnectionJustLost = false;
                        if (m_bConnecting == true || m_oElb.Connected() == true) {
                            m_bTmrWizardDelayRequested = m_bConnecting == true ? true : false;
                            if (m_oElb.OBBA_modeGet() != ValvoVik.eOBBAmode.eObbamOFF) {
                                string strLogMsg = "OBBA: stopping bluetooth connection after user had stopped connection at wizard.";
                                m_oElb.OBBA_Log(strLogMsg, false, true);
                                OBBAConnectionStop(false);
                            } else {
                                m_oElb.Disconnect();
                            }
                            m_oElb.PaintCurrentTab();
                            ConnectingEx = false;
                            m_eSetWzrdState = eSetWzrdState.eSpwsUnknown;
                            m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
                            WizardRepaint(1, 2);
                        } else {
                            ConnectingEx = true;
                            WizardRepaint(1, 3);
                            m_oElb.Connect();
                        }
                    } else { // change from start to stop and wizardstateset to siganl state
                        // At the signal state, the button toggles the signal dump and repaints
                        // step 2.
                        this.SignalDump = (this.SignalDump == true) ? false : true;
                        WizardRepaint(2, 51);
                    }
                    break;

                case (int)eWizState.eWzrdMyoTestMotion:
                    // High word 0x033E is 830, so the active tab raises CalibrationModeChanged and
                    // pops wizard step 3.
                    nWM_ELB_MTE_START_WIZARD = 0x033E0000;
                    m_oElb.SendWM2ActiveTab(257, nWM_ELB_MTE_START_WIZARD, 0);
                    break;

                case (int)eWizState.eWzrdCalibrationWardRestartDlg:
                case (int)eWizState.eWzrdCalibrationWardRibbonDlg:
                    this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik Calibration Tab"));
                    break;

                case (int)eWizState.eWzrdCalibrationECstartConfirm:
                    this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik Setup Tab"));
                    break;
            }
        }
        /// <summary>
        /// Order: close the wizard, run the derived hook, start the idle timer, show the indicator
        /// as connected, switch the EMG tabs to the current boost, store the offline data, and
        /// re-lay out the Customizing tab when offline data exists.
        /// </summary>
        private void _ConnectionEstablished() {
            WizardClose();
            ConnectionEstablished();
            OnIdle_Start();
            ConProgrCtrl_StateSet(MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsConnected);

            BoostStateSetEx(MELTAZA.TORTALIN.EMG.BoostState.Current);

            m_oOffDat.OfflineData_SaveToDataBlob();
            if (m_oOffDat.OfflineDataAvailable == true) { // force okay button into visible area and a.s.a.p...
                ResizeCustomizingTab();
            }
        }
        /// <summary>
        /// Stops the idle timer first, so no tick runs during the suspend. Tabs still showing the
        /// device's current boost go back to the default boost.
        /// </summary>
        private void _ConnectionSuspended() {
            OnIdle_Stop();
            ConnectionSuspended();
            ConProgrCtrl_StateSet(MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsDisconnected);
            if (emgWindow1 != null) {
                if (emgWindow1.BoostState == MELTAZA.TORTALIN.EMG.BoostState.Current) {
                    BoostStateSetEx(MELTAZA.TORTALIN.EMG.BoostState.Default);
                }
            }
            if (m_oOffDat.OfflineDataAvailable == true) {
                ResizeCustomizingTab();
            }
        }
        private void ResizeCustomizingTab() {
            EdElbBASE oCustomizingTab = EditorByTabCodeGet(MELTAZA.ELNOREN.Editors.EdElbBASE.OB_ELB_ED_CUSTOMIZING);
            if (oCustomizingTab != null) {
                oCustomizingTab.ResizeTab();
            }
        }
        /// <summary>
        /// Hook used by the Customizing tab; the base version does nothing.
        /// </summary>
        public virtual void ResizeTab(){
        }
        /// <summary>
        /// Keeps the boost state equal on MyoTest, Setup and Customizing, the tabs that carry an
        /// EMG window.
        /// </summary>
        public override void BoostStateSetEx(MELTAZA.TORTALIN.EMG.BoostState bstState) { // synchronize all tabs which have an EmgWindow
            m_oEditors.Reset();
            foreach (EdElbBASE oTab in m_oEditors) {
                if (oTab != null) {
                    switch (oTab.m_nTabCode) {
                        case MELTAZA.ELNOREN.Editors.EdElbBASE.OB_ELB_ED_MYOTEST:
                        case MELTAZA.ELNOREN.Editors.EdElbBASE.OB_ELB_ED_SETUP:
                        case MELTAZA.ELNOREN.Editors.EdElbBASE.OB_ELB_ED_CUSTOMIZING:
                            if (oTab.emgWindow1 != null) {
                                oTab.emgWindow1.BoostState = bstState;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        public virtual void ConnectionEstablished(){
            // do nothing intendedly here
        }
        public virtual void ConnectionSuspended(){
            // do nothing intendedly here
        }
        /// <summary>
        /// Goes one element back: from the signal state to the connection state, from motion to the
        /// MyoTest tab, from the component selector to the signal step, through the Setup
        /// sub-states, or to the previous tab at the first sub-state.
        /// </summary>
        private void m_oWizardDlg_LeftBtnClicked(object sender, System.EventArgs e){
            switch (m_oWizardDlg.m_nCurrentState) {
                case (int)eWizState.eWzrdMyoTestConnection :
                    break;
                case (int)eWizState.eWzrdMyoTestSignal:
                    m_eMteWzrdState = eMteWzrdState.eMwsConnection;
                    this.WizardDlgPop(1, 5);
                    break;
                case (int)eWizState.eWzrdMyoTestMotion:
                    WizardArrBtnsDisable();
                    this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik MyoTest Tab"));
                    if (m_oWizardDlg != null) {
                        m_oWizardDlg.Invalidate();
                    }
                    break;
                case (int)eWizState.eWzrdElbContactIdeal1:
                    if (m_eSelWzrdState == eSelWzrdState.eSwsSignalAndCoCo) {
                        WizardArrBtnsDisable();
                        this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik Calibration Tab"));
                        if (m_oWizardDlg != null) {
                            m_oWizardDlg.Invalidate();
                        }
                    } else if (m_eSelWzrdState == eSelWzrdState.eSwsComponentSelector) {
                        m_eSelWzrdState = eSelWzrdState.eSwsSignalAndCoCo;
                        WizardRepaint(4, 11);
                    }
                    break;

                case (int)eWizState.eWzrdSettingsELEopt:
                    if (m_eSetWzrdState == eSetWzrdState.eSpwsELEopt) {
                        WizardArrBtnsDisable();
                        this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik Selection Tab"));
                    } else if (m_eSetWzrdState == eSetWzrdState.eSpwsFeedback) {
                        m_eSetWzrdState = eSetWzrdState.eSpwsELEopt;
                        m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
                        this.ActiveEditorRepaint();
                    } else if (m_eSetWzrdState == eSetWzrdState.eSpwsSpeed) {
                        m_eSetWzrdState = eSetWzrdState.eSpwsFeedback;
                        m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
                        this.ActiveEditorRepaint();
                    }
                    break;
                default:
                    break;
            }
        }
        private void WizardArrBtnsDisable() {
            if (m_oWizardDlg != null) {
                m_oWizardDlg.TopArrBtnLeftEnabled = false;
                m_oWizardDlg.TopArrBtnRightEnabled = false;
            }
        }
        /// <summary>
        /// Goes one element forward: connection to signal level, signal to the Calibration tab,
        /// motion to the Selection tab, signal step to component selector, selector to the Setup
        /// tab, then through the Setup sub-states. After the speed sub-state the wizard closes.
        /// </summary>
        private void m_oWizardDlg_RightBtnClicked(object sender, System.EventArgs e){
            switch (m_oWizardDlg.m_nCurrentState) {
                case (int)eWizState.eWzrdMyoTestConnection:
                case (int)eWizState.eWzrdMyoTestSignal:
                    if (m_eMteWzrdState == eMteWzrdState.eMwsConnection) {
                        m_eMteWzrdState = eMteWzrdState.eMwsSignalLevel;
                        WizardRepaint(2, 20);
                    } else {
                        WizardArrBtnsDisable();
                        this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik Calibration Tab"));
                        if (m_oWizardDlg != null) {
                            m_oWizardDlg.Invalidate();
                        }
                    }
                    break;
                case (int)eWizState.eWzrdMyoTestMotion:
                    WizardArrBtnsDisable();
                    this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik Selection Tab"));
                    if (m_oWizardDlg != null) {
                        m_oWizardDlg.Invalidate();
                    }
                    break;
                case (int)eWizState.eWzrdElbContactIdeal1:
                    if (m_eSelWzrdState == eSelWzrdState.eSwsSignalAndCoCo) {
                        m_eSelWzrdState = eSelWzrdState.eSwsComponentSelector;
                        WizardRepaint(4, 10);
                    } else {
                        if (m_eSetWzrdState == eSetWzrdState.eSpwsUnknown) {
                            m_eSetWzrdState = eSetWzrdState.eSpwsELEopt;
                        }
                        m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
                        WizardArrBtnsDisable();
                        this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("ValvoVik Setup Tab"));
                    }
                    break;
                case (int)eWizState.eWzrdSettingsELEopt:
                    if (m_eSetWzrdState == eSetWzrdState.eSpwsELEopt) {
                        m_eSetWzrdState = eSetWzrdState.eSpwsFeedback;
                        m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
                        this.ActiveEditorRepaint();
                    } else if (m_eSetWzrdState == eSetWzrdState.eSpwsFeedback) {
                        m_eSetWzrdState = eSetWzrdState.eSpwsSpeed;
                        m_oElb.SetupTabWizardStateSet((byte)m_eSetWzrdState);
                        this.ActiveEditorRepaint();
                    } else {
                        m_oElb.WizardWantedStateSet(false);
                        WizardDlgPush();
                        m_oElb.SetupTabWizardStateSet((byte)eSetWzrdState.eSpwsUnknown);
                        ActiveEditorRepaint();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Packs job and debug code into lParam under sub-code 0x0352 (850). WizardRepaint(4, 10)
        /// sends lParam 0x0004000A, and the active tab pops step 4 with originator 10; only the low
        /// byte of the debug code arrives.
        /// </summary>
        private void WizardRepaint(int nJob, int nDebugCode) {
            int nESMSG_WM = 0x03520000;
            int nFmId = 0x00000000;
            nFmId = nJob << 16;
            nFmId |= nDebugCode;
            m_oElb.SendWM2ActiveTab(257, nESMSG_WM, nFmId);
        }
        /// <summary>
        /// Sub-code 0x0353 (851) makes the active tab invalidate itself.
        /// </summary>
        private void ActiveEditorRepaint() {
            int nESMSG_WM = 0x03530000;
            int nFmId = 0;
            m_oElb.SendWM2ActiveTab(257, nESMSG_WM, nFmId);
        }

        public void PassCurrentCalibrationMode(bool bCalibrationON, string strBtnText) {
            if (m_oWizardDlg != null) {
                m_oWizardDlg.BottomBtn = strBtnText;
                m_oWizardDlg.Invalidate();
            }
        }
        public void PassCurrentEMGcommand(string strCommand) {
            if (m_oWizardDlg != null) {
                m_oWizardDlg.BottomBtn = strCommand;
                m_oWizardDlg.Invalidate();
            }
        }




        /// <summary>
        /// Reads the device's current program with logging code 1. An empty name ends the check. A
        /// known program is selected in the UI when it matches the flash. If it differs and no
        /// temporary change is pending, it is saved back to the ini files. An unknown program
        /// (index below 0) is added as a custom program only if the user answers Yes.
        /// </summary>
        public void ProgramFromElbow_Check() {
            int nZbProgInd = -1; // inital only to avoid warnings at compiler
            string strProgramName = ""; // inital only to avoid warnings at compiler
            bool bDifferFromFlash = false; // inital only to avoid warnings at compiler
            bool bProTempNotYetSavedToFlash = false;
            m_oIniFiles.CurrElbProgname = "";
            m_oIniFiles.CurrIniProgram = -1;

            if (m_oElb.IniProgramGetCurrent(ref nZbProgInd, ref strProgramName, ref bProTempNotYetSavedToFlash, ref bDifferFromFlash, 1)) {

                m_oIniFiles.CurrElbProgname = strProgramName;
                if (m_oIniFiles.CurrElbProgname.Length <= 0) {
                    return;
                }

                bool bSuccess = false;
                m_oIniFiles.CurrIniProgram = nZbProgInd;

                if (nZbProgInd >= 0) {
                    if (bDifferFromFlash == false) {
                        this.ProgramOfElbowSelectAtUI(nZbProgInd);
                        return; //-->must return in both cases!!!
                    } else {
                        if (bProTempNotYetSavedToFlash == false) {
                            m_oElb.Log("C# editor " + m_strName + ": the program '" + strProgramName + "' differs to the existing program at the ini files.  It will be automatically updated at UserDef.ini.\n");

                            // auto-data hand back
                            bSuccess = false;
                            bSuccess = m_oElb.IniProgramSave(ref nZbProgInd, ref strProgramName, ref bSuccess);
                            return;
                        }
                    }
                } else {
                    // question dialog which asks the user if the program should be stored as custom program
                    string strMsg = translate(55174);
                    string strFormatedMsg = strMsg.Replace("%PROGNAME%", m_oIniFiles.CurrElbProgname);
                    DialogResult iAnswer = MessageBox.Show(strFormatedMsg, translate(55173), MessageBoxButtons.YesNo);
                    if (iAnswer == DialogResult.No) {
                        return;
                    }
                    m_oElb.Log("C# editor " + m_strName + ": the program '" + strProgramName + "' is not existing at the ini files.  User decided at initial dialog to added it as custom program to UserDef.ini.\n");
                    bSuccess = false;
                    bSuccess = m_oElb.IniProgramSave(ref nZbProgInd, ref strProgramName, ref bSuccess);
                    if (bSuccess) {
                        m_oIniFiles.ContentRead();
                        ProgramOfElbowSelectAtUI(nZbProgInd);
                        ProgramNameDisplay();
                    }
                }
            }
        }





        /// <summary>
        /// Suspends the idle check while the device is queried, restoring the earlier state at the
        /// end. Only the save-as path opens the name dialog, ending a running signal dump for its
        /// duration; without bSaveAs, bRefreshIniFiles stays false and nothing is written. A chosen
        /// name is saved to the device when connected, or into the offline data otherwise. On
        /// success every editor is told through sub-code 0x0366 (870).
        /// </summary>
        public bool ProgramSave(bool bSaveAs) {
            int nZbIndex = 0;
            string strProgramName = "";
            bool bDifferFromFlash = false; // inital only to avoid warnings at compiler
            bool bProTempNotYetSavedToFlash = false; // inital only to avoid warnings at compiler
            bool bRefreshIniFiles = false;
            bool bPrevSuspendState = SuspendOnIdleCheck;
            SuspendOnIdleCheck = true;

            m_oElb.IniProgramGetCurrent(ref nZbIndex, ref strProgramName, ref bDifferFromFlash, ref bProTempNotYetSavedToFlash, 2);
            bool resumeEMG = false;



            if (bSaveAs == true) {
                if (this.SignalDump == true) {
                    resumeEMG = true;
                    this.SignalDump = false;
                }
                strProgramName = "";
                bRefreshIniFiles = ProgramSaveAsDlg(ref strProgramName);
            }


            if (bRefreshIniFiles) {
                
                bool bRv = false;
                bool bSaveSuccess = false;
                if (Connected) {
                    bSaveSuccess = m_oElb.IniProgramSave(ref nZbIndex, ref strProgramName, ref bRv);
                } else if (m_oOffDat.OfflineDataAvailable) {
                    bSaveSuccess = m_oElb.IniProgramSaveEx(ref nZbIndex, ref strProgramName, ref bRv, true, m_oOffDat.Settings._sOffDat);
                }
                if (bSaveSuccess == true) { 
                    RefreshIniFiles();
                    DynamicArmsSettingsChanged();
                    int nESMSG_WM = 0x03660000;
                    m_oElb.SendWM2AllOpenedEditors(257, nESMSG_WM, 0);
                }
            }
            this.Invalidate();

            if (resumeEMG == true) {
                this.SignalDump = true;
            }
            SuspendOnIdleCheck = bPrevSuspendState;

            return bRefreshIniFiles;
        }
        
		

        /// <summary>
        /// Lists only custom programs for overwrite and delete; the standard names go to a separate
        /// list. The dialog is centred on this tab, and the method returns true with the chosen
        /// name only when that name is non-empty.
        /// </summary>
        public bool ProgramSaveAsDlg(ref string strDefaultProgramName) {
            eProgDescription oProgDescr = new eProgDescription(false);
            oProgDescr.byLoggingCode = 5;
            m_oElb.IniProgramGetCurrent(ref oProgDescr.nZbProgInd, ref oProgDescr.strProgName, ref oProgDescr.bIsStdProgr, ref oProgDescr.bDiffer, oProgDescr.byLoggingCode);

            ValvoVik.DlgProgSaveAs oDlg = new ValvoVik.DlgProgSaveAs();
            oDlg.m_strTitle = translate(55115);
            oDlg.m_strBtnTextSave = translate(55107);
            oDlg.m_strBtnTextDelete = translate(55109);
            oDlg.m_strBtnTextCancel = translate(55073);
            oDlg.m_strSpecifiedNameOfStdProg = translate(55241);
            oDlg.m_strSpecifiedNameOfStdProgTitle = translate(55240);
            oDlg.m_strLabelProgramName = translate(55117);
            oDlg.m_strGroupBoxListAndDelete = translate(55118);

            oDlg.m_strLvwColProgNames = translate(55117);
            oDlg.m_strLvwColProgDate = translate(55119);
            oDlg.m_strReallyOverwriteProgram = translate(55120);
            oDlg.m_strReallyOverwriteProgramTitle = translate(55239);
            
            m_oIniFiles.m_oAllPrograms.Reset();
            oDlg.m_alStdProgs.Clear();
            foreach (MELTAZA.ELNOREN.Editors.EIF_Program oProg in m_oIniFiles.m_oAllPrograms) {
                if (oProg != null) {
                    if (oProg.m_bIsStdProg == false) {//no standard programs!!!
                        oDlg.ListViewCtrl_PopulateWithItem(oProg.m_csName, "");
                    } else {
                        oDlg.m_alStdProgs.Add(oProg.m_csName);
                    }
                }
            }

            Point oOriginalWndPos = PointToScreen(new Point(0, 0));
            int nX = oOriginalWndPos.X + (this.Width / 2) - (oDlg.Width / 2);
            int nY = oOriginalWndPos.Y + (Height / 2) - (oDlg.Height / 2);
            oDlg.DlgPosLeft = nX;
            oDlg.DlgPosTop = nY;

            oDlg.ShowDialog();
            if (oDlg.m_strResultingProgramName.Length > 0) {
                strDefaultProgramName = oDlg.m_strResultingProgramName;
                return true;
            } 
            return false;
        }

        /// <summary>
        /// Returns the tab's top-left corner in screen coordinates.
        /// </summary>
        public override void AbsoluteCoordinates_Get(ref Point pt) {
            pt = this.PointToScreen(new Point(0,0));						
        }
		
        public virtual bool ProgramOfElbowSelectAtUI(int nZbInd){
            return false;
        }
        public virtual void ProgramNameDisplay(){
            // do nothing intendedly here
        }
        /// <summary>
        /// Texts come from this file in XML form.
        /// </summary>
        protected override string TextDBFilename {
            get {
                return "ValvoVikText.dat";
            }
        }
        protected override bool TextDBXML {
            get {
                return true;
            }
        }
        
        /// <summary>
        /// Any language outside the seven listed falls back to "en". The ready flag is set before
        /// the many translate calls below, because translate returns "" until then. A Customizing
        /// tab that is not open defers its resize to the next BecomeActive.
        /// </summary>
        protected override void TranslateUI() {
            switch (Translator.CurrentLanguageISO) {
                case "en":
                    break;
                 case "de":
                    break;
                case "fr":
                    break;
                 case "es":
                    break;
                case "it":
                    break;
                 case "sv":
                    break;
                 case "nl":
                    break;
                default:
                    Translator.CurrentLanguageISO = "en";
                    break;
            }

            base.TranslateUI();
            m_bTranslationReady = true;



            if (m_oElb != null && _bValidWindow) {
               m_oElb.RefreshTranslation(this.m_nTabCode, (byte)((this.Visible == false) ? 0 : 1));
            }

            m_strTabBtnCaption = GetTranslation(m_nTabBtnTranslationCode);

            m_strDlgProgressPortOpening = GetTranslation(55068);
            m_strDlgProgressElbFoundAtPort = GetTranslation(55069);
            m_strDlgProgressDownloadingData = GetTranslation(55070);
            m_strDlgProgressCaption = GetTranslation(55071);
            m_strDlgProgressOpeningPorts = GetTranslation(55072);
            m_strDlgProgressBtnCancel = GetTranslation(55073);
            m_strCommFailedAtCmd = GetTranslation(55074);
            m_strCommErrCaption = GetTranslation(55075);
            m_strDlgProgressInspectingElbAtPort = GetTranslation(55076);
            m_strProgSaveTMEM = GetTranslation(55113);
            m_strProgramSelected = GetTranslation(55169);
            m_strProgramLastSelected = GetTranslation(55257);
            m_strProgramSelectedNone = GetTranslation(55170);
            m_strModified = GetTranslation(55171);
            m_strSavingUD2Elbow = GetTranslation(55112);
            m_strSavingProgramSettings2Elbow = GetTranslation(55113);
            m_strSaveProgramTitle = GetTranslation(55111);
            m_strLogChangeTitle = GetTranslation(55172);


            m_strObbaConn_55217 = GetTranslation(55217);
            m_strObbaConn_55218 = GetTranslation(55218);
            m_strObbaConn_55219 = GetTranslation(55219);
            m_strObbaConn_55220 = GetTranslation(55220);
            m_strObbaConn_55221 = GetTranslation(55221);
            m_strObbaConn_55222 = GetTranslation(55222);
            m_strObbaConn_55223 = GetTranslation(55223);
            m_strObbaConn_55224 = GetTranslation(55224);
            m_strObbaConn_55225 = GetTranslation(55225);
            m_strObbaConn_55226 = GetTranslation(55226);
            m_strObbaConn_55227 = GetTranslation(55227);
            m_strObbaConn_55228 = GetTranslation(55228);
            m_strObbaConn_55229 = GetTranslation(55229);
            m_strObbaConn_55230 = GetTranslation(55230);



            ToolStripMnuMngr oMnuMngr = new ToolStripMnuMngr();

            OBMenuStripItem mnu = (OBMenuStripItem)oMnuMngr.MenuItemFindByTag(this.mnuStripEditor.Items, "200");
            if (mnu != null) {
                mnu.Text = GetTranslation(55244);
            }
            mnu = (OBMenuStripItem)oMnuMngr.MenuItemFindByTag(this.mnuStripEditor.Items, "300");
            if (mnu != null) {
                mnu.Text = GetTranslation(55245);
            }





            EdElbBASE oTab = EditorByTabCodeGet(EdElbBASE.m_nTabCurrentlyOpened);
            if (oTab != null) {
                oTab.OfflineDataProgramNameDisplay();
            }

            if (m_nTabCode == OB_ELB_ED_CUSTOMIZING) {
                if (m_nTabCode == EdElbBASE.m_nTabCurrentlyOpened) {
                    ResizeEdElbBASE(m_nTabCode, this.ClientRectangle.Width, this.ClientRectangle.Height);
                } else {
                    m_bResizeOnNextOpening = true;
                }
            }
        }

        /// <summary>
        /// Returns "" before TranslateUI has run, and "null" when no translator exists.
        /// </summary>
        public virtual string translate(long lCode) {
            if (m_bTranslationReady) {
                if (Translator != null) {
                    return GetTranslation(lCode);
                }
                return "null";
            }
            return "";
        }

        /// <summary>
        /// Standard programs 1 to 9 map to every second code from 54201: program 4 gives 54201 + 2
        /// * 3 = 54207. Other numbers give a fixed placeholder.
        /// </summary>
        public string StandardProgramNameGet(int nStdProgNo) {
            string strRv = "";
            switch ((int)nStdProgNo) {
                case 1: strRv = translate(54201); break;
                case 2: strRv = translate(54203); break;
                case 3: strRv = translate(54205); break;
                case 4: strRv = translate(54207); break;
                case 5: strRv = translate(54209); break;
                case 6: strRv = translate(54211); break;
                case 7: strRv = translate(54213); break;
                case 8: strRv = translate(54215); break;
                case 9: strRv = translate(54217); break;
                default: strRv = "[unkown std.program]"; break;
            }
            return strRv;
        }

        /// <summary>
        /// Numbers the supported languages from 1 (en) to 7 (nl); any other language gives 0.
        /// </summary>
        public virtual byte LanguageCode() {
            switch (Translator.CurrentLanguageISO) {
                case "en": return 1;
                case "de": return 2;
                case "fr": return 3;
                case "es": return 4;
                case "it": return 5;
                case "sv": return 6;
                case "nl": return 7;
                default: return 0;
            }
        }
        /// <summary>
        /// Codes above 0 are translated; others return "~" followed by the key.
        /// </summary>
        protected override String OnTranslate(int nCode, Object key){
            if (nCode > 0) {
                return translate(nCode);
            } else {
                return "~" + key.ToString();
            }
        }

		/// <summary>
		/// Locks the UI, resets the progress phase flags, reuses or creates the shared dialog in
		/// style 1, centres it on this tab and shows it topmost with the save texts.
		/// </summary>
		public void DlgProgressSaveProgramOPEN(string strProgName) {
            this.TempUILock_Set(true);
            string strTitleBar = m_strSaveProgramTitle + " " + strProgName;
            string strBody = m_strSavingUD2Elbow;
            m_bDlgCmnProgressInitialized = false;
            m_bDlgCmnProgressStartedTMEM = false;
            if (m_DlgCmnProgress == null) {
                m_DlgCmnProgress = new ValvoVik.DlgElbCmnProgress();
            }
            m_DlgCmnProgress.Style = 1;
            Point oOriginalWndPos = PointToScreen(new Point(0, 0));
            int nX = oOriginalWndPos.X + (this.Width / 2) - (m_DlgCmnProgress.Width / 2);
            int nY = oOriginalWndPos.Y + (Height / 2) - (m_DlgCmnProgress.Height / 2);
            m_DlgCmnProgress.DlgPosLeft = nX;
            m_DlgCmnProgress.DlgPosTop = nY;
            m_DlgCmnProgress.Show(this);
            m_DlgCmnProgress.TopMost = true;
            m_DlgCmnProgress.Text = strTitleBar;
            m_DlgCmnProgress.DisplayText = strBody;
            m_DlgCmnProgress.Left = 500;
            m_DlgCmnProgress.Top = 500;
        }
        /// <summary>
        /// The first call sets the bar's range from its total. The first TMEM call switches the
        /// text to the program-settings message. Application.DoEvents lets the dialog repaint
        /// during the synchronous save.
        /// </summary>
        public void DlgProgressSaveProgramPROGRESS(int nCurrPos, int nTotalCount, bool bTMEM) {
            if (m_DlgCmnProgress != null) {
                if (m_bDlgCmnProgressInitialized == false) {
                    m_DlgCmnProgress.SetProgressBarRange(0, nTotalCount);
                    m_bDlgCmnProgressInitialized = true;
                }
                if (bTMEM == true && m_bDlgCmnProgressStartedTMEM == false) {
                    m_bDlgCmnProgressStartedTMEM = true;
                    m_DlgCmnProgress.DisplayText = this.m_strSavingProgramSettings2Elbow;
                }

                m_DlgCmnProgress.SetProgressBarPosition(nCurrPos);
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Unlocks the UI and disposes the shared dialog, then returns the focus to this tab.
        /// </summary>
        public void DlgProgressSaveProgramCLOSE() {
            this.TempUILock_Set(false);
            m_bDlgCmnProgressInitialized = false;
            if (m_DlgCmnProgress != null) {
                m_DlgCmnProgress.Close();
                m_DlgCmnProgress.Dispose();
                m_DlgCmnProgress = null;
            }
            this.Focus();
        }
		/// <summary>
		/// Creates and centres the dialog only when none exists; an open dialog is reused and only
		/// its texts change.
		/// </summary>
		public void DlgProgressOpen(string strTitleBar, string strBody) {
            this.TempUILock_Set(true);
            m_bDlgCmnProgressInitialized = false;
            m_bDlgCmnProgressStartedTMEM = false;
            if (m_DlgCmnProgress == null) {
                m_DlgCmnProgress = new ValvoVik.DlgElbCmnProgress();
                m_DlgCmnProgress.Style = 0;
                Point oOriginalWndPos = PointToScreen(new Point(0, 0));
                int nX = oOriginalWndPos.X + (this.Width / 2) - (m_DlgCmnProgress.Width / 2);
                int nY = oOriginalWndPos.Y + (Height / 2) - (m_DlgCmnProgress.Height / 2);
                m_DlgCmnProgress.DlgPosLeft = nX;
                m_DlgCmnProgress.DlgPosTop = nY;
                m_DlgCmnProgress.Show(this);
            }

            m_DlgCmnProgress.Text = strTitleBar;
            m_DlgCmnProgress.DisplayText = strBody;
            m_DlgCmnProgress.Left = 500;
            m_DlgCmnProgress.Top = 500;
            m_DlgCmnProgress.TopMost = true;
            Application.DoEvents();
        }
        public void DlgProgressClose() {
            this.TempUILock_Set(false);
            m_bDlgCmnProgressInitialized = false;
            if (m_DlgCmnProgress != null) {
                m_DlgCmnProgress.Close();
                m_DlgCmnProgress.Dispose();
                m_DlgCmnProgress = null;
            }
            this.Focus();
        }

        /// <summary>
        /// Updates the wizard text at once with Refresh, because the port scan blocks the message
        /// loop.
        /// </summary>
        private void DlgProgressInfoPortOpen(int nPortNo) {
            if (m_oWizardDlg != null) {
                m_oWizardDlg.TextBody = m_strDlgProgressPortOpening + nPortNo.ToString() + " ...";
                m_oWizardDlg.Invalidate();
                m_oWizardDlg.Refresh();
            }
        }
        private void DlgProgressInfoHWfound(int nPortNo) {
            if (m_oWizardDlg != null) {
                m_oWizardDlg.TextBody = m_strDlgProgressElbFoundAtPort + nPortNo.ToString() + ". " + m_strDlgProgressDownloadingData;
            }
        }
        /// <summary>
        /// With Bluetooth the text names the adapter's target device; otherwise it names the port
        /// being inspected.
        /// </summary>
        public void DlgProgressForConnection(int nPort) {
            if (m_oWizardDlg != null) {
                if (m_oElb.OBBA_modeGet() != ValvoVik.eOBBAmode.eObbamOFF) { //use bluetooth
                    m_oWizardDlg.TextBody = m_strObbaConn_55217.Replace("%DEVICENAME%", m_oOBBAdriver.PortSettings.BluetoothName);
                } else {
                    m_oWizardDlg.TextBody = m_strDlgProgressInspectingElbAtPort + nPort.ToString();
                }
            }
        }

		/// <summary>
		/// Draws the tab, then places the wizard button at the standard left and width, 12 pixels
		/// from the top, with its translated caption.
		/// </summary>
		public void OnDrawEx(ref System.Windows.Forms.Button oBtnWzrd){
            
            OnDraw();

            oBtnWzrd.Left=m_nWizardStdLeft; 
            oBtnWzrd.Top=12;
            oBtnWzrd.Width = WizardGetDlgWidth();
            oBtnWzrd.Text=translate(55153);

            EMGbuttonTextChanged();
        }
    
        /// <summary>
        /// With an EMG window it redraws the static thresholds, and while connected it re-reads the
        /// boost factors and thresholds from the device.
        /// </summary>
        public virtual void OnDraw() {
            EMGsetBtnText(m_strEMGbtnText);
            m_oElb.PaintCurrentTab();
            if (m_bEMG && this.Connected) {
                emgWindow1.Visible = true;
            }

            if (m_bEMG && emgWindow1 != null) {
                emgWindow1.SetHITH(m_byStaticThresholdHIGH, Color_HI);
                emgWindow1.SetOnTH(m_byStaticThresholdON, Color_ON);
                if (this.ConnectedEx == true) {
                    EMGboostFactorReadAndSet();
                    ThresholdsReadAndDrawAtEMG();
                }
            }
        }

        /// <summary>
        /// Acts only on a change. The idle check is suspended around the synchronous start or stop.
        /// The mode changes only when the native call succeeds and the user did not cancel.
        /// </summary>
        public bool SignalDump{
            set{
                if (value != m_bDumpMode) {
                    bool bPrevSuspendState = SuspendOnIdleCheck;
                    SuspendOnIdleCheck = true;
                    bool bCancel = false;
                    if (m_oElb.SignalDumpStart(value ? true : false, ref bCancel) == true) {
                        if (bCancel == false) {
                            SignalDumpModeChanged(value);
                        }
                    }
                    PaintBattCtrl(true);
                    SuspendOnIdleCheck = bPrevSuspendState;
                }
            }
            get{
                return m_bDumpMode;
            }
        }


        /// <summary>
        /// Returns whether a signal dump was running. If one was, it stops any dump synchronously,
        /// clears the mode and refreshes the EMG button.
        /// </summary>
        public bool StopDumpAndWait() {
            bool bRv = false;
            bool bDumpModeRunning = this.SignalDump;
            if (bDumpModeRunning == true) {
                bool bIndMovcart = m_oElb.DumpStopAnyWait();
                string strLog = "DUMP STOP: DumpStopAnyWait(sync cmd) returned '" + bIndMovcart.ToString() + "'.";
                m_oElb.Log(strLog);
                bRv = false;
                EMGstartStop(bRv);
                m_bDumpMode = bRv;
                EMGbuttonTextChanged();
            }
            return bDumpModeRunning;
        }
        /// <summary>
        /// Starting a signal dump ends calibration mode and marks the start, so that the next timer
        /// tick is skipped. It also makes a fading wizard fully visible again.
        /// </summary>
        private void SignalDumpModeChanged(bool bSignalDumpON) {
            if (bSignalDumpON == true) {
                if (m_bCalibrationMode != false) {
                    m_bCalibrationMode = false;
                }
            }
            EMGstartStop(bSignalDumpON);
            m_bDumpMode = bSignalDumpON;
            if (m_bDumpMode == true) {
                m_bDumpModeJustStarted = true;
            }
            EMGbuttonTextChanged();
            if (this.m_bWzrdDlgOpacity == true) {
                m_dWizardOpacity = 1.0; //make the wizard disply fully visible
            }
        }
        /// <summary>
        /// The button shows the stop text while a signal dump runs and the start text otherwise.
        /// </summary>
        public void EMGbuttonTextChanged() {
            if (this.SignalDump == true) {
                m_strEMGbtnText = translate(55035);
            } else {
                m_strEMGbtnText = translate(55034);
            }
            EMGsetBtnText(m_strEMGbtnText);
            
        }
        public virtual void EMGsetBtnText(String str){
            // empty intendedly here
        }
        public virtual void EMGstartStop(bool bStart){
            // empty intendedly here
        }
        public virtual void DynamicArmsSettingsChanged() {

        }
		/// <summary>
		/// Re-entry is blocked while a query runs. When disconnected, the states stay at their
		/// initial values. When connected, save-as is shown, but enabled only while no motion dump
		/// runs and CalibrationStateGet returns true. A known program index syncs the UI selection,
		/// and a pending temporary change enables Save and updates the TMEM user data, unless a
		/// progress dialog is open.
		/// </summary>
		public void IniProgramButtonStatesGet(ref IniProgBtnStates oBtnStates) {
            if (m_bBlockProgramState == true) {
                return;
            }
            m_bBlockProgramState = true;
            oBtnStates.Initialize();
            int nZbIndex = -1;
            string strProgramName = "";
            bool bDifferFromFlash = false;
            bool bProTempNotYetSavedToFlash = false;
            if (this.Connected == false) {
                m_bBlockProgramState = false;
                return;
            }
            bool bPrevSuspendState = SuspendOnIdleCheck;
            SuspendOnIdleCheck = true;
            m_oElb.IniProgramGetCurrent(ref nZbIndex, ref strProgramName, ref bDifferFromFlash, ref bProTempNotYetSavedToFlash, 0);
            oBtnStates.bBtnShowProgSaveAs = true;
            oBtnStates.bBtnEnableProgSaveAs = m_oElb.MotionDumpRunning() == true || m_oElb.CalibrationStateGet(true) == false ? false : true;
            if (nZbIndex >= 0) {
                if (m_oIniFiles.CurrIniProgram != nZbIndex) {
                    if (ProgramOfElbowSelectAtUI(nZbIndex) == true) {
                        m_oIniFiles.CurrIniProgram = nZbIndex;
                    }
                }
                if (bProTempNotYetSavedToFlash == true) {
                    oBtnStates.bBtnEnableProgSave = true;
                }
            }
            if (nZbIndex != -1) {
                if (bProTempNotYetSavedToFlash == true && m_DlgCmnProgress == null) {
                    strProgramName = "";
                    int nRv = 0;
                    m_oElb.TMEM_UpdateUserData(strProgramName, ref nRv);
                }
            }
            SuspendOnIdleCheck = bPrevSuspendState;
            m_bBlockProgramState = false;
		}
		/// <summary>
		/// Turns a TMEM modification code from 0 to 3 into log text; any other code is reported
		/// with its number.
		/// </summary>
		private string GetTMEMmodificationString(int nModificationCode) {
            switch ((int)nModificationCode) {
                case 0: return "nothing";
                case 1: return "program name";
                case 2: return "user data";
                case 3: return "program name and user data";
                default: return "unknown modification code returned: " + nModificationCode.ToString();
            }
        }
        /// <summary>
        /// Archives the EMG data for saving with two elevation values and repaints the EMG window.
        /// </summary>
        private void SignaledEMGsave() {
            double[] elev = new double[2];
            ArchiveEleSetting(true, elev);
            ArchiveDataEx(MELTAZA.TORTALIN.ArchiveData.ArchiveType.ForSave, AmputationSide, elev);
            emgWindow1.Invalidate();
        }
        public virtual void OnResizeEMG() {
        }
        private void SignaledEMGload() {
            ArchiveDataEx(MELTAZA.TORTALIN.ArchiveData.ArchiveType.ForOpen, AmputationSide, null);
            emgWindow1.Invalidate();
		}
        protected override string GetJobID() {
            return "ValvoVikEMG-ID";
        }
        protected override string EMGDataVersion {
            get {
                return "1.0";
            }
        }
        protected override string EMGDataDesc {
            get {
                return "EMG Signal captured by ValvoVik " + MELTAZA.Vienna.ElbSftCommon.Tools.ElbSft_VersionMajorNo.ToString() + "." + MELTAZA.Vienna.ElbSftCommon.Tools.ElbSft_VersionMinorNo.ToString();
            }
        }

        protected override string EMGInfoDesc {
            get {
                return "ValvoVik-InfoDescription";
            }
        }
        /// <summary>
        /// Returns 2 when the native part reports the right side, otherwise 1.
        /// </summary>
        protected override byte AmputationSide {
            get {
                return m_oElb.CarriedAtRightSide() ? (byte)2 : (byte)1; // 2 for the right side, 1 for the left one
            }
        }
        /// <summary>
        /// Clears the shared connected flag first. On the MyoTest tab, a Cancel in the program
        /// check refuses the close, and a running dump is stopped synchronously before the base
        /// close.
        /// </summary>
        public override bool PrepareForClose() {
            m_bConnected = false;
            if (this.m_nTabCode == OB_ELB_ED_MYOTEST) {
                if (ProgramCheckBeforeClosure() == true) {
                    return false;
                }
                if (m_bDumpMode == true) {
                    m_oElb.DumpStopAnyWait();
                    m_bDumpMode = false;
                }
            }
            return base.PrepareForClose();
        }
        public override void PrepareForSave() {
            base.PrepareForSave();
        }


        /// <summary>
        /// Writes the suspend flag directly, bypassing the property, so no tick skip is requested.
        /// It asks about saving only when the program has no name, an index of 0 or below, or a
        /// pending change. For example, an empty name at index 0 gives 1 | 2 = 3. Cancel returns
        /// true, which refuses the close; Yes opens the save-as dialog.
        /// </summary>
        private bool ProgramCheckBeforeClosure() {
            bool bPrevSuspendState = m_bSuspendOnIdleCheck;
            m_bSuspendOnIdleCheck = true;
            if (m_oElb.Connected() == false) {
                m_bSuspendOnIdleCheck = bPrevSuspendState;
                return false;
            }
            int nZbIndex = -1;
            string strProgramName = "";
            bool bDifferFromFlash = false;
            bool bProTempNotYetSavedToFlash = false;
            int nWhy2save = 0;
            if (m_oElb.IniProgramGetCurrent(ref nZbIndex, ref strProgramName, ref bDifferFromFlash, ref bProTempNotYetSavedToFlash, (byte)4)) { //ie. NOT on OB_ELB_CMD_SAVE (=3)
                if (strProgramName.Length <= 0) {
                    nWhy2save |= 1; //not program name known
                }
                if (nZbIndex <= 0) {
                    nWhy2save |= 2; //not in ini files
                }
                if (bProTempNotYetSavedToFlash == true) {
                    nWhy2save |= 4; //they even differ
                }
                if (nWhy2save > 0) {
                    string strMsg = "";
                    if (strProgramName.Length > 0) {
                        strMsg = translate(55191).Replace("%PROGNAME%", strProgramName);
                    } else {
                        strMsg = translate(55190);
                    }
                    DialogResult iAnswer = MessageBox.Show(strMsg, "Save settings", MessageBoxButtons.YesNoCancel);
                    if (DialogResult.No == iAnswer) {
                        m_bSuspendOnIdleCheck = bPrevSuspendState;
                        return false; // --> don't stop the dumping at the function's exit...
                    } else if (DialogResult.Cancel == iAnswer) {
                        m_bSuspendOnIdleCheck = bPrevSuspendState;
                        return true; // --> stop the dumping at the function's exit...
                    } else {
                        string strSaveProgramName = strProgramName;
                        if (ProgramSaveAsDlg(ref strProgramName)) {
                            if (strProgramName != strSaveProgramName) {//prog name was changed
                                bool bSuccess = false;
                                if (m_oElb.IniProgramSave(ref nZbIndex, ref strProgramName, ref bSuccess) == false) {
                                    m_oElb.Log("Error when trying to finally write settings of program '" + strProgramName + "' to the userdef.ini file!");
                                }
                                int nRv = 0;
                                m_oElb.TMEM_UpdateUserData(strProgramName, ref nRv);
                            }
                        }
                    }
                }
            }
            m_bSuspendOnIdleCheck = bPrevSuspendState;
            return false;
        }
        public override MELTAZA.ELNOREN.Editors.PrintableReportDetails[] GetPrintableReportDetails() {
            return base.GetPrintableReportDetails();
        }
        /// <summary>
        /// Only the MyoTest tab can be printed.
        /// </summary>
        protected override bool IsPrintable() {
			return this.m_nTabCode == OB_ELB_ED_MYOTEST ? true : false;
        }



        
        public virtual void PaintBattCtrl(bool bForcePaint){
        }
        public void PaintBattCtrl(AlteRix.BatteryStateCtrl oBattCtrl, bool bForcePaint){
            PaintBattCtrl(oBattCtrl, bForcePaint, false, 0);
        }
        /// <summary>
        /// Shows a value only while a signal dump runs, either the passed one or the native part's
        /// last reading; otherwise the control is marked not applicable. The control is enabled
        /// only while connected.
        /// </summary>
        public void PaintBattCtrl(AlteRix.BatteryStateCtrl oBattCtrl, bool bForcePaint, bool bValuePassed, byte byPercentagePassed){
            if (oBattCtrl != null) {
                byte byPercentage = 0;
                if (bValuePassed == true) {
                    byPercentage = byPercentagePassed;
                } else {
                    byPercentage = m_oElb.BatteryPercentage;
                }

                if (m_oElb != null && m_oElb.SignalDumpRunning()) {
                    oBattCtrl.NotApplicable = false;
                    oBattCtrl.Value = byPercentage;
                    SetToolTip4BatteryState(oBattCtrl, byPercentage);
                } else {
                    oBattCtrl.NotApplicable = true;
                    SetToolTip4BatteryState(oBattCtrl, 0, true);
                }

                oBattCtrl.Enabled = this.Connected;
            }
        }

        public bool BattStateShowOnMDumpingOnly{
            get{
                return true;
            }
        }
        /// <summary>
        /// Chooses the value tooltip while a signal dump runs, otherwise the not-applicable text.
        /// </summary>
        public void SetToolTip4BatteryState(AlteRix.BatteryStateCtrl oBattCtrl, byte byPercentage){
            if (m_oElb != null && m_oElb.SignalDumpRunning()) {
                SetToolTip4BatteryState(oBattCtrl, byPercentage, false);
            }else{
                SetToolTip4BatteryState(oBattCtrl, 0, true);
            }
        }
        public void SetToolTip4BatteryState(AlteRix.BatteryStateCtrl oBattCtrl, byte byPercentage, bool bNotApplicable){
            if (oBattCtrl != null && m_oTT != null) {
                if (bNotApplicable) {
                    m_oTT.SetToolTip(oBattCtrl, translate(55238));
                } else {
                    String str = translate(55166);
                    str = str.Replace("%BATTSTATE%", byPercentage.ToString());
                    m_oTT.SetToolTip(oBattCtrl, str);
                }
            }
        }

        /// <summary>
        /// Entering calibration clears the dump mode and marks a fresh start, so that the first
        /// tick does not treat the missing data as a loss.
        /// </summary>
        public bool CalibrationMode{
            get{
                return m_bCalibrationMode;
            }
            set{
                m_bCalibrationMode = value;
                if(m_bCalibrationMode){
                    m_bDumpMode = false;
                    m_bDumpModeJustStarted = true;
                }
            }
        }
        /// <summary>
        /// Raising the suspension also marks a fresh start, so the first tick after a resume is
        /// skipped as well.
        /// </summary>
        public bool SuspendOnIdleCheck{
            get{
                return m_bSuspendOnIdleCheck;
            }
            set{
                if (value == true) {
                    m_bDumpModeJustStarted = true;
                }
                m_bSuspendOnIdleCheck = value;
            }
        }

        /// <summary>
        /// When connected, it shows the current program (standard name or own name, with the
        /// modified mark when it differs) in bold, or the "none selected" text. When disconnected
        /// without offline data, it clears both labels; with offline data, it leaves them
        /// unchanged.
        /// </summary>
        public void ProgramNameGet(ref Label oLabelCaption, ref Label oLabelProgName){
            if (oLabelCaption == null || oLabelProgName == null) {
                return;
            }

            oLabelProgName.Font = MELTAZA.Vienna.ElbSftCommon.OBCI.OBStdFont;
		    bool bConnected = m_oElb != null && m_oElb.Connected();//needed for eventual background communcation
            
		    if(bConnected){
		        eProgDescription oProgDesc=new eProgDescription(false);
				oProgDesc.byLoggingCode = 1;
				m_oElb.IniProgramGetCurrent(ref oProgDesc.nZbProgInd,ref oProgDesc.strProgName,ref oProgDesc.bIsStdProgr,ref oProgDesc.nStdProgNo,ref oProgDesc.bDiffer,oProgDesc.byLoggingCode);
                if(oProgDesc.nZbProgInd >= 0) {
                    oLabelCaption.Text = m_strProgramSelected + ":";

                    if(oProgDesc.bIsStdProgr){
					    oLabelProgName.Text = StandardProgramNameGet(oProgDesc.nStdProgNo);
				    }else{
					    oLabelProgName.Text = oProgDesc.strProgName;
				    }
				    oLabelCaption.Font = MELTAZA.Vienna.ElbSftCommon.OBCI.OBStdFontBold;
				    if(oProgDesc.bDiffer){
						oLabelProgName.Text += " ("+ m_strModified+")";
					}
                }else{
                    oLabelCaption.Text = m_strProgramSelectedNone;
                    oLabelCaption.Font = MELTAZA.Vienna.ElbSftCommon.OBCI.OBStdFont;
                    oLabelProgName.Text = "";
                }
            }else{	  
                if (m_oOffDat.OfflineDataAvailable == false) {
                    oLabelCaption.Text = "";
                    oLabelProgName.Text = "";
				}
			}
        }	


        public bool OfflineDataAvailable {
            get {
                return m_oOffDat.OfflineDataAvailable;
            }
        }
        /// <summary>
        /// Returns 100 when disconnected or when the device gives no value.
        /// </summary>
        public override int BoostElbowCh1Get() {
            int nEMGboost = 100;
            bool bRv = Connected ? m_oElb.BoostElbowCh1Get(ref nEMGboost) : false;
            if (bRv) {
                return nEMGboost;
            }
            return 100;
        }
        public override int BoostElbowCh2Get() {
            int nEMGboost = 100;
            bool bRv = Connected ? m_oElb.BoostElbowCh2Get(ref nEMGboost) : false;
            if (bRv) {
                return nEMGboost;
            }
            return 100;
        }

        public bool SuppressPaintOfDerivedClass {
            get {
                return m_bSuppressPaintOfDerivedClass;
            }
        }


        /// <summary>
        /// Stops a running signal dump, runs the base archive dialog at the tab's screen position,
        /// and always resumes the idle check afterwards, whatever its state was before.
        /// </summary>
        private bool ArchiveDataEx(MELTAZA.TORTALIN.ArchiveData.ArchiveType ForDevice, byte LeftRight, double[] ele) {
            SuspendOnIdleCheck = true;
            if (m_oElb.SignalDumpRunning()) {
                bool bProc = false;
                m_oElb.SignalDumpStart(false, ref bProc);
                SignalDumpModeChanged(false);
                EMGbuttonTextChanged();
                PaintBattCtrl(true);
            }

            Point oOriginalWndPos = PointToScreen(new Point(0, 0));
            bool rv = base.ArchiveData(oOriginalWndPos, ForDevice, LeftRight, ele);


            SuspendOnIdleCheck = false;
            return rv;
        }
        public override bool UseDefaultValidationIcons {
            get {
                return false;
            }
        }
        public bool OfflineMode {
            get {
                return false;
            }
        }

        /// <summary>
        /// Pins a buffer of the announced length and lets the native part fill it, then copies the
        /// bytes it reports into a fresh array. Logging shows them as characters. The wizard text
        /// is updated, the pin is released, and the copy goes to the adapter driver.
        /// </summary>
        private void OBBA_FeedbackFetch(int nFeedbLen) {
            if (nFeedbLen <= 0) {
                return;
            }
            bool bLogging = m_oElb.OBBAlogStateAllGet;
            Int32 dwBufferLen = nFeedbLen;
            byte[] byaBuffer = new byte[dwBufferLen];
            System.Runtime.InteropServices.GCHandle gcHandleFeedback = System.Runtime.InteropServices.GCHandle.Alloc(byaBuffer, System.Runtime.InteropServices.GCHandleType.Pinned);
            if (gcHandleFeedback.IsAllocated == true) {
                Int32 dwDataRecievedAndWritenToBuffer = nFeedbLen;
                m_oElb.OBBA_FeedbFetch(byaBuffer, dwBufferLen, ref dwDataRecievedAndWritenToBuffer);
                byte[] transferBuffer = new byte[dwDataRecievedAndWritenToBuffer];
                string strLogMsg = "<< received feedback from OBBA: ";
                for (int i = 0; i < dwDataRecievedAndWritenToBuffer; i++) {
                    if (bLogging) {
                        strLogMsg = strLogMsg + (char)byaBuffer[i];
                    }
                    transferBuffer[i] = byaBuffer[i];
                }
                if( bLogging == true){
                    m_oElb.OBBA_Log(strLogMsg, false, true);
                }


                int nCode = (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDataTransferred;
                DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, nCode, "");

                byaBuffer = null;
                gcHandleFeedback.Free();

                m_oOBBAdriver.ForwardDongleFeedback(transferBuffer);
            }
        }
        public bool OBBA_Switch2CmdMode(){
            return m_oElb.OBBA_Switch2CmdMode();
        }
        public void OBBA_SwitchedMode2CommandMode(){
        }
        /// <summary>
        /// Logs the device address once the adapter reports data mode.
        /// </summary>
        public void OBBA_SwitchedMode2DataMode(){
            string strDeviceAddress = m_oOBBAdriver.PortSettings.BluetoothAddress;
            m_oElb.OBBA_Log("OBBA driver: SWITCHED to DATA mode. device='" + strDeviceAddress + "'.", false, true);
        }
        /// <summary>
        /// Closes the port through the native part and ends the shutdown phase, then reloads the
        /// offline data from the data blob so that the disconnected tabs show stored settings.
        /// </summary>
        public bool OBBA_StopPortComm() {
            if (m_oElb.OBBAlogStateGet) {
                string strLogMsg = "OBBA driver stopped port communication -> OBBA port will be closed using ElbowConnect.dll.";
                m_oElb.OBBA_Log(strLogMsg, false, true);
            }
            m_oElb.Disconnect();
            if (m_bCurrentlyOBBAshutdown) {
                m_bCurrentlyOBBAshutdown = false;
            }
            m_oOffDat.OfflineData_LoadFromDataBlob();
            return true;
        }
        /// <summary>
        /// Appends carriage return and line feed to the command: "ABC" is sent as 65, 66, 67, 13,
        /// 10, five bytes. Characters are collected for the log only while OBBA logging is on, and
        /// written only while full logging is on. It returns true once the buffer is pinned; the
        /// send result is not returned.
        /// </summary>
        public virtual bool OBBA_Send2Adapter(string strData) {
            Int32 dwBufferLen = (Int32)strData.Length;
            byte[] byaBuffer = new byte[dwBufferLen + 2]; // 2=\r\n

            System.Runtime.InteropServices.GCHandle gcHandleSend = System.Runtime.InteropServices.GCHandle.Alloc(byaBuffer, System.Runtime.InteropServices.GCHandleType.Pinned);
            if (gcHandleSend.IsAllocated == true) {
                string strLogMsg = ">> send command to OBBA: ";
                int n = 0;
                for (n = 0; n < strData.Length; n++) {
                    byaBuffer[n] = (byte)strData[n];
                    if (m_oElb.OBBAlogStateGet) {
                        strLogMsg = strLogMsg + strData[n];
                    }
                }
                if (m_oElb.OBBAlogStateAllGet) {
                    m_oElb.OBBA_Log(strLogMsg, false, true);
                }
                byaBuffer[n++] = 13;
                byaBuffer[n++] = 10;
                bool nRV = m_oElb.OBBA_DataSend(byaBuffer, dwBufferLen + 2, dwBufferLen + 2);

                int nCode = (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoCommandsSent;
                DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, nCode, "");

                byaBuffer = null;
                gcHandleSend.Free();
                return true;
            }
            return false;
        }

        /// <summary>
        /// When a wizard is open, this call disables the wizard's bottom button.
        /// </summary>
        public void OBBAConnectionStop(bool bCancelledDuringConnectionProcess) {
            // Puts the native part into shutdown mode, tells it the connection was cancelled and
            // shows the user-decision text in every tab's wizard before the driver stops.
            m_oElb.OBBA_modeSet(ValvoVik.eOBBAmode.eObbamShutdown);
            m_oElb.OBBA_ConnectionCancelled();
            m_bCurrentlyOBBAshutdown = true;


            DlgProgressInfoOBBAPortInvoke(0, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoUserDecision, "");
            if (m_oWizardDlg != null) {
                m_oWizardDlg.BottomBtnEnabled = false;
            }
            m_oOBBAdriver.StopBluetoothConnection();
        }
        // used for wizard only when during OBBA the cancel button is clicked..
        public bool OBBAConnecting{
            // True only while a connection is being made in a Bluetooth mode.
            get{
                return m_bConnecting == true && m_oElb.OBBA_modeGet() != ValvoVik.eOBBAmode.eObbamOFF;
            }
        }

        /// <summary>
        /// Lets the user pick a device from the adapter driver's list. The dialog is placed at the
        /// tab's centre, with its size taken from the stored settings after every editor re-reads
        /// them. A pick is matched against the list by name and address before it is dialled, and
        /// the dialog size is stored again. Cancelling stops the Bluetooth connection.
        /// </summary>
        public void OBBAselectBtDevice() {
            List<MELTAZA.Vienna.OBComLib.BluetoothDevice> oList = new List<MELTAZA.Vienna.OBComLib.BluetoothDevice>();
            oList = m_oOBBAdriver.AvailableBluetoothDevices;
            MELTAZA.Vienna.OBComLib.DArmSelectorDlg oDlg = new MELTAZA.Vienna.OBComLib.DArmSelectorDlg();
            oDlg.m_strCaptTitleBar = m_strObbaConn_55228;
            oDlg.m_strCaptListBoxLabel = m_strObbaConn_55229 + ":";
            oDlg.m_strCaptBtnSelect = m_strObbaConn_55230;
            oDlg.m_strCaptBtnCancel = m_strDlgProgressBtnCancel;
            oDlg.TranslateStrings();
            foreach (MELTAZA.Vienna.OBComLib.BluetoothDevice oDev in oList) {
                oDlg.DArmDevice_Add(oDev.Name, oDev.Address);
            }
            DynArmSelectionDlgPosGet_InvokeRead();
            oDlg.nInitialWidth = m_nDynArmSelectionDlgWidth;
            oDlg.nInitialHeight = m_nDynArmSelectionDlgHeight;
            try {
                Point newPos = new Point(0, 0);
                Point orgPost = PointToScreen(newPos);
                oDlg.nPosX = orgPost.X + this.Width / 2;
                oDlg.nPosY = orgPost.Y + this.Height / 2;
            } catch (Exception e) {
                e.ToString();
            }
            oDlg.ShowDialog();

            MELTAZA.Vienna.OBComLib.DArmDevice oDev2 = oDlg.m_oDArmSelectedDevice;
            if (!oDlg.m_bCancelled && oDev2 != null) {
                string strSelectionStatus = "Finally selected: " + oDev2.strName + " (adr=" + oDev2.strAddress + ")";
                foreach (MELTAZA.Vienna.OBComLib.BluetoothDevice oDev in oList) {
                    if (oDev.Name == oDev2.strName && oDev.Address == oDev2.strAddress) {
                        m_oOBBAdriver.PortSettings.BluetoothName = oDev2.strName;
                        m_oOBBAdriver.PortSettings.BluetoothAddress = oDev2.strAddress;
                        m_oOBBAdriver.CallBluetoothDevice(oDev);
                    }
                }
                m_nDynArmSelectionDlgWidth = oDlg.nWidth;
                m_nDynArmSelectionDlgHeight = oDlg.nHeight;
                DynArmSelectionDlgPosGet_InvokeSave();
            } else {
                OBBAConnectionStop(true);
            }

            this.Focus();
        }
        /// <summary>
        /// Only the MyoTest tab in a Bluetooth mode stores the adapter's current device and turns
        /// on its reuse; the wizard check box follows.
        /// </summary>
        private bool LastDevice_Save() {
            if (m_nTabCode == OB_ELB_ED_MYOTEST && m_oElb.OBBA_modeGet() != ValvoVik.eOBBAmode.eObbamOFF) {
                AppSettings.SetMachineSetting("LastBluetoothDevice_Name", m_oOBBAdriver.PortSettings.BluetoothName);
                AppSettings.SetMachineSetting("LastBluetoothDevice_Address", m_oOBBAdriver.PortSettings.BluetoothAddress);
                m_bOBBAlastDeviceUse = true;
                AppSettings.SetMachineSetting("LastBluetoothDevice_Try", m_bOBBAlastDeviceUse);
                if (m_oWizardDlg != null) {
                    m_oWizardDlg.ChkLastDeviceChecked = m_bOBBAlastDeviceUse;
                }
                AppSettings.WriteSettings();
                string strLogMsg = "OBBA save LAST DEVICE for next connection to XML configuration file: DeviceName=" + m_oOBBAdriver.PortSettings.BluetoothName + " DeviceAddress=" + m_oOBBAdriver.PortSettings.BluetoothAddress;
                m_oElb.OBBA_Log(strLogMsg, false, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the MyoTest tab reads the settings; "true" is matched in any case. It returns true
        /// when both a name and an address are stored.
        /// </summary>
        private bool LastDevice_Read() {
            if (m_nTabCode == OB_ELB_ED_MYOTEST) {
                m_strOBBAlastDeviceName = AppSettings.GetMachineSetting("LastBluetoothDevice_Name");
                m_strOBBAlastDeviceAddress = AppSettings.GetMachineSetting("LastBluetoothDevice_Address");
                string strPreferLastDevice = AppSettings.GetMachineSetting("LastBluetoothDevice_Try");
                m_bOBBAlastDeviceUse = (strPreferLastDevice.ToLower() == "true" ? true : false);
                if (m_strOBBAlastDeviceName.Length > 0 && m_strOBBAlastDeviceAddress.Length > 0) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sub-codes 0x036B (875) and 0x036C (876) reach every editor, so the MyoTest tab saves or
        /// reads whichever tab started it.
        /// </summary>
        private void LastDevice_InvokeSave() {
            int nESMSG_WM = 0x036B0000;
            m_oElb.SendWM2AllOpenedEditors(257, nESMSG_WM, 0);
        }
        private void LastDevice_InvokeRead() {
            int nESMSG_WM = 0x036C0000;
            m_oElb.SendWM2AllOpenedEditors(257, nESMSG_WM, 0);
        }

        /// <summary>
        /// Sub-codes 0x0370 (880) and 0x0371 (881) make the MyoTest tab read or save the selection
        /// dialog's geometry.
        /// </summary>
        public void DynArmSelectionDlgPosGet_InvokeRead() {
            int nESMSG_WM = 0x03700000;
            m_oElb.SendWM2AllOpenedEditors(257, nESMSG_WM, 0);
        }
        public void DynArmSelectionDlgPosGet_InvokeSave() {
            int nESMSG_WM = 0x03710000;
            m_oElb.SendWM2AllOpenedEditors(257, nESMSG_WM, 0);
        }
        private bool DynArmSelectionDlgPos_Read() {
            if (m_nTabCode == OB_ELB_ED_MYOTEST) {
                m_nDynArmSelectionDlgPosX = AppSettings.getMachineSettingInt("DynArmSelectionDlgPosX", 0);
                m_nDynArmSelectionDlgPosY = AppSettings.getMachineSettingInt("DynArmSelectionDlgPosY", 0);
                m_nDynArmSelectionDlgWidth = AppSettings.getMachineSettingInt("DynArmSelectionDlgWidth", 0);
                m_nDynArmSelectionDlgHeight = AppSettings.getMachineSettingInt("DynArmSelectionDlgHeight", 0);
                return true;
            }
            return false;
        }
        private bool DynArmSelectionDlgPos_Save() {
            if (m_nTabCode == OB_ELB_ED_MYOTEST) {
                AppSettings.SetMachineSetting("DynArmSelectionDlgPosX", m_nDynArmSelectionDlgPosX);
                AppSettings.SetMachineSetting("DynArmSelectionDlgPosY", m_nDynArmSelectionDlgPosY);
                AppSettings.SetMachineSetting("DynArmSelectionDlgWidth", m_nDynArmSelectionDlgWidth);
                AppSettings.SetMachineSetting("DynArmSelectionDlgHeight", m_nDynArmSelectionDlgHeight);
                AppSettings.WriteSettings();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reacts only to a new state. The four end states start the delayed wizard re-open if one
        /// was requested. Progress states become wizard texts on every tab, device selection opens
        /// the picker, and the switch to data mode has the MyoTest tab save the device. Other
        /// states are shown only during a Bluetooth connection attempt.
        /// </summary>
        private void m_oOBBAdriver_ConnectionStateChanged(object sender, MELTAZA.Vienna.OBComLib.ConnectionStateChangedEventArgs e) {
            m_snBTstateCounter++;
            if (m_eOBBAConnState != e.NewState) {
                if (m_oElb.OBBAlogStateGet) {
                    string strLogMsg = "OBBA driver: changed connection state to: '" + e.NewState.ToString() + "'";
                    m_oElb.OBBA_Log(strLogMsg, false, true);
                }
                bool bOBBA = this.OBBAConnecting;
                switch (e.NewState) {
                    case MELTAZA.Vienna.OBComLib.ConnectionState.AdapterError:
                    case MELTAZA.Vienna.OBComLib.ConnectionState.DeviceError:
                    case MELTAZA.Vienna.OBComLib.ConnectionState.LastStage:
                    case MELTAZA.Vienna.OBComLib.ConnectionState.None:
                        if (m_bTmrWizardDelayRequested == true) {
                            m_oTmrWzrdDelay.Interval = 1000;
                            m_oTmrWzrdDelay.Start();
                        }
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.DeviceFound:
                        DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoAdapterPowerCycling, "");
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.EstablishingDataTransfer:
                        DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDataPortStarted, "");
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.EstablishingRFCOMMchannel:
                        DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDataPortIsOpen, "");
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.InitializingAdapter:
                        DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoRFCOMMconnecting, "");
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.OpeningDataPort:
                        DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoRFCOMMcmdModeStarting, "");
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.Running:
                        DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoAdapterDetected, m_oOBBAdriver.PortSettings.BluetoothName);
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.Disconnecting:
                        DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDisconnectedByUser, "");
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.BT_SelectDevice:
                        OBBAselectBtDevice();
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.BT_SwitchingToDataMode:
                        this.m_oElb.OBBA_Switched2DataMode();
                        LastDevice_InvokeSave(); // only for "a" ValvoVik editor
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.Unknown:
                        break;
                    case MELTAZA.Vienna.OBComLib.ConnectionState.WaitingForConnection:
                        break;
                    default:
                        if (bOBBA) {
                            DlgProgressInfoOBBAPortInvoke(m_oElb.OBBAport, (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoStatusFeedback, e.NewState.ToString());
                        }
                        break;
                }
                m_eOBBAConnState = e.NewState;
            }
        }
        /// <summary>
        /// Packs the info code into the high word and the port into the low word of lParam under
        /// sub-code 0x0372 (882). Code 5 on port 3 gives 0x00050003. The extra text is kept in a
        /// static field.
        /// </summary>
        public void DlgProgressInfoOBBAPortInvoke(int nPortNo, int nCode, string strParam1) {
            TestValue = true;
            int nESMSG_WM = 0x03720000;
            m_strOBBAprogress = strParam1;
            int nParam = (short)nCode << 16;
            int nFmId = nParam | nPortNo;
            m_oElb.SendWM2AllOpenedEditors(257, nESMSG_WM, nFmId);
        }


        public virtual void WizardStateStaysClosed() {
        }


        /// <summary>
        /// Builds the wizard text for an info code. The user-decision code gets its own text; other
        /// codes start from the port text and add their own part. The three transfer codes only
        /// append a dot to the current text, and unknown codes leave the wizard unchanged.
        /// </summary>
        private void DlgProgressInfoOBBAPortDetected(int nPortNo, int nCode, string strParam1) {
            int nCurrent = this.m_nTabCode;
            if (m_oWizardDlg != null) {
                string str = "";
                if (nCode == (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoUserDecision) {
                    str = m_strObbaConn_55219;
                } else {
                    str = m_strObbaConn_55220.Replace("%PORTNO%", nPortNo.ToString());
                    switch (nCode) {
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoNone:
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoStatusFeedback:
                            str += "(" + m_strObbaConn_55222 + "=" + m_oOBBAdriver.GetConnectionState().ToString() + ").";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoAdapterDetected:
                            str += ". " + m_strObbaConn_55218.Replace("%DEVICENAME%", m_oOBBAdriver.PortSettings.BluetoothName) + ".";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDataTransferred:
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoCommandsSent:
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoFeedbackReceived:
                            str = m_oWizardDlg.TextBody + ".";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoAdapterPowerCycling:
                            str += ". " + m_strObbaConn_55221 + ".";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDataPortStarted:
                            str += ". " + m_strObbaConn_55223 + ".";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDataPortIsOpen:
                            str += ". " + m_strObbaConn_55224 + ".";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoRFCOMMcmdModeStarting:
                            str += ". " + m_strObbaConn_55225 + ".";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoRFCOMMconnecting:
                            str += ". " + m_strObbaConn_55226 + ".";
                            break;
                        case (int)MELTAZA.Vienna.ElbSftCommon.eOBBAinfo.eOBBAinfoDisconnectedByUser:
                            str += ". " + m_strObbaConn_55227 + ".";
                            break;
                        default:
                            return;
                    }
                }
                m_oWizardDlg.TextBody = str;
                m_oWizardDlg.Invalidate();
                m_oWizardDlg.Refresh();
            }
        }

        /// <summary>
        /// Hook for derived tabs; WndProc sub-code 842 calls it.
        /// </summary>
        public virtual void PostSizing(int nCode, int nPosLeft){
        }

        /// <summary>
        /// Formats the current time as a four-digit year, two-digit month and day, a hyphen, then
        /// hours, minutes, seconds and milliseconds; Try2ConvertCustProgs stores it.
        /// </summary>
        public string DateTimeString {
            get {
                System.DateTime dtLastSave = System.DateTime.Now;
                String strDate = String.Format("{0:d4}{1:d2}{2:d2}-{3:d2}:{4:d2}:{5:d2}.{6:d3}", dtLastSave.Year, dtLastSave.Month, dtLastSave.Day, dtLastSave.Hour, dtLastSave.Minute, dtLastSave.Second, dtLastSave.Millisecond);
                return strDate;
            }
        }

        public MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl ConnProgCtrl {
            get {
                return _oConnProgCtrl;
            }
            set {
                _oConnProgCtrl = value;
            }
        }
        /// <summary>
        /// Runs only while the tab is visible. A successful import marks the EMG tabs as showing
        /// imported boost, unless the device's current boost is shown. The EMG save button is
        /// enabled afterwards, and the translation handler is detached again.
        /// </summary>
        private void importMyosignalsToolStripMenuItem_Click(object sender, EventArgs e) {
            if (Visible == false) {
                return;
            }
            MELTAZA.TORTALIN.ArchiveData.OpenSaveDlg.Imex oIE = new MELTAZA.TORTALIN.ArchiveData.OpenSaveDlg.Imex(emgWindow1);
            oIE.Translale += new MELTAZA.TORTALIN.ArchiveData.Translate(ie_Translale);
            if (ImportFromPaula(oIE)) {
                if (emgWindow1.BoostState != MELTAZA.TORTALIN.EMG.BoostState.Current) {
                    BoostStateSetEx(MELTAZA.TORTALIN.EMG.BoostState.Imported);
                }
            }
            if (m_oElb != null) {
                m_oElb.BtnEMGsaveEnable = true;
            }
            oIE.Translale -= new MELTAZA.TORTALIN.ArchiveData.Translate(ie_Translale);
        }
        private string ie_Translale(int nCode, Object key) {
            return translate(nCode);
        }

        
    }
}
