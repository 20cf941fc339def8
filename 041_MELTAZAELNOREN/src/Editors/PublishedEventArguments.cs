/*
 * Defines the data carriers that editors and their hosting form pass to each other: an attribute
 * marking editor classes as loadable or not, a warning with its buttons, printable report details
 * that hand preparation back to their owning editor, and argument types for events about saving,
 * order summaries, progress, tab switches, status text, printing, validity checks, context help
 * and email replies. Most types only store what their constructors receive and expose it through
 * properties, with shorter constructors filling in defaults. Only TabModalWarning.AddButton,
 * PrintableReportDetails.Prepare and the StatusStringUpdateEventArgs constructor, which clamps a
 * negative panel number to 0, do more than store values.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic; //needed for List<T>
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms;

namespace MELTAZA.ELNOREN.Editors
{
    //Attributes

	public class LoadableEditorAttribute : Attribute { 
		private bool isLoadable;
		/// <summary>
		/// The flag is fixed at construction and read through IsLoadable; no AttributeUsage is
		/// declared, so the defaults of System.Attribute apply (any target, one use per target,
		/// inherited).
		/// </summary>
		public LoadableEditorAttribute(bool isLoadable)
		{
			this.isLoadable = isLoadable;
		}
        public bool IsLoadable { get { return isLoadable; } }

	}

    #region Tab-modal warning

    /// <summary>
    /// One button of a TabModalWarning: Text is what is shown, Key is a separate caller-chosen
    /// identifier, and the two flags mark a cancel or accept button. Nothing here stops both flags
    /// being true, or several buttons in one warning sharing a flag or a key.
    /// </summary>
    public class TabModalWarningButton
    {
        private string text;
        private string key;
        private bool isCancelButton;
        private bool isAcceptButton;
 
        /// <summary>
        /// The parameter order is isCancelButton before isAcceptButton, so positional calls must
        /// follow that order; the values go through the property setters, which store them
        /// unchanged.
        /// </summary>
        public TabModalWarningButton(string text, string key, bool isCancelButton, bool isAcceptButton)
        {
            this.Text = text;
            this.IsAcceptButton = isAcceptButton;
            this.IsCancelButton = isCancelButton;
            this.Key = key;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public bool IsCancelButton
        {
            get { return isCancelButton; }
            set { isCancelButton = value; }
        }

        public bool IsAcceptButton
        {
            get { return isAcceptButton; }
            set { isAcceptButton = value; }
        }
    }

    /// <summary>
    /// Collects the header text, message text, buttons in the order they were added, and a target
    /// container control for one warning; nothing in this class displays it.
    /// </summary>
    public class TabModalWarning
    {
        private string headerText;
        private string messageText;
        /// <summary>
        /// Starts as an empty list; if the Buttons setter replaces it with null, both AddButton
        /// overloads throw NullReferenceException.
        /// </summary>
        private List<TabModalWarningButton> buttons = new List<TabModalWarningButton>();
        private Control targetContainer;

        #region Properties

        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value; }
        }

        public string MessageText
        {
            get { return messageText; }
            set { messageText = value; }
        }

        public List<TabModalWarningButton> Buttons
        {
            get { return buttons; }
            set { buttons = value; }
        }

        public Control TargetContainer
        {
            get { return targetContainer; }
            set { targetContainer= value; }
        }

        #endregion

        /// <summary>
        /// Adds a plain button, marked neither cancel nor accept.
        /// </summary>
        public void AddButton(string text, string key)
        {
            AddButton(text, key, false, false);
        }


        /// <summary>
        /// Appends at the end, so buttons keep the order of the calls; duplicate keys or texts are
        /// not checked.
        /// </summary>
        public void AddButton(string text, string key, bool isCancelButton, bool isAcceptButton)
        {
            TabModalWarningButton button = new TabModalWarningButton(text, key, isCancelButton, isAcceptButton);
            buttons.Add(button);
        }
    }

    #endregion


	//Editors

	public class PrintableReportDetails {

		private string reportID;
		private IEditor responsibleEditor;
		private string reportDisplayName;
		private string reportDescription;
		private int selectionDisplayOrder;
		private bool forcePatientDetails;
		
		/// <summary>
		/// ReportDescription, SelectionDisplayOrder and ForcePatientDetails are not set here and
		/// stay null, 0 and false until assigned.
		/// </summary>
		public PrintableReportDetails(IEditor responsibleEditor, string reportID, string reportDisplayName) {

			this.reportID = reportID;
			this.responsibleEditor = responsibleEditor;
			this.reportDisplayName = reportDisplayName;

		}

		/// <summary>
		/// Hands this object back to the editor that owns the report and returns that editor's
		/// answer unchanged; throws NullReferenceException if ResponsibleEditor has been set to
		/// null.
		/// </summary>
		public bool Prepare() {
			return responsibleEditor.PreparePrintableReport(this);
		}

		public string ReportID {
			get {
				return reportID;
			}
			set {
				reportID = value;
			}
		}

		public string ReportDisplayName {
			get {
				return reportDisplayName;
			}
			set {
				reportDisplayName = value;
			}
		}

		public string ReportDescription {
			get {
				return reportDescription;
			}
			set {
				reportDescription = value;
			}
		}

		public int SelectionDisplayOrder {
			get {
				return selectionDisplayOrder;
			}
			set {
				selectionDisplayOrder = value;
			}
		}

        public bool ForcePatientDetails {
            get {
                return forcePatientDetails;
            }
            set {
                forcePatientDetails = value;
            }
        }

        public IEditor ResponsibleEditor
        {
            get
            {
                return responsibleEditor;
            }
            set
            {
                responsibleEditor = value;
            }
        }
    }
    

    #region progress event args class

    /// <summary>
    /// Carries a current and a total count exactly as given; no check ties them, so a consumer
    /// working out a fraction must handle a total of 0 (current 3 of total 12 gives 25%, while
    /// integer division by a total of 0 throws DivideByZeroException).
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private int total;
        private int current;

        //Init
        public ProgressEventArgs(int current, int total)
        {
            this.current = current;
            this.total = total;
        }

        //Properties

        public int Current
        {
            get{ return current; }
        }

        public int Total
        {
            get { return total; }
        }

    }

    #endregion

	//Global events

	public class SaveMyDataEventArgs: EventArgs {

		private IDataStorable jobDataBlob;
        private SaveData saveDataFlags;

		//setter
		public SaveMyDataEventArgs(IDataStorable dataBlob)
			: this(dataBlob, SaveData.Final)
		{

		}
        //setter
		public SaveMyDataEventArgs(IDataStorable dataBlob, SaveData saveDataFlags) {
            // The one-argument constructor chains here with SaveData.Final, so the flags default
            // to Final when none are given.
            jobDataBlob = dataBlob; 
            this.saveDataFlags = saveDataFlags;
		}

        /// <summary>
        /// Gets the save data flags
        /// </summary>
        public SaveData SaveDataFlags
        {
            get { return saveDataFlags; }
        }

        /// <summary>
        /// Gets the Job data blob.
        /// </summary>
        public IDataStorable JobDataBlob
        {
            get { return jobDataBlob; }
        }

	}



    // for TabStarts Order for sending
    public class OrderSummaryRequestedEventArgs : EventArgs
    {
        private IOrderLineCollection orderItems;
        private OrderType orderType;
        private IDataStorable jobDataBlob;
        private Guid orderGUID;


        // constructors
        public OrderSummaryRequestedEventArgs(IDataStorable jobDataBlob, IOrderLineCollection orderItems)
        {
            // This two-argument constructor fixes the order type to OrderType.forSending; the
            // three-argument one takes it from the caller.
            this.orderItems = orderItems;
            this.orderType = OrderType.forSending;
            this.jobDataBlob = jobDataBlob;
            // Both constructors leave OrderGUID as Guid.Empty; only the setter gives it a value.
            this.orderGUID = Guid.Empty;
        }

        public OrderSummaryRequestedEventArgs(IDataStorable jobDataBlob, IOrderLineCollection orderItems, OrderType orderType)
        {
            this.orderItems = orderItems;
            this.orderType = orderType;
            this.jobDataBlob  = jobDataBlob;
            this.orderGUID = Guid.Empty;
        }

        // properties
        public IOrderLineCollection OrderItems
        {
            get { return orderItems; }
        }

        public Guid OrderGUID
        {
            get { return orderGUID; }
            set { orderGUID = value; }
        }
        public OrderType OrderType
        {
            get { return orderType; }
            set { orderType =  value; }
        }

        public IDataStorable JobDataBlob
        {
            get { return jobDataBlob; }
            set { jobDataBlob = value; }
        }

    }

	//Global events

	public class TabSwitchRequestedEventArgs: EventArgs {

		private string targetTabName;
        private bool preventValidation;

        /// <summary>
        /// With this constructor PreventValidation is false; only the two-argument one can set it
        /// true.
        /// </summary>
        public TabSwitchRequestedEventArgs(string targetTabName) {
			this.targetTabName = targetTabName;
            preventValidation = false;
		}

        public TabSwitchRequestedEventArgs(string targetTabName, bool preventValidation)
        {
            this.targetTabName = targetTabName;
            this.preventValidation = preventValidation;
        }

        public bool PreventValidation
        {
            get { return preventValidation; }
        }

		public string TargetTabName {
			get {
				return targetTabName;
			}
		}

	}

	public class StatusStringUpdateEventArgs: EventArgs {

		int m_panelNumber;
		string m_statusString;
		bool m_visible;
		StatusBarPanelAutoSize m_autosize;

		/// <summary>
		/// Shorthand for panel 0, visible, sized to its contents.
		/// </summary>
		public StatusStringUpdateEventArgs(string statusString) :
			this(0, statusString, true, StatusBarPanelAutoSize.Contents){}

		public StatusStringUpdateEventArgs(int panelNumber, string statusString) :
			this(panelNumber, statusString, true, StatusBarPanelAutoSize.Contents){}

		public StatusStringUpdateEventArgs(int panelNumber, string statusString, bool visible, StatusBarPanelAutoSize autosize) {
			// Negative panel numbers are clamped to 0 (for example -3 becomes 0); no upper bound
			// is checked here, so a number past the last panel passes through unchanged.
			if (panelNumber < 0) m_panelNumber = 0;
			else m_panelNumber = panelNumber;
			m_statusString = statusString;
			m_visible = visible;
			m_autosize = autosize;
		}

		public int panelNumber {
			get {
				return m_panelNumber;
			}
		}
		
		public string statusString {
			get {
				return m_statusString;
			}
		}

		public bool visible {
			get {
				return m_visible;
			}
		}

		public StatusBarPanelAutoSize autosize {
			get {
				return m_autosize;
			}
		}
	}

	//Printing Events

	public class PrintJobEventArgs {

        /// <summary>
        /// Both values stay replaceable through the setters after construction; unlike the other
        /// argument types here, this one does not derive from EventArgs.
        /// </summary>
        private IDataAccessible jobDataBlob;
        private MELTAZA.ELNOREN.Printing.PrintoutType printoutType;

		public PrintJobEventArgs(IDataAccessible jobDataBlob, MELTAZA.ELNOREN.Printing.PrintoutType printoutType) {
			this.jobDataBlob = jobDataBlob;
			this.printoutType = printoutType;
		}

        public IDataAccessible JobDataBlob
        {
			get {
				return jobDataBlob;
			}
			set {
				jobDataBlob = value;
			}
		}

        public MELTAZA.ELNOREN.Printing.PrintoutType PrintoutType
        {
			get {
				return printoutType;
			}
			set {
				printoutType = value;
			}
		}
	}

    //Validity Check

	public class ValidityStatusChangedEventArgs: EventArgs {
        private ValidStatus validStatus;
        /// <summary>
        /// Starts as an empty string, so the one-argument constructor yields "" rather than null;
        /// the two-argument constructor stores whatever it is given, null included.
        /// </summary>
        private string validityMessage = "";

		public ValidityStatusChangedEventArgs(ValidStatus validStatus) {
			ValidStatus = validStatus;
		}

        public ValidityStatusChangedEventArgs(ValidStatus validStatus, string validityMessage)
        {
            ValidStatus = validStatus;
            this.validityMessage = validityMessage;
        }


        public ValidStatus ValidStatus {
			get {
				return this.validStatus;
			}
			set {
				this.validStatus = value;
			}
		}

        public string ValidityMessage
        {
            get
            {
                return validityMessage;
            }
            set
            {
                validityMessage = value;
            }
        }
	}

    //Validity Check

    public class OverallValidityStatusRequestedEventArgs : EventArgs
    {

        /// <summary>
        /// List of per-editor validity requests; it starts empty and the setter can replace it,
        /// null included.
        /// </summary>
        public List<ValidityStatusRequestedEventArgs> ValidityStatusees
        {
            get { return validityStatusees; }
            set { validityStatusees = value; }
        }

        private List<ValidityStatusRequestedEventArgs> validityStatusees = new List<ValidityStatusRequestedEventArgs>();
        public OverallValidityStatusRequestedEventArgs()
        {

        }



    }

    //Individual validity check

    public class ValidityStatusRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Until the setters are used, a new request reports StatusFound false, ValidStatus
        /// Unspecified and an empty message; only the editor name comes from the constructor.
        /// </summary>
        private bool statusFound;
        private ValidStatus validStatus=ValidStatus.Unspecified;
        private string editorName = "";
        private string validityMessage = string.Empty;

        public ValidityStatusRequestedEventArgs(string editorName)
        {
            this.editorName = editorName;
        }

        public ValidStatus ValidStatus
        {
            get
            {
                return this.validStatus;
            }
            set
            {
                this.validStatus = value;
            }
        }

        public string EditorName
        {
            get { return editorName; }
            set { editorName = value; }
        }

        public bool StatusFound
        {
            get { return statusFound; }
            set { statusFound = value; }

        }

        public string ValidityMessage
        {
            get { return validityMessage; }
            set { validityMessage = value; }
        }

    }

	//Help

	public class ContextHelpRequestEventArgs: EventArgs {
		private string baseHelpFilename;
		/// <summary>
		/// The "" initializer is overwritten by either constructor; baseHelpFilename stays null
		/// when the one-argument constructor is used.
		/// </summary>
		private string helpTopic="";

		public ContextHelpRequestEventArgs(string helpTopic) {
			this.helpTopic = helpTopic;
		}

		public ContextHelpRequestEventArgs(string baseHelpFileName, string helpTopic) {
			this.helpTopic = helpTopic;
			this.baseHelpFilename = baseHelpFileName;
		}

		public string HelpTopic {
			get {
				return helpTopic;
			}
		}

		public string BaseHelpFilename {
			get {
				return baseHelpFilename;
			}
		}
	}


    //Global events - Email reply

    public class EmailReplyRequestEventArgs : EventArgs
    {

        /// <summary>
        /// Both values are fixed at construction; the properties have getters only.
        /// </summary>
        private EmailReplyRequestType emailReplyRequestType;
        private IDataAccessible dataBlob;

        //setter
        public EmailReplyRequestEventArgs(EmailReplyRequestType emailReplyRequestType, IDataAccessible dataBlob)
        {
            this.emailReplyRequestType = emailReplyRequestType;
            this.dataBlob = dataBlob;
        }

        /// <summary>
        /// Gets the request type
        /// </summary>
        public EmailReplyRequestType EmailReplyRequest
        {
            get { return emailReplyRequestType; }
        }

        public IDataAccessible DataBlob
        {
            get { return dataBlob; }
        }

    }

}
