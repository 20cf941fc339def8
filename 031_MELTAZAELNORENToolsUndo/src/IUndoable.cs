namespace MELTAZA.ELNOREN.Tools.Undo
{
  // A undoable object should always store the previous state of itself 
  // It should implement a Undo method that would restore itself to its previous
  // state, and a Redo method that would restore itself to the state prior to Undo
  public interface IUndoable {
    /// <summary>
    /// Returns bool; callers shown here ignore the result.
    /// </summary>
    bool Undo();
    bool Redo();
  }
}
