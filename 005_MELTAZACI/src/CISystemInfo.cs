/*
 * Reads the display's horizontal dots per inch once through GDI and keeps it for the rest of the
 * process. The DPI getter opens a device context for the whole display, asks it for logical pixels
 * per inch, and then releases it. It falls back to 96 when the handle is zero, the query returns
 * 0, or a call throws.
 */
using System;

namespace MELTAZA.CI
{
    /// <summary>
    /// Alle Informationen zum System, wo die CI-Bibliothek verwendet wird:
    /// Insbesondere:
    ///     DPI
    /// </summary>
    class CISystemInfo
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto,
              SetLastError = true)]
        private static extern System.IntPtr CreateDC(string lpszDriver, string lpszDeviceName,
              string lpszOutput, System.IntPtr devMode);

        [System.Runtime.InteropServices.DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        static extern bool DeleteDC(IntPtr hdc);

        [System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
        static extern int GetDeviceCaps(System.IntPtr hdc, int capindex);

        private const int LOGPIXELSX = 88;

       /// <summary>
       /// Dots per inch
       /// </summary>
        private static int _dpi = -1;
        public static int DPI
        {
            get
            {
                // A value of -1 means the DPI has not been read yet. After the first call, the
                // stored value is returned without asking GDI again, and this includes the 96
                // fallback.
                if (_dpi != -1)
                    return _dpi;
                // This is set before the attempt, so 96 stays stored if CreateDC returns a zero
                // handle or an exception is caught.
                _dpi = 96; // Fallback if something goes wrong.
                
                try
                {
                    // See http://bytes.com/forum/thread92450.html

                    IntPtr hdc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
                    if (hdc != IntPtr.Zero)
                    {
                        // Index 88 is LOGPIXELSX, the number of logical pixels per inch along the
                        // screen width.
                        _dpi = GetDeviceCaps(hdc, 88);
                        if (_dpi == 0)
                        {
                            _dpi = 96; // Fallback if something goes wrong.
                        }
                        DeleteDC(hdc);
                    }
                }
                catch (Exception)
                {
                    // tja, hat nicht funktioniert.
                }
                return _dpi;
            }
        }
    }
}
