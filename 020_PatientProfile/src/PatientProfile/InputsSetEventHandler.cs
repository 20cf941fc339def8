namespace PatientProfile {
	/// <summary>
	/// Summary description for InputsSetEventHandler.
	/// </summary>
	public delegate void InputsSetEventHandler(object sender, 
		InputsSetEventArgs e);

}
