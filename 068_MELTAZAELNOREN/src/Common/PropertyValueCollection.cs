using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Common
{
    /// <summary>
    /// Properties by name with their values: the properties a query asks for, its search
    /// criteria, or an entry found.
    /// </summary>
    public class PropertyValueCollection
    {
        private readonly Dictionary<string, PropertyValues> properties = new Dictionary<string, PropertyValues>();

        /// <summary>
        /// The values of a property (none when it was only asked for).
        /// </summary>
        public PropertyValues this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        /// <summary>
        /// A property without a value: one a query asks for.
        /// </summary>
        public void Add(string propertyName)
        {
            if (!properties.ContainsKey(propertyName))
            {
                properties.Add(propertyName, new PropertyValues());
            }
        }

        /// <summary>
        /// A property with a value: a search criterion or a value found.
        /// </summary>
        public void Add(string propertyName, object value)
        {
            Add(propertyName);
            properties[propertyName].Values.Add(value);
        }

        public bool propertyExists(string propertyName)
        {
            return properties.ContainsKey(propertyName);
        }
    }
}
