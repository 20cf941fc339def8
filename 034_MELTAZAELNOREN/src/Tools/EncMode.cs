namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// EncMode - whether to serialize data names or numbers
	/// </summary>
	public enum EncMode {
		/// <summary>
		/// Internal mode = write data names - less secure
		/// </summary>
		Internal,

		/// <summary>
		/// External mode = write data numbers - protect data names
		/// </summary>
		External
	};
}
