namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// Raised by OBHeaderStrip before another tab becomes the selected one. Setting cancel keeps
	/// the current tab.
	/// </summary>
	public delegate void SelectedTabChanging(object sender, string currentTabName, string newTabName, ref bool cancel);
}
