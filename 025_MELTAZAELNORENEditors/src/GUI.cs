namespace MELTAZA.Vienna.ELNOREN
{
	/// <summary>
	/// Codes of the elbow editors' interface.
	/// </summary>
	public class GUI
	{
		/// <summary>
		/// The text code of the customizing tab's button (the tab buttons' codes run from 55185,
		/// MyoTest, to 55189) and the sizing code that the native library sends in message 842
		/// when it places the customizing tab's EMG window.
		/// </summary>
		public enum GUICode
		{
			elnorenEditorCustomizingPosLeftBorderEMGWindow = 1,
			btnCustomizing = 55189
		}
	}
}
