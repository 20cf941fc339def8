using System;
using System.Runtime.InteropServices;

namespace MELTAZA.Vienna.ElbSftCommon
{
	/// <summary>
		/// Bool for UnmanagedCode
		/// </summary>
		public enum Bool : int
		{
			False = 0,
			True = 1
		}

	//************************************************************
	// WGDI-Export (Windows Graphic Device Interface-Interface)
	//************************************************************
	public class WGDI
	{
		/// <summary>
		/// These are the standard GDI raster operation codes; a value passed as dwRop must be one
		/// of the codes GDI accepts.
		/// </summary>
		public enum TernaryRasterOperations : int
		{
			SRCCOPY = 0x00CC0020, /* dest = source                   */
			SRCPAINT = 0x00EE0086, /* dest = source OR dest           */
			SRCAND = 0x008800C6, /* dest = source AND dest          */
			SRCINVERT = 0x00660046, /* dest = source XOR dest          */
			SRCERASE = 0x00440328, /* dest = source AND (~ dest )     */
			NOTSRCCOPY = 0x00330008, /* dest = (~source)                */
			NOTSRCERASE = 0x001100A6, /* dest = (~src) AND (~ dest )     */
			MERGECOPY = 0x00C000CA, /* dest = (source AND pattern)     */
			MERGEPAINT = 0x00BB0226, /* dest = (~source) OR dest        */
			PATCOPY = 0x00F00021, /* dest = PATCOPY                  */
			PATPAINT = 0x00FB0A09, /* dest = DPSnoo                   */
			PATINVERT = 0x005A0049, /* dest = pattern XOR dest         */
			DSTINVERT = 0x00550009, /* dest = (~ dest)                 */
			BLACKNESS = 0X00000042, /* dest = BLACK                    */
			WHITENESS = 0x00FF0062  /* dest = WHITE                    */
			/*dest = Destination bitmap  source = Source bitmap*/
		}

		// BitBlt - binary operation from bitmap to bitmap
		[DllImport("gdi32.dll")]
		public static extern Bool BitBlt( IntPtr hdcDest, // hdc of target
			int nXDest, // x coord of target rectangle
			int nYDest, // y coord of target rectangle
			int nWidth, // width of target rectangle
			int nHeight, // height of target rectangle
			IntPtr hdcSrc, // hdc of source
			int nXSrc, // x coord of source rectangle
			int nYSrc, // y coord of source rectangle
			TernaryRasterOperations dwRop	// type of raster operation
			);

		// StretchBlt - ternary operation from bitmap to bitmap (with grow/shring/flip)
		[DllImport("gdi32.dll")]
		public static extern int StretchBlt( 
		 IntPtr hdcDest, // handle to destination DC
		 int nXOriginDest, // x-coord of destination upper-left corner
		 int nYOriginDest, // y-coord of destination upper-left corner
		 int nWidthDest, // width of destination rectangle
		 int nHeigthDest, // height of destination rectangle
		 IntPtr hdcSrc, // handle to source DC
		 int nXOriginSrc, // x-coord of source upper-left corner
		 int nYOriginSrc, // y-coord of source upper-left corner
		 int nWidthSrc, // width of source rectangle
		 int nHeigthSrc, // height of source rectangle
		 TernaryRasterOperations dwRop // raster operation code
		 );

		// CreateCompatibleDC - creates a memory buffer dc from the "hDC"
		[DllImport("gdi32.dll", ExactSpelling = true)]
		public static extern IntPtr CreateCompatibleDC(
			IntPtr hdc	// handle to DC
			);

		// SelectObject - selects either bitmap or pen or similar object handle into the DC and 
		// returns the handle to the object that was replaced
		[DllImport("gdi32.dll", ExactSpelling = true)]
		public static extern IntPtr SelectObject(
			IntPtr hdc, // handle to DC
			IntPtr hgdiobj // handle to object
			);

		// DeleteObject - deletes an Graphical object including bitmaps and pens
		[DllImport("gdi32.dll", ExactSpelling = true)]
		public static extern Boolean DeleteObject(
			IntPtr hgdiobj // handle to graphic object
			);

		// DeleteDC - deletes a device conext
		[DllImport("gdi32.dll", ExactSpelling = true)]
		public static extern Boolean DeleteDC(
			IntPtr hdc // handle to device context
			);

		// GetDC() - returns the handle to the device context of the given window handle
		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(
			IntPtr hwnd // handle to window
			);

		// ReleaseDC - releases handle to a device context
		[DllImport("user32.dll")]
		public static extern int ReleaseDC(
			IntPtr hwnd, // handle to window
			IntPtr hdc // handle to device context
			);

	}
}
