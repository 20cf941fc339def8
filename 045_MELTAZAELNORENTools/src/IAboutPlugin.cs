using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Tools
{
    #region InterfaceDeclarations

    /// <summary>
    /// Summary description for IAboutPlugin.
    /// </summary>
    public interface IAboutPlugin 
    {
        /// <summary>
        /// Unique identifier of the plugin
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Returns the name of the Plugin
        /// e.g. Polish Language-Plugin
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Flag indicates if this plugin 
        /// is AppDef compatible. If true 
        /// the user control with interface 
        /// properties will be loaded from 
        /// AppData (dataset).
        /// </summary>
        bool AppdefCompatibility { get; }

        /// <summary>
        ///  Available IDataAccess Interfaces:
        ///      Blob_Data
        ///      Blob_ActiveData
        ///      Blob_PassiveData
        ///      StatTable
        ///      Attributes
        ///      AppData
        /// </summary>
        void PerformAction(MELTAZA.ELNOREN.Tools.IAboutPluginContext context);

        /// <summary>
        /// Display the Name and UniqueIndentifier of the Plugin
        /// e.g. "Name [UniqueIdentifier]"
        /// </summary>
        /// <returns></returns>
        string ToString();

        /// <summary>
        /// The control the host shows for this plug-in.
        /// </summary>
        UserControl ProvidedUserControl { get; }
    }

    /// <summary>
    /// Summary description for IAboutPluginContext.
    /// </summary>
    public interface IAboutPluginContext
    {
        /// <summary>
        /// General-purpose values passed between the host and the plug-in through PerformAction;
        /// their meaning is set by each plug-in.
        /// </summary>
        string AnyText { get; set; }
        object AnyObject { get; set; }
    }

    #endregion
}
