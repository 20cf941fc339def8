namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Raised by FrmControlModalDialog when one of its buttons is pressed.
	/// </summary>
	public delegate void DialogButtonPressedEventHandler(object sender, DialogButtonPressedEventArgs e);
}
