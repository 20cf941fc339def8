using System;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Import of a BD5 file.
	/// </summary>
	internal class ImportBD5Files : ImportBdxFilesV2
	{
		#region OverideMethods

		/// <summary>
		/// Extract data from row data that is associated with the <tt>ImportBD5Files</tt> subclass.
		/// </summary>
		/// <param name="dataView">The <i>dataview</i> that is paresed. The <tt>dataview</tt> is a query performed on a <tt>dataset</tt></param>
		protected override void GetAdditionalData(DataView dataView)
		{
			// GetValue yields null when no row matches and DBNull when the row's Value is empty,
			// so the type test admits only real strings.
			object stmAdditional = GetValue("AdditionalData", "DataSet", dataView);
			if (stmAdditional != null && stmAdditional is string)
			{
				string xmlData = Convert.ToString(stmAdditional, CultureInfo.InvariantCulture);
				// GetDataSet swallows parse errors, so malformed XML gives a dataset with no
				// tables rather than an exception.
				DataSet dsData = GetDataSet(xmlData);
				// Marks the loaded rows as unchanged so they do not count as pending additions.
				dsData.AcceptChanges ();
				((IDataAccessible)dataBlob).SetAdditionalDataSet(dsData);
			}
		}
		#endregion
	}
}
