/*
 * Event data for import progress, holding a description of the current action plus a counter and a
 * maximum. The defaults are an empty string and zeros, and the class does not hold Counter within
 * MaxValue.
 */
using System;

namespace MELTAZA.ELNOREN.Data {
	public class ImportProgressEventArgs : EventArgs {
		private string currentAction;
		private int counter;
		private int maxValue;


		public ImportProgressEventArgs(string currentAction, int counter, int maxValue) : this()
		{
			this.currentAction = currentAction;
			this.counter = counter;
			this.maxValue = maxValue;
		}
		public ImportProgressEventArgs()
		{
			currentAction = string.Empty;
			counter = 0;
			maxValue = 0;
		}

		public string CurrentAction{
			get{return currentAction;}
			set{currentAction = value;}
		}

		public int Counter{
			get{return counter;}
			set{counter = value;}
		}

		public int MaxValue{
			get{return maxValue;}
			set{maxValue = value;}
		}	
	}
}
