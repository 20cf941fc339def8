namespace MELTAZA.PETS.OBDeviceRemoting.OBCommPort
{
    using System;
    using System.IO.Ports;
    using System.Text;
    using System.Runtime.InteropServices;
	using System.Collections;

    // Define delagte class
    /// <summary>
    /// Delegate used in <see cref="OBCommBusInitializer"/>
    /// </summary>
    public delegate void ConfigPort( OBCommBusInitializer sender, Channel channel, OBCommPort port, SerInfo info );

    /// <summary>
    /// Serial port info class
    /// </summary>
    public class SerInfo
    {
        /// <summary>
        /// Device path
        /// </summary>
        public string strDevPath;
        /// <summary>
        /// Short port name e.g. COM1
        /// </summary>
        public string strPortName;
        /// <summary>
        /// Friendly name e.g. USB Serial Port (COM4)
        /// </summary>
        public string strFriendlyName;
        /// <summary>
        /// Port description
        /// </summary>
        public string strPortDesc;
        /// <summary>
        /// Port number
        /// </summary>
        public int    uiPortNr;
        /// <summary>
        /// True if USB port, false if COM port
        /// </summary>
        public bool   bUsbDevice;
        /// <summary>
        /// The stand-in that sits at the far end of this "port" (see DeviceLinkStandIn), else null
        /// </summary>
        public IVirtualDataSource StandIn;
    }

    /// <summary>
    /// Class is capable of finding serial ports with/without drivers
    /// </summary>
	public class SerialPortEnum
    {

        // Constructor
        /// <summary>
        /// Standard constructor, enumerates the ports on supported platforms
        /// </summary>
        public SerialPortEnum()
        {
            // On an unsupported platform nothing is enumerated, so DeviceInfos stays empty and
            // Init adds no channels.
            if (CheckPlatform() == true)
            {
                EnumAvailablePorts();
            }

            // The stand-in that the program's setting names is listed as one more port.
            IVirtualDataSource standIn = DeviceLinkStandIn.Device();
            if (standIn != null)
            {
                SerInfo sInfo = new SerInfo();
                sInfo.strPortName = "STANDIN";
                sInfo.strFriendlyName = sInfo.strPortDesc = standIn.Name = "Device stand-in (STANDIN)";
                sInfo.StandIn = standIn;
                serInfoAr.Add(sInfo);
            }
        }
        
        private bool CheckPlatform()
        {

            System.PlatformID id;
            System.Version version;


            OperatingSystem OSInfo = System.Environment.OSVersion;

            id = OSInfo.Platform;
            version = OSInfo.Version;
        
            // NT-family Windows with a major version of 5 or higher, and Unix (Linux), count as
            // supported.
            if( (id == System.PlatformID.Win32NT) && (version.Major >= 5) || id == System.PlatformID.Unix )
            {
                sysOK = true;
            }
            else
            {
                sysOK = false;
            }

            return sysOK;

        }


        private bool sysOK;
        private bool emergencyMode;

        /// <summary>
        /// True if supported windows OS, false otherwise
        /// </summary>
        public bool IsOSsupported
        {
            get 
            {
                return sysOK;
            }
        }

        /// <summary>
        /// Check if found serial ports identified with emergency mode (no details available)
        /// </summary>
        public bool EmergencyMode
        {
            get 
            { 
                return emergencyMode; 
            }
        }


        private bool EnumAvailablePorts()
        {    
    
            // Reset on every enumeration; it is set only when the setup API path yields null.
            emergencyMode = false;

            // try to explore serial ports via setup api 
       
            StringBuilder str = new StringBuilder( "" );

            bool foundValidDevice = false;

            string[] strSerDevAr;


            // Returns null both on lookup failure and when no names were found, so either case
            // switches to the .NET fallback.
            // Unix has no setup API: there the .NET fallback lists the ports (/dev/ttyS0, ...).
            strSerDevAr = Environment.OSVersion.Platform == PlatformID.Unix ? null : DeviceInfo2.EnumerateDevicesFriendlyName( "Ports" );

            if ( strSerDevAr != null)
            {
                
                foreach ( string devStr in strSerDevAr )
                {

                    // check for the COM sub string
                    if ( devStr.IndexOf( "COM" ) != -1 )
                    {
                        SerInfo sInfo = new SerInfo();

                        sInfo.strFriendlyName = devStr;
                        // Splits on the first '(' and the last ')'. For example, "USB Serial Port
                        // (COM4)" gives the description "USB Serial Port " (with a trailing space)
                        // and the port name "COM4".
                        int leftParan = devStr.IndexOf( '(' );
                        int rightParan = devStr.LastIndexOf( ')' );
                        if ( leftParan != -1 && rightParan > leftParan )
                        {
                            sInfo.strPortDesc = devStr.Substring( 0, leftParan );
                            sInfo.strPortName = devStr.Substring( leftParan + 1, rightParan - leftParan - 1 );
                            serInfoAr.Add( sInfo );
                            foundValidDevice = true;
                        }
                    }
                }
            }
            else
            {
                // The fallback has only bare port names, so the friendly name is the name in
                // parentheses and the description equals it, e.g. "(COM3)" for both. EmergencyMode
                // tells callers that no details are available.
                emergencyMode = true;

                // use .Net
                strSerDevAr = SerialPort.GetPortNames();

                if ( strSerDevAr != null)
                {
                    
                    foreach ( string portName in strSerDevAr )
                    {
                        SerInfo sInfo = new SerInfo();

                        sInfo.strFriendlyName = "(" + portName + ")";
                        sInfo.strPortDesc = sInfo.strFriendlyName;
                        sInfo.strPortName = portName;
                        serInfoAr.Add( sInfo );
                        foundValidDevice = true;
                    }
                }
            }

            return foundValidDevice;
        }

		/// <summary>
		/// Holds SerInfo entries in enumeration order; DeviceInfos returns this same list, not a
		/// copy.
		/// </summary>
		private ArrayList serInfoAr = new ArrayList();

		/// <summary>
		/// Get the number of finded ports
		/// </summary>
		public int Count
		{
			get
			{
				return( serInfoAr.Count );
			}
		}

		/// <summary>
		/// Get serial info of finded ports       
		/// </summary>
        public ArrayList DeviceInfos
		{
			get
			{
				return( serInfoAr );
			}
		}
	}

    #region Class DeviceInfo2


    /// <summary>
    ///  Class for access win32 setup api
    /// </summary>
    public class DeviceInfo2
    {
  
        /*
            Constant declaration
        */

        public const int DIGCF_PRESENT = 0x00000002;
        public const int MAX_DEV_LEN = 1000;
        public const int SPDRP_FRIENDLYNAME = 0x0000000C;
        public const int SPDRP_DEVICEDESC = 0x00000000;  //' DeviceDesc (R/W)


        /*
            win32 API declaration
        */
        [DllImport("setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool SetupDiClassGuidsFromNameA(string ClassN, ref Guid guids, uint ClassNameSize, ref uint ReqSize);


        [DllImport("setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern IntPtr SetupDiGetClassDevsA(ref Guid ClassGuid, uint Enumerator, IntPtr hwndParent, uint Flags );


        [DllImport("setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet, uint MemberIndex, SP_DEVINFO_DATA DeviceInfoData);


        [DllImport("setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);


        [DllImport("setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool SetupDiGetDeviceRegistryPropertyA(IntPtr DeviceInfoSet, SP_DEVINFO_DATA DeviceInfoData, uint Property, uint PropertyRegDataType, StringBuilder PropertyBuffer, uint PropertyBufferSize,
        IntPtr RequiredSize);


        
        /// <summary>
        /// Tnavigates the device tree with the setup api, returns merged strings in arrays     
        /// </summary>
        /// <param name="ClassName">Char array with device class e.g. "Ports"</param>
        /// <returns>Array with friendly names or null on error</returns>
        public static string[] EnumerateDevicesFriendlyName(string ClassName)
        {
            uint ReqLength = 0;
            Guid ClassGuid = Guid.Empty;
            // A one-element array, so element 0 can be passed by ref for the sizing call.
            Guid[] ClassesGUIDArray = new Guid[1];
            IntPtr hDevInfoSet;
            SP_DEVINFO_DATA devdata = new DeviceInfo2.SP_DEVINFO_DATA();
			ArrayList friendlyNames = new ArrayList();
            StringBuilder strBuf = new StringBuilder("");



            //function call because we don't know how many guids are associated with this class

            // get size
            bool success = SetupDiClassGuidsFromNameA(ClassName, ref ClassesGUIDArray[0], ReqLength, ref ReqLength);
       
            // The first call passes size 0 only to learn how many GUIDs the class has. Zero means
            // no GUID matches the class name, and the caller then falls back to .NET.
            if (ReqLength == 0) 
            {
                return null;
            }


            // The sizing call normally fails for lack of room. In that case the array is resized
            // to the reported count and the call is repeated.
            if (success == false)
            {
                //resize property array and retrieve guids
                ClassesGUIDArray = new Guid[ReqLength];
                
                //make sure IESysInfoArray  array has enough data to retrieve guids of the class linked to the CLASSNAME argument

                success =  SetupDiClassGuidsFromNameA(ClassName, ref ClassesGUIDArray[0], ReqLength, ref ReqLength);

                if (success == false || ReqLength == 0) 
                {
                    return null;
                }
                
            }

            //acquire Device Information Set handle of all devices that match both the class specified and are present on the machine
            for (uint i = 0; i < ClassesGUIDArray.Length; i++)
            {

                // DIGCF_PRESENT limits the set to devices that are currently present.
                hDevInfoSet = SetupDiGetClassDevsA(ref ClassesGUIDArray[i], 0, IntPtr.Zero, DIGCF_PRESENT);
   
                if ((hDevInfoSet.ToInt64() == -1) && (success == false))
                {
                    return null;
                }

                // Indexes start at 0 for each GUID and run until SetupDiEnumDeviceInfo fails.
                // Every exit from the loop destroys the set.
                uint DevIdx = 0;

                while (true )
                {

                    // SetupDiEnumDeviceInfo requires cbSize to match the native structure size,
                    // which differs between 64-bit and 32-bit processes. It is reset on every pass
                    // before the call.
                    if (Is64Bit() == true)
                    {
                        devdata.cbSize = 32;
                    }
                    else
                    {
                        devdata.cbSize = 28;
                    }

                    //Initialize first member  at structure array
                    devdata.DevInst = 0;
                    devdata.ClassGuid = Guid.Empty;
                    devdata.Reserved = 0;

                    //retrieve next device from DeviceInfoSet (i)
                    success = SetupDiEnumDeviceInfo(hDevInfoSet, DevIdx, devdata);


                    // A failure here is the normal end of the device list.
                    if (success == false)
                    {// If we can't find any more devices, destroy the DeviceInfoSet and exit this procedure
                        
                         
                        SetupDiDestroyDeviceInfoList(hDevInfoSet);


                        break ;
                    }

                  
                    // get friendly name of the device at array position

                    strBuf.Capacity = DeviceInfo2.MAX_DEV_LEN;

                    // Tries the friendly name first and the device description as a fallback. If
                    // both fail, the scan of this GUID stops, but names already found are kept.
                    if (SetupDiGetDeviceRegistryPropertyA(hDevInfoSet, devdata, SPDRP_FRIENDLYNAME, 0, strBuf, MAX_DEV_LEN, IntPtr.Zero) == false)
					{
						
						// friendly name not available, get description
						success = SetupDiGetDeviceRegistryPropertyA(hDevInfoSet, devdata, SPDRP_DEVICEDESC, 0, strBuf, MAX_DEV_LEN, IntPtr.Zero);
						if (success == false) 
							{ // cleanup and exit if function fails
								SetupDiDestroyDeviceInfoList(hDevInfoSet);
							
								break;
							}
					}
                    
                    string deviceName = strBuf.ToString();

                    // Empty names are skipped.
                    if (deviceName != "")
                    {
                        friendlyNames.Add( deviceName );
                    }
                    
                    // next index
                    DevIdx++;
                }

            }

            // An empty result is returned as null, not as an empty array, so callers need only one
            // check.
            if (friendlyNames.Count > 0)
            {
                return (string [])friendlyNames.ToArray(typeof (string) );
            }
            else
            {
                return null;
            }
        }
        
        // ' SetupDiEnumDeviceInfo data constructure
        [
            StructLayout(LayoutKind.Sequential),
        ]
        public class SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid ClassGuid;
            public int DevInst;
			public ulong Reserved;
        }

        
        /// <summary>
        /// Tests the process bitness through the pointer size, not the OS, so a 32-bit process on
        /// 64-bit Windows gets false.
        /// </summary>
        private static bool Is64Bit()
        {
            if (IntPtr.Size == 8) return true;
            return false;
        }


    }

    #endregion


}
