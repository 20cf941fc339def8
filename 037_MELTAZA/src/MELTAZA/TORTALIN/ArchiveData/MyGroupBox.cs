/*
 * A group box that places each added child at (8,16). On every resize it stretches each child to
 * fill the client area inside those margins; for example, a 200x100 client gives a 184x82 child.
 */
using System;
using System.Windows.Forms;

namespace MELTAZA.TORTALIN.ArchiveData
{
	/// <summary>
	/// Summary description for MyGroupBox.
	/// </summary>
	public class MyGroupBox : System.Windows.Forms.GroupBox
	{
		protected override void OnControlAdded (System.Windows.Forms.ControlEventArgs e)
		{
			e.Control.Left = 8;
			e.Control.Top = 16;
			base.OnControlAdded (e);

		}

		protected override void OnSizeChanged (EventArgs e)
		{
			foreach (Control ctl in Controls)
			{
				ctl.Width = ClientSize.Width - 2 * 8;
				ctl.Height = ClientSize.Height - 16 - 2;
			}
			base.OnSizeChanged (e);
		}

	}
}
