using System;
using System.Threading;
using System.Windows.Forms;

namespace MELTAZA.Vienna.OBComLib.Common
{
    /// <summary>
    /// Waits of the communication library.
    /// </summary>
    public static class Misc
    {
        /// <summary>
        /// Blocks the calling thread for the given milliseconds.
        /// </summary>
        public static void WaitBlocking(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Waits the given milliseconds while the calling (UI) thread goes on handling its
        /// messages, so that events of the connection arrive meanwhile.
        /// </summary>
        public static void WaitNonBlocking(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }
    }
}
