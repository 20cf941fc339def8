namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// The product is not registered (DLL result 0x80100216).
	/// </summary>
	public class OBRegistrationProductNotRegisteredException : OBRegistrationException
	{
		public OBRegistrationProductNotRegisteredException(int errorCode, string message)
			: base(errorCode, message)
		{
		}
	}
}
