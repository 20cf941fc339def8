namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// Raised by a notes control when the user renames an image tab; the handler may change
	/// tabPageText, and the tab takes the text it leaves.
	/// </summary>
	public delegate void OnSetTabPageText(object sender, ref string tabPageText);
}
