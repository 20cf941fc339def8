namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// The Amp Side.
	/// </summary>
	public enum AmpSide {
		/// <summary>
		/// Zero, so an unset value reads as unknown.
		/// </summary>
		unknown = 0,
		left = 1,
		right = 2
	}
		
}
