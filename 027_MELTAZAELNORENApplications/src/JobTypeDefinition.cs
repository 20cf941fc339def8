using System;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// One job type: its editors keyed by "EditorID:EditorVersion", its configurations, and the
    /// flags that control import and deliverables.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("JobTypeDefinition: {ID,nq}")]
    public class JobTypeDefinition : IJobTypeDefinition, IStorableDefinition
    {
        private string id=""; 
        private int textID = -1;
        private int textIDShort = -1;
        public int TextID { get { return textID; } set { textID = value; } }
        public int TextIDShort { get { return textIDShort; } set { textIDShort = value; } }
        /// <summary>
        /// The job type identifier.
        /// </summary>
        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        private string sourceFile;
        /// <summary>
        /// The file from which this object definition was loaded.
        /// </summary>
        public string SourceFile
        {
            get
            {
                return sourceFile;
            }
            set
            {
                sourceFile = value;
            }
        }

        private string displayText;

        public string DisplayText
        {
            get { return displayText; }
            set { displayText = value; }
        }

        private string displayTextShort;

        public string DisplayTextShort
        {
            get { return displayTextShort; }
            set { displayTextShort = value; }
        }

        private Dictionary<string, EditorDefinition> allAvailableEditors = new Dictionary<string, EditorDefinition>();
        /// <summary>
        /// The editors that are available to be ordered for this job type
        /// </summary>
        public Dictionary<string, EditorDefinition> AvailableEditors
        {

            get
            {
                return allAvailableEditors;
            }
            set
            {
                allAvailableEditors = value;
            }
        }

        public List<IEditorDefinition> EditorDefinitionsInDisplayOrder
        {
            get
            {
                // Works on a copy of the values, so sorting never changes the dictionary. The
                // order is DisplayOrder, then EditorID, then EditorVersion.
                List<EditorDefinition> list = new List<EditorDefinition>(allAvailableEditors.Values);
                list.Sort(new Comparison<EditorDefinition>(EditorDefinition.CompareEditorDefinitionDisplayOrder));
                return list.ConvertAll<IEditorDefinition>(new Converter<EditorDefinition, IEditorDefinition>(ConvertEditorToInterface));
            }
        }

        /// <summary>
        /// Plain upcast needed because ConvertAll requires a Converter delegate.
        /// </summary>
        private IEditorDefinition ConvertEditorToInterface(EditorDefinition input)
        {
            return input;
        }

        private List<IJobTypeConfiguration> validJobTypeConfigurations = new List<IJobTypeConfiguration>();
        /// <summary>
        /// The available configurations 
        /// </summary>
        public List<IJobTypeConfiguration> ValidJobTypeConfigurations
        {
            get
            {
                return validJobTypeConfigurations;
            }
            set
            {
                validJobTypeConfigurations = value;
            }
        }

        private bool isDummy = false;
        /// <summary>
        /// True if, rather than the definition being read, one has been created (in memory -- dummy)
        /// as a replacement.  This occurs in cases where a definition could not be located, e.g. because
        /// a release file could not be found.  Processes performing importing of job type and application settings
        /// should check to determine whether a definition of the application or editors should be created.  If
        /// an application definition is unavailable (because the package and release files were missing), then
        /// the definition should be created in the database.
        /// </summary>
        public bool IsDummy
        {
            get { return isDummy; }
            set { isDummy = value; }
        }

        /// <summary>
        /// Adds a new editor definition to the collection of AvailableEditors for this JobType.
        /// </summary>
        /// <param name="editorDefinition"></param>
        public void AddEditorDefinition(EditorDefinition editorDefinition)
        {
            if (editorDefinition != null)
            {
                // The key includes the version, so two versions of the same editor can both be
                // present. A repeated ID and version is ignored, and the first one added is kept.
                if (AvailableEditors.ContainsKey(editorDefinition.EditorID + ":" + editorDefinition.EditorVersion))
                    return;
                AvailableEditors.Add(editorDefinition.EditorID+":"+editorDefinition.EditorVersion, editorDefinition);
            }
        }
        /// <summary>
        /// Add a new JobTypeConfiguration to the job type definition
        /// </summary>
        /// <param name="jobTypeConfiguration"></param>
        public void AddJobTypeConfiguration(JobTypeConfiguration jobTypeConfiguration)
        {
            // Sets the back-reference before adding, matching
            // ApplicationDefinition.AddJobTypeConfiguration, so each configuration knows both of
            // its ends.
            jobTypeConfiguration.JobTypeDefinition = this;
            ValidJobTypeConfigurations.Add(jobTypeConfiguration);
        }

        /// <summary>
        /// Copies all the values from the source definition into this object.
        /// </summary>
        /// <param name="sourceDefinition"></param>
        public void CopyFrom(JobTypeDefinition sourceDefinition)
        {
            if (sourceDefinition != null)
            {
                id = sourceDefinition.id;
                sourceFile = sourceDefinition.sourceFile;
                // The editor dictionary itself is shared, not copied, so later AddEditorDefinition
                // calls on either object affect both. Configurations and equivalent names are
                // appended, so a repeated copy duplicates them.
                allAvailableEditors = sourceDefinition.allAvailableEditors;
                validJobTypeConfigurations.AddRange(sourceDefinition.validJobTypeConfigurations);
                DisplayText = sourceDefinition.DisplayText;
                DisplayTextShort = sourceDefinition.DisplayTextShort;
                TextID = sourceDefinition.TextID;
                TextIDShort = sourceDefinition.TextIDShort;
                RequiresSelectionPlugin = sourceDefinition.RequiresSelectionPlugin;
                PrintingDLLFilename = sourceDefinition.PrintingDLLFilename;
                CompatibilityDLLFilename = sourceDefinition.CompatibilityDLLFilename;
                Import = sourceDefinition.Import;
                DeliverablesOTS = sourceDefinition.DeliverablesOTS;
                DeliverablesCustom = sourceDefinition.DeliverablesCustom;
                EquivalentJobTypeNames.AddRange(sourceDefinition.EquivalentJobTypeNames);
            }
        }

        /// <summary>
        /// A list of unique editors associated with this job type
        /// </summary>
        public List<IEditorDefinition> RelatedEditors
        {
            get
            {
                List<IEditorDefinition> result = null;
                if (ValidJobTypeConfigurations != null)
                {
                    result = new List<IEditorDefinition>();
                    foreach (IJobTypeConfiguration jobTypeConfiguration in ValidJobTypeConfigurations)
                    {
                        // The foreach casts each editor to EditorDefinition, so any other
                        // IEditorDefinition in a configuration throws InvalidCastException here.
                        foreach (EditorDefinition editorDefinition in jobTypeConfiguration.Editors)
                        {
                            if (!result.Contains(editorDefinition))
                            {
                                result.Add(editorDefinition);
                            }
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// A list of unique applications associated with this job type
        /// </summary>
        public List<IApplicationDefinition> RelatedApplications
        {
            get
            {
                List<IApplicationDefinition> result = null;
                if (ValidJobTypeConfigurations != null)
                {
                    result = new List<IApplicationDefinition>();
                    foreach (IJobTypeConfiguration jobTypeConfiguration in ValidJobTypeConfigurations)
                    {
                        // Skips configurations without an application, and lists each application
                        // only once.
                        if (jobTypeConfiguration.ApplicationDefinition != null && !result.Contains(jobTypeConfiguration.ApplicationDefinition))
                        {
                            result.Add(jobTypeConfiguration.ApplicationDefinition);
                        }
                    }
                }
                return result;
            }
        }


        private bool requiresSelectionPlugin;
        /// <summary>
        /// If true, the job type requires a variant selection plugin.
        /// </summary>
        public bool RequiresSelectionPlugin
        {
            get
            {
                return requiresSelectionPlugin;
            }
            set
            {
                requiresSelectionPlugin = value;
            }
        }

        private string compatibilityDLLFilename;
        /// <summary>
        /// The filename for compatibility options, if any
        /// </summary>
        public string CompatibilityDLLFilename
        {
            get { return compatibilityDLLFilename; }
            set { compatibilityDLLFilename = value; }
        }

        private string printingDLLFilename;
        /// <summary>
        /// The filename for printing options, if any
        /// </summary>
        public string PrintingDLLFilename
        {
            get { return printingDLLFilename; }
            set { printingDLLFilename = value; }
        }

        private bool placeholder;
        /// <summary>
        /// If true, this job type is just a placeholder (it was placed to improve logging for jobs that
        /// are imported).
        /// </summary>
        public bool Placeholder
        {
            get
            {
                return placeholder;
            }
            set
            {
                placeholder = value;
            }
        }

        private List<string> equivalentJobTypeNames = new List<string>();

        public List<string> EquivalentJobTypeNames
        {
            get { return equivalentJobTypeNames; }
            set { equivalentJobTypeNames = value; }
        }

        public string EquivalentJobTypeNamesStr
        {
            get
            {
                return String.Join(";", EquivalentJobTypeNames.ToArray());
            }
            set
            {
                // Same format as ImportableJobTypesStr: null or "" clears the list, and empty
                // segments are dropped.
                EquivalentJobTypeNames.Clear();
                if (!String.IsNullOrEmpty(value))
                    EquivalentJobTypeNames.AddRange(value.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        private bool deliverablesOTS = false;

        /// <summary>
        /// When used for jobs, indicates that the OTS generates plate/setups
        /// </summary>
        public bool DeliverablesOTS
        {
            get
            {
                return deliverablesOTS;
            }
            set
            {
                deliverablesOTS = value;
            }
        }

        private bool deliverablesCustom = false;

        /// <summary>
        /// Only for job type definitions, indicates that the OP/OperatorStation provides setups/plates
        /// </summary>
        public bool DeliverablesCustom
        {
            get { return deliverablesCustom; }
            set { deliverablesCustom = value; }
        }

        private bool import = false;

        /// <summary>
        /// Indicates that the job type uses the importer for order/job data from external software, e.g. eCommerce
        /// </summary>
        public bool Import
        {
            get { return import; }
            set { import = value; }
        }

        /// <summary>
        /// A negative PreferenceForDefault excludes a configuration. Among the rest, the lowest
        /// value wins; for example, 2 and 0 give the one with 0. On ties the first in list order
        /// wins. Returns null if no configuration qualifies.
        /// </summary>
        public IJobTypeConfiguration FindDefaultConfiguration()
        {
            JobTypeConfiguration result = null;
            // The foreach casts each entry to JobTypeConfiguration, so any other
            // IJobTypeConfiguration in the list throws InvalidCastException.
            foreach (JobTypeConfiguration possibleResult in validJobTypeConfigurations)
            {
                if (possibleResult.PreferenceForDefault > -1)
                {
                    if (result == null || (possibleResult.PreferenceForDefault < result.PreferenceForDefault))
                    {
                        result = possibleResult;
                    }
                }
            }
            return result;
        }
       




    }
}
