/*
 * Declares a contract for previewing, printing and printer setup, plus translating and hiding
 * preview toolbar items; most members return int.
 */
namespace MELTAZA.ELNOREN.Printing
{
	public interface IPresentation
	{
		int Preview();
		int Print(bool ShowSetupDialog);	
		int PrinterSetup();
		bool PrintDriverInstalled();
		int ToolTipTranslate(int ToolbarPosition, string TranslatedText);
		int ToolbarButtonSetVisibility(int ToolbarPosition, bool Visibility);
		int PreviewCaptionTranslate(string TranslatedText);
	}
}
