namespace MELTAZA.ELNOREN.Tools.Undo
{
  /// <summary>
  /// Undo delegates to the wrapped object, whose bool result is ignored.
  /// </summary>
  public class UndoableSubCommand : UndoableCommand {
    private IUndoable undoableObject;
    private bool undone;
    public UndoableSubCommand(IUndoable undoableObject) {
      this.undoableObject = undoableObject;
    }

    /// <summary>
    /// The object has made its change itself, so the first run does nothing; a redo through the
    /// manager after an undo delegates to IUndoable.Redo.
    /// </summary>
    public override void Execute() {
      if (undone) {
        undoableObject.Redo();
        undone = false;
      }
    }

    public override void Undo() {
      undoableObject.Undo();
      undone = true;
    }
   }
}
