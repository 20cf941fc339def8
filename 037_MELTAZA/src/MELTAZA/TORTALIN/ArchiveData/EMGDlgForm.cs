/*
 * Base dialog that shows one EMG recording in an embedded EMGWindow, with a right-hand column for
 * per-channel electrode values, amputation side, a zoom slider and boost factors. Much of its work
 * flows through events. It forwards the view's draw, info, zoom, position and property callbacks
 * to its own events, and asks subscribers for translations, settings, data and boost label text.
 * The constructor only builds the controls; Initialise wires the view and slider handlers and
 * clears m_Data. OnLoad then applies the shared font, runs OnCreate and, when m_Data is set, loads
 * it into the view. Derived dialogs specialize it by overriding OnCreate, OnOk, OnCancel,
 * OnChanged, ForSave, PreviewMode and CancelClose.
 */
namespace MELTAZA.TORTALIN.ArchiveData
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.IO.IsolatedStorage;

	/// <summary>
	/// Translate 是多国语言翻译函数。它的主要功能是根据nCode编码的数值，找出对应国语的翻译内容。
	/// 它的先美没有对Key值进行检查。因此在实际应用中调用它，必须确保Key正确。
	/// </summary>
	public delegate string Translate				(int nChildTransLink,object Key);
	/// <summary>
	/// The Rename result is what OnRename returns; with no subscriber it is false.
	/// </summary>
	public delegate bool   Rename				    (string oldname,string newname);
	/// <summary>
	/// Subscribers fill the ref strings, which start out empty, so with no subscriber the caption
	/// and channel labels end up empty.
	/// </summary>
	public delegate void   DlgtBoostCaptionDetermine(MELTAZA.TORTALIN.EMG.BoostState bstState, ref string txtGroupCaption);
	public delegate void   DlgtBoostLevelsDetermine (double fBoostLevelCh1, double fBoostLevelCh2, 
                                                     ref string boostResultCh1, ref string boostResultCh2);

    public class EMGDlgForm : Form
	{
		#region events
		public event   Rename			  Rename;
		/// <summary>
		/// With several subscribers, a multicast delegate returns only the last handler's result.
		/// </summary>
		protected virtual bool OnRename	  (string oldname,string newname)
		{
			if (Rename!=null)
				return Rename(oldname,newname);
			return false;
		}
		#endregion


		#region IniFileProperty events
		public event	DlgtBoostLevelsDetermine BoostLevelsDetermine;
		public event	DlgtBoostCaptionDetermine BoostCaptionDetermine;
		#endregion

		/// <summary>
		/// PCCode is kept for SetEMGProp, which hands it to EmgView.SetDumpType.
		/// </summary>
		public EMGDlgForm(byte PCCode) : base()
		{
			//
			// Windows Form 设计器支持所必需的
			//
			InitializeComponent();
			m_PCCode = PCCode;
		}
		/// <summary>
		/// When ForSave is true the time slider is never attached, so EMGZoomSlider stays null: the
		/// Zoom getter then throws and its setter does nothing. The radio buttons mirror
		/// m_bAmputation, where 1 checks left and 2 checks right.
		/// </summary>
		protected void Initialise()
		{
			lblBoostFactCh1.Enabled = lblBoostFactCh2.Enabled = false;
			if (!ForSave) {
				EMGZoomSlider = EmgView.TimeSlider;
				if (EMGZoomSlider != null) {
					this.grpSlider.Controls.Add(EMGZoomSlider);
					this.grpSlider.Size = new System.Drawing.Size(229, 56);
				}
			}
			m_Data = null;
			EmgView.ViewEMG						  += new ViewEMG(OnViewEMG);
			EmgView.ViewEMGInfo					  += new ViewEMGInfo(ViewOnViewEMGInfo);
			EmgView.EMGZoomChanged				  += new EMGSliderChanged(OnEMGZoom);
			EmgView.EMGPosChanged				  += new EMGSliderChanged(OnEMGPosChanged);
			EmgView.EMGPropChanged				  += new SetEMGProp(EmgView_OnEMGPropChanged);
			this.leftAmputation.Click             += new System.EventHandler(this.LeftAmputationChecked);
			this.RightAmputation.Click            += new System.EventHandler(this.RightAmputationChecked);
			this.leftAmputation.Checked            = m_bAmputation==1;
			this.RightAmputation.Checked           = m_bAmputation==2;
			this.SizeChanged							+= new EventHandler(this.OnSizeChanged);
			this.btOpenSave.Click				  += new System.EventHandler(this.OnOkClick);
			this.btCancel.Click						+= new System.EventHandler(this.btCancel_Click);
			this.EmgView.Left = 8;
			this.EmgView.Enabled = false;
		}
		public byte EMGIndex
		{
			get{ return this.EmgView.Index; }
		}
		[System.ComponentModel.Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public MELTAZA.TORTALIN.EMG.BoostState BoostState
		{
			get{ return this.EmgView.BoostState; }
		}
		/// <summary>
		/// The caption is asked for first, then both channel boosts are written to the native EMG
		/// at EmgView.Index (channel 0 and 1), and only then are the label texts requested.
		/// </summary>
		public void BoostLevelsShowEx(MELTAZA.TORTALIN.EMG.BoostState bstState, double _Boost1, double _Boost2)
		{
			string strCaption = "";
			OnBoostCaptionDetermine(bstState, ref strCaption);
			grpBoostFactor.Text = strCaption;
			MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGBoost(EmgView.Index, 0, _Boost1);
			MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGBoost(EmgView.Index, 1, _Boost2);

			string strResultCh1 = "", strResultCh2 = "";
			OnBoostLevelsDetermine (_Boost1, _Boost2, ref strResultCh1, ref strResultCh2);
			lblBoostFactCh1.Text = strResultCh1;
			lblBoostFactCh2.Text = strResultCh2;
		}
		protected void OnBoostCaptionDetermine(MELTAZA.TORTALIN.EMG.BoostState bstState, ref string strCaption)
		{
			if (BoostCaptionDetermine != null)
				BoostCaptionDetermine(bstState, ref strCaption);
		}
		protected void OnBoostLevelsDetermine(double fBoostLevelCh1, double fBoostLevelCh2, 
					ref string strResult4Ch1, ref string strResult4Ch2)
		{
			if (BoostLevelsDetermine != null)
				BoostLevelsDetermine(fBoostLevelCh1, fBoostLevelCh2, ref strResult4Ch1, ref strResult4Ch2);
		}
		/// <summary>
		/// Passes -1 as the boost value and stores what the native call returns in _curBoost1 and
		/// _curBoost2.
		/// </summary>
		protected void GetCurrentBoostValue(byte emgIndex)
		{
			_curBoost1 = MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGBoost(emgIndex, 0, -1);
			_curBoost2 = MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGBoost(emgIndex, 1, -1);
		}
		/// <summary>
		/// The hosted slider is made visible again every time the form becomes visible.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible && EMGZoomSlider!=null) 
				EMGZoomSlider.Visible = true;
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// The view's SetView takes no position, so pos is applied afterwards through ViewPos.
		/// </summary>
		public void  SetView(int viewTime,int mn,int mx,int pos,int zoom)
		{
			this.EmgView.SetView(viewTime,mn,mx,zoom);
			this.EmgView.ViewPos = pos;
		}
		/// <summary>
		/// The parameter order here is mx then mn, the reverse of SetView. The zoom comes from the
		/// slider, not from the view.
		/// </summary>
		public void  GetViewProp(ref int mx,ref int mn,ref int pos,ref byte zoom)
		{
			zoom = (byte)EMGZoomSlider.Value;
			EmgView.GetViewProp(ref mx,ref mn,ref pos);
		}
		/// <summary>
		/// Pushes the slider's current value into the view as its zoom.
		/// </summary>
		private void ONEMGTimeSliderValueChanged(object sender, System.EventArgs e)
		{
			EmgView.ZoomValueChanged(EMGZoomSlider.Value);
		}
		/// <summary>
		/// Measures the text, scales the width by a factor chosen from the text length, then adds
		/// 20 px. Lengths 1–3 use 2, 4–10 use 1.2, 11–15 use 1, 16–20 use 0.8 and longer ones 0.6.
		/// Example: 12 characters measuring 80 px give 80*1 + 20 = 100; empty text gives 0.
		/// </summary>
		public int Form_GetMinimumWith(string strText, System.Drawing.Font usedFont)
		{
			int nTextLen = strText.Length;
			if (nTextLen>0) {
			   Graphics grs = this.CreateGraphics();
			   SizeF minWidth = grs.MeasureString(strText, usedFont);
			   double  exp = 2;
			   if (nTextLen>20)
				   exp = 0.6;
			   else if (nTextLen>15)
				   exp = 0.8;
			   else if (nTextLen>10)
				   exp = 1;
			   else if (nTextLen>3)
				   exp = 1.2;

			   return (int)(minWidth.Width*exp)+20;
			}
			return 0;
		}
		/// <summary>
		/// An out-of-range value does not clamp to the nearest bound; it resets to Minimum. For
		/// example, with a range of 1..10, setting 20 gives 1.
		/// </summary>
		public byte Zoom
		{
			get{
				if (EMGZoomSlider!=null)
					return (byte)EMGZoomSlider.Value;
				throw new AccessViolationException();
			}
			set{
				if (EMGZoomSlider!=null) {
					if ( value>=EMGZoomSlider.Minimum && value<=EMGZoomSlider.Maximum)
						EMGZoomSlider.Value = value;
					else 
						EMGZoomSlider.Value	= EMGZoomSlider.Minimum;
				}
			}
		}
		public int EMGPos
		{
			get{ return this.EmgView.ViewPos; }
			set{ this.EmgView.ViewPos = value;}
		}
		/// <summary>
		/// Exceptions from ResizeMe are swallowed so the base SizeChanged event still fires.
		/// </summary>
		protected override  void OnSizeChanged(EventArgs e)
		{
			try{
			   this.ResizeMe(this.ClientSize.Width,this.ClientSize.Height);
			}
			catch(Exception){}
			base.OnSizeChanged(e);
		}
		/// <summary>
		/// The fonts must be set before OnCreate, and m_Data is loaded only after OnCreate has
		/// filled the side panel.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			grpSlider.Font = OBStdFont;
			grpEleSetting.Font = OBStdFont;
			labCh1.Font = OBStdFont;
			labCH2.Font = OBStdFont;
			txtCh1.Font = OBStdFont;
			txtCh2.Font = OBStdFont;
			grpAmputationSize.Font = OBStdFont;
			leftAmputation.Font = OBStdFont;
			RightAmputation.Font = OBStdFont;
			btCancel.Font = OBStdFont;
			btOpenSave.Font = OBStdFont;
			labEMGView.Font = OBStdFont;

			this.Font = OBStdFont;
			OnCreate();
			if (m_Data != null)
				this.SetEMGProp(m_Data);
			base.OnLoad(e);
		}
		/// <summary>
		/// -1 and 0xFF are "no value" markers. Position and zoom come from GetEMGViewProp if it is
		/// subscribed, otherwise from the native calls. They are applied only if a real value came
		/// back, and only after the data struct is loaded. Data must not be null, because its
		/// Length is read.
		/// </summary>
		protected void SetEMGProp(byte[] Data)
		{
			short nPos = -1;
			byte  zoom = 0xFF;
			if (GetEMGViewProp!=null)
				GetEMGViewProp(ref nPos,ref zoom);
			else {
				nPos = MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGPos(EmgView.Index,-1);
				zoom = MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGZoom(EmgView.Index,0xFF);
			}
			EmgView.SetEMGStruct(Data,Data.Length,10,20);
			EmgView.SetDumpType(m_PCCode);
			if (zoom<0xFF)
				this.Zoom = zoom;
			if (nPos>-1)
				EmgView.ViewPos = (int)nPos;
		}

		#region get/set properties
		/// <summary>
		/// Index 0 is channel 1 and index 1 is channel 2; any other index throws
		/// IndexOutOfRangeException.
		/// </summary>
		public double this[byte idx]
		{
			set{m_fEleSettting[idx] = value;}
			get{return m_fEleSettting[idx];}
		}
		public double[]  m_fEleSettting = new double[2];
		#endregion

		#region MouseEvent
		/// <summary>
		/// DialogResult is set before OnCancel, so overrides can already see Cancel.
		/// </summary>
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			OnCancel();
			this.Close();
		}
		protected virtual void OnCancel()
		{
		}
		protected virtual void OnOk()
		{
		}
		/// <summary>
		/// When a derived class returns true from CancelClose, the OK/open/save button does
		/// nothing.
		/// </summary>
		private void OnOkClick(object sender, System.EventArgs e)
		{
			if (!CancelClose) {
			   DialogResult = System.Windows.Forms.DialogResult.OK;
			   this.OnOk();
			   this.Close();
			}
		}
		#endregion

		#region Protected-utility functions
		/// <summary>
		/// Each text is passed with its code and kept unchanged when there is no Translate
		/// subscriber. The channel labels get ":" appended on every call.
		/// </summary>
		protected virtual void TranslateText()
		{
			Text = TranslateItem(0	,Text);
			labEMGView.Text			= TranslateItem(55158,labEMGView.Text	); 
			grpEleSetting.Text		= TranslateItem(55159,grpEleSetting.Text); 
			grpAmputationSize.Text	= TranslateItem(55160,grpAmputationSize.Text); 
			grpSlider.Text			= TranslateItem(55161,grpSlider.Text); 
			this.leftAmputation.Text = TranslateItem(55008,this.leftAmputation.Text); 
			this.RightAmputation.Text= TranslateItem(55009,this.RightAmputation.Text); 
			this.btCancel.Text		= TranslateItem(55073,this.btCancel.Text); 
			this.labCh1.Text = labCh1.Text+":";
			this.labCH2.Text = labCH2.Text+":";
		}
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
		}

		#region EleSetting value setup
		/// <summary>
		/// Values up to 0.05 show as blank, larger ones with one decimal (2.34 shows "2.3").
		/// Setting the text raises Ch1TextChanged, which parses it back when the box is enabled.
		/// </summary>
		protected double LeftEle
		{
			set{ if (value>0.05) txtCh1.Text = value.ToString("0.0"); else txtCh1.Text = ""; }
		}
		protected double RightEle
		{
			set{ if (value>0.05) txtCh2.Text = value.ToString("0.0"); else txtCh2.Text = "";  }
		}
		#endregion

		/// <summary>
		/// Fills the channel boxes and applies the stored amputation side, but disables the radio
		/// buttons and the OK button; derived dialogs enable what they need.
		/// </summary>
		protected virtual void OnCreate() 
		{
			LeftEle = m_fEleSettting[0];
			RightEle = m_fEleSettting[1];
			this.leftAmputation.Enabled = false;
			this.RightAmputation.Enabled = false;
			m_bAmpEnabled = false;
			Amputation = m_bAmputation;
			this.btOpenSave.Enabled = false;
		}
		/// <summary>
		/// Negative positions are stored and applied as 0.
		/// </summary>
		public  int DlgPosLeft
		{
			set{ 
			     this.Left = m_nDlgPosLeft = (((value>=0)? value:0));
			}
			get{ return m_nDlgPosLeft; }
		}
		public  int DlgPosTop
		{
			set{ 
			     this.Top = m_nDlgPosTop = (((value>=0)? value:0));
			}
			get{ return m_nDlgPosTop; }
		}
		/// <summary>
		/// The right column is fixed at 232 px and placed 8 px from the right edge. With a client
		/// width of 988, Left = 988 - 232 - 8 = 748.
		/// </summary>
		protected virtual void ResizeMe(int cx,int cy)
		{
			this.grpAmputationSize.Width = this.grpSlider.Width = this.grpEleSetting.Width = this.grpBoostFactor.Width = this.grpSlider.Width = this.grpAmputationSize.Width = 232;

			this.grpAmputationSize.Left = grpEleSetting.Left = grpBoostFactor.Left = grpEleSetting.Left = grpSlider.Left = cx-grpSlider.Width-8;
			this.txtCh1.Top = txtCh2.Top = 20;
			this.labCh1.Top = this.labCH2.Top = txtCh2.Top+4;
			this.lblBoostFactCh1.Left = this.leftAmputation.Left;
			this.lblBoostFactCh2.Left = this.RightAmputation.Left;
		}

		/// <summary>
		/// Same as the OnSizeChanged override, but sized from ClientRectangle.
		/// </summary>
		protected void OnSizeChanged(object sender, System.EventArgs e)
		{
			try{
				ResizeMe(this.ClientRectangle.Width,this.ClientRectangle.Height);
			}
			catch(Exception){}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Any value other than LEFTHAND or RIGHTHAND leaves both radio buttons unchecked.
		/// </summary>
		protected byte Amputation
		{
			set{ 
			     leftAmputation.Checked = (value==LEFTHAND);
				 this.RightAmputation.Checked = (value==RIGHTHAND);
			}
		}
		protected virtual bool CancelClose{get{return false;}}
		#endregion

		#region Amputation click
		private void RightAmputationChecked(object sender, System.EventArgs e)
		{
			this.AmputationSide = RIGHTHAND;
			OnChanged();
		}
		protected virtual void OnChanged()
		{
		}
		/// <summary>
		/// Reads the Checked state after the click: unchecked left is taken as right.
		/// </summary>
		private void LeftAmputationChecked(object sender, System.EventArgs e)
		{
			if (!this.leftAmputation.Checked)
				this.AmputationSide = RIGHTHAND;
			else
				this.AmputationSide = LEFTHAND;
			OnChanged();
		}
		public byte AmputationSide
		{
			get { return m_bAmputation; }
			set { m_bAmputation = value; }
		}
		#endregion

		#region View-Event
		/// <summary>
		/// Passed to DLLPreviewEMG by OnViewEMG; the default is 3.
		/// </summary>
		protected virtual byte PreviewMode
		{
			get{ return 3;}
		}
		/// <summary>
		/// Draws using m_Data, which is null until it is set after Initialise.
		/// </summary>
		private byte OnViewEMG(byte idx,IntPtr hWnd,byte refmode)
		{
			return MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLPreviewEMG(EmgView.ViewTime,idx,hWnd,m_Data,PreviewMode,refmode);
		}
		/// <summary>
		/// Returns 0 when nothing is subscribed.
		/// </summary>
		private byte EmgView_OnEMGPropChanged(byte idx,byte[] emgBuffer,int nSize,byte blkSize,double tmBlock)
		{
			if (EMGPropChanged!=null)
				return EMGPropChanged(idx,emgBuffer,nSize,blkSize, tmBlock);
			return 0;
		}
		/// <summary>
		/// Returns val unchanged while the form is disabled or has no subscriber. Subscribers
		/// receive this form as sender, not the view.
		/// </summary>
		private int OnEMGPosChanged(object sender,byte idx,int val)
		{
			if (this.Enabled && EMGPosChanged!=null)
				 return EMGPosChanged(this,idx,val);
			return val;
		}
		private int OnEMGZoom(object sender,byte idx,int val)
		{
			if (this.Enabled && EMGZoomChanged!=null)
				return EMGZoomChanged(this,idx,val);
			return val;
		}
		private void ViewOnViewEMGInfo(object sender,byte idx, IntPtr hWnd,IntPtr font)
		{
			if (ViewEMGInfo!=null)
				ViewEMGInfo(sender,idx,hWnd,font);
		}
		#endregion 

		#region EMG EventHandle
		public event GetSetting		  GetSetting;
		public event GetData		      GetData;
		public event Translate		      Translate;
		public event SetEMGProp		      EMGPropChanged;
		public event ViewEMGInfo		  ViewEMGInfo;
		public event EMGSliderChanged	  EMGZoomChanged;
		public event EMGSliderChanged	  EMGPosChanged;
		public event GetViewProp		  GetEMGViewProp;

		protected void GetEleSetting()
		{
			if (GetSetting!=null) GetSetting(this);
		}
		/// <summary>
		/// Returns null when nothing supplies the data.
		/// </summary>
		protected byte[] GetEMGBuffer()
		{
			if (GetData!=null) return GetData(); else return null;
		}
		/// <summary>
		/// Without a Translate subscriber the key itself is used as the text.
		/// </summary>
		protected string TranslateItem(int nCode,string key)
		{
			if (Translate!=null) return Translate(nCode,key); else return key;
		}
		#endregion

		#region external-interface
		public byte[]  Data{get{return m_Data;}}
		public new virtual string InfoText{get{return null;} set{}}
		public virtual bool      ForSave{get {return false;} }
		public virtual bool      ForOpen{get {return false;} }
		public virtual bool      ForPrinter{get {return false;} }
		#endregion

		#region data
		public bool				m_bFormReady = false;

		/// <summary>
		/// 1 means left, 2 means right, anything else means none.
		/// </summary>
		public  byte			m_bAmputation;
		protected byte[]		m_Data;
		protected bool			m_bAmpEnabled = false;
		byte                    m_PCCode;
		#endregion

		#region check-change
		/// <summary>
		/// Text that does not parse, including empty text, clears the box and leaves the previous
		/// value in m_fEleSettting[0].
		/// </summary>
		private void Ch1TextChanged(object sender, System.EventArgs e)
		{
			try{
				if (this.txtCh1.Enabled)
					this.m_fEleSettting[0] = double.Parse(this.txtCh1.Text);
			}
			catch(Exception){
				this.txtCh1.Text = "";
			}
		}
		private void Ch2TextChanged(object sender, System.EventArgs e)
		{
			try{
				if (this.txtCh2.Enabled)
				this.m_fEleSettting[1] = double.Parse(this.txtCh2.Text);
			}
			catch(Exception ){
				this.txtCh2.Text = "";
			}
		}		
		#endregion

		#region winform-clients
		/// <summary>
		/// Null in save mode, or when the view has no time slider.
		/// </summary>
		protected MELTAZA.TORTALIN.EMG.MyToolBox.MyTrackBar EMGZoomSlider;
		public virtual object Boost1{ set{} }
		public virtual object Boost2{ set{} }
		#endregion 

		[DllImport("ValvoVikCtrl", EntryPoint="ImportFromPaula")]
		public static extern void  DLLImportFromPaula(byte idx,byte[] from,int nFrom,byte[] to,int nTo);
		[DllImport("user32.dll")]
		public static extern bool  IsWindow(IntPtr hwnd);
		/// <summary>
		/// One static font shared by all instances, 12 px Arial.
		/// </summary>
		public static Font OBStdFont = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Pixel,0x0);

		#region Content data members 
		protected MyGroupBox grpSlider;
		protected System.Windows.Forms.GroupBox grpEleSetting;
		protected System.Windows.Forms.Label labCH2;
		protected System.Windows.Forms.Label labCh1;
		protected System.Windows.Forms.TextBox txtCh2;
		protected System.Windows.Forms.TextBox txtCh1;
		protected System.Windows.Forms.Label labEMGView;
		protected MELTAZA.TORTALIN.ArchiveData.EMGWindow EmgView;
		protected System.Windows.Forms.Button btCancel;
		protected System.Windows.Forms.GroupBox grpAmputationSize;
		protected System.Windows.Forms.RadioButton RightAmputation;
		protected System.Windows.Forms.RadioButton leftAmputation;
		protected System.Windows.Forms.Button btOpenSave;
		protected double _curBoost1, _curBoost2;
		protected System.Windows.Forms.GroupBox grpBoostFactor;
		protected System.Windows.Forms.Label lblBoostFactCh2;
		protected System.Windows.Forms.Label lblBoostFactCh1;
		protected System.Windows.Forms.Label label2;
		#endregion 

		#region data
		int                      m_nDlgPosLeft = 0;
		int                      m_nDlgPosTop  = 0;
		#endregion
		public const int EMGDLG_RIGHTCOL_WIDTH = 248;
		/// <summary>
		/// The amputation codes stored in m_bAmputation and compared by the Amputation setter.
		/// </summary>
		const int    LEFTHAND     = 1;
		const int    RIGHTHAND    = 2;

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{ 
			this.grpSlider = new MyGroupBox();
			this.grpEleSetting = new System.Windows.Forms.GroupBox();
			this.labCH2 = new System.Windows.Forms.Label();
			this.labCh1 = new System.Windows.Forms.Label();
			this.txtCh2 = new System.Windows.Forms.TextBox();
			this.txtCh1 = new System.Windows.Forms.TextBox();
			this.labEMGView = new System.Windows.Forms.Label();
			this.btCancel = new System.Windows.Forms.Button();
			this.grpAmputationSize = new System.Windows.Forms.GroupBox();
			this.RightAmputation = new System.Windows.Forms.RadioButton();
			this.leftAmputation = new System.Windows.Forms.RadioButton();
			this.btOpenSave = new System.Windows.Forms.Button();
			this.EmgView = new MELTAZA.TORTALIN.ArchiveData.EMGWindow();
			this.grpBoostFactor = new System.Windows.Forms.GroupBox();
			this.lblBoostFactCh2 = new System.Windows.Forms.Label();
			this.lblBoostFactCh1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.grpEleSetting.SuspendLayout();
			this.grpAmputationSize.SuspendLayout();
			this.grpBoostFactor.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSlider
			// 
			this.grpSlider.Location = new System.Drawing.Point(536, 163);
			this.grpSlider.Name = "grpSlider";
			this.grpSlider.Size = new System.Drawing.Size(200, 100);
			this.grpSlider.TabIndex = 25;
			this.grpSlider.TabStop = false;
			this.grpSlider.Text = "EMGViewTime";
			// 
			// grpEleSetting
			// 
			this.grpEleSetting.Controls.Add(this.labCH2);
			this.grpEleSetting.Controls.Add(this.labCh1);
			this.grpEleSetting.Controls.Add(this.txtCh2);
			this.grpEleSetting.Controls.Add(this.txtCh1);
			this.grpEleSetting.Location = new System.Drawing.Point(539, 413);
			this.grpEleSetting.Name = "grpEleSetting";
			this.grpEleSetting.Size = new System.Drawing.Size(229, 48);
			this.grpEleSetting.TabIndex = 24;
			this.grpEleSetting.TabStop = false;
			this.grpEleSetting.Text = "Ele Setting";
			// 
			// labCH2
			// 
			this.labCH2.Location = new System.Drawing.Point(116, 32);
			this.labCH2.Name = "labCH2";
			this.labCH2.Size = new System.Drawing.Size(56, 13);
			this.labCH2.TabIndex = 3;
			this.labCH2.Text = "CH2";
			this.labCH2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labCh1
			// 
			this.labCh1.Location = new System.Drawing.Point(8, 32);
			this.labCh1.Name = "labCh1";
			this.labCh1.Size = new System.Drawing.Size(52, 12);
			this.labCh1.TabIndex = 2;
			this.labCh1.Text = "CH1";
			this.labCh1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCh2
			// 
			this.txtCh2.Location = new System.Drawing.Point(176, 28);
			this.txtCh2.Name = "txtCh2";
			this.txtCh2.Size = new System.Drawing.Size(44, 20);
			this.txtCh2.TabIndex = 1;
			this.txtCh2.TextChanged += new System.EventHandler(this.Ch2TextChanged);
			// 
			// txtCh1
			// 
			this.txtCh1.Location = new System.Drawing.Point(64, 28);
			this.txtCh1.Name = "txtCh1";
			this.txtCh1.Size = new System.Drawing.Size(48, 20);
			this.txtCh1.TabIndex = 0;
			this.txtCh1.TextChanged += new System.EventHandler(this.Ch1TextChanged);
			// 
			// labEMGView
			// 
			this.labEMGView.ForeColor = System.Drawing.Color.Blue;
			this.labEMGView.Location = new System.Drawing.Point(7, 7);
			this.labEMGView.Name = "labEMGView";
			this.labEMGView.Size = new System.Drawing.Size(857, 22);
			this.labEMGView.TabIndex = 23;
			this.labEMGView.Text = "EMG View";
			this.labEMGView.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(656, 592);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(87, 27);
			this.btCancel.TabIndex = 21;
			this.btCancel.Text = "Cancel";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// grpAmputationSize
			// 
			this.grpAmputationSize.Controls.Add(this.RightAmputation);
			this.grpAmputationSize.Controls.Add(this.leftAmputation);
			this.grpAmputationSize.Location = new System.Drawing.Point(540, 480);
			this.grpAmputationSize.Name = "grpAmputationSize";
			this.grpAmputationSize.Size = new System.Drawing.Size(228, 48);
			this.grpAmputationSize.TabIndex = 20;
			this.grpAmputationSize.TabStop = false;
			this.grpAmputationSize.Text = "Amputation Size";
			// 
			// RightAmputation
			// 
			this.RightAmputation.AutoSize = true;
			this.RightAmputation.Location = new System.Drawing.Point(132, 20);
			this.RightAmputation.Name = "RightAmputation";
			this.RightAmputation.Size = new System.Drawing.Size(50, 17);
			this.RightAmputation.TabIndex = 1;
			this.RightAmputation.TabStop = true;
			this.RightAmputation.Text = "Right";
			this.RightAmputation.UseVisualStyleBackColor = true;
			this.RightAmputation.Click += new System.EventHandler(this.RightAmputationChecked);
			// 
			// leftAmputation
			// 
			this.leftAmputation.AutoSize = true;
			this.leftAmputation.Location = new System.Drawing.Point(20, 20);
			this.leftAmputation.Name = "leftAmputation";
			this.leftAmputation.Size = new System.Drawing.Size(43, 17);
			this.leftAmputation.TabIndex = 0;
			this.leftAmputation.TabStop = true;
			this.leftAmputation.Text = "Left";
			this.leftAmputation.UseVisualStyleBackColor = true;
			this.leftAmputation.Click += new System.EventHandler(this.LeftAmputationChecked);
			// 
			// btOpenSave
			// 
			this.btOpenSave.Location = new System.Drawing.Point(536, 592);
			this.btOpenSave.Name = "btOpenSave";
			this.btOpenSave.Size = new System.Drawing.Size(87, 27);
			this.btOpenSave.TabIndex = 19;
			this.btOpenSave.Text = "OpenOrSave";
			this.btOpenSave.UseVisualStyleBackColor = true;
			// 
			// EmgView
			// 
			this.EmgView.BackColor = System.Drawing.Color.White;
			this.EmgView.DefaultTime = 5;
			this.EmgView.Enabled = false;
			this.EmgView.Location = new System.Drawing.Point(8, 40);
			this.EmgView.Name = "EmgView";
			this.EmgView.Size = new System.Drawing.Size(472, 308);
			this.EmgView.Start = false;
			this.EmgView.TabIndex = 22;
			this.EmgView.Zoom = 5;
			// 
			// grpBoostFactor
			// 
			this.grpBoostFactor.Controls.Add(this.lblBoostFactCh2);
			this.grpBoostFactor.Controls.Add(this.lblBoostFactCh1);
			this.grpBoostFactor.Location = new System.Drawing.Point(539, 312);
			this.grpBoostFactor.Name = "grpBoostFactor";
			this.grpBoostFactor.Size = new System.Drawing.Size(229, 48);
			this.grpBoostFactor.TabIndex = 25;
			this.grpBoostFactor.TabStop = false;
			this.grpBoostFactor.Text = "Boost factor";
			// 
			// lblBoostFactCh2
			// 
			this.lblBoostFactCh2.AutoSize = true;
			this.lblBoostFactCh2.Location = new System.Drawing.Point(116, 25);
			this.lblBoostFactCh2.Name = "lblBoostFactCh2";
			this.lblBoostFactCh2.Size = new System.Drawing.Size(40, 13);
			this.lblBoostFactCh2.TabIndex = 3;
			this.lblBoostFactCh2.Text = "CH2: 1";
			this.lblBoostFactCh2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblBoostFactCh1
			// 
			this.lblBoostFactCh1.AutoSize = true;
			this.lblBoostFactCh1.Location = new System.Drawing.Point(8, 25);
			this.lblBoostFactCh1.Name = "lblBoostFactCh1";
			this.lblBoostFactCh1.Size = new System.Drawing.Size(40, 13);
			this.lblBoostFactCh1.TabIndex = 2;
			this.lblBoostFactCh1.Text = "CH1: 1";
			this.lblBoostFactCh1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(52, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "CH1: 1";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// EMGDlgForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(988, 687);
			this.Controls.Add(this.grpBoostFactor);
			this.Controls.Add(this.grpSlider);
			this.Controls.Add(this.grpEleSetting);
			this.Controls.Add(this.labEMGView);
			this.Controls.Add(this.EmgView);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.grpAmputationSize);
			this.Controls.Add(this.btOpenSave);
			this.Name = "EMGDlgForm";
			this.Text = "EMGDlgForm";
			this.grpEleSetting.ResumeLayout(false);
			this.grpEleSetting.PerformLayout();
			this.grpAmputationSize.ResumeLayout(false);
			this.grpAmputationSize.PerformLayout();
			this.grpBoostFactor.ResumeLayout(false);
			this.grpBoostFactor.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Windows 窗体设计器生成的代码
		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets Form release the
		/// rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
