using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;


namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// DongleCmd is used as a state machine to track where the driver is in its communication with the Dongle. 
    /// </summary>
    internal class DongleCmd
    {
        public DongleCmdStatus Status;
        public DongleCommand LastCmd;
        public DongleFeedbackBuffer Feedback;
        
        /// <summary>
        /// ProcessingState and the two counters are free step markers for the caller and are all
        /// cleared by Reset.
        /// </summary>
        public int ProcessingState;
        public int TmpCnt1, TmpCnt2;

        public BluetoothDevice SelectedDevice;
        public List<BluetoothDevice> BluetoothDevices;
        public List<string> BluetoothAddrs;
        public int AddressesProcessed;

        public System.Windows.Forms.Timer dongleCmdTimer;
        
        /// <summary>
        /// Handlers attach directly to the Windows Forms timer, so they fire on the UI thread only
        /// while the timer is enabled.
        /// </summary>
        public event EventHandler CmdTimeoutTick
        {
            add{
                dongleCmdTimer.Tick += value;
            }
            remove{
                dongleCmdTimer.Tick -= value;
            }
        }

        // ***** Public implementation *****

        public DongleCmd(DongleCommand lastCmd, DongleCmdStatus status)
        {
            Status = status;
            LastCmd = lastCmd;
            Feedback = new DongleFeedbackBuffer();
            BluetoothDevices = new List<BluetoothDevice>();
            BluetoothAddrs = new List<string>();
            dongleCmdTimer = new Timer();
        }

        public bool CheckCmdEcho()
        {
        // The check for the command echo is the first one, because whenever a command is sent which is not echoed, 
        // the proper processing of the pending feedback is inhibited
            bool echoed = false;
            // The echo is compared word by word with the sent command. The pending feedback is
            // consumed whether or not it matches.
            string[] sa1 = LastCmd.Cmd.Split(' ');
            string[] sa2 = Feedback.Tmp;
            if (CompareFeedbackStrings(sa1, sa2))
            {
                Status = DongleCmdStatus.CmdEchoReceived;
                echoed = true;
            }
            Feedback.Tmp = null;

            return echoed;
        }

        public bool CheckCmdAccepted()
        {
            bool hasBailed = false;
            // When no specific acceptance reply is defined, any feedback without the word SYNTAX
            // counts as accepted. In that case Feedback.Tmp is not cleared and must not be null.
            if (LastCmd.CmdAccepted != ""){
                string[] sa1 = LastCmd.CmdAccepted.Split(' ');
                string[] sa2 = Feedback.Tmp;
                if (CompareFeedbackStrings(sa1, sa2))
                    hasBailed = true;
                Feedback.Tmp = null;
            }
            else{
                 hasBailed = true;
                 foreach(string str in Feedback.Tmp){
                    if (str.IndexOf("SYNTAX") != -1){
                        hasBailed = false;
                        break;
                    }
                }
            }

            if (hasBailed)
                Status = DongleCmdStatus.CmdAccepted;
            else
                Status = DongleCmdStatus.SyntaxError;

            return hasBailed;
        }

        public bool CheckFeedback(string expectedFeedback)
        {
            expectedFeedback = expectedFeedback.Trim();
            string[] sa2 = expectedFeedback.Split(' ');
            return CompareFeedbackStrings(Feedback.Tmp, sa2);
        }

        public bool CheckFeedback()
        {
            // Trims nothing, unlike the overloads that take a string, so extra spaces in
            // ExpectedFb create empty words that must match exactly.
            string[] sa2 = LastCmd.ExpectedFb.Split(' ');
            return CompareFeedbackStrings(Feedback.Tmp, sa2);
        }

        public bool CheckFeedback(string expectedFeedback, int numItems)
        {
            expectedFeedback = expectedFeedback.Trim();
            string[] sa2 = expectedFeedback.Split(' ');
            return CompareFeedbackStrings(Feedback.Tmp, sa2, numItems);
        }

        public bool CheckFeedbackFullString(string expectedStr)
        {
            string full = "";
            // Words are joined without spaces, so the expected string must also be written without
            // spaces.
            foreach(string str in Feedback.Tmp)
            {
                full += str;
            }
            if (full.IndexOf(expectedStr) != -1)    // full string contains the expectedStr...
                return true;
            else 
               return false;
        }

        public void Reset()
        {
            Status = DongleCmdStatus.None;
            Feedback.Tmp = null;
            ProcessingState = 0;
            TmpCnt1 = 0;
            TmpCnt2 = 0;
            ClearCmdTimeout();
        }

        public void SetCmdTimeout(int timeout)
        {
            // Disabling before changing the interval restarts the countdown from the full timeout.
            dongleCmdTimer.Enabled = false;
            dongleCmdTimer.Interval = timeout;
            dongleCmdTimer.Enabled = true;
        }

        public void ClearCmdTimeout()
        {
            dongleCmdTimer.Enabled = false;
        }

        /// <summary>
        /// Clears the results of any earlier inquiry before a new device search.
        /// </summary>
        public void PrepareInquiry()
        {
            SelectedDevice = null;
            BluetoothDevices.Clear();
            BluetoothAddrs.Clear();
            AddressesProcessed = 0;
        }

        // ***** Implementation *****

        private bool CompareFeedbackStrings(string[] s1, string[] s2)
        {
            return CompareFeedbackStrings(s1, s2, 0);
        }

        private bool CompareFeedbackStrings(string[] s1, string[] s2, int numItems)
        {
            bool rv = true;
            // When numItems is 0, both arrays must match completely. Otherwise only the first
            // numItems words are compared, and both arrays need at least that many. Null arrays
            // throw.
            if (numItems == 0)
            {
                if (s1.Length != s2.Length)
                    rv = false;
                else
                    numItems = s1.Length;
            }
            else if (s1.Length < numItems || s2.Length < numItems)
                rv = false;

            if (rv)
            {
                for (int i = 0; i < numItems; i++)
                {
                    if (s1[i] != s2[i])
                    {
                        rv = false;
                        break;
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// An internal usage DongleFeedbackBuffer class. This buffer is used to store the Temporary buffer
        /// where any feedback sent by the dongle for a command that supports feedback. Since the 
        /// dongle has no formal set bounds for the number of feedback bytes received, we must use 
        /// a temporary buffer until all feedback has been received. By nature, the feedback will
        /// always arrive before the following "assertion of echo back for expecting a command". 
        /// This forces us to temporarily store the 
        /// feedback received. Otherwise, after the Temp is set and the next command received
        /// was a command without feedback, then the 
        /// "assertion of echo back for expecting a command" would re-write the buffer before
        /// we were finished with it.
        /// </summary>
        public class DongleFeedbackBuffer{
            string[] tmp;
            /// <summary>
            /// Temp feedback location for a command echo or a feedback.
            /// This is useful because the Dongle returns an echo back
            /// signaling that it's transmit buffer is empty, but expects
            /// the device to return the feedback string. But the driver
            /// must verify that it is not both the echo and the feedback.
            /// So the driver must wait for the next program cycle, until
            /// the next response is received. 
            /// </summary>
            public string[] Tmp { get { return tmp; } set { tmp = value; } }

            /// <summary>
            /// Stores the temporary dongle buffer data
            /// </summary>
            /// <param name="data"></param>
            /// <returns></returns>
            public void StoreTemp(byte[] data)
            {
                tmp = ConvertToStringArr(data);
            }

            private string[] ConvertToStringArr(byte[] data)
            {
                // ISO-8859-1 maps each byte to one character, so no byte is lost. Trimming removes
                // the trailing CR LF before the text is split on spaces.
                string s = System.Text.Encoding.GetEncoding("iso-8859-1").GetString(data);
                s = s.Trim();
                return s.Split(' ');
            }
        }
    }
}
