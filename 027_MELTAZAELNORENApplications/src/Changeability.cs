namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// How the selection of an editor may be changed automatically when the selection manager
    /// looks for the closest valid configuration (EditorDefinition.SelectionChangeableAutomatically,
    /// read by name from the definition files).
    /// </summary>
    public enum Changeability
    {
        /// <summary>
        /// The editor may be added and removed.
        /// </summary>
        OnceOff,
        /// <summary>
        /// The editor may be removed, but not added.
        /// </summary>
        AddRestricted,
        /// <summary>
        /// The editor may be added, but not removed.
        /// </summary>
        RemoveRestricted
    }
}
