/*
 * Works out which edition of the application may run by asking a registration wrapper for the
 * installed edition and checking its licence, and reads the registered customer details and expiry
 * date. InitWrapper builds and configures a fresh wrapper, and every other method calls it,
 * directly or through another method, before reading anything. The only shared state is the two
 * static fields: the standard-only flag decides whether ValidSoftwareEdition asks the wrapper at
 * all.
 */
using System;
using System.Windows.Forms;
using MELTAZA.Vienna.Registration;

namespace MELTAZA.ELNOREN.Applications
{
	public class SynoRa
	{
		private static SoftwareEdition softwareEdition = SoftwareEdition.StandardEdition;
		/// <summary>
		/// When true, ValidSoftwareEdition skips the licence check and always reports
		/// StandardEdition.
		/// </summary>
		private static bool softwareEditionStandardOnly;

		public enum LicenceInfoType
		{
			Address,
			UserName,
			City,
			CompanyName,
			CountryCode,
			CustomerNumber,
			Email,
			Fax,
			Phone,
			PostCode,
			StateCounty,
			ApplicationName
		}

		public SynoRa()
		{

		}

		public static bool StandardEditionOnly
		{
			get
			{
				return softwareEditionStandardOnly;
			}
			set
			{
				softwareEditionStandardOnly = value;
			}
		}

		public static SoftwareEdition ValidSoftwareEdition
		{
			get
			{
				// Each read starts again from StandardEdition, so the result comes from a fresh
				// check and not from an earlier read or a set value.
				softwareEdition = SoftwareEdition.StandardEdition;
				if (!softwareEditionStandardOnly)
				{
					softwareEdition = GetValidSoftwareEdition();
				}
				return softwareEdition;
			}
			set
			{
				softwareEdition = value;
			}
		}

		/// <summary>
		/// Maps the wrapper's installed edition to a SoftwareEdition. A licence that fails its
		/// check falls back to StandardEdition rather than Free, and only an unrecognised edition
		/// state gives Free.
		/// </summary>
		private static SoftwareEdition GetValidSoftwareEdition()
		{
			SoftwareEdition aValidSoftwareEdition = SoftwareEdition.Free;
			WOBR6RUNT wobr;
			try
			{
				wobr = InitWrapper();
				EditionState editions = (EditionState)wobr.CurrentEdition;
				// The numeric edition and the application name are set on the wrapper before
				// DoCheckLicense runs in each branch.
				wobr.ProductID = (int)editions;
				switch (editions)
				{
					case EditionState.dsBasic:
						wobr.ApplicationName = "Data Station";
						aValidSoftwareEdition = SoftwareEdition.StandardEdition;
						break;
					case EditionState.dsProfessional:
						wobr.ApplicationName = "Data Station PROF";
						if (wobr.DoCheckLicense() == LicenceExpiryType.NotExpired)
						{
							aValidSoftwareEdition = SoftwareEdition.Professional;
						}
						else
						{
							aValidSoftwareEdition = SoftwareEdition.StandardEdition;
						}
						break;
					case EditionState.dsProduction:
						wobr.ApplicationName = "Data Station PROD";
						// Production needs two things: a licence that has not expired and
						// ExpiryData being true. For example, a valid licence with ExpiryData
						// false gives StandardEdition.
						if (wobr.DoCheckLicense() == LicenceExpiryType.NotExpired &&
							   wobr.ExpiryData == true)
						{
							aValidSoftwareEdition = SoftwareEdition.Production;
						}
						else
						{
							aValidSoftwareEdition = SoftwareEdition.StandardEdition;
						}
						break ;
					default:
						aValidSoftwareEdition = SoftwareEdition.Free;
						break ;
				}
			}
			catch (OBRegistrationException)
			{
				// A registration failure is treated like a failed licence check.
				aValidSoftwareEdition = SoftwareEdition.StandardEdition;
			}
			wobr = null;
			return aValidSoftwareEdition;
		}

		/// <summary>
		/// True when a non-basic edition is installed but the check still gives StandardEdition,
		/// for example dsProfessional with an expired licence. While StandardEditionOnly is set,
		/// any non-basic edition returns true.
		/// </summary>
		public static bool HasInvalidSoftwareEdition()
		{
			WOBR6RUNT aWOBR6RUNT = SynoRa.InitWrapper();
			EditionState es = (EditionState)aWOBR6RUNT.CurrentEdition;
			if (es != EditionState.dsBasic && ValidSoftwareEdition == SoftwareEdition.StandardEdition)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a new wrapper on every call, so no licence state is kept between calls.
		/// </summary>
		public static WOBR6RUNT InitWrapper()
		{
			WOBR6RUNT aWOBR6RUNT = new WOBR6RUNT(true);
			if (aWOBR6RUNT != null)
			{
				aWOBR6RUNT.Version = Application.ProductVersion;
				aWOBR6RUNT.PCversion = "5.0";
				aWOBR6RUNT.ApplicationCode = "DataStation";
				string Editions;

				// The accepted editions go in as their integer values, comma-separated, in the
				// order basic, professional, production.
				Editions = ((int) EditionState.dsBasic).ToString() +
					"," + ((int) EditionState.dsProfessional).ToString() +
					"," + ((int) EditionState.dsProduction).ToString();

				aWOBR6RUNT.Editions = Editions;
			}
			return aWOBR6RUNT;
		}

		public static string GetLicenceInfo(LicenceInfoType whichInfo)
		{
			// If whichInfo matches no case, the method returns an empty string.
			string returnString = "";
			WOBR6RUNT aWOBR6RUNT = InitWrapper();

			switch (whichInfo)
			{
				case LicenceInfoType.Address:
					returnString = aWOBR6RUNT.udAddress;
					break;
				case LicenceInfoType.UserName:
					returnString = aWOBR6RUNT.udAttention;
					break;
				case LicenceInfoType.City:
					returnString = aWOBR6RUNT.udCity;
					break;
				case LicenceInfoType.CompanyName:
					returnString = aWOBR6RUNT.udCompanyName;
					break;
				case LicenceInfoType.CountryCode:
					returnString = aWOBR6RUNT.udCountryCode;
					break;
				case LicenceInfoType.CustomerNumber:
					returnString = aWOBR6RUNT.udCustomerNo;
					break;
				case LicenceInfoType.Email:
					returnString = aWOBR6RUNT.udEMail;
					break;
				case LicenceInfoType.Fax:
					returnString = aWOBR6RUNT.udFax;
					break;
				case LicenceInfoType.Phone:
					returnString = aWOBR6RUNT.udTelephone;
					break;
				case LicenceInfoType.PostCode:
					returnString = aWOBR6RUNT.udZIP;
					break;
				case LicenceInfoType.StateCounty:
					returnString = aWOBR6RUNT.udStateCounty;
					break;
				case LicenceInfoType.ApplicationName:
					returnString = aWOBR6RUNT.ApplicationName;
					break;
			}

			aWOBR6RUNT = null;
			return returnString.Trim();
		}

		public static bool HasExpiryDate()
		{
			WOBR6RUNT aWOBR6RUNT = InitWrapper();

			// ExpiryData is read only after the registration has been validated against the
			// wrapper's own stored licence key.
			aWOBR6RUNT.DoValidateRegistration(aWOBR6RUNT.LicenseKey);

			bool blTemp = aWOBR6RUNT.ExpiryData;
			aWOBR6RUNT = null;
			return blTemp;
		}

		public static DateTime ExpiryDate()
		{
			// 1900-01-01 is returned when the licence has no expiry date.
			DateTime dtTemp = new DateTime(1900, 1, 1);
			WOBR6RUNT aWOBR6RUNT = InitWrapper();

			// HasExpiryDate validates its own wrapper, so this wrapper is validated separately
			// before its ExpiryDate is read.
			if (HasExpiryDate())
			{
				aWOBR6RUNT.DoValidateRegistration(aWOBR6RUNT.LicenseKey);
				dtTemp = aWOBR6RUNT.ExpiryDate;
			}
			aWOBR6RUNT = null;
			return dtTemp;
		}
	}
}
