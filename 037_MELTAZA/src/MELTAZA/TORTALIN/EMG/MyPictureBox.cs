/*
 * A picture box whose Zoom, Index and Start always read 0, 0 and false. Their setters and
 * SetEMGDumpType change nothing that these getters return.
 */
using System;
using System.Windows.Forms;

namespace MELTAZA.TORTALIN.EMG
{
	/// <summary>
	/// Summary description for MyPictureBox.
	/// </summary>
	public class MyPictureBox : System.Windows.Forms.PictureBox
	{
		byte tmp = 0;
		#region Constructor
		public MyPictureBox ()
		{
			tmp = 0;
		}
		#endregion
		public byte Zoom
		{
			get{return 0;}
			set{tmp = 0;}
		}
		public byte Index
		{
			get{return 0;}
		}
		public virtual void SetEMGDumpType (byte code)
		{

		}
		public bool Start
		{
			get{return false;}
			set{}
		}
	}
}
