using System.Drawing;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Forms.Tools;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A dialog that asks for one text: a label above a text box, OK and Cancel.
	/// </summary>
	public class DialogFormOneTextbox : DialogFormBase
	{
		private readonly Label label;
		private readonly TextBox textBox;

		public DialogFormOneTextbox()
		{
			label = new Label();
			textBox = new TextBox();
			SuspendLayout();
			ClientSize = new Size(320, 104);
			label.Location = new Point(12, 12);
			label.Size = new Size(296, 20);
			textBox.Location = new Point(12, 36);
			textBox.Size = new Size(296, 20);
			textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBox.TabIndex = 0;
			buttonOK.Location = new Point(124, 70);
			buttonCancel.Location = new Point(220, 70);
			Controls.Add(label);
			Controls.Add(textBox);
			ResumeLayout(false);
		}

		public string LabelText
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		public string TextBoxText
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		/// <summary>
		/// The most characters the text may have.
		/// </summary>
		public int TextMaxLength
		{
			get { return textBox.MaxLength; }
			set { textBox.MaxLength = value; }
		}
	}
}
