namespace MELTAZA.ELNOREN.Common
{
    /// <summary>
    /// The query engine of an Options Selector (its articles and catalogue), which a job keeps in
    /// the state value "osEngine" for the order report.
    /// </summary>
    public interface IOptionSelectorQueryable
    {
        /// <summary>
        /// Whether the engine's articles have a property of that name (e.g. a display name in
        /// one language).
        /// </summary>
        bool CheckPropertyExists(string propertyName);

        /// <summary>
        /// The articles of a product's component, by component name, each with the properties
        /// asked for.
        /// </summary>
        OSArticleQueryResultSet performQuery(string productName, string componentType, string componentName, PropertyValueCollection propertiesToReturn);

        /// <summary>
        /// The entries of a product's component whose properties have the values of the search
        /// criteria, each with the properties asked for.
        /// </summary>
        OSArticleQueryResultSet performQuery(PropertyValueCollection searchCriteria, PropertyValueCollection propertiesToReturn, string productName, string componentType);
    }
}
