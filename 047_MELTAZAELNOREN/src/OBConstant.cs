namespace MELTAZA.ELNOREN
{
	/// <summary>
	/// Summary description for OBConstant.
	/// </summary>
	public class OBConstant
	{
		/// <summary>
		/// Used as a marker for values that are not set, so a real input of 10001 cannot be told
		/// apart from an unset one.
		/// </summary>
		public const int UnsetInt = 10001;
		public const double UnsetDouble = 10001;
		public OBConstant()
		{
		}
	}
}
