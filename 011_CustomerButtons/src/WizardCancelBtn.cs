using System.Drawing;
using System.ComponentModel;
using CustomerButtons.Properties;

namespace CustomerButtons
{
	/// <summary>
	/// Summary description for WizardCancelBtn.
	/// </summary>
	public class WizardCancelBtn : CustBtnBase
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public WizardCancelBtn()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Bitmap(Type, string) prefixes the type's namespace, so this loads the embedded
			// resource CustomerButtons.Images.Cancel_up.bmp from that type's assembly. A missing
			// resource throws.
			m_oBmpArr_up = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.Cancel_up.bmp");
			m_oBmpArr_down	= new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.Cancel_down.bmp");	
			m_oBmpArr_focused	 = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.Cancel_focused.bmp");
			m_oBmpArr_mouseover = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.Cancel_mouseover.bmp");
			m_oBmpArr_disabled = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.Cancel_disabled.bmp");		
		}

		/// <summary>
		/// This overload loads no bitmaps, so Paint draws no state image until the fields are set.
		/// </summary>
		public WizardCancelBtn(System.ComponentModel.IContainer container)
		{
			//
			// This call is needed for .NET Compact Framework designer support.
			//
			container.Add(this);
			InitializeComponent();
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
	}
}
