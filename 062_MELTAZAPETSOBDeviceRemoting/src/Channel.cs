using System;
using System.Collections;
using MELTAZA.PETS.OBDeviceRemoting;
using MELTAZA.Vienna.OBComLib.Common;
using System.Windows.Forms;

namespace MELTAZA.PETS.OBDeviceRemoting
{
	/// <summary>
	/// Feeds bytes from one data source through its protocols, then queues the results. A Windows
	/// Forms timer drains those queues so that handlers run on the UI thread.
	/// </summary>
	public class Channel
	{
		private ProtocolCollection protocols = new ProtocolCollection();
		public event SpecialDumpProtocolEventHandler SpecialDumpProtocolEvent
		{
			add
			{
				// Only one handler can be attached at a time. Later additions are ignored until
				// that handler is removed.
				if (eventHandlerCnt == 0)
				{
					SpecialDumpProtocolDelegate += value;
					eventHandlerCnt++;
				}
			}
			remove
			{
				// Removing any handler lowers the count, even one that was never attached, which
				// can allow a new handler to be added.
				if (eventHandlerCnt > 0)
				{
					SpecialDumpProtocolDelegate -= value;
					eventHandlerCnt--;
				}
			}
		}
		public event ChannelDel_OnProtocolReceived OnProtocolReceived;
		public event Del_OnChannelException OnChannelException;
		public event Del_OnChannelStatusChange OnStatusChange;
		public event Del_OnChannelAccepted OnChannelAccepted;

		private int eventHandlerCnt = 0;
		private const int MAX_DUMP_QUEUE_CNT = 500;
		private SpecialDumpProtocolEventHandler SpecialDumpProtocolDelegate = null;

		private IVirtualDataSource source;
		System.Windows.Forms.Timer queueListener = new System.Windows.Forms.Timer();
		Protocol currentProtocol;
		bool bStoped;
		bool bStopping;
		bool bStarted;
		public int UnusedBytes
		{
			get
			{
				return iUnusedBytes;
			}
		}

		Queue syncedreceivedProtocols;
		Queue syncedStatusChange;
		Queue syncedException;
		Queue syncedDumpProtocols;
		bool bAccepted;
		private object _tag;
		private bool bSourceClosed;
		private int iUnusedBytes;
		private int ProtocolCount;
		int BufferSize_;
		
		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				_tag = value;
			}
		}
		public bool Stopped
		{
			get
			{
				return bStoped;
			}
		}

		public bool Started
		{
			get
			{
				return bStarted;
			}
		}

		public bool Accepted
		{
			get
			{
				return bAccepted;
			}
			set
			{
				bAccepted = value;
				// The event fires only when the value is set to true, and it fires each time true
				// is set, even if the channel was already accepted.
				if (bAccepted && OnChannelAccepted != null)
				{
					OnChannelAccepted(this);
				}
			}
		}
		public int BufferSize
		{
			get
			{
				return BufferSize_;
			}
			set
			{
				BufferSize_ = value;
			}
		}

		public ProtocolCollection Protocols
		{
			get
			{
				return protocols;
			}
		}
		public IVirtualDataSource Source
		{
			get 
			{
				return source;
			}
			set
			{
				// The old source is unhooked only from byte events. Its status, exception and info
				// handlers stay attached.
				if(value != source)
				{
					if(source != null) source.OnBytesReceived -= new Del_OnBytesReceived(source_OnBytesReceived);
				}

				source = value;

				// Assigning null throws here. Assigning the same source again adds a second set of
				// every handler.
				source.OnBytesReceived += new Del_OnBytesReceived(source_OnBytesReceived);
				source.OnStatusInfoReceived += new Del_OnStatusInfoReceived(source_OnStatusInfoReceived);
				source.OnException += new Del_OnException(source_OnException);
				source.OnStatusChange += new Del_OnStatusChange(source_OnStatusChange);
			}
		}


		public Channel()
		{
			Queue receivedProtocols = new Queue();
			protocols.OnItemInserted += new Del_PC_ItemInsertion(protocols_OnItemInserted);
			syncedreceivedProtocols = Queue.Synchronized(receivedProtocols);

			// Interval 1 drains the queues as often as the message loop allows.
			queueListener.Interval = 1;
			queueListener.Tick += new EventHandler(queueListener_Tick);

			syncedException = Queue.Synchronized(new Queue());
			syncedStatusChange = Queue.Synchronized(new Queue());
			syncedDumpProtocols = Queue.Synchronized(new Queue());
		}

		public double QueueListenerInterval
		{
			get
			{
				return queueListener.Interval;
			}
			set
			{
				queueListener.Interval = (int)value;
			}
		}

		public Queue DumpProtocols
		{
			get
			{
				return syncedDumpProtocols;
			}
		}


		public virtual void Start()
		{
			bStoped = false;
			bStopping = false;
			bStarted = true;
			queueListener.Enabled = true;
			// Resetting acceptance before the source starts means a device can only be accepted by
			// data from this run.
			Accepted = false;
			source.Start();
		}

		public virtual void Stop()
		{
			
			// Stop turns into a no-op only after WaitTillStopped has finished. Until then a
			// repeated Stop calls source.Stop again.
			if(bStoped) return;
			bStarted = false;
			bStopping = true;
			source.Stop();
		}
		public void WaitTillStopped()
		{
			if(bStopping)
			{
				StdLogFile.LogFile.Log("wts " + source.Name);
				source.WaitTillStopped();
				bStoped = true;
				bStopping = false;
			}
		}

		public void CleanUp()
		{
			if(queueListener != null)
			{
				queueListener.Stop();
				queueListener.Dispose();
				queueListener = null;

				// Stop is called after the timer is gone, so any events still queued are cleared
				// rather than delivered.
				Stop();

				if(syncedDumpProtocols != null) syncedDumpProtocols.Clear();
				if(syncedreceivedProtocols != null) syncedreceivedProtocols.Clear();
				if(syncedStatusChange != null) syncedStatusChange.Clear();
				if(syncedException != null) syncedException.Clear();
				if(protocols != null) protocols.Clear();
			}
		}
			
		public void ProtocolReceived(ProtocolEvent ev)
		{
			syncedreceivedProtocols.Enqueue(ev);
			// The protocol is reset after enqueuing the event, so it can start receiving the next
			// message right away.
			ev.Protocol.ResetReceiving();
		}
		public void DumpProtocolReceived(ProtocolEvent ev)
		{
			dumpDataReceived = true;
			if(SpecialDumpProtocolDelegate != null)
			{
				SpecialDumpProtocolDelegate(this, ev);
			}
			else 
			{
				// If no special handler is attached, the queue is emptied once it exceeds 500
				// entries, which drops the oldest dumps instead of growing without limit.
				if(syncedDumpProtocols.Count > MAX_DUMP_QUEUE_CNT)
				{
					syncedDumpProtocols.Clear();
				}
				syncedDumpProtocols.Enqueue(ev);
			}
			ev.Protocol.ResetReceiving();
		}


		public void StatusInfoReceived(ProtocolEvent ev)
		{
			syncedreceivedProtocols.Enqueue(ev);
		}


		void source_OnBytesReceived(IVirtualDataSource sender, byte[] newbytes, uint uiSize)
		{
			try
			{
				lock(this)  // Assume that only one thread is in this section.
				{
					byte[] bytes = newbytes;
					// A null byte array signals a protocol timeout. The buffered data is scanned
					// again starting one byte after the point where the abandoned protocol had
					// locked on.
					if ( newbytes == null )	// We have a protocol timeout
					{
						lastPosition = acquirePosition + 1;

						// If we have a partially acquired current protocol, then reset it and set it to null.
						if (currentProtocol != null)
						{
							currentProtocol.ResetReceiving();
						}
						currentProtocol = null;

						// Assign the buffered data to our current data buffer
						bytes = (byte[])dataList.ToArray(typeof(byte));
						uiSize = (uint)dataList.Count;
					}
					else       //don't want to buffer data if this already is a timeout
					{
						// With BufferSize > 0, received bytes are kept in dataList, trimmed to the
						// last BufferSize bytes. Positions are shifted by the number of bytes
						// removed. For example, with a size of 100 and 120 bytes held, 20 are
						// dropped and lastPosition moves back 20, but not below 0.
						if (BufferSize > 0)
						{
							for (int iCtr = 0; iCtr < uiSize; iCtr++)
							{
								dataList.Add(bytes[iCtr]);
							}
							if (dataList.Count > BufferSize)
							{
								lastPosition -= dataList.Count - BufferSize;
								dataList.RemoveRange(0, dataList.Count - BufferSize);
								if (lastPosition < 0)
								{
									lastPosition = 0;
								}
							}
							bytes = (byte[])dataList.ToArray(typeof(byte));
							uiSize = (uint)dataList.Count;
						}
						else
						{
							// Without buffering, only the new bytes are scanned, starting from the
							// beginning.
							lastPosition = 0;
						}

						if (currentProtocol == null)
							lastPosition = 0;
					}


				
					int j = 0;
					while (lastPosition < uiSize)
					{
						//--look for a protocol to acquire-------------------
						//--or the ineterested length for the current protocol
						j = lastPosition;
						bool bBreak = false;
						for (; j < uiSize; j++)
						{

							// Try to lock on to a reported type and let if filter a potential protocol
							if (currentProtocol == null)
							{
								foreach (Protocol protocol in protocols)
								{
									StreamControl control = protocol.OnByteReceived(sender, bytes[j]);
									if ( control == StreamControl.FrameStart )
									{
										// The first protocol in collection order that answers
										// FrameStart takes the byte. The source is told a protocol is
										// in progress so it can report a timeout.
										currentProtocol = protocol;	// Potential protocol locked on
										acquirePosition = j;
										source.ProtocolTimeout = true;
										break;
									}
								}
								
								// If no protocol locked on, then move to the next character in the queue.
								if (currentProtocol == null)
								{
									lastPosition++;
								}
							}
							else
							{
								StreamControl control = currentProtocol.OnByteReceived(sender, bytes[j]);
								switch (control)
								{
									case StreamControl.FrameOk:
										if (BufferSize > 0)
										{
											// The completed message and everything before it are
											// removed from the buffer. lastPosition is set to -1
											// so the increment below restarts the scan at 0 of the
											// shortened buffer.
											dataList.RemoveRange(0, j + 1);
											uiSize = (uint) dataList.Count;
											bytes = (byte[])dataList.ToArray(typeof(byte));
											this.lastPosition = -1;
										}
										else
										{
											lastPosition = j;
										}
										bBreak = true;
										source.ProtocolTimeout = false;
										break;
									case StreamControl.Abort:
										// What to do with this extra buffered data
										bBreak = true;
										if (BufferSize > 0)
										{
											// After an abort, the scan moves back to the byte
											// where the protocol locked on. The increment below
											// then moves one past it, so the remaining bytes are
											// offered to all protocols again.
											lastPosition = acquirePosition;
											acquirePosition = -1;
										}
										source.ProtocolTimeout = false;
										break;
								}
						
								// If the protocol is complete or aborted, then reset the protocol in case it is re-used
								if(bBreak)
								{
									currentProtocol.ResetReceiving();
									currentProtocol = null;
									break;
								}

								// If the current protocol is not done yet, then move the next position up
								// to the processed buffer that has not been acted on.
								if (currentProtocol != null)
								{
									lastPosition = j;
								}
							}

						}	// End For Loop

						if (newbytes == null && currentProtocol != null)
						{
							// On a timeout rescan that reached the end without completing, the
							// scan moves back to the lock-on point and the data is offered to the
							// other protocols again instead of waiting.
							if (lastPosition == (uiSize - 1))
							{
								StdLogFile.LogFile.Log("P TO restart");
								lastPosition = acquirePosition;

								if (currentProtocol != null)
								{
									currentProtocol.ResetReceiving();
								}
								currentProtocol = null;

								bytes = (byte[])dataList.ToArray(typeof(byte));
								uiSize = (uint)dataList.Count;
							}
						}
						lastPosition++;
						
						// Cycle back through and look for protocols with our buffered data.

					}   // End While Loop

					// If the end of the Queue is reached, then clear the remaining data.
					if (currentProtocol == null)
					{
						dataList.Clear();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		private void DisplayBuffer(byte[] buf, int startIndex, int cnt, bool crlf)
		{
			// Make sure that cnt does not go past the end of the buffer.
			int x = buf.Length - startIndex - cnt;
			if ( x < 0 )
			{
				cnt = cnt + x;
				if (cnt <= 0) return;
			}

			for(int i = startIndex; i < startIndex + cnt; i++)
			{
			}
		}

		void source_OnStatusInfoReceived(IVirtualDataSource sender, object statusInfo)
		{
			// Status info always goes to the first protocol. With no protocols, this throws.
			Protocol protocol = (Protocol)Protocols[0];

			(protocol).OnStatusInfoReceived(statusInfo);
		}

		void protocols_OnItemInserted(Protocol protocol)
		{
			protocol.Parent = this;
		}

		private void queueListener_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
		}

		private bool queueLocked = false;

		private bool dumpDataReceived = false;

		void source_OnException(IVirtualDataSource source, Exception ex)
		{
			ChannelException ce = new ChannelException();
			ce.SourceException = ex;
			ce.Source = source;
			ce.RaisingChannel = this;
			syncedException.Enqueue(ce);
		}
		void source_OnStatusChange(IVirtualDataSource source, DataSourceStatus status)
		{
			ChannelStatusChange csc = new ChannelStatusChange();
			csc.Source = source;
			csc.RaisingChannel = this;
			csc.SourceStatus = status;
			syncedStatusChange.Enqueue(csc);
		}
		public class ChannelException
		{
			public Exception SourceException;
			public Channel RaisingChannel;
			public IVirtualDataSource Source;
		}
		public class ChannelStatusChange
		{
			public DataSourceStatus SourceStatus;
			public Channel RaisingChannel;
			public IVirtualDataSource Source;
		}

		public void ResetReceive()
		{
			lock(this)
			{
				foreach (Protocol proto in protocols)
				{
					proto.ResetReceiving();
				}
			}
		}
		
		// Reset the instance of the receiving queue and protocol with something being received
		public void ResetReceiveAndProtocol()
		{
			lock(this)
			{
				// Tell all the protocols to reset
				ResetReceive();

				// Reset the current protocol
				currentProtocol = null;
			}
		}

		// Reset the instance of the buffer by clearing it out
		public void ResetBuffer()
		{
			lock(this)
			{
				dataList.Clear();
			}
		}

		// Tells the channel to cycle the protocols and start over with a new buffer
		public void ResetChannel()
		{
			lock(this)
			{
				// Reset the instance of the receiving queue and protocol
				ResetReceive();

				// Reset the instance of the buffer
				ResetBuffer();

				// Reset the current protocol
				currentProtocol = null;
			}
		}
		public void UnlockQueue()
		{
			queueLocked = false;

		}
		private void queueListener_Tick(object sender, System.EventArgs e)
		{
			
			try
			{
				QLTick();
			}
			catch(Exception)
			{
				queueLocked = false;
			}
		}
		private void QLTick()
		{
			// This guard stops a nested tick, for example one raised by a handler that pumps
			// messages, from draining the queues a second time.
			if(queueLocked) return;
			queueLocked = true;

			
			// A null event only signals that dump data is waiting in DumpProtocols.
			if(dumpDataReceived && OnProtocolReceived != null)
			{
				dumpDataReceived = false;
				OnProtocolReceived(this, null);
			}

			// Only the events present at the start are handled, so events enqueued during this
			// pass wait for the next tick.
			int evCnt = syncedreceivedProtocols.Count;
			while(evCnt > 0)
			{
				ProtocolEvent ev = null;
				if(syncedreceivedProtocols.Count >0)
				{
					ev = syncedreceivedProtocols.Dequeue() as ProtocolEvent;
				}
				evCnt--;
				// Without a handler, dequeued events are discarded and not disposed.
				if(ev != null && OnProtocolReceived != null) 
				{
					ProtocolCount++;
					OnProtocolReceived(this, ev);
					ev.Dispose();
				}
			}

			evCnt = syncedException.Count;
			for(;evCnt > 0; evCnt--)
			{
				// Exceptions are dequeued only if a handler is attached. Otherwise they stay
				// queued but are still counted down.
				if(OnChannelException != null)
				{
					OnChannelException(this, this.syncedException.Dequeue() as Channel.ChannelException);
				}
			}
			evCnt = syncedStatusChange.Count;
			while(evCnt > 0)
			{
				Channel.ChannelStatusChange statusE= (Channel.ChannelStatusChange)this.syncedStatusChange.Dequeue();
				evCnt--;
				if(statusE.SourceStatus == DataSourceStatus.Closed) bSourceClosed = true;
				else bSourceClosed = false;
				if(OnStatusChange != null)
				{
					OnStatusChange(this, statusE);
				}
			}
			// The timer stops only when the channel has been stopped and the last status seen was
			// Closed.
			if(bStoped && bSourceClosed)
			{
				queueListener.Enabled = false;
			}
			queueLocked = false;
		}

		private void DisplayData(byte data)
		{
			if(data == '\n') return;
			if(data == '\r')
			{
			}
		}
		private string ConvertData(byte data)
		{
			string c;
			if (data >= 0x20 & data < 0x7F)
				c = Convert.ToString(Convert.ToChar(data));
			else
				c = ".";
			return c;
		}
		
		//normally cut off additional bytes
		ArrayList dataList = new ArrayList();

		private int lastPosition;
		private int acquirePosition;
	}
}
