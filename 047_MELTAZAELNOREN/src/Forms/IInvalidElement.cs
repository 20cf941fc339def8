namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// A control, or a message alone, that failed validation.
	/// </summary>
	public interface IInvalidElement
	{
		ValidStatus ValidityStatus
		{
			get;
		}
		string ValidationMessage
		{
			get;
		}
		bool ForceUserPrompt
		{
			get;
		}
		void HighlightControl();
		void UnHighlightControl();
		/// <summary>
		/// Returns true only when the element's control took the focus.
		/// </summary>
		bool SetFocus();
	}
}
