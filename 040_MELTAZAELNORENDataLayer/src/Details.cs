using System;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// The Details class maps closely to the Class-defined Database Tables.
	/// </summary>
	internal class Details
	{
		#region Constructor/Destructor

		public Details()
		{
		}

		#endregion Constructor/Destructor

		/// <summary>
		/// Case-insensitive ordinal comparison. Two nulls count as equal; null and empty do not.
		/// </summary>
		protected static bool StrEq( string s1, string s2 )
		{
			bool isEqual = false;

			if( string.Compare( s1, s2, StringComparison.OrdinalIgnoreCase ) == 0 )
				isEqual = true;

			return isEqual;
		}

		/// <summary>
		/// Cuts the string down to the given maximum length.
		/// </summary>
		/// <param name="checkString"></param>
		/// <param name="maxLength"></param>
		/// <returns></returns>
		protected static string CheckStringLength( string checkString, int maxLength )
		{
			// Cuts from the start, so the trailing characters are dropped. checkString must not be
			// null.
			string outString = checkString;

			if( checkString.Length > maxLength )
			{
				outString = checkString.Substring( 0, maxLength );
			}

			return outString;
		}

	}
}
