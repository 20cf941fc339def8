/*
 * Shows an error dialog for exceptions that reach either entry point, OnThreadException or
 * OnUnhandledException; both pass the exception to ShowException. ShowThreadExceptionDialog builds
 * the dialog with translated text or built-in English text and shows it modally. It then appends
 * the details and the user's choice to a shared log file and raises PerformCustomErrorLogging with
 * a PerformErrorLogEventArgs. The text of previously logged exceptions is carried between calls
 * and handed to each new dialog, and the last dialog result is exposed through Status. An Abort
 * result, or a failure while showing the dialog, ends the application.
 */
using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// This class controls the display of the CustomExceptionDialogue (when an unhandled exception occurs)
    /// Hook into it by attaching it to the Application object's ThreadException.
    /// </summary>
    class CustomExceptionHandler
    {
        #region delegates/events

        /// <summary>
        /// Raised after each dialog closes and after the file log has been written; subscribers
        /// receive the exception and the user's choice.
        /// </summary>
        public event PerformErrorLogEventHandler PerformCustomErrorLogging;

        #endregion delegates/events

        #region Private Members

        /// <summary>
        /// Carries the dialog's PreviouslyLoggedExceptions text from one dialog to the next; it
        /// stays empty until the first dialog closes.
        /// </summary>
        string loggedExceptions = "";
        /// <summary>
        /// When this is null, the dialog gets built-in English text instead of translations.
        /// </summary>
        OBTranslation obTranslation;

        /// <summary>
        /// Reports OK until a dialog has been closed at least once.
        /// </summary>
        private DialogResult status = DialogResult.OK;

        #endregion Private Members

        #region Constructors

        public CustomExceptionHandler()
        {
        }

        public CustomExceptionHandler(OBTranslation obTranslation)
        {
            this.obTranslation = obTranslation;
        }

        #endregion Constructors

        #region Public Members

        public void ShowException(Exception ex)
        {
            // Starts as Cancel so that, if showing the dialog throws, the Abort check below does
            // not call Application.Exit a second time.
            DialogResult result = DialogResult.Cancel;
            try
            {


                result = ShowThreadExceptionDialog(ex);
            }
            catch (Exception ex2)
            {
                try
                {
                    // Logs and reports the dialog's own failure; the finally block exits the
                    // application even if logging or the message box throws.
                    OBFileUtilities.WriteOBLog("Fatal Error in exception dialog", "Exception Message: " + ex2.Message);
                    MessageBox.Show("Fatal Error" + Environment.NewLine + Environment.NewLine + ex2.ToString(), "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
            {
                Application.Exit();
            }
        }

        public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            ShowException(t.Exception);             
        }

        public void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object; anything that is not an Exception is ignored and
            // no dialog is shown.
            if (e.ExceptionObject is Exception)
            {
                ShowException((Exception)e.ExceptionObject);
            }
        }

        public OBTranslation OBTranslation
        {
            get { return obTranslation; }
            set { obTranslation = value; }
        }

        /// <summary>
        /// Holds the result of the most recent dialog, assigned at the end of
        /// ShowThreadExceptionDialog.
        /// </summary>
        public DialogResult Status
        {
            get { return status; }
        }

        #endregion Public Members

        #region Private Members

        private DialogResult ShowThreadExceptionDialog(Exception e)
        {
            CustomExceptionDialog exDialog = new CustomExceptionDialog(e);
            exDialog.PreviouslyLoggedExceptions = loggedExceptions;
            // Each GetTranslation call takes an id and a default string that matches the
            // corresponding text in the else branch, so both branches pass the same ten strings in
            // the same order.
            if (obTranslation != null)
            {
                exDialog.SetText(obTranslation.GetTranslation(90000, "Error"),
                    obTranslation.GetTranslation(90001, "There has been a problem running this application"),
                    obTranslation.GetTranslation(90002, "- Restarting the application may solve this problem." + Environment.NewLine +
                    "- Reinstalling the application may solve this problem"),
                    obTranslation.GetTranslation(90003, "Possible Solutions"),
                    obTranslation.GetTranslation(90004, "More Detail"),
                    obTranslation.GetTranslation(90005, "Less Detail"),
                    obTranslation.GetTranslation(10017, "Copy to Clipboard"),
                    obTranslation.GetTranslation(90007, "Continue"),
                    obTranslation.GetTranslation(90012, "Exit"),
                    obTranslation.GetTranslation(90013, "Are you sure you want to exit the application?  Unsaved work will be lost."));
            }
            else
            {
                exDialog.SetText("Error",
                    "There has been a problem running this application",
                    "- Restarting the application may solve this problem." + Environment.NewLine +
                    "- Reinstalling the application may solve this problem",
                    "Possible Solutions",
                    "More Detail",
                    "Less Detail",
                    "Copy to Clipboard",
                    "Continue",
                    "Exit",
                    "Are you sure you want to exit the application?  Unsaved work will be lost.");

            }
            // Blocks until the user closes the dialog. The later steps then run in order: keep the
            // logged text, write the file log, raise the event, and update Status.
            DialogResult result = exDialog.ShowDialog();

            // We want to remember previously logged errors for future error dialogs we show.
            loggedExceptions = exDialog.PreviouslyLoggedExceptions;
            // Write error details in log.
            WriteErrorLog(exDialog.CurrentExceptionDetails, result);

            // Raise an event so other portions of the app that desire to do logging can do it.   
            OnPerformCustomErrorLogging(new PerformErrorLogEventArgs(e, result));

            // Set the class status field so clients can check for a specific user action taken.
            status = result;

            return result;
        }

        private void OnPerformCustomErrorLogging(PerformErrorLogEventArgs eventArgs)
        {
            // The event is null when nothing has subscribed, and invoking it then would throw.
            if (PerformCustomErrorLogging != null)
            {
                PerformCustomErrorLogging(this, eventArgs);
            }
        }

        private static void WriteErrorLog(string errorDetails, DialogResult actionTaken)
        {
            try
            {
                // CommonAppDataPath is not per-user, so errors from every user of the machine
                // append to the same OBError.log.
                string errorLog = System.IO.Path.Combine(Application.CommonAppDataPath, "OBError.log");
                string actionLogged;

                // Only Abort is recorded as Close; any other result, including OK or Cancel, is
                // logged as Continue.
                if (actionTaken == DialogResult.Abort)
                {
                    actionLogged = Environment.NewLine + " -> Action Taken: Close";
                }
                else
                {
                    actionLogged = Environment.NewLine + " -> Action Taken: Continue";
                }

                // Each entry ends with three line breaks, leaving two blank lines between entries;
                // AppendAllText creates the file if it does not exist yet.
                System.IO.File.AppendAllText(errorLog, errorDetails+actionLogged+Environment.NewLine + Environment.NewLine + Environment.NewLine);
            }
            catch (Exception)
            {
                //Can't write to the log, file wont exist or permissions could be a problem.
            }
        }

        #endregion Private Members
    }

    //This class allows us to pass in a custom user action to the Event Log method
    public class PerformErrorLogEventArgs
    {
        #region Private Members

        /// <summary>
        /// Both values are set once in the constructor and exposed read-only, so one subscriber
        /// cannot replace what later subscribers receive.
        /// </summary>
        private readonly Exception exception;
        private readonly DialogResult actionTaken;

        #endregion 

        #region Constructors

        public PerformErrorLogEventArgs(Exception e, DialogResult actionTaken)
        {
            exception = e;
            this.actionTaken = actionTaken;
        }

        #endregion Constructors

        #region Public Members

        public Exception ExceptionThrown
        {
            get { return exception; }
        }

        /// <summary>
        /// This is the raw dialog result; Abort is the value that the file log records as Close.
        /// </summary>
        public DialogResult ActionTaken
        {
            get { return actionTaken; }
        }

        #endregion Public Members
    }
}
