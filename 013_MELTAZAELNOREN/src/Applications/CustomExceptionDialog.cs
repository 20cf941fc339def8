/*
 * Built in code by InitializeComponent with English defaults; SetText replaces every caption. When
 * first shown, the details box receives the time-stamped current exception followed by the
 * previously logged text. That combined text is written back into PreviouslyLoggedExceptions,
 * where the caller can read it for the next dialog. Continue closes the dialog with OK through its
 * DialogResult; Exit returns Abort only after the user answers Yes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Applications
{
	/// <summary>
	/// The dialog that CustomExceptionHandler shows for an unhandled exception: what happened,
	/// possible solutions, the details (this error and the ones logged before it) on demand,
	/// copying the details to the clipboard, and the choice between Continue (OK) and Exit
	/// (Abort, after a confirmation).
	/// </summary>
	public class CustomExceptionDialog : Form
	{
		#region member variables
		/// <summary>
		/// Holds the time the dialog was created, followed by the exception's ToString text (type,
		/// message and stack trace).
		/// </summary>
		private readonly string currentExceptionDetails;
		private string previouslyLoggedExceptions = "";
		private string moreDetailText = "More Detail";
		private string lessDetailText = "Less Detail";
		private string exitQuestion = "Are you sure you want to exit the application?  Unsaved work will be lost.";
		private Label labelProblem;
		private Label labelSolutionsHeading;
		private Label labelSolutions;
		private TextBox textBoxDetails;
		private Button buttonDetails;
		private Button buttonCopy;
		private Button buttonContinue;
		private Button buttonExit;
		#endregion

		#region constructors
		public CustomExceptionDialog(Exception exception)
		{
			currentExceptionDetails = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine + exception;
			InitializeComponent();
		}
		#endregion

		#region properties
		/// <summary>
		/// The details of the errors shown before this one. Once the dialog has been shown, it
		/// holds this error's details as well.
		/// </summary>
		public string PreviouslyLoggedExceptions
		{
			get { return previouslyLoggedExceptions; }
			// Null is stored as an empty string, so the concatenation in OnShown and any caller
			// reading the property never see null.
			set { previouslyLoggedExceptions = value ?? ""; }
		}

		public string CurrentExceptionDetails
		{
			get { return currentExceptionDetails; }
		}
		#endregion

		#region public methods
		public void SetText(string title, string problem, string solutions, string solutionsHeading, string moreDetail,
			string lessDetail, string copyToClipboard, string continueText, string exitText, string exitConfirmation)
		{
			Text = title;
			labelProblem.Text = problem;
			labelSolutions.Text = solutions;
			labelSolutionsHeading.Text = solutionsHeading;
			moreDetailText = moreDetail;
			lessDetailText = lessDetail;
			// The caption follows the current visibility of the details box, so SetText called
			// after a toggle still shows the matching text.
			buttonDetails.Text = textBoxDetails.Visible ? lessDetail : moreDetail;
			buttonCopy.Text = copyToClipboard;
			buttonContinue.Text = continueText;
			buttonExit.Text = exitText;
			exitQuestion = exitConfirmation;
		}
		#endregion

		#region event handlers
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			textBoxDetails.Text = currentExceptionDetails + Environment.NewLine + Environment.NewLine + previouslyLoggedExceptions;
			// Written back so that, after the dialog closes, the property holds this error
			// followed by the earlier ones.
			previouslyLoggedExceptions = textBoxDetails.Text;
		}

		private void buttonDetails_Click(object sender, EventArgs e)
		{
			textBoxDetails.Visible = !textBoxDetails.Visible;
			buttonDetails.Text = textBoxDetails.Visible ? lessDetailText : moreDetailText;
			// The client area is 154 high and the details box sits at y 154 with a height of 200,
			// so adding 200 reveals exactly the box and subtracting 200 hides it again.
			Height += textBoxDetails.Visible ? textBoxDetails.Height : -textBoxDetails.Height;
		}

		private void buttonCopy_Click(object sender, EventArgs e)
		{
			// The details box is filled only in OnShown. Until then it is empty, so the current
			// exception's details are copied instead.
			Clipboard.SetText(textBoxDetails.Text.Length > 0 ? textBoxDetails.Text : currentExceptionDetails);
		}

		private void buttonExit_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, exitQuestion, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Setting DialogResult closes the modal dialog with Abort; answering No leaves the
				// dialog open.
				DialogResult = DialogResult.Abort;
			}
		}
		#endregion

		#region layout
		/// <summary>
		/// Creates and places the controls, then calls SetText last. SetText writes to the labels
		/// and buttons, so that call must stay after the controls are created.
		/// </summary>
		private void InitializeComponent()
		{
			labelProblem = new Label();
			labelSolutionsHeading = new Label();
			labelSolutions = new Label();
			textBoxDetails = new TextBox();
			buttonDetails = new Button();
			buttonCopy = new Button();
			buttonContinue = new Button();
			buttonExit = new Button();
			SuspendLayout();

			labelProblem.Font = new Font(Font, FontStyle.Bold);
			labelProblem.SetBounds(12, 12, 456, 36);
			labelSolutionsHeading.SetBounds(12, 52, 456, 18);
			labelSolutions.SetBounds(24, 72, 444, 40);
			buttonDetails.SetBounds(12, 120, 110, 26);
			buttonDetails.Click += new EventHandler(buttonDetails_Click);
			buttonCopy.SetBounds(128, 120, 120, 26);
			buttonCopy.Click += new EventHandler(buttonCopy_Click);
			buttonContinue.SetBounds(278, 120, 90, 26);
			buttonContinue.DialogResult = DialogResult.OK;
			buttonExit.SetBounds(378, 120, 90, 26);
			buttonExit.Click += new EventHandler(buttonExit_Click);
			textBoxDetails.Multiline = true;
			textBoxDetails.ReadOnly = true;
			textBoxDetails.ScrollBars = ScrollBars.Both;
			textBoxDetails.WordWrap = false;
			textBoxDetails.SetBounds(12, 154, 456, 200);
			textBoxDetails.Visible = false;

			Controls.AddRange(new Control[] { labelProblem, labelSolutionsHeading, labelSolutions, buttonDetails, buttonCopy, buttonContinue, buttonExit, textBoxDetails });
			AcceptButton = buttonContinue;
			ClientSize = new Size(480, 154);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			SetText("Error", "", "", "", moreDetailText, lessDetailText, "Copy to Clipboard", "Continue", "Exit", exitQuestion);
			ResumeLayout(false);
		}
		#endregion
	}
}
