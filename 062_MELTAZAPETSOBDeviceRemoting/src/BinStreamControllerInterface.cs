namespace MELTAZA.PETS.OBDeviceRemoting
{
	using System;

	public delegate void Del_OnException(IVirtualDataSource source, Exception ex);
	public delegate void Del_OnStatusChange(IVirtualDataSource source, DataSourceStatus status);

	/// <summary>
	/// Connection status of a data source.
	/// </summary>
	public enum DataSourceStatus
	{
		/// <summary>
		/// Numeric values are explicit and may be stored or compared, so keep them when adding
		/// members.
		/// </summary>
		Ready = 0,
		Lost = 1,
		Closed = 2,
		Opening = 3,
		OpenFailed = 4,
		Paused = 5
	}

	/// <summary>
	/// Methods to check if a data source is alive.
	/// </summary>
	public enum CheckAliveMethod
	{
		WhenNeeded = 0,
		Continous = 1,
		/// <summary>Received frames count as life signs, as with WhenNeeded.</summary>
		AckFrame = 2
	}

	public interface IVirtualDataSource
	{
		/// <summary> Parameter for Binary Stream Controller </summary>
		object Parameter
		{
			get;
			set;
		}
		/// <summary> name of Controller for diagnostic purposes </summary>
		string	Name
		{
			get;
			set;
		}

		/// <summary> service needed by protocol </summary>
		void Suspend();
		/// <summary> service needed by protocol </summary>
		void Start();
		/// <summary> service needed by protocol </summary>
		void Stop();
		/// <summary> service needed by protocol </summary>
		void CleanUp();
		/// <summary> this function is called after Suspend to wait till thread is STOPPED.
		/// This is useful to avoid race conditions when creating a new port and close the old simultaniously</summary>
		void WaitTillStopped();

		/// <summary> send request like StartToScan </summary>
		void SendBytes(byte[] bytes, uint uiSize, object info);
		/// <summary>
		/// Clear outgoing queue
		/// needed by protocoll to immediately cancel currently sending operations
		/// where only one job is queued
		/// </summary>
		void ClearTransmitQueue();
		/// <summary> activate life sign observation</summary>
		bool LifeSignObservation
		{
			get; 
			set;
		}
		/// <summary> activate protocol timeout observation</summary>
		bool ProtocolTimeout
		{
			get; 
			set;
		}

		/// <summary> 
		/// An event that clients can use to be notified whenever status info is received from device.
		/// </summary>
		event Del_OnStatusInfoReceived OnStatusInfoReceived;

		/// <summary> 
		/// An event that clients can use to be notified whenever at least on byte is received from device.
		/// </summary>
		event Del_OnBytesReceived OnBytesReceived;

		/// <summary> 
		/// An event that clients can use to be notified whenever there's an exception..
		/// </summary>
		event Del_OnException OnException;

		/// <summary> 
		/// An event that clients can use to be notified whenever connection status changes.
		/// </summary>
		event Del_OnStatusChange OnStatusChange;
	}

}
