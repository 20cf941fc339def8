/*
 * Parses elbow dump frames byte by byte: an 0xff start byte, a length byte, data bytes and an
 * 8-bit checksum byte. A valid frame goes to the parent channel as ElbowDumpProtocolEvent and a
 * bad checksum as CsErrorProtocolEvent, then parsing waits for the next 0xff. Length 19 marks a
 * motion dump, whose checksum leaves out the start byte.
 */
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib.Common;

namespace MELTAZA.Vienna.OBComLib
{ 
    class ElbowDumpProtocolEvent : ProtocolEvent
    {
        public ElbowDumpProtocolEvent(Channel channel, Protocol protocol, BufferProtocolItem buffer)
            : base(channel, protocol, buffer)
        {
        }
    }

    class ElbowDumpProtocol : StandardProtocol
    {
        public const string ELBOWDUMPPROTOCOLNAME = "ELBOWDUMPPROTOCOL";

        /// <summary>
        /// Length bytes above this value are rejected, and exactly this value selects the motion
        /// dump layout.
        /// </summary>
        private const int MAX_PROT_SIZE = 19;

        private IntegerProtocolItem len;
        private DataValidatorProtocolItem validator;
        private BufferProtocolItem buffer;

        private int protocolCount;
        
        private bool motionDump;

        public ElbowDumpProtocol()
        {
            Name = ELBOWDUMPPROTOCOLNAME;

            maxProtSizeDeviceSearch = MAX_PROT_SIZE;
            maxProtSizeConnected = MAX_PROT_SIZE;
            maxProtocolSize = MAX_PROT_SIZE;

            len = new IntegerProtocolItem();
            LenWidth = 1;
            buffer = new BufferProtocolItem();

            validator = new CheckSum8ValidatorProtocolItem();
            resetList();

            
        }
        public override void ResetReceiving()
        {
            base.ResetReceiving();
            // Restarts the parse at step 0, so bytes are ignored until the next 0xff.
            iStep = 0;
        }

        public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
        {
            bool acceptValidatorInProtocol = true;
            StreamControl sc = StreamControl.NoAction;

            switch (iStep)
            {
                case 0:
                    acceptValidatorInProtocol = false;
                    // The start byte is kept out of the validator here; for normal frames it is
                    // added back once the length is known.
                    if (data == 0xff)    // waiting for ENQ
                    {
                        iStep++;
                        sc = StreamControl.FrameStart;
                    }
                    else
                        return StreamControl.NoAction;
                    break;

                case 1:
                    // A length byte outside 3..19 keeps the parser at step 1 and returns
                    // NoAction, so the next byte is read as a length again.
                    if (data > 2 && data <= MAX_PROT_SIZE)
                    {
                        // For example, length 5 gives a buffer size of 3 and feeds 0xff into the
                        // checksum, while length 19 gives 18 and leaves 0xff out.
                        if (data != MAX_PROT_SIZE) {
                            buffer.BufferSize = data - 2;
                            validator.Listen((byte)0xff);
                            motionDump = false;
                        } else {
                            buffer.BufferSize = data - 1;
                            motionDump = true;
                        }
                        
                        // The length byte becomes the first buffer byte and, through Listen below,
                        // part of the checksum.
                        buffer.Receive(data);
                        iStep++;
                    }
                    break;

                case 2:
                    if (buffer.Receive(data) == ProtocolControl.Finished)
                        iStep++;
                    break;

                case 3:
                    // The checksum byte is received by the validator instead of being summed into
                    // the checksum.
                    acceptValidatorInProtocol = false;
                    if (validator.Receive(data) == ProtocolControl.Finished)
                        iStep++;
                    break;
            }

            if (acceptValidatorInProtocol)
                validator.Listen(data);

            if (iStep == 4)
            {
                iStep = 0;
                // Accepts a frame the validator reports valid, or one whose validator Value is
                // 0xfe while the recomputed sum mod 256 is 0xff.
                if (validator.IsValid() || (((IntegerProtocolItem)validator).Value == 0xfe && RecalcCheckSum(buffer.Bytes, buffer.Length) == 0xff))
                {
                    ProtocolEvent e = new ElbowDumpProtocolEvent (Parent, this, buffer);
                    Parent.ProtocolReceived(e);
                    protocolCount++;
                    sc = StreamControl.FrameOk;
                }
                else
                {
                    // Bad frames also return FrameOk, and iStep is already back at 0 for the next
                    // frame.
                    CsErrorProtocolEvent e = new CsErrorProtocolEvent(Parent, this, null);
                    Parent.ProtocolReceived(e);
                    sc = StreamControl.FrameOk;
                }
            }

            return sc;
        }
        private void resetList()
        {
            ItemsIn.Clear();
            ItemsIn.Add(validator);
            ItemsIn.Add(buffer);
            ItemsIn.Add(len);

        }

        // Used to recalculate the checksum for the motion dump, which uses a modified 
        // checksum where motionDumpEnq is also added and the sum ist taken mod 256
        private int RecalcCheckSum(byte[] data, int len){
            // Starts from 0xff to count the start byte for normal frames, and from 0 for motion
            // dumps. For example, normal bytes 5, 0x10 and 0x20 give 255+5+16+32 = 308, and 308 %
            // 256 = 52.
            int sum;
            if (motionDump) {
                sum = 0;
            } else {
                sum = 0xff;
            }
            for (int i = 0; i < len; i++) {
                sum += data[i];
            }
            sum %= 256;
            return sum;
        }

    }
}
