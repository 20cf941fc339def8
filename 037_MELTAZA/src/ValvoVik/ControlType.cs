namespace ValvoVik
{
	/// <summary>
	/// Codes of the windows that an editor hands to the native library with WRalneRex.WndCtrlPass.
	/// The values are EdElbBASE's OB_WNDCTRL_CUST* codes of the customizing tab.
	/// </summary>
	public enum ControlType
	{
		/// <summary>The customizing tab's EMG window (OB_WNDCTRL_CUSTEMG).</summary>
		ctrlEMGWindow = 1,
		/// <summary>The customizing tab's dump start/stop button (OB_WNDCTRL_CUSTEMGONOFF).</summary>
		ctrlDumpButton = 3
	}
}
