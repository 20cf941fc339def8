namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// Whether an editor of a job type can be chosen with the current selection (see
    /// JobTypeSelectionManager). NotAvailable editors get no control on the selection screen;
    /// Unavailable and NotOkayToAdd ones are shown greyed out.
    /// </summary>
    public enum AvailabilityStatus
    {
        /// <summary>
        /// A valid configuration holds the editor together with the current selection.
        /// </summary>
        Available,
        /// <summary>
        /// Some valid configuration holds the editor, but none together with the current selection.
        /// </summary>
        NotOkayToAdd,
        /// <summary>
        /// No valid configuration holds the editor.
        /// </summary>
        Unavailable,
        NotAvailable
    }
}
