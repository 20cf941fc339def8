/*
 * A disabled item that draws only a thin light-grey line between other items and looks the same
 * whether selected or not.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IxmeVik
{
	public class ZenleViaSeparator : ZenleViaItem
	{
		public ZenleViaSeparator()
		{		
			this.Enabled = false;
		}

		#region New private members
		private void InitializeComponent()
		{ 
			this.SuspendLayout();
			// 
			// picItem
			// 
			this.picItem.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom);
			this.picItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picItem.Location = new System.Drawing.Point(4, 8);
			this.picItem.Name = "picItem";
			this.picItem.Size = new System.Drawing.Size(4, 80);
			// 
			// lblDisplayName
			// 
			this.lblDisplayName.Name = "lblDisplayName";
			this.lblDisplayName.Size = new System.Drawing.Size(0, 20);
			this.lblDisplayName.Visible = false;
			// 
			// ZenleViaSeparator
			// 
			this.Name = "ZenleViaSeparator";
			this.Size = new System.Drawing.Size(16, 96);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overridden Base members

		public override bool AutoSize
		{
			get
			{
				return false;
			}
			set
			{
				base.AutoSize = false;
			}
		}
		#endregion

		#region New internal members

		public override void SetSize()
		{
			// In a column, the line is horizontal: height 12, with a 2-pixel bar inset 4 pixels on
			// each side, so a client width of 100 gives a 92-pixel bar. Otherwise the line is
			// vertical and the item is 12 wide.
			if (this.InColumn)
			{
				this.Height = 12;
				this.picItem.Top = 5;
				this.picItem.Height = 2;
				this.picItem.Left = 4;
				this.picItem.Width = this.ClientSize.Width-8;
			}
			else
			{
				this.Width = 12;
				this.picItem.Left = 5;
				this.picItem.Width = 2;
				this.picItem.Top = 4;
				this.picItem.Height = this.ClientSize.Height-8;
			}
		}

		protected override void ShowSelected()
		{
			// Both states re-run SetSize first, so the layout follows the current InColumn value.
			this.SetSize();
			this.picItem.BorderStyle = BorderStyle.None;
			picItem.BackColor = System.Drawing.Color.LightGray;
		}

		protected override void ShowUnselected()
		{
			this.SetSize();
			picItem.BorderStyle = BorderStyle.None;
			picItem.BackColor = System.Drawing.Color.LightGray;
		}
		#endregion
	}
}
