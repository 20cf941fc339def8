/*
 * Subclass of emgWindow that gives its empty virtual hooks native bodies: drawing, paint feedback,
 * property setup, zoom, position and dump type all end in ValvoVikCtrl entry points. Most
 * overrides pass through a public static wrapper that adds a guard or a cast before the DllImport,
 * and several treat idx byte.MaxValue as a request to use this window's Index. The instance
 * methods rely on the base class's emgPic for Index and ViewTime, and on the base constructor
 * having built the controls before Initialise runs.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MELTAZA.TORTALIN.ValvoVik.EMG
{
   /// <summary>
   /// Sends all drawing, zoom, position, gain and threshold changes to the native ValvoVikCtrl
   /// library. Each call is keyed by the trace window's Index.
   /// </summary>
   public class ElbbowEMG : MELTAZA.TORTALIN.EMG.emgWindow
   {
      public  byte m_byOrigin;
      public ElbbowEMG()
      {
         Initialise();        
      }
      /// <summary>
      /// Runs after the base constructor, so the controls already exist; ArchiveType None adds both
      /// the scroll bar and the zoom slider to grpTool, which is made 26 high.
      /// </summary>
      private void Initialise()
      {
         emgPic.Enabled = true;
         grpTool.Height = 26 ;
            ArchiveType  = ArchiveData.ArchiveType.None ;
         grpTool.Initialise(ArchiveData.ArchiveType.None);
      }
      protected override byte OnPaintEMGFeedBack(byte idx, IntPtr hWnd, IntPtr hFont)
      {
          // Paints with this window's ViewTime and no data array; returns idx rather than a native
          // result.
          DLLPaintEMGFeedBack(this.ViewTime, idx, hWnd, null, hFont);
         return idx;
      }
      public override void SetEMGDumpType(byte idx, byte code)
      {
         DLLSetDumpType(idx, code);
      }

      protected override void SetEMGEle(byte idx, short emgBits)
      {
         dllSetEMGEle(idx, emgBits);
      }

      /// <summary>
      /// Boost element 0, with SetRedBoost doing the same for element 1; the result is the native
      /// return value, or val unchanged while Index is byte.MaxValue.
      /// </summary>
      public virtual double SetBlueBoost(double val)
      {
         return MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGBoost(this.Index, 0, val);
      }
      public virtual double SetRedBoost(double val)
      {
         return MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGBoost(this.Index, 1, val);
      }
      public virtual void SetShCoCoTH(byte idx, byte val, Color color)
      {
          // Threshold element codes are 0xCC + idx, e.g. idx 2 gives 0xCE; the byte cast wraps
          // sums above 255, so idx 52 gives 0x00. The colour is sent as its ARGB integer and the
          // trace is redrawn with flag 2.
          DLLSetEMGTH(Index, (byte)(0xCC + idx), val, color.ToArgb());
         RefreshEMG(2);
      }
      public virtual void Set4ChTH(byte idx, byte val, Color color)
      {
          // Same as SetShCoCoTH with codes starting at 0x4C, e.g. idx 1 gives 0x4D.
          DLLSetEMGTH(Index, (byte)(0x4C + idx), val, color.ToArgb());
         RefreshEMG(2);
      }
      public virtual void SetHITH(byte val, Color color)
      {

          // SetHITH and SetOnTH use the fixed codes 0x02 and 0x01 and, unlike the two setters
          // above, do not redraw.
          DLLSetEMGTH(Index, (byte)(0x02), val, color.ToArgb());
      }
      public virtual void SetOnTH(byte val, Color color)
      {

          DLLSetEMGTH(Index, (byte)(0x01), val, color.ToArgb());
      }


      public override int SetEMGZoom(byte idx, int val)
      {
          // A zero zoom returns 0 with no native call; idx byte.MaxValue means this window's
          // Index. The byte cast keeps the low 8 bits, so 260 is sent as 4.
          if (val == 0)
              return 0;
          if (byte.MaxValue == idx)
              idx = Index;
          return DLLSetEMGZoom(idx, (byte)val);
      }
      protected override byte DrawEMGData(byte idx, IntPtr hWnd, byte[] emgBuffer, byte[] emg, int FromIndex, int nSize)
      {
          return DLLDrawEMGData(idx, hWnd, emgBuffer, emg, FromIndex, nSize);
      }
      protected override byte OnSetEMGProp(byte idx, byte[] emgBuffer, int nSize, byte blkSize, double tmBlock)
      {
          // Reached through emgPic's property event. blkSize 0 is checked first and destroys the
          // native state for idx even when a buffer is given; otherwise a null buffer just returns
          // idx.
          if (blkSize == 0)
          {
              DLLDestroy(idx);
              return 0;
          }
          if (emgBuffer != null)
          {

              return SetEMGProp(idx, ViewTime, emgBuffer, nSize, blkSize, tmBlock);
          }
          return idx;
      }

      public override int SetEMGPos(byte idx, int val)
      {
          // idx byte.MaxValue means this window's Index; if that is also byte.MaxValue, 255 is
          // returned with no native call. The short cast keeps the low 16 bits of val.
          if (byte.MaxValue == idx)
          {
              if (Index == byte.MaxValue)
                  return byte.MaxValue;
              idx = Index;
          }
          return DLLSetEMGPos(idx, (short)val);
      }
      public static short DLLSetEMGPos(byte idx, short p)
      {
          // Passing a short binds to the private extern SetEMGPos rather than the instance
          // override that takes an int.
          return SetEMGPos(idx, p);
      }
      public static byte DLLSetEMGZoom(byte idx, byte p) 
      {
          // Likewise the byte argument binds to the extern SetEMGZoom, not the int override.
          return SetEMGZoom(idx, p);
      }
      public static byte SetEMGProp(byte idx, int viewTime, byte[] emgBuffer, int nSize, byte blkSize, double tmBlock) 
      {
         return dllSetEMGProp(idx, viewTime, emgBuffer, nSize, blkSize, tmBlock); 
      }
      public static double DLLSetEMGBoost(byte idx, byte iEle, double val)
      {
          // For idx byte.MaxValue the native call is skipped and val is returned, so callers get
          // their own value back before the window has a trace index.
          if (idx < byte.MaxValue)
              return SetEMGBoost(idx, iEle, val);
          return val;
      }


      [DllImport("ValvoVikCtrl", EntryPoint = "SetWizardWnd")]
       public static extern void DLLSetWizardWnd(IntPtr hParent, IntPtr hMe, int xMargin, int yMargin);

      [DllImport("ValvoVikCtrl", EntryPoint = "ArchiveEleSetting")]
       public static extern void DLLArchiveEleSetting(byte idx, byte inp, double[] ele);


      [DllImport("ValvoVikCtrl", EntryPoint = "SetAmputationSide")]
       public static extern byte DLLSetAmputationSide(byte idx, byte val);


      [DllImport("ValvoVikCtrl", EntryPoint = "CopyEMGData")]
       public static extern void DLLCopyEMGData(byte idx, byte[] data);

      /// <summary>
      /// Reached through DLLSetEMGPos, which the instance SetEMGPos calls after resolving idx.
      /// </summary>
      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGPos")]
      private static extern short SetEMGPos(byte idx, short nPos);


      [DllImport("ValvoVikCtrl", EntryPoint = "Destroy")]
       public static extern byte DLLDestroy(byte idx);


      /// <summary>
      /// Reached through the static SetEMGProp, which OnSetEMGProp calls with the window's
      /// ViewTime.
      /// </summary>
      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGProp")]
      private static extern byte dllSetEMGProp(byte idx, int viewTime, byte[] emg, int nSize, byte nDataBlock, double blkTime);


      /// <summary>
      /// The electrode value is marshalled as an object; SetEMGEle passes its short through dllSetEMGEle.
      /// </summary>
      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGEle")]
       public static extern void DLLSetEMGEle(byte idx, object nEle);

      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGEle")]
      private static extern void dllSetEMGEle(byte idx, short nEle);


      [DllImport("ValvoVikCtrl", EntryPoint = "PaintEMG")]
       public static extern void DLLPaintEMG(int viewTime, byte idx, IntPtr hWnd, byte[] emg, byte refresh);

      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGData")]
       public static extern void DLLSetEMGData(byte idx, byte[] emgData, int n);


      [DllImport("ValvoVikCtrl", EntryPoint = "DrawEMGData")]
       public static extern byte DLLDrawEMGData(byte idx, IntPtr hWnd, byte[] emgBuffer, byte[] emgData, int iData, int n);


      [DllImport("ValvoVikCtrl", EntryPoint = "SetDumpType")]
       public static extern void DLLSetDumpType(byte idx, byte code);


      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGInfo")]
       public static extern void DLLSetEMGInfo(byte idx, IntPtr hWnd, byte[] data, byte[] result);


      /// <summary>
      /// Public extern sharing its name with the instance SetEMGZoom(byte, int); overload
      /// resolution picks between them by the type of the second argument.
      /// </summary>
      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGZoom")]
       public static extern byte SetEMGZoom(byte idx, byte nZoom);


      [DllImport("ValvoVikCtrl", EntryPoint = "PreviewEMG")]
       public static extern byte DLLPreviewEMG(int viewTime, byte idx, IntPtr hWnd, byte[] data, byte mode, byte refmode);


      [DllImport("ValvoVikCtrl", EntryPoint = "PaintEMGFeedBack")]
       public static extern void DLLPaintEMGFeedBack(int viewTime, byte idx, IntPtr hWnd, byte[] emg, IntPtr hFont);

      /// <summary>
      /// Within this class it is called only through DLLSetEMGBoost, which skips idx byte.MaxValue.
      /// </summary>
      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGBoost")]
      public static extern double SetEMGBoost(byte idx, byte ele, double val);

      [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGTH")]
      public static extern void DLLSetEMGTH(byte idx, byte ele, byte val, int color);


      [DllImport("ValvoVikCtrl", EntryPoint = "ClearEMGData")]
      public static extern void ClearEMGData(byte idx, byte[] emg);

   }
}
