using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Reflection;
using System.Text;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Class that represents a Exif Propertie
	/// </summary>
	public class ExifProperty
	{
		private int id;
		private int type;
		private int length;
		private byte[] data;

		private ExifCodes knownCode;
		private ExifTypes knownType;

		private bool modified;

		/// <summary>
		/// Initializes a new instance of the ExifProperty
		/// </summary>
		/// <param name="property">GDI PropertyItem to store</param>
		public ExifProperty(PropertyItem property)
		{
			id = property.Id;
			type = (int)property.Type;
			data = property.Value;
			length = property.Len;

			// convert id to the enum
			if (Enum.IsDefined(knownCode.GetType(), id))
			{
				this.knownCode = (ExifCodes)id;
			}
			else
			{
				knownCode = ExifCodes.Unknown;
			}
			// convert type to the enum
			if (Enum.IsDefined(this.knownType.GetType(), type))
			{
				knownType = (ExifTypes)type;
			}
			else
			{
				knownType = ExifTypes.Unknown;
			}
		}

		/// <summary>
		/// Initializes a new instance of the ExifProperty
		/// </summary>
		/// <param name="id">Id of the ExifProperty</param>
		/// <param name="type">Type of the Exifproperty</param>
		/// <param name="data">ExifProperty data</param>
		/// <param name="length">Length of the ExifProperty data</param>
		public ExifProperty(int id, int type, byte[] data, int length)
		{
			this.id = id;
			this.type = type;
			this.data = data;
			this.length = length;

			// convert id to the enum
			if (Enum.IsDefined(knownCode.GetType(), this.id))
			{
				knownCode = (ExifCodes)this.id;
			}
			else
			{
				knownCode = ExifCodes.Unknown;
			}
			// convert type to the enum
			if (Enum.IsDefined(knownType.GetType(), this.type))
			{
				knownType = (ExifTypes)this.type;
			}
			else
			{
				knownType = ExifTypes.Unknown;
			}
		}

		/// <summary>
		/// Retrieve the data type of the ExifProperty
		/// </summary>
		public ExifTypes Type
		{
			get { return this.knownType; }
		}

		/// <summary>
		/// Retrieves the id of the ExifProperty
		/// </summary>
		public ExifCodes ID
		{
			get { return knownCode; }
		}

		/// <summary>
		/// Retrieves the name of the ExifProperty
		/// </summary>
		public string Name
		{
			get { return Enum.GetName(ID.GetType(), ID); }
		}

		/// <summary>
		/// Retrieve the ExifProperty data
		/// </summary>
		public byte[] Value
		{
			get { return data; }
			set
			{
				// Only a different array reference counts as a change. Modifying the same array in
				// place does not set the modified flag, so Save skips it.
				if (data != value)
				{
					data = value;
					// Length follows the new array; a null value throws here.
					length = value.Length;

					modified = true;
				}
			}
		}

		/// <summary>
		/// Retrieve the length of the ExifProperty data
		/// </summary>
		public int Length
		{
			get
			{
				return length;
			}
		}

		/// <summary>
		/// Determines wether this is a known ExifProperty or not
		/// </summary>
		public bool IsKnownID
		{
			get
			{
				// Shows only whether the id maps to a named code, not whether the image holds a
				// value for it.
				return !(knownCode == ExifCodes.Unknown);
			}
		}

		/// <summary>
		/// Determines wether this ExifProperty has been modified
		/// </summary>
		public bool IsModified
		{
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of SByte</returns>
		public sbyte ToSByte()
		{
			return ExifUtilities.GetSBytePropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of Byte</returns>
		public byte ToUByte()
		{
			return ExifUtilities.GetUBytePropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of Short</returns>
		public short ToSShort()
		{
			return ExifUtilities.GetSShortPropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of UShort</returns>
		public ushort ToUShort()
		{
			return ExifUtilities.GetUShortPropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of Long</returns>
		public int ToSLong()
		{
			return ExifUtilities.GetSLongPropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of ULong</returns>
		public uint ToULong()
		{
			return ExifUtilities.GetULongPropertyValue(this);
		}

		/// <summary>
		/// Retrieves the value of a SRational ExifProperty
		/// </summary>
		/// <returns>An ExifSFraction value, null if the property is not a SRational</returns>
		public ExifSFraction ToSRational()
		{
			return ExifUtilities.GetSRationalPropertyValue(this);
		}

		/// <summary>
		/// Retrieves the value of a URational ExifProperty
		/// </summary>
		/// <returns>An ExifUFraction value, null if the property is not a URational</returns>
		public ExifUFraction ToURational()
		{
			return ExifUtilities.GetURationalPropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of Float</returns>
		public float ToFloat()
		{
			return ExifUtilities.GetFloatPropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of Double</returns>
		public double ToDouble()
		{
			return ExifUtilities.GetDoublePropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of Undefined (usually hex like formatted values)</returns>
		public string ToUndefined()
		{
			return ExifUtilities.GetUndefinedPropertyValue(this);
		}

		/// <summary>
		/// Return ExifProperty data as a native value
		/// </summary>
		/// <returns>Native value of ASCII string</returns>
		public string ToAsciiString()
		{
			return ExifUtilities.GetStringPropertyValue(this);
		}

		/// <summary>
		/// Returns the value of the ExifProperty. Returns a string
		/// formatted, based on the ExifProperty according to the Exif 2.1 Standard.
		/// </summary>
		/// <returns>A native Type based on the type of the property</returns>
		///<remarks>
		/// Formatting is based on the Exif v2.1 Standard as taken from http://www.pima.net/standards/it10/IT10C/IT10C_Index.htm
		/// </remarks>
		public override string ToString()
		{
			return ExifUtilities.FormatExifProperty(this);
		}
	}

	/// <summary>
	/// Class representing a collection of ExifProperties
	/// </summary>
	public class ExifProperties
	{
		private Image image;
		private Hashtable properties = new Hashtable();

		/// <summary>
		/// Initializes a new collection of ExifProperties
		/// </summary>
		/// <param name="image">The image object from which to load the Exif properties</param>
		public ExifProperties(Image image)
		{
			Initialize();

			this.image = image;

			if (image != null)
			{
				GetProperties();
			}
		}

		/// <summary>
		/// The GDI+ Image used to retrieve the ExifPropertie
		/// </summary>
		public Image ExifImage
		{
			get
			{
				return image;
			}
			set
			{
				//ensure that we do not repeat ourselves
				if (image != value)
				{

					image = value;
					// The properties are loaded again from the new image; null clears them.
					GetProperties();
				}
			}
		}

		/// <summary>
		/// Retrieve the collection of ExifProperties. Use ExifProperty.ExifPropertyID to index the collection.
		/// </summary>
		public Hashtable Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Returns an ExifProperty object, and null if the code does not exist in the collection
		/// </summary>
		/// <param name="code">ExifCode of the property to retrieve</param>
		/// <returns>An ExifProperty object, or null if the property is not found in the collection</returns>
		public ExifProperty GetProperty(ExifCodes code)
		{
			ExifProperty prop = null;

			try
			{
				// The key is the enum name, so a code with no name is never found.
				if (this.properties.ContainsKey(Enum.GetName(typeof(ExifCodes), code)))
				{
					prop = (ExifProperty)this.properties[Enum.GetName(typeof(ExifCodes), code)];
				}
			}
			catch
			{
			}

			return prop;
		}

		/// <summary>
		/// Sets the value of a property
		/// </summary>
		/// <param name="code">ExifCode of the property to set a new value</param>
		/// <param name="val">The value to assign to the property</param>
		/// <returns>True if the value to the Exif property was assigned, false if not</returns>
		public bool SetProperty(ExifCodes code, byte[] val)
		{
			bool result = false;
			ExifProperty prop = null;

			try
			{
				// Only an existing, loaded property is changed; this never adds a tag the image
				// lacks.
				prop = (ExifProperty)this.properties[Enum.GetName(typeof(ExifCodes), code)] as ExifProperty;

				if (prop != null)
				{
					result = true;
					prop.Value = val;
				}
			}
			catch
			{
			}

			return result;
		}

		/// <summary>
		/// Saves all modified properties back to the ExifImage
		/// </summary>
		public void Save()
		{
			ExifProperty prop = null;

			// Only modified properties are written, through SetExifProperty, which ignores tags
			// the image does not hold.
			foreach (DictionaryEntry item in this.properties)
			{

				if (this.properties[item.Key] != null)
				{
					prop = (ExifProperty)this.properties[item.Key];

					if (prop.IsModified)
					{
						ExifUtilities.SetExifProperty(this.ExifImage, prop);
					}
				}
			}
		}

		// Initialize the property bag
		private void Initialize()
		{
			Type exifType = typeof(ExifCodes);
			FieldInfo[] objExifCodes = exifType.GetFields(BindingFlags.Public | BindingFlags.Static);

			foreach (FieldInfo item in objExifCodes)
			{
				try
				{
					// Names that appear twice in the enum throw on the second Add and are skipped,
					// so each name has one entry.
					this.properties.Add(item.Name, null);
				}
				catch
				{
				}
			}
		}

		// Refresh the Property collection with the image values
		private void GetProperties()
		{
			PropertyItem item = null;

			//null out the array
			foreach (object key in new ArrayList(this.properties.Keys))
			{
				if (this.properties[key] != null)
				{
					this.properties[key] = null;
				}
			}

			//retrieve the values
			if (ExifImage == null)
				return;
			ExifImage.PropertyIdList.GetEnumerator().Reset();

			foreach (int id in ExifImage.PropertyIdList)
			{
				try
				{
					item = ExifImage.GetPropertyItem(id);

					// Ids with no enum name give a null name, which fails the lookup and is
					// skipped by the catch.
					if (this.properties.ContainsKey(Enum.GetName(typeof(ExifCodes), (ExifCodes)item.Id)))
					{
						this.properties[Enum.GetName(typeof(ExifCodes), (ExifCodes)item.Id)] = new ExifProperty(item);
					}

				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Returns the value of this Exif Properties according to the Exif 2.1 standard
		/// </summary>
		/// <returns></returns>
		///<remarks>
		///	Returns a human readable string of the Exif data contained in the Exif properties.  Based
		///	on MSDN KB 324284.
		///	
		///	Formatting is based on the Exif v2.1 Standard as taken from
		///	http://www.pima.net/standards/it10/IT10C/IT10C_Index.htm
		///</remarks>
		public override string ToString()
		{
			string strExif = string.Empty;
			ExifProperty prop = null;
			StringBuilder sb = new StringBuilder(strExif);

			foreach (DictionaryEntry item in this.properties)
			{
				if (this.properties[item.Key] != null)
				{
					prop = (ExifProperty)this.properties[item.Key];

					if (prop != null)
					{
						// One line per loaded property: name, type and the formatted value.
						sb.Append(prop.Name + " (" + Enum.GetName(prop.Type.GetType(), prop.Type) + ") : " + prop.ToString() + "\n");
					}
				}
			}

			strExif = sb.ToString();
			return strExif;

		}
	}
}
