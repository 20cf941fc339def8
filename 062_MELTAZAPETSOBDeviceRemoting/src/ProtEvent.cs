namespace MELTAZA.PETS.OBDeviceRemoting
{
	using System;
	using System.IO;

	public delegate void ChannelDel_OnProtocolReceived(object sender, ProtocolEvent ev);
	public delegate void SpecialDumpProtocolEventHandler(object sender, ProtocolEvent e);

	/// <summary>
	/// Dispose closes the attached stream, so handlers must copy the data before the event is
	/// disposed.
	/// </summary>
	public class ProtocolEvent : IDisposable
	{

		private Protocol protocol;
		private MemoryStream data;
		private Channel channel;

		/// <summary>
		/// (Constructor).
		/// </summary>
		public ProtocolEvent(Channel channel, Protocol protocol, BufferProtocolItem buffer)
		{
			this.protocol = protocol;
			if (buffer != null)
				data = buffer.ReleaseBuffer();
			this.channel = channel;
		}

		/// <summary>
		/// (Constructor).
		/// </summary>
		public ProtocolEvent(Channel channel, Protocol protocol, MemoryStream buffer)
		{
			this.protocol = protocol;
			if (buffer != null)
				data = buffer;
			this.channel = channel;
		}

		/// <summary>
		/// Empty (Constructor).
		/// </summary>
		public ProtocolEvent()
		{
		}

		/// <summary>
		/// The channel that sent the protocol control event.
		/// </summary>
		public Channel Channel
		{
			get
			{
				return channel;
			}
		}

		/// <summary>
		/// The data that was attached to the event.
		/// </summary>
		public MemoryStream Data
		{
			get
			{
				return data;
			}
		}

		/// <summary>
		/// The protocol that sent the protocol event.
		/// </summary>
		public Protocol Protocol
		{
			get
			{
				return protocol;
			}
		}
		public void Dispose()
		{
			if (data != null)
			{
				data.Close();
				data = null;
			}
		}
	}
}
