namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// How a SelectionHandle draws its border: every style draws a frame with corners rounded by
	/// BorderCornerRadius; Down leaves the top corners square (the handle hangs below another).
	/// </summary>
	public enum OBBorderStyle
	{
		Rounded,
		Down,
		AllSpecificRoundedCorners
	}
}
