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


    /// <summary>
    ///		Exif property codes (IDs).
    /// </summary>
    public enum ExifCodes : int
    {
        GpsVer = 0x0,
        GpsLatitudeRef = 0x1,
        GpsLatitude = 0x2,
        GpsLongitudeRef = 0x3,
        GpsLongitude = 0x4,
        GpsAltitudeRef = 0x5,
        GpsAltitude = 0x6,
        GpsGpsTime = 0x7,
        /// <summary>
        /// Many names below share a value, for example AntiAliasing and ConstantA, or Keywords and
        /// ArtistHost. Enum.GetName returns only one of them, so lookups by the other name find
        /// nothing.
        /// </summary>
        AlphaOffset = 0x100,       // The offset to image alpha data
        AntiAliasing = 0x101,       // Image anti-aliasing level
        ArtistHost = 0x13B,       // The Artist tag from the host computer
        ColorMap = 0x140,       // The ColorPalette property defines a color map for the image.
        CopyrightHost = 0x8298,    // The Copyright tag from the host computer
        ConstantA = 0x101,
        ConstantB = 0x102,
        RValue = 0x103,
        GValue = 0x104,
        BValue = 0x105,

        JPEGProc = 0x200,       // JPEG-specific information
        JPEGQuality = 0x201,       // Per-component quality level
        JPEGRestartI = 0x203,       // Array of restart interval pointers (multi-planar jpeg)
        JPEGLosless = 0x205,       // Array of lossless predictor-selection values (multi-planar jpeg)
        JPEGPointTransforms = 0x206,      // Array of lossless point transform (Pt) values (multi-planar jpeg)
        JPEGQTables = 0x207,       // Array of quantization table pointers (multi-planar jpeg)
        JPEGDCTables = 0x208,       // Array of huffman table pointers (multi-planar jpeg)
        JPEGACTables = 0x209,       // Array of huffman table pointers (multi-planar jpeg)

        CrCbM = 0x211,
        PropityExposeT = 0x212,
        PropityPositioning = 0x213,
        JFIFTransferresoX = 0x214,			// Table "The Extension for JFIF Thumbnail Image"
        JFIFTransferresoY = 0x215,
        JFIFExtension = 0x216,
        LoopCount = 0x250,       // Defines the loop count for animated GIFs. By default the value 1 is used, causing the animation to play once only.
        MinSampleValue = 0x280,       // Defines the minimum sample values for each component. Used for data that does not fall into the normal data range.
        MaxSampleValue = 0x281,       // Defines the maximum sample values for each component. Used for data that does not fall into the normal data range.
        FrameDelay = 0x5100,    // Specifies the delay between frames in a multiple frame image. Frame delay is expressed in centiseconds.
        GlobalPalette = 0x5101,    // Points to a uchar array that is a palette table for the individual frames of a multiple frame image file. This table is global and is used in the absence of any local palettes (as pointed to by LocalPalette).
        BackColor = 0x5102,    // Specifies the background color of an image
        IndexBackground = 0x5103,    // Contains a uchar* that complies with the palette index specification outlined for the ColorPalette property. If no background color is specified, this property contains NULL. Setting this property to NULL forces the background color to default to white for 24 bpp images, or the last palette entry for GIF and 8-bit indexed images.
        IndexTransparent = 0x5104,    // Specifies a uchar* that indicates which of the color palette entries is made transparent when the image is drawn. This property is used physically with GIF image. The uchar* complies with the palette index specification for ColorPalette. If this property is NULL, the image has no transparent color.
        ImageTitle = 0x320,    // Custom tag back: Image title
        Rating = 0x4746,    // Custom tag back: Picture Rating (percent)
        RatingStars = 0x4749,    // Custom tag back: Rating (stars)
        RatingTextual = 0x4746,    // Custom tag back: Rating (Good/Fair/Poor)
        Keywords = 0x13B,    // Custom tag back: Keywords for catagorizing picture
        UserComments = 0x9286,   // Custom tag.  Encoding must be specified as ASCII at beginning of comment
        Url = 0xA005,   // Pointer to Interoperability IFD
        Gamma = 0xA500,   // Gamma value
        FocalLengthIn35mmFilm = 0xA405,   // 35mm focal length
        EXIF_ISOSpeed = 0x8827,   // ISO Speed selection: three codes: SOS (saturation), REI (standard output), and ISO speed
        EXIF_ISOSpeedInfo = 0x9204,   // ISO Speed and ISO Latitude.  These are actually three sequential values: SOS (saturation), REI (standard output), and ISO speed
        Image_TransferFunction = 0x12d,  //  Image transfer function - specifies how color space values are stored for a linear image
        Palette = 0xffff,	// Color palette
        Thumbnail = 0x501B,   // Compressed thumbnail data
        ThumbnailImageWidth = 0x5021,	// Thumbnail Image Width
        ThumbnailImageHeight = 0x5022,	// Thumbnail Image Height
        ThumbnailCompression = 0x103,   // Thumbnail compression mechanism (0x1 or 0x6=JPEG)
        ThumbnailDate = 0x132,   // Thumbnail last modification date (yyyy:mm:dd hh:mm:ss)
        ThumbnailResolutionX = 0x11A,  // Resolution (x) of thumbnail
        ThumbnailResolutionY = 0x11B,  // Resolution (y) of thumbnail
        ThumbnailResUnit = 0x128,  // Thumbnail Resolution unit (usually inches)
        ThumbnailJPEGInterFormat = 0x201,  // JPEG Interchange format
        ThumbnailJPEGInterLength = 0x202,  // JPEG Intechange Format Length
        Interoperability = 0xA005,  // InteroperabilityIFD (pointer to IFD)
        InteroperabilityIndex = 0x1,    // Interoperability Index (R98 - 8.1; THM - 7.1)
        InteroperabilityVersion = 0x2,    // Interoperability Version
        ExifVersion = 0x9000, // The version key for the EXIF (stored in the EXIF IFD) structures. A 4-byte ASCII string. 
        ColorSpace = 0xA001, // A color space descriptor, such as the EXIF sRGB space. A short integer. 
        RIpixelDim = 40962, // The relational x size of each pixel in the referenced image. The unit for this value is specified in FocalPlaneResolutionUnit. Recommended that this value not be specfied. 
        RIpixelDimY = 40963, // The relational y size of each pixel in the referenced image. The unit for this value is specified in FocalPlaneResolutionUnit. Recommended that this value not be specfied. 
        CompressedBitsPerPixel = 37122, // Average number of bits after compression of each pixel in the compressed image.
        MakerNote = 37500, // Maker notes are private tagged data defined by the vendor or other implementer.
        UserComment = 37510, // Contains descriptive information about the source of the image data.
        RelatedSoundFile = 0xA004, // The filename of the audio file that was produced in tandem with the image. ASCII string terminated with a NULL character. 
        DateTimeOriginal = 0x9003, // The date and time of the original image data. ASCII string in the form YYYY:MM:DD HH:MM:SS.SS with time shown in 24-hour format. Number of characters including NULL is 20 bytes. 
        DateTimeDigitized = 0x9004, // The date and time of translation from analog to digital data. Same format as with DateTime (0x132). Number of characters including NULL is 20 bytes.

        ExposureTime = 33434, // Exposure time, given in seconds (sec). A 4-byte rational value. For example, a value of 0x00000001/0x000003e8 equals a shutter speed of 1/1000 second. 
        FNumber = 33437, // The actual F-number (F-stop) of the lens when the image was taken. F-number is defined as the focal length divided by the "effective" aperture diameter. A 4-byte rational value. For example, a value of "f2.8" is recorded as 0x00000002/0x00000005.
        ApertureValue = 0x9202, // The actual aperture value of the lens when the image was taken. To convert this value to ordinary F-number (F-stop), calculate the following equation: An APEX value is defined as the log base 2 of the F-number so the APEX value can be expressed as a power of the square root of 2 (or the square root of the number). The following equation converts from the APEX aperture value (Av) to the F-number: F = 1.414(Av/2)

        ExposureProg = 0x8822, // Program select. The class of the program used by the camera to set exposure when the picture is taken. A short integer. 
        SpectralSense = 0x8824, // Indicates the spectral sensitivity of each channel of the camera used. A string, up to 65535 characters long. The TIFF specification SpectralSensitivity tag function is taken from the Draft 19 TIFF 6.0 specification. 
        ShutterSpeedValue = 0x9201, // Shutter speed. The unit is the APEX value.

        /// This is used for coding purposes, not an actual Exif ID.
        Unknown = -1,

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
