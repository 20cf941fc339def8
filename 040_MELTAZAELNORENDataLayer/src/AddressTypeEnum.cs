using System;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Kind of owner of an address row; the value is stored in the AddressType column.
	/// </summary>
	public enum AddressTypeEnum
	{
		None = 0,
		/// <summary>A person: contact, ship-to or bill-to address.</summary>
		Contact = 1,
		Company = 2,
		Group = 3,
		Patient = 4,
		Technician = 5
	}
}
