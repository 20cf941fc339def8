using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Summary description for UserControl1.
	/// </summary>
	public class DetailsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RichTextBox rtfBox;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DetailsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// rtfBox is held through Controls, so base.Dispose frees it; components holds only
			// designer-made non-visual parts.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Exposes the inner box so the plug-in can set its Rtf.
		/// </summary>
		public RichTextBox RtfBox
		{
			get { return this.rtfBox; }
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rtfBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// rtfBox
			// 
			this.rtfBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtfBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtfBox.Location = new System.Drawing.Point(0, 0);
			this.rtfBox.Name = "rtfBox";
			this.rtfBox.Size = new System.Drawing.Size(460, 145);
			this.rtfBox.TabIndex = 0;
			this.rtfBox.Text = "";
			// 
			// DetailsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.rtfBox);
			this.Name = "DetailsControl";
			this.Size = new System.Drawing.Size(460, 145);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
