/*
 * Enumerates the machine's serial ports and keeps a snapshot of them for later queries. The
 * queries cover port names, whether a port without 'Bluetooth' in its name exists, and which port
 * belongs to the Bluetooth adapter. Update fills serInfo and counts the ports whose friendly name
 * carries the adapter text. When the module's port settings ask for Bluetooth, it also picks the
 * first usable adapter port. Update has to run before any member that reads serInfo, because the
 * array is null until then.
 */
using System;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib.Common;
using time = System.Threading.Thread;
using OBCommPort = MELTAZA.PETS.OBDeviceRemoting.OBCommPort;

namespace MELTAZA.Vienna.OBComLib
{
	/// <summary>
	/// Summary description for PortInfo.
	/// </summary>
	public class PortInfo
	{
        // ------------------------------------------------------------------------------
        #region private variables
        // Variablen  ---------------------------------------
        private OBCommPort.SerInfo[] serInfo;
        /// <summary>
        /// Kept from the last Update; its count sizes serInfo and its EmergencyMode flag is copied
        /// out.
        /// </summary>
        private OBCommPort.SerialPortEnum serPortEnum;
        /// <summary>
        /// Null unless the last Update ran with a Bluetooth connection type and found a usable
        /// adapter port.
        /// </summary>
        private OBCommPort.SerInfo bluetoothDonglePort;
        private bool emergencyMode;
        private OBComModul com;
        /// <summary>
        /// Number of ports whose friendly name contains the adapter text, recounted on each Update.
        /// </summary>
        private int numAdapters;
        #endregion
        // ------------------------------------------------------------------------------
        #region constructors & destructors
        // Konstruktor  -------------------------------------
        public PortInfo(OBComModul com)
		{
            // constructor
            this.com = com;
		}
        #endregion
        // ------------------------------------------------------------------------------
        #region public properties
        // Properties  --------------------------------------
        public OBCommPort.SerInfo BluetoothDonglePort
        {
            get { return bluetoothDonglePort; }
        }
        /// <summary>
        /// True exactly when the last Update chose an adapter port.
        /// </summary>
        public bool AutoBluetoothConnectionPossible
        {
            get
            {
                bool retVal;
                if (bluetoothDonglePort != null)
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
                return retVal;
            }
        }

        /// <summary>
        /// True when at least one port's friendly name lacks the text 'Bluetooth'; an empty port
        /// list gives false, and the match is case-sensitive.
        /// </summary>
        public bool AutoUsbLwlConnectionPossible
        {
            get
            {
                bool retVal = false;
                foreach(OBCommPort.SerInfo item in serInfo)
                {
                    if(item.strFriendlyName.IndexOf("Bluetooth") == -1)
                    {
                        retVal = true;
                        break;
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Empty string when no adapter port was chosen; AutoBluetoothPortShortName behaves the
        /// same way.
        /// </summary>
        public string AutoBluetoothPortFriendlyName
        {
            get
            {
                string retVal = "";
                if(bluetoothDonglePort != null)
                {
                    retVal = bluetoothDonglePort.strFriendlyName;
                }
                return retVal;
            }
        }

        public string AutoBluetoothPortShortName
        {
            get
            {
                string retVal = "";
                if(bluetoothDonglePort != null)
                {
                    retVal = bluetoothDonglePort.strPortName;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Both name arrays follow serInfo order, so the same index gives the short and friendly
        /// name of one port.
        /// </summary>
        public string[] AvailablePortsShortNames
        {
            get
            {
                string[] names = new string[serInfo.Length];
                for(int i = 0; i < serInfo.Length; i++)
                {
                    names[i] = serInfo[i].strPortName;
                }
                return names;
            }
        }

        public string[] AvailablePortsFriendlyNames
        {
            get
            {
                string[] names = new string[serInfo.Length];
                for(int i = 0; i < serInfo.Length; i++)
                {
                    names[i] = serInfo[i].strFriendlyName;
                }
                return names;
            }
        }

        public bool EmergencyMode
        {
            get{ return emergencyMode; }
        }

        public int NumAdapters
        {
            get{return numAdapters;}
        }
		#endregion
		// ------------------------------------------------------------------------------
		#region public methodes
        public void Update()
        {
            serPortEnum = new OBCommPort.SerialPortEnum();

            // Replaces the previous snapshot entirely, so a port that disappeared is gone from
            // every property after this call.
            serInfo = new OBCommPort.SerInfo[serPortEnum.Count];

            emergencyMode = serPortEnum.EmergencyMode;
            if(emergencyMode)
                StdLogFile.LogFile.Log("emergency mode = true!!!");

            // Cleared first so an adapter choice from an earlier Update never survives this one.
            bluetoothDonglePort = null;

            numAdapters = 0;
            for(int i = 0; i < serPortEnum.Count; i++)
            {
                serInfo[i] = (OBCommPort.SerInfo)serPortEnum.DeviceInfos[i];
                if(serInfo[i].strFriendlyName.IndexOf("EvvoDor USB Bluetooth Adapter") != -1)
                {
                    numAdapters++;
                }
            }

            for(int i = 0; i < serPortEnum.Count; i++)
            {
                // Because of the bluetoothDonglePort null check, only the first adapter port that
                // passes is taken and later ones are ignored.
                if((com.PortSettings.ConnectionType == ConnectionType.Bluetooth)
                   &&
                    (serInfo[i].strFriendlyName.IndexOf(
                        "EvvoDor USB Bluetooth Adapter") != -1)
                   && (bluetoothDonglePort == null))
                {
                    try
                    {
                        // With a single adapter the port is taken without a test. With several,
                        // each candidate is opened, drained, held for one second and closed. One
                        // that throws is skipped by the empty catch, and the loop tries the next.
                        // Example: adapters on COM4 and COM7, with COM4 failing to open, give
                        // COM7.
                        if(numAdapters > 1)
                        {
                            System.IO.Ports.SerialPort port =
                                new System.IO.Ports.SerialPort(serInfo[i].strPortName);
                            port.Open();
                            port.ReadExisting();
                            time.Sleep(1000);
                            port.Close();
                        }

                        bluetoothDonglePort = serInfo[i];
                    }
                    catch{}
                }
            }
        }

        /// <summary>
        /// Returns true only when a port with exactly this short name exists and its friendly name
        /// contains the adapter text; an unknown name gives false.
        /// </summary>
        public bool IsObBtAdapterPort(string portShortName)
        {
            bool retVal = false;
            foreach(OBCommPort.SerInfo item in serInfo)
            {
                // portShortName is compared with strPortName as a whole name.
                if((item.strPortName == portShortName)
                 &&(item.strFriendlyName.IndexOf("EvvoDor USB Bluetooth Adapter") != -1))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
		#endregion
        // ------------------------------------------------------------------------------
    }
}
