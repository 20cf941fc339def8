using System;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// An address row of the data layer (see AddressDetails).
	/// </summary>
	public interface IAddressDetails
	{
		int AddressID { get ; set ;}

		/// <summary>
		/// An AddressTypeEnum value.
		/// </summary>
		int AddressType { get ; set ;}

		Guid AddressGUID { get ; set ;}

		string ContactName { get ; set ;}

		string Address { get ; set ;}

		string City { get ; set ;}

		string StateCounty { get ; set ;}

		string PostCode { get ; set ;}

		string Country { get ; set ;}

		string Phone { get ; set ;}

		string Fax { get ; set ;}

		string Mobile { get ; set ;}

		string Email { get ; set ;}

		bool Changed { get ; set ;}
	}
}
