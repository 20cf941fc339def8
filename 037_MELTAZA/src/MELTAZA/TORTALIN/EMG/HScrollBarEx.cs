/*
 * A horizontal scroll bar whose enabled-change override only calls the base, so it behaves like
 * HScrollBar.
 */
using System;
using System.Windows.Forms;
using MELTAZA.TORTALIN.EMG;

namespace MELTAZA.TORTALIN.EMG
{
	#region OBScrollBar class
	/// <summary>
	/// Summary description for emgScrollBarEx.
	/// </summary>
	public class HScrollBarEx : System.Windows.Forms.HScrollBar
	{
		protected override void OnEnabledChanged (EventArgs e)
		{

			base.OnEnabledChanged (e);
		}
	}
	#endregion
}
