namespace PatientProfile {
	/// <summary>
	/// Summary description for EdSignalStrength.
	/// </summary>
	public enum eSignalStrength {
		/// <summary>
		/// Default value; essNone (1) is a separate level from undefined.
		/// </summary>
		essUndef = 0,
		essNone,	
		essOn,	
		essLow,		
		essHigh,
	}

}
