namespace MELTAZA.PETS.OBDeviceRemoting
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;

	using MELTAZA.Vienna.OBComLib.Common;

	/// <summary>
	/// Delegate called when data has retrieved from a port
	/// </summary>
	public delegate void Del_OnBytesReceived(IVirtualDataSource sender, byte[] bytes, uint uiSize);
	/// <summary>
	/// Delegate is called when status info has retrieved from a port
	/// </summary>
	public delegate void Del_OnStatusInfoReceived(IVirtualDataSource sender, object stausInfo);

	/// <summary>
	/// Base for port adapters. A background thread opens the port, polls it and sends the queued
	/// data. A second life sign thread aborts and restarts that thread when the counter runs out or
	/// a stop is requested.
	/// </summary>
	public abstract class OBBinStreamController : IVirtualDataSource
	{
		// ***********************************
		//  private Member variables		   *
		// ***********************************
		private const int DATASTREAM_TO = 500;
		private object parameter = null;
		private Queue	transmitQueue;
		private int iLifeSignOpenConnectionTime = 10000; // wait time when LifeSignObservation has activated, value is in ms
		private int iLifeSignTime = 1000;				// wait time when LifeSignObservation has activated, value is in ms
		/// <summary>
		/// The main thread reloads this counter. The life sign thread counts it down by
		/// iLifeSignThreadTimeout every tick, and only while lifeSignObservation is set.
		/// </summary>
		private int iLifeSignCounter = 10000;			// always time for open connection [ms], this value counts down
		private int iLifeSignThreadTimeout = 5;			// [ms]
		private Thread	thread;
		private Thread threadLifeSign;
		private bool bRunLifeThread = false;
		private string strName = "OBBinStreamController";// Name of adapter, used for diagnostic purposes
		/// <summary>
		/// The recovery loops sleep 10 ms per step, so the pause is about iBusRecoveryTime * 10 ms.
		/// With 500 that is about 5 s, not 500 ms.
		/// </summary>
		private int iBusRecoveryTime = 500;				// Time the Thread is not active...[ms]
		private bool lifeSignObservation = false;	// Observation activated?
		private bool protocolTimeoutActivated = false;	// for receiving checking
		private System.Threading.Timer tmrDataStreamTO;
		/// <summary>
		/// Set by the timer thread and cleared by the main thread. It is read without a lock.
		/// </summary>
		private bool tmrDataStreamExpired;
		private Del_OnBytesReceived		OnBytesReceived_;
		private Del_OnException			OnException_;
		private Del_OnStatusChange		OnStatusChange_;
		private Del_OnStatusInfoReceived OnStatusInfoReceived_;

		// ***********************************
		//  private inner class				   *
		// ***********************************
		private class TransmitInfo
		{
			public byte[] bytes;
			public uint uiSize;
			public object info;
			public TransmitInfo(byte[] bytes, uint uiSize, object info)
			{
				this.bytes = bytes;
				this.uiSize = uiSize;
				this.info = info;
			}
		};

		// ***********************************
		//  protected abstract Member methods *
		// ***********************************

		/// <summary>
		/// Called by our Controller class when main task receives a Close (interrupt "End main thread")
		/// </summary>
		protected abstract void OnInternalClose();

		/// <summary>
		/// Called by our Controller class when main task receives a "Suspend", means pause the main thread
		/// </summary>
		protected abstract void OnSuspend();

		/// <summary>
		/// Main task has received an "Start" Interrupt. Adapter should (re-)open the port and (re-)initialize itself 
		/// to start.
		/// </summary>
		protected abstract void OnStart();

		/// <summary>
		/// Main task has received an "Stop" interrupt. Adapter should close the port.
		/// </summary>
		protected abstract void OnStop();

		/// <summary>
		/// Main task has received an "Send" interrupt, so send bytes of transmit queue
		/// </summary>
		public abstract void OnSendBytes(byte[] bytes, uint uiSize, object info);

		/// <summary>
		/// Main task has received an "Receive" interrupt, so get bytes of receive queue
		/// Return false when there are no bytes received, so polling will stop and sleep a moment.
		/// </summary>
		protected abstract bool OnReceiveBytes(out byte[] bytes, out uint uiSize);

		/// <summary>
		/// Main task has received an "Receive" interrupt, so get status info of the port
		/// Return false when there is no status info received.
		/// </summary>
		protected abstract bool OnReceiveStatusInfo(out object statusInfo);

		// ***********************************
		// Public properties			       *
		// ***********************************

		/// <summary>
		/// When the "LifeSignObservation" property is True, the main and thread will be started before timeout occurs. The timeout is reset when a device is connected.
		/// timeout in ms, min 100 ms, if 0: class is inactive, and thread will not be started at all 
		/// </summary>
		public int OpenConnectionTimeout
		{
			get 
			{
				return this.iLifeSignOpenConnectionTime; 
			}
			set 
			{
				this.iLifeSignOpenConnectionTime = value; 
			}
		}


		/// <summary> 
		/// When the "LifeSignObservation" property is True, the main and thread will be started before timeout occurs. The timeout is restart when a packet is received.
		/// timeout in ms, min 100 ms, if 0: class is inactive, and thread will not be started at all 
		/// </summary>
		public int PortReactionTimeout
		{
			get 
			{
				return this.iLifeSignTime; 
			}
			set 
			{
				this.iLifeSignTime = value; 
			}
		}

		/// <summary>
		/// Simply a name for diagnostic purposes
		/// OBBinStreamController
		/// </summary>
		public string Name
		{
			get 
			{
				return this.strName; 
			}
			set 
			{
				this.strName = value; 
			}
		}

		/// <summary>
		/// Port reopen timeout in ms
		/// The time the OBBinStreamController main thread will switch off, 
		/// if it is restarted due to timeout (if hotblug occured or [I]lifesign receive packet observation is activated).
		/// timeout in ms, min 100 ms
		/// 500 ms if not set by the constructor function and you are not setting it by this property.
		/// </summary>
		public int BusRecoveryTime
		{
			get 
			{
				return this.iBusRecoveryTime; 
			}
			set 
			{
				this.iBusRecoveryTime = value; 
			}
		}

		/// <summary>
		/// When the "ProtocolTimeout" property is True, the main will receive an Notification if no more bytes commes
		/// or missing end qualifier in received protocol
		/// </summary>
		public bool ProtocolTimeout
		{
			get 
			{
				return this.protocolTimeoutActivated; 
			}
			set 
			{
				lock (this)
				{
					protocolTimeoutActivated = value;
					// Turning the timeout off also stops a pending timer, so an old expiry cannot
					// fire later. Turning it on does not arm the timer; only ProcessData does.
					if (!value)
						tmrDataStreamTO.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// (Constructor).
		/// </summary>
		/// <remarks>
		/// Inherited classes must call this constructor in their first line
		/// </remarks>
		public OBBinStreamController()
		{
			// Synchronized because SendBytes enqueues from caller threads while the main thread
			// dequeues.
			this.transmitQueue = System.Collections.Queue.Synchronized(new Queue()); 
			// Created stopped. ProcessData arms it as a one-shot of DATASTREAM_TO ms after each
			// received chunk.
			tmrDataStreamTO = new System.Threading.Timer(new TimerCallback(tmrDataStreamTO_Tick), null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
		}
		private void tmrDataStreamTO_Tick(object state)
		{
			tmrDataStreamExpired = true;
		}

		// ***********************************
		// Events						     *
		// ***********************************
		
		/// <summary> 
		/// An event that clients can use to be notified whenever a bytes are received from a Port.
		/// </summary>
		public event Del_OnBytesReceived OnBytesReceived
			{
				[MethodImpl(MethodImplOptions.Synchronized)]
				add { OnBytesReceived_ += value; }
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove { OnBytesReceived_ -= value; }
			}

		/// <summary> 
		/// An event that clients can use to be notified whenever there's an exception..
		/// </summary>
		public event Del_OnException OnException
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { OnException_ += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { OnException_ -= value; }
		}

		/// <summary> 
		/// An event that clients can use to be notified whenever the connection status changes.
		/// </summary>
		public event Del_OnStatusChange OnStatusChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { OnStatusChange_ += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { OnStatusChange_ -= value; }
		}

		/// <summary> 
		/// An event that clients can use to be notified whenever status info is received from a Port.
		/// </summary>
		public event Del_OnStatusInfoReceived OnStatusInfoReceived
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { OnStatusInfoReceived_ += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { OnStatusInfoReceived_ -= value; }
		}

		/// <summary>
		/// Parameter for Binary Stream Controller
		/// </summary>
		public object Parameter
		{
			get
			{
				return parameter;
			}
			set
			{
				parameter = value;
			}
		}

		/// <summary>
		/// Send an interrupt to the main thread to pause. The main thread will switch to a inactive state to avoid CPU consumption.
		/// </summary>
		/// <remarks>
		/// The thread must be re-started by calling the "Start" method. You can also call the "Stop" method to completely shut down
		/// the main thread. Call Suspend before Stop, so you can close the port in your "OnInternalClose" method.
		/// </remarks>
		public void Suspend() 
		{
			OnSuspend();
		}
	
	
		// ***********************************
		// private Methods				     *
		// ***********************************
		
		/// <summary> Main thread </summary>
		protected void ThreadFunction() 
		{
			// Outer loop: open the port, poll until an exception, then wait the recovery time and
			// reopen, until Stop clears bRunLifeThread.
			StdLogFile.LogFile.Log("Start T: " + this.Name);
			// wait in loop, Thread Sleeps...
			bool bOpenSuccess = false;
			while (bRunLifeThread)
			{
				try
				{
					// initializations
					lock (this)
					{
						// Loads the longer open-connection budget, so a slow OnStart is not cut
						// short by the shorter reaction time.
						this.iLifeSignCounter = this.iLifeSignOpenConnectionTime;
					}
					if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.Opening);
					this.OnStart();
					// Data queued before the port opened is dropped, so stale requests are not
					// sent to a freshly opened device.
					transmitQueue.Clear();
					bOpenSuccess = true;
					if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.Ready);

					lock (this)
					{
						this.iLifeSignCounter = this.iLifeSignOpenConnectionTime;
					}
					while(bRunLifeThread)
					{
						// 1. check receive
						bool bMessageReceived = false;
						lock (this)
						{
							// Each poll reloads the counter. The life sign thread therefore fires
							// only when one poll, send or callback takes longer than
							// iLifeSignTime.
							this.iLifeSignCounter = this.iLifeSignTime;
						}
						object statusInfo;
						if (OnReceiveStatusInfo(out statusInfo))
						{
							if (OnStatusInfoReceived_ != null) OnStatusInfoReceived_(this, statusInfo);
						}
						byte[] pucArr;
						uint uiArrSize;
						if (OnReceiveBytes(out pucArr, out uiArrSize))
						{
							bMessageReceived = true;
							ProcessData(pucArr, uiArrSize);
						}
						else
						{
							// A timeout is reported only on an idle poll after data has stopped
							// coming, as a null buffer with size 0. The flag is cleared so it is
							// reported once per silence.
							if (tmrDataStreamExpired && protocolTimeoutActivated)
							{
								tmrDataStreamExpired = false;
								if (OnBytesReceived_ != null)
								{
									StdLogFile.LogFile.Log("P TO");
									OnBytesReceived_(this, null, 0);
								}
							}
						}

						// 2. check transmit queue => send byte
						while (transmitQueue.Count > 0)
						{
							bMessageReceived = true;
							Object o = transmitQueue.Dequeue();
							TransmitInfo t = o as TransmitInfo;
							if (t != null)
							{
								this.OnSendBytes(t.bytes, t.uiSize, t.info);
								lock (this)
								{
									this.iLifeSignCounter = this.iLifeSignTime;
								}
							}
						}
						// Sleep if no messages, to avoid CPU consuming
						if (bMessageReceived == false)
						{
							// Only idle passes sleep. Any receive or send loops again at once to
							// drain the port.
							System.Threading.Thread.Sleep(5);
						}

					} // while
				} //  { inner try..
				catch (Exception ex)
				{
					// Reached through an exception thrown by the adapter, or through the
					// ThreadAbortException raised by the life sign thread's Abort. Both close the
					// port first.
					OnInternalClose();
					if (OnException_ != null) OnException_(this, new Exception("Port closed due to exception"));
					if (bRunLifeThread)
					{
						// Lost means the port had opened at least once in this thread. OpenFailed
						// means it never opened.
						if (bOpenSuccess)
						{
							if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.Lost);
						}
						else
						{
							if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.OpenFailed);
						}
					}
					else
						if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.Closed);

					// (Inner) exception occurred, so close foundation and wait for restart
					if (ex.GetType() == typeof(System.Threading.ThreadAbortException))
					{
						StdLogFile.LogFile.Log("End T (1): " + this.Name);
						return;
					}
				}
				try
				{
					if(!bRunLifeThread)
					{
						OnInternalClose();
						if(bOpenSuccess)
							if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.Closed);
						StdLogFile.LogFile.Log("End T (2): " + this.Name);
						return;
					}
					int i;
					// Polls the stop flag every 10 ms so Stop is honoured during the recovery
					// pause. The counter is held at the open budget so the life sign thread does
					// not restart the thread meanwhile.
					for (i = 0; i < iBusRecoveryTime; i++)
					{
						if(!bRunLifeThread)
						{
							if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.Closed);
							StdLogFile.LogFile.Log("End T (3): " + this.Name);
							return;
						}
						System.Threading.Thread.Sleep(10);
						lock (this)
						{
							this.iLifeSignCounter = this.iLifeSignOpenConnectionTime;
						}
					}
				} // { outer try..
				catch (Exception ex)
				{
					if (!bRunLifeThread) // controlled stop requested
					{
						if (OnStatusChange_ != null) OnStatusChange_(this, DataSourceStatus.Closed);
						StdLogFile.LogFile.Log("End T (4): " + this.Name);
						return;
					}
					if (ex.GetType() == typeof(System.Threading.ThreadAbortException))
					{
						// nothing to do here
						StdLogFile.LogFile.Log("End T (5): " + this.Name);
						return;
					}		
				}
			} // while
			if(!bRunLifeThread)
			{
				StdLogFile.LogFile.Log("Error starting Thread: " + this.Name);
			}
			StdLogFile.LogFile.Log("End T (6): " + this.Name);
		}

		/// <summary>
		/// Forwards received bytes to BinaryStreamController and sets the protocol timeout if enabled.
		/// </summary>
		/// <param name="bytes"></param>
		/// <param name="uiSize"></param>
		protected void ProcessData(byte[] bytes, uint uiSize)
		{
			// Any received chunk clears a pending timeout before subscribers run. Re-arming
			// afterwards restarts the 500 ms window from the end of the callback.
			tmrDataStreamExpired = false;
			if (OnBytesReceived_ != null)
				OnBytesReceived_(this, bytes, uiSize);
			if (protocolTimeoutActivated)
				tmrDataStreamTO.Change(DATASTREAM_TO, System.Threading.Timeout.Infinite);
		}

		/// <summary> thread to observe the lifesign counter
		/// name is a little bit miss leading
		/// </summary>
		private void ThreadLifeSign() 
		{
			StdLogFile.LogFile.Log("Start L: " + this.Name);
			while(true)
			{
				// Fires on counter expiry or on a stop request. On a stop it still aborts the main
				// thread, because the loop below also checks bRunLifeThread.
				if (iLifeSignCounter <= 0 || this.bRunLifeThread == false)
				{
					if (thread != null )
					{
						StdLogFile.LogFile.Log("thread " + thread.ThreadState.ToString());
						// The abort is repeated with a 10 s join per try until the main thread
						// reports Aborted or Stopped.
						while (thread.ThreadState != System.Threading.ThreadState.Aborted &&
							   thread.ThreadState != System.Threading.ThreadState.Stopped &&
							   this.bRunLifeThread == true)
						{
							StdLogFile.LogFile.Log("Abort: MainThread " + thread.ThreadState.ToString());
							thread.Abort();
							thread.Join(10 * 1000);
						}
					}
					if(!bRunLifeThread)
					{
						StdLogFile.LogFile.Log("L End: " + this.Name);
						return;
					}
					int i;
					// Waits about iBusRecoveryTime * 10 ms before starting a new main thread, the
					// same pause the main thread uses itself.
					for (i = 0; i < iBusRecoveryTime; i++)
					{
						System.Threading.Thread.Sleep(10);
					}
					StdLogFile.LogFile.Log("Start MainThread: " + this.Name);
					this.mainThreadStart();
				}
				System.Threading.Thread.Sleep(iLifeSignThreadTimeout);
				lock (this)
				{
					if (this.lifeSignObservation)
						this.iLifeSignCounter = (this.iLifeSignCounter - this.iLifeSignThreadTimeout);
				}
			}
		}
		/// <summary>
		/// Start the main thread
		/// </summary>
		private void mainThreadStart() 
		{
			// The new thread starts with the open-connection budget, before it can reload the
			// counter itself.
			this.iLifeSignCounter = this.iLifeSignOpenConnectionTime;
			this.thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadFunction)); 
			this.thread.Priority = System.Threading.ThreadPriority.Highest;
			this.thread.Start();
		}

		/// <summary>
		/// Start the life sign thread
		/// </summary>
		private void lifeThreadStart()
		{
			this.bRunLifeThread = true;
			this.threadLifeSign = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadLifeSign)); 
			this.threadLifeSign.Priority = System.Threading.ThreadPriority.Normal;
			this.threadLifeSign.Start();
		}

		public void Start() 
		{
			// The life thread must exist and bRunLifeThread must be true before the main thread
			// starts. Otherwise ThreadFunction's loop would exit at once.
			this.lifeThreadStart();
			this.mainThreadStart();
		}

		public void Stop() 
		{
			// main thread is only stopped by life sign thread
			bRunLifeThread = false;
		}

		public void WaitTillStopped() 
		{
			if (this.thread != null)
			{
				while (this.thread != null)
				{
					// Joins in 2 ms slices and pumps the message loop. A UI thread can then wait
					// without blocking status callbacks that marshal to it.
					if (this.thread.Join(2))
						break;
					Application.DoEvents();
				}

				try
				{
					// The life sign thread is aborted only if Stop has not been called. After Stop
					// it ends by itself.
					if (threadLifeSign.ThreadState != System.Threading.ThreadState.Aborted &&
						threadLifeSign.ThreadState != System.Threading.ThreadState.Stopped &&
						this.bRunLifeThread == true)
					{
						StdLogFile.LogFile.Log("L abort" + this.Name);
						threadLifeSign.Abort();
						while (!this.threadLifeSign.Join(2))
							Application.DoEvents();

						this.threadLifeSign = null;
						this.thread = null;
					}
				}
				catch (Exception)
				{
					// we can ignore this exception
				}
			}
		}

		/// <summary> 
		/// Abort threads and free ressourcen
		/// </summary>
		public virtual void CleanUp() 
		{
			if (this.transmitQueue != null)
				this.transmitQueue.Clear();
			if (this.thread != null)
			{
				this.thread.Abort();
			}
			this.thread = null;

			if (this.threadLifeSign != null)
			{
				this.threadLifeSign.Abort();
			}
			this.threadLifeSign = null;
		}

		/// <summary>
		/// enable/disable life sign (e.g. no scanner found)
		/// </summary> 
		public bool LifeSignObservation
		{
			get 
			{
				bool retValue;
				lock (this)
				{
					retValue = this.lifeSignObservation;
				}
				return retValue; 
			}
			set 
			{
				lock (this)
				{
					this.lifeSignObservation = value;
				}
			}
		}

		/// <summary>
		/// Send bytes
		/// </summary>
		/// <param name="bytes">data</param>
		/// <param name="uiSize">size of data</param>
		/// <param name="info">parameter</param>
		public void SendBytes(byte[] bytes, uint uiSize, object info)
		{
			// Only queued here. The main thread sends it on its next poll, and nothing is sent
			// while the port is not open.
			this.transmitQueue.Enqueue(new TransmitInfo(bytes, uiSize, info));
		}

		/// <summary>
		/// Clear outgoing queue
		/// </summary>
		public void ClearTransmitQueue()
		{
			transmitQueue.Clear();
		}
	}	
}
