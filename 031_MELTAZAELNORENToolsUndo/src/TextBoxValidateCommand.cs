/*
 * Undoable text-box validation command; both Execute and Undo have empty bodies.
 */
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Tools.Undo
{
	public class TextBoxValidateCommand : UndoableCommand
	{
		string prevText;

		public override void Execute()
		{
		}

		public override void Undo()
		{
		}
	}
}
