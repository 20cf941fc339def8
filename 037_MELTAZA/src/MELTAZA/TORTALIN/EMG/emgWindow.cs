/*
 * Hosts an EMG trace (emgPic) above a toolbar holding a position scroll bar and a zoom slider, and
 * turns their changes into calls on virtual hooks that a subclass fills in. The constructor wires
 * emgPic's paint and property events and the controls' ValueChanged events to those hooks, then
 * SetView sets the view time and both ranges. Scroll position and zoom are tied: a zoom change
 * through the slider or ZoomValueChanged sets the scroll Minimum to zoom * 10 + 1 and moves the
 * scroll bar to its last position, Maximum - 9. The static EMGWnd.m_nStart flag, set through
 * Start, gates DrawEMGData and locks the scroll bar while it is true.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MELTAZA.TORTALIN.ValvoVik.EMG;

namespace MELTAZA.TORTALIN.EMG
{
   public class emgWindow : UserControl
   {
       /// <summary>
       /// When false, ResizeMe gives emgPic the whole client height instead of leaving room for
       /// grpTool.
       /// </summary>
       protected bool _Visible = true;
        protected EMGWnd emgPic = null;
      private System.ComponentModel.Container components = null;
      protected HScrollBarEx EMGScrl;
      protected MyToolBox.MyTrackBar EMGZoomSlider;
      /// <summary>
      /// Buffer handed to emgPic at handle creation and passed to DrawEMGData as the running
      /// buffer; SetEMGStruct replaces it only with a non-null buffer.
      /// </summary>
      public byte[] m_EMGData;
      /// <summary>
      /// Zoom slider value captured in OnHandleCreated, readable and writable through DefaultTime.
      /// </summary>
      private int m_DefTime;
      protected MyToolBox grpTool;
       /// <summary>
       /// Handlers are attached after InitializeComponent because the controls are created there.
       /// The closing SetView replaces the designer's slider range 4..16 and value 4 with 4..20 and
       /// value 6, giving a scroll range of 61..609 at position 600.
       /// </summary>
       public emgWindow()
      {
         m_EMGData = null;
         InitializeComponent();
         emgPic.OnPaintEMG += new PaintEMG(OnPaintEMG);
         emgPic.OnPaintEMGFeedBack += new PaintEMG(OnPaintEMGFeedBack);
         emgPic.OnSetEMGProp += new SetEMGProp(OnSetEMGProp);
         EMGZoomSlider.ValueChanged += new EventHandler(EMGZoomValueChanged);
         BackColorChanged += new EventHandler(OnBackColorChanged);
         EMGScrl.ValueChanged += new EventHandler(OnEMGValueChanged);
         EMGZoomSlider.TabStop = false;
         EMGScrl.Top = 0;
         grpTool.Dock = DockStyle.Bottom;
         emgPic.Dock = DockStyle.Top ;
         SetView(60000, 4, 20, 6);
      }

       public int ViewTime
       {
           get
           {
               // Falls back to 60000, the same view time the constructor passes to SetView.
               return emgPic ==null? 60000: emgPic.ViewTime;
           }
       }
       public int Zoom
      {
         get
         {
            if (EMGZoomSlider == null)
               throw new AccessViolationException();
            return EMGZoomSlider.Value;
         }
         // Out-of-range values fall back to the slider Minimum rather than being clamped: with a
         // 4..20 range both 2 and 25 become 4. A null slider makes the setter do nothing.
         set
         {
            if( EMGZoomSlider == null )
               return;
            if (EMGZoomSlider.Minimum <= value && EMGZoomSlider.Maximum >= value)
               EMGZoomSlider.Value = value;
            else
               EMGZoomSlider.Value = EMGZoomSlider.Minimum;
         }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public IntPtr EMGHandle
      {
         get
         {
            // Reading Control.Handle creates emgPic's window handle if it does not exist yet.
            return emgPic.Handle;
         }
      }

      private BoostState _BoostState;
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public BoostState BoostState
      {
          get { return _BoostState; }
          // Imported sets both boost elements, 0 and 1, to 1 in the native library before the
          // state is stored; DLLSetEMGBoost skips that call while Index is byte.MaxValue, and
          // every other state only stores the value.
          set 
          {
              if (value == BoostState.Imported)
              {
                  ElbbowEMG.DLLSetEMGBoost(Index, 0, 1);
                  ElbbowEMG.DLLSetEMGBoost(Index, 1, 1);
              }
              _BoostState = value;
          }
      }           

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public int ViewPos
      {
         get
         {
             // Without a scroll bar, ViewTime / 100 equals the Maximum - 9 end position SetView
             // would have set, e.g. 60000 gives 600.
             return EMGScrl == null ? emgPic.ViewTime / 100 : EMGScrl.Value;
         }
         set
         {
            if( EMGScrl == null )
               return;
            // Clamps to Minimum .. Maximum - 9, the range SetView and the zoom handlers use; with
            // 61..609, 700 becomes 600 and 10 becomes 61.
            if (EMGScrl.Minimum > value)
               EMGScrl.Value = EMGScrl.Minimum;
            else if (EMGScrl.Maximum - 9 < value)
               EMGScrl.Value = EMGScrl.Maximum - 9;
            else
               EMGScrl.Value = value;
         }
      }

      /// <summary>
      /// tm is the view time, mn and mx the zoom range and value the zoom. The scroll bar spans tm
      /// / 100 positions above a zoom-dependent floor and starts at its end: tm 30000 with value 8
      /// gives Minimum 81, Maximum 309 and Value 300.
      /// </summary>
      public void SetView(int tm, int mn, int mx, int value)
      {
          emgPic.ViewTime = tm;
         if( EMGZoomSlider != null )
         {
            EMGZoomSlider.Minimum = mn;
            EMGZoomSlider.Maximum = mx;
            EMGZoomSlider.Value = value;
         }
         if( EMGScrl != null )
         {
             EMGScrl.Maximum = tm / 100 +9;
             EMGScrl.Minimum = value * 10 + 1;
             EMGScrl.Value = EMGScrl.Maximum - 9;
         }
      }

      public ArchiveData.ArchiveType ArchiveType
      {
         set
         {
             // The scroll bar is added for every archive type; only None also places the zoom
             // slider on the toolbar.
             this.grpTool.Controls.Add(EMGScrl);
            switch (value)
            {
                case ArchiveData.ArchiveType.None:
                    this.grpTool.Controls.Add(this.EMGZoomSlider);
                    break;
                case ArchiveData.ArchiveType.ForSave:
                case ArchiveData.ArchiveType.ForOpen:
                case ArchiveData.ArchiveType.ForPrint:
                    break;
                default:
                    break;
            }
         }
      }

      /// <summary>
      /// Reports the zoom slider's range and value plus the scroll position; mx comes before mn in
      /// the parameter list.
      /// </summary>
      public void GetViewProp( ref int mx, ref int mn, ref int pos, ref int zoom)
      {
         mn = EMGZoomSlider.Minimum;
         mx = EMGZoomSlider.Maximum;
         zoom = EMGZoomSlider.Value;
         pos = EMGScrl.Value;
      }

      /// <summary>
      /// Reports the scroll bar's own range, so mx here includes the 9 above the last position that
      /// EMGScrollMax returns.
      /// </summary>
      public void GetViewProp( ref int mx, ref int mn, ref int pos)
      {
         mx = EMGScrl.Maximum;
         mn = EMGScrl.Minimum;
         pos = EMGScrl.Value;
      }
      /// <summary>
      /// Minimum is set before the zoom so ViewPos clamps against the new floor, and ViewPos comes
      /// last because a zoom change that raises ValueChanged moves the scroll bar to its end
      /// through EMGZoomValueChanged.
      /// </summary>
      public void SetViewProp( int pos, int zoom)
      {
         EMGScrl.Minimum = zoom * 10 + 1;
         Zoom = zoom;
         ViewPos = pos;
      }


      public bool Enabled
      {
         get { return emgPic.Enabled; }
         set { emgPic.Enabled = value; }
      }

      public virtual byte[] EMGData
      {
         get
         {
            return m_EMGData;
         }
      }

      protected override void OnHandleCreated(EventArgs e)
      {
          // Records the zoom before emgPic receives the buffer; a null buffer is passed with size
          // 0, and 10 and 20 go to the parameters SetEMGStruct calls blkSize and tmBlock.
          m_DefTime = EMGZoomSlider.Value;
          if (m_EMGData != null)
              emgPic.SetEMGStruct(m_EMGData, m_EMGData.Length, 10, 20);
          else
              emgPic.SetEMGStruct(m_EMGData, 0, 10, 20);
          base.OnHandleCreated(e);
      }

      [DllImport("gdi32.dll")]
      private static extern bool DeleteObject(IntPtr hObject);

      /// <summary>
      /// Handler for emgPic's feedback paint: it replaces the refresh byte with a font handle,
      /// calls the virtual overload and returns that overload's result.
      /// </summary>
      private byte OnPaintEMGFeedBack(byte idx, IntPtr hWnd, byte refresh)
      {
         // On Windows this creates a new GDI font handle on every feedback paint and deletes it afterwards.
         IntPtr hFont = emgPic.Font.ToHfont();
         try
         {
            return OnPaintEMGFeedBack(idx, hWnd, hFont);
         }
         finally
         {
            // Under Mono, ToHfont returns the font's own handle, not a new one, and gdi32 has no DeleteObject.
            if (Type.GetType("Mono.Runtime") == null)
               DeleteObject(hFont);
         }
      }

      /// <summary>
      /// Base version paints nothing and returns 0xff; subclasses override it to paint with the
      /// supplied font handle.
      /// </summary>
      protected virtual byte OnPaintEMGFeedBack(byte idx, IntPtr hWnd, IntPtr hFont )
      {
         return 0xff;
      }

      public int EMGScrollMax
      {
         get
         {
             // Last reachable position, the same Maximum - 9 bound that ViewPos, Start and the
             // zoom handlers use.
             return EMGScrl.Maximum - 9 ;
         }
      }

      /// <summary>
      /// Base version, wired to emgPic.OnPaintEMG, paints nothing and returns 0xff.
      /// </summary>
      protected virtual byte OnPaintEMG(byte idx, IntPtr hWnd, byte refresh )
      {
         return 0xff;
      }

      private void OnBackColorChanged(object sender, EventArgs e)
      {
         emgPic.BackColor = BackColor;
      }

      /// <summary>
      /// Draws only while the shared start flag is set and emgPic's Index is not byte.MaxValue,
      /// passing m_EMGData as the running buffer with emgData, idx and n; every skipped case and
      /// any exception yield 0.
      /// </summary>
      public byte DrawEMGData(byte[] emgData, int idx, int n)
      {
          try
          {
              if (EMGWnd.m_nStart)
              {
               if( emgPic.Index == byte.MaxValue)
                  return 0;
               return DrawEMGData(emgPic.Index, emgPic.Handle, m_EMGData, emgData, idx, n);
              }
          }
          catch (System.Exception)
          {
          }
          return 0;
        }

      private void OnEMGValueChanged(object sender, EventArgs e)
      {
         // Sends the new scroll value as the trace position, then redraws with flag 2, the flag
         // the zoom handlers also use.
         SetEMGPos(emgPic.Index, EMGScrl.Value);
         emgPic.RedrawEMG(2);
      }

      public bool Start
      {
          get { return EMGWnd.m_nStart; }
          set 
          {
              // EMGWnd.m_nStart is static, so setting Start on one window changes it for every
              // window. Starting moves the scroll bar to its end and disables it; stopping enables
              // it again.
              EMGWnd.m_nStart = value;
              if (value)
              {
                  EMGScrl.Value = EMGScrl.Maximum - 9;
              }
              if (EMGWnd.m_nStart)
              {
                  if (EMGScrl.Enabled)
                      EMGScrl.Enabled = false;
              }
              else if (!EMGScrl.Enabled)
                  EMGScrl.Enabled = true;
          }
      }

      public void RefreshEMG(byte flag)
      {
         // Exceptions from the redraw are swallowed, so a failed refresh leaves the previous
         // picture with no error raised.
         try
         {
            emgPic.RedrawEMG(flag);
         }
         catch( System.Exception )
         {
         }        
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }


      private void InitializeComponent()
      {
          this.grpTool = new MyToolBox();
          this.EMGScrl = new HScrollBarEx();
          this.EMGZoomSlider = new MyToolBox.MyTrackBar();
          this.emgPic = new EMGWnd();
          this.grpTool.SuspendLayout();
          this.SuspendLayout();
          // 
          // grpTool
          // 
          this.grpTool.Visible = true ;
          this.grpTool.Location = new System.Drawing.Point(-24, 328);
          this.grpTool.Margin = new System.Windows.Forms.Padding(0);
          this.grpTool.Name = "grpTool";
          this.grpTool.Padding = new System.Windows.Forms.Padding(0);
          this.grpTool.Size = new System.Drawing.Size(2000, 32);
          this.grpTool.TabIndex = 4;
          this.grpTool.TabStop = false;
          // 
          // EMGScrl
          // 
          this.EMGScrl.Location = new System.Drawing.Point(24, 0);
          this.EMGScrl.Name = "EMGScrl";
          this.EMGScrl.Size = new System.Drawing.Size(320, 20);
          this.EMGScrl.TabIndex = 3;
          // 
          // EMGZoomSlider
          // 
          this.EMGZoomSlider.AutoSize = false;
          this.EMGZoomSlider.Location = new System.Drawing.Point(393, 0);
          this.EMGZoomSlider.Margin = new System.Windows.Forms.Padding(0);
          this.EMGZoomSlider.Maximum = 16;
          this.EMGZoomSlider.Minimum = 4;
          this.EMGZoomSlider.Name = "EMGZoomSlider";
          this.EMGZoomSlider.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.EMGZoomSlider.Size = new System.Drawing.Size(180, 22);
          this.EMGZoomSlider.TabIndex = 2;
          this.EMGZoomSlider.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
          this.EMGZoomSlider.Value = 4;
          // 
          // emgPic
          // 
          this.emgPic.BackColor = System.Drawing.Color.White;
          this.emgPic.Location = new System.Drawing.Point(0, 0);
          this.emgPic.Name = "emgPic";
          this.emgPic.Size = new System.Drawing.Size(131, 81);
          this.emgPic.TabIndex = 2;
          this.emgPic.TabStop = false;
          // 
          // emgWindow
          // 
          this.BackColor = System.Drawing.Color.White;
          this.Controls.Add(this.grpTool);
          this.Controls.Add(this.emgPic);
          this.Name = "emgWindow";
          this.Size = new System.Drawing.Size(1038, 459);
          this.grpTool.ResumeLayout(false);
          this.ResumeLayout(false);

      }
      protected virtual void ResizeMe(int cx, int cy)
      {
          // With _Visible false the trace takes the full height; otherwise grpTool's height is
          // left free, e.g. 459 high with a 26 high toolbar gives 433.
          if (!_Visible)
          {
              emgPic.Height = cy;
              return;
          }
          emgPic.Height = cy - grpTool.Height;
          grpTool.ResizeMe();
      }
      public void ResizeMe()
      {
          ResizeMe(this.ClientSize.Width, this.ClientSize.Height);
      }
      protected override void OnSizeChanged(EventArgs e)
      {
         ResizeMe(this.ClientRectangle.Width, ClientRectangle.Height);
         base.OnSizeChanged(e);
      }
      public void SetDumpType(byte code)
      {     
         // Forwards to the virtual SetEMGDumpType with this window's trace Index.
         SetEMGDumpType(emgPic.Index, code);
      }

      /// <summary>
      /// This and the following hooks do nothing or return fixed values here (SetEMGZoom returns
      /// 4); ElbbowEMG overrides them with native calls.
      /// </summary>
      public virtual void SetEMGDumpType( byte idx, byte code )
      {  
      }
      public virtual int SetEMGZoom(byte idx, int val) 
      {
          return 4;
      }
      protected virtual void SetEMGEle(byte idx, short emgBits)
      {
      }

      protected virtual byte DrawEMGData(byte idx, IntPtr hWnd, byte[] emgBuffer, byte[] emg, int FromIndex, int nSize)
      {
      return 0;
      }


      protected virtual byte OnSetEMGProp(byte idx, byte[] emgBuffer, int nSize, byte blkSize, double tmBlock)
      {
          return idx;
      }
      public virtual int SetEMGPos(byte idx, int val) 
          {
              return 0;
          }         
      
      /// <summary>
      /// Same steps as EMGZoomValueChanged but with the zoom supplied by the caller, leaving the
      /// slider untouched: value 8 sets scroll Minimum 81 and moves to Maximum - 9. Nothing happens
      /// while Index is byte.MaxValue.
      /// </summary>
      public void ZoomValueChanged(int value)
      {
          if (emgPic.Index < byte.MaxValue)
          {
              SetEMGZoom(emgPic.Index, value);
              if (EMGScrl != null)
              {
                  EMGScrl.Minimum = value * 10 + 1;
                  EMGScrl.Value = EMGScrl.Maximum - 9;
              }
              emgPic.RedrawEMG(2);
          }
      }
      /// <summary>
      /// Slider handler: pushes the zoom to the hook, raises the scroll floor to zoom * 10 + 1,
      /// jumps to the end and redraws.
      /// </summary>
      private void EMGZoomValueChanged(object sender, EventArgs e)
      {
          if (emgPic.Index < byte.MaxValue)
          {
              SetEMGZoom(emgPic.Index, EMGZoomSlider.Value);

              EMGScrl.Minimum = EMGZoomSlider.Value * 10 + 1;
              EMGScrl.Value = EMGScrl.Maximum - 9;
              emgPic.RedrawEMG(2);
          }
      }
      public void SetEMGStruct(byte[] emgBuffer, int nSize, byte blkSize, double tmBlock)
      {
         // emgPic receives every call, but m_EMGData is replaced only by a non-null buffer, so a
         // null call keeps the previous buffer for DrawEMGData.
         emgPic .SetEMGStruct(emgBuffer, nSize, blkSize, tmBlock);
         if (emgBuffer != null)
         {
            m_EMGData = emgBuffer;
            byte idx = emgPic.Index;
         }
      }

      public int DefaultTime
      {
          get { return m_DefTime; }
          set { m_DefTime = value; }
      }
      public byte Index
      {
         get
         {
            return emgPic.Index;
         }
      }
   }
}   
