/*
 * Holds one application's definition: its ID, source file, display texts and text IDs, version and
 * kit build, ordering settings, and the job type configurations it belongs to.
 * AddJobTypeConfiguration links each configuration back to this object before listing it.
 * RelatedEditors and RelatedJobTypes walk the configuration list and return each editor or job
 * type once, in the order first met. CopyFrom pulls every value from another definition.
 * ImportableJobTypesStr turns the importable job type list into one semicolon-joined string and
 * back.
 */
using System;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Applications
{
    [System.Diagnostics.DebuggerDisplay("ApplicationDefinition: {ID,nq} ({AppVersion,nq})")]
    public class ApplicationDefinition : IApplicationDefinition, IStorableDefinition
    {
        private string id;
        /// <summary>
        /// The unique ID for this application definition.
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

        /// <summary>
        /// Starts as an empty list. If the setter stores null, RelatedEditors and RelatedJobTypes
        /// return null rather than an empty list.
        /// </summary>
        private List<IJobTypeConfiguration> validJobTypeConfigurations = new List<IJobTypeConfiguration>();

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

        private string sourceFile;
        /// <summary>
        /// Where the definition was loaded from.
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

        private bool isDummy = false;

        private string displayText;

        private string displayTextShort;

        public string DisplayTextShort
        {
            get { return displayTextShort; }
            set { displayTextShort = value; }
        }

        public string DisplayText
        {
            get { return displayText; }
            set { displayText = value; }
        }

        private int textID = -1;

        public int TextID
        {
            get { return textID; }
            set { textID = value; }
        }

        private int textIDShort = -1;

        public int TextIDShort
        {
            get { return textIDShort; }
            set { textIDShort = value; }
        }

        /// <summary>
        /// Add a new JobTypeConfiguration to the job type definition
        /// </summary>
        /// <param name="jobTypeConfiguration"></param>
        public void AddJobTypeConfiguration(IJobTypeConfiguration jobTypeConfiguration)
        {
            // The back-reference is set before the add, so any code reading the list sees
            // configurations that already point here. Duplicates are not checked: adding the same
            // configuration twice lists it twice.
            jobTypeConfiguration.ApplicationDefinition = this;
            ValidJobTypeConfigurations.Add(jobTypeConfiguration);
        }

        public bool IsDummy
        {
            get { return isDummy; }
            set { isDummy = value; }
        }

        /// <summary>
        /// A list of unique editors associated with this application
        /// </summary>
        public List<IEditorDefinition> RelatedEditors
        {
            get
            {
                // Stays null only when the configuration list is null; with no configurations the
                // result is an empty list.
                List<IEditorDefinition> result = null;
                if (ValidJobTypeConfigurations != null)
                {
                    result = new List<IEditorDefinition>();
                    foreach (IJobTypeConfiguration jobTypeConfiguration in ValidJobTypeConfigurations)
                    {
                        foreach (IEditorDefinition editorDefinition in jobTypeConfiguration.Editors)
                        {
                            // Contains keeps one copy of each editor, in first-seen order. For
                            // example, configurations with editors [E1, E2] and [E2, E3] yield
                            // [E1, E2, E3].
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
        /// A list of unique job types associated with this application
        /// </summary>
        public List<IJobTypeDefinition> RelatedJobTypes
        {
            get
            {
                List<IJobTypeDefinition> result = null;
                if (ValidJobTypeConfigurations != null)
                {
                    result = new List<IJobTypeDefinition>();
                    foreach (IJobTypeConfiguration jobTypeConfiguration in ValidJobTypeConfigurations)
                    {
                        // Configurations without a job type are skipped here, so a null never
                        // enters the result.
                        if (jobTypeConfiguration.JobTypeDefinition != null && !result.Contains(jobTypeConfiguration.JobTypeDefinition))
                        {
                            result.Add(jobTypeConfiguration.JobTypeDefinition);
                        }
                    }
                }
                return result;
            }
        }

        private string appVersion;

        private int kitBuild;

        /// <summary>
        /// A string summarizing the software version
        /// </summary>
        public string AppVersion
        {
            get { return appVersion; }
            set { appVersion = value; }
        }

        public int KitBuild
        {
            get { return kitBuild; }
            set { kitBuild = value; }
        }

        public void CopyFrom(ApplicationDefinition applicationDefinition)
        {
            // A null source leaves this object unchanged.
            if (applicationDefinition != null)
            {
                id = applicationDefinition.id;
                // AddRange appends to the configurations already held instead of replacing them.
                // The copied configurations keep whatever ApplicationDefinition they had, because
                // AddJobTypeConfiguration is not called.
                validJobTypeConfigurations.AddRange(applicationDefinition.validJobTypeConfigurations);
                sourceFile = applicationDefinition.sourceFile;
                DisplayText = applicationDefinition.DisplayText;
                DisplayTextShort = applicationDefinition.DisplayTextShort;
                TextID = applicationDefinition.TextID;
                TextIDShort = applicationDefinition.TextIDShort;
                AppVersion = applicationDefinition.AppVersion;
                KitBuild = applicationDefinition.KitBuild;
                ProductID = applicationDefinition.ProductID;
                AllowsOrdering = applicationDefinition.AllowsOrdering;
                IsDummy = applicationDefinition.IsDummy;
                // Also appends, so importable job types already present stay in the list.
                ImportableJobTypes.AddRange(applicationDefinition.ImportableJobTypes);
            }
        }

       

        private List<string> importableJobTypes = new List<string>();

        /// <summary>
        /// A list of job types that can be imported using this application version
        /// </summary>
        public List<string> ImportableJobTypes
        {
            get { return importableJobTypes; }
            set { importableJobTypes = value; }
        }

        public string ImportableJobTypesStr
        {
            get
            {
                // Joins with ";". For example, ["A", "B"] gives "A;B", and an empty list gives an
                // empty string.
                return String.Join(";", ImportableJobTypes.ToArray());
            }
            set
            {
                // The list is cleared first, so a null or empty value leaves it empty. Empty
                // pieces are dropped: "A;;B;" gives ["A", "B"].
                ImportableJobTypes.Clear();
                if (!String.IsNullOrEmpty(value))
                    ImportableJobTypes.AddRange(value.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// New definitions may be ordered until this is set to false.
        /// </summary>
        private bool allowsOrdering = true;
        /// <summary>
        /// If true (default), this application may be ordered from OligoBuilder (e.g. in the EPF Chooser)
        /// </summary>
        public bool AllowsOrdering
        {
            get { return allowsOrdering; }
            set { allowsOrdering = value; }
        }

        private string productID;
        /// <summary>
        /// The ID of the orderable product associated with this Application (required for defining orderable applications).
        /// </summary>
        public string ProductID
        {
            get { return productID; }
            set { productID = value; }
        }
    }
}
