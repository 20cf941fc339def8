namespace PatientProfile {
	/// <summary>
	/// Summary description for EdInputDeviceCombi.
	/// </summary>
	public enum eInputDeviceCombi {
		/// <summary>
		/// Default value; later members are 1 to 8, so inserting one renumbers them.
		/// </summary>
		eIdcUndefined = 0,
		eIdc2ELE,
		eIdc2ELE1SW,
		eIdc2ELE4ST,
		eIdc2ELE1LT,
		eIdc2SW,
		eIdc1SW4ST,
		eIdc1SW1LT,
		eIdc1ELE1LT,
	} // enum 	

} // namespace PatientProfile
