namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// Selection and display state of one editor on the selection screen, kept apart from the
    /// shared EditorDefinition.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{EditorDefinition.EditorID,nq} - Selected: ({IsSelected,nq})")]
    public class EditorSelectionStatus
    {
        private bool isSelected;
        /// <summary>
        /// True if the editor has been selected to be added.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }
        private EditorDefinition editorDefinition;
        /// <summary>
        /// The definition of the editor (versioned object from the release manager).
        /// </summary>
        public EditorDefinition EditorDefinition
        {
            get { return editorDefinition; }
            set { editorDefinition = value; }
        }
        private AvailabilityStatus availability;
        /// <summary>
        /// If the editor definition has published versions, the AvailabilityStatus will
        /// indicate how recently published its versions are (determines risk information that
        /// accompanies its selection by the user).  Otherwise, the availability status will be 
        /// marked Unspecified (but still show this info).
        /// </summary>
        public AvailabilityStatus Availability
        {
            get { return availability; }
            set { availability = value; }
        }
        /// <summary>
        /// Whether or not the selection for this editor may be changed by the user (should it be automatically
        /// selected regardless, for example) or not
        /// </summary>
        public Changeability Changeable
        {
            // Reads and writes straight through to the EditorDefinition, so a change here applies
            // to every status that shares that definition. Throws when EditorDefinition is null.
            get { return this.EditorDefinition.SelectionChangeableAutomatically; }
            set { this.EditorDefinition.SelectionChangeableAutomatically = value; }
        }
        /// <summary>
        /// Indicates if the EditorDefinition is currently visible
        /// </summary>
        private bool isVisible = true;
        /// <summary>
        /// Indicates if the EditorDefinition is currently visible
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        private bool isEnabled = true;
        /// <summary>
        /// Indicates if the EditorDefinition is currently enabled
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// True if this editor definition is mutually exclusive with another
        /// editor definition when they are "siblings" (belong to the same parent)
        /// </summary>
        public bool IsMutuallyExclusiveWithSiblings
        {
            get
            {
                bool result = false;
                // False when there is no definition or no parent. Exclusivity is a property of the
                // parent, so all siblings share the same answer.
                if (this.EditorDefinition != null && this.editorDefinition.ParentEditor != null && this.editorDefinition.ParentEditor.SubEditorsAreExclusive)
                    result = true;
                return result;
            }
        }


    }
       


}
