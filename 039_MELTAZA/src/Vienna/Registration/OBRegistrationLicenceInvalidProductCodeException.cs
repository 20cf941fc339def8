namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// The product code is not valid (DLL result 0x80100061).
	/// </summary>
	public class OBRegistrationLicenceInvalidProductCodeException : OBRegistrationException
	{
		public OBRegistrationLicenceInvalidProductCodeException(int errorCode, string message)
			: base(errorCode, message)
		{
		}
	}
}
