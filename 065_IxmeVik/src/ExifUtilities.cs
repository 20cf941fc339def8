using System;
using System.Text;

namespace IxmeVik
{
    #region ExifUtilties class

    #region EXIF API Data
    /// <summary>
    ///		Exif property data types.
    /// </summary>
    public enum ExifTypes
    {
        /// <summary>
        /// Numeric codes follow the TIFF field type numbering, which is why Undefined is 7 and
        /// listed out of order.
        /// </summary>
        Unknown = 0,
        UnsignedByte = 1,
        String = 2,
        UnsignedShort = 3,
        UnsignedLong = 4,
        UnsignedRational = 5,
        SignedByte = 6,
        SignedShort = 8,
        SignedLong = 9,
        SignedRational = 10,
        Float = 11,
        Double = 12,
        Undefined = 7,
    }


    #endregion

    /// <summary>
    /// Static helpers for reading, writing and formatting EXIF properties on a GDI+ image. Values
    /// are decoded with BitConverter, so they assume the byte order of the host, little-endian on
    /// Windows.
    /// </summary>
    public sealed class ExifUtilities
    {
        private const string DOUBLE_FORMAT = @"0.0####";
        private const int BYTESPAN_USHORT = 2;
        private const int BYTESPAN_SSHORT = 2;
        private const int BYTESPAN_ULONG = 4;
        private const int BYTESPAN_SLONG = 4;
        private const int BYTESPAN_URATIONAL = 8;
        private const int BYTESPAN_SRATIONAL = 8;

        private ExifUtilities()
        {
        }

        /// <summary>
        ///		Convenience method used to retrieve a specifc EXIF property from an image.
        /// </summary>
        /// <param name="img">Image with EXIF properties</param>
        /// <param name="dataCode">Specifies the EXIF property to return</param>
        /// <returns>An ExifProperty object. Null if the property doesn't exist.</returns>
        public static ExifProperty GetExifProperty(System.Drawing.Image img, ExifCodes dataCode)
        {
            System.Drawing.Imaging.PropertyItem prop = null;
            ExifProperty ret = null;

            // Resetting a fresh enumerator has no effect; the foreach gets its own enumerator.
            img.PropertyIdList.GetEnumerator().Reset();
            foreach (int id in img.PropertyIdList)
            {
                try
                {
                    // Each GetPropertyItem returns a new copy, so the matched tag is read twice.
                    if (img.GetPropertyItem(id).Id == (int)dataCode)
                    {
                        prop = img.GetPropertyItem(id);
                        ret = new ExifProperty(prop);
                        break;
                    }
                }
                catch { }
            }
            return ret;
        }

        /// <summary>
        ///		Convenience method used to retrieve and format a specifc EXIF property from an image.
        /// </summary>
        /// <param name="img">Image with EXIF properties</param>
        /// <param name="dataCode">Specifies the EXIF property to return</param>
        /// <returns>A formatted EXIF property as a string. Null if the property doesn't exist.</returns>
        public static string GetFormattedExifProperty(System.Drawing.Image img, ExifCodes dataCode)
        {
            ExifProperty ep = null;
            // Returns an empty string, not null, when the tag is absent or formatting throws.
            string retVal = string.Empty;

            ep = GetExifProperty(img, dataCode);
            if (ep != null)
            {
                try
                {
                    retVal = FormatExifProperty(ep);
                }
                catch { }
            }

            return retVal;
        }

        /// <summary>
        ///		Convenience method used to set specifc EXIF property in an image.
        /// </summary>
        /// <param name="img">Image with EXIF properties</param>
        /// <param name="exifProp">The ExifProperty object to save to the image. It's
        ///		ID will be used to determin where to write it.</param>
        /// <returns>true if property set, false otherwise</returns>
        public static bool SetExifProperty(System.Drawing.Image img, ExifProperty exifProp)
        {
            bool propExists = false;
            System.Drawing.Imaging.PropertyItem prop = null;

            img.PropertyIdList.GetEnumerator().Reset();
            foreach (int id in img.PropertyIdList)
            {
                try
                {
                    // The catch does not guard the GetPropertyItem and SetPropertyItem calls
                    // below, so their exceptions reach the caller.
                    if (id == (int)exifProp.ID)
                    {
                        propExists = true;
                        break;
                    }
                }
                catch { }
            }

            if (propExists)
            {
                // Only tags already in the image are updated; an unknown ID cast gives -1, which
                // matches no tag, so false is returned.
                prop = img.GetPropertyItem((int)exifProp.ID);
                prop.Id = (int)exifProp.ID;
                prop.Type = (short)exifProp.Type;
                // Len comes from ExifProperty.Length, which the Value setter keeps equal to the
                // array length.
                prop.Value = exifProp.Value;
                prop.Len = exifProp.Length;
                img.SetPropertyItem(prop);

                return true;
            }

            return false;
        }

        /// <summary>
        ///		Convert an Exif property into an sbyte.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static sbyte GetSBytePropertyValue(ExifProperty prop)
        {
            sbyte retVal = 0;
            //a sbyte data type hasn't been defined in the EXIF API (2009/03/15)
            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into an byte.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static byte GetUBytePropertyValue(ExifProperty prop)
        {
            byte retVal = 0;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.UnsignedByte)
                {
                    // Reads only the first byte, so a multi-value byte array yields its first
                    // element; an empty array throws.
                    retVal = prop.Value[0];
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into an short.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static short GetSShortPropertyValue(ExifProperty prop)
        {
            short retVal = 0;
            //a short data type hasn't been defined in the EXIF API (2009/03/15)
            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into an unsigned short.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static ushort GetUShortPropertyValue(ExifProperty prop)
        {
            ushort retVal = 0;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.UnsignedShort)
                {
                    // Decodes the first 2 bytes only; fewer than 2 bytes throws.
                    retVal = BitConverter.ToUInt16(prop.Value, 0);
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into an int.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static int GetSLongPropertyValue(ExifProperty prop)
        {
            int retVal = 0;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.SignedLong)
                {
                    // Decodes the first 4 bytes only; fewer than 4 bytes throws.
                    retVal = BitConverter.ToInt32(prop.Value, 0);
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into an unsigned int.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static uint GetULongPropertyValue(ExifProperty prop)
        {
            uint retVal = 0;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.UnsignedLong)
                {
                    retVal = BitConverter.ToUInt32(prop.Value, 0);
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into an ExifSFraction.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static ExifSFraction GetSRationalPropertyValue(ExifProperty prop)
        {
            ExifSFraction retVal = null;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.SignedRational)
                {
                    // A rational is numerator at byte 0 and denominator at byte 4, 8 bytes in all;
                    // only the first pair is read.
                    int num = BitConverter.ToInt32(prop.Value, 0);
                    int den = BitConverter.ToInt32(prop.Value, 4);
                    retVal = new ExifSFraction(num, den);
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into an ExifUFraction.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static ExifUFraction GetURationalPropertyValue(ExifProperty prop)
        {
            // Returns null for any other type, which FormatURationalExifProperty does not check.
            ExifUFraction retVal = null;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.UnsignedRational)
                {
                    uint num = BitConverter.ToUInt32(prop.Value, 0);
                    uint den = BitConverter.ToUInt32(prop.Value, 4);
                    retVal = new ExifUFraction(num, den);
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into a string.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static string GetStringPropertyValue(ExifProperty prop)
        {
            string retVal = string.Empty;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.String)
                {
                    System.Text.ASCIIEncoding
                    ascii = new System.Text.ASCIIEncoding();
                    // Drops the last byte, taken as the terminating NUL; a Length of zero makes
                    // the count -1 and throws.
                    retVal = ascii.GetString(prop.Value, 0, prop.Length - 1);
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into a float.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static float GetFloatPropertyValue(ExifProperty prop)
        {
            float retVal = 0;
            //a float data type hasn't been defined in the EXIF API (2009/03/15)
            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into a double.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static double GetDoublePropertyValue(ExifProperty prop)
        {
            double retVal = 0;
            //a double data type hasn't been defined in the EXIF API (2009/03/15)
            return retVal;
        }

        /// <summary>
        ///		Convert an Exif property into a string.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static string GetUndefinedPropertyValue(ExifProperty prop)
        {
            string retVal = string.Empty;

            if (prop != null)
            {
                if (prop.Type == ExifTypes.Undefined)
                {
                    System.Text.ASCIIEncoding
                    ascii = new System.Text.ASCIIEncoding();
                    switch (prop.ID)
                    {
                        // ExifVersion is four ASCII characters with no terminator, so all bytes
                        // are kept.
                        case ExifCodes.ExifVersion:
                            ascii = new System.Text.ASCIIEncoding();
                            retVal = ascii.GetString(prop.Value, 0, prop.Length);
                            break;

                        default:
                            // Other undefined data is shown as hex pairs joined by dashes, for
                            // example "01-02-0A".
                            retVal = BitConverter.ToString(prop.Value, 0, prop.Length);
                            break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        ///		Formats an ExifProperty object's property data contents into a string
        ///		representation.  This function will make it's best attemp to figure out
        ///		the correct formatting based upon what little it knows about the property.
        /// </summary>
        /// <param name="prop">Exif property to be converted</param>
        /// <returns>Converted value.</returns>
        public static string FormatExifProperty(ExifProperty prop)
        {
            // The switch is on the stored type, not the tag id, so each helper can rely on the
            // type matching its reader.
            string retVal = string.Empty;

            if (prop != null)
            {
                switch (prop.Type)
                {
                    case ExifTypes.SignedByte:
                        retVal = FormatSByteExifProperty(prop);
                        break;
                    case ExifTypes.UnsignedByte:
                        retVal = FormatUByteExifProperty(prop);
                        break;
                    case ExifTypes.SignedShort:
                        retVal = FormatSShortExifProperty(prop);
                        break;
                    case ExifTypes.UnsignedShort:
                        retVal = FormatUShortExifProperty(prop);
                        break;
                    case ExifTypes.SignedLong:
                        retVal = FormatSLongExifProperty(prop);
                        break;
                    case ExifTypes.UnsignedLong:
                        retVal = FormatULongExifProperty(prop);
                        break;
                    case ExifTypes.SignedRational:
                        retVal = FormatSRationalExifProperty(prop);
                        break;
                    case ExifTypes.UnsignedRational:
                        retVal = FormatURationalExifProperty(prop);
                        break;
                    case ExifTypes.String:
                        retVal = FormatStringExifProperty(prop);
                        break;
                    case ExifTypes.Float:
                        retVal = FormatFloatExifProperty(prop);
                        break;
                    case ExifTypes.Double:
                        retVal = FormatDoubleExifProperty(prop);
                        break;
                    case ExifTypes.Undefined:
                        retVal = FormatUndefinedExifProperty(prop);
                        break;
                    default: retVal = string.Empty; break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// SignedByte, SignedShort, Float and Double always format as an empty string.
        /// </summary>
        internal static string FormatSByteExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            return retVal;
        }

        internal static string FormatUByteExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            byte value = 0;

            if (prop != null)
            {
                value = GetUBytePropertyValue(prop);

                // The switch has only a default case.
                switch (prop.ID)
                {
                    default:
                        retVal = value.ToString();
                        break;
                }
            }

            return retVal;
        }

        internal static string FormatSShortExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            return retVal;
        }

        internal static string FormatUShortExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            ushort value = 0;

            if (prop != null)
            {
                value = GetUShortPropertyValue(prop);

                switch (prop.ID)
                {
                    default:
                        retVal = value.ToString();
                        break;
                }
            }

            return retVal;
        }

        internal static string FormatSLongExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            int value = 0;

            if (prop != null)
            {
                value = GetSLongPropertyValue(prop);
                switch (prop.ID)
                {
                    default:
                        retVal = value.ToString();
                        break;
                }
            }

            return retVal;
        }

        internal static string FormatULongExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            uint value = 0;

            if (prop != null)
            {
                value = GetULongPropertyValue(prop);
                switch (prop.ID)
                {
                    default:
                        retVal = value.ToString();
                        break;
                }
            }

            return retVal;
        }

        internal static string FormatSRationalExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            ExifSFraction fraction = null;

            if (prop != null)
            {
                fraction = GetSRationalPropertyValue(prop);
                switch (prop.ID)
                {
                    default:
                        // Only reached with SignedRational, so the getter does not return null
                        // here.
                        retVal = fraction.ToString();
                        break;
                }
            }

            return retVal;
        }

        internal static string FormatURationalExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            ExifUFraction fraction = null;

            if (prop != null)
            {
                fraction = GetURationalPropertyValue(prop);
                switch (prop.ID)
                {
                    default:
                        // Only reached with UnsignedRational, so the fraction is non-null.
                        retVal = fraction.ToString();
                        break;
                }
            }

            return retVal;
        }

        internal static string FormatStringExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            string val = string.Empty;

            if (prop != null)
            {
                val = GetStringPropertyValue(prop);

                switch (prop.ID)
                {
                    default:
                        retVal = val.ToString();
                        break;
                }
            }

            return retVal;
        }

        internal static string FormatFloatExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            return retVal;
        }

        internal static string FormatDoubleExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            return retVal;
        }

        internal static string FormatUndefinedExifProperty(ExifProperty prop)
        {
            string retVal = string.Empty;
            string val = string.Empty;

            if (prop != null)
            {
                val = GetUndefinedPropertyValue(prop);

                switch (prop.ID)
                {
                    default:
                        retVal = val.ToString();
                        break;
                }
            }

            return retVal;
        }
    }
    #endregion
}
