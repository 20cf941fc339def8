namespace MELTAZA.Vienna.ElbSftCommon
{
	/// <summary>
	/// Progress stages of a connection over the Bluetooth adapter (OBBA), shown in the wizard. The
	/// value travels in the high word of a window message's lParam, the port in its low word.
	/// </summary>
	public enum eOBBAinfo
	{
		eOBBAinfoNone = 0,
		eOBBAinfoStatusFeedback,
		eOBBAinfoAdapterDetected,
		eOBBAinfoDataTransferred,
		eOBBAinfoCommandsSent,
		eOBBAinfoFeedbackReceived,
		eOBBAinfoAdapterPowerCycling,
		eOBBAinfoDataPortStarted,
		eOBBAinfoDataPortIsOpen,
		eOBBAinfoRFCOMMcmdModeStarting,
		eOBBAinfoRFCOMMconnecting,
		eOBBAinfoDisconnectedByUser,
		eOBBAinfoUserDecision
	}
}
