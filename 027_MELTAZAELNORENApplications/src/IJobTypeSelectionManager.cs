namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// Keeps the editors selected for a job type valid (see JobTypeSelectionManager).
    /// </summary>
    public interface IJobTypeSelectionManager
    {
        /// <summary>
        /// True when the selected editors make up a valid configuration.
        /// </summary>
        bool CurrentEditorSelectionValid
        {
            get;
        }
        /// <summary>
        /// The configuration that the selected editors make up, or null.
        /// </summary>
        IJobTypeConfiguration GetMatchingConfiguration();
        void SelectConfiguration(IJobTypeConfiguration configurationToSelect);
    }
}
