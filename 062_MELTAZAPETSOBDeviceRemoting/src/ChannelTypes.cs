namespace MELTAZA.PETS.OBDeviceRemoting
{
	using MELTAZA.Vienna.OBComLib;

	using MELTAZA.Vienna.OBComLib.Common;
	using System.IO;


	/// <summary>
	/// Protocol control enumeration.
	/// </summary>
	public enum ProtocolControl 
	{
		/// <summary>No action to be taken.</summary>
		None, Finished, Abort
	}

	/// <summary>
	/// The Stream Control is used to allow temporary control of data being 
	///	sent and received on the channel.
	/// </summary>
	public enum StreamControl 
	{ 
		/// <summary>No action mode.</summary>
		NoAction, 
		/// <summary>Acquire exclusive control of the channel.</summary>
		FrameStart, 
		/// <summary>Release exclusive control of the channel.</summary>
		Release, 
		/// <summary>Stop parsing and throw away any data in the current buffer.</summary>
		Abort, 
		/// <summary>End of protocol.</summary>
		FrameOk 
	}

	/// <summary>
	/// Events that can be sent to the device remoting client.
	/// </summary>
	public enum DeviceConnectionState 
	{
		/// <summary>Device connected.</summary>
		Connected,

		/// <summary>Device connection timed out.</summary>
		Timeout,

		/// <summary>Wrong device connected to channel.</summary>
		WrongDevice
	}

	/// <summary>
	/// Possible types of matching devices.
	/// </summary>
	public enum MatchMode 
	{ 
		/// <summary>Look for a collection of matches.</summary>
		Match, 
		/// <summary>Look for a single match.</summary>
		Exclusive, 
		/// <summary>Filter for a single port (not inverted, as Exclusive is).</summary>
		Single = 2,
		/// <summary>Filter for all matching ports.</summary>
		Max = 3
	} 

	/// <summary>
	/// How match conditions are combined.
	/// </summary>
	public enum MatchMethod
	{
		Or = 0,
		And = 1,
		/// <summary>Matches port names (OBComModul's filters); tokens combine as with Or.</summary>
		Names = 2
	}

	/// <summary>
	/// Device information used to compare devices.
	/// </summary>
	public enum DeviceInformationCompareMethod
	{
		/// <summary>
		/// Bit flags, so values combine with OR. The two high bits are options and sit apart from
		/// the field checks.
		/// </summary>
		None = 0,
		DeviceID = 1,
		DeviceClassID = 2,
		SerialNumber = 4,
		VendorID = 8,
		HardwareVersionLess = 16,
		HardwareVersionEqual = 32,
		HardwareVersionGreater = 64,
		SoftwareVersionLess = 128,
		SoftwareVersionEqual = 256,
		SoftwareVersionGreater = 512,
		PersistDevice = 16777216,
		VerifyCheck = 33554432
	}

	/// <summary>delegate for exceptions raised by a device remoting channel</summary>
	public delegate void Del_OnChannelException(Channel Channel, Channel.ChannelException ex);
	/// <summary>delegate for events raised by a device remoting channel</summary>
	public delegate void Del_OnChannelStatusChange(Channel Channel, Channel.ChannelStatusChange status);
	/// <summary>delegate for events raised by init method</summary>
	public delegate void InitChannel(ChannelContainer sender, Channel channel);
	/// <summary>delegate for receiving/detecting protocols</summary>
	public delegate void Del_OnChannelAccepted(Channel Channel);
	/// <summary>delegate for receiving connection state</summary>
	public delegate void Del_OnDeviceConnectionState(Channel channel, VirtualDevice device, DeviceConnectionState state);
	/// <summary>delegate for receiving/detecting protocols</summary>
	public delegate void OnChannelContainerDeviceSearch();
	/// <summary>delegate for receiving/detecting protocols</summary>
	public delegate void OnChannelContainerStarted();
	/// <summary>delegate for receiving/detecting protocols</summary>
	public delegate void OnChannelContainerStopped();
	/// <summary>delegate for channels inserted into a channel container</summary>
	public delegate void Del_CC_ItemInsertion(Channel Channel);
	/// <summary>delegate for devices inserted into a device collection</summary>
	public delegate void VirtualDeviceCollection_DeviceInserted(VirtualDevice device);
}
