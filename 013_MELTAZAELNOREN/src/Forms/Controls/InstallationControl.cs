using System;
using MELTAZA.ELNOREN.Editors;

namespace MELTAZA.ELNOREN.Forms.Controls
{

	/// <summary>
	/// Delegate to improve generic manipulation of control fields
	/// </summary>
	public delegate SuccessFlags SaveMyDataEventHandler(object sender, SaveMyDataEventArgs e);

}
