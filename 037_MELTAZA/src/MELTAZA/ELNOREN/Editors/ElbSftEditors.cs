using System;
using System.Windows.Forms;
using MELTAZA.Vienna.ElbSftCommon;

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// List of all EdElbBASE type editors of all running valvovik instances 
	/// Used by frmMain of ElbDebugReadOnly
	/// </summary>
	public class ElbSftEditors : EnumTempl 
	{
		/// <summary>
		/// Uses the shared storage of EnumTempl; Clear leaves it empty before any Add.
		/// </summary>
		public ElbSftEditors()
		{
			Clear();
		}

		/// <summary>
		/// Returns the position at which the editor was added.
		/// </summary>
		public int Add( EdElbBASE oElbSftEditor)
		{
			return m_aData.Add( (object) oElbSftEditor);
		}

	}

	/// <summary>
	/// Summary description for frmDummyForm4Listening.
	/// </summary>
	public class frmDummyForm4Listening : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Events
		public event System.EventHandler ShutdownMessage;
		/// <summary>
		/// Raised only when a handler is attached.
		/// </summary>
		private void OnShutdownMessage()
		{
			// Raise an event
			if (ShutdownMessage != null)
				ShutdownMessage(this, EventArgs.Empty);
		}
		#endregion Events

		/// <summary>
		/// Watches for the system suspend notice. The message is passed on to base.WndProc in every
		/// case, so the form's normal handling is kept.
		/// </summary>
		protected override void WndProc(ref Message m) 
		{
			const int WM_POWERBROADCAST = 0x218;
			const int PBT_APMSUSPEND = 0x4;
			switch (m.Msg) 
			{
				case WM_POWERBROADCAST:
				{
					// For WM_POWERBROADCAST, wParam carries the power event code, and 0x4 is the
					// suspend notice.
					int wParam = (int) m.WParam;
					if (wParam == PBT_APMSUSPEND)
						// System suspend notification
						OnShutdownMessage();
					break;
				}
			}
			base.WndProc(ref m);
		}


		public frmDummyForm4Listening()
		{

			InitializeComponent();

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Text = "frmDummyForm4Listening";
		}
		#endregion
	}
}
