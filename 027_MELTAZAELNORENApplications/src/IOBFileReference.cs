namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// A file below the program's root folder (see OBFileReference).
    /// </summary>
    public interface IOBFileReference
    {
        /// <summary>
        /// The full path of the file.
        /// </summary>
        string FullPath
        {
            get;
            set;
        }
        /// <summary>
        /// The file's name without its folder.
        /// </summary>
        string Filename
        {
            get;
            set;
        }
        /// <summary>
        /// The folder of the file, relative to OBRootPath.
        /// </summary>
        string RelativeDirectoryName
        {
            get;
            set;
        }
        /// <summary>
        /// The program's root folder.
        /// </summary>
        string OBRootPath
        {
            get;
            set;
        }
    }
}
