namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// The licence check's answer (WOBR6RUNT.DoCheckLicense): the DLL's result 0 is OK, 0x80062400
	/// is expired, any other result a failure.
	/// </summary>
	public enum eLicenseCheckResult
	{
		eLcrOK,
		eLcrExpired,
		eLcrFailed4AnyReason
	}
}
