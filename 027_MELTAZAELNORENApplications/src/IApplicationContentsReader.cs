using System.ComponentModel;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// Reads the application, job type and editor definitions (see ApplicationContentsManager).
    /// </summary>
    public interface IApplicationContentsReader
    {
        /// <summary>
        /// Reads the definitions from the files of the given folder.
        /// </summary>
        void PopulateFromXML(string xmlPath);
        /// <summary>
        /// All editor definitions, sorted by their ID.
        /// </summary>
        BindingList<IEditorDefinition> EditorDefinitionsSortedByID
        {
            get;
        }
    }
}
