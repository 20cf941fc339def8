/*
 * Parses hand-dump frames from a byte stream: a 0xFF start byte, a length byte, the rest of the
 * payload, and one checksum byte. The length byte is stored as the first payload byte and counts
 * itself. OnByteReceived advances iStep one byte at a time and feeds the length and payload bytes
 * to the validator. On the fourth step it raises either a data event or a checksum-error event on
 * Parent. The constructor swaps the base class's incoming item list for this class's own items,
 * while the outgoing items and the send path stay those of StandardProtocol.
 */
using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
	class HandDumpProtocol : StandardProtocol
	{
		// ------------------------------------------------------------------------------
		#region constants & enums
		// Definitionen  ------------------------------------
		public const string HANDDUMPPROTOCOLNAME = "HANDDUMPPROTOCOL";

		/// <summary>
		/// Upper bound for the length byte; only values 3 to 20 start a payload.
		/// </summary>
		private const int MAX_PROT_SIZE = 20;
		#endregion
		// ------------------------------------------------------------------------------
		#region private variables
		// Variablen  ---------------------------------------
		private IntegerProtocolItem len;
		private DataValidatorProtocolItem validator;
		private BufferProtocolItem buffer;

		/// <summary>
		/// Counts accepted frames; checksum failures do not increment it.
		/// </summary>
		private int protocolCount = 0;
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
		public HandDumpProtocol() : base()
		{
			Name = HANDDUMPPROTOCOLNAME;

			maxProtSizeDeviceSearch = MAX_PROT_SIZE;
			maxProtSizeConnected = MAX_PROT_SIZE;

			maxProtocolSize = MAX_PROT_SIZE;
			len = new IntegerProtocolItem();
			// LenWidth is the base property, so it sizes the base class's length items, not the
			// len field created just above.
			LenWidth = 1;

			buffer = new BufferProtocolItem();

			validator = new CheckSum8ValidatorProtocolItem();

			// Replaces the ItemsIn list that the base constructor filled with this class's
			// validator, buffer and len; ItemsOut still holds the base class's outgoing items.
			resetList();
		}

		#endregion
		// ------------------------------------------------------------------------------
		#region internal properties
		#endregion
		// ------------------------------------------------------------------------------
		#region public methodes
		// Implementationen  --------------------------------
		public override void ResetReceiving()
		{
			base.ResetReceiving();
			// Sends the next byte back to the 0xFF start search.
			iStep = 0;
		}

		public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
		{
			bool bValidate = true;
			StreamControl rVal = StreamControl.NoAction;
			switch(iStep)
			{
            // Bytes other than 0xFF are dropped before reaching the validator, so noise between
            // frames does not enter the checksum.
            case 0:
                bValidate = false;
                if (data == 0xff)
                {
                    iStep++;
                    rVal = StreamControl.FrameStart;
                }
                else
                    return StreamControl.NoAction;
                break;
			case 1:
                // A length outside 3..20 leaves iStep at 1, so the following byte is tried as the
                // length instead. A length of 5 means the length byte plus four further bytes.
                if ((data > 2) && (data <= MAX_PROT_SIZE))
                {
                    buffer.BufferSize = data;
                    buffer.Receive(data);
                    iStep++;
                }
                break;
			case 2:
                // Collects the rest of the payload until the buffer reaches the size taken from
                // the length byte.
                if (buffer.Receive(data) == ProtocolControl.Finished)
                {
                    iStep++;
                }
                break;
            case 3:
                // The checksum byte itself is not fed to Listen; only length and payload bytes
                // reach the validator.
                bValidate = false;
                if (validator.Receive(data) == ProtocolControl.Finished)
                {
                    iStep++;
                }
                break;
			}

			if(bValidate)
				validator.Listen(data);

			if(iStep == 4)
			{
				iStep = 0;

                // Besides a normal validator match, a frame is accepted when validator.Value is
                // 254 and the buffered bytes add up to 255 modulo 256.
                if (validator.IsValid() || ((validator.Value == 254) &&
                    (RecalcCheckSum(buffer.Bytes, buffer.Length) == 255)))
                {
                    HandDumpProtocolEvent e = new HandDumpProtocolEvent(
                        Parent, this, buffer);

                    Parent.ProtocolReceived(e);
                    protocolCount++;

                    rVal = StreamControl.FrameOk;
                }
                else
                {
                    // A mismatch raises an error event without data; FrameOk is returned in both
                    // branches.
                    CsErrorProtocolEvent e = new CsErrorProtocolEvent(
                        Parent, this, null);
                    Parent.ProtocolReceived(e);

                    rVal = StreamControl.FrameOk;
                }
			}

			return rVal;
		}
		#endregion
		// ------------------------------------------------------------------------------
		#region public properties
		// Properties  --------------------------------------
		#endregion
		// ------------------------------------------------------------------------------
		#region public event handlers
		// Event Handler  -----------------------------------
		#endregion
		// ------------------------------------------------------------------------------
		#region private helper methods
		// interne Hilfsmethoden  ---------------------------

        private void resetList()
        {
            ItemsIn.Clear();
            ItemsIn.Add(validator);
            ItemsIn.Add(buffer);
            ItemsIn.Add(len);
        }

		/// <summary>
		/// Adds the first len bytes and keeps the remainder modulo 256; for example, bytes 0x10,
		/// 0xF0 and 0x05 sum to 261, giving 5.
		/// </summary>
		private int RecalcCheckSum(byte[] data, int len)
		{
			int xx = 0;
			for(int i = 0; i < len; i++)
			{
				xx +=data[i];
			}
			xx = xx%256;
			return xx;
		}

		#endregion
		// ------------------------------------------------------------------------------
	}//endclass HandDumpProtocol
}//endnamespace MELTAZA.Vienna.OBComLib
