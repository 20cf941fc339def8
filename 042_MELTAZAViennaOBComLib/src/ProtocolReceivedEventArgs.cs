using System;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Contains the data specific to the (Standard)ProtcolReceived event of the IStandardDriver.
    /// </summary>
    public class ProtocolReceivedEventArgs : EventArgs
    {
        private byte[] data;
        /// <summary>
        /// Creates an instance of the ProtocolReceivedEventArgs class
        /// </summary>
        public ProtocolReceivedEventArgs(byte[] data)
        {
            // The array is held as given, without copying.
            this.data = data;
        }

        /// <summary>
        /// Get the intepreted raw data from the protocol
        /// </summary>
        public byte[] Data
        {
            get { return this.data; }
        }
    }
}
