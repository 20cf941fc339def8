namespace MELTAZA.ELNOREN.Applications
{
    public interface IEditorDefinitionMinimal
    {
        /// <summary>
        /// The unique ID of the editor. 
        /// </summary>
        string EditorID
        {
            get;
        }
        /// <summary>
        /// The version of the editor.
        /// </summary>
        string EditorVersion
        {
            get;
        }
    }
}
