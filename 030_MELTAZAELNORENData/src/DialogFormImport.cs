using System;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Forms.Tools;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// The question whether to update a database: a message, a choice of what to do (one line of
	/// TextComboBox an entry, the first chosen), OK and Cancel.
	/// </summary>
	internal class DialogFormImport : DialogFormBase
	{
		private readonly Label label;
		private readonly ComboBox comboBox;
		private string choices = string.Empty;

		public DialogFormImport()
		{
			label = new Label();
			comboBox = new ComboBox();
			SuspendLayout();
			ClientSize = new Size(420, 260);
			label.Location = new Point(12, 12);
			label.Size = new Size(396, 166);
			label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			comboBox.Location = new Point(12, 190);
			comboBox.Size = new Size(396, 21);
			comboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.TabIndex = 0;
			buttonOK.Location = new Point(224, 226);
			buttonCancel.Location = new Point(320, 226);
			Controls.Add(label);
			Controls.Add(comboBox);
			ResumeLayout(false);
		}

		/// <summary>
		/// The message above the choice.
		/// </summary>
		public string TextLabel
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		/// <summary>
		/// The entries of the choice, one a line; the first is chosen.
		/// </summary>
		public string TextComboBox
		{
			get { return choices; }
			set
			{
				choices = value;
				comboBox.Items.Clear();
				comboBox.Items.AddRange(value.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
				if (comboBox.Items.Count > 0)
				{
					comboBox.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// The entry chosen (0 the first line).
		/// </summary>
		public int SelectedIndex
		{
			get { return comboBox.SelectedIndex; }
		}

		public string OKButtonText
		{
			get { return buttonOK.Text; }
			set { buttonOK.Text = value; }
		}

		public string CancelButtonText
		{
			get { return buttonCancel.Text; }
			set { buttonCancel.Text = value; }
		}
	}
}
