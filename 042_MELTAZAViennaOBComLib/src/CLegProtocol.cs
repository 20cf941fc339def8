/*
 * Frames the line protocol used on a device channel. Outgoing commands get an 8-bit checksum
 * appended. Incoming bytes run through a step machine that collects a 10h-delimited frame starting
 * with a hex-digit character. Before each send, bytes 1 and 2 of the request decide whether the
 * reply arrives as a fixed-length block without CR LF. Commands other than q, ESC and those
 * fixed-length ones are followed by two 2q sends to leave dump loop mode. A completed frame goes
 * either to a thread blocked in SendSync, signalled through syncEvent, or to the parent channel as
 * a StandardProtocolEvent.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;


using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
	public class CLegProtocol : Protocol
	{
	#region declarations
	public const string CLEGPROTOCOLNAME = "CLEGPROTOCOL";
	private const int MAX_PROT_SIZE_DEVICE_SEARCH = 50;
	private const int MAX_PROT_SIZE_CONNECTED = 10240;
	/// <summary>
	/// The receive buffer is resized to this 10240-byte limit at the start of every frame in step
	/// 1.
	/// </summary>
	private const int PROT_BUFFER_SIZE   = MAX_PROT_SIZE_CONNECTED;
	// sync
	public AutoResetEvent syncEvent = new AutoResetEvent(false);
	#endregion declarations
	#region constructors
	public CLegProtocol()
	{
		Name = CLEGPROTOCOLNAME;

		maxProtSizeDeviceSearch = MAX_PROT_SIZE_DEVICE_SEARCH;
		maxProtSizeConnected    = MAX_PROT_SIZE_CONNECTED;

		match = new ByteMatchProtocolItem();
		match.SetMatchBytes(new byte[]{10});

		len = new IntegerProtocolItem(); 
		len.BufferSize = 1;
		cmd = new IntegerProtocolItem(); 
		cmd.BufferSize = 1;
		
		buffer = new BufferProtocolItem();

		validator = new CheckSum8ValidatorProtocolItem(); 
		validator.BufferSize = 1;

		lenOut = new IntegerProtocolItem();
		lenOut.BufferSize = 1;
		cmdOut = new IntegerProtocolItem();
		cmdOut.BufferSize = 1;
		cmdOut = null; // will not be usued
		bufferOut = new BufferProtocolItem();

		validatorOut = new CheckSum8ValidatorProtocolItem();
		validator.BufferSize = 1;

		maxProtocolSize = MAX_PROT_SIZE_DEVICE_SEARCH;

		// resetList must run after all items are created, because it registers these exact
		// instances in ItemsIn and ItemsOut.
		resetList();
	}
	#endregion constructors
	#region overrides

	public override void ResetReceiving()
	{
		base.ResetReceiving();

		// Returning to step 0 discards any partial frame, so the next frame must begin with a
		// fresh 10h delimiter.
		iStep = 0;
	}

	public override StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
	{
		if (!Enabled) return StreamControl.NoAction;

		bool repeat = true;

		while (repeat)
		{
			repeat = false;

			switch (iStep)
			{
				// waiting to receive byte 10h (limiter)
				case 0: 
					if (match.Receive(data) == ProtocolControl.Finished) {iStep++;}
					return StreamControl.NoAction;

				// receive protocol command 
				case 1: 
					// The first frame byte must be an ASCII hex digit, 0-9 or uppercase A-F. For
					// example, 0x41 ('A') starts a frame, while 0x61 ('a') returns the machine to
					// step 0 without re-checking that byte as a delimiter.
					if(((0x30 <= data) && (data <= 0x39)) ||
						((0x41 <= data) && (data <= 0x46)))
					{
						buffer.BufferSize = PROT_BUFFER_SIZE;

						buffer.Receive(data);

						iStep++;

						return StreamControl.FrameStart;
					}
					else
						iStep = 0;

					break;

				// receive protocol data
				case 2: 
					buffer.Receive(data);
					// Replies to b+, eb and ew requests carry no CR LF. Once the buffer holds
					// expectedLength bytes (2 after eb00ff, 7 otherwise), the frame completes and
					// the flag is cleared for the next frame.
					if(acceptWithoutCRLF && expectedLength>0 && buffer.Length==expectedLength)
					{
						acceptWithoutCRLF = false;
						repeat = true;
						iStep = 5;
					}
					else
					{
						if (data == 13)	{iStep++;}             
						return StreamControl.NoAction;
					}
					break;

				// receive crlf
				case 3:                 
					buffer.Receive(data);
					// Any byte other than 10h is stored and keeps the machine in step 3.
					if(data == 10)
					{
						iStep++;
					}
					return StreamControl.NoAction;

				// validate received protocol
				case 4:
					// A CR LF ends the frame only if the next byte is 13h. Any other byte is
					// stored and reception resumes in step 2, treating the CR LF as data.
					if(data == 13) // new protocol start
					{
						// delete last received 13h so we do not loose this byte
						buffer.TruncateBuffer(0, buffer.Length-2);
						iStep++;
					}
				else
				{
					buffer.Receive(data);
					iStep = 2;
				}
					break;
			}

			// protocol completed
			if(iStep == 5)
			{
				iStep = 0;

				StandardProtocolEvent ev = new StandardProtocolEvent(Parent, this, buffer, (int)iCmd);
				++ProtocolCount;

				// consumer requested protocol -> notify by sync event
				if(syncCmdRequested == true)
				{					
					// The whole frame, including its first byte, goes to the waiting SendSync
					// caller without being compared with syncCmd.
					byte[] d = GetDataFromStream(ev.Data);
					char cmd     = Convert.ToChar(d[0]);
						syncCmdReply = d;
						syncCmdRequested = false;                    
						syncEvent.Set();
				}
				else // event driven message
				{
					Parent.ProtocolReceived(ev);
				}

				return StreamControl.FrameOk;

			}//protocol completed

		}//while

		return StreamControl.NoAction;
	}

	/// <summary>
	/// Copies the payload into a new stream, feeds each copied byte into the outgoing 8-bit
	/// checksum validator, appends validatorOut.Width checksum bytes and passes the result to the
	/// base Send.
	/// </summary>
	private void Send(int iCmd, MemoryStream data)
	{
		MemoryStream str = new MemoryStream();
		BinaryWriter wr = new BinaryWriter(str);
		long startPos = str.Position;
		str.Write(data.GetBuffer(), 0, (int)data.Length);
		wr.Flush();

		// append checksum over the written bytes
		byte[] sendbytes = str.GetBuffer();
		for(int i = (int)startPos; i < str.Length; i++)
		{
			validatorOut.Listen(sendbytes[i]);
		}
		validatorOut.Post();
		str.Write(validatorOut.Bytes, 0, validatorOut.Width);

		base.Send(str, null);
		str.Close();
	}

	public override void Send(MemoryStream stream, object info)
	{
		// Bytes 1 and 2 are read before any length check, so the stream's buffer needs at least
		// three bytes. An eb request also reads bytes 3 to 6.
		byte[] sendbytes = stream.GetBuffer();
		if((sendbytes[1] == 'b' && sendbytes[2] == '+') ||
			(sendbytes[1] == 'e' && sendbytes[2] == 'b') ||
			(sendbytes[1] == 'e' && sendbytes[2] == 'w'))
		{
			if(sendbytes[1] =='e' && sendbytes[2] == 'b' && sendbytes[3] == '0'
				&& sendbytes[4]=='0' && sendbytes[5]=='f' && sendbytes[6] == 'f')
			{
				expectedLength = 2;
			}
			else
			{
				expectedLength = 7;
			}
			acceptWithoutCRLF = true;
		}
		else
		{
			acceptWithoutCRLF = false;
			expectedLength = 0;
		}

		Send(0, stream);
		// The two stop commands go through SendStopDump, so they do not run this reply-format
		// classification again.
		if(sendbytes[1] != 'q' && sendbytes[1] != 0x1B && acceptWithoutCRLF == false)
		{
			// stop dump loop mode
			SendStopDump();	
			SendStopDump();	
		}
		// The caller's stream is closed here and cannot be reused after Send returns.
		stream.Close();
	}

	public override void Send(string data, object info)
	{
		MemoryStream str = new MemoryStream();
		BinaryWriter wr = new BinaryWriter(str);
		// ISO-8859-1 maps each character to one byte, so the index checks below see the characters
		// as written; for example, "2q" puts 'q' at index 1.
		wr.Write(Encoding.GetEncoding("iso-8859-1").GetBytes(data));
		byte[] sendbytes = str.GetBuffer();
		if((sendbytes[1] == 'b' && sendbytes[2] == '+') ||
			(sendbytes[1] == 'e' && sendbytes[2] == 'b') ||
			(sendbytes[1] == 'e' && sendbytes[2] == 'w'))
		{
			if(sendbytes[1] =='e' && sendbytes[2] == 'b' && sendbytes[3] == '0'
				&& sendbytes[4]=='0' && sendbytes[5]=='f' && sendbytes[6] == 'f')
			{
				expectedLength = 2;
			}
			else
			{
				expectedLength = 7;
			}
			acceptWithoutCRLF = true;
		}
		else
		{
			acceptWithoutCRLF = false;
			expectedLength = 0;
		}
		Send(0, str);

		if(sendbytes[1] != 'q' && sendbytes[1] != 0x1B && acceptWithoutCRLF == false)
		{
			// stop dump loop mode
			SendStopDump();
			SendStopDump();	
		}
		str.Close();
	}

	private void SendStopDump()
	{
		string sendbreak = "2q";
		MemoryStream str = new MemoryStream();
		BinaryWriter wr = new BinaryWriter(str);
		wr.Write(Encoding.GetEncoding("iso-8859-1").GetBytes(sendbreak));
		Send(0, str);
	}

	public byte[] SendSync(MemoryStream data, uint timeout)
	{
		// prepare data
		byte[] sendbytes = data.GetBuffer();
		if((sendbytes[1] == 'b' && sendbytes[2] == '+') ||
			(sendbytes[1] == 'e' && sendbytes[2] == 'b') ||
			(sendbytes[1] == 'e' && sendbytes[2] == 'w'))
		{
			if(sendbytes[1] =='e' && sendbytes[2] == 'b' && sendbytes[3] == '0'
				&& sendbytes[4]=='0' && sendbytes[5]=='f' && sendbytes[6] == 'f')
			{
				expectedLength = 2;
			}
			else
			{
				expectedLength = 7;
			}
			acceptWithoutCRLF = true;
		}
		else
		{
			acceptWithoutCRLF = false;
			expectedLength = 0;
		}

		// The wait is armed before sending, so a reply that arrives at once is the sync reply.
		syncCmd = Convert.ToChar(sendbytes[1]);
		// Byte 1 of the request becomes the awaited character, which derived protocols compare
		// with the first byte of each completed frame.
		syncCmdRequested = true;
		syncCmdReply = null;

		syncEvent.Reset();

		Send(0, data);

		if(sendbytes[1] != 'q' && sendbytes[1] != 0x1B && acceptWithoutCRLF == false)
		{
			// stop dump loop mode
			Send("2q", null);
			Send("2q", null);	
		}

		// On timeout the flag is cleared, so a late reply is delivered to the parent instead, and
		// null is returned.
		if(!syncEvent.WaitOne((int)timeout, true))
		{
			syncCmdRequested = false;
			return null;
		}

		return syncCmdReply;
	}

	protected override void OnSend(MemoryStream data, object info)
	{
		base.OnSend(data, info);
	}

	/// <summary>
	/// The item order defines the frame layout. Inbound it is delimiter, length, command, data and
	/// checksum; outbound it is length, data and checksum, with no command item.
	/// </summary>
	protected void resetList()
	{
		// protocol format
		ItemsIn.Clear();
		ItemsIn.Add(match);
		ItemsIn.Add(len);
		ItemsIn.Add(cmd);
		ItemsIn.Add(buffer);
		ItemsIn.Add(validator);

		ItemsOut.Clear();
		ItemsOut.Add(lenOut);
		ItemsOut.Add(bufferOut);
		ItemsOut.Add(validatorOut);
	}
	#endregion overrides

	#region operations

	/// <summary>
	/// Rewinds the stream, returns all of its bytes in a new array and leaves the stream positioned
	/// at its end.
	/// </summary>
	protected byte[] GetDataFromStream(System.IO.MemoryStream ms)
	{
		System.IO.BinaryReader br = new System.IO.BinaryReader(ms);
		byte[] data = new byte[ms.Length];

		br.BaseStream.Position = 0;
		data = br.ReadBytes((int)ms.Length);
		return data;
	}
	#endregion operations

	#region protected fields

	/// <summary>
	/// These fields hide the base members of the same names with the concrete item types set in the
	/// constructors.
	/// </summary>
	new protected ByteMatchProtocolItem match;

	new protected BufferProtocolItem buffer;

	new protected IntegerProtocolItem len;

	new protected IntegerProtocolItem cmd;
	
	new protected DataValidatorProtocolItem validator;

	new protected BufferProtocolItem bufferOut;

	new protected IntegerProtocolItem lenOut;  

	new protected IntegerProtocolItem cmdOut;

	new protected DataValidatorProtocolItem validatorOut;

	protected int iStep;
	protected int ProtocolCount;

	protected int iCmd;
	
	// sync variables
	protected char syncCmd;
	protected bool syncCmdRequested = false;
	protected byte[] syncCmdReply = null;
	protected bool acceptWithoutCRLF = false;
	/// <summary>
	/// Both are set by every send and read in receive step 2. expectedLength is the reply size in
	/// bytes while acceptWithoutCRLF is true, and 0 otherwise.
	/// </summary>
	protected int expectedLength = 0;
	#endregion protected fields
}
}
