namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Defines the behaviors of the serial port pins/lines (DTR and RTS)
    /// </summary>
    public class ComPortLines
    {
        /// <summary>
        /// Both lines start enabled.
        /// </summary>
        private bool rtsEnabled = true;
        private bool dtrEnabled = true;

        /// <summary>
        /// Get/sets the RTS (Request To Send) Enable state for the serial com port of concern
        /// </summary>
        /// <remarks>
        /// RTS is usually used in hardware handshaking wherein if RTS is set high then
        /// the opposite device is good to RECEIVE data.  In other words, set RtsEnabled
        /// true to send data to the device.  The usage of these lines is dependent on the device
        /// the serial port is connected to.  RTS/CTS are often used to pause data transmission between
        /// a device and a PC.
        /// Also note that most Texas Instruments RS-232 evaluation cards require that RTS be
        /// switched from false to true at least once before being able to transmit data.
        /// </remarks>
        public bool RtsEnabled
        {
            get 
            { 
                return rtsEnabled; 
            }
            set 
            { 
                rtsEnabled = value; 
            }
        }

        /// <summary>
        /// Get/set the DTR (Data Terminal Ready) Enable state for the serial com port of concern
        /// </summary>
        /// <remarks>
        /// DTR is most commonly used to put modems in a reset state.  A pulse line from false to true
        /// will put most modems into a receive mode so they can readt data.  DTR may also be used for
        /// device detection.  Also note that most Texas Instruments RS-232 evaluation cards require that
        /// both RTS AND DTR be switched from false to true at least once before the driver card will transmit
        /// data to a device (PC usually).
        /// </remarks>
        public bool DtrEnabled
        {
            get 
            { 
                return dtrEnabled; 
            }
            set 
            { 
                dtrEnabled = value; 
            }
        }
    }
}
