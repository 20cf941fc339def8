namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// The kind of an InterrogatorControl: a check box, or a radio button for an editor that
	/// excludes its siblings.
	/// </summary>
	public enum controlType
	{
		ControlTypeCheckbox,
		ControlTypeRadioButton
	}
}
