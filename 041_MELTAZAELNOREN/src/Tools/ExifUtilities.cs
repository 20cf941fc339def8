using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

namespace MELTAZA.ELNOREN.Tools
    {
    /// <summary>
    /// Utility class with static methods to support getting/setting
    /// Exif properties (attributes) on a JPEG image.
    /// </summary>
	public sealed class ExifUtilities
		{
		/// <summary>
		/// Example: 2.5 is shown as "2.5" and 1 as "1.0"; at most five decimals.
		/// </summary>
		const string DOUBLE_FORMAT  = "0.0####"; // used to format double precision decimal values
		// change the format as needed to achieve desired precision
		const int BYTESPAN_USHORT  = 2; // used to read multiple byte integer values
		const int BYTESPAN_SSHORT  = 2;
		const int BYTESPAN_ULONG   = 4;
		const int BYTESPAN_SLONG   = 4;
		const int BYTESPAN_URATIONAL = 8;
		const int BYTESPAN_SRATIONAL = 8;

		private ExifUtilities() {}

        #region Public API Methods
        /// <summary>
        /// Get the EXIF attribute specified by the input value from the provided image.
        /// </summary>
        /// <param name="img">the image, which hopefully was taken using a digital camera or scanner using EXIF standards</param>
        /// <param name="dataCode">enum indicating the attribute requested</param>
        /// <returns>EXIF value</returns>
        public static ExifProperty GetExifProperty(Image img, ExifCodes dataCode) 
			{
			PropertyItem exifProp = null;
			ExifProperty exifAttrib = null;

			img.PropertyIdList.GetEnumerator().Reset();
			foreach (int j in img.PropertyIdList) 
				{
				try 
					{
					// Stops at the first matching id and returns null if the image has none.
					// Errors while reading a single item are ignored so that the scan goes on.
					if (img.GetPropertyItem(j).Id == (int)dataCode) 
						{
						exifProp = img.GetPropertyItem(j);
						exifAttrib = new ExifProperty(exifProp);

                        break;
						}
					}
				catch {} // continue on error, unwittingly exception thrown by bad data.
				}
            return exifAttrib;
			}

        /// <summary>
        /// Retrieve a formatted value for the specified Exif attribute.
        /// </summary>
        /// <param name="img">Jpeg image</param>
        /// <param name="dataCode">ExifCode indicating which tag should be retrieved.</param>
        /// <returns>Exif value formatted for display.</returns>
        public static string GetFormattedExifProperty(Image img, ExifCodes dataCode)
            {
            ExifProperty exifProp = null;
            string exifPropString = string.Empty;

            // Returns an empty string when the tag is missing or formatting fails.
            exifProp = GetExifProperty(img, dataCode);
            if (exifProp != null)
                {
                try
                    {
                    exifPropString = FormatExifProperty(exifProp);
                    }
                catch { } // suppress errors
                }

            return exifPropString;
            }


        /// <summary>
        /// Save a ExifProperty to an existing jpeg image.
        /// </summary>
        /// <param name="img">jpeg image</param>
        /// <param name="exifProp">ExifProperty to update.</param>
        /// <returns>True if successful, else false.</returns>
        public static bool SetExifProperty(Image img, ExifProperty exifProp)
            {
            bool exists = false;
            PropertyItem item = null;

            img.PropertyIdList.GetEnumerator().Reset();
            foreach (int j in img.PropertyIdList)
                {
                try
                    {
                    // SetPropertyItem can only update an existing tag here; tags the image lacks
                    // are not created and false is returned.
                    if (j == (int)exifProp.ID)
                        {
                        exists = true;
                        break;
                        }
                    }
                catch { } // continue on error, unwittingly exception thrown by bad data.
                }
            if (exists)
                {
                // Starts from an existing PropertyItem, because PropertyItem has no public
                // constructor; the fields are then overwritten.
                item = img.GetPropertyItem((int)exifProp.ID);

                item.Id = (int)exifProp.ID;
                // The mapped type is written back, so an Unknown type would replace the original
                // raw type.
                item.Type = (short)exifProp.Type;
                item.Value = exifProp.Value;
                item.Len = exifProp.Length;

                img.SetPropertyItem(item);
                return true;
                }
            return false;
            }
        #endregion

        #region Exif Value Methods
        /// <summary>
        /// Retrieve an Exif attribute (ExifProperty) and format it as a string.
        /// </summary>
        /// <param name="prop">exif attribute to be formatted</param>
        /// <returns>string representation of the exif attribute</returns>
		public static string FormatExifProperty(ExifProperty prop)
			{
			string retVal = string.Empty;

            if (prop != null)
                {
                // Types that are Unknown or not listed fall to the empty string.
                switch (prop.Type)
                    {
                # region different IFD types & their handling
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
                    # endregion different IFD types & their handling

                    default:
                        retVal = string.Empty;
                        break;
                    }
                }
			return retVal;
			}

        #region Format
        internal static string FormatSByteExifProperty(ExifProperty prop)
            {
            string retVal = string.Empty;
            return retVal;
            }

        internal static string FormatUByteExifProperty(ExifProperty prop)
            {
            string retVal = string.Empty;

            byte val = 0;
            if (prop != null)
                {
                val = GetUBytePropertyValue(prop);

                switch (prop.ID)
                    {
                    default:
                        retVal = val.ToString();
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

            UInt16 val = 0;
            if (prop != null)
                {
                val =  GetUShortPropertyValue(prop);

                switch (prop.ID)
                    {
                    default:
                        retVal = val.ToString();
                        break;
                    }
                }
            return retVal;
            }

        internal static string FormatSLongExifProperty(ExifProperty prop)
            {
            string retVal = string.Empty;

            Int32 val = 0;
            if (prop != null)
                {
                val = GetSLongPropertyValue(prop);

                switch (prop.ID)
                    {
                    default:
                        retVal = val.ToString();
                        break;

                    }
                }
            return retVal;
            }

        internal static string FormatULongExifProperty(ExifProperty prop)
            {
            string retVal = string.Empty;

            UInt32 val = 0;
            if (prop != null)
                {
                val = GetULongPropertyValue(prop);

                switch (prop.ID)
                    {
                    default:
                        retVal = val.ToString();
                        break;
                    }
                }
            return retVal;
            }

        internal static string FormatSRationalExifProperty(ExifProperty prop)
            {
            string retVal = string.Empty;

            ExifSFraction val = null;
            if (prop != null)
                {
                val = GetSRationalPropertyValue(prop);

                switch (prop.ID)
                    {
                    default:
                        retVal = val.ToString();
                        break;
                    }
                }
            return retVal;
            }

 

        internal static string FormatURationalExifProperty(ExifProperty prop)
            {
            string retVal = string.Empty;

            ExifUFraction val = null;
            if (prop != null)
                {
                val = GetURationalPropertyValue(prop);

                switch (prop.ID)
                    {
                    default:
                        retVal = val.ToString();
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
                    # region Undefined type expecting ASCII value
                    default:
                        retVal = val.ToString();
                        break;
                    # endregion
                    }
                }
            return retVal;
            }

        #endregion
        #endregion

        #region Property Value Retrieval Methods
        /// <summary>
        /// Retrieve a signed byte value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>SByte (currently not supported).</returns>
        public static sbyte GetSBytePropertyValue(ExifProperty prop)
            {
            sbyte ret = 0;
            return ret;
            }


        /// <summary>
        /// Retrieve a unsigned byte value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>unsigned byte</returns>
        public static byte GetUBytePropertyValue(ExifProperty prop)
            {
            byte ret = 0;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.UnsignedByte)
                    {
                    // Reads only the first byte; an empty array throws.
                    ret = prop.Value[0];
                    }
                }
            return ret;
            }

        /// <summary>
        /// Retrieve a signed short value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>Short (currently not supported).</returns>
        public static short GetSShortPropertyValue(ExifProperty prop)
            {
            Int16 ret = 0;
            return ret;
            }

        /// <summary>
        /// Retrieve a unsigned short value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>unsigned short</returns>
        public static UInt16 GetUShortPropertyValue(ExifProperty prop)
            {
            UInt16 ret = 0;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.UnsignedShort)
                    {
                    // BitConverter uses the machine's byte order, assumed here to match the bytes
                    // GDI+ returns. Only the first value of a multi-value tag is read.
                    ret = System.BitConverter.ToUInt16(prop.Value, 0);
                    }
                }
            return ret;
            }

        /// <summary>
        /// Retrieve a signed long value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>signed long</returns>
        public static Int32 GetSLongPropertyValue(ExifProperty prop)
            {
            Int32 ret = 0;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.SignedLong)
                    {
                    ret = System.BitConverter.ToInt32(prop.Value, 0);
                    }
                }
            return ret;
            }

        /// <summary>
        /// Retrieve a unsigned long value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>unsigned long</returns>
        public static UInt32 GetULongPropertyValue(ExifProperty prop)
            {
            UInt32 ret = 0;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.UnsignedLong)
                    {
                    ret = System.BitConverter.ToUInt32(prop.Value, 0);
                    }
                }
            return ret;
            }

        /// <summary>
        /// Retrieve a signed rational value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>signed rational</returns>
        public static ExifSFraction GetSRationalPropertyValue(ExifProperty prop)
            {
            ExifSFraction ret = null;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.SignedRational)
                    {
                    // Numerator in bytes 0–3, denominator in 4–7; a rational needs at least 8
                    // bytes.
                    Int32 numerator = System.BitConverter.ToInt32(prop.Value, 0);
                    Int32 denominator = System.BitConverter.ToInt32(prop.Value, 4);
                    ret = new ExifSFraction(numerator, denominator);
                    }
                }

            return ret;
            }

        /// <summary>
        /// Retrieve a unsigned rational value from the ExifProperty data.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>unsigned rational</returns>
        public static ExifUFraction GetURationalPropertyValue(ExifProperty prop)
            {
            ExifUFraction ret = null;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.UnsignedRational)
                    {
                    // Same layout as the signed case: numerator in bytes 0–3, denominator in 4–7.
                    UInt32 numerator = System.BitConverter.ToUInt32(prop.Value, 0);
                    UInt32 denominator = System.BitConverter.ToUInt32(prop.Value, 4);
                    ret = new ExifUFraction(numerator, denominator);
                    }
                }
            return ret;
            }

        /// <summary>
        /// Retrieve a string.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>string value</returns>
        public static string GetStringPropertyValue(ExifProperty prop)
            {
            string ret = string.Empty;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.String)
                    {
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    // Drops the last byte, taken as the terminating null. A Length of 0 gives a
                    // count of -1, which throws.
                    ret = enc.GetString(prop.Value, 0, prop.Length - 1);
                    }
                }
            return ret;
            }

        /// <summary>
        /// Retrieve a float value.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>float value (currently not supported).</returns>
        public static float GetFloatPropertyValue(ExifProperty prop)
            {
            float ret = 0;
            return ret;
            }

        /// <summary>
        /// Retrieve a double value.
        /// </summary>
        /// <param name="prop">The ExifProperty whose value is to be retrieved.</param>
        /// <returns>double (currently not supported).</returns>
        public static double GetDoublePropertyValue(ExifProperty prop)
            {
            double ret = 0;
            return ret;
            }

        /// <summary>
        /// Retreive value as hex digits. Supports Exif Version.
        /// </summary>
        /// <param name="prop">ExifCodes.ExifVersion value</param>
        /// <returns>Version string.</returns>
        public static string GetUndefinedPropertyValue(ExifProperty prop)
            {
            string ret = string.Empty;
            if (prop != null)
                {
                if (prop.Type == ExifTypes.Undefined)
                    {
                    switch (prop.ID)
                        {
                        case ExifCodes.ExifVersion:
                            System.Text.ASCIIEncoding enc = new ASCIIEncoding();
                            // The whole value is read as text, with no terminator removed.
                            ret = enc.GetString(prop.Value, 0, prop.Length);
                            break;

                        default:
                            // Other undefined tags come out as dash-separated hex bytes, for
                            // example "01-0A-FF".
                            ret = System.BitConverter.ToString(prop.Value, 0, prop.Length);
                            break;

                        }
                    }
                }
            return ret;
            }

        #endregion
        }

	}
