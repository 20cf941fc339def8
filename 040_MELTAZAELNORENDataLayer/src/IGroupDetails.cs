/*
 * Group record contract linked to a company by CompanyID.
 */
using System;

namespace MELTAZA.ELNOREN.DataLayer
{
	public interface IGroupDetails
	{
		#region properties

		int GroupID { get ; set ;}

		int CompanyID  { get ; set ;}

		int ImportID { get ; set ;}
		string GroupName { get ; set ;}

		int AddressID  { get ; set ;}

		byte[] TimeStamp { get ; set ;}

		/// <summary>
		/// Write-only; the interface exposes no getter for it.
		/// </summary>
		DateTime LastAccess { set ;}
		#endregion

		#region functions
		string ToString();
		#endregion
	}
}
