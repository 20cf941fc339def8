namespace MELTAZA.ELNOREN.Forms.Controls
{
	using System;

	/// <summary>
	/// Handles the CountryChanged event of an address control.
	/// </summary>
	public delegate void CountryChangedEventHandler(object sender, CountryChangedEventArgs e);
}
