using System;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Summary description for ImportBdx.
	/// </summary>
	internal class ImportBdx
	{
		protected	static bool StrEq(string s1, string s2)
		{
			//	use this instead of string.Equals(), because this is MBCS safe
			bool retBool = false;
			// Ordinal, case-insensitive and culture-independent. Two nulls count as equal, but
			// null never equals text.
			if (String.Compare(s1,s2, StringComparison.OrdinalIgnoreCase) == 0)
				retBool = true;
			return retBool;
		}	

		public ImportBdx()
		{
		}
	}
}
