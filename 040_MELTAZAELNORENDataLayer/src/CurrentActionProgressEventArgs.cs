/*
 * Carries a progress report for an event: a text naming the current action, plus a counter and its
 * maximum, all settable after creation. The parameterless constructor starts with an empty text
 * and both numbers at zero.
 */
using System;

namespace MELTAZA.ELNOREN.DataLayer
{
	public class CurrentActionProgressEventArgs : System.EventArgs
	{
		#region Constructor

		public CurrentActionProgressEventArgs(string action, int counter, int maxValue)
		{
			currentAction = action;
			this.counter = counter;
			this.maxValue = maxValue;
		}

		public CurrentActionProgressEventArgs()
		{
			currentAction = string.Empty;
			counter = 0;
			maxValue = 0;
		}
		#endregion

		#region Properties

		public string CurrentAction
		{
			get{ return currentAction; }
			set{ currentAction = value;}
		}
		public int Counter
		{
			get{return counter;}
			set{counter = value;}
		}

		public int MaxValue
		{
			get{return maxValue;}
			set{maxValue = value;}
		}
		#endregion

		#region Fields
		private string currentAction;
		private int counter;
		private int maxValue;
		#endregion
	}
}
