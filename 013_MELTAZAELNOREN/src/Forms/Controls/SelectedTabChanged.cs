namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// Raised by OBHeaderStrip after a tab has become the selected one.
	/// </summary>
	public delegate void SelectedTabChanged(object sender, string tabName);
}
