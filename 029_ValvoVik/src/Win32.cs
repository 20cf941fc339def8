using System;
using System.Runtime.InteropServices;

namespace ValvoVik {
    /// <summary>
    /// Does win32 API calls
    /// </summary>
    public class Win32 {
        /// <summary>
        /// int32 h     = handle to window or control
        /// string      = string to use for window text
        /// </summary>
         [DllImport("User32.Dll",EntryPoint="SetWindowText")]
        public static extern void SetWindowText(int h, String s);
    }
}
