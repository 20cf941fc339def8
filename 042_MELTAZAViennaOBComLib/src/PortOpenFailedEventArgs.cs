using System;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Encapsulates port open failure event information
    /// </summary>
    public class PortOpenFailedEventArgs : EventArgs
    {
        private string  portName;

        internal PortOpenFailedEventArgs(string portName)
        {
            this.portName = portName;
        }

        /// <summary>
        /// Get the name of the port that failed to open
        /// </summary>
        public string PortName 
        { 
            get 
            { 
                return portName; 
            } 
        }
    }
}
