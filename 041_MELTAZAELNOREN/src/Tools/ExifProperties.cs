using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Reflection;

namespace MELTAZA.ELNOREN.Tools
    {
    /// <summary>
    /// Class containing, as a collection, all ExifProperties known for a jpeg image file.
    /// </summary>
    public class ExifProperties
        {
        /// <summary>
        /// When image is null the property list stays full of empty entries.
        /// </summary>
        Image image;
        /// <summary>
        /// Keys are ExifCodes member names, and values stay null until the image has a matching
        /// tag.
        /// </summary>
        Hashtable properties = new Hashtable();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="image">Jpeg Image to retrieve attributes from.</param>
        public ExifProperties(Image image)
            {
            // Keys must be seeded before reading, because GetProperties only fills names that
            // already exist.
            Initialize();
            this.image = image;
            if (image != null)
                {
                GetProperties();
                }
            }


        /// <summary>
        /// Allows to get/set the associated image.
        /// </summary>
        public Image ExifImage
            {
            get
                {
                return image;
                }
            // Assigning null clears the entries from the previous image and reads no tags.
            set
                {
                if (image != value)
                    {
                    image = value;
                    GetProperties();
                    }
                }
            }

        /// <summary>
        /// Get the hashtable of properties.
        /// </summary>
        public Hashtable Properties {get{return properties;}}


        /// <summary>
        /// Retrieves the property specified by the ExifCodes code.
        /// </summary>
        /// <param name="code">ExifCodes code to retrieve.</param>
        /// <returns>ExifProperty or null for the given code.</returns>
        public ExifProperty GetProperty(ExifCodes code)
            {
            ExifProperty prop = null;

            try
                {
                // Aliased enum values share a name, so they map to the same entry.
                if (properties.ContainsKey(System.Enum.GetName(typeof(ExifCodes),code)))
                    {
                    prop = (ExifProperty)properties[System.Enum.GetName(typeof(ExifCodes),code)];
                    }
                }
            catch{}

            return prop;
            }

        /// <summary>
        /// Set the Value for the specified code if it exists in the
        /// collection.
        /// </summary>
        /// <param name="code">Code to set.</param>
        /// <param name="val">New value in byte array form.</param>
        /// <returns>True if new value is set, else false.</returns>
        public bool SetProperty(ExifCodes code, byte[] val)
            {
            bool set = false;
            ExifProperty prop = null;
            try
                {
                // Only codes that were read from the image have a non-null entry, so codes the
                // image lacks return false. A null val throws inside Value and is swallowed, yet
                // set has already become true.
                prop = (ExifProperty)properties[System.Enum.GetName(typeof(ExifCodes), code)];
                if (prop != null)
                    {
                    set = true;
                    prop.Value = val;
                    }
                }
            catch { }


            return set;
            }


        /// <summary>
        /// Will save any modified ExifProperties. This method does not save the image.
        /// </summary>
        public void Save()
            {
            ExifProperty prop = null;
            // Only entries marked modified are written, and they go to the image in memory, not to
            // a file.
            foreach (DictionaryEntry de in properties)
                {
                if (properties[de.Key] != null)
                    {
                    prop = (ExifProperty)properties[de.Key];

                    if (prop.IsModified)
                        ExifUtilities.SetExifProperty(ExifImage, prop);
                    }
                }
            }

        #region Internals
        void Initialize()
            {
            Type type = typeof (ExifCodes);
            FieldInfo[] fields = type.GetFields (BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo field in fields)
                {
                try
                    {
                    // Add throws on a duplicate name and that entry is skipped, so each name is
                    // seeded once.
                    properties.Add(field.Name,null);
                    }
                catch{}
                }
            }

        void GetProperties()
            {
            PropertyItem item = null;

            // Keys are copied into a new list, because assigning through the live key collection
            // while enumerating it would throw.
            foreach (object key in new ArrayList(properties.Keys))
                {
                if (properties[key] != null)
                    {
                    // Clears entries from a previous image so its tags are not kept.
                    properties[key] = null;
                    }
                }
               
            if (ExifImage == null)
                return;
            ExifImage.PropertyIdList.GetEnumerator().Reset();
            foreach (int id in ExifImage.PropertyIdList)
                {
                try
                    {
                    item = ExifImage.GetPropertyItem(id);
                    // Ids not defined in ExifCodes get a null name, and ContainsKey(null) throws;
                    // the catch skips such tags.
                    if (properties.ContainsKey(System.Enum.GetName(typeof(ExifCodes), (ExifCodes)item.Id)))
                        {
                        properties[System.Enum.GetName(typeof(ExifCodes),(ExifCodes)item.Id)] = new ExifProperty(item);
                        }
                    }
                catch{}
                }
            }
        #endregion

        /// <summary>
        /// Override to provide useful information on this object.
        /// </summary>
        /// <returns>string of all Exif values</returns>
        public override string ToString()
            {
            string val = string.Empty;
            ExifProperty ex = null;

            StringBuilder sb = new StringBuilder(val);

            foreach (DictionaryEntry de in properties)
                {
                if (properties[de.Key] != null)
                    {
                    ex = (ExifProperty)properties[de.Key];
                    // Each value is printed on its own line as "Name (Type) : value".
                    if (ex != null)
                        sb.Append(ex.Name + " (" + System.Enum.GetName(ex.Type.GetType(),ex.Type) + ") : " + ex.ToString() + "\n");
                    }
                }

            val = sb.ToString();
            return val;
            }
        }
    }
