using System;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Encapsulates pin status change event information
    /// </summary>
    public class PortPinStatusChangedEventArgs : EventArgs
    {
        private MELTAZA.PETS.OBDeviceRemoting.OBCommPort.OBCommPort.PortStatus1 portStatus;

        public PortPinStatusChangedEventArgs(MELTAZA.PETS.OBDeviceRemoting.OBCommPort.OBCommPort.PortStatus1 portStatus)
        {
            this.portStatus = portStatus;
        }

        /// <summary>
        /// Gets the port status 
        /// </summary>
        public MELTAZA.PETS.OBDeviceRemoting.OBCommPort.OBCommPort.PortStatus1 PortStatus
        {
            get { return portStatus; }
        }
    }
}
