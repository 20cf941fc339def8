using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// One valid combination of editors of a job type in an application (see JobTypeConfiguration).
    /// </summary>
    public interface IJobTypeConfiguration
    {
        string ID
        {
            get;
        }
        IJobTypeDefinition JobTypeDefinition
        {
            get;
        }
        IApplicationDefinition ApplicationDefinition
        {
            get;
            set;
        }
        List<IEditorDefinition> Editors
        {
            get;
        }
        /// <summary>
        /// The editors that a job of this configuration loads, in display order.
        /// </summary>
        List<IEditorDefinition> LoadableEditors
        {
            get;
        }
        bool ContainsEditorWithID(string editorID);
        /// <summary>
        /// True when the given editors make up this configuration.
        /// </summary>
        bool EquivalentToEditorCombination(List<IEditorDefinition> comparisonEditors, bool exactMatchOnly, bool includeVersionNumbersInComparison);
    }
}
