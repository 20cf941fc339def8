using System;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Utility class used to manipulate ExifProperties
	/// </summary>
	/// <remarks>
	/// Some code and formatting based on MSDN KB 324284
	/// </remarks>
	public sealed class ExifUtilities
	{
		/// <summary>
		/// Keeps at least one decimal place and up to five.
		/// </summary>
		const string DOUBLE_FORMAT = "0.0####";

		/// <summary>
		/// Byte widths of one value of each Exif type; rationals are two 32-bit values.
		/// </summary>
		const int BYTESPAN_USHORT = 2;
		const int BYTESPAN_SSHORT = 2;
		const int BYTESPAN_ULONG = 4;
		const int BYTESPAN_SLONG = 4;
		const int BYTESPAN_URATIONAL = 8;
		const int BYTESPAN_SRATIONAL = 8;

		private ExifUtilities()
		{
		}

		/// <summary>
		/// ExifProperties in an image.
		/// </summary>
		/// <param name="img">GDI+ image object to fetch the Exif property from</param>
		/// <param name="dataCode">ExifCodes enumeration to retrieve</param>
		/// <returns>An ExifProperty object, wich contains the ExifProperty. Returns null if not found.</returns>
		public static ExifProperty GetExifProperty(Image img, ExifCodes dataCode)
		{
			PropertyItem prop = null;
			ExifProperty retVal = null;

			img.PropertyIdList.GetEnumerator().Reset();

			foreach (int id in img.PropertyIdList)
			{
				try
				{
					// The first match is returned, so later items with the same id are never seen.
					if (img.GetPropertyItem(id).Id == (int)dataCode)
					{
						prop = img.GetPropertyItem(id);

						// create a new ExifProperty object
						retVal = new ExifProperty(prop);
						break;
					}
				}
				catch
				{
					// suppress errors if the property item does not exist
				}
			}

			return retVal;
		}
		/// <summary>
		/// Retrieves a string containing a formatted ExifProperty.UI component for viewing
		/// should call the ExifUtilities.GetExifProperty method, and check for null, before
		/// calling this method
		/// </summary>
		/// <param name="img">GDI+ image object to fetch the Exif property from</param>
		/// <param name="dataCode">ExifCodes enumeration to retrieve</param>
		/// <returns>A formatted string containing the Exif property value reprsented by
		/// the ExifCodes value.</returns>
		public static string GetFormattedExifProperty(Image img, ExifCodes dataCode)
		{
			ExifProperty prop = null;
			string retVal = string.Empty;

			prop = GetExifProperty(img, dataCode);
			if (prop != null)
			{
				try
				{
					retVal = FormatExifProperty(prop);
				}
				catch { }
			}

			return retVal;
		}

		/// <summary>
		/// Sets the value of an ExifProperty according to the ExifProperty.ExifPropertyID found
		/// in the given image's Proptery collection.
		/// </summary>
		/// <param name="img">GDI+ Image object from which to retrieve/set the property</param>
		/// <param name="exifProp">ExifProperty containing the specific enum key to set this property at</param>
		/// <returns>True if the property was successfully modified, false if not</returns>
		public static bool SetExifProperty(Image img, ExifProperty exifProp)
		{
			bool bFound = false;
			PropertyItem prop = null;

			// The id must already be in the image; this method changes existing properties and
			// does not add new ones.
			img.PropertyIdList.GetEnumerator().Reset();

			foreach (int id in img.PropertyIdList)
			{
				try
				{
					if (id == (int)exifProp.ID)
					{
						bFound = true;
						break;
					}
				}
				catch { }
			}

			if (bFound)
			{
				prop = img.GetPropertyItem((int)exifProp.ID);
				prop.Id = (int)exifProp.ID;
				prop.Type = (short)exifProp.Type;
				// Type, value and length are all taken from the wrapper, so a changed value is
				// written with its own length.
				prop.Value = exifProp.Value;
				prop.Len = exifProp.Length;

				img.SetPropertyItem(prop);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static sbyte GetSBytePropertyValue(ExifProperty prop)
		{
			sbyte retVal = 0;
			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static byte GetUBytePropertyValue(ExifProperty prop)
		{
			byte retVal = 0;

			if (prop != null)
                if (prop.Type == ExifTypes.UnsignedByte)
                    retVal = prop.Value[0];
			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static short GetSShortPropertyValue(ExifProperty prop)
		{
			short retVal = 0;
			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static ushort GetUShortPropertyValue(ExifProperty prop)
		{
			ushort retVal = 0;

			if (prop != null)
                if (prop.Type == ExifTypes.UnsignedShort)
                    retVal = BitConverter.ToUInt16(prop.Value, 0);

			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static int GetSLongPropertyValue(ExifProperty prop)
		{
			int retVal = 0;

			if (prop != null)
                if (prop.Type == ExifTypes.SignedLong)
                    retVal = BitConverter.ToInt32(prop.Value, 0);

			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static uint GetULongPropertyValue(ExifProperty prop)
		{
			uint retVal = 0;

			if (prop != null)
                if (prop.Type == ExifTypes.UnsignedLong)
                    retVal = (uint)BitConverter.ToUInt32(prop.Value, 0);

			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static ExifSFraction GetSRationalPropertyValue(ExifProperty prop)
		{
			ExifSFraction retVal = null;

			if (prop != null)
				if (prop.Type == ExifTypes.SignedRational)
				{
					// The numerator is in bytes 0 to 3 and the denominator in bytes 4 to 7, so
					// eight bytes are needed.
					int numerator = BitConverter.ToInt32(prop.Value, 0);
					int denominator = BitConverter.ToInt32(prop.Value, 4);
					retVal = new ExifSFraction(numerator, denominator);
				}

			return retVal;
		}



		/// <summary>
		/// Returns null when the property is null or not unsigned rational; otherwise bytes 0 to 3
		/// are the numerator and bytes 4 to 7 the denominator.
		/// </summary>
		public static ExifUFraction GetURationalPropertyValue(ExifProperty prop)
		{
			ExifUFraction retVal = null;

			if (prop != null)
                if (prop.Type == ExifTypes.UnsignedRational)
				{
					uint numerator = BitConverter.ToUInt32(prop.Value, 0);
					uint denominator = BitConverter.ToUInt32(prop.Value, 4);
					retVal = new ExifUFraction(numerator, denominator);
				}

			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static string GetStringPropertyValue(ExifProperty prop)
		{
			string retVal = string.Empty;

			if (prop != null)
                if (prop.Type == ExifTypes.String)
				{
					System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
					// The last byte is dropped as the string's ending zero; a zero Length gives -1
					// and throws.
					retVal = ascii.GetString(prop.Value, 0, prop.Length - 1);
				}

			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static float GetFloatPropertyValue(ExifProperty prop)
		{
			float retVal = 0;
			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static double GetDoublePropertyValue(ExifProperty prop)
		{
			double retVal = 0;
			return retVal;
		}
		/// <summary>
		/// Retrieves a native type from an ExifProperty
		/// </summary>
		/// <param name="prop">The ExifProperty from which to retrieve the value</param>
		/// <returns>a native type with the property specified byte array value, returns 0 if null or not defined</returns>
		public static string GetUndefinedPropertyValue(ExifProperty prop)
		{
			string retVal = string.Empty;

			if (prop != null)
                if (prop.Type == ExifTypes.Undefined)
				{
					switch (prop.ID)
					{
						// The version tag holds readable ASCII characters, so it is shown as text
						// rather than hex.
						case ExifCodes.ExifVersion:
							System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
							retVal = ascii.GetString(prop.Value, 0, prop.Length);
							break;
						default:
							// Other undefined data is shown as hyphen-separated hex pairs, e.g.
							// "01-02-0A".
							retVal = BitConverter.ToString(prop.Value, 0, prop.Length);
							break;
					}
				}
			return retVal;
		}
		/// <summary>
		/// Formats an ExifProperty according to a descriptive human readable string value
		/// </summary>
		/// <param name="prop">The ExifProperty to format.</param>
		/// <returns>A formatted string containing the value of the property according to the ExifProperty.ExifCode ID</returns>
		///<remarks>
		/// Formatting is based on the Exif v2.1 Standard as taken from http://www.pima.net/standards/it10/IT10C/IT10C_Index.htm
		/// </remarks>
		public static string FormatExifProperty(ExifProperty prop)
		{
			// Empty for null or unknown types; the result depends only on the data type, not on
			// the tag.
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
                    default:
                        // Unknown ExifType returned
                        retVal = string.Empty;
                        break;
                }
			}

			return retVal;
		}

		
		internal static string FormatSByteExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;

			return strVal;
		}



		internal static string FormatUByteExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			byte ubyteVal = 0;

			if(prop != null)
			{
				ubyteVal = GetUBytePropertyValue(prop);
				ExifCodes code = prop.ID;

				strVal = ubyteVal.ToString();
			}

			return strVal;
		}


		internal static string FormatSShortExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;

			return strVal;
		}


		internal static string FormatUShortExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			ushort uShortVal = 0;

			if(prop != null)
			{
				uShortVal = GetUShortPropertyValue(prop);

				ExifCodes code = prop.ID;
				strVal = uShortVal.ToString();
				
			}

			return strVal;
		}
		

		internal static string FormatSLongExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			int SLongVal = 0;

			if(prop != null)
			{
				SLongVal = GetSLongPropertyValue(prop);
				ExifCodes code = prop.ID;

				strVal = SLongVal.ToString();
			}

			return strVal;
		}

		internal static string FormatULongExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			uint uLongVal = 0;

			if(prop != null)
			{
				uLongVal = GetULongPropertyValue(prop);
				ExifCodes code = prop.ID;

				strVal = uLongVal.ToString();

			}
			
			return strVal;
		}


		internal static string FormatSRationalExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			ExifSFraction sRational = null;
			
			if(prop != null)
			{
				sRational = GetSRationalPropertyValue(prop);
				ExifCodes code = prop.ID;
				
				// The getter returns null for other types, but this method is reached only for
				// SignedRational.
				strVal = sRational.ToString();
			}

			return strVal;
		}


		internal static string FormatURationalExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			ExifUFraction uRational = null;
			
			if(prop != null)
			{
				uRational = GetURationalPropertyValue(prop);
				ExifCodes code = prop.ID;
				
				strVal = uRational.ToString();
			}

			return strVal;
		}


		internal static string FormatStringExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			string strAsciiActual = string.Empty;
			
			if(prop != null)
			{
				strAsciiActual = GetStringPropertyValue(prop);
				ExifCodes code = prop.ID;
				
				strVal = strAsciiActual.ToString();
			}

			// Returns the decoded string directly; strVal is not used for the result.
			return strAsciiActual;
		}


		internal static string FormatFloatExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;

			return strVal;
		}

		internal static string FormatDoubleExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;

			return strVal;
		}


		internal static string FormatUndefinedExifProperty(ExifProperty prop)
		{
			string strVal = string.Empty;
			string strUndefinedVal = string.Empty;
			
			if(prop != null)
			{
				strUndefinedVal = GetUndefinedPropertyValue(prop);
				ExifCodes code = prop.ID;
				
				strVal = strUndefinedVal.ToString();
			}

			return strVal;
		}
	}
}
