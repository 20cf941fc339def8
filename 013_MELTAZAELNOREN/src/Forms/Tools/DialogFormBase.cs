using System;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms.Tools
{
	/// <summary>
	/// The base of the program's small dialogs: a fixed dialog with an OK button (result OK, the
	/// accept button) and a Cancel button (result Cancel, the cancel button) at the bottom right. A
	/// dialog places the buttons and adds its own controls. As in Windows Forms, a button's Click
	/// handlers run before the dialog closes with the button's result, and a handler that sets the
	/// dialog's DialogResult (None keeps it open) decides instead.
	/// </summary>
	public class DialogFormBase : Form
	{
		protected DialogButton buttonOK;
		protected DialogButton buttonCancel;
		private bool resultSet;

		public DialogFormBase()
		{
			buttonOK = new DialogButton();
			buttonCancel = new DialogButton();
			SuspendLayout();
			buttonOK.Name = "buttonOK";
			buttonOK.Text = "OK";
			buttonOK.Size = new Size(88, 24);
			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.TabIndex = 100;
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Text = "Cancel";
			buttonCancel.Size = new Size(88, 24);
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.TabIndex = 101;
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Font = OBFont.Standard;
			ResumeLayout(false);
		}

		public new DialogResult DialogResult
		{
			get { return base.DialogResult; }
			set
			{
				resultSet = true;
				base.DialogResult = value;
			}
		}

		/// <summary>
		/// A dialog button: its result becomes the dialog's after the Click handlers ran, unless
		/// one of them set the dialog's result (Mono would close the dialog before the handlers).
		/// </summary>
		protected class DialogButton : Button
		{
			private DialogResult result;

			public new DialogResult DialogResult
			{
				get { return result; }
				set { result = value; }
			}

			protected override void OnClick(EventArgs e)
			{
				DialogFormBase dialog = FindForm() as DialogFormBase;
				if (dialog != null)
				{
					dialog.resultSet = false;
				}
				base.OnClick(e);
				if (dialog != null && !dialog.resultSet && result != DialogResult.None)
				{
					dialog.DialogResult = result;
				}
			}
		}
	}
}
