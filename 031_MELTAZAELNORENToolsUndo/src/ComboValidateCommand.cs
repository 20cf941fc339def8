/*
 * Captures an OBComboBox's selection from before the edit so undo can restore it; Execute is empty
 * because the change has already happened.
 */
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Tools.Undo
{
	public class ComboValidateCommand: UndoableCommand
	{
		OBComboBox validatedCombo;
		object prevSelectedItem, prevSelectedValue;

		public ComboValidateCommand(OBComboBox combo)
		{
			validatedCombo = combo;
			prevSelectedItem = combo.PreviousSelectedItem;
			prevSelectedValue = combo.PreviousSelectedValue;
			// Reference equality means the selection didn't change, so clearing AllowUndo makes
			// ExecuteCommand skip pushing this command.
			if (prevSelectedItem == combo.SelectedItem)
			{
				this.AllowUndo = false;
			}
		}

		public override void Execute()
		{
		}

		public override void Undo()
		{
			validatedCombo.SelectedItem = prevSelectedItem;
			if (validatedCombo.CanFocus)
			{
				validatedCombo.Focus();
			}
		}
	}
}
