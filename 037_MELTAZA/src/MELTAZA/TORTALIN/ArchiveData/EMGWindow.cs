/*
 * Wraps emgWindow so that paint, zoom, position and buffer-property requests go out through
 * events. When no handler is attached, each call falls back to a default: the index, 0xFF, or the
 * value passed in. Zoom and position are read from and written to ElbbowEMG calls keyed by Index.
 */
using System;

namespace MELTAZA.TORTALIN.ArchiveData
{
	/// <summary>
	/// Summary description for EMGWindow.
	/// </summary>
	public class EMGWindow : MELTAZA.TORTALIN.EMG.emgWindow
	{
		public event EMGSliderChanged EMGZoomChanged;
		public event EMGSliderChanged EMGPosChanged;
		public event ViewEMG ViewEMG;
		public event ViewEMGInfo ViewEMGInfo;
		public event SetEMGProp EMGPropChanged;

		public EMGWindow()
		{
			// The scroll bar and tool box are both pinned to the top-left and given a height of
			// 24.
			EMGScrl.Top = 0;
			EMGScrl.Left = 1;
			grpTool.Left = 0;
			EMGScrl.Height = grpTool.Height = 24;
			ResizeMe(ClientRectangle.Width, ClientRectangle.Height);
		}
		public void Init(bool ForOpen)
		{
			EMGZoomSlider.Enabled = ForOpen;
		}
		#region EMG Event Handling
		protected override byte OnPaintEMG(byte idx, IntPtr hWnd, byte refresh)
		{
			if (ViewEMG != null)
				return ViewEMG(idx, hWnd, refresh);
			return idx;
		}
		/// <summary>
		/// Returns 0xFF whether or not a handler is attached.
		/// </summary>
		protected override byte OnPaintEMGFeedBack(byte idx, IntPtr hWnd, IntPtr hFont)
		{
			if (ViewEMGInfo != null)
				ViewEMGInfo(this, idx, hWnd, hFont);
			return 0xFF;		
		}
		#endregion
		/// <summary>
		/// The picture takes the height left under the tool box, or the full height when the tool
		/// box is hidden.
		/// </summary>
		protected override void ResizeMe(int cx, int cy)
		{
			if (grpTool != null)
			{
				grpTool.Width = cx;
				if (grpTool.Visible)
				{
					emgPic.Height = cy - grpTool.Height;
					grpTool.ResizeMe();
				}
				else
					emgPic.Height = cy;
			}
		}
		public override int  SetEMGZoom(byte idx, int val)
		{
			if (EMGZoomChanged != null)
			{
				// An index of 0xFF stands for this window's own Index.
				if (0xFF == idx)
					idx = Index;
				return EMGZoomChanged(this, idx, val);
			}
			return val;
		}
		public override int SetEMGPos(byte idx, int val)
		{
			if (EMGPosChanged != null)
			{
				if (0xFF == idx)
					idx = Index;
				return EMGPosChanged(this, idx, val);
			}
			return val;
		}
		protected override byte OnSetEMGProp(byte idx, byte[] emgBuffer, int nSize, byte blkSize, double tmBlock)
		{
			if (EMGPropChanged == null)
				return idx;
			return EMGPropChanged(idx, emgBuffer, nSize, blkSize, tmBlock);
		}
		public byte EMGZoom
		{
			// The getter passes 0xFF as the value argument, and EMGPos passes -1.
			get{ return MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGZoom (Index, 0xFF);}
		}
		public short EMGPos
		{
			get{return MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGPos (Index, -1);}
			set{MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLSetEMGPos (Index, (short)value);}
		}
		public void SetViewProp(byte zoom)
		{
			// For example, a zoom of 3 gives a scroll minimum of 31. The position is then read
			// through EMGPos into ViewPos and written back.
			EMGScrl.Minimum = zoom * 10 + 1; 
			ViewPos = EMGPos;
			EMGPos = (short)ViewPos;
		}
		internal void Initialise(ArchiveType t)
		{
			emgPic.Enabled = true;
			grpTool.Initialise(t);
		}
		public MELTAZA.TORTALIN.EMG.MyToolBox.MyTrackBar TimeSlider
		{
			get{return EMGZoomSlider;}
		}
		public System.Windows.Forms.Control ScrlCtrl
		{
			get{return EMGScrl;}
		}
	}
}
