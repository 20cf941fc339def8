namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// The licence has expired (DLL result 0x801000C0).
	/// </summary>
	public class OBRegistrationLicenceExpiredException : OBRegistrationException
	{
		public OBRegistrationLicenceExpiredException(int errorCode, string message)
			: base(errorCode, message)
		{
		}
	}
}
