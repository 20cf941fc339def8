/*
 * Wraps a native library for a Windows Forms program, pairing each P/Invoke import with an
 * instance method that converts .NET strings into StringBuilder buffers, forwards the call and
 * interprets the integer result. The constructor stores a tab code and a translator, then probes
 * the library once; failure to load is reported by a message box and leaves DLLloaded false. The
 * wrappers generally pass a nonzero return code to ShowError, which looks up its text through the
 * same library and raises the error event. Some wrappers count only zero as success, while others
 * accept any non-negative code. A delegate bound to this instance's translation method is kept in
 * a static field.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

// Version: 28.09.09 - 12:25
//
// DLL header for the DotNet Windows Valvovik main DLL

namespace ValvoVik
{
    /// <summary>
    /// Instance wrapper around the native calls. Create, Clean, OnTabWindowShow and OnTabWindowHide
    /// use the tab code given at construction, so each tab is expected to hold its own instance.
    /// </summary>
    public class WRalneRex
    {
        /// <summary>
        /// The DllImport attributes below repeat this file name as a literal, so changing this
        /// constant alone does not change which library gets loaded.
        /// </summary>
        public const string OB_DLLFILENAME = "RalneRex.dll";

        /// <summary>
        /// nTabCode is forwarded to the per-tab native calls. ITranslator may be null; the
        /// translation callback then returns -1 instead of setting any text.
        /// </summary>
        public WRalneRex(int nTabCode, IBeMoTranslation ITranslator)
        {
            m_nTabCode = nTabCode;
            m_ITranslator = ITranslator;
            // The delegate is stored in a static field, so it holds the method of whichever
            // instance was constructed last, and the runtime cannot collect it while that field
            // refers to it.
            myDelegateTranslator = new CallbackDelegateTranslator(CallbackFunction4Translation);

            try
            {
                // This call only probes the library. If the library or its entry point cannot be
                // resolved, the runtime throws on the first call into it, so reaching the next
                // line shows that the library loaded. The 2048-character capacity gives the native
                // code room to write its text.
                StringBuilder strBuilder = new StringBuilder(2048);
                strBuilder.Insert(0, "");
                MyDllGetErrorString(0, strBuilder);
                // This is the only place the flag is set. It stays at its default of false when
                // the probe throws.
                m_bDLLLoaded = true;
            }
            catch (Exception)
            {
                // The constructor still completes after this message. The wrapper methods do not
                // consult DLLloaded, so callers need to check it before making further calls.
                MessageBox.Show("Error: couldn't load the RalneRex.dll");
            }
        }

//-------------------------------------------------------
// Win32 API functions
//-------------------------------------------------------

        [DllImport("RalneRex.dll", EntryPoint = "GetErrorString")]
        public static extern long MyDllGetErrorString(int lValue, [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer);

        /// <summary>
        /// nZbIndVolatile is passed in by value. The ref arguments and the StringBuilder are filled
        /// by the native side; the name is written into the caller's buffer up to its capacity.
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "IniProgramGetAt")]
        public static extern int MyDllIniProgramGetAt
        (
            int nZbIndVolatile, 
            ref int nZbInd,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer,
            ref bool bIsStdProg,
            ref int nProgramNo,
            ref bool bReserved
        );

        /// <summary>
        /// The last ref bool is declared as a dump-mode flag. The wrapper below passes its bDiffer
        /// argument in that position. byLoggingCode is passed in by value.
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "IniProgramGetCurrent")]
        public static extern int MyDllIniProgramGetCurrent
        (
            ref int nZbInd,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer,
            ref bool bIsStdProg,
            ref int nStdProgramNo,
            ref bool bDumpModeOn,
            byte byLoggingCode
        );

        [DllImport("RalneRex.dll", EntryPoint = "WizardWantedStateGet")]
        public static extern int MyDllWizardWantedStateGet(ref bool bValue);

        [DllImport("RalneRex.dll", EntryPoint = "WizardWantedStateSet")]
        public static extern int MyDllWizardWantedStateSet(bool bValue);

        [DllImport("RalneRex.dll", EntryPoint = "SetupTabWizardStateSet")]
        public static extern int MyDllSetupTabWizardStateSet(byte byValue);

        [DllImport("RalneRex.dll", EntryPoint = "IniProgramSave")]
        public static extern int MyDllIniProgramSave
        (
            ref int nZbInd,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer,
            ref bool bCreatedNewProg
        );

        /// <summary>
        /// sSettings is passed by value here, so the native side receives a copy of the struct.
        /// OfflineDataGet passes it by ref so that the native side can fill it.
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "IniProgramSaveEx")]
        public static extern int MyDllIniProgramSaveEx
        (
            ref int nZbInd,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer,
            ref bool bCreatedNewProg,
            bool bOfflineDataMode,
            sSettings param
        );

        [DllImport("RalneRex.dll", EntryPoint = "IniProgramSaveToElbow")]
        public static extern int MyDllIniProgramSaveToElbow(int nZbInd);

        [DllImport("RalneRex.dll", EntryPoint = "IniProgramGetCount")]
        public static extern int MyDllIniProgramGetCount(ref int pnCount);

        [DllImport("RalneRex.dll", EntryPoint = "IniProgramRemove")]
        public static extern int MyDllIniProgramRemove(int nZbInd);

        [DllImport("RalneRex.dll", EntryPoint = "BtnEMGsaveEnable")]
        public static extern int MyDllBtnEMGsaveEnable(bool bValue);

        [DllImport("RalneRex.dll", EntryPoint = "IniProgramBtnStateSet")]
        public static extern int MyDllIniProgramBtnStateSet
        (
            int nTabCode,
            bool bBtnEnableProgSave,
            bool bBtnEnableProgSaveAs,
            bool bBtnEnableProgDelete,
            bool bBtnShowProgSave,
            bool bBtnShowProgSaveAs,
            bool bBtnShowProgDelete
        );

        [DllImport("RalneRex.dll", EntryPoint = "SetTextItem")]
        public static extern long MyDllSetTextItem
        (
            int lValue,
            int lTargetCode, 
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer
        );

        [DllImport("RalneRex.dll", EntryPoint = "SetCurrentLanguage")]
        public static extern long MyDllSetCurrentLanguage(byte byLanguageCode);

        [DllImport("RalneRex.dll", EntryPoint = "UserData_Set")]
        public static extern int MyDllUserData_Set
        (
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szUserName,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szAttentionString,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szCompanyName
        );

        [DllImport("RalneRex.dll", EntryPoint = "SecurityLevelSet")]
        public static extern int MyDllSecurityLevelSet(byte byValue);

        [DllImport("RalneRex.dll", EntryPoint = "TempUILock_Set")]
        public static extern int MyDllTempUILock_Set(bool bLockUI);

        [DllImport("RalneRex.dll", EntryPoint = "TMEM_UpdateUserData")]
        public static extern int MyDllTMEM_UpdateUserData([MarshalAs(UnmanagedType.LPStr)] StringBuilder szProgramName);

        [DllImport("RalneRex.dll", EntryPoint = "Log")]
        public static extern long MyDllLog([MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer);
        
        [DllImport("RalneRex.dll", EntryPoint = "WndCtrlPass")]
        public static extern int MyDllWndCtrlPass(int nCtrlCode, IntPtr nHWndUICtrl);
        
        [DllImport("RalneRex.dll", EntryPoint = "SendWM2ActiveTab")]
        public static extern int MyDllSendWM2ActiveTab(int nMessage, int nWParam, int nLParam);

        [DllImport("RalneRex.dll", EntryPoint = "SendWM2AllOpenedEditors")]
        public static extern int MyDllSendWM2AllOpenedEditors(int nMessage, int nWParam, int nLParam);

        [DllImport("RalneRex.dll", EntryPoint = "Create")]
        public static extern int MyDllCreate(int nTabCode, IntPtr nHWNDeditor);

        /// <summary>
        /// The byte array is handed over with an explicit length. The caller is responsible for
        /// making pnLen match the data actually held in the array.
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "EMGBufferSet")]
        public static extern int MyDllEMGBufferSet(byte[] pnEMGData, int pnLen);
        
        [DllImport("RalneRex.dll", EntryPoint = "MyoBoyDrawLastSignals")]
        public static extern int MyDllMyoBoyDrawLastSignals(byte[] pnEMGData);
        
        /// <summary>
        /// Both arrays are passed as existing buffers, and pnDataSize comes back through ref. The
        /// native side cannot replace the second array; it can only write into the one supplied.
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "BufferOffsetCut")]
        public static extern int MyDllBufferOffsetCut(byte[] pEntireBuffer, byte[] ppPartOfBuffer, ref int pnDataSize);
        
        [DllImport("RalneRex.dll", EntryPoint = "RefreshTranslation")]
        public static extern int MyDllRefreshTranslation(int nTabCode, byte byVisible);

        [DllImport("RalneRex.dll", EntryPoint = "RuleMatrix_GetWidth")]
        public static extern int MyDllRuleMatrix_GetWidth(ref int pnCount);

        [DllImport("RalneRex.dll", EntryPoint = "Clean")]
        public static extern int MyDllClean(int nTabCode, ref bool bAllTabsClosed);
        
        [DllImport("RalneRex.dll", EntryPoint = "Disconnect")]
        public static extern int MyDllDisconnect();
        
        [DllImport("RalneRex.dll", EntryPoint = "Connect")]
        public static extern int MyDllConnect();

        [DllImport("RalneRex.dll", EntryPoint = "Connected")]
        public static extern int MyDllConnected(ref bool bIsConnected);

        [DllImport("RalneRex.dll", EntryPoint = "DrawEMGsignal")]
        public static extern int MyDllDrawEMGsignal(int nTabCode, int nHWND);

        [DllImport("RalneRex.dll", EntryPoint = "IndicateElbCommEvent")]
        public static extern int MyDllIndicateElbCommEvent(int nMsg, int nWParam, int nLParam);
        
        [DllImport("RalneRex.dll", EntryPoint = "OnTabWindowShow")]
        public static extern int MyDllOnTabWindowShow(int nTabCode);

        [DllImport("RalneRex.dll", EntryPoint = "SignalDumpRunning")]
        public static extern int MyDllSignalDumpRunning(ref bool bDumpModeOn);

        [DllImport("RalneRex.dll", EntryPoint = "SignalDumpStart")]
        public static extern int MyDllSignalDumpStart(bool bStart);

        [DllImport("RalneRex.dll", EntryPoint = "OvertakeCustProgsFromOldElbSft")]
        public static extern int MyDllOvertakeCustProgsFromOldElbSft(ref int nProgramsConverted);

        [DllImport("RalneRex.dll", EntryPoint = "DumpStopAnyWait")]
        public static extern int MyDllDumpStopAnyWait();
        
        [DllImport("RalneRex.dll", EntryPoint = "OnWatchConnection")]
        public static extern int MyDllOnWatchConnection();

        [DllImport("RalneRex.dll", EntryPoint = "OnWatchConnectionStart")]
        public static extern int MyDllOnWatchConnectionStart();

        [DllImport("RalneRex.dll", EntryPoint = "OnWatchConnectionStop")]
        public static extern int MyDllOnWatchConnectionStop();

        [DllImport("RalneRex.dll", EntryPoint = "MotionDumpRunning")]
        public static extern int MyDllMotionDumpRunning(ref bool bDumpModeOn);

        [DllImport("RalneRex.dll", EntryPoint = "MotionDumpStart")]
        public static extern int MyDllMotionDumpStart(bool bStart);

        [DllImport("RalneRex.dll", EntryPoint = "Calibrate")]
        public static extern int MyDllCalibrate(bool bStart);

        [DllImport("RalneRex.dll", EntryPoint = "CalibrationStateGet")]
        public static extern int MyDllCalibrationStateGet
        (
            ref bool bCreatedNewProg,
            bool bReadBufferedValue
        );

        [DllImport("RalneRex.dll", EntryPoint = "DataGet_StaticThresholds")]
        public static extern int MyDllDataGet_StaticThresholds
        (
            ref byte byThOFF,
            ref byte byThON,
            ref byte byThHIGH
        );

        [DllImport("RalneRex.dll", EntryPoint = "GetThresholdShortCoCoCh1")]
        public static extern int MyDllGetThresholdShortCoCoCh1
        (
            ref byte byTh100,
            ref byte byTh255
        );

        [DllImport("RalneRex.dll", EntryPoint = "GetThresholdShortCoCoCh2")]
        public static extern int MyDllGetThresholdShortCoCoCh2
        (
            ref byte byTh100,
            ref byte byTh255
        );

        [DllImport("RalneRex.dll", EntryPoint = "GetThreshold4ChProcCh1")]
        public static extern int MyDllGetThreshold4ChProcCh1
        (
            ref byte byTh100,
            ref byte byTh255
        );

        [DllImport("RalneRex.dll", EntryPoint = "GetThreshold4ChProcCh2")]
        public static extern int MyDllGetThreshold4ChProcCh2
        (
            ref byte byTh100,
            ref byte byTh255
        );

        [DllImport("RalneRex.dll", EntryPoint = "OnTabWindowHide")]
        public static extern int MyDllOnTabWindowHide(int nTabCode);

        [DllImport("RalneRex.dll", EntryPoint = "PaintCurrentTab")]
        public static extern int MyDllPaintCurrentTab();
        
        [DllImport("RalneRex.dll", EntryPoint = "BoostElbowCh1Get")]
        public static extern int MyDllBoostElbowCh1Get(ref int nValue);

        [DllImport("RalneRex.dll", EntryPoint = "BoostElbowCh2Get")]
        public static extern int MyDllBoostElbowCh2Get(ref int nValue);

        [DllImport("RalneRex.dll", EntryPoint = "BoostHandCh1Get")]
        public static extern int MyDllBoostHandCh1Get(ref int nValue);

        [DllImport("RalneRex.dll", EntryPoint = "BoostHandCh2Get")]
        public static extern int MyDllBoostHandCh2Get(ref int nValue);

        [DllImport("RalneRex.dll", EntryPoint = "BoostRotatorGet")]
        public static extern int MyDllBoostRotatorGet(ref int nValue);
        
        /// <summary>
        /// The two flags select how the value is obtained. The BatteryPercentage property sets them
        /// to (true, false), and the async alive-command wrapper sets them to (false, true).
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "GetBatteryPercentage")]
        public static extern int MyDllGetBatteryPercentage(ref byte byPercentage, bool bUseBuffer, bool bUsedAsAliveCmd);

        [DllImport("RalneRex.dll", EntryPoint = "CarriedAtRightSide")]
        public static extern int MyDllCarriedAtRightSide(ref bool bIsStdProg);

        [DllImport("RalneRex.dll", EntryPoint = "LogStateGet")]
        public static extern int MyDllLogStateGet(ref bool bLoggingSwitchedON);

        [DllImport("RalneRex.dll", EntryPoint = "LogTabs")]
        public static extern int MyDllLogTabs(ref bool bLogTabs);

        [DllImport("RalneRex.dll", EntryPoint = "HandProgramNoGet")]
        public static extern int MyDllHandProgramNoGet(ref int nValue);

        [DllImport("RalneRex.dll", EntryPoint = "OfflineDataGet")]
        public static extern int MyDllOfflineDataGet(ref sSettings param);
        
        [DllImport("RalneRex.dll", EntryPoint = "OfflineDataSet")]
        public static extern int MyDllOfflineDataSet([MarshalAs(UnmanagedType.LPStr)] StringBuilder szBTname, sSettings param);

        /// <summary>
        /// Besides the message buffer, the two flags choose whether the log file is overwritten and
        /// whether a newline is appended after the message.
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "OBBAlog")]
        public static extern int MyDllOBBAlog
        (
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer,
            bool bFileOverwrite,
            bool bEndWithNewLine
        );

        [DllImport("RalneRex.dll", EntryPoint = "OBBAlogStateGet")]
        public static extern int MyDllOBBAlogStateGet(ref bool bLoggingSwitchedON);

        [DllImport("RalneRex.dll", EntryPoint = "OBBAlogStateAllGet")]
        public static extern int MyDllOBBAlogStateAllGet(ref bool bLoggingSwitchedON);

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_PortOpened")]
        public static extern int MyDllOBBA_PortOpened(ref int nPortNumber);

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_ClosePorts")]
        public static extern int MyDllOBBA_ClosePorts();

        /// <summary>
        /// The managed name MyDllDataSend differs from the exported entry point OBBA_DataSend.
        /// Search by the entry point when tracing it into the native code.
        /// </summary>
        [DllImport("RalneRex.dll", EntryPoint = "OBBA_DataSend")]
        public static extern int MyDllDataSend(byte[] byData, int nDataLen, int nBufferLen);

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_FeedbFetch")]
        public static extern int MyDllOBBA_FeedbFetch(byte[] byData, int nBufferLen, ref int nDataFetchedLen);

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_Switch2CmdMode")]
        public static extern int MyDllOBBA_Switch2CmdMode();
        
        [DllImport("RalneRex.dll", EntryPoint = "OBBA_Switched2DataMode")]
        public static extern int MyDllOBBA_Switched2DataMode();

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_DSRgetState")]
        public static extern int MyDllOBBA_DSRgetState(ref bool bDsrIsON);

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_modeGet")]
        public static extern int MyDllOBBA_modeGet(ref int nModeCode);

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_modeSet")]
        public static extern int MyDllOBBA_modeSet(int nModeCode);
 
        [DllImport("RalneRex.dll", EntryPoint = "OBBA_SetBluetoothName")]
        public static extern int MyDllOBBA_SetBluetoothName([MarshalAs(UnmanagedType.LPStr)] StringBuilder szBTname);

        [DllImport("RalneRex.dll", EntryPoint = "OBBA_ConnectionCancelled")]
        public static extern int MyDllOBBA_ConnectionCancelled();
        

//-------------------------------------------------------
// Error handling
//-------------------------------------------------------

        public delegate void OnError(long lErrCode, string strErrString);
        /// <summary>
        /// A private multicast delegate backs the public event. ShowError invokes it directly, so
        /// every subscriber receives each reported error in turn.
        /// </summary>
        private OnError ErrorEvent;

        /// <summary>
        /// Explicit accessors route subscriptions to the private field. Only this class can raise
        /// the event.
        /// </summary>
        public event OnError MyEvent
        {
            add    { ErrorEvent += value; }
            remove { ErrorEvent -= value; }
        }

        /// <summary>
        /// This is true only when the constructor's probe call returned without throwing.
        /// </summary>
        public bool DLLloaded
        {
            get { return m_bDLLLoaded; }
        }

        /// <summary>
        /// The text is taken from the native library, which writes into a 2048-character buffer.
        /// For example, GetErrorString(5) returns whatever text the library holds for code 5, cut
        /// to the buffer's capacity.
        /// </summary>
        public string GetErrorString(int lErrCode)
        {
            StringBuilder szBuff = new StringBuilder(2048);
            szBuff.Insert(0, "");
            MyDllGetErrorString(lErrCode, szBuff);
            return szBuff.ToString();
        }

        /// <summary>
        /// Zero means success and is never reported. A nonzero code is dropped without notice when
        /// nothing has subscribed. The int code is widened to long for the event signature.
        /// </summary>
        private void ShowError(int lErrCode)
        {
            if (lErrCode != 0)
            {
                // Only when a subscriber exists does the second native call for the error text
                // take place.
                if (ErrorEvent != null)	// check if somebody has registered for events
                {	
                    // if yes call all the delegates of this event
                    ErrorEvent(lErrCode, GetErrorString(lErrCode));
                }
            }               
        }


//-------------------------------------------------------
// MOTION DATA
//-------------------------------------------------------

        public long  SetTextItem(int lCode, short nTargetCode, string str)
        {
            // The capacity is the string length plus 2, which leaves room for the native
            // terminator. A null str throws at str.Length before any native call is made.
            StringBuilder REZSTR;

            REZSTR = new StringBuilder(str.Length + 2);
            REZSTR.Insert(0,str);
            // The short target code is widened to int for the import. The native result is
            // returned without going through ShowError.
            return MyDllSetTextItem(lCode, nTargetCode, REZSTR);
        }

        public long  SetCurrentLanguage(byte byLanguageCode)
        {
            // This is a direct pass-through: the result goes back unchanged and is not reported
            // through ShowError.
            return MyDllSetCurrentLanguage(byLanguageCode);
        }

        /// <summary>
        /// A non-negative native result doubles as the modification code. For example, a return of
        /// 3 sets nModificationCode to 3 and yields true; a return of -1 leaves nModificationCode
        /// unchanged and yields false.
        /// </summary>
        public bool TMEM_UpdateUserData(string strProgramName, ref int nModificationCode)
        {
            StringBuilder szBuff = new StringBuilder(strProgramName.Length + 2);
            szBuff.Insert(0, strProgramName);
            int nReturnCode = MyDllTMEM_UpdateUserData(szBuff);

            if (nReturnCode >= 0)
            {
                nModificationCode = nReturnCode;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each string gets its own buffer sized to its length plus 2, so none of the three may be
        /// null. The result does not go through ShowError.
        /// </summary>
        public bool UserData_Set(string strUserName, string strAttentionString, string strCompanyName)
        {
            StringBuilder szBuffUserName         = new StringBuilder(strUserName.Length + 2);          szBuffUserName.Insert(0, strUserName);
            StringBuilder szBuffAttentionString  = new StringBuilder(strAttentionString.Length + 2);   szBuffAttentionString.Insert(0, strAttentionString);
            StringBuilder szBuffCompanyName      = new StringBuilder(strCompanyName.Length + 2);       szBuffCompanyName.Insert(0, strCompanyName);
            int nReturnCode = MyDllUserData_Set(szBuffUserName, szBuffAttentionString, szBuffCompanyName);

            // Only a negative code counts as failure, so any positive code from the native side is
            // treated as success.
            if (nReturnCode < 0)
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// There is no ShowError call here. Callers see only the bool, and a positive native code
        /// still gives true.
        /// </summary>
        public bool SecurityLevelSet(byte bySecLevel)
        {                
            int nReturnCode = MyDllSecurityLevelSet(bySecLevel);

            if (nReturnCode < 0)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// This follows the same convention as SecurityLevelSet: failure means a negative code, and
        /// nothing is raised on the error event.
        /// </summary>
        public bool TempUILock_Set(bool bLockUI)
        {                
            int nReturnCode = MyDllTempUILock_Set(bLockUI);

            if (nReturnCode < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The message is copied into a buffer of its length plus 2. The raw native result is
        /// returned, and no error event is raised.
        /// </summary>
        public long Log(string str)
        {
            StringBuilder szBuff = new StringBuilder(str.Length + 2);
            szBuff.Insert(0, str);
            return MyDllLog(szBuff);
        }
        
//-------------------------------------------------------
// Editors relevant routines
//-------------------------------------------------------

        public bool IniProgramGetAt
        (
            int nZbIndVolatile, 
            ref int nZbInd,
            ref string strProgName,
            ref bool bIsStdProgram,
            ref int nProgramNo,
            ref bool bReserved
        )
        {
            // The 1024-character buffer is where the native side writes the program name. A name
            // longer than that is cut to the buffer's capacity.
            StringBuilder szBuff = new StringBuilder(1024);
            szBuff.Insert(0, "");
            int nErr = MyDllIniProgramGetAt(nZbIndVolatile, ref nZbInd, szBuff, ref bIsStdProgram, ref nProgramNo, ref bReserved);
            // ShowError runs before the result is checked, so subscribers are told about a failure
            // before this method returns false.
            ShowError(nErr);
            if (nErr == 0)
            {
                // The name is copied out only on success, so strProgName keeps the caller's value
                // when the call fails. The ref integers and bools may still have been written.
                strProgName = szBuff.ToString();
                return true;
            }
            return false;
        }

        public bool IniProgramGetCurrent
        (
            ref int nZbInd,
            ref string strElbProgramName,
            ref bool bIsStdProg,
            ref bool bDiffer,
            byte byLoggingCode
        )
        {
            // -1 fills the standard-program-number slot for callers that do not need it. Whatever
            // the native side writes there is discarded.
            int nStdProgramNo = -1;
            return IniProgramGetCurrent(ref nZbInd, ref strElbProgramName, ref bIsStdProg, ref nStdProgramNo, ref bDiffer, byLoggingCode);
       }

        public bool IniProgramGetCurrent
        (
            ref int nZbInd,
            ref string strElbProgramName,
            ref bool bIsStdProg,
            ref int nStdProgramNo,
            ref bool bDiffer,
            byte byLoggingCode
        )
        {
            // The buffer starts empty and the native side writes the current program name into it.
            StringBuilder szBuff = new StringBuilder(1024);
            szBuff.Insert(0, "");
            // 18.10.2005 add byLoggingCode
            int nErr = MyDllIniProgramGetCurrent(ref nZbInd, szBuff, ref bIsStdProg, ref nStdProgramNo, ref bDiffer, byLoggingCode);
            // Unlike IniProgramGetAt, the name is read back before the error check, so the caller
            // receives whatever the buffer holds even when the call fails.
            strElbProgramName = szBuff.ToString();
            ShowError(nErr);
            if(nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool WizardWantedStateGet()
        {
            // false is what gets returned if the native side leaves the value unwritten. An error
            // is reported but does not change the return value.
            bool bValue = false;                                 // 13.03.07
            int nErr = MyDllWizardWantedStateGet(ref bValue);
            ShowError(nErr);
            return bValue;
        }

        public void WizardWantedStateSet(bool bWizardWanted)
        {
            // No result is returned. A failure surfaces only through the error event.
            int nErr = MyDllWizardWantedStateSet(bWizardWanted);
            ShowError(nErr);
        }

        public void SetupTabWizardStateSet(byte byValue)
        {
            int nErr = MyDllSetupTabWizardStateSet(byValue);
            ShowError(nErr);
        }

        public bool IniProgramSave
        (
            ref int     nZbInd,
            ref string  strElbProgramName,
            ref bool    bCreatedNewProg
        )
        {
            // The buffer is seeded with the current name as input. The native side may rewrite it,
            // for example when a new program is created, and the result is copied back to
            // strElbProgramName whether or not the call succeeded.
            StringBuilder szBuff = new StringBuilder(1024);
            szBuff.Insert(0, strElbProgramName);
            int nErr = MyDllIniProgramSave(ref nZbInd, szBuff, ref bCreatedNewProg);
            strElbProgramName = szBuff.ToString();
            ShowError(nErr);
            if(nErr != 0)
            {
                return false;
            }
            return true;
        }

        // 28.04.2006: added, served for OfflineDataProgManager.cs
        public bool IniProgramSaveEx
        (
            ref int    nZbInd,
            ref string strElbProgramName,
            ref bool   bCreatedNewProg,
            bool       bOfflineDataMode,
            sSettings  sOfflineData
        )
        {
            // This works as IniProgramSave does, but also passes the offline-data flag and a
            // by-value copy of the settings struct.
            StringBuilder szBuff = new StringBuilder(1024);
            szBuff.Insert(0, strElbProgramName);
            int nErr = MyDllIniProgramSaveEx(ref nZbInd, szBuff, ref bCreatedNewProg, bOfflineDataMode, sOfflineData);
            strElbProgramName = szBuff.ToString();
            ShowError(nErr);
            if(nErr != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only an exact zero from the native side counts as success.
        /// </summary>
        public bool IniProgramSaveToElbow(int nZbInd)
        {
            int nErr = MyDllIniProgramSaveToElbow(nZbInd);
            ShowError(nErr);
            if(nErr != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The count starts at 0, so both an empty list and a failed call return 0. Subscribers to
        /// the error event are the only way to tell the two apart.
        /// </summary>
        public int IniProgramGetCount()
        {
            int nResult = 0;                        // 13.03.07
            int nErr = MyDllIniProgramGetCount(ref nResult);
            ShowError(nErr);
            if(nErr == 0)
            {
                return nResult;
            }
            return 0;
        }

        /// <summary>
        /// Success means a return of zero. Any other code is reported and gives false.
        /// </summary>
        public bool IniProgramRemove(int nZbInd)
        {
            int nErr = MyDllIniProgramRemove(nZbInd);
            ShowError(nErr);
            if(nErr == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This is a write-only property. Setting it forwards the value at once, and a failure is
        /// visible only through the error event.
        /// </summary>
        public bool BtnEMGsaveEnable
        {
            set
            {
                int nErr = MyDllBtnEMGsaveEnable(value);
                ShowError(nErr);
            }
        }

        /// <summary>
        /// The tab code comes from the argument, not from the instance's stored tab code, so one
        /// instance can set button states for any tab.
        /// </summary>
        public bool IniProgramBtnStateSet
        (
            int     nTabCode,           // EMG, basic, composite
            bool    bBtnEnableProgSave,
            bool    bBtnEnableProgSaveAs,
            bool    bBtnEnableProgDelete,
            bool    bBtnShowProgSave,
            bool    bBtnShowProgSaveAs,
            bool    bBtnShowProgDelete
        )
        {
            // The six flags pass through in declaration order: enable Save, Save As and Delete,
            // then show Save, Save As and Delete. Swapping any two of them changes which button is
            // affected.
            int nErr = MyDllIniProgramBtnStateSet
            (
                nTabCode, 
                bBtnEnableProgSave, 
                bBtnEnableProgSaveAs, 
                bBtnEnableProgDelete, 
                bBtnShowProgSave, 
                bBtnShowProgSaveAs, 
                bBtnShowProgDelete
            );
            ShowError(nErr);
            if(nErr == 0)
            {
                return true;
            }
            return false;
        }


        public void RefreshTranslation(int nTabCode, byte byVisible)
        {
            // The native result is ignored, and no error is reported.
            MyDllRefreshTranslation(nTabCode, byVisible);
        }

        /// <summary>
        /// This follows the same pattern as IniProgramGetCount: a failure is reported through the
        /// error event and returns 0 in place of a width.
        /// </summary>
        public int RuleMatrix_GetWidth()
        {
            int nResult = 0;                        // 13.03.07
            int nErr = MyDllRuleMatrix_GetWidth(ref nResult);
            ShowError(nErr);
            if(nErr == 0)
            {
                return nResult;
            }
            return 0;
        }


        //-------------------------
        // Delegate functions
        //-------------------------
        public delegate int CallbackDelegateTranslator(int nCode, IntPtr hWnd);
        /// <summary>
        /// This is static, so all instances share one field, and the constructor overwrites it each
        /// time an instance is created.
        /// </summary>
        public static CallbackDelegateTranslator myDelegateTranslator;

        /// <summary>
        /// For nCode, the translator's text is put on the control behind hWnd. hWnd must belong to
        /// a Windows Forms control in this process, because Control.FromHandle returns null for any
        /// other handle. The method returns -1 when no translator is set and 0 after the text has
        /// been assigned.
        /// </summary>
        public int CallbackFunction4Translation(int nCode, IntPtr hWnd)
        {
            Control recvBuff;
            
            
            if ( m_ITranslator == null )
            {
                return -1;
            }

            recvBuff = Control.FromHandle(hWnd);
            // The translator is read at call time, so assigning m_ITranslator after construction
            // takes effect on the next callback.
            recvBuff.Text = m_ITranslator.translate(nCode);
            
            return 0;
        }


        // for myo boy
        public int MyoBoyDrawLastSignals(byte[] EMGData)
        {          
            // The EMG bytes are handed to the native side as they are. The raw code is returned
            // after being reported, so a caller can test for zero itself.
            int nErr = MyDllMyoBoyDrawLastSignals(EMGData);
            ShowError(nErr);
            return nErr;
        }


        // 05.06.2006 harmonized
        public int Create(IntPtr hWnd)
        {
            // The window handle is registered under this instance's tab code. OnTabWindowShow,
            // OnTabWindowHide and Clean later refer to the same code.
            int nErr = MyDllCreate(m_nTabCode, hWnd);
            ShowError(nErr);
            return nErr;
        }

        public int WndCtrlPass(int nCtrlCode, IntPtr hWndUIctrl)
        {
            // The control code and window handle are forwarded unchanged. A nonzero result is both
            // reported and returned.
            int nErr = MyDllWndCtrlPass(nCtrlCode, hWndUIctrl);
            ShowError(nErr);
            return nErr;
        }

        public int SendWM2ActiveTab(int nMessage, int nWParam, int nLParam)
        {
            // The message triple is forwarded to the native side, which routes it. Any nonzero
            // result is reported as an error.
            int nErr = MyDllSendWM2ActiveTab(nMessage, nWParam, nLParam);
            ShowError(nErr);
            return nErr;
        }

        public int SendWM2AllOpenedEditors(int nMessage, int nWParam, int nLParam)
        {
            // This works as SendWM2ActiveTab does, but the native side addresses every opened
            // editor rather than only the active tab.
            int nErr = MyDllSendWM2AllOpenedEditors(nMessage, nWParam, nLParam);
            ShowError(nErr);
            return nErr;
        }

        public int EMGBufferSet(byte[] pByEMGBuffer, int nBufferLen)
        {
            // The caller supplies both the buffer and its length, and they must agree. The length
            // is not checked here.
            int nErr = MyDllEMGBufferSet(pByEMGBuffer,  nBufferLen);
            ShowError(nErr);
            return nErr;
        }

        public int BufferOffsetCut(byte[] pEntireBuffer, ref byte[] ppPartOfBuffer, ref int nDataSize)
        {
            // The native side writes into the array that ppPartOfBuffer already refers to, so the
            // caller must allocate it beforehand. nDataSize returns the size reported by the
            // native side.
            int nErr = MyDllBufferOffsetCut(pEntireBuffer, ppPartOfBuffer, ref nDataSize);
            ShowError(nErr);
            return nErr;
        }

        public void Dummy(IntPtr hWnd)
        {

        }

        public bool Clean()
        {
            bool bValue = false;                            // 13.03.07
            // The native side reports through bValue whether all tabs are closed, and that value
            // is returned even when an error was reported.
            int nErr = MyDllClean(m_nTabCode, ref bValue);
            ShowError(nErr);          
            return bValue;
        }

        public void Disconnect()
        {
            // Both the result and any error are discarded. Call Connected to learn the outcome.
            MyDllDisconnect();
        }

        public void Connect()
        {
            MyDllConnect();
        }

        /// <summary>
        /// The return code is ignored, and the result defaults to false if the native side does not
        /// write it.
        /// </summary>
        public bool Connected()
        {
            bool bValue = false;                            // 25.09.09
            MyDllConnected(ref bValue);
            return bValue;
        }

        public void IndicateElbCommEvent(int nMsg, int nWParam, int nLParam)
        {
            // The message triple is forwarded as given. Only a nonzero result is reported.
            int nErr = MyDllIndicateElbCommEvent(nMsg, nWParam, nLParam);
            ShowError(nErr);
        }

        public bool SignalDumpStart(bool bStart, ref bool bPendingOP)
        {
            // The pending flag is cleared first, so it is true only when the native side returns
            // 16 on this call.
            bPendingOP = false;
            int nErr = MyDllSignalDumpStart(bStart);
            // Code 16 returns true with bPendingOP set and skips ShowError. For example, a return
            // of 16 gives true and pending; 0 gives true and not pending; 5 is reported and gives
            // false.
            if (nErr == 16)
            {
                bPendingOP = true;
                return true;
            }
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool SignalDumpRunning()
        {
            bool bDumpModeOn = false;                       // 25.09.09
            // The error is reported, but the flag is returned regardless, false unless the native
            // side sets it.
            int nErr = MyDllSignalDumpRunning(ref bDumpModeOn);
            ShowError(nErr);
            return bDumpModeOn;
        }

        public bool DumpStopAnyWait()
        {
            // Success means a return of exactly zero. Anything else is reported and gives false.
            int nErr = MyDllDumpStopAnyWait();
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }        

        public bool OnWatchConnection()
        {
            // This uses the same zero-only success rule as OnWatchConnectionStart and
            // OnWatchConnectionStop.
            int nErr = MyDllOnWatchConnection();
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }        

        // 26.10.2006
        public bool OnWatchConnectionStart()
        {
            int nErr = MyDllOnWatchConnectionStart();
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }        

        // 26.10.2006
        public bool OnWatchConnectionStop()
        {
            int nErr = MyDllOnWatchConnectionStop();
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }        

        public int MotionDumpStart(bool bStart)
        {
            // Unlike SignalDumpStart, no code is treated as pending: every nonzero code is
            // reported and returned.
            int nErr = MyDllMotionDumpStart(bStart);
            ShowError(nErr);              // 11.05.2005
            return nErr;
        }

        public bool MotionDumpRunning()
        {
            // The error is reported, but the returned flag comes only from what the native side
            // writes.
            bool bDumpModeOn = false;                       // 25.09.09
            int nErr = MyDllMotionDumpRunning(ref bDumpModeOn);
            ShowError(nErr);
            return bDumpModeOn;
        }

        // 25.01.06
        public bool Calibrate(bool bStart)                   
        {
            // Zero-only success: the call returns true only when the native side returns 0.
            int nErr = MyDllCalibrate(bStart);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        // 25.01.06
        public bool CalibrationStateGet(bool bReadBufferedValue)
        {
            // The native output parameter carries the calibration state that is returned here.
            // bReadBufferedValue tells the native side whether to use its stored value.
            bool bCreatedNewProg = false;                       // 25.09.09
            int nErr = MyDllCalibrationStateGet(ref bCreatedNewProg, bReadBufferedValue);
            ShowError(nErr);
            return bCreatedNewProg;
        }

        // 25.01.06
        public bool DataGet_StaticThresholds(ref byte byThOFF, ref byte byThON, ref byte byThHIGH)
        {
            // All three thresholds are written through ref. On failure the caller's variables may
            // hold partial or unchanged values, so read them only when this returns true.
            int nErr = MyDllDataGet_StaticThresholds(ref byThOFF, ref byThON, ref byThHIGH);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool GetThresholdShortCoCoCh1(ref byte byTh100, ref byte byTh255)
        {
            // The two output bytes are filled by the native side. The same zero-only success rule
            // applies to the other threshold getters below.
            int nErr = MyDllGetThresholdShortCoCoCh1(ref byTh100, ref byTh255);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool GetThresholdShortCoCoCh2(ref byte byTh100, ref byte byTh255)
        {
            int nErr = MyDllGetThresholdShortCoCoCh2(ref byTh100, ref byTh255);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool GetThreshold4ChProcCh1(ref byte byTh100, ref byte byTh255)
        {
            int nErr = MyDllGetThreshold4ChProcCh1(ref byTh100, ref byTh255);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool GetThreshold4ChProcCh2(ref byte byTh100, ref byte byTh255)
        {
            int nErr = MyDllGetThreshold4ChProcCh2(ref byTh100, ref byTh255);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        
        public bool BoostElbowCh1Get(ref int nValue)
        {
            // The boost value arrives through nValue. A false result means it should be ignored.
            // The four other boost getters follow the same pattern.
            int nErr = MyDllBoostElbowCh1Get(ref nValue);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool BoostElbowCh2Get(ref int nValue)
        {
            int nErr = MyDllBoostElbowCh2Get(ref nValue);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool BoostHandCh1Get(ref int nValue)
        {
            int nErr = MyDllBoostHandCh1Get(ref nValue);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool BoostHandCh2Get(ref int nValue)
        {
            int nErr = MyDllBoostHandCh2Get(ref nValue);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool BoostRotatorGet(ref int nValue)
        {
            int nErr = MyDllBoostRotatorGet(ref nValue);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }


        public void OnTabWindowShow()
        {
            // The native result is passed straight to ShowError. It is not returned.
            ShowError(MyDllOnTabWindowShow(m_nTabCode));
        }

        public void OnTabWindowHide()
        {
            // This mirrors OnTabWindowShow, using the same stored tab code.
            ShowError(MyDllOnTabWindowHide(m_nTabCode));
        }

        public void PaintCurrentTab()
        {
            // This is not tied to a tab code. The native side decides which tab counts as current.
            ShowError(MyDllPaintCurrentTab());
        }

        public byte BatteryPercentage
        {
            get
            {
                // Reading with the buffer flag set: this returns 0 if the native side writes
                // nothing, so a failed read looks the same as an empty battery.
                byte byPercentage = 0;                      // 25.09.09
                ShowError(MyDllGetBatteryPercentage(ref byPercentage, true, false));
                return byPercentage;
            }
        }

        public bool BatteryPercentage_GetAsyncAliveCmd()
        {
            // The pending flag is thrown away, leaving only success or failure.
            bool b = false;
            return BatteryPercentage_GetAsyncAliveCmd(ref b);
        }

        public bool BatteryPercentage_GetAsyncAliveCmd(ref bool bPending)
        {            
            byte byPercentage = 0;                          // 25.09.09
            // The flags here are the reverse of the property above: buffer off, alive-command on.
            int nErr = MyDllGetBatteryPercentage(ref byPercentage, false, true);
            // ShowError runs before the pending check, so a code of 16 reaches error subscribers
            // here, whereas SignalDumpStart returns before reporting it.
            ShowError(nErr);
            // Only 16 counts as pending. Since success is any code of 0 or more, 16 gives true
            // with bPending set.
            bPending = (nErr == 16);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }


        public bool CarriedAtRightSide()
        {
            bool bIsStdProg = false;                          // 25.09.09
            // The return code is ignored. The native output is returned as it is, false when
            // unwritten.
            MyDllCarriedAtRightSide(ref bIsStdProg);
            return bIsStdProg;
        }


        public bool OBBA_Log(string strMsg, bool bFileOverwrite, bool bEndWithNewLine)
        {
            // strMsg must not be null. The buffer is sized to its length plus 2.
            StringBuilder szBuff = new StringBuilder(strMsg.Length + 2);
            szBuff.Insert(0, strMsg);
            int nErr = MyDllOBBAlog(szBuff, bFileOverwrite, bEndWithNewLine);
            ShowError(nErr);
            // Only a negative code counts as failure, so positive codes are reported and still
            // return true.
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }

        
        public bool LogStateGet
        {
            get
            {
                bool bLoggingSwitchedON = false;                // 25.09.09
                // These getters do not call ShowError. A negative code gives false, which cannot
                // be told apart from logging being switched off.
                int nErr = MyDllLogStateGet(ref bLoggingSwitchedON);
                if (nErr >= 0)
                {
                    return bLoggingSwitchedON;
                }
                return false;
            }
        }
        public bool LogTabs
        {
            get
            {
                bool bLogTabs = false;                          // 25.09.09
                // The pattern is the same as LogStateGet: a negative code gives false without
                // raising the error event.
                int nErr = MyDllLogTabs(ref bLogTabs);
                if (nErr >= 0)
                {
                    return bLogTabs;
                }
                return false;
            }
        }
        public bool OBBAlogStateGet
        {
            get
            {
                bool bLoggingSwitchedON = false;                // 25.09.09
                // This read of the logging state raises no error event. A failure reads as off.
                int nErr = MyDllOBBAlogStateGet(ref bLoggingSwitchedON);
                if (nErr >= 0)
                {
                    return bLoggingSwitchedON;
                }
                return false;
            }
        }

        public bool OBBAlogStateAllGet
        {
            get
            {
                bool bLoggingSwitchedON = false;                // 25.09.09
                // This works as OBBAlogStateGet does, using the native call that covers all of the
                // logging state.
                int nErr = MyDllOBBAlogStateAllGet(ref bLoggingSwitchedON);
                if (nErr >= 0)
                {
                    return bLoggingSwitchedON;
                }
                return false;
            }
        }

        public bool OBBA_DataSend(byte[] bya, int nDataLen, int nBufferLen)
        {
            // nDataLen is the number of bytes to send and nBufferLen the size of the array. Both
            // pass through unchecked.
            int nErr = MyDllDataSend(bya, nDataLen, nBufferLen);
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }
        public bool OBBA_FeedbFetch(byte[] bya, int nBufferLen, ref int nDataFetchedLen)
        {
            int nErr = MyDllOBBA_FeedbFetch(bya, nBufferLen, ref nDataFetchedLen);
            ShowError(nErr);
            return false;
        }
        public bool OBBA_Switch2CmdMode()
        {
            // The codes of the mode-switching and port wrappers below are reported first. Only a
            // negative value then counts as failure.
            int nErr = MyDllOBBA_Switch2CmdMode();
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }
        public bool OBBA_Switched2DataMode()
        {
            int nErr = MyDllOBBA_Switched2DataMode();
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }
        public bool OBBA_DSRgetState(ref bool bDsrIsHI)
        {
            // The state is written to the caller's flag through ref. It is valid only when this
            // returns true.
            int nErr = MyDllOBBA_DSRgetState(ref bDsrIsHI);
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }

        public bool OBBA_ClosePorts()
        {
            int nErr = MyDllOBBA_ClosePorts();
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }

        public eOBBAmode OBBA_modeGet()            
        {            
            // The return code is ignored. Leaving the mode code at 0 means an unwritten value maps
            // to OFF.
            int nModeCode = 0;
            MyDllOBBA_modeGet(ref nModeCode);
            // 1 maps to CMD, 2 to DATA and 3 to Shutdown. Every other value, 0 and negatives
            // included, falls to OFF.
            switch (nModeCode)
            {
                case 1:     return eOBBAmode.eObbamCMD;
                case 2:     return eOBBAmode.eObbamDATA;
                case 3:     return eOBBAmode.eObbamShutdown;
                default:    return eOBBAmode.eObbamOFF;
            }
        }

        public bool OBBA_PortOpened(ref int nComPortNo)
        {
            int nErr = MyDllOBBA_PortOpened(ref nComPortNo);
            ShowError(nErr);
            if (nErr < 0)
            {
                // After a failure the port number is forced to -1, so callers can test the number
                // instead of the bool.
                nComPortNo = -1;
                return false;
            }
            return true;
        }
        public int OBBAport
        {
            get 
            { 
                // The result is -1 when the port query fails, and otherwise whatever the native
                // side reports. It stays 0 only if the native side succeeds without writing.
                int nComPortNo = 0;                     // 13.03.07
                OBBA_PortOpened(ref nComPortNo);
                return nComPortNo;
            }
        }

        public bool OBBA_modeSet(eOBBAmode eModeCode)
        {
            // The enum's underlying integer is passed straight through, whereas OBBA_modeGet maps
            // the codes back through a switch.
            Int32 i4ModeCode = (int)eModeCode;
            int nErr = MyDllOBBA_modeSet(i4ModeCode);
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }

        public bool OBBA_SetBluetoothName(string str)
        {
            // The name is copied into a buffer sized to its length plus 2. Only a negative result
            // counts as failure.
            StringBuilder szBuff = new StringBuilder(str.Length + 2);
            szBuff.Insert(0, str);
            int nErr = MyDllOBBA_SetBluetoothName(szBuff);
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }

        public bool OBBA_ConnectionCancelled()
        {
            // A nonzero code is reported, and only a negative one gives false.
            int nErr = MyDllOBBA_ConnectionCancelled();                        
            ShowError(nErr);
            if (nErr < 0)
            {
                return false;
            }
            return true;
        }

        public bool HandProgramNoGet(ref int nValue)
        {
            // Zero-only success applies here and to the offline-data pair below.
            int nErr = MyDllHandProgramNoGet(ref nValue);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }

        public bool OfflineDataGet(ref sSettings sOffDat)
        {
            // The struct goes by ref, so the native side fills the caller's copy. Read it only
            // when this returns true.
            int nErr = MyDllOfflineDataGet(ref sOffDat);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }
        
        public bool OfflineDataSet(sSettings sOffDat, string strBTname)
        {
            StringBuilder szBuff = new StringBuilder(strBTname.Length + 2);
            szBuff.Insert(0, strBTname);
            // The argument order is the reverse of this method's parameters: the name buffer comes
            // first and the struct copy second, matching the import.
            int nErr = MyDllOfflineDataSet(szBuff, sOffDat);
            ShowError(nErr);
            if (nErr != 0)
            {
                return false;
            }
            return true;
        }        

        public bool OvertakeCustProgsFromOldElbSft()
        {
            int nProgramsConverted = 0;             // 25.09.09
            // True requires both a non-negative code and at least one converted program. For
            // example, code 0 with 2 converted gives true; code 0 with 0 converted, or any
            // negative code, gives false.
            int nErr = MyDllOvertakeCustProgsFromOldElbSft(ref nProgramsConverted);
            ShowError(nErr);
            if (nErr >= 0)
            {
                if (nProgramsConverted > 0)
                {
                    return true;
                }                
            }
            return false;
        }


        

//-------------------------------------------------------
// attributes
//-------------------------------------------------------

        private bool            m_bDLLLoaded;
        /// <summary>
        /// This is set once in the constructor. It supplies the tab code for Create, Clean,
        /// OnTabWindowShow and OnTabWindowHide.
        /// </summary>
        private int             m_nTabCode;
        /// <summary>
        /// This field is public and read on each translation callback, so replacing it changes
        /// later translations. Leaving it null makes the callback return -1.
        /// </summary>
        public  IBeMoTranslation    m_ITranslator;
    }
}
