namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// Summary description for LicenceInfo.
    /// </summary>
    public class LicenceInfo
    {
        public LicenceInfo() 
        {
            // empty constructor
        }

		/// <summary>
		/// Method to get Emergo's software licence info for a particular info/value type
		/// </summary>
		/// <param name="infoType"></param>
		/// <returns></returns>
		protected static string GetLicenceInfo(MELTAZA.ELNOREN.Applications.SynoRa.LicenceInfoType infoType)
		{
			// Callers receive an empty string whenever the lookup throws, so an empty result means
			// either no value or a failed lookup.
			string licenceInfo = string.Empty;
			try
			{
				licenceInfo = MELTAZA.ELNOREN.Applications.SynoRa.GetLicenceInfo(infoType);
			}
			catch(System.Exception exception)
			{
				// The error is only written to the console; nothing is rethrown.
				System.Console.WriteLine("GetLicenceInfo Error: " + exception.Message);
			}
			return licenceInfo;
		}

		/// <summary>
		/// Method translates an SynoRa software edition to an ID for an Emergo product type
		/// </summary>
		/// <returns></returns>
		protected static int GetProductID()
		{
			// check if we can find a valid software edition
			int productID = -1;
			// Any edition without a case here, including one added later, leaves the ID at -1,
			// which GetLicenseInfo treats as "show no licence details".
			switch (GetSoftwareEdition())
			{
				case MELTAZA.ELNOREN.Applications.SoftwareEdition.Base:
					// base edition
					productID = 20;
					break;
				case MELTAZA.ELNOREN.Applications.SoftwareEdition.Analysis:
					// analysis edition
					productID = 21;
					break;
				case MELTAZA.ELNOREN.Applications.SoftwareEdition.Author:
					// author edition
					productID = 22;
					break;
			}
			return productID;
		}

		/// <summary>
		/// Method to determine Emergo's software edition
		/// </summary>
		/// <returns></returns>
		private static MELTAZA.ELNOREN.Applications.SoftwareEdition GetSoftwareEdition()
		{
			// determine the software edition of the current installation
			MELTAZA.ELNOREN.Applications.SoftwareEdition softwarEdition = 
				MELTAZA.ELNOREN.Applications.SoftwareEdition.Base;
			try
			{
				// If reading the edition throws, the Base default set above stays, so GetProductID
				// then yields 20.
				softwarEdition = MELTAZA.ELNOREN.Applications.SynoRa.ValidSoftwareEdition;
			}
			catch(System.Exception)
			{
				// map to base edition if no edition can be determined
			}
			return softwarEdition;
		}
    }
}
