using System.Windows.Forms;

using MELTAZA.Vienna.OBComLib;
using MELTAZA.Vienna.OBComLib.Common;
using MELTAZA.PETS.OBDeviceRemoting;

namespace WelvoFen
{
	public partial class MainForm 
	{
		#region Private fields

		#endregion

		#region Public properties

		#endregion

		#region Public functions

		#endregion

		#region Private functions

		#region Device search

		#endregion		

		#region Download & Upload

		#endregion

		#region Upload Callback

		#endregion

		#region Download Callback
	
		#endregion
		
		#endregion
	}
}
