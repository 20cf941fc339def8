using MELTAZA.ELNOREN.Editors;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// The loader's job type selection editor (059), kept apart so that the loader builds while
    /// that editor is still left out.
    /// </summary>
    public partial class AboutPluginLoader
    {
        /// <summary>
        /// Der Editor für die Auswahl des Auftragstyps.
        /// </summary>
        private JobTypeSelectionEditor jobTypeSelectionEditor;
        /// <summary>
        /// Der Editor für die Auswahl des Auftragstyps.
        /// </summary>
        public JobTypeSelectionEditor JobTypeSelection
        {
            get { return jobTypeSelectionEditor; }
            set { jobTypeSelectionEditor = value; }
        }
    }
}
