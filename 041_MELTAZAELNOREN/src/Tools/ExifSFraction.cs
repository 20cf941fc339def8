using System;

namespace MELTAZA.ELNOREN.Tools
	{
	/// <summary>
	/// Class represents the SRational type mentioned in the EXIF rev2. spec.
	/// </summary>
	public class ExifSFraction 
		{
        /// <summary>
        /// the numerator (valué over)
        /// </summary>
        public Int32 Numerator;
        /// <summary>
        /// the denominator (valué under)
        /// </summary>
        public Int32 Denominator;

		/// <summary>
		/// Constructs this object with a numerator and a denominator value.
		/// </summary>
		/// <param name="numerator"></param>
		/// <param name="denominator"></param>
		public ExifSFraction(Int32 numerator, Int32 denominator)
			{
			this.Numerator = numerator;
			this.Denominator = denominator;
			}

		/// <summary>
		/// Constructs this object with a value represented as a byte[8].
		/// </summary>
		/// <param name="data">value as a byte[8] with the high order values, the numerator, 
		/// at position 0 and 1, and the denominator at positions 4 and 5.</param>
		public ExifSFraction(byte[] data)
			{}

		/// <summary>
		/// Constructs this object with a value represented as a byte[8].
		/// </summary>
		/// <param name="data">byte array containing value</param>
		/// <param name="offset">offset location in array containing the value. The numerator is 
		/// located in result[offset] and result[offset+1]. The denominator is located in 
		/// result[offset+4] and result[offset+5].</param>
		public ExifSFraction(byte[] data, int offset)
			{}

		/// <summary>
		/// Returns the SRational as a text string of the form numerator/denominator.
		/// </summary>
		/// <returns>fraction as a text string</returns>
		public override string ToString() 
			{
			string returnString = String.Empty;
			Int32 numerator = this.Numerator;
			// A zero denominator is treated as 1, so 5/0 prints as "5" instead of failing.
			Int32 denominator = (this.Denominator == 0) ? 1 : this.Denominator;

			// Moves the sign to the numerator so that the denominator is positive, which
			// GreatestCommonDivisor expects. Example: 3/-6 becomes -3/6, then -1/2.
			if (denominator < 0) // put - sign in numerator
				{
				numerator *= -1;
				denominator *= -1;
				}
			// The fraction is reduced before printing. Example: 10/4 prints as "5/2".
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
		private static void Reduce(ref Int32 numerator, ref Int32 denominator) 
			{
			// With a zero numerator the subtraction loop would never end (0 != d forever), so
			// reduction is skipped.
			if (numerator != 0)  // GCD algorithm fails with numerator = 0
				{
				Int32 num = GreatestCommonDivisor(numerator,denominator);
				numerator = numerator /num;
				denominator = denominator / num;
				}
			}
		private static Int32 GreatestCommonDivisor(Int32 num1, Int32 num2) 
			{ 
			// Only num1 is made positive; num2 is relied on being positive, which ToString
			// ensures. Negating int.MinValue overflows and stays negative.
			if (num1 < 0)
				{
				num1 = -num1;
				}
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
