namespace MELTAZA.Vienna.OBComLib
{
	/// <summary>
	/// A dynamic arm found by the Bluetooth adapter, as listed in DArmSelectorDlg.
	/// </summary>
	public class DArmDevice
	{
		public string strName;
		public string strAddress;

		public DArmDevice(string strName, string strAddress)
		{
			this.strName = strName;
			this.strAddress = strAddress;
		}

		/// <summary>
		/// The list shows the name.
		/// </summary>
		public override string ToString()
		{
			return strName;
		}
	}
}
