using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// The text box of the program's forms.
	/// </summary>
	public class OBTextBox : TextBox
	{
	}
}
