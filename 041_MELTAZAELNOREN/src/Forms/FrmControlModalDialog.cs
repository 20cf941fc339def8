/*
 * Builds a dialog from a header, a message and a row of buttons, each holding its key in Tag.
 * TargetContainer must be set before the dialog is shown. OnShown places the dialog over the
 * target and disables it. Every button click raises ButtonPressed and then closes the dialog,
 * which enables the target again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// A warning that is modal to one control only (an editor's tab): while it shows, the target
	/// container is disabled and the dialog sits centred over it; the rest of the program stays
	/// usable. Each button raises ButtonPressed with its key and closes the dialog.
	/// </summary>
	public class FrmControlModalDialog : Form
	{
		#region member variables
		private Control targetContainer;
		private readonly Label labelHeader;
		private readonly Label labelMessage;
		private readonly FlowLayoutPanel panelButtons;
		#endregion

		#region events
		public event DialogButtonPressedEventHandler ButtonPressed;
		#endregion

		#region constructors
		public FrmControlModalDialog()
		{
			labelHeader = new Label();
			labelHeader.Dock = DockStyle.Top;
			labelHeader.Height = 28;
			labelHeader.Font = OBFont.StandardBold;
			labelMessage = new Label();
			labelMessage.Dock = DockStyle.Fill;
			labelMessage.Font = OBFont.Standard;
			panelButtons = new FlowLayoutPanel();
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 40;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			// The Fill label is added first because docking lays out the last-added control first.
			// The button panel and header therefore take their edges, and the message gets the
			// space that remains.
			Controls.Add(labelMessage);
			Controls.Add(labelHeader);
			Controls.Add(panelButtons);
			Padding = new Padding(12);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			// Manual, because OnShown sets Location itself.
			StartPosition = FormStartPosition.Manual;
			Size = new Size(420, 200);
		}
		#endregion

		#region properties
		/// <summary>
		/// The control that the dialog is modal to.
		/// </summary>
		public Control TargetContainer
		{
			get { return targetContainer; }
			set { targetContainer = value; }
		}

		public string HeaderText
		{
			get { return labelHeader.Text; }
			set { labelHeader.Text = value; }
		}

		public string MessageText
		{
			get { return labelMessage.Text; }
			set { labelMessage.Text = value; }
		}
		#endregion

		#region public methods
		public void AddButton(string text, string key, bool isCancelButton, bool isAcceptButton)
		{
			Button button = new Button();
			button.Text = text;
			button.Tag = key;
			button.AutoSize = true;
			button.Click += new EventHandler(button_Click);
			// The panel flows right to left, so the first button added ends up rightmost.
			panelButtons.Controls.Add(button);
			if (isCancelButton)
			{
				CancelButton = button;
			}
			if (isAcceptButton)
			{
				AcceptButton = button;
			}
		}
		#endregion

		#region overrides and event handlers
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (targetContainer != null)
			{
				Rectangle target = targetContainer.RectangleToScreen(targetContainer.ClientRectangle);
				// Example: a 600x400 target at screen (100, 50) with the 420x200 dialog gives
				// Location (190, 150). A target smaller than the dialog gives a negative offset,
				// so the dialog overhangs it.
				Location = new Point(target.Left + (target.Width - Width) / 2, target.Top + (target.Height - Height) / 2);
				targetContainer.Enabled = false;
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (targetContainer != null)
			{
				// This runs before base.OnFormClosed, so FormClosed handlers already see the
				// target enabled.
				targetContainer.Enabled = true;
			}
			base.OnFormClosed(e);
		}

		private void button_Click(object sender, EventArgs e)
		{
			string key = (string)((Button)sender).Tag;
			if (ButtonPressed != null)
			{
				// Handlers run while the dialog is still open, and Close follows.
				ButtonPressed(this, new DialogButtonPressedEventArgs(key));
			}
			Close();
		}
		#endregion
	}
}
