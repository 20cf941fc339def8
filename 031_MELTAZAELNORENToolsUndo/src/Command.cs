/*
 * Base command type; CommandManager runs Execute and records only undoable subclasses.
 */
namespace MELTAZA.ELNOREN.Tools.Undo
{
	public abstract class Command
	{
		public abstract void Execute();
	}
}
