namespace MELTAZA.ELNOREN.Applications
{
	using System;

	/// <summary>
	/// Summary description for ObObject.
	/// </summary>
	public class ObObject
	{
		public ObObject()
		{}


		/// <summary>
		/// Compares ordinally and ignores case, so "ABC" and "abc" are equal; two nulls also
		/// compare equal, while null against any string is not equal.
		/// </summary>
		protected static bool StrEq(string s1, string s2)
			// returns true, if both strings are the same
		{
			bool rc = false;

			if(String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
			{
				rc=true;
			}

			return rc;
		}


	}
}
