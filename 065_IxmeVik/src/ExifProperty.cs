using System;
using System.Drawing.Imaging;

namespace IxmeVik
{
    #region ExifSFraction

    /// <summary>
    /// Signed fraction value (signed 32bit numerator, 32bit denominator).
    /// </summary>
    public class ExifSFraction
    {
        /// <summary>
        /// No range rules; a zero denominator is shown as a whole number by ToString.
        /// </summary>
        public int
        Numerator;
        public int
        Denominator;

        #region Constructors

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="numerator">Numerator value</param>
        /// <param name="denominator">Denominator value</param>
        /// <returns></returns>
        public ExifSFraction(int numerator, int denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="data">Raw data bytes that will be parsed to create fraction</param>
        public ExifSFraction(byte[] data)
        {
        }

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="data">Raw data bytes that will be parsed to create fraction</param>
        /// <param name="offset">Offset into data array</param>
        public ExifSFraction(byte[] data, int offset)
        {
        }
        #endregion

        /// <summary>
        /// Formats as a reduced fraction with the sign moved to the numerator, for example 10/-4
        /// gives "-5/2", 6/3 gives "2", 0/7 gives "0", and 5/0 is treated as 5/1 giving "5".
        /// </summary>
        public override string ToString()
        {
            string value = string.Empty;
            int num = Numerator;
            // Substitutes 1 for a zero denominator so Reduce and the gcd loop cannot divide by
            // zero or loop forever.
            int den = Denominator == 0 ? 1 : Denominator;

            // Moving the sign keeps the denominator positive; the subtraction-based gcd needs both
            // inputs positive to stop.
            if (den < 0)
            {
                // Negating int.MinValue overflows, leaving it unchanged and negative in unchecked
                // arithmetic.
                num *= -1;
                den *= -1;
            }

            Reduce(ref num, ref den);

            if (num == 0)
            {
                value = System.Convert.ToString(0);
            }
            else if (den == 1)
            {
                value = num.ToString();
            }
            else
            {
                value = num.ToString() + "/" + den.ToString();
            }

            return value;
        }

        private static void Reduce(ref int numerator, ref int denominator)
        {
            // A zero numerator is skipped because the gcd loop would never end with one input
            // zero.
            if (numerator != 0)
            {
                // The gcd is taken on the absolute numerator; the denominator is already positive
                // at this point.
                int gcd = GreatestCommonDivisor(numerator < 0 ? -numerator : numerator, denominator);
                numerator = numerator / gcd;
                denominator = denominator / gcd;
            }
        }

        /// <summary>
        /// Euclid's algorithm by repeated subtraction, for example (12, 18) goes to (12, 6), then
        /// (6, 6), and returns 6. Both inputs must be positive, or the loop never terminates. Run
        /// time grows with the ratio of the inputs, so 1/1000000 takes a million steps.
        /// </summary>
        private static int GreatestCommonDivisor(int num1, int num2)
        {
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

    #endregion

    #region ExifUFraction
    /// <summary>
    /// Unsigned fration value (unsigned 32bit numerator, 32bit denominator).
    /// </summary>
    public class ExifUFraction
    {
        /// <summary>
        /// Unsigned form used for the EXIF unsigned rational type; zero denominators are shown as
        /// whole numbers.
        /// </summary>
        public uint
        Numerator;
        public uint
        Denominator;

        #region Constructors

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="numerator">Numerator value</param>
        /// <param name="denominator">Denominator value</param>
        /// <returns></returns>
        public ExifUFraction(uint numerator, uint denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="data">Raw data bytes that will be parsed to create fraction</param>
        public ExifUFraction(byte[] data)
        {
        }

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="data">Raw data bytes that will be parsed to create fraction</param>
        /// <param name="offset">Offset into data array</param>
        public ExifUFraction(byte[] data, int offset)
        {
        }
        #endregion

        /// <summary>
        /// Same formatting as the signed form without sign handling, for example 300/72 gives
        /// "25/6" and 1/0 gives "1".
        /// </summary>
        public override string ToString()
        {
            string value = string.Empty;
            uint num = Numerator;
            uint den = Denominator == 0 ? 1 : Denominator;

            Reduce(ref num, ref den);

            if (num == 0)
            {
                value = System.Convert.ToString(0);
            }
            else if (den == 1)
            {
                value = num.ToString();
            }
            else
            {
                value = num.ToString() + "/" + den.ToString();
            }

            return value;
        }

        private static void Reduce(ref uint numerator, ref uint denominator)
        {
            // Skipped for zero to avoid a gcd loop that would never finish.
            if (numerator != 0)
            {
                uint gcd = GreatestCommonDivisor(numerator, denominator);
                numerator = numerator / gcd;
                denominator = denominator / gcd;
            }
        }

        /// <summary>
        /// Subtractive gcd; both values must be non-zero or the loop spins forever. For example
        /// (10, 4) gives 6,4 then 2,4 then 2,2 and returns 2.
        /// </summary>
        private static uint GreatestCommonDivisor(uint num1, uint num2)
        {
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
    #endregion

    /// <summary>
    /// The ExifProperty class represents an individual EXIF property within a JPEG
    /// image file.  The object imlements a custom ToString() method that will
    /// attempt to format the data for display based on the source data type.
    /// </summary>
    public class ExifProperty
    {
        private int id;
        private int type;
        private int length;
        private byte[] data;
        private ExifCodes knownCode;
        private ExifTypes knownType;
        /// <summary>
        /// Set only by the Value setter, and never cleared, so a property stays modified after a
        /// Save.
        /// </summary>
        private bool
        modified;

        #region Constructors

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="property">GDI+ equivelant PropertyItem</param>
        public ExifProperty(PropertyItem property)
        {
            id = property.Id;
            type = property.Type;
            data = property.Value;
            length = property.Len;

            // Ids missing from ExifCodes map to Unknown, so ID and Name lose the real tag number
            // while the private id keeps it. Several enum names share one value, so Name returns
            // whichever of them Enum.GetName picks.
            if (Enum.IsDefined(knownCode.GetType(), (int)id))
                knownCode = (ExifCodes)id;
            else
                knownCode = ExifCodes.Unknown;

            // Type codes outside ExifTypes map to Unknown, and FormatExifProperty then returns an
            // empty string.
            if (Enum.IsDefined(knownType.GetType(), (int)type))
                knownType = (ExifTypes)type;
            else
                knownType = ExifTypes.Unknown;
        }

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="data"></param>
        /// <param name="length"></param>
        public ExifProperty(int id, int type, byte[] data, int length)
        {
            this.id = id;
            this.type = type;
            this.data = data;
            this.length = length;

            if (Enum.IsDefined(knownCode.GetType(), (int)this.id))
                knownCode = (ExifCodes)this.id;
            else
                knownCode = ExifCodes.Unknown;

            if (Enum.IsDefined(knownType.GetType(), (int)this.type))
                knownType = (ExifTypes)this.type;
            else
                knownType = ExifTypes.Unknown;
        }
        #endregion

        /// <summary>
        ///		The EXIF data type of the property.
        /// </summary>
        public ExifTypes Type
        {
            get { return knownType; }
        }

        /// <summary>
        ///		The EXIF ID of the property.  This is used to determin the meaning of the data stored.
        /// </summary>
        public ExifCodes ID
        {
            get { return knownCode; }
        }

        /// <summary>
        ///		The EXIF text name of the property.  This is used to determin the meaning of the data stored.
        /// </summary>
        public string Name
        {
            get { return System.Enum.GetName(ID.GetType(), ID); }
        }

        /// <summary>
        ///		The raw data of the property represented as an array of bytes.  The type of data determines it's meaning.
        /// </summary>
        public byte[] Value
        {
            get
            {
                return data;
            }
            // Replacing the array marks the property modified and resets Length; a null value
            // throws here after data is already changed. Passing the same array instance does
            // nothing, so edits made inside the current array are not flagged.
            set
            {
                if (data != value)
                {
                    data = value;
                    length = value.Length;
                    modified = true;
                }
            }
        }

        /// <summary>
        ///		The number of bytes of data.
        /// </summary>
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        ///		Gets a value indicating whether the EXIF ID is a known value.  Unknown values mean just that, we don't know what they mean.
        /// </summary>
        public bool IsKnownID
        {
            get { return (knownCode == ExifCodes.Unknown) ? false : true; }
        }

        /// <summary>
        ///		Gets a value indicating whether the property item has been modified.
        /// </summary>
        public bool IsModified
        {
            get { return modified; }
        }

        /// <summary>
        ///		Converts the Exif property into an sbyte (8bit signed integer).
        /// </summary>
        /// <returns>The converted value.</returns>
        public sbyte ToSByte()
        {
            // Always 0, because the helper does not read the data.
            return ExifUtilities.GetSBytePropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a byte (8bit unsigned integer).
        /// </summary>
        /// <returns>The converted value.</returns>
        public byte ToUByte()
        {
            // Each converter returns the default for its type unless the stored Type matches
            // exactly; there is no cross-type conversion.
            return ExifUtilities.GetUBytePropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a short (16bit signed integer).
        /// </summary>
        /// <returns>The converted value.</returns>
        public short ToSShort()
        {
            return ExifUtilities.GetSShortPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a ushort (16bit unsigned integer).
        /// </summary>
        /// <returns>The converted value.</returns>
        public ushort ToUShort()
        {
            return ExifUtilities.GetUShortPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a int (32bit signed integer).
        /// </summary>
        /// <returns>The converted value.</returns>
        public int ToSLong()
        {
            return ExifUtilities.GetSLongPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a uint (32bit unsigned integer).
        /// </summary>
        /// <returns>The converted value.</returns>
        public uint ToULong()
        {
            return ExifUtilities.GetULongPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into an ExifSFraction.
        /// </summary>
        /// <returns>The converted value.</returns>
        public ExifSFraction ToSRational()
        {
            return ExifUtilities.GetSRationalPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into an ExifUFraction.
        /// </summary>
        /// <returns>The converted value.</returns>
        public ExifUFraction ToURational()
        {
            return ExifUtilities.GetURationalPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a float (single precession floating point).
        /// </summary>
        /// <returns>The converted value.</returns>
        public float ToFloat()
        {
            return ExifUtilities.GetFloatPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a double (double precession floating point).
        /// </summary>
        /// <returns>The converted value.</returns>
        public double ToDouble()
        {
            return ExifUtilities.GetDoublePropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a untyped array of bytes.
        /// </summary>
        /// <returns>The converted value.</returns>
        public string ToUndefined()
        {
            return ExifUtilities.GetUndefinedPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into an ASCII string.
        /// </summary>
        /// <returns>The converted value.</returns>
        public string ToAsciiString()
        {
            return ExifUtilities.GetStringPropertyValue(this);
        }

        /// <summary>
        ///		Converts the Exif property into a formatted string representation.
        /// </summary>
        /// <returns>The formatted string representation of an ExifPropert objet.</returns>
        public override string ToString()
        {
            // Dispatches on the stored type; an Unknown type yields an empty string.
            return ExifUtilities.FormatExifProperty(this);
        }
    }
}
