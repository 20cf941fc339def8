namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// The positions in the 4x4 data array that a legacy editor's control takes and gives:
	/// row 0 is the category, row 1 the label, row 2 the group name, row 3 the value.
	/// </summary>
	public enum DataElementPosition
	{
		Category = 0,
		Label = 1,
		GroupName = 2,
		Value = 3
	}
}
