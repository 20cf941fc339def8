namespace MELTAZA.ELNOREN.Tools.Undo
{
  /// <summary>
  /// Undo delegates to the wrapped object, whose bool result is ignored.
  /// </summary>
  public class UndoableSubCommand : UndoableCommand {
    private IUndoable undoableObject;
    public UndoableSubCommand(IUndoable undoableObject) {
      this.undoableObject = undoableObject;
    }

    /// <summary>
    /// Empty, so a redo through the manager does not call IUndoable.Redo.
    /// </summary>
    public override void Execute() {}

    public override void Undo() {
      undoableObject.Undo();
    }
   }
}
