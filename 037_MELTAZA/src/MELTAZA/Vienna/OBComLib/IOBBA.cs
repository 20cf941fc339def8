namespace MELTAZA.Vienna.OBComLib
{
	/// <summary>
	/// The port of a Bluetooth adapter (OBBA) as OBBAdriver uses it: the elbow editor sends the
	/// adapter's commands through the native elbow library and hands the adapter's replies back
	/// with OBBAdriver.ForwardDongleFeedback.
	/// </summary>
	public interface IOBBA
	{
		/// <summary>
		/// Sends one adapter command; the port adds CR LF.
		/// </summary>
		bool OBBA_Send2Adapter(string strData);
		/// <summary>
		/// Puts the adapter back into command mode.
		/// </summary>
		bool OBBA_Switch2CmdMode();
		void OBBA_SwitchedMode2CommandMode();
		void OBBA_SwitchedMode2DataMode();
		/// <summary>
		/// Closes the adapter's port.
		/// </summary>
		bool OBBA_StopPortComm();
	}
}
