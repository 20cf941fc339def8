/*
 * Company record contract: numeric and GUID identities, descriptive text, and links to an address
 * and an import source.
 */
using System;

namespace MELTAZA.ELNOREN.DataLayer
{
	public interface ICompanyDetails
	{
		int  CompanyID { get ; set ;}

		string CompanyName { get ; set ;}

		string CountryID { get ; set ;}

		string CustomerNumber { get ; set ;}

		string BusinessUnitID { get ; set ;}
		
		string Notes { get ; set ;}

		Guid CompanyGUID { get ; set ;}
		
		int AddressID { get ; set ;}

		int ImportID { get ; set ;}

		byte[] TimeStamp { get ; set ;}

		/// <summary>
		/// Getter only; callers cannot assign it through this interface.
		/// </summary>
		string DisplayName { get ; }
		string ToString();
	}
}
