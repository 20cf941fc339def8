using System;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// A company chosen by the user (with its address), e.g. as the new home company; with
	/// ShowHomeCompanyDialog the receiver lets the user pick the home company.
	/// </summary>
	public class CompanyChoiceEventArgs : EventArgs
	{
		private readonly ICompanyDetails companyDetails;
		private readonly IAddressDetails addressDetails;
		private bool showHomeCompanyDialog;

		public CompanyChoiceEventArgs(ICompanyDetails companyDetails, IAddressDetails addressDetails)
		{
			this.companyDetails = companyDetails;
			this.addressDetails = addressDetails;
		}

		public ICompanyDetails CompanyDetails
		{
			get { return companyDetails; }
		}

		public IAddressDetails AddressDetails
		{
			get { return addressDetails; }
		}

		public bool ShowHomeCompanyDialog
		{
			get { return showHomeCompanyDialog; }
			set { showHomeCompanyDialog = value; }
		}
	}
}
