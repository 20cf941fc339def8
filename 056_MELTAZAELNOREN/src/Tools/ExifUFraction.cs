using System;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Represents a Fraction with unsigned fraction values used by Exif
	/// </summary>
	public class ExifUFraction
	{
		/// <summary>
		/// Numerator of the URational value
		/// </summary>
		public uint Numerator;

		/// <summary>
		/// Denominator of the URational value
		/// </summary>
		public uint Denominator;

		/// <summary>
		/// Initializes a new class of type ExifUFraction
		/// </summary>
		/// <param name="numerator">Numerator of the Fraction</param>
		/// <param name="denominator">Denominator of the Fraction</param>
		public ExifUFraction(uint numerator, uint denominator)
		{
			Numerator = numerator;
			Denominator = denominator;
		}
		/// <summary>
		/// Initializes a new class of type ExifUFraction
		/// </summary>
		/// <param name="data">Data of the Urational Exif property</param>
		public ExifUFraction(byte[] data)
		{
		}
		/// <summary>
		/// Initializes a new class of type ExifUFraction
		/// </summary>
		/// <param name="data">Data of the Urational Exif property</param>
		/// <param name="offset">Offset where the Fraction value starts</param>
		public ExifUFraction(byte[] data, int offset)
		{
		}

		/// <summary>
		/// Returns a string representation of the Fraction
		/// </summary>
		/// <returns>string representation of the Fraction, formatted according to
		/// returned value must be in range -2,147,483,648 to 2,147,483,647
		/// </returns>
		public override string ToString()
		{
			string strFraction = string.Empty;
			uint numerator = Numerator;
			// A zero denominator is treated as 1, so 7/0 prints as "7".
			uint denominator = Denominator == 0 ? 1 : Denominator;

			// The fraction is reduced before printing, so 10/4 prints as "5/2" and 8/4 prints as
			// "2".
			Reduce(ref numerator, ref denominator);

			if (numerator == 0)
			{
				strFraction = Convert.ToString(0);
			}
			else if (denominator == 1)
			{
				strFraction = numerator.ToString();
			}
			else
			{
				strFraction = numerator.ToString() + "/"
					+ denominator.ToString();
			}

			return strFraction;
		}


		/// <summary>
		/// Reduce this fraction based on the Greatest Common Divisor
		/// </summary>
		private static void Reduce(ref uint numerator, ref uint denominator)
		{
			// A zero numerator is skipped, because the subtraction loop would never end with a
			// zero argument.
			if (numerator != 0)
			{
				uint commonDivisor = GreatestCommonDivisor(numerator, denominator);
				numerator = (numerator / commonDivisor);
				denominator = (denominator / commonDivisor);
			}
		}

		/// <summary>
		/// Computes the Greatest Common Divisor (GCD) of two given numbers
		/// </summary>
		/// <param name="num1">First number</param>
		/// <param name="num2">Second number</param>
		/// <returns>Greatest Common Divisor of these two values</returns>
		private static uint GreatestCommonDivisor(uint num1, uint num2)
		{
			// Subtraction form of Euclid's method; both values must be non-zero. For 12 and 18:
			// 18-12=6, 12-6=6, result 6.
			while (num1 != num2)
				if (num1 > num2)
					num1 -= num2;
				else
					num2 -= num1;
			return num1;
		}
	}
}
