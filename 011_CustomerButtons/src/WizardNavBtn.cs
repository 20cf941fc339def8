/*
 * Provides an arrow-shaped navigation button for a wizard on top of CustBtnBase, with the arrow's
 * direction selecting which set of five embedded bitmaps the base class paints. The constructor
 * runs designer setup and then assigns the style through BtnStlye. That setter loads the bitmaps,
 * so the images exist as soon as construction ends. Any style other than left becomes a right
 * arrow.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
namespace CustomerButtons
{
	/// <summary>
	/// eWnbsUnknown is accepted by BtnStlye but stored as eWnbsArrRight.
	/// </summary>
	public enum WizardNavButtonStyle { eWnbsUnknown=0, eWnbsArrLeft, eWnbsArrRight };

	/// <summary>
	/// Summary description for WizardNavBtn.
	/// </summary>
	public class WizardNavBtn : CustBtnBase
	{
		public WizardNavBtn(WizardNavButtonStyle eStyle)
		{
			InitializeComponent();
			BtnStlye = eStyle;
		}

		/// <summary>
		/// Always overwritten in the constructor, which assigns BtnStlye.
		/// </summary>
		private WizardNavButtonStyle m_eStyle = WizardNavButtonStyle.eWnbsArrRight;
		private string m_strToolTipText ="";
		
		public WizardNavButtonStyle BtnStlye
		{
			get
			{
				return m_eStyle;
			}
			set
			{
				// Only eWnbsArrLeft is kept as given; for example, eWnbsUnknown (0) is stored as
				// eWnbsArrRight, so the getter never returns eWnbsUnknown.
				if( value == WizardNavButtonStyle.eWnbsArrLeft )
					m_eStyle = value;
				else
					m_eStyle = WizardNavButtonStyle.eWnbsArrRight ;

				if(m_eStyle == WizardNavButtonStyle.eWnbsArrLeft)
				{
					// Bitmap(Type, string) loads an embedded manifest resource whose name is
					// qualified by CustBtnBase's namespace. Each assignment to BtnStlye creates a
					// new set of five bitmaps.
					m_oBmpArr_up = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.LeftArr_up.bmp");
					m_oBmpArr_down	= new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.LeftArr_down.bmp");	
					m_oBmpArr_focused	 = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.LeftArr_focused.bmp");
					m_oBmpArr_mouseover = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.LeftArr_mouseover.bmp");
					m_oBmpArr_disabled = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.LeftArr_disabled.bmp");
				}
				else // default is right arrow
				{
					m_oBmpArr_up = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.RightArr_up.bmp");
					m_oBmpArr_down	= new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.RightArr_down.bmp");	
					m_oBmpArr_focused	 = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.RightArr_focused.bmp");
					m_oBmpArr_mouseover = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.RightArr_mouseover.bmp");
					m_oBmpArr_disabled = new System.Drawing.Bitmap(typeof(CustBtnBase), "Images.RightArr_disabled.bmp");
				}
			}
		}
		private void WizardNavBtn_Resize(object sender, System.EventArgs e)
		{
			if(m_bDebug)
				Debug.WriteLine("WizardNavBtn_Resize");
		}

		/// <summary>
		/// Disposes the designer container if it was created, then defers to CustBtnBase.Dispose.
		/// </summary>
		protected override void Dispose( System.Boolean disposing )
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WizardNavBtn
			// 
			this.Name = "WizardNavBtn";
			this.Resize += new System.EventHandler(this.WizardNavBtn_Resize);
			this.ResumeLayout(false);

		}


		private System.ComponentModel.IContainer components;
	}
}
