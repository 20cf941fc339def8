using System;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Handles a received frame whose checksum did not match.
    /// </summary>
    public delegate void ProtocolErrorEventHandler(object sender, EventArgs e);
}
