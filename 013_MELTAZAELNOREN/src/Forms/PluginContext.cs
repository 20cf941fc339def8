using MELTAZA.ELNOREN.Tools;


namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// Context for plugins
    /// </summary>
    public class PluginContext : IAboutPluginContext
    {
        /// <summary>
        /// Holds the .apdef path for plug-ins that support definition files; the loader sets it to
        /// an empty string for all others.
        /// </summary>
        private string fileName;

        /// <summary>
        /// The file name of the appdef file
        /// </summary>
        public string AnyText
        {
            get { return fileName; }
            set { fileName = value; }
        }

        private object myObject;

        /// <summary>
        /// This can be the OBTranslation
        /// </summary>
        public object AnyObject
        {
            get { return myObject; }
            set { myObject = value; }
        }
    }
}
