using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MELTAZA.TORTALIN.EMG
{
	/// <summary>
	///     The class to control the emg wnd based on static link library
	/// </summary>
	public class EMGWnd : System.Windows.Forms.UserControl
	{
		#region Members Controlling refreshing of Screen
		/// <summary>
		///   0 --- none displayed, bins or grid need to be build            
		///	1	  screen is displayed, needs to be rebuilt only            
		///	2     EMG need to be updated screen need to replace and rebuild emg;            
		///	3	  EMG need to be cleanup and add new will cause complete rebuild           
		/// </summary>
		public byte m_nRefresh;
		/// <summary>
		/// Shared by all instances: while set, repaints below code 2 are skipped and no feedback
		/// text is drawn.
		/// </summary>
		public static bool m_nStart;
		public byte m_Index;
		#endregion

		#region events
		public event PaintEMG OnPaintEMG;
		public event PaintEMG OnPaintEMGFeedBack;
		public event SetEMGProp OnSetEMGProp;
		#endregion
		#region private members
		private int _ViewTime = 60000;
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
		bool _Enabled;
		#endregion
		#region Constructor
		public EMGWnd ()
		{
			// 0xFF means no library trace is assigned yet.
			m_Index = 0xFF;
			ResizeRedraw = true;
		}
		#endregion

		#region Members
		/// <value>
		/// Enable the EMG showing
		/// <c>True<c> the Screen is enabled
		/// <c>False<c> else
		/// </value>
		public bool Enabled
		{
			get{return _Enabled;}
			set{_Enabled = value;}
		}
		/// <summary>
		/// Left empty so the background is not erased and the drawn trace does not flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{

		}
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Releases the library's trace for this index when the window handle goes away.
			MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLDestroy (m_Index);
			base.OnHandleDestroyed (e);
		}
		#region properties
		public int ViewTime
		{
			get{return _ViewTime;}
			set{_ViewTime = value;}
		}
		#endregion
		private void DrawEMG(Graphics g)
		{
			IntPtr hWnd = IntPtr.Zero;
			// Reading Handle can throw, for example while the control is being disposed; the trace
			// is then not drawn.
			try
			{
				hWnd = Handle;
			}
			catch(Exception)
			{
			}
			if (hWnd != IntPtr.Zero)
			{
				if (EMGWnd.m_nStart && this.m_nRefresh < 2)
					this.m_nRefresh = 0;
				if (m_nRefresh != 0 && this.OnPaintEMG != null)
				{
					// 0xFF from the handler hands the drawing over to the library.
					if (0xFF == OnPaintEMG (m_Index, hWnd, m_nRefresh))
						MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLPaintEMG (_ViewTime, m_Index, hWnd, null, m_nRefresh);
					if (!EMGWnd.m_nStart)
					{
						if (OnPaintEMGFeedBack != null && 0xFF == OnPaintEMGFeedBack (m_Index, hWnd, 0))
						{
							IntPtr hFont = Font.ToHfont();
							try
							{
								MELTAZA.TORTALIN.ValvoVik.EMG.ElbbowEMG.DLLPaintEMGFeedBack (_ViewTime, m_Index, hWnd, null, hFont);
							}
							finally
							{
								// Under Mono, ToHfont returns the font's own handle, not a new one, and gdi32 has no DeleteObject.
								if (Type.GetType("Mono.Runtime") == null)
									DeleteObject(hFont);
							}
						}
					}
				}
			}
			// The refresh code is reset after every paint attempt, so each request is used only
			// once.
			m_nRefresh = 0;
		}
		protected override void  OnParentBackgroundImageChanged(EventArgs e)
		{
		}
		protected override void OnPaint (PaintEventArgs e)
		{
			try
			{
				// A plain repaint is upgraded to code 1, which only rebuilds the screen.
				if (m_nRefresh == 0)
					m_nRefresh = 1;		
				if (Enabled)
				{
					if (!DesignMode)
						DrawEMG(e.Graphics);
				}
				else
					DrawEMG(e.Graphics);
			}
			catch(Exception)
			{
			}
			base.OnPaint (e);
		}
		public void RedrawEMG(byte refresh)
		{
			// Pending requests are merged, and the strongest code is kept.
			if (refresh > this.m_nRefresh)
				this.m_nRefresh = refresh;
			if (_Enabled)
				Invalidate();
		}
		protected override void OnSizeChanged (EventArgs e)
		{			
			// A size change always calls for a full rebuild.
			m_nRefresh = 3;
			base.OnSizeChanged (e);
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
		}

		private void InitializeComponent()
		{
			//
			// EMGWnd
			//
			this.SuspendLayout();
			this.BackColor = System.Drawing.Color.White;
			this.Name = "EMGWnd";
			this.Size = new System.Drawing.Size(286, 150);
			this.ResumeLayout(false);

		}
		public void SetEMGStruct (byte[] emgBuffer, int nSize, byte blkSize, double tmBlock)
		{
			if (OnSetEMGProp == null)
				throw new Exception("OnSetEMGProp is not defined.");
			// A block size of 0 leaves the index unchanged.
			if (blkSize > 0)
				Index = (byte)OnSetEMGProp(m_Index, emgBuffer, nSize, blkSize, tmBlock);
		}
		#endregion

		public byte Index
		{
			get{return m_Index;}
			set
			{
				m_Index = value;
			}
		}
	}
}
