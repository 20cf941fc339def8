using System;
using System.IO;

namespace MELTAZA.Vienna.OBComLib.Common
{
    /// <summary>
    /// The communication library's log: one file (OBComLib.log in the temporary folder) shared by
    /// all threads. Log appends a line; Close closes the file, and the next Log
    /// opens it again.
    /// </summary>
    public class StdLogFile
    {
        private static readonly StdLogFile logFile = new StdLogFile();
        private StreamWriter writer;

        public static StdLogFile LogFile
        {
            get { return logFile; }
        }

        public void Log(string text)
        {
            Log(text, true);
        }

        /// <summary>
        /// Appends a line; without the time in front when timeStamp is false (received data).
        /// </summary>
        public void Log(string text, bool timeStamp)
        {
            lock (this)
            {
                try
                {
                    if (writer == null)
                    {
                        writer = new StreamWriter(Path.Combine(Path.GetTempPath(), "OBComLib.log"), true);
                        writer.AutoFlush = true;
                    }
                    writer.WriteLine(timeStamp ? DateTime.Now.ToString("HH:mm:ss.fff") + " " + text : text);
                }
                catch (IOException)
                {
                }
            }
        }

        public void Close()
        {
            lock (this)
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
            }
        }
    }
}
