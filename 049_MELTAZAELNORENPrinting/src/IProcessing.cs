/*
 * Declares a contract for building and editing named reports. It covers creating, selecting and
 * opening reports, and changing labels, check boxes and image boxes by name, tag or text. It also
 * covers copying content from another report, adding controls and lines, and reading paper
 * settings. Most operations return an int.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace MELTAZA.ELNOREN.Printing
{
	public interface IProcessing
	{
		void ReportCreate(string Name);
		void ReportDelete(string Name);
		void ReportSetCurrent(string Name);
		bool ReportExists(string Name);
		int ReportOpen(string FileName);
		int SetVisibilityByTag(string Tag, bool Visibility, bool MatchWholeTag); 
		int LabelTextReplace(string OldText, string NewText);
		int ImageBoxLoadImage(string ControlName, Image WhichImage);
		int ImageBoxLoadFile(string ControlName, string ImageFilename);
		int ImageBoxSetSize(string ControlName, double Width, double Height);
		/// <summary>
		/// Width, Height, Left and Top are passed by ref, so an implementation can write values
		/// back through them alongside the int result.
		/// </summary>
		int ControlGet(string ControlName, ref double Width, ref double Height, ref double Left, ref double Top);
		int CheckBoxSetValue(string Text, bool Value);
		int CheckBoxTextReplace(string OldText, string NewText);
		int CopyAll(string SourceReport, double VerticalOffset);
		/// <summary>
		/// Only Height is passed by ref, so the call may overwrite the caller's variable; the
		/// offset and approximate bounds go in as plain values.
		/// </summary>
		int CopyRange(string SourceReport, double VerticalOffset, double ApproximateTop, double ApproximateBottom, ref double Height);		

		int AddLabel(string Text, double Width, double Height, double Left, double Top);
		/// <summary>
		/// The longer overload adds alignment, font size, bold and italic to the text and placement
		/// of the shorter one.
		/// </summary>
		int AddLabel(string Text, double Width, double Height, double Left, double Top, int Alignment, int FontSize, bool Bold, bool Italic);
		int AddCheckBox(string Text, bool Checked, double Width, double Height, double Left, double Top);
		int AddCheckBox(string Text, bool Checked, double Width, double Height, double Left, double Top, int Alignment, int FontSize, bool Bold, bool Italic);
		int AddLine(double X1, double Y1, double X2, double Y2);
		int MoveByTag(string Tag, double VerticalOffset, double HorizontalOffset, bool MatchWholeTag);
		int LabelsTextSave(string FileName);
		int SizeToFit();

		/// <summary>
		/// The paper settings have getters only, so callers cannot change them through this
		/// interface.
		/// </summary>
		PaperKind PaperSize {get;} 
		double PaperHeight {get;}
		double PaperWidth {get;}
		bool PaperLandscape {get;}
	}
}
