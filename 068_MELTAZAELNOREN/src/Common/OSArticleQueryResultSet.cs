using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Common
{
    /// <summary>
    /// The entries an Options Selector query found, each with the properties asked for.
    /// </summary>
    public class OSArticleQueryResultSet
    {
        private readonly List<PropertyValueCollection> results;

        public OSArticleQueryResultSet(IEnumerable<PropertyValueCollection> results)
        {
            this.results = new List<PropertyValueCollection>(results);
        }

        public int ResultCount
        {
            get { return results.Count; }
        }

        public PropertyValueCollection this[int index]
        {
            get { return results[index]; }
        }
    }
}
