using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// A job type and the editors it can use (see JobTypeDefinition).
    /// </summary>
    public interface IJobTypeDefinition
    {
        /// <summary>
        /// The unique ID of the job type.
        /// </summary>
        string ID
        {
            get;
        }
        string DisplayText
        {
            get;
        }
        /// <summary>
        /// Other names under which jobs of this type were stored.
        /// </summary>
        List<string> EquivalentJobTypeNames
        {
            get;
        }
        /// <summary>
        /// True when jobs of this type can be imported.
        /// </summary>
        bool Import
        {
            get;
            set;
        }
        /// <summary>
        /// The file name of the job type's compatibility DLL, if any.
        /// </summary>
        string CompatibilityDLLFilename
        {
            get;
        }
        /// <summary>
        /// The file name of the job type's printing DLL, if any.
        /// </summary>
        string PrintingDLLFilename
        {
            get;
        }
        bool RequiresSelectionPlugin
        {
            get;
        }
        List<IEditorDefinition> EditorDefinitionsInDisplayOrder
        {
            get;
        }
        List<IJobTypeConfiguration> ValidJobTypeConfigurations
        {
            get;
        }
        /// <summary>
        /// The configuration to use when none is chosen.
        /// </summary>
        IJobTypeConfiguration FindDefaultConfiguration();
    }
}
