namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// A definition that is read from and saved to a definition file.
    /// </summary>
    public interface IStorableDefinition
    {
        /// <summary>
        /// The definition file this definition is stored in.
        /// </summary>
        string SourceFile
        {
            get;
        }
    }
}
