namespace MELTAZA.ELNOREN.Forms.Controls
{
	using System;

	/// <summary>
	/// Handles the ValueChanged event of an address control, raised when the user edits a value.
	/// </summary>
	public delegate void OnValueChanged(object sender, EventArgs e);
}
