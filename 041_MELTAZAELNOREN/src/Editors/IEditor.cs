using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Security.Principal;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Tools.Undo;

namespace MELTAZA.ELNOREN.Editors
{
    //'SuccessFlags' is used to indicate the outcome of the save operation
    [Flags]
    public enum SuccessFlags : Int16
    {   sfSuccessful = 0x01,
        /// <summary>
        /// Bit values so outcomes can be combined and tested with a mask; no member is zero, so a
        /// result of 0 carries no outcome.
        /// </summary>
        sfUnsuccessful = 0x02,
        sfCancelledByUser = 0x04,
        sfSystemError = 0x08
    }

    //'SaveData' is used to specify on what basis the save operation is being performed
    [Flags]
    public enum SaveData : Int16
    {   sdSaveNormal	= 0x01,
        /// <summary>
        /// Each basis is its own bit, so one save call can ask for several at once, for example
        /// sdSaveNormal | sdSavePrint gives 0x81.
        /// </summary>
        sdSaveAsNew		= 0x02,
        sdEmailNow		= 0x04,
        sdSaveXML		= 0x08,
        sdDsShutDown	= 0x10,
        sdUserInteract	= 0x20,
        sdChangJobRef	= 0x40,
        sdSavePrint		= 0x80,
        /// <summary>
        /// Each member has a bit of its own; the highest, 0x800, still fits in the Int16 base type.
        /// </summary>
        sdSaveManufacture = 0x100,
        Final = 0x200,
        TargetDataBase = 0x400,
        ZenvaLiaCancelEditor = 0x800
    }

    /// <summary>
    /// Unlike the other delegates this one returns SuccessFlags, so the raiser reads the save
    /// outcome straight from the handler.
    /// </summary>
    public delegate SuccessFlags SaveMyDataEventHandler(object sender, SaveMyDataEventArgs e);
    public delegate void TabSwitchRequestedEventHandler(object sender, TabSwitchRequestedEventArgs e);
    public delegate void OrderSummaryRequestedEventHandler(object sender, OrderSummaryRequestedEventArgs e);
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
    public delegate void StatusStringUpdateEventHandler(object sender, StatusStringUpdateEventArgs e);
    public delegate void PrintMyDataEventHandler(object sender, PrintJobEventArgs e);

    /// <summary>
    /// Editors are IDisposable, so whoever creates one through a launcher is responsible for
    /// disposing it.
    /// </summary>
    public interface IEditor: IDisposable
	{   //Methods
        /// <summary>
        /// The data blob is supplied through this method, separate from Initialise, and the bool
        /// result reports whether it was accepted.
        /// </summary>
        bool SetDataBlob(IDataAccessible whichDataBlob);
        bool Initialise();
        ICollection<String> GetValidLanguagesForEditor();
		void ShowEditor();
        /// <summary>
        /// ControlValuesToJobData and JobDataToControlValues copy in opposite directions between
        /// the controls and the job data.
        /// </summary>
        bool ControlValuesToJobData();
        bool JobDataToControlValues();
        bool CompleteJobInitialisation();
        /// <summary>
        /// Both checks add entries to the supplied collection and also return an overall status.
        /// </summary>
        ValidStatus ControlValuesValid(IInvalidElementCollection controls);
        ValidStatus JobDataValid(IInvalidElementCollection controls);

        void BecomeActive();
        void BecomeInactive();
        /// <summary>
        /// These overloads receive the name of the tab being left or entered.
        /// </summary>
        void BecomeActive(String previousActiveTabName);
        void BecomeInactive(String nextActiveTabName);
		
        void BlobDataRefreshed();
        ArrayList GetRequiredMenus();
        ArrayList RecentPropertiesRequired();
        ArrayList HistoricalPropertiesRequired();
        PrintableReportDetails[] GetPrintableReportDetails();
        bool PreparePrintableReport(PrintableReportDetails reportDetails);
        bool PreparePrintableReportForOrder();
        bool PrepareForClose();
        void PrepareForVisibility();

        /// <summary>
        /// Get or set the flag that indicates whether the newly-saved images should automatically create thumbnail images to store in the parent job 
        /// </summary>
        bool GenerateThumbnailImages { get; set;  }

        //Properties
        /// <summary>
        /// Get or set the thumbnail image that represents the editor data.
        /// </summary>
        Image Thumbnail { get; set; }
        String Language { get; set; }
        String CountryID { get; set; }
        /// <summary>
        /// OBRootPath can only be set, never read, through this interface.
        /// </summary>
        String OBRootPath { set; }
        bool IsInitialised {get;}
        String MyName {get;}
        String MyDisplayName { get; }
        int MinHeight { get; }
        int MinWidth { get; }
        int DesignHeight { get; }
        int DesignWidth { get; }
        String DataVersion { get; }
        int EmailStatus { get;}
        bool IsActive { get; }
        bool HasBeenActivated { get; }
        /// <summary>
        /// MostRecentJobValidityStatus is read-only, while CurrentValidityStatus below can also be
        /// set.
        /// </summary>
        ValidStatus MostRecentJobValidityStatus { get; }
        CommandManager CmdManager { get; set; }
        String ExecutionPath { get; set; }
        bool EditorTabVisible { get; }
        bool EditorTabEnabled { get; }

        void SetDatabaseDefaults(String defaultServerName);
        void SetDatabaseDefaults(String defaultServerName, String userName, String userPassword );
        /// <summary>
        /// The shorter overloads take fewer arguments: first the server only, then server and
        /// credentials, then also whether the settings are defaults.
        /// </summary>
        void SetDatabaseDefaults(String defaultServerName, String userName, String userPassword, bool settingsAreDefault);
        bool UseDefaultValidationIcons { get; }
        Image CustomValidationIcon { get; }

        /// <summary>
        /// ShowBeforeBecomeActive lets an editor state whether ShowEditor should run before
        /// BecomeActive.
        /// </summary>
        bool ShowBeforeBecomeActive {get;}

        IApplicationSettings CommonAppSettings { get; set; }

        ValidStatus CurrentValidityStatus { get; set; }
        String CurrentStatusMessage { get; set; }
        void PrepareForSave();

        bool CheckSaveAllowed();

        event StatusStringUpdateEventHandler UpdateStatusString;

        event SaveMyDataEventHandler SaveMyData;

        event TabSwitchRequestedEventHandler TabSwitchRequested;

        event OrderSummaryRequestedEventHandler OrderSummaryRequested;

		event ProgressEventHandler LoadingProgress;

        event PrintMyDataEventHandler PrintMyData;

        //Event handler type for EmailReplyRequestEvent
        event EmailReplyRequestEventHandler EmailReplyRequest;

        //Event handler type for Request to close the Job Name
        event CancelEventHandler RequestCloseJob;

        //Event type for Request to close the Job Immediately
        event CancelEventHandler RequestCloseJobImmediately;

        /// <summary>
        /// The events from here on use the generic EventHandler with typed arguments instead of
        /// delegates declared in this file.
        /// </summary>
        event EventHandler<ContextHelpRequestEventArgs> ContextHelpRequest;

        event EventHandler EditorAvailabilityChanged;

        event EventHandler<LibraryValueSetQueryEventArgs> LibraryValueSetQueryOfType;
        event EventHandler<LibraryValueSetQueryEventArgs> LibraryValueSetSaveRequired;
        event EventHandler<LibraryValueSetQueryEventArgs> LibraryValueSetLoadRequired;
        event EventHandler<LibraryValueSetQueryEventArgs> LibraryValueSetDeletionRequired;

        // this is a request for the editor library to validate itself into view
        event EventHandler<ValidityStatusChangedEventArgs> ValidityStatusChanged;

        // this is a fired by the rendering part and requested internally to 
        // get validity status
        event EventHandler<ValidityStatusRequestedEventArgs> ValidityStatusRequested;

        // this is fired by the rendering part and tells editor to set the state
        // and show tick or cross
        event EventHandler<OverallValidityStatusRequestedEventArgs> OverallValidityStatusRequested;
    }
}
