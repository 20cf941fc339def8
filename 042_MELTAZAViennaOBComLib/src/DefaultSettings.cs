/*
 * Collects constant defaults: connection timeout, startup timeout, alive-command interval and
 * maximum command delay for the BT and LWL media, then port, baud rate, connection method and
 * type.
 */
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{
    class DefaultSettings
    {
        /// <summary>
        /// Each BT value is at least its LWL twin, e.g. 7000 against 3000 for the maximum command
        /// delay.
        /// </summary>
        public const int CONN_TO_BT = 2000;
        public const int CONN_TO_BT_STARTUP = 5000;
        public const int INETRVAL_ALIVE_CMD_BT = 1000;
        public const int MAX_CMD_DELAY_BT = 7000;
        public const int CONN_TO_LWL = 1000;
        public const int CONN_TO_LWL_STARTUP = 1000;
        public const int INTERVAL_ALIVE_CMD_LWL = 500;
        public const int MAX_CMD_DELAY_LWL = 3000;
        public const string PORT_NAME = "COM1";
        /// <summary>
        /// The same 9600 that ComPortSettings starts with.
        /// </summary>
        public const int BAUD_RATE = 9600;
        public const ConnectionMethod CONNECTION_METHOD = ConnectionMethod.Usb;
        public const ConnectionType CONNECTION_TYPE = ConnectionType.COM;
       
    }
}
