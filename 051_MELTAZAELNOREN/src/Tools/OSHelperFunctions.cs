using System;
using System.IO;

namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// Windows version checks by major and minor version number. The process manifest can affect
    /// what Environment.OSVersion reports.
    /// </summary>
    public class OSHelperFunctions
    {
        private OSHelperFunctions()
        {
        }

        /// <summary>
        /// gets the application virtual store (introduced by Vista)
        /// </summary>
        /// <returns>the path to the virtual store</returns>
        public static string GetVirtualStore()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string virtualStore = Path.Combine(path, "VirtualStore");
            
            return virtualStore;
        }

        /// <summary>
        /// returns true if Vista else false
        /// </summary>
        /// <returns>true if Vista else false</returns>
        public static bool IsVista()
        {
            bool isVista = false;
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            // Major version 6 covers every release that reports 6.x, not only Vista.
            if (osInfo.Platform == System.PlatformID.Win32NT && osInfo.Version.Major == 6)
            {
                isVista = true;
            }
            return isVista;
        }

        public static bool Is64BitOS()
        {
            bool is64Bit = false;
            // This measures the process bitness, not the OS. A 32-bit process on a 64-bit OS
            // returns false.
            if (IntPtr.Size * 8 == 64)
            {
                is64Bit = true;
            }
            return is64Bit;
        }
        public static bool IsWin2000()
        {
            bool isWin2000 = false;
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            if (osInfo.Platform == System.PlatformID.Win32NT && osInfo.Version.Major == 5
                && osInfo.Version.Minor == 0)
            {
                isWin2000 = true;
            }
            return isWin2000;
        }

        public static bool IsXP()
        {
            bool isXP = false;
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            // Any 5.x version with a minor number above 0 counts, for example 5.1 and 5.2.
            if (osInfo.Platform == System.PlatformID.Win32NT && osInfo.Version.Major == 5
                && osInfo.Version.Minor > 0)
            {
                isXP = true;
            }
            return isXP;
        }

		public static string VirtualOBDataBase(string virtualStore)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // Element 1 is the first folder below the drive. For example, "C:\Program Files" gives
            // "Program Files", so the result is the virtual store's mirror of that folder plus
            // "EvvoDor\Database".
            string[] splittedPath = path.Split(Path.DirectorySeparatorChar);
            string obPath = Path.Combine(virtualStore, splittedPath[1]);
            return Path.Combine(obPath, @"EvvoDor\Database");
        }
    }
}
