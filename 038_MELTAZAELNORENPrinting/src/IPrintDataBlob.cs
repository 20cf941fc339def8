using MELTAZA.ELNOREN.Data;
using System.Collections;

namespace MELTAZA.ELNOREN.Printing
{
	/// <summary>
	/// A report generator as the print host drives it: given a job's DataBlob, the job's language
	/// and the ARPrinting that holds the reports, PrepareReports fills its reports and returns
	/// their ReportDetails (null or empty when it has nothing to print for the job).
	/// </summary>
	public interface IPrintDataBlob
	{
		IDataAccessible DataBlob { get; set; }
		ARPrinting ARPrinting { get; set; }
		string Language { get; set; }
		ArrayList PrepareReports();
	}
}
