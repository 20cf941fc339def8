namespace MELTAZA.ELNOREN.Forms
{
	using System.Windows.Forms;

	/// <summary>
	/// The elements that failed a validation, filled by the validating controls and editors.
	/// </summary>
	public interface IInvalidElementCollection
	{
		int Count
		{
			get;
		}
		/// <summary>
		/// The elements' messages as one text.
		/// </summary>
		string ValidationMessage
		{
			get;
		}
		IInvalidElement AddInvalidElement(Control control, string invalidityMessage);
		IInvalidElement AddInvalidElement(string invalidityMessage);
	}
}
