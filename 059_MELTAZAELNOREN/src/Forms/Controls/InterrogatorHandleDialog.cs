using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A SelectionHandleDialog whose body holds an Interrogator: the questions the user answers
	/// before confirming with OK.
	/// </summary>
	public class InterrogatorHandleDialog : SelectionHandleDialog
	{
		private readonly Interrogator interrogator;

		public InterrogatorHandleDialog()
		{
			interrogator = new Interrogator();
			interrogator.Dock = DockStyle.Fill;
			AddControl(interrogator);
			interrogator.BringToFront();
		}

		public Interrogator Interrogator
		{
			get { return interrogator; }
		}
	}
}
