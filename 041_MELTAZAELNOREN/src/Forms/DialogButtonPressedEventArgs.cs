using System;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Names the button that was pressed in a FrmControlModalDialog by the key it was added with.
	/// </summary>
	public class DialogButtonPressedEventArgs : EventArgs
	{
		private readonly string buttonKey;

		public DialogButtonPressedEventArgs(string buttonKey)
		{
			this.buttonKey = buttonKey;
		}

		public string ButtonKey
		{
			get { return buttonKey; }
		}
	}
}
