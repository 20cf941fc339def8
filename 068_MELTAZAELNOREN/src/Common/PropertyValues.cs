using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Common
{
    /// <summary>
    /// The values of one property of an Options Selector entry.
    /// </summary>
    public class PropertyValues
    {
        private readonly List<object> values = new List<object>();

        public List<object> Values
        {
            get { return values; }
        }

        /// <summary>
        /// The first value, or defaultValue when the property has none.
        /// </summary>
        public object getFirstValueOrDefault(object defaultValue)
        {
            return values.Count > 0 ? values[0] : defaultValue;
        }
    }
}
