using System;

namespace MELTAZA.TORTALIN
{
	/// <summary>
	/// Paints trace idx into window hWnd; returning 0xFF leaves the painting to the library.
	/// </summary>
	public delegate byte PaintEMG(byte idx, IntPtr hWnd, byte refresh);
	/// <summary>
	/// Previews trace idx of an archive dialog into window hWnd.
	/// </summary>
	public delegate byte ViewEMG(byte idx, IntPtr hWnd, byte refmode);
	/// <summary>
	/// Draws the information text of trace idx.
	/// </summary>
	public delegate void ViewEMGInfo(object sender, byte idx, IntPtr hWnd, IntPtr font);
	/// <summary>
	/// Sets up trace idx on a buffer and returns the library's index of the trace.
	/// </summary>
	public delegate byte SetEMGProp(byte idx, byte[] emgBuffer, int nSize, byte blkSize, double tmBlock);
	/// <summary>
	/// A zoom or position slider of trace idx moved to val; returns the value in effect.
	/// </summary>
	public delegate int EMGSliderChanged(object sender, byte idx, int val);
	/// <summary>
	/// Asks for the electrode settings of an archive dialog.
	/// </summary>
	public delegate void GetSetting(MELTAZA.TORTALIN.ArchiveData.EMGDlgForm sender);
	/// <summary>
	/// Returns the EMG data of the live window.
	/// </summary>
	public delegate byte[] GetData();
	/// <summary>
	/// Returns the position and zoom of the live window.
	/// </summary>
	public delegate void GetViewProp(ref short pos, ref byte zoom);
}
