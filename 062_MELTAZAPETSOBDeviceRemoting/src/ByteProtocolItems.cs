using System.IO;
using System.Text;

namespace MELTAZA.PETS.OBDeviceRemoting
{
	/// <summary>
	/// Base element of a byte-level protocol: it consumes one byte per call and reports through
	/// ProtocolControl whether it has finished its part. The base never finishes, so it always
	/// answers None.
	/// </summary>
	public class ProtocolItem
	{
		/// <summary>
		/// Create an instance of ProtocolItem
		/// </summary> 
		public ProtocolItem()
		{
		}
		/// <summary>
		/// Pass a byte of data to be examined by the instance of ProtocolItem
		/// </summary>
		/// <param name="data">A byte of data to process</param>
		/// <returns>ProtocolControl enumeration indicating what to do with result.</returns>
		public virtual ProtocolControl Receive(byte data)
		{
			return  ProtocolControl.None;
		}
		/// <summary>
		/// Resets the instance of the ProtocolItem to its initialized state.
		/// </summary>
		public virtual void Reset()
		{
		}
	}

	/// <summary>
	/// Collects exactly BufferSize bytes, then reports Finished. A size of 0 finishes immediately
	/// without storing anything.
	/// </summary>
	public class BufferProtocolItem : ProtocolItem
	{
		public int BufferSize 
		{
			get 
			{
				return iBufferSize;
			}
			set 
			{
				// Reset the stream to empty
				iBufferSize = value;
				// Changing the size discards anything already collected, so a partly filled buffer
				// is never judged against the new length.
				stream.SetLength(0);
			}
		}

        private int iBufferSize = 1;
        private MemoryStream stream = new MemoryStream();

		public BufferProtocolItem()
		{

		}

		protected virtual void OnBufferComplete()
		{
		}

		// Read only accessor to the MemoryStream that is accumulating data
		public MemoryStream Buffer
		{
			get
			{
				return stream;
			}
		}

		// Read only accessor to the length of the MemoryStream
		public int Length
		{
			get
			{
				return (int)stream.Length;
			}
		}

		// Releases the stream from the BufferProtocolItem.
		public MemoryStream ReleaseBuffer()
		{
			MemoryStream memstream = stream;
			// After this the item holds no stream, and Receive, Length or Bytes will fail until
			// Reset creates a new one.
			stream = null;

			return memstream;
		}

		public void TruncateBuffer(int startIndex, int count)
		{
            MemoryStream memStream;

			// The copy is taken only when the requested range lies inside the collected data;
			// otherwise the item is left with no stream, the same as after ReleaseBuffer.
			if ( stream.Length >= startIndex + count )
			{
				// The new stream wraps the old internal array rather than copying it, so it sees
				// only bytes startIndex to startIndex+count-1.
				memStream = new MemoryStream(stream.GetBuffer(), startIndex, count);
			}
			else
			{
				memStream = null;
			}

			stream = memStream;	
		}

		/// <summary>
		/// Pass a byte of data to be examined by the instance of the BufferProtocolItem
		/// </summary>
		/// <param name="data">A byte of data to process</param>
		/// <returns>ProtocolControl enumeration indicating what to do with result.</returns>
		public override ProtocolControl Receive(byte data)
		{
			if (this.BufferSize == 0)
			{
				return ProtocolControl.Finished;
			}
			stream.WriteByte(data);
			// The length can exceed BufferSize only when BufferSize was lowered below the
			// collected amount. That data is dropped instead of being reported.
			if ( stream.Length >= BufferSize)
			{
				if (stream.Length > BufferSize)
				{
					stream.SetLength(0);
				}
				else 
				{
					// Rewinding lets OnBufferComplete and the caller read the collected bytes from
					// the start.
					stream.Position = 0;	// Sets up the memory stream for use
					OnBufferComplete();
				}
				return ProtocolControl.Finished;
			}
			return ProtocolControl.None;
		}

		public byte[] Bytes
		{
			get
			{
				// GetBuffer returns the whole internal array, which can be longer than Length, so
				// only the first Length bytes are data.
				return stream.GetBuffer();
			}
		}
		public override void Reset()
		{
			if(stream == null)
			{
				stream = new MemoryStream();
			} else 
			{
				stream.SetLength(0);
			}

			base.Reset ();
		}
	}
	/// <summary>
	/// Matches a fixed byte sequence fed one byte at a time and reports Finished when the last byte of
	/// the sequence arrives.
	/// </summary>
	public class ByteMatchProtocolItem : ProtocolItem
	{
		private byte[] matchBytes;
		private int iTruthCount;

		// Accessor for the search bytes
		public byte[] MatchBytes
		{
			get
			{
				return matchBytes;
			}
			set
			{
				matchBytes = value;
			}
		}
		public void SetMatchBytes(byte[] bytes)
		{
			MatchBytes = bytes;
		}
		public void SetMatchBytes(string bytes)
		{
			// In ISO-8859-1 each character maps to the byte of the same value, so a string like
			// "\x02OK" becomes the three bytes 0x02, 0x4F, 0x4B.
			MatchBytes = Encoding.GetEncoding("iso-8859-1").GetBytes(bytes);
		}

		public ByteMatchProtocolItem()
		{
		}

		/// <summary>
		/// Pass a byte of data to be examined by the instance of the ByteMatchProtocolItem
		/// </summary>
		/// <param name="data">A byte of data to process</param>
		/// <returns>ProtocolControl enumeration indicating what to do with result.</returns>
		public override ProtocolControl Receive(byte data)
		{
			// Check if the data is what is expected next in the match bytes
			if (data == matchBytes[iTruthCount])
			{
				iTruthCount++;
				if (iTruthCount == matchBytes.Length)
				{
					iTruthCount = 0;
					return ProtocolControl.Finished;
				}
			}
			else 
			{
				// On a mismatch the match falls back to the longest start of the match bytes that
				// ends with the mismatching byte, so with match "AAB" the input "AAAB" is found.
				int matched = iTruthCount;
				iTruthCount = 0;
				for (int k = matched; k > 0; k--)
				{
					if (matchBytes[k - 1] != data)
					{
						continue;
					}
					int i = 0;
					while (i < k - 1 && matchBytes[i] == matchBytes[matched - k + 1 + i])
					{
						i++;
					}
					if (i == k - 1)
					{
						iTruthCount = k;
						break;
					}
				}
			}

			// If no match completed, then there is no result yet
			return ProtocolControl.None;
		}
		public override void Reset()
		{
			iTruthCount = 0;
			base.Reset ();
		}
	}
}
