using System.Drawing;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// Entry of a contact person's last and first name.
	/// </summary>
	public class ContactPerson : UserControl
	{
		#region member variables
		private readonly Label labelLastName;
		private readonly Label labelFirstName;
		private readonly TextBox textLastName;
		private readonly TextBox textFirstName;
		#endregion

		#region constructors
		public ContactPerson()
		{
			labelLastName = new Label();
			labelFirstName = new Label();
			textLastName = new TextBox();
			textFirstName = new TextBox();
			SuspendLayout();
			labelLastName.Text = "Last name";
			labelLastName.Location = new Point(8, 16);
			labelLastName.Size = new Size(96, 20);
			labelLastName.TextAlign = ContentAlignment.MiddleRight;
			textLastName.Location = new Point(112, 16);
			textLastName.Size = new Size(176, 20);
			textLastName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textLastName.TabIndex = 0;
			labelFirstName.Text = "First name";
			labelFirstName.Location = new Point(8, 48);
			labelFirstName.Size = new Size(96, 20);
			labelFirstName.TextAlign = ContentAlignment.MiddleRight;
			textFirstName.Location = new Point(112, 48);
			textFirstName.Size = new Size(176, 20);
			textFirstName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textFirstName.TabIndex = 1;
			Controls.Add(labelLastName);
			Controls.Add(textLastName);
			Controls.Add(labelFirstName);
			Controls.Add(textFirstName);
			Size = new Size(300, 150);
			ResumeLayout(false);
		}
		#endregion

		#region properties
		public string LastName
		{
			get { return textLastName.Text; }
			set { textLastName.Text = value; }
		}

		public string FirstName
		{
			get { return textFirstName.Text; }
			set { textFirstName.Text = value; }
		}
		#endregion

		#region methods
		public void TranslateUI(OBTranslation translation)
		{
			if (translation != null)
			{
				labelLastName.Text = translation.GetTranslation(21101, "Last name");
				labelFirstName.Text = translation.GetTranslation(21102, "First name");
			}
		}
		#endregion
	}
}
