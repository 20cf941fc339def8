using System;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// Which control of an Interrogator changed, its kind and its new value (a bool for check
	/// boxes and radio buttons).
	/// </summary>
	public class ControlActionOccurredEventArgs : EventArgs
	{
		private string controlName;
		private controlType controlType;
		private object newValue;

		public ControlActionOccurredEventArgs(string controlName, controlType controlType, object newValue)
		{
			this.controlName = controlName;
			this.controlType = controlType;
			this.newValue = newValue;
		}

		public string ControlName
		{
			get { return controlName; }
		}

		public controlType ControlType
		{
			get { return controlType; }
		}

		public object NewValue
		{
			get { return newValue; }
		}
	}
}
