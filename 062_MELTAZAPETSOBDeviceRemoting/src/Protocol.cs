namespace MELTAZA.PETS.OBDeviceRemoting
{
	using System;
	using System.IO;

	/// <summary>
	/// Parses a byte stream through the itemsIn sequence and sends data through the parent
	/// channel's source.
	/// </summary>
	public class Protocol
	{
		private ProtocolItemCollection itemsIn  = new ProtocolItemCollection();
		private ProtocolItemCollection itemsOut = new ProtocolItemCollection();
		private int iCurrentItem;
		private Channel parent;
		private bool enabled = true;
		private string Name_;


		/// <summary>
		/// Simply a name for this item
		/// </summary>
		public string Name
		{
			get
			{
				return Name_;
			}
			set
			{
				Name_ = value;
			}
		}

		public Channel Parent
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}

		/// <summary>
		/// List, which holds all in protocol items
		/// </summary>
		public ProtocolItemCollection ItemsIn
		{
			get
			{
				return itemsIn;
			}
		}

		/// <summary>
		/// List, which holds all out protocol items.
		/// </summary>
		public ProtocolItemCollection ItemsOut
		{
			get
			{
				return itemsOut;
			}
		}

		/// <summary>
		/// Protocol active or inactive?
		/// </summary>
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled  = value;
			}
		}
		public ProtocolItem CurrentItem
		{
			get
			{
				// Throws if itemsIn is empty.
				return (ProtocolItem)itemsIn[iCurrentItem];
			}
		}

		/// <summary>
		/// Maximum size for a protocol search response.
		/// </summary>
		protected int maxProtSizeDeviceSearch;

		/// <summary>
		/// Maximum size for a protocol connected response.
		/// </summary>
		protected int maxProtSizeConnected;

		/// <summary>
		/// (Constructor).
		/// </summary>
		public Protocol()
		{
		}

		/// <summary>
		/// Maximum size for a protocol search response.
		/// </summary>
		public int MaxProtSizeDeviceSearch
		{
			get
			{
				return maxProtSizeDeviceSearch;
			}
		}

		/// <summary>
		/// Maximum size for a protocol connected response.
		/// </summary>
		public int MaxProtSizeConnected
		{
			get
			{
				return maxProtSizeConnected;
			}
		}

		/// <summary>
		/// Gets or sets the maximum size for all received and transmitted protocols.
		/// </summary>
		public int MaxProtocolSize
		{
			get
			{
				return maxProtocolSize;
			}
			set
			{
				maxProtocolSize = value;
			}
		}
		/// <summary>
		/// Maximum size for all received and transmitted protocols.
		/// </summary>
		protected int maxProtocolSize;

		/// <summary>
		/// Called when we have started this (sub)channel.
		/// </summary>
		public virtual void StartUp()
		{
		}

		public virtual StreamControl OnByteReceived(IVirtualDataSource sender, byte data)
		{
			if (!enabled) return StreamControl.NoAction;

			// Each byte goes to the current item only. On Finished the parser moves to the following
			// item and wraps to the first after the last. With 3 items the order is 0, 1, 2, 0.
			ProtocolControl pc = itemsIn[iCurrentItem].Receive(data);
			switch (pc)
			{
				case ProtocolControl.Finished:
				{
					iCurrentItem++;
					// FrameOk is returned only when the last item in the sequence has finished.
					if (iCurrentItem == itemsIn.Count)
					{
						iCurrentItem = 0;
						return StreamControl.FrameOk;
					}
					break;
				}

				case ProtocolControl.Abort:
				{
					iCurrentItem = 0;
					return StreamControl.Abort;
				}
			}

			// Any position past the first item means a protocol is in progress, so exclusive
			// control of the channel is requested.
			if (iCurrentItem > 0) 
				return StreamControl.FrameStart;
			return StreamControl.NoAction;
		}

		public virtual void OnStatusInfoReceived(object statusInfo)
		{
		}

		public virtual void ResetReceiving()
		{
			foreach (ProtocolItem item in itemsIn)
				item.Reset();
		}

		public virtual void ResetOutgoing()
		{
			foreach (ProtocolItem item in itemsOut)
				item.Reset();
		}

		protected virtual void OnSend(MemoryStream data, object info)
		{
			// GetBuffer returns the whole internal buffer, which can be longer than the data.
			// Length limits how much is sent.
			parent.Source.SendBytes(data.GetBuffer(), (uint)data.Length, info);
			ResetOutgoing();
		}

		public virtual void Send(MemoryStream data, object info) 
		{
			OnSend(data, info);
		}

		/// <summary> 
		/// Transmit raw data, do not change data stream
		/// </summary>
		public virtual void SendRaw(MemoryStream data, object info) 
		{
			parent.Source.SendBytes(data.GetBuffer(), (uint)data.Length, info);
			ResetOutgoing();
		}

		/// <summary>
		/// Sends raw bytes to the remote host.
		/// </summary>
		/// <param name="bytes">The bytes to send.</param>
		public virtual void SendRaw(byte[] bytes, object info) 
		{
			this.parent.Source.SendBytes(bytes, (uint)bytes.Length, info);
			this.ResetOutgoing();
		}


		public void Send(byte[] bytes, object info) 
		{
			// The stream is closed right after Send. Only the byte array from GetBuffer is queued,
			// and it stays usable after Close.
			MemoryStream ms = new MemoryStream();
			ms.Write(bytes, 0, bytes.Length);
			Send(ms, info);
			ms.Close();
		}
		

		public virtual void Send(string data, object info) 
		{
			// ISO-8859-1 maps each char 0 to 255 to one byte. Chars above 255 are replaced.
			Send(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(data), info);
		}
	}
}
