/*
 * Adds Undo and AllowUndo (default true); CommandManager only records commands allowing undo.
 */
namespace MELTAZA.ELNOREN.Tools.Undo
{
	public abstract class UndoableCommand : Command
	{
		public abstract void Undo();
		public bool AllowUndo
		{
			get
			{
				return allowUndo;
			}
			set
			{
				allowUndo = value;
			}
		}

		private bool allowUndo = true;
	}
}
