namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// An editor that a job type can contain (see EditorDefinition).
    /// </summary>
    public interface IEditorDefinition
    {
        /// <summary>
        /// The unique ID of the editor.
        /// </summary>
        string EditorID
        {
            get;
        }
        string EditorVersion
        {
            get;
        }
        /// <summary>
        /// The DLL that holds the editor.
        /// </summary>
        IOBFileReference EditorDLL
        {
            get;
        }
        /// <summary>
        /// The class of the editor in EditorDLL.
        /// </summary>
        string EditorClassName
        {
            get;
        }
        /// <summary>
        /// The editor this one is a sub-editor of, or null.
        /// </summary>
        IEditorDefinition ParentEditor
        {
            get;
        }
        bool IsDummy
        {
            get;
        }
        bool IsVisible
        {
            get;
        }
        bool HideSubEditors
        {
            get;
        }
        bool SubEditorsAreExclusive
        {
            get;
        }
        bool SubEditorSelectionImpliesParentSelection
        {
            get;
        }
        bool ParentSelectionImpliesSubEditorSelection
        {
            get;
        }
        bool ParentSelectionImpliesSubEditorEnablement
        {
            get;
        }
        /// <summary>
        /// The indent level of the editor, its parents' levels included.
        /// </summary>
        int GetOverallIndentLevel();
    }
}
