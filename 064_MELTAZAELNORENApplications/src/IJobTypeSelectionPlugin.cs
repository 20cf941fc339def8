using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// Different plugin operations are performed using the Do method. The operation to perform
    /// is identified by a taskName string, and some object which may be null.
    /// 
    /// The ActionOccurred event fires each time a new job type description should be exposed to the parent application.
    /// </summary>    
    public interface IJobTypeSelectionPlugin : IObPlugin
    {
        /// <summary>
        /// Job type identifier this plugin supplies.
        /// </summary>
        string JobTypeID { get; }
        Int32 PluginVersion { get; }


        /// <summary>
        /// Runs the operation named by taskName; parameters and the result depend on the task, and
        /// parameters may be null.
        /// </summary>
        Object Do(string taskName, Object parameters);

        /// <summary>
        /// Fires when a new list of jobtype descriptions should be exposed to the parent application.<br />
        /// a new return value triggers ActionOccured
        /// </summary>        
        event EventHandler<GenericPluginEventArgs> ActionOccurred;

        /// <summary>
        /// the user has chosen a jobtype to be created.<br />
        /// <i>the identifier has been sent building up task structure - GenericPluginEventArgs.Values[0] = "createTask"
        /// and GenericPluginEventArgs.Values[1] = the jobtype identifer</i>
        /// </summary>
        event EventHandler SelectionConfirmed;


        /// <summary>
        /// plugin and parent application should stop fullfill operation.
        /// </summary>
        event EventHandler SelectionCancelled;

        /// <summary>
        /// Indicates that the plugin is operating in Production mode
        /// </summary>
        bool IsProductionMode
        {
            // Mode flags are set by the host; both have setters, so the interface itself does not
            // keep them exclusive.
            get;
            set;
        }

        /// <summary>
        /// Indicates that the plugin is operating in Professional mode
        /// </summary>
        bool IsProfessionalMode
        {
            get;
            set;
        }


        /// <summary>
        /// Indicates if plugin is available
        /// </summary>        
        bool IsAvailable { get; }

        /// <summary>
        /// Indicates if plugin is checked to be visibles in applications control list
        /// </summary>        
        bool IsVisible { get; }


        /// <summary>
        /// list of application identifiers that are already installed and are available for adding new jobtypes.
        /// </summary>
        IList<string> InstalledApplicationIDs
        {
            // Write-only: the host pushes the installed application identifiers in, and the plugin
            // cannot hand them back through this interface.
            set;
        }


        /// <summary>
        /// Invokes the parent connector to provide a control instance to be used as a control representing 
        /// the plugin on the parent application's user interface.
        /// </summary>
        Control GetJobTypeSelectionControlInstance();

        /// <summary>
        /// The editors the user has chosen in the plugin's control, read when SelectionConfirmed
        /// fires; the host looks up the job type configuration they make up.
        /// </summary>
        ICollection<IEditorDefinitionMinimal> CurrentlySelectedConfiguration { get; }
    }



}
