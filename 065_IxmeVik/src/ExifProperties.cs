using System;
using System.Reflection;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;

namespace IxmeVik
{
    #region ExifProperties

    /// <summary>
    ///		ExifProperties exposes EXIF formatted properties that may or may not be
    ///		available in any given image.  You must test for the property to not
    ///		be null before trying to use it since they are created dynamically and
    ///		are not listed in the collection property until they are available.
    /// </summary>
    public class ExifProperties
    {
        private System.Drawing.Image image;
        private Hashtable properties = new Hashtable();

        #region Constructors

        /// <summary>
        ///		Constructor
        /// </summary>
        /// <param name="image">Image with EXIF properties</param>
        public ExifProperties(System.Drawing.Image image)
        {
            // Keys must exist before GetProperties, which only fills keys already present.
            Initialize();
            this.image = image;

            // With a null image the table keeps every key and all values null.
            if (image != null)
            {
                GetProperties();
            }
        }
        #endregion

        /// <summary>
        ///		The GDI+ image that contains the EXIF data
        /// </summary>
        public System.Drawing.Image ExifImage
        {
            get { return image; }
            set
            {
                if (image != value)
                {
                    image = value;
                    // Setting null here leaves every key with a null value.
                    GetProperties();
                }
            }
        }

        /// <summary>
        ///		Test Property
        /// </summary>
        public Hashtable Properties
        {
            get { return properties; }
        }

        /// <summary>
        ///  Retreives an ExifProperty by Exif Code value.
        /// </summary>
        /// <param name="code">Exif Code for property of choice</param>
        /// <returns>
        /// ExifProperty if the image contains the property,
        /// null if the property does not exist
        /// </returns>
        public ExifProperty GetProperty(ExifCodes code)
        {
            ExifProperty prop = null;

            try
            {
                // Enum values shared by several names resolve to one name through GetName, so only
                // that key is ever filled or found.
                if (properties.ContainsKey(System.Enum.GetName(typeof(ExifCodes), code)))
                    prop = (ExifProperty)properties[System.Enum.GetName(typeof(ExifCodes), code)];
            }
            catch { }

            return prop;
        }

        /// <summary>
        ///		Set an ExifProperty's value. Use this to set ExifProperty values obtained
        ///		through the GetProperty() method.  Otherwise use ExifUtilities.SetExifProperty()
        ///		to set values that may not already exist.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="val"></param>
        /// <returns>
        ///		true if property set, false if property does not exist
        /// </returns>
        public bool SetProperty(ExifCodes code, byte[] val)
        {
            bool exists = false;
            ExifProperty property = null;

            try
            {
                // Hashtable returns null for a missing key rather than throwing, so false means
                // the image did not contain the tag.
                property = (ExifProperty)properties[System.Enum.GetName(typeof(ExifCodes), code)];

                if (property != null)
                {
                    exists = true;
                    // Errors from the setter, such as a null array, are swallowed and still return
                    // true.
                    property.Value = val;
                }
            }
            catch { }

            return exists;
        }

        /// <summary>
        ///		Saves all modified properties to the ExifImage
        ///		If the property does not exist it is created and added, otherwise
        ///		it is just updated.
        /// </summary>
        public void Save()
        {
            ExifProperty
            prop = null;

            // Writes back only properties flagged modified. SetExifProperty writes only tags
            // already in the image, so new tags are silently not created despite the summary.
            foreach (DictionaryEntry entry in properties)
            {
                if (properties[entry.Key] != null)
                {
                    prop = (ExifProperty)properties[entry.Key];

                    if (prop.IsModified)
                        ExifUtilities.SetExifProperty(this.ExifImage, prop);
                }
            }
        }

        /// <summary>
        ///		Builds the hastable using enumerated values included with this library
        ///		to ensure that the key names are the same as provided with the library.
        /// </summary>
        private void Initialize()
        {
            Type type = typeof(ExifCodes);
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);

            // Duplicate-valued enum names are still distinct field names, so each gets its own
            // key; the catch guards Add against a duplicate key.
            foreach (FieldInfo field in fields)
            {
                try
                {
                    properties.Add(field.Name, null);
                }
                catch { }
            }
        }

        /// <summary>
        ///		Builds a hastable using known EXIF properties found in the image.
        /// </summary>
        private void GetProperties()
        {
            PropertyItem item = null;

            // clear all the currently selected properties
            foreach (object key in new ArrayList(properties.Keys))
            {
                // Enumerating a copy of the keys lets values be assigned without
                // invalidating the enumerator.
                if (properties[key] != null)
                    properties[key] = null;
            }

            if (ExifImage == null)
                return;

            // loop through the actual properties supported by the image
            ExifImage.PropertyIdList.GetEnumerator().Reset();
            // Tags whose number is not in ExifCodes make GetName return null, and
            // ContainsKey(null) throws; the catch skips those tags.
            foreach (int propid in ExifImage.PropertyIdList)
            {
                try
                {
                    item = ExifImage.GetPropertyItem(propid);

                    if (properties.ContainsKey(System.Enum.GetName(typeof(ExifCodes), (ExifCodes)item.Id)))
                        properties[System.Enum.GetName(typeof(ExifCodes), (ExifCodes)item.Id)] = new ExifProperty(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// One line per present property, in Hashtable order, which is not stable.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            ExifProperty
            prop = null;
            StringBuilder stringBuilder = new StringBuilder(s);

            foreach (DictionaryEntry entry in properties)
            {
                if (properties[entry.Key] != null)
                {
                    prop = (ExifProperty)properties[entry.Key];

                    if (prop != null)
                        stringBuilder.Append(prop.Name + " (" + System.Enum.GetName(prop.Type.GetType(), prop.Type) + ") : " + prop.ToString() + "\n");
                }
            }

            s = stringBuilder.ToString();
            return s;
        }
    }

    #endregion
}
