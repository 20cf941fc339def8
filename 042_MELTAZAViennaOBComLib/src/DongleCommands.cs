/*
 * Defines the dongle command set as shared DongleCommand values and adds keyword constants for
 * replies. Each value holds the text sent, whether an echo is needed before acceptance, the
 * acceptance reply, the expected feedback and a timeout.
 */
using System.Collections.Generic;

namespace MELTAZA.Vienna.OBComLib
{
    public static class DongleCommands
    {
        /// <summary>
        /// These two texts appear verbatim inside the Cmd and ExpectedFb templates below, such as
        /// CALL BluetoothAddress and SET BT AUTH * Pin.
        /// </summary>
        public const string AddrPlaceHolder = "BluetoothAddress";
        public const string PinPlaceHolder = "Pin";
        public const string SyntaxError = "SYNTAX ERROR";
        public const string InquiryPartial = "INQUIRY_PARTIAL";
        public const string Inquiry = "INQUIRY";
        public const string Name = "NAME";
        public const string NameError = "NAME ERROR";
        public const string BionicLink = "bionic_link";

        public static DongleCommand NoCmd = new DongleCommand("",false,"","",1000);

        /// <summary>
        /// An empty CmdAccepted means CheckCmdAccepted treats the reply as accepted unless one of
        /// its words contains SYNTAX; 20000 is the longest timeout here.
        /// </summary>
        public static DongleCommand InquiryAddress = new DongleCommand(
            "INQUIRY 5",
            false,
            "",
            "INQUIRY_PARTIAL",
            20000
            );

        public static DongleCommand InquiryCancel = new DongleCommand(
            "IC",
            true,
            "",
            "",
            3000
            );

        public static DongleCommand GetName = new DongleCommand(
            "NAME BluetoothAddress",
            false,
            "",
            "NAME BluetoothAddress",
            10000
            );

        public static DongleCommand List = new DongleCommand(
            "LIST",
            false,
            "",
            "LIST 0",
            1000
            );

        public static DongleCommand Reset = new DongleCommand(
            "RESET",
            false,
            "",
            "READY.",
            2000
            );

        /// <summary>
        /// CALL 0 is the only explicit acceptance reply here, and it is compared word by word
        /// against the space-split dongle reply.
        /// </summary>
        public static DongleCommand CallAddress = new DongleCommand(
            "CALL BluetoothAddress 1101 RFCOMM",
            false,
            "CALL 0",
            "CONNECT 0 RFCOMM 1 BluetoothAddress",
            7500
            );

        public static DongleCommand CloseConnection = new DongleCommand(    
            "CLOSE 0",
            false,
            "",
            "NO CARRIER",
            1000);

        public static DongleCommand AuthentificationOff = new DongleCommand(
            "SET BT AUTH *",
            false,
            "",
            "",
            1000
            );

        public static DongleCommand AuthentificationPin = new DongleCommand(
            "SET BT AUTH * Pin",
            false,
            "",
            "",
            1000
            );

        /// <summary>
        /// Sends empty text yet expects READY., the same feedback as Reset.
        /// </summary>
        public static DongleCommand SwitchToCmdMode = new DongleCommand(
            "",
            false,
            "",
            "READY.",
            1000
            );

        /// <summary>
        /// Like InquiryCancel, this command needs an echo before it counts as accepted.
        /// </summary>
        public static DongleCommand SwitchToDataMode = new DongleCommand(
            "SELECT 0",
            true,
            "",
            "",
            1000
            );
    }
}
