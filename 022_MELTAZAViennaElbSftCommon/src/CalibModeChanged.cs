using System;

namespace MELTAZA.Vienna.ElbSftCommon
{
	/// <summary>
	/// Raised by an elbow editor when the calibration mode of the elbow changes.
	/// </summary>
	public delegate void CalibModeChanged(object sender, EventArgs e);
}
