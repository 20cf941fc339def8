namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// Base contract every add-on implements, whatever its job.
    /// </summary>
    public interface IObPlugin
    {
        /// <summary>
        /// Unique string identifying the plugin.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// The (arbitrary) name of the plugin.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Indicates the two-letter code for the plugin implementation's language on the default
        /// form sw-SE. (Note that this language code is not the code for the plugin code itself, which
        /// is always the same as the primary application.)
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// The rootPath of application where plugin are loaded from
        /// </summary>
        string RootPath { get; set; }

        /// <summary>
        /// True if the plugin is present and supports the necessary interace.
        /// </summary>
        bool Loadable { get; }

    }
}
