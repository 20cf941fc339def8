namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Result of a validation. The values rank by severity: a larger value is the worse result,
	/// and VALID is 0, the default. Editors store the value as an int in the job, so the numbers
	/// stay fixed.
	/// </summary>
	public enum ValidStatus
	{
		/// <summary>
		/// No validation result yet.
		/// </summary>
		Unspecified = -1,
		VALID = 0,
		Warning = 1,
		StrongWarning = 2,
		/// <summary>
		/// A result that is shown as a warning rather than an error.
		/// </summary>
		recoverable = 3,
		Incomplete = 4,
		IncompleteDataChange = 5,
		Invalid = 6,
		Error = 7,
		INVALID_MANDATORY = 8,
		CriticalError = 9
	}
}
