using System.IO;

namespace MELTAZA.ELNOREN.Plugins
{
    /// <summary>
    /// The values are not consecutive, so code that relies on them should compare by name, not by
    /// ordering.
    /// </summary>
    public enum ApplicationUpdateStatus
    {
        NotRequired = 0,
        UpdateNeeded = 1,
        /// <summary>
        /// The update has been carried out.
        /// </summary>
        UPDATED = 2,
        /// <summary>
        /// This value covers both an unsupported server and a database too old for the provided
        /// scripts.
        /// </summary>
        NotPossible = 4
    }

    /// <summary>
    /// A native plugin that can be provided to the service to perform updates.
    /// </summary>
    public interface IApplicationUpdatePlugin
    {
        /// <summary>
        /// In a normal application startup, an updater can be flagged to take ownership of changes.
        /// The most important one is the name of the server to update, onto which the Database can be deployed.
        /// Default server will be a setting in the XML document as a server name or an ip address.
        /// </summary>
        /// <param name="defaultServer">Name of the server to update. If this is a null or empty string, the updater should attempt to connect
        /// to localhost</param>
        /// <param name="defaultUsername">Username to connect to database. If null or not set, a method of passthrough AD authentication should
        /// be used</param>
        /// <param name="defaultPassword">Password to connect to database. If null or not set, not password should be provided (see defaultUsername)</param>
        /// <MELTAZA.Name="DataSource Properties">Set Database connection details</MELTAZA.Name>
        void DSDatabaseSettings(string defaultServer, string defaultUsername, string defaultPassword);

        /// <summary>
        /// Perform a database update - including a backup. Will typically first call IsUpdateRequired to check 
        /// if an update is actually necessary.
        /// </summary>
        /// <MELTAZA.Name="DataSource Methods">Start database fragment update</MELTAZA.Name>
        bool PerformUpdate();

        /// <summary>
        /// Test if an Update is possible and can be carried out directly without backup.
        /// This function is separated so that an application startup process can request an update 
        /// from an external GUI
        /// </summary>
        /// <returns>Update not required, update required and possible, update required but not possible</returns>
        /// <MELTAZA.Name="DataSource Methods">Check if update required or possible</MELTAZA.Name>
        ApplicationUpdateStatus IsUpdateRequired();

        /// <summary>
        /// Simple plugin name
        /// </summary>
        /// <MELTAZA.Name="DataSource Properties">Plugin DataSource Name</MELTAZA.Name>
        string PluginName { get; }
        /// <summary>
        /// Data folder
        /// </summary>
        DirectoryInfo ObRootPath { get; set; }
    }
}
