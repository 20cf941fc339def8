using System;
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Settings to define how to connect to device
    /// </summary>
    [Serializable]
    public class ComPortSettings
    {
        //***Old setting variables***
        private int baudRate = 9600;
        private string portName = "COM1";

        //***New setting variables***
        private ConnectionMethod connectionMethod;
        private ConnectionType connectionType;
        /// <summary>
        /// Empty by default; the Bluetooth setters do not accept null.
        /// </summary>
        private string bluetoothAddress = "";
        private string bluetoothName = "";
        private string bluetoothAuthPin = "";
        System.IO.Ports.Handshake handshake;

        //***Old setting properties***
        /// <summary>
        /// Get/set the device baud rate
        /// </summary>
        public int BaudRate
        {
            get 
            { 
                return baudRate; 
            } 
            set 
            { 
                baudRate = value; 
            } 
        }

        /// <summary>
        /// Get/set the serial port name (as per "COM1", "COM2", etc.)
        /// </summary>
        public string PortName
        {
            get 
            { 
                return portName; 
            } 
            set 
            { 
                portName = value; 
            }
        }
        
        //***New setting properties***

        /// <summary>
        /// Get/set the ConnectionMethod that defines how to connect to device should the port be valid
        /// </summary>
        public ConnectionMethod ConnectionMethod
        {
            get 
            { 
                return connectionMethod; 
            }
            set 
            { 
                connectionMethod = value; 
            }
        }

        /// <summary>
        /// Get/set the ConnectionType that will define the connection medium (ex. COM, Bluetooth)
        /// </summary>
        public ConnectionType ConnectionType
        {
            get
            {
                return connectionType;
            }
            set
            {
                connectionType = value;
            }
        }

        /// <summary>
        /// Get/set the remote device bluetooth address (ex: 1234a567891b). 
        /// Keep in mind that the address must be lower case
        /// </summary>
        public string BluetoothAddress
        {
            get 
            { 
                return bluetoothAddress; 
            }
            set 
            { 
                // Stored in lower case so address comparisons do not depend on case.
                bluetoothAddress = value.ToLower(); // *** Must be lower case
            }
        }

        /// <summary>
        /// Get/set the remote device bluetooth name (ex: "abc Dongle")
        /// </summary>
        public string BluetoothName
        {
            get
            {
                return bluetoothName;
            }
            set
            {
                bluetoothName = value; 
            }
        }

        /// <summary>
        /// Get/set the remote device bluetooth pin (ex: 123456).  Leave string empty if no pin required.
        /// </summary>
        public string BluetoothAuthPin
        {
            get
            {
                return bluetoothAuthPin;
            }
            set
            {
                // Surrounding whitespace is removed, so a pin made only of spaces becomes empty,
                // which means no pin is required.
                bluetoothAuthPin = value.Trim(); 
            }
        }

        /// <summary>
        /// Get/set the ComPort handshake (should be a SerialPort handshake since setting is passed to ComPort)
        /// </summary>
        public System.IO.Ports.Handshake Handshake
        {
            get
            {
                return handshake; 
            }
            set
            {
                handshake = value; 
            }
        }
    }
}
