using System;
using System.Collections;

namespace MELTAZA.ELNOREN.Tools.Undo
{
	public class CommandManager
	{
		// The list of undone commands
		private Stack commandFuture;
		// The list of executed commands
		private Stack commandHistory;
		// Whether commands are currently being undone or not
		private bool undoing;

		public CommandManager()
		{
			undoing = false;
			commandFuture = new Stack();
			commandHistory = new Stack();
		}

		// Executes a command and adds it to the command list if it allows undo
		public void ExecuteCommand(Command cmd)
		{
			cmd.Execute();
			// Commands with AllowUndo false still run but leave no history, and the redo stack is
			// kept.
			if (cmd is UndoableCommand && ((UndoableCommand) cmd).AllowUndo)
			{
				// Listeners are told before the push, so History.Count excludes this command
				// during the event.
				OnUndoableCommandExecution();
				commandHistory.Push(cmd);
				commandFuture.Clear();
			}
		}

		public void OnUndoableCommandExecution()
		{
			if (UndoableCommandExecuted != null)
			{
				UndoableCommandExecuted(this, new EventArgs());
			}
		}

		// Undoes the last executed command - always returns true
		public bool Undo()
		{
			// Undoing stays true while cmd.Undo runs, so handlers it triggers can tell and skip
			// recording.
			undoing = true;
			try
			{
				// Undo with an empty history does nothing and still returns true.
				if (commandHistory.Count > 0)
				{
					UndoableCommand cmd = ((UndoableCommand) commandHistory.Pop());
					cmd.Undo();
					commandFuture.Push(cmd);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				undoing = false;
			}
			return true;
		}

		// Redoes the last undone command - always returns true
		public bool Redo()
		{
			if (commandFuture.Count > 0)
			{
				UndoableCommand cmd = (UndoableCommand) commandFuture.Pop();
				// Redo calls Execute again rather than a separate redo method, with Undoing left
				// false.
				cmd.Execute();
				commandHistory.Push(cmd);
			}
			return true;
		}

		public bool Undoing
		{
			get
			{
				return undoing;
			}
		}

		/// <summary>
		/// Empties both stacks, so no earlier edit can be undone or redone afterwards.
		/// </summary>
		public void Clear()
		{
			commandHistory.Clear();
			commandFuture.Clear();
		}

		public event EventHandler UndoableCommandExecuted;
	}
}
