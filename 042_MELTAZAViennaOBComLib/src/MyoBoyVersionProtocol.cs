/*
 * Parses two fixed-length frame kinds from the byte stream, neither with a length byte or
 * checksum. A frame starting with 'E' fills a 20-byte buffer, and a frame starting with 0xFF fills
 * a 4-byte buffer; each count includes the start byte. OnByteReceived moves iStep from the start
 * search to collection. Once the buffer is full, it raises a dump event or a standard event on
 * Parent, depending on the frame kind and DumpDirectReceive. Sending is left to the base Protocol;
 * SendRaw and OnSend only forward to it.
 */
using System.Collections;
using MELTAZA.PETS.OBDeviceRemoting;
using System.IO;

namespace MELTAZA.Vienna.OBComLib
{
    public class MyoBoyVersionProtocol : Protocol
    {
        // ------------------------------------------------------------------------------
        #region constants & enums
        // Definitionen  ------------------------------------
        public const string VIENNAPROTOCOLNAME = "MyoBoyProtocol";

        /// <summary>
        /// Limits used while searching for a device and once connected; the constructor starts with
        /// the search limit.
        /// </summary>
        public const int MAX_PROT_SIZE_DEVICE_SEARCH = 32;
        public const int MAX_PROT_SIZE_CONNECTED = 254;

        #endregion
        // ------------------------------------------------------------------------------
        #region private variables
        // Variablen  ---------------------------------------
        ArrayList dataList = new ArrayList();
        /// <summary>
        /// True by default, so 0xFF frames are reported as standard events unless a caller turns
        /// this off.
        /// </summary>
        bool dumpDirectReceive = true;
        private BufferProtocolItem buffer;
        private BufferProtocolItem bufferOut;

        protected int iStep = 0;
        private int protocolCount = 0;
        /// <summary>
        /// Never changed in this class, so every event carries command 0.
        /// </summary>
        private int iCmd = 0;
        /// <summary>
        /// Set at the start byte to remember whether the frame in progress is a 0xFF frame.
        /// </summary>
        private bool dump = false;
        #endregion

        // ------------------------------------------------------------------------------
        #region public variables
        // Properties  --------------------------------------
        #endregion

        // ------------------------------------------------------------------------------
        #region public properties
        #endregion

        // ------------------------------------------------------------------------------
        #region constructors & destructors
        // Konstruktor  -------------------------------------
        public MyoBoyVersionProtocol() : base()
        {
            Name = VIENNAPROTOCOLNAME;

            maxProtSizeDeviceSearch = MAX_PROT_SIZE_DEVICE_SEARCH;
            maxProtSizeConnected = MAX_PROT_SIZE_CONNECTED;

            buffer = new BufferProtocolItem();
            bufferOut = new BufferProtocolItem();

            MaxProtocolSize = maxProtSizeDeviceSearch;
            // Registers buffer as the only incoming item and bufferOut as the only outgoing item.
            resetList();
        }

        #endregion
        // ------------------------------------------------------------------------------
        #region internal properties
        #endregion
        // ------------------------------------------------------------------------------
        #region public methodes

        #endregion
        // ------------------------------------------------------------------------------
        #region public properties
        // Properties  --------------------------------------
        public BufferProtocolItem BufferIn
        {
            get { return buffer; }
        }

        public BufferProtocolItem BufferOut
        {
            get { return bufferOut; }
        }

        #endregion
        // ------------------------------------------------------------------------------
        #region public event handlers
        // Event Handler  -----------------------------------
        #endregion
        // ------------------------------------------------------------------------------
        // public properties, methods
        // ------------------------------------------------------------------------------
        #region public methods
        // Implementationen  --------------------------------
        public bool DumpDirectReceive
        {
            get { return this.dumpDirectReceive; }
            set { this.dumpDirectReceive = value; }
        }

        public override void ResetReceiving()
        {
            base.ResetReceiving();
            // Returns the parser to the start-byte search.
            iStep = 0;
        }

        public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
        {
            StreamControl rVal = StreamControl.NoAction;


            switch (iStep)
            {
                case 0:

                    // The start byte is stored as the first buffer byte, so an 'E' frame is 'E'
                    // plus 19 further bytes.
                    if (data == (byte)'E')
                    {

                        dump = false;
                        buffer.BufferSize = 20;
                        buffer.Receive(data);
                        iStep++;

                        rVal = StreamControl.FrameStart;
                    }
                    else if (data == (byte)0xff)
                    {
                        // A 0xFF frame is four bytes in total: the start byte and three more.
                        dump = true;
                        buffer.BufferSize = 4;
                        buffer.Receive(data);
                        iStep++;

                        rVal = StreamControl.FrameStart;

                    }
                    else
                        return StreamControl.NoAction;
                    break;
                case 1:
                    // Keeps collecting until the size chosen at the start byte is reached; there
                    // is no checksum stage.
                    if (buffer.Receive(data) == ProtocolControl.Finished)
                    {
                        iStep++;
                    }
                    break;

            }


            if (iStep == 2)
            {
                iStep = 0;

                StandardProtocolEvent e;
                // Only 0xFF frames with DumpDirectReceive off become dump events. 'E' frames, and
                // 0xFF frames with DumpDirectReceive on, are reported as standard events.
                if (dump && !dumpDirectReceive)
                {
                    e = new StdDumpProtocolEvent(
                            Parent, this, buffer, iCmd);
                }
                else
                {
                    e = new StandardProtocolEvent(
                            Parent, this, buffer, iCmd);
                }
                protocolCount++;

                // The event's type, not the dump flag, decides which Parent callback receives the
                // frame.
                if (e is StdDumpProtocolEvent)
                    Parent.DumpProtocolReceived(e);
                else
                    Parent.ProtocolReceived(e);

                rVal = StreamControl.FrameOk;
            }

            return rVal;
        }

        /// <summary>
        /// Forwards to the base Send without adding any framing.
        /// </summary>
        public override void SendRaw(MemoryStream data, object info)
        {
            base.Send(data, null);
        }

        protected override void OnSend(MemoryStream data, object info)
        {
            base.OnSend(data, info);
        }

        #endregion
        // ------------------------------------------------------------------------------
        #region private helper methods
        // interne Hilfsmethoden  ---------------------------

        private void resetList()
        {
            ItemsIn.Clear();
            ItemsIn.Add(buffer);

            ItemsOut.Clear();
            ItemsOut.Add(bufferOut);
        }

        /// <summary>
        /// Rewinds the stream and reads its full length, leaving the position at the end rather
        /// than where it was.
        /// </summary>
        private byte[] GetDataFromStream(MemoryStream ms)
        {
            BinaryReader sr = new BinaryReader(ms);
            byte[] ar = new byte[ms.Length];
            sr.BaseStream.Position = 0;
            ar = sr.ReadBytes((int)ms.Length);
            return ar;
        }
        #endregion
        // ------------------------------------------------------------------------------
    }
}
