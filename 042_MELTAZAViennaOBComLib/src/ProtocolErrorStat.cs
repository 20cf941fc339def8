using System;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Collects the driver's protocol errors (frames with a wrong checksum) and hands each on to
    /// the subscribers of OBComModul.ProtocolError.
    /// </summary>
    public class ProtocolErrorStat
    {
        public event ProtocolErrorEventHandler Error;

        /// <summary>
        /// Handler for the driver's ProtocolError event.
        /// </summary>
        public void OnError(object sender, EventArgs e)
        {
            ProtocolErrorEventHandler handler = Error;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
