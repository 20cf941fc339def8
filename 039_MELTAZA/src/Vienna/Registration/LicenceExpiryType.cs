namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// The licence check's answers by the expiry they tell: SynoRa compares DoCheckLicense's
	/// result with NotExpired, which only a passed check gives.
	/// </summary>
	public static class LicenceExpiryType
	{
		public const eLicenseCheckResult NotExpired = eLicenseCheckResult.eLcrOK;
	}
}
