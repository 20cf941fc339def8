using System;

namespace MELTAZA.ELNOREN.Tools
	{
	/// <summary>
	/// Represents the UNSIGNED RATIONAL type mentioned in the EXIF rev2. spec.
	/// </summary>
    public class ExifUFraction
    {
        /// <summary>
        /// the numerator (valué over)
        /// </summary>
        public UInt32 Numerator;
        /// <summary>
        /// the denominator (valué under)
        /// </summary>
        public UInt32 Denominator;

		/// <summary>
		/// Constructs the URational type as a numeraton and denominator.
		/// </summary>
		/// <param name="numerator"></param>
		/// <param name="denominator"></param>
		public ExifUFraction(UInt32 numerator, UInt32 denominator)
			{
			this.Numerator = numerator;
			this.Denominator = denominator;
			}
		/// <summary>
		/// Constructs the URational from a byte[8] representation. The first 4 values are the numerator
		/// and the second 4 values are the denominator.
		/// </summary>
		/// <param name="data">value as a byte[8]. 
		/// The high order numerator is value[0] and value[1]. The denominator is located at [4] and [5].</param>
		public ExifUFraction(byte[] data)
			{}

		/// <summary>
		/// Constructs the URational from a byte[8] representation. The first 4 values are the numerator
		/// and the second 4 values are the denominator.
		/// </summary>
		/// <param name="data">byte array containing value</param>
		/// <param name="offset">offset location in array containing the value. 
		/// The numerator is located in result[offset] and result[offset+1]. 
		/// The denominator is located in result[offset+4] and result[offset+5].</param>
		public ExifUFraction(byte[] data, int offset)
			{}

		/// <summary>
		/// Returns the URational as a simplified text string. The text string is of the form
		/// (numerator/denominator).
		/// </summary>
		/// <returns></returns>
		public override string ToString() 
			{
			string returnString = String.Empty;
			uint numerator = this.Numerator;
			// A zero denominator is treated as 1, so 7/0 prints as "7".
			uint denominator = (this.Denominator == 0) ? 1 : this.Denominator;
			// Reduces before printing. Example: 300/100 prints as "3" and 6/4 as "3/2".
			Reduce(ref numerator,ref denominator);
			if (numerator == 0) 
				{
				returnString = System.Convert.ToString(0);
				}
			else 
				{
				if (denominator == 1) 
					{
					returnString = numerator.ToString();
					}
				else 
					{
					returnString = numerator.ToString() + "/" + denominator.ToString();
					}
				}
			return returnString;
			}
		private static void Reduce(ref UInt32 numerator, ref UInt32 denominator) 
			{
			// A zero numerator would make the subtraction loop run forever, so reduction is
			// skipped.
			if (numerator != 0)  // GCD algorithm fails with numerator = 0
				{
				UInt32 num = GreatestCommonDivisor(numerator,denominator);
				numerator = numerator /num;
				denominator = denominator / num;
				}
			}
		private static UInt32 GreatestCommonDivisor(UInt32 num1, UInt32 num2) 
			{ 
			// Euclidean algorithm
			while (num1 != num2) 
				{
				if (num1 > num2) 
					{
					num1 -= num2;
					}
				else 
					{
					num2 -= num1;
					}
				}
			return num1;
			}
		}
	}
