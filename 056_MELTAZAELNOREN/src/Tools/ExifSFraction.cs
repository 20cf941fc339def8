using System;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Represents a Fraction with signed fraction values used by Exif
	/// </summary>
	public class ExifSFraction
	{
		/// <summary>
		/// Numerator of the SRational value
		/// </summary>
		public int Numerator;

		/// <summary>
		/// Denominator of the SRational value
		/// </summary>
		public int Denominator;

		/// <summary>
		/// Initializes a new class of type ExifSFraction
		/// </summary>
		/// <param name="numerator">Numerator of the Fraction</param>
		/// <param name="denominator">Denominator of the Fraction</param>
		public ExifSFraction(int numerator, int denominator)
		{
			Numerator = numerator;
			Denominator = denominator;
		}
		/// <summary>
		/// Initializes a new class of type ExifSFraction
		/// </summary>
		/// <param name="data">Data of the Srational Exif property</param>
		public ExifSFraction(byte[] data)
		{
		}
		/// <summary>
		/// Initializes a new class of type ExifSFraction
		/// </summary>
		/// <param name="data">Data of the Srational Exif property</param>
		/// <param name="offset">Offset where the Fraction value starts</param>
		public ExifSFraction(byte[] data, int offset)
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
			int numerator = Numerator;
			// A zero denominator is treated as 1, so 5/0 prints as "5".
			int denominator = Denominator == 0 ? 1 : Denominator;
			// The sign is moved to the numerator so the denominator stays positive; 3/-6 becomes
			// -3/6 and then -1/2.
			if (denominator < 0)
			{
				numerator *= -1;
				denominator *= -1;
			}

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
		private static void Reduce(ref int numerator, ref int denominator)
		{
			// A zero numerator is skipped, because the subtraction loop would never end with a
			// zero argument.
			if (numerator != 0)
			{
				// The loop needs two positive values, so the numerator's magnitude is passed; e.g.
				// GCD(6, 4): 6-4=2, 4-2=2, result 2.
				int commonDivisor = GreatestCommonDivisor(numerator < 0 ? -numerator : numerator, denominator);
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
		private static int GreatestCommonDivisor(int num1, int num2)
		{
			while (num1 != num2)
				if (num1 > num2)
					num1 -= num2;
				else
					num2 -= num1;
			return num1;
		}
	}
}
