using System;
using System.Drawing.Imaging;

namespace MELTAZA.ELNOREN.Tools
    {
    /// <summary>
    /// Contains description of an image attribute (tag).
    /// </summary>
    public class ExifProperty
        {
        int id;
        int type;
        int length;
        byte[] data;
        /// <summary>
        /// Stays Unknown when the raw id or type is not defined in the enum; the raw values are
        /// still kept in id and type.
        /// </summary>
        ExifCodes knownCode = ExifCodes.Unknown;
        ExifTypes knownType = ExifTypes.Unknown;

        bool modified;

        /// <summary>
        /// Retrieve this depiction of this property. This is the image attribute data as a byte array.
        /// </summary>
        /// <param name="property">System EXIF propoerty. Object is constructed based on this image attribute context.</param>
        public ExifProperty(PropertyItem property)
            {
            id = property.Id;
            type = property.Type;
            // Keeps the same array that the PropertyItem holds, not a copy.
            data = property.Value;
            length = property.Len;

            // IsDefined only succeeds for values present in the enum, so the casts below never
            // produce an undefined enum value.
            if (System.Enum.IsDefined(knownCode.GetType(), id))
                knownCode = (ExifCodes)id;

            if (System.Enum.IsDefined(knownType.GetType(), type))
                knownType = (ExifTypes)type;
            }


        /// <summary>
        /// Contruct one of these, based on the context of an existing PropertyItem.
        /// </summary>
        /// <param name="id">Exif ID code.</param>
        /// <param name="type">Exif data type.</param>
        /// <param name="data">Data as a byte array.</param>
        /// <param name="length">Length of data array.</param>
        public ExifProperty(int id, int type, byte[] data, int length)
            {
            this.id = id;
            this.type = type;
            this.data = data;
            this.length = length;

            if (System.Enum.IsDefined(knownCode.GetType(), this.id))
                knownCode = (ExifCodes)this.id;

            if (System.Enum.IsDefined(knownType.GetType(), this.type))
                knownType = (ExifTypes)this.type;
            }

        /// <summary>
        /// Retrieve the ExifTypes associated with this ExifProperty.
        /// </summary>
        /// <value>Enum of ExifTypes</value>
        public ExifTypes Type { get {return knownType;}}

        /// <summary>
        /// Retrieve the ExifCodes value.
        /// </summary>
        /// <value>Enum ExifCodes</value>
        public ExifCodes ID { get {return knownCode;} }

        /// <summary>
        /// Retrieve name of the Exif property.
        /// </summary>
        /// <value>Exif ID name.</value>
        public string Name { get { return System.Enum.GetName(ID.GetType(),ID);}}

        /// <summary>
        /// Allow to get/set the data value in its raw form.
        /// </summary>
        /// <value>
        /// Byte array containing the attribute data.
        /// </value>
        public byte[] Value 
            { 
            get
                {
                return data;
                }
            set
                {
                // Only a different array reference counts as a change. Editing the existing array
                // in place does not set modified, so Save would skip it.
                if (data != value)
                    {
                    data = value;
                    // Length follows the new array, so a null value throws here.
                    length = value.Length;
                    modified = true;
                    }
                }
            }

        /// <summary>
        /// Retrieve the length of the data value.
        /// </summary>
        public int Length {get{return length;}}

        /// <summary>
        /// Determine whether the ExifCode is in the known list. This property is omly relevant
        /// when a PropertyItem is passed as the initializer.
        /// </summary>
        public bool IsKnownID {get{return (knownCode != ExifCodes.Unknown);}}

        /// <summary>
        /// Has the value of this property been modified.
        /// </summary>
        public bool IsModified {get{return modified;}}

        /// <summary>
        /// Retrieve the value as a signed byte.
        /// </summary>
        /// <returns>singed byte</returns>
        public sbyte ToSByte()
            {
            return ExifUtilities.GetSBytePropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as an unsigned byte.
        /// </summary>
        /// <returns>unsigned byte</returns>
        public byte ToUByte()
            {
            return ExifUtilities.GetUBytePropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as a signed short.
        /// </summary>
        /// <returns>signed short</returns>
        public Int16 ToSShort()
            {
            return ExifUtilities.GetSShortPropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as an unsigned short.
        /// </summary>
        /// <returns>unsigned short</returns>
        public UInt16 ToUShort()
            {
            return ExifUtilities.GetUShortPropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as a signed long.
        /// </summary>
        /// <returns>signed long</returns>
        public Int32 ToSLong()
            {
            return ExifUtilities.GetSLongPropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as an unsigned long.
        /// </summary>
        /// <returns>unsigned long</returns>
        public UInt32 ToULong()
            {
            return ExifUtilities.GetULongPropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as a signed rational (fraction).
        /// </summary>
        /// <returns>signed rational as SRational</returns>
        public ExifSFraction ToSRational()
            {
            return ExifUtilities.GetSRationalPropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as an unsigned rational (fraction).
        /// </summary>
        /// <returns>unsigned rational as URational</returns>
        public ExifUFraction ToURational()
            {
            return ExifUtilities.GetURationalPropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as a float.
        /// </summary>
        /// <returns>float</returns>
        public float ToFloat()
            {
            return ExifUtilities.GetFloatPropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as a double.
        /// </summary>
        /// <returns>double</returns>
        public double ToDouble()
            {
            return ExifUtilities.GetDoublePropertyValue(this);
            }

        /// <summary>
        /// Retrieve the value as a string of hex values.
        /// </summary>
        /// <returns>value as a series of hex values</returns>
        public string ToUndefined()
            {
            return ExifUtilities.GetUndefinedPropertyValue(this);
            }


        /// <summary>
        /// Retrieve the value as a string.
        /// </summary>
        /// <returns>string</returns>
        public string ToAsciiString()
            {
            return ExifUtilities.GetStringPropertyValue(this);
            }

        /// <summary>
        /// Convert to a printable string.
        /// </summary>
        /// <returns>Value translated to a human readable string.</returns>
        public override string ToString()
            {
            return ExifUtilities.FormatExifProperty(this);
            }
        }
    }
