/*
 * Frames outgoing data as a length byte, payload and checksum, and parses incoming frames of the
 * same layout byte by byte. OnByteReceived steps through length, payload and checksum and feeds
 * the length and payload bytes to the validator. It then raises an error event, or hands the
 * payload to Parent as a standard or dump event. SendSync and SendSyncRaw build request and reply
 * on top of this: they record the expected reply command and set syncCmdRequested. The receive
 * path then stores the matching reply and signals syncEvent instead of raising an event. The
 * length value counts payload plus checksum width, which both internalSend and the receive path
 * rely on.
 */
using System;
using System.Collections;
using MELTAZA.PETS.OBDeviceRemoting;
using System.IO;
using System.Threading;

namespace MELTAZA.Vienna.OBComLib
{
	public class StandardProtocol : Protocol
	{
		// ------------------------------------------------------------------------------
		#region constants & enums
		// Definitionen  ------------------------------------
		public const  string VIENNAPROTOCOLNAME = "OBViennaStandardProtocol";

		public const int MAX_PROT_SIZE_DEVICE_SEARCH = 32;
		public const int MAX_PROT_SIZE_CONNECTED = 254;

		#endregion
		// ------------------------------------------------------------------------------
		#region private variables
		// Variablen  ---------------------------------------
		ArrayList dataList = new ArrayList();
		/// <summary>
		/// True by default, which keeps 'd' frames as standard events.
		/// </summary>
		bool dumpDirectReceive = true;
		private IntegerProtocolItem len;
		private DataValidatorProtocolItem validator;
		private BufferProtocolItem buffer;

		private IntegerProtocolItem lenOut;
		private BufferProtocolItem bufferOut;
		private DataValidatorProtocolItem validatorOut;

		/// <summary>
		/// Step 0 reads the length, 1 the payload and 2 the checksum; reaching ItemsIn.Count (3)
		/// marks a complete frame.
		/// </summary>
		protected int iStep = 0;
		private int protocolCount = 0;
		private int iCmd = 0;
		/// <summary>
		/// Command character expected as the first reply byte for SendSync; SendSyncRaw also sets
		/// it, but syncRaw makes the receive path ignore it.
		/// </summary>
		private char syncCmd;
		private bool syncRaw;
		/// <summary>
		/// While true, every valid frame is checked against the pending synchronous request and
		/// none reaches Parent.
		/// </summary>
		private bool syncCmdRequested = false;
		private byte[] syncCmdReply;
		#endregion

		// ------------------------------------------------------------------------------
		#region public variables
		// Properties  --------------------------------------
		public AutoResetEvent syncEvent = new AutoResetEvent(false);
		#endregion

		// ------------------------------------------------------------------------------
		#region public properties
		#endregion

		// ------------------------------------------------------------------------------
		#region constructors & destructors
		// Konstruktor  -------------------------------------
		public StandardProtocol() : base()
		{
			Name = VIENNAPROTOCOLNAME;

			maxProtSizeDeviceSearch = MAX_PROT_SIZE_DEVICE_SEARCH;
			maxProtSizeConnected = MAX_PROT_SIZE_CONNECTED;

			len = new IntegerProtocolItem();
			lenOut = new IntegerProtocolItem();

			// Set after both length items exist, since the setter sizes len and lenOut together.
			LenWidth = 1;

			buffer = new BufferProtocolItem();
			bufferOut = new BufferProtocolItem();

			// Starts at the device-search limit, so length bytes above 32 are rejected until
			// MaxProtocolSize is raised.
			MaxProtocolSize = maxProtSizeDeviceSearch;
			validator = new CheckSum8ValidatorProtocolItem();
			validatorOut = new CheckSum8ValidatorProtocolItem();

			// ItemsIn holds three items, which the iStep == ItemsIn.Count test depends on.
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
		public DataValidatorProtocolItem ValidatorIn
		{
			get{return validator;}
		}

		public BufferProtocolItem BufferIn
		{
			get{return buffer;}
		}

		public IntegerProtocolItem LenIn
		{
			get{return len;}
		}

		public DataValidatorProtocolItem ValidatorOut
		{
			get{return validatorOut;}
		}

		public BufferProtocolItem BufferOut
		{
			get{return bufferOut;}
		}

		public IntegerProtocolItem LenOut
		{
			get{return lenOut;}
		}


		/// <summary>
		/// Reading gives 0 when len is null; writing resizes both the incoming and outgoing length
		/// items.
		/// </summary>
		public int LenWidth
		{
			get
			{
				if(len != null)
					return len.BufferSize;
				return 0;
			}
			set
			{
				if(len != null)
					len.BufferSize = value;
				if(lenOut != null)
					lenOut.BufferSize = value;
			}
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
			get{return this.dumpDirectReceive;}
			set{this.dumpDirectReceive = value;}
		}

		public override void ResetReceiving()
		{
			base.ResetReceiving();
			iStep = 0;
		}

		public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
		{
			// A disabled protocol ignores bytes without touching its parse state.
			if(!base.Enabled) return StreamControl.NoAction;
			bool bValidate = true;
			StreamControl rVal = StreamControl.NoAction;

			switch(iStep)
			{
                case 0:
                    // Only 2..MaxProtocolSize can start a frame; other bytes are dropped before
                    // reaching the validator. A length of 3 gives a two-byte payload, since buffer
                    // gets length minus 1, followed by the checksum.
                    if ((data > 1) && (data <= base.MaxProtocolSize))
                    {
                        if (len.Receive(data) == ProtocolControl.Finished)
                        {
                            buffer.BufferSize = len.Value - 1;
                            iStep++;

                            rVal = StreamControl.FrameStart;
                        }
                    }
                    else
                        return StreamControl.NoAction;
                    break;
                case 1:
                    if (buffer.Receive(data) == ProtocolControl.Finished)
                    {
                        iStep++;
                    }
                    break;
                case 2:
                    bValidate = false;
                    // The received checksum is not fed to Listen, so the check covers the length
                    // and payload bytes.
                    if (validator.Receive(data) == ProtocolControl.Finished)
                    {
                        iStep++;
                    }
                    break;
			
			}
			if(bValidate)
				validator.Listen(data);

			if(iStep == ItemsIn.Count)
			{
				iStep = 0;

                // A bad checksum raises an error event with no data and returns Abort rather than
                // FrameOk.
                if (!validator.IsValid())
                {
                    CsErrorProtocolEvent e = new CsErrorProtocolEvent(
                        Parent, this, null);
                    Parent.ProtocolReceived(e);

                    rVal = StreamControl.Abort;
                }
                else
                {
                    StandardProtocolEvent e;
                    // A frame counts as dump data only if its first payload byte is 'd', more
                    // bytes follow, and DumpDirectReceive is off.
                    if ((buffer.Bytes[0] == 'd') && !dumpDirectReceive && buffer.Length > 1)
                    {
                        StdDumpProtocolEvent dump = new StdDumpProtocolEvent(
                            Parent, this, buffer, iCmd);
                        e = dump;
                    }
                    else
                    {
                        e = new StandardProtocolEvent(
                            Parent, this, buffer, iCmd);
                    }
                    protocolCount++;

                    // During a synchronous request, a frame whose first byte differs from the
                    // expected command is dropped; it is neither stored nor passed to Parent. In
                    // raw mode the first valid frame is taken.
                    if(syncCmdRequested)
                    {
                        byte[] reply = GetDataFromStream(e.Data);

                        char c = Convert.ToChar(reply[0]);
                        if(syncRaw || (c == syncCmd))
                        {
                            syncCmdReply = reply;
                            syncCmdRequested = false;
                            syncRaw = false;
                            // Flags are cleared before Set, so the waiting caller sees the request
                            // as finished.
                            syncEvent.Set();
                        }
                    }
                    else if(e is StdDumpProtocolEvent)
                    {
                        Parent.DumpProtocolReceived(e);
                    }
                    else
                        Parent.ProtocolReceived(e);

                    rVal = StreamControl.FrameOk;
                }
            }

			return rVal;
		}

		private void internalSend(MemoryStream data)
		{
			MemoryStream lData = new MemoryStream();
			BinaryWriter sr = new BinaryWriter(lData);

			long offset = lData.Position;				
					
			// Example with a one-byte checksum: a payload 'v','1' gives length 2 + 1 = 3 and is
			// sent as 03, 'v', '1', checksum.
			int length = (int)data.Length;
			length += this.validator.Width;
			
			lenOut.Value = length;
			lData.Write(lenOut.Bytes, 0, lenOut.BufferSize);
			// GetBuffer is read from index 0 up to Length, so the caller's stream position does
			// not matter.
			lData.Write(data.GetBuffer(), 0, (int)data.Length);
			sr.Flush();

			byte[] buff = lData.GetBuffer();
			// The checksum covers the length bytes and the payload, matching what the receive path
			// feeds to Listen.
			for(int i=(int)offset; i<lData.Length; i++)
				validatorOut.Listen(buff[i]);
			validatorOut.Post();

			lData.Write(validatorOut.Bytes, 0, validatorOut.Width);
			base.Send(lData, null);

			lData.Close();
		}

		/// <summary>
		/// Every normal Send is framed; only SendRaw bypasses framing.
		/// </summary>
		public override void Send(MemoryStream data, object info)
		{
			internalSend(data);
		}

		public override void SendRaw(MemoryStream data, object info)
		{
            base.Send(data, null);
		}

		public byte[] SendSync(MemoryStream data, uint timeout)
		{
			// The stream must hold at least one byte; its first byte becomes the command the reply
			// has to start with.
			byte[] bytes =  GetDataFromStream(data);

			syncCmd = Convert.ToChar(bytes[0]);
			syncRaw = false;
            syncCmdReply = null;
			// Armed before sending, so a reply that arrives during internalSend is already
			// matched.
			syncCmdRequested = true;
			internalSend(data);
			// On timeout the request is disarmed and null is returned, so a late reply goes to
			// Parent as a normal event.
			bool rVal = syncEvent.WaitOne((int)timeout, true);
			if(rVal == false)
			{
				syncCmdRequested = false;
				return null;
			}
			else
				return syncCmdReply;
		}

		public byte[] SendSyncRaw(MemoryStream data, uint timeout)
		{
			byte[] bytes =  GetDataFromStream(data);
			syncCmd = Convert.ToChar(bytes[0]);
			syncRaw = true;
            syncCmdReply = null;
			syncCmdRequested = true;
			((OBBinStreamController)Parent.Source).OnSendBytes(bytes, (uint)data.Length, null);
			// The bytes went straight to the source without length or checksum, and syncRaw makes
			// the next valid frame the reply whatever its first byte.
			bool rVal = syncEvent.WaitOne((int)timeout, true);
			if(rVal == false)
			{
				syncCmdRequested = false;
				return null;
			}
			else
				return syncCmdReply;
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
            ItemsIn.Add(validator);
            ItemsIn.Add(buffer);
            ItemsIn.Add(len);

            ItemsOut.Clear();
            ItemsOut.Add(validatorOut);
            ItemsOut.Add(bufferOut);
            ItemsOut.Add(lenOut);
        }

		/// <summary>
		/// Rewinds the stream and reads all of it, leaving the position at the end.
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

	}//endclass StandardProtocol
}//endnamespace MELTAZA.Vienna.OBComLib
