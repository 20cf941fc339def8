/*
 * Raw gdi32 P/Invoke declarations for copying pixels between device contexts. The usual sequence
 * is CreateCompatibleDC and CreateCompatibleBitmap, then SelectObject and BitBlt, then
 * DeleteObject and DeleteDC.
 */
using System;
using System.Runtime.InteropServices;

namespace MELTAZA.ELNOREN.Tools
{
	internal class PlatformInvokeGDI32
	{
		/// <summary>
		/// The standard source-copy raster operation passed to BitBlt.
		/// </summary>
		public const int SRCCOPY=0x00CC0020;

		[DllImport("gdi32.dll")]
		public static extern IntPtr DeleteDC(IntPtr hDc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr DeleteObject(IntPtr hDc);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt
			(IntPtr hdcDest,int xDest,int yDest,int wDest,int hDest,IntPtr
			hdcSource,
			int xSrc,int ySrc,int RasterOp);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleBitmap
			(IntPtr hdc,int nWidth,int nHeight);
		
		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);
		
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc,IntPtr bmp);
	}
}
