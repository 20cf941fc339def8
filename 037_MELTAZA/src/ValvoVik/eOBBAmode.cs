namespace ValvoVik
{
	/// <summary>
	/// Mode of the Bluetooth adapter port (OBBA) of the native elbow library. The values are the
	/// native mode codes that WRalneRex.OBBA_modeSet passes on and OBBA_modeGet reads back.
	/// </summary>
	public enum eOBBAmode
	{
		/// <summary>No Bluetooth adapter in use: the elbow is reached over a serial port.</summary>
		eObbamOFF = 0,
		/// <summary>The adapter takes commands.</summary>
		eObbamCMD = 1,
		/// <summary>The adapter passes data to and from the elbow.</summary>
		eObbamDATA = 2,
		/// <summary>The adapter connection is being shut down.</summary>
		eObbamShutdown = 3
	}
}
