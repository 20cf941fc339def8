using System.Drawing;
using System.Windows.Forms;

using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms.Tools
{
	/// <summary>
	/// The base of the program's small dialogs: a fixed dialog with an OK button (DialogResult
	/// OK, the accept button) and a Cancel button (DialogResult Cancel, the cancel button) at the
	/// bottom right. A dialog places the buttons and adds its own controls.
	/// </summary>
	public class DialogFormBase : Form
	{
		protected Button buttonOK;
		protected Button buttonCancel;

		public DialogFormBase()
		{
			buttonOK = new Button();
			buttonCancel = new Button();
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
	}
}
