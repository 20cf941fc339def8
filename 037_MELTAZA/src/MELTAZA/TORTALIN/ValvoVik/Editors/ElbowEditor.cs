/*
 * A Windows Forms editor that hosts an ElbbowEMG signal view and stores EMG recordings as job
 * values in packages of MyDataBlob. It also builds a print preview for them. ArchiveData opens an
 * OpenSaveDlg wired to callbacks in this class: a confirmed save runs SaveMyoSetting and then
 * OnArchiveOK into SaveJobEx, and a confirmed open runs OnArchiveOK into DataIsOpened. The print
 * path runs PreparePrintableReport, then PrintPreview, which sets print values and hands the
 * sample range and buffer to the native ValvoVikCtrl library. The shared state is emgWindow1,
 * which is null unless the editor was built with emg set to true, its Index passed to every native
 * call, and MyDataBlob.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using MELTAZA.TORTALIN.EMG;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.TORTALIN.ValvoVik.EMG;
using MELTAZA.TORTALIN.ArchiveData;

namespace MELTAZA.TORTALIN.ValvoVik.Editors
{
	/// <summary>
	/// Summary description for ElbowEditor.
	/// </summary>
	[LoadableEditor(true)]
	public class ElbowEditor : MELTAZA.ELNOREN.Editors.Editor
	{
        /// <summary>
        /// Tab codes of the elbow editors (EdElbBASE.OB_ELB_ED_*).
        /// </summary>
        public enum TabID
        {
            tabElbCustomizing = 5
        }

        #region SPI

        /// <summary>
        /// Dispose checks this for null because InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The native ValvoVikCtrl library must be loadable at run time. The byte array is passed
        /// as a pointer, with n as its length.
        /// </summary>
        [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGPrintBuffer")]
        public static extern void DLLSetEMGPrintBuffer(int viewTime, byte[] buffer, int n, byte blk, double tm);
        /// <summary>
        /// PrintPreview passes the printed range start and end, a colour flag (1 for colour, 0 for
        /// monochrome) and the amputation side as the amp argument, all by reference.
        /// </summary>
        [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGPrintParam")]
        public static extern byte DLLSetEMGPrintParam(ref int from, ref int to, ref int color, ref int amp);
        /// <summary>
        /// Null when the editor was constructed with emg set to false. Members that guard on it
        /// then do nothing, while DataIsOpened, SaveMyoSetting, SaveJobEx, OnGetEMGViewProp and
        /// OnRename expect it to be set.
        /// </summary>
        protected ElbbowEMG emgWindow1;
        private System.Windows.Forms.PictureBox pictureBox1;
		public ElbowEditor() : this(false)
		{
		}
		/// <summary>
		/// With emg false no child controls are created, so the editor has no signal view and the
		/// guarded members fall back to their empty results.
		/// </summary>
		public ElbowEditor(bool emg)
		{
			if (emg)
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
			}
			else
			{
				emgWindow1 = null;
			}
		}
        /// <summary>
        /// Forwards the raw buffer and its block layout to the view; does nothing without a view.
        /// </summary>
        public void SetEMGBuffer(byte[] emgBuffer, int nSize, byte blkSize, byte tmPerBlock)
        {
            if (emgWindow1 != null)
                emgWindow1.SetEMGStruct(emgBuffer, nSize, blkSize, tmPerBlock);
        }
        /// <summary>
        /// Reads false when there is no view, and writes are ignored in that case. ArchiveData and
        /// PrintPreview set it to false before showing their dialogs.
        /// </summary>
        public virtual bool Start
		{
			get
			{
				return (emgWindow1 != null) && (emgWindow1.Start);
			}
			set
			{
				if (emgWindow1 != null)
					emgWindow1.Start = value;
			}
		}
        public override string MyName { get { return Text; } }
        public override string MyDisplayName { get { return OnTranslate(0, Text); } }
        /// <summary>
        /// Delegates entirely to the Imex object; derived editors can replace how an import is
        /// performed.
        /// </summary>
        protected virtual bool ImportFromPaula(OpenSaveDlg.Imex ie)
        {
			return ie.Import();
        }
        protected virtual void FeedBackData(byte[] data, int n)
		{
		}
        /// <summary>
        /// DrawEMGData returns how many bytes it consumed, and n is reused for that count.
        /// FeedBackData runs only when the count is positive, so a draw that takes nothing sends no
        /// feedback.
        /// </summary>
        public virtual void SetData(byte[] data, int n, int idx, IntPtr ptr)
        {
			if (emgWindow1 != null)
				if ((n = emgWindow1.DrawEMGData(data, idx, n)) > 0)
					FeedBackData(data, n);
		}
        public void SetDumpType(byte code)
        {
            if (emgWindow1 != null)
                emgWindow1.SetDumpType(code);
        }
        protected virtual string EMGDataID { get { return "Valvovik EMG-Signal"; } }
        protected virtual string EMGDataVersion { get { return "EMG-Signal 1.0"; } }
        protected virtual string EMGInfoDesc { get { return "Valvovik EMG-Signal Info"; } }
        /// <summary>
        /// Writes one recording into the package named strName, creating or fetching it through
        /// GetPackage with EMGDataVersion. Besides the data it stores both channel boosts as
        /// DLLSetEMGBoost returns them for the argument -1, and the current time in ticks under
        /// MyoLastSaved. OnQueryPackages later shows that timestamp in the dialog list.
        /// </summary>
        protected virtual void SaveJobEx(string strName, byte[] data, string strInfo)
        {
            if ((MyDataBlob != null) && (data != null) && (ArchiveClassName != null) && (EMGDataID != null))
            {
                ELNOREN.Data.IPackage pkg = MyDataBlob.GetPackage(ArchiveClassName, strName, EMGDataVersion);
                MyDataBlob.SetJobValue("Boost1", ElbbowEMG.DLLSetEMGBoost(emgWindow1.Index, 0, -1), ELNOREN.Data.Category.PERSISTENT, MyName, pkg);
                MyDataBlob.SetJobValue("Boost2", ElbbowEMG.DLLSetEMGBoost(emgWindow1.Index, 1, -1), ELNOREN.Data.Category.PERSISTENT, MyName, pkg);

                MyDataBlob.SetJobValue("MyoLastSaved", DateTime.Now.Ticks, ELNOREN.Data.Category.PERSISTENT, MyName, pkg);
                // A clone is stored so later writes to the dialog's array do not change the
                // archived copy.
                MyDataBlob.SetJobValue(EMGDataID, data.Clone(), ELNOREN.Data.Category.PERSISTENT, MyName, pkg);
                // Notes are stored only when both a key and a text exist, so a derived editor can
                // turn them off by returning null from EMGInfoDesc.
                if ((EMGInfoDesc != null) && (strInfo != null))
                    MyDataBlob.SetJobValue(EMGInfoDesc, strInfo, ELNOREN.Data.Category.PERSISTENT, MyName, pkg);
            }
        }
        /// <summary>
        /// Copies the opened bytes into the native buffer for this view's Index, then re-enables
        /// the view and redraws it.
        /// </summary>
        protected virtual void DataIsOpened(byte[] data)
        {
            ElbbowEMG.DLLCopyEMGData(emgWindow1.Index, data);
            emgWindow1.Enabled = true;
            emgWindow1.RefreshEMG(1);
        }
        /// <summary>
        /// Pushes the electrode settings and the amputation side chosen in the save dialog into the
        /// native library for this view.
        /// </summary>
        protected virtual void SaveMyoSetting(byte AmputationSide, double[] EleSetting)
        {
            ElbbowEMG.DLLArchiveEleSetting(emgWindow1.Index, 0, EleSetting);
            ElbbowEMG.DLLSetAmputationSide(emgWindow1.Index, AmputationSide);
        }

        /// <summary>
        /// Branches on the dialog mode: a save archives the file name, data and notes, while an
        /// open loads the dialog's data into the view.
        /// </summary>
        protected virtual void OnArchiveOK(OpenSaveDlg dlg)
        {
            if (dlg.ForSave)
            {
                SaveJobEx(dlg.FileName, dlg.Data, dlg.InfoText);
            }
            else
            {
                DataIsOpened(dlg.Data); //To alert the first opened data
            }
        }

        /// <summary>
        /// Returns null when there is no data store or no notes key. With an empty default, a
        /// package without notes yields an empty string.
        /// </summary>
        protected virtual string OnGetDataInfo(string strName)
        {
            if (MyDataBlob != null)
            {
                ELNOREN.Data.IPackage package = MyDataBlob.GetPackage(ArchiveClassName, strName, EMGDataVersion);
                if (EMGInfoDesc != null)
                {
                    return MyDataBlob.GetJobValue(EMGInfoDesc, "", package).ToString();
                }
            }
            return null;
        }
        /// <summary>
        /// The sender must be an EMGDlgForm because its notes and boost fields are filled in
        /// directly. Boost1 and Boost2 are null when the package has no such values, and the
        /// returned bytes are null when it has no data.
        /// </summary>
        protected virtual byte[] OnGetJobData(object sender, string strName)
        {
            if (MyDataBlob != null)
            {
                ELNOREN.Data.IPackage package = MyDataBlob.GetPackage(ArchiveClassName, strName, EMGDataVersion);
                byte[] emground = (byte[])MyDataBlob.GetJobValue(EMGDataID, null, package);
                Object obj;
                if (EMGInfoDesc != null)
                {
                    obj = MyDataBlob.GetJobValue(EMGInfoDesc, "", package);
                    if (obj != null)
                        ((EMGDlgForm)sender).InfoText = obj.ToString();
                }
                obj = MyDataBlob.GetJobValue("Boost1", null, package);
                ((EMGDlgForm)sender).Boost1 = obj;
                obj = MyDataBlob.GetJobValue("Boost2", null, package);
                ((EMGDlgForm)sender).Boost2 = obj;
                return emground;
            }
            return null;
        }

        protected virtual String GetJobID()
        {
            return "Valvovik Data Job";
        }

        /// <summary>
        /// Stores a job-level value under the job id from GetJobID. Failures go to OnErrorHandling,
        /// which does nothing in this class.
        /// </summary>
        protected virtual void SetDataToDB(String DataKey, Object Val)
        {
            try
            {
                MyDataBlob.SetJobValue(DataKey, Val, ELNOREN.Data.Category.PERSISTENT, GetJobID());
            }
            catch (Exception e)
            {
                OnErrorHandling(e.ToString());
            }
        }
        /// <summary>
        /// Any failure while reading is passed to OnErrorHandling and answered with defVal, so
        /// callers always get a value back.
        /// </summary>
        protected virtual Object GetDataFromDB(String DataKey, Object defVal)
        {
            try
            {
                return MyDataBlob.GetJobValue(DataKey, defVal);
            }
            catch (Exception e)
            {
                OnErrorHandling(e.ToString());
            }
            return defVal;
        }

        /// <summary>
        /// Both channel getters return 1 here; PrintPreview writes their results as the print
        /// values BoostCH1 and BoostCH2.
        /// </summary>
        public virtual int BoostElbowCh1Get()
        {
            return 1;
        }
        public virtual int BoostElbowCh2Get()
        {
            return 1;
        }
        /// <summary>
        /// The value defaults to colour (true) when nothing is archived. The getter casts to bool,
        /// so the stored value must be a boxed bool.
        /// </summary>
        protected bool PrintColor
        {
            get
            {    //Archived Printer Color option
                return (bool)GetDataFromDB("Printer Color", true);
            }
            set
            {
                SetDataToDB("Printer Color", value);
            }
        }
        /// <summary>
        /// With input true it loads channel 1 and 2 from the job store into ele[0] and ele[1],
        /// using 0.0 when they are missing. With input false it saves those two entries. ele must
        /// hold at least two elements, and stored values must be boxed doubles for the casts.
        /// </summary>
        protected void ArchiveEleSetting(bool input, double[] ele)
        {
            if (input)
            {
                ele[0] = (double)GetDataFromDB("EleSetting Ch1", 0.0);
                ele[1] = (double)GetDataFromDB("EleSetting Ch2", 0.0);
            }
            else
            {
                SetDataToDB("EleSetting Ch1", ele[0]);
                SetDataToDB("EleSetting Ch2", ele[1]);
            }
        }
        protected virtual byte AmputationSide
        {
            get
            {
                return 0;
            }
        }

        protected virtual void OnAmputationChanged(byte val)
        {
        }

        /// <summary>
        /// Returns true only for device code 0.
        /// </summary>
        protected virtual bool InfoEnabled(byte ForDevice)
        {
            return ForDevice == 0;
        }

        /// <summary>
        /// Persists the changed electrode settings as job values; derived editors can add further
        /// reactions.
        /// </summary>
        protected virtual void OnEleSettingChanged(double[] ele)
        {
            ArchiveEleSetting(false, ele);
        }

        /// <summary>
        /// With the base OnTranslate, which only prefixes the key with "#", this yields "#Notes:".
        /// </summary>
        protected virtual string GetDlgInfoLabel()
        {
            return OnTranslate(0, "Notes") + ":";
        }

        /// <summary>
        /// Runs the open or save dialog at ptAbsDlgPos and returns true only when the user confirms
        /// it. The view is disabled while the dialog is shown and re-enabled in the finally block,
        /// even after an exception. Exceptions are shown in a message box and reported as false.
        /// </summary>
        protected virtual bool ArchiveData(Point ptAbsDlgPos, ArchiveType ForDevice, byte LeftRight, double[] ele)
        {
            OpenSaveDlg dlg = null;
            if (emgWindow1 != null)
            {
                // Every view property starts at -1 before GetViewProp fills it. Note the argument
                // orders: GetViewProp takes zoom, amplitude, colour, end, while SetView takes view
                // time, amplitude, zoom, colour, end.
                int mx = -1;
                Int32 _To, _Color, _VerticalAmp;
                Int32 _Zoom;
                _To = mx;
                _Color = mx;
                _VerticalAmp = mx;
                _Zoom = mx;
                emgWindow1.GetViewProp(ref _Zoom, ref _VerticalAmp, ref _Color, ref _To);
                if (ForDevice == ArchiveType.ForOpen)
                    dlg = new OpenSaveDlg(emgWindow1.Index, ArchiveType.ForOpen, emgWindow1.BoostState);
                else if (ForDevice == ArchiveType.ForSave)
                    dlg = new OpenSaveDlg(emgWindow1.Index, ArchiveType.ForSave, emgWindow1.BoostState);
                dlg.SetView(emgWindow1.ViewTime, _VerticalAmp, _Zoom, _Color, _To);
            }
			if (dlg != null)
			{
                // Every dialog request (rename, data, translation, package listing, job data,
                // slider changes, delete prompt, boost texts) is answered by a handler in this
                // class.
                dlg.Rename += new Rename(OnRename);
                dlg.GetData += new GetData(OnGetData);
                dlg.Translate += new Translate(OnTranslate);
				dlg.ViewEMGInfo += new ViewEMGInfo(OnViewEMGInfo);
                dlg.OnQueryPackages += new QueryPackages(OnQueryPackages);
                dlg.GetJobData += new GetJobData(OnGetJobData);
                dlg.EMGZoomChanged += new EMGSliderChanged(OnEMGZoom);
                dlg.EMGPosChanged += new EMGSliderChanged(OnEMGPosChanged);
                dlg.EMGPropChanged += new SetEMGProp(OnEMGPropChanged);
                dlg.GetSetting += new GetSetting(OnGetSetting);

                dlg.OnPrompForDelete += new PrompForDelete(PrompForDeleteData);

                dlg.BoostLevelsDetermine += new DlgtBoostLevelsDetermine(BoostLevelsDetermine);
                dlg.BoostCaptionDetermine += new DlgtBoostCaptionDetermine(BoostCaptionDetermine);

                dlg.AmputationSide = LeftRight;
                Start = false;
                try
                {
                    // In save mode the dialog starts from the caller's electrode settings, so ele
                    // must be non-null here. Only save mode asks back for the live position and
                    // zoom.
                    if (dlg.ForSave)
                    {
                        dlg[0] = ele[0];
                        dlg[1] = ele[1];
                        dlg.GetEMGViewProp += new GetViewProp(OnGetEMGViewProp);
                    }
                    emgWindow1.Enabled = false;
                    dlg.DlgPosLeft = ptAbsDlgPos.X;
                    dlg.DlgPosTop = ptAbsDlgPos.Y;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (dlg.ForSave)
                        {
                            // LeftRight is a by-value parameter, so the caller learns of a changed
                            // side only through OnAmputationChanged.
                            if (LeftRight != dlg.AmputationSide)
                            {
                                LeftRight = dlg.AmputationSide;
                                OnAmputationChanged(LeftRight);
                            }
                            // OnEleSettingChanged runs only when a channel value differs.
                            // SaveMyoSetting still pushes the dialog's side and settings to the
                            // native library on every confirmed save.
                            if ((ele != null) && ((ele[0] != dlg[0]) || (ele[1] != dlg[1])))
                            {
                                ele[0] = dlg[0];
                                ele[1] = dlg[1];
                                OnEleSettingChanged(ele);
                            }
                            SaveMyoSetting(dlg.AmputationSide, ele);
                            OnArchiveOK(dlg);
                        }
                        else
                        {
                            // The open dialog reports its values in the order end, colour,
                            // amplitude, zoom. Only amplitude and zoom are applied to the view;
                            // zoom starts at 0xFF.
                            Int32 _To, _Color, _VerticalAmp;
                            byte _Zoom = 0xFF;
                            Int32 mm = -1;
                            _VerticalAmp = mm;
                            _Color = mm;
                            _To = mm;
                            dlg.GetViewProp(ref _To, ref _Color, ref _VerticalAmp, ref _Zoom);
                            emgWindow1.SetViewProp(_VerticalAmp, _Zoom);
                            // Boosts from the opened job are applied only when the view is not
                            // showing the current boost. When the dialog supplies fewer than two
                            // boost values, both channels are reset to 1.0.
                            if (emgWindow1.BoostState != BoostState.Current)
                            {
                                BoostStateSetEx(dlg.BoostState);
                                if ((dlg._Boost != null) && (dlg._Boost.Length >= 2))
                                {
                                    emgWindow1.SetBlueBoost(dlg._Boost[0]);
                                    emgWindow1.SetRedBoost(dlg._Boost[1]);
                                }
                                else
                                {
                                    emgWindow1.SetBlueBoost(1.0);
                                    emgWindow1.SetRedBoost(1.0);
                                }
                            }
                            OnArchiveOK(dlg);
                        }
                        return true;
                    }
                    else
                        return false;
                }
                catch (Exception Msg)
                {
                    MessageBox.Show(Msg.ToString());
                    return false;
                }
                finally
                {
                    emgWindow1.Enabled = true;
                }
			}
			return false;
		}
        public virtual void BoostStateSetEx(BoostState bstState)
        {
        }
        /// <summary>
        /// Fills pos and zoom with whatever DLLSetEMGPos returns for -1 and DLLSetEMGZoom returns
        /// for 0xFF, for the dialog's view.
        /// </summary>
        private void OnGetEMGViewProp(ref short pos, ref byte zoom)
        {
            pos = ElbbowEMG.DLLSetEMGPos(emgWindow1.Index, -1);
            zoom = ElbbowEMG.DLLSetEMGZoom(emgWindow1.Index, 0xFF);
        }
        /// <summary>
        /// Returns false if a package named newname already exists, if oldname is not found, if the
        /// new package cannot be obtained, or on any exception. All values are read into locals
        /// first because the old package's values are cleared before the new one is written. Boosts
        /// missing from the old package fall back to the view's native values.
        /// </summary>
        private bool OnRename(String oldname, String newname)
        {
            try
            {
                ELNOREN.Data.IPackage newpkg = QueryPackages(ArchiveClassName, newname);
                if (newpkg != null)
                    return false;

                ELNOREN.Data.IPackage oldpkg = QueryPackages(ArchiveClassName, oldname);
                if (oldpkg != null)
                {
                    byte[] emground = (byte[])MyDataBlob.GetJobValue(EMGDataID, null, oldpkg);
                    Object obj, obj2;
                    obj = MyDataBlob.GetJobValue("Boost1", ElbbowEMG.DLLSetEMGBoost(emgWindow1.Index, 0, -1), oldpkg);
                    obj2 = MyDataBlob.GetJobValue("Boost2", ElbbowEMG.DLLSetEMGBoost(emgWindow1.Index, 1, -1), oldpkg);
                    long lastSaved = (long)MyDataBlob.GetJobValue("MyoLastSaved", DateTime.MinValue.Ticks, oldpkg);

                    MyDataBlob.ClearJobValuesForPackage(oldpkg);

                    ELNOREN.Data.IPackage pkg = MyDataBlob.GetPackage(ArchiveClassName, newname, EMGDataVersion);
                    if (pkg != null)
                    {
                        MyDataBlob.SetJobValue("Boost1", obj, ELNOREN.Data.Category.PERSISTENT, newname, pkg);
                        MyDataBlob.SetJobValue("Boost2", obj2, ELNOREN.Data.Category.PERSISTENT, newname, pkg);

                        MyDataBlob.SetJobValue("MyoLastSaved", lastSaved, ELNOREN.Data.Category.PERSISTENT, newname, pkg);
                        MyDataBlob.SetJobValue(EMGDataID, emground, ELNOREN.Data.Category.PERSISTENT, newname, pkg);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Linear search of the packages in the group for the first exact, case-sensitive name
        /// match; returns null when none matches.
        /// </summary>
        ELNOREN.Data.IPackage QueryPackages(string packageGroupName, string packageName)
        {
            ArrayList list = null;            
            list = MyDataBlob.QueryPackages(packageGroupName);
            foreach (ELNOREN.Data.IPackage pkg in list)
            {
                if (pkg.PackageName == packageName)
                {
                    return pkg;
                }
            }
            return null;
        }
        
        /// <summary>
        /// The base returns the origin, so PrintPreview centres its dialog relative to (0, 0)
        /// unless a derived editor supplies screen coordinates.
        /// </summary>
        public virtual void AbsoluteCoordinates_Get(ref Point pt)
        {
            pt = new Point(0, 0);
        }
        /// <summary>
        /// Shows the print dialog and, when the user confirms it, publishes print values and sends
        /// the print range and buffer to the native library. It returns true only on a confirmed
        /// dialog; cancel and exceptions give false. ele must hold at least two entries, and it is
        /// overwritten with the dialog's channel settings.
        /// </summary>
        protected virtual bool PrintPreview(byte LeftRight, double[] ele)
        {
            if (emgWindow1 != null)
            {
                EMGPrintDlg dlg = new EMGPrintDlg(emgWindow1.BoostState, emgWindow1.Index);
                dlg.GetData += new GetData(OnGetData);
                dlg.Translate += new Translate(OnTranslate);
                dlg.ViewEMGInfo += new ViewEMGInfo(OnViewEMGInfo);
                dlg.GetEMGViewProp += new GetViewProp(OnGetEMGViewProp);
                dlg.EMGZoomChanged += new EMGSliderChanged(OnEMGZoom);
                dlg.EMGPosChanged += new EMGSliderChanged(OnEMGPosChanged);
                dlg.EMGPropChanged += new SetEMGProp(OnEMGPropChanged);
                dlg.AmputationSide = LeftRight;

                dlg.BoostLevelsDetermine += new DlgtBoostLevelsDetermine(BoostLevelsDetermine);
                dlg.BoostCaptionDetermine += new DlgtBoostCaptionDetermine(BoostCaptionDetermine);

                Point ptAbsPos = new Point(0, 0);
                AbsoluteCoordinates_Get(ref ptAbsPos);
                // Centres the dialog over the editor. For example, with a 696-pixel wide editor
                // and a 400-pixel wide dialog at origin 0, the left edge is 348 - 200 = 148.
                dlg.DlgPosLeft = ptAbsPos.X + (Width / 2) - (dlg.Width / 2);
                dlg.DlgPosTop = ptAbsPos.Y + (Height / 2) - (dlg.Height / 2);
                Start = false;
                try
                {
                    int mx = -1;
                    Int32 _To, _Color, _VerticalAmp;
                    Int32 _Zoom = mx;
                    _VerticalAmp = mx;
                    _Color = mx;
                    _To = mx;
                    emgWindow1.GetViewProp(ref _Zoom, ref _VerticalAmp, ref _Color, ref _To);
                    dlg.SetView(emgWindow1.ViewTime, _VerticalAmp, _Zoom, _Color, _To);
                    dlg[0] = ele[0];
                    dlg[1] = ele[1];
                    dlg.PrinterColor = PrintColor;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        int From = 0; int To = 0; int color = 0; int amp = 0;
                        PrintColor = dlg.PrinterColor;
                        if (LeftRight != dlg.AmputationSide)
                        {
                            LeftRight = dlg.AmputationSide;
                            OnAmputationChanged(LeftRight);
                        }
                        if (dlg.PrinterColor)
                            color = 1;
                        else
                            color = 0;
                        // Integer arithmetic. For example, with ViewTime 3000, EMGPos 10 and Zoom
                        // 2: From = (30 - 10) * 50 = 1000 and To = 1000 + 500 * 2 = 2000. ViewTime
                        // 3050 gives the same 30 because the division truncates.
                        From = (emgWindow1.ViewTime / 100 - dlg.EMGPos) * 50;
                        To = From + 500 * dlg.Zoom;

                        ele[0] = dlg[0];
                        ele[1] = dlg[1];
                        // The amputation side, possibly changed in the dialog, is passed as the
                        // native amp argument.
                        amp = LeftRight;
                        OnEleSettingChanged(ele);
                        MyDataBlob.SetPrintValue("myoNote", dlg.InfoText);
                        MyDataBlob.SetPrintValue("CH1Setting", ele[0]);
                        MyDataBlob.SetPrintValue("CH2Setting", ele[1]);
                        double boost1 = ElbbowEMG.DLLSetEMGBoost(emgWindow1.Index, 0, -1);
                        double boost2 = ElbbowEMG.DLLSetEMGBoost(emgWindow1.Index, 1, -1);
                        String strResult4Ch1 = "", strResult4Ch2 = "";
                        // The boost texts are built from the rounded native boost values of
                        // channels 0 and 1.
                        BoostLevelsDetermine(boost1, boost2, ref strResult4Ch1, ref strResult4Ch2);
                        MyDataBlob.SetPrintValue("CH1boost", strResult4Ch1);
                        MyDataBlob.SetPrintValue("CH2boost", strResult4Ch2);

                        String strCaption = "";
                        BoostCaptionDetermine(emgWindow1.BoostState, ref strCaption);
                        MyDataBlob.SetPrintValue("BoostCaption", strCaption);

                        int iBoostElbow1 = BoostElbowCh1Get();
                        int iBoostElbow2 = BoostElbowCh2Get();
                        MyDataBlob.SetPrintValue("BoostCH1", iBoostElbow1);
                        MyDataBlob.SetPrintValue("BoostCH2", iBoostElbow2);

                        MyDataBlob.SetPrintValue("OnTH", 65);
                        MyDataBlob.SetPrintValue("HiTH", 230);

                        // The print range, colour and side must reach the native library before
                        // the buffer, which is passed with the view time.
                        DLLSetEMGPrintParam(ref From, ref To, ref color, ref amp);
                        SetPrintEMGBuffer(dlg.Data);

                        BoostState bs = dlg.BoostState;

                        return true;
                    }
                }
                catch (Exception Msg)
                {
                    MessageBox.Show(Msg.ToString());
                }
            }
            return false;
        }
        /// <summary>
        /// The default button is the second one (No), so pressing Enter declines the deletion.
        /// </summary>
        protected virtual bool PrompForDeleteData()
        {
            return PrompForYesOrNo(OnTranslate(0x0000D7C5, "Do you want really delete this item ?"), OnTranslate(0x0000D7C4, "Delete Item"));
        }
        /// <summary>
        /// Fills one text per channel from the same translated template by substituting
        /// %BOOSTFACTOR% and %CHANNEL%. The base OnTranslate returns only the key with a "#" in
        /// front, so the texts are filled in only when a derived editor returns a template that
        /// contains those tokens.
        /// </summary>
        private void BoostLevelsDetermine(double fBoostLevelCh1, double fBoostLevelCh2, ref String strResult4Ch1, ref String strResult4Ch2)
        {
            double dBoostRounded = BoostRounding(fBoostLevelCh1);
            string strFormat = OnTranslate(0x0000d7d1, "#55249").Replace("%BOOSTFACTOR%", dBoostRounded.ToString());
            strResult4Ch1 = strFormat.Replace("%CHANNEL%", "1");

            dBoostRounded = BoostRounding(fBoostLevelCh2);
            strFormat = OnTranslate(0x0000d7d1, "#55249").Replace("%BOOSTFACTOR%", dBoostRounded.ToString());
            strResult4Ch2 = strFormat.Replace("%CHANNEL%", "2");
        }
        /// <summary>
        /// Snaps a raw boost to the first table step, from 0.5 to 4.0 in steps of 0.25, that lies
        /// closer than 0.1; otherwise it returns the raw value. For example, 1.23 becomes 1.25,
        /// while 1.62 is 0.12 from 1.5 and 0.13 from 1.75, so it stays 1.62.
        /// </summary>
        private double BoostRounding(double dRaw)
        {
            double[] dBoost = { 0.5, 0.75, 1.0, 1.25, 1.5, 1.75, 2.0, 2.25, 2.5, 2.75, 3.0, 3.25, 3.5, 3.75, 4.0 };
            double dBias = 0;
            for (int m = 0; m < dBoost.Length; m++)
            {
                dBias = Math.Abs(dBoost[m] - dRaw);
                if (dBias < 0.1)
                    return dBoost[m];
            }
            return dRaw;
        }
        /// <summary>
        /// Any state not listed keeps the fallback caption "Boost (?)". None, Default and Imported
        /// share the default caption.
        /// </summary>
        private void BoostCaptionDetermine(BoostState bstState, ref String strCaption)
        {
            strCaption = "Boost (?)";
            switch (bstState)
            {
                case BoostState.Current:
                    strCaption = OnTranslate(0x0000d7d2, "Boost (DynamicArm)");
                    break;
                case BoostState.None:
                case BoostState.Default:
                case BoostState.Imported:
                    strCaption = OnTranslate(0x0000d7d3, "Boost (default)");
                    break;
                case BoostState.Saved:
                    strCaption = OnTranslate(0x0000d7d4, "Boost (from job)");
                    break;
            }
        }
		protected virtual void OnGetSetting(EMGDlgForm sender)
		{
			if (sender.ForOpen)
			{
				switch(emgWindow1.BoostState)
				{
					case BoostState.None :
						break;
					case BoostState.Default :
						break;
					case BoostState.Current :
						break;
					case BoostState.Saved :
						break;
					case BoostState.Imported :
						break;
				}
			}
		}
        /// <summary>
        /// Returns the incoming idx unchanged when there is no view or no buffer; otherwise it
        /// returns the index SetEMGProp gives back.
        /// </summary>
        private byte OnEMGPropChanged(byte idx, byte[] emgBuffer, int nSize, byte blkSize, double tmBlock)
        {
            if ((emgWindow1 != null) && (emgBuffer != null))
            {
                idx = ElbbowEMG.SetEMGProp(idx, emgWindow1.ViewTime, emgBuffer, nSize, blkSize, tmBlock);
            }
            return idx;
        }
        /// <summary>
        /// The value is narrowed to short before the native call, so values outside the short range
        /// do not reach it intact.
        /// </summary>
        private Int32 OnEMGPosChanged(object sender, byte idx, Int32 val)
        {
            Int32 pos = ElbbowEMG.DLLSetEMGPos(idx, (short)val);
            return pos;
        }
        /// <summary>
        /// The zoom is narrowed to a byte, so only its low eight bits reach the native call.
        /// </summary>
        private Int32 OnEMGZoom(object sender, byte idx, Int32 val)
        {
            Int32 zoom = ElbbowEMG.DLLSetEMGZoom(idx, (byte)val);
            return zoom;
        }
        protected bool PrompForYesOrNo(string strPromp, string strCaption)
        {
            DialogResult dr = MessageBox.Show(strPromp, strCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            return (dr == DialogResult.Yes);
        }
		protected virtual string ArchiveClassName { get { return OpenSaveDlg.ArchiveClassName; } }
        protected virtual string EMGDataDesc { get { return "EMG Signal"; } }
        /// <summary>
        /// Lists every package of the archive class in the OpenSaveDlg that sent the request, with
        /// EMGDataDesc and the MyoLastSaved ticks, defaulting to DateTime.MinValue. A package whose
        /// name equals strName has its job values cleared and is left off the list, so a non-null
        /// strName removes that entry. With a null strName nothing is cleared.
        /// </summary>
        protected virtual void OnQueryPackages(object sender, String strName)
        {
			bool add=true;
            if ((MyDataBlob != null) && (EMGDataDesc != null) && (ArchiveClassName != null))
            {
                ArrayList pkgs = MyDataBlob.QueryPackages(ArchiveClassName);
                if (pkgs != null)
                {
                    foreach (ELNOREN.Data.IPackage pkg in pkgs)
                    {
						add=true;
						if (strName != null && pkg.PackageName.CompareTo(strName) == 0)
						{
							MyDataBlob.ClearJobValuesForPackage(pkg);
							add=false;
						}

						if (add)
							((OpenSaveDlg)sender).AddListItem((String)pkg.PackageName, (String)EMGDataDesc, (long)MyDataBlob.GetJobValue("MyoLastSaved", DateTime.MinValue.Ticks, pkg));
                    }
                }

            }
        }
        private void OnViewEMGInfo(object sender, byte idx, IntPtr hWnd, IntPtr font)
        {
        }
        protected virtual void OnErrorHandling(string text)
        { }
        /// <summary>
        /// Returns the key with a "#" in front and ignores the code; derived editors supply real
        /// translations.
        /// </summary>
        protected virtual string OnTranslate(int nCode, object key)
        {
            return "#" + key.ToString();
        }
        /// <summary>
        /// Returns the view's current data, or null without a view; dialogs use it to fetch the
        /// signal to save or print.
        /// </summary>
        protected virtual byte[] OnGetData()
        {
            if (emgWindow1 != null)
                return emgWindow1.EMGData;
            return null;
        }

		#region Print Report
		/// <summary>
		/// The base throws, so both report methods below work only in a derived editor that
		/// overrides this.
		/// </summary>
		protected virtual bool IsPrintable()
		{
			throw new Exception("IsPrintable is not implemented.");
		}
		protected virtual string GetReportString()
		{
			return "EMGSignal-Report";
		}
        protected virtual string GetReportName() { return OnTranslate(0, "EMG-Signal").ToString(); }

        protected virtual PrintableReportDetails GetPrintReportDetails()
        {
            return new PrintableReportDetails(this, "MyoSignalReport", "Myosignale");
        }
        /// <summary>
        /// Returns a one-element array with the details, or null when nothing is printable or no
        /// details exist.
        /// </summary>
        public override PrintableReportDetails[] GetPrintableReportDetails()
        {
            if (IsPrintable())
            {
                PrintableReportDetails details = GetPrintReportDetails();
                if (details != null)
                {
                    PrintableReportDetails[] ary = new PrintableReportDetails[1];
                    ary[0] = details;
                    return ary;
                }
            }
            return null;
        }
        /// <summary>
        /// Hands the whole buffer with its length and fixed block arguments 10 and 20 to the native
        /// print buffer.
        /// </summary>
        protected virtual void SetPrintEMGBuffer(byte[] emg)
        {
            if (emgWindow1 != null)
                DLLSetEMGPrintBuffer(emgWindow1.ViewTime, emg, emg.Length, 10, 20);
        }
        /// <summary>
        /// Succeeds only when the base preparation succeeds and the user then confirms the print
        /// preview. The preview starts from the archived electrode settings and the side from
        /// AmputationSide.
        /// </summary>
        public override bool PreparePrintableReport(PrintableReportDetails reportDetails)
        {
            if (IsPrintable())
            {
                bool ok = base.PreparePrintableReport(reportDetails);
                if (ok)
                {
                    double[] Setting = new double[2];
                    ArchiveEleSetting(true, Setting);
                    if (PrintPreview(AmputationSide, Setting))
                        return ok;
                }
            }
            return false;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a layout that contains only a picture box; it does not create the signal view
		/// that InitializeComponent creates.
		/// </summary>
		private void InitializeComponentEx()
		{
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(113, 58);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.Controls.Add(this.pictureBox1);
            this.Name = "ElbowEditor";
            this.Size = new System.Drawing.Size(533, 363);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.emgWindow1 = new MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG();
            this.SuspendLayout();
            // 
            // emgWindow1
            // 
            this.emgWindow1.Location = new System.Drawing.Point(3, 52);
            this.emgWindow1.Name = "emgWindow1";
            this.emgWindow1.Size = new System.Drawing.Size(610, 290);
            this.emgWindow1.TabIndex = 0;
            this.emgWindow1.Zoom = ((byte)(5));
            // 
            // ElbowEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.emgWindow1);
            this.Name = "ElbowEditor";
            this.Size = new System.Drawing.Size(696, 360);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion SPI
    }
}
