namespace ValvoVik
{
	/// <summary>
	/// Translation services of an elbow editor. The native library asks for texts by code through
	/// WRalneRex's translation callback, and the selection rows ask for standard program names.
	/// </summary>
	public interface IBeMoTranslation
	{
		/// <summary>
		/// The text of the given code in the editor's current language.
		/// </summary>
		string translate(long lCode);

		/// <summary>
		/// The translated name of standard program 1..9.
		/// </summary>
		string StandardProgramNameGet(int nStdProgNo);
	}
}
