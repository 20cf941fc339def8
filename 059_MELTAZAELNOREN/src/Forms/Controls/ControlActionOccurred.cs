namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// Raised by an Interrogator when the user changes one of its controls.
	/// </summary>
	public delegate void ControlActionOccurred(object sender, ControlActionOccurredEventArgs e);
}
