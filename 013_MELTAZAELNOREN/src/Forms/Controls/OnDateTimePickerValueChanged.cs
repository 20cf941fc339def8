namespace MELTAZA.ELNOREN.Forms.Controls
{
	using System;

	/// <summary>
	/// Raised by OBDateTimePicker when the user changes the date or its check mark.
	/// </summary>
	public delegate void OnDateTimePickerValueChanged(object sender, EventArgs e);
}
