namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// The licence key does not fit the product code (DLL result 0x80000033).
	/// </summary>
	public class OBRegistrationLicenceFailedWrongLicenceCodeException : OBRegistrationException
	{
		public OBRegistrationLicenceFailedWrongLicenceCodeException(int errorCode, string message)
			: base(errorCode, message)
		{
		}
	}
}
