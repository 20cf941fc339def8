/*
 * Shows the data of an OBTooltip (header, description, optional thumbnail, notes and warning) in a
 * topmost, taskbar-less form placed beside a base control. The tooltip object comes from the
 * constructor, ShowTooltip(OBTooltip) or TooltipInfo, and ShowTooltip() or ShowTooltip(bool) then
 * lays out, fills, positions and shows the form. Mouse enter and leave on child controls are
 * forwarded to the form. MouseTrulyLeft is raised only when the cursor has left the form's inner
 * area, not when it merely moves onto a child.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace IxmeVik
{
	public class OBTooltipForm : System.Windows.Forms.Form
	{
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		protected System.Windows.Forms.RichTextBox rtbDescription;
		protected System.Windows.Forms.PictureBox picThumbnail;
		protected System.Windows.Forms.Label lblHeader;
		private OBTooltip tooltipInfo;
		protected System.Windows.Forms.Label lblNoteHeader;
		protected System.Windows.Forms.RichTextBox rtbNotes;
		protected System.Windows.Forms.TextBox txtWarning;
		private bool showRight;
		/// <summary>
		/// Backing delegate for the MouseTrulyLeft accessors, combined and removed by hand and
		/// invoked by OnMouseTrulyLeft.
		/// </summary>
		private System.EventHandler DelegateMouseTrulyLeft;
		
		public event System.EventHandler MouseTrulyLeft
		{
			add 
			{
				DelegateMouseTrulyLeft = (System.EventHandler)System.Delegate.Combine(DelegateMouseTrulyLeft, value);
			}
			remove 
			{
				DelegateMouseTrulyLeft = (System.EventHandler)System.Delegate.Remove(DelegateMouseTrulyLeft, value);
			}
		}
		
		public OBTooltipForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		public OBTooltipForm(OBTooltip tooltip) : this()
		{
			tooltipInfo = tooltip;
			showRight = false;
		}
		
		/// <summary>
		/// Only stores the tooltip; nothing is shown until ShowTooltip() or ShowTooltip(bool) is
		/// called.
		/// </summary>
		public void ShowTooltip(OBTooltip tooltip)
		{
			tooltipInfo = tooltip;
		}
		
		/// <summary>
		/// Without a thumbnail the header spans the form minus equal margins on both sides, so a
		/// Width of 356 and Left of 8 give 340. With a thumbnail it stops short of the picture box.
		/// </summary>
		private void LayoutTooltip()
		{
			if ( tooltipInfo.ThumbnailImage == null )
			{
				picThumbnail.Visible = false;
				lblHeader.Width = this.Width - (lblHeader.Left * 2);
			}
			else
			{
				lblHeader.Width = picThumbnail.Left - (lblHeader.Left * 2);
				picThumbnail.Visible = true;
			}
		}
		/// <summary>
		/// Needs tooltipInfo and its PositionBaseControl to be non-null. The location is computed
		/// before Show so the form appears in its final place.
		/// </summary>
		public virtual void ShowTooltip(bool showRight)
		{
			this.showRight = showRight;
			LayoutTooltip();
			lblHeader.Text = tooltipInfo.Header;
			if (IsRtfString(tooltipInfo.Description))
			{
				rtbDescription.Rtf = tooltipInfo.Description;
			}
			else
			{
				rtbDescription.Text = tooltipInfo.Description;
			}
			picThumbnail.Image = tooltipInfo.ThumbnailImage;
			if (tooltipInfo.WarningText != null && tooltipInfo.WarningText != "")
			{
				
				txtWarning.Text = tooltipInfo.WarningText;
				txtWarning.Visible = true;
			}
			else
			{
				txtWarning.Text = "";
				txtWarning.Visible = false;
			}
			// The description stretches down to 4 pixels above the warning, or above the client
			// bottom when there is no warning. With notes, the description instead ends above the
			// note header and the notes box takes that lower space.
			if (tooltipInfo.NotesText == null || tooltipInfo.NotesText == "")
			{
				// Reads txtWarning.Text set just above, so the warning step must come first.
				if ((txtWarning.Text != ""))
				{
					rtbDescription.Height = txtWarning.Top - 4 - rtbDescription.Top;
				}
				else
				{
					rtbDescription.Height = ClientSize.Height - 4 - rtbDescription.Top;
				}
				rtbNotes.Visible = false;
				lblNoteHeader.Visible = false;
			}
			else
			{
				rtbDescription.Height = lblNoteHeader.Top - 4 - rtbDescription.Top;
				if ((txtWarning.Text != ""))
				{
					rtbNotes.Height = txtWarning.Top - 4 - rtbNotes.Top;
				}
				else
				{
					rtbNotes.Height = ClientSize.Height - 4 - rtbNotes.Top;
				}
				rtbNotes.Visible = true;
				lblNoteHeader.Visible = true;
			}
			if (IsRtfString(tooltipInfo.NotesText))
			{
				rtbNotes.Rtf = tooltipInfo.NotesText;
			}
			else
			{
				rtbNotes.Text = tooltipInfo.NotesText;
			}
			lblNoteHeader.Text = tooltipInfo.NotesHeaderText;
			
			// The owner is set only when the base control's top-level control is a Form.
			if (tooltipInfo.PositionBaseControl.TopLevelControl is Form )
			{
				this.Owner = (System.Windows.Forms.Form) tooltipInfo.PositionBaseControl.TopLevelControl;
			}
			PositionTooltip();
			this.Show();
		}
		public void ShowTooltip()
		{
			ShowTooltip(false);
		}
		/// <summary>
		/// True when the text contains "\rtf1\" in any case; null and empty strings are treated as
		/// plain text.
		/// </summary>
		protected bool IsRtfString(string txt)
		{
			Boolean result = false;
			if ((txt == null ))
			{
				return result;
			}
			if ((txt.Length > 0 && Regex.IsMatch(txt, "\\\\rtf1\\\\", RegexOptions.IgnoreCase)))
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Below mode puts the form under the base control and moves it above if it would pass the
		/// working-area bottom. For example, a control at Y 700, 20 high, a 318-high form and a
		/// bottom of 900 give 1038 &gt; 900, so Y becomes 700 - 318 = 382. If above would go
		/// negative, the form is shrunk to the larger side. Right mode does the same horizontally.
		/// Each mode then pulls the other axis back inside the working area.
		/// </summary>
		private void PositionTooltip()
		{
			Point pt;
			Point colp = tooltipInfo.PositionBaseControl.PointToScreen(new Point(0, 0));
			Screen thisScrn = Screen.FromControl(tooltipInfo.PositionBaseControl);
			
			if (showRight)
			{
				pt = new Point(colp.X + tooltipInfo.PositionBaseControl.Width + 2, colp.Y);
				if (pt.X + this.Width > thisScrn.WorkingArea.Left + thisScrn.WorkingArea.Width)
				{
					pt = new Point(colp.X - this.Width - 2, colp.Y);
					if (pt.X < 0)
					{
						if ((colp.X - 2) > (thisScrn.WorkingArea.Left + thisScrn.WorkingArea.Width - colp.X - tooltipInfo.PositionBaseControl.Width - 2))
						{
							this.Width = colp.X - 2;
							pt = new Point(0, colp.Y);
						}
						else
						{
							this.Width = thisScrn.WorkingArea.Left + thisScrn.WorkingArea.Width - colp.X - tooltipInfo.PositionBaseControl.Width - 2;
							pt = new Point(colp.X + tooltipInfo.PositionBaseControl.Width + 2, colp.Y);
						}
					}
				}
				if (pt.Y + this.Height > thisScrn.WorkingArea.Top + thisScrn.WorkingArea.Height)
				{
					pt = new Point(pt.X, thisScrn.WorkingArea.Top + thisScrn.WorkingArea.Height - this.Height);
				}
			}
			else
			{
				pt = new Point(colp.X, colp.Y + tooltipInfo.PositionBaseControl.Height);
				if (pt.Y + this.Height > thisScrn.WorkingArea.Top + thisScrn.WorkingArea.Height)
				{
					pt = new Point(colp.X, colp.Y - this.Height);
					if (pt.Y < 0)
					{
						if (colp.Y > (thisScrn.WorkingArea.Top + thisScrn.WorkingArea.Height - colp.Y - tooltipInfo.PositionBaseControl.Height))
						{
							this.Height = colp.Y;
							pt = new Point(colp.X, 0);
						}
						else
						{
							this.Height = thisScrn.WorkingArea.Top + thisScrn.WorkingArea.Height - colp.Y - tooltipInfo.PositionBaseControl.Height;
							pt = new Point(colp.X, colp.Y + tooltipInfo.PositionBaseControl.Height);
						}
					}
				}
				if (pt.X + this.Width > thisScrn.WorkingArea.Left + thisScrn.WorkingArea.Width)
				{
					pt = new Point(thisScrn.WorkingArea.Left + thisScrn.WorkingArea.Width - this.Width, pt.Y);
				}
			}
			this.Location = pt;
		}
		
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
		protected OBTooltip TooltipInfo
		{
			get
			{
				return tooltipInfo;
			}
			set
			{
				tooltipInfo = value;
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rtbDescription = new System.Windows.Forms.RichTextBox();
			this.picThumbnail = new System.Windows.Forms.PictureBox();
			this.lblHeader = new System.Windows.Forms.Label();
			this.lblNoteHeader = new System.Windows.Forms.Label();
			this.rtbNotes = new System.Windows.Forms.RichTextBox();
			this.txtWarning = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// rtbDescription
			// 
			this.rtbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbDescription.BackColor = System.Drawing.SystemColors.Info;
			this.rtbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbDescription.ForeColor = System.Drawing.SystemColors.InfoText;
			this.rtbDescription.Location = new System.Drawing.Point(8, 40);
			this.rtbDescription.Name = "rtbDescription";
			this.rtbDescription.ReadOnly = true;
			this.rtbDescription.Size = new System.Drawing.Size(336, 152);
			this.rtbDescription.TabIndex = 0;
			this.rtbDescription.TabStop = false;
			this.rtbDescription.Text = "";
			this.rtbDescription.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.rtbDescription.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// picThumbnail
			// 
			this.picThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picThumbnail.Location = new System.Drawing.Point(248, 8);
			this.picThumbnail.Name = "picThumbnail";
			this.picThumbnail.Size = new System.Drawing.Size(96, 88);
			this.picThumbnail.TabIndex = 1;
			this.picThumbnail.TabStop = false;
			this.picThumbnail.Visible = false;
			// 
			// lblHeader
			// 
			this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHeader.Font = new System.Drawing.Font(this.lblHeader.Font, System.Drawing.FontStyle.Bold);
			this.lblHeader.Location = new System.Drawing.Point(8, 8);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(328, 32);
			this.lblHeader.TabIndex = 2;
			this.lblHeader.Text = "header";
			this.lblHeader.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.lblHeader.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// lblNoteHeader
			// 
			this.lblNoteHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNoteHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lblNoteHeader.Location = new System.Drawing.Point(8, 200);
			this.lblNoteHeader.Name = "lblNoteHeader";
			this.lblNoteHeader.Size = new System.Drawing.Size(336, 16);
			this.lblNoteHeader.TabIndex = 3;
			this.lblNoteHeader.Text = "Notes";
			this.lblNoteHeader.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.lblNoteHeader.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// rtbNotes
			// 
			this.rtbNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbNotes.BackColor = System.Drawing.SystemColors.Info;
			this.rtbNotes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbNotes.ForeColor = System.Drawing.SystemColors.InfoText;
			this.rtbNotes.Location = new System.Drawing.Point(8, 216);
			this.rtbNotes.Name = "rtbNotes";
			this.rtbNotes.ReadOnly = true;
			this.rtbNotes.Size = new System.Drawing.Size(336, 40);
			this.rtbNotes.TabIndex = 4;
			this.rtbNotes.TabStop = false;
			this.rtbNotes.Text = "";
			this.rtbNotes.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.rtbNotes.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// txtWarning
			// 
			this.txtWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtWarning.BackColor = System.Drawing.SystemColors.Info;
			this.txtWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.txtWarning.ForeColor = System.Drawing.Color.Red;
			this.txtWarning.Location = new System.Drawing.Point(8, 264);
			this.txtWarning.Multiline = true;
			this.txtWarning.Name = "txtWarning";
			this.txtWarning.ReadOnly = true;
			this.txtWarning.Size = new System.Drawing.Size(336, 48);
			this.txtWarning.TabIndex = 5;
			this.txtWarning.TabStop = false;
			this.txtWarning.Text = "";
			this.txtWarning.Visible = false;
			this.txtWarning.MouseEnter += new System.EventHandler(this.control_MouseEnter);
			this.txtWarning.MouseLeave += new System.EventHandler(this.control_MouseLeave);
			// 
			// OBTooltipForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(350, 318);
			this.ControlBox = false;
			this.Controls.Add(this.txtWarning);
			this.Controls.Add(this.rtbNotes);
			this.Controls.Add(this.lblNoteHeader);
			this.Controls.Add(this.picThumbnail);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.rtbDescription);
			this.ForeColor = System.Drawing.SystemColors.InfoText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OBTooltipForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Forwards child enter and leave to the form so hovering over children counts as hovering
		/// over the tooltip.
		/// </summary>
		private void control_MouseEnter(object sender, System.EventArgs e)
		{
			this.OnMouseEnter(e);
		}
		private void control_MouseLeave(object sender, System.EventArgs e)
		{
			this.OnMouseLeave(e);
		}
		 /// <summary>
		 /// A child's MouseLeave also reaches here while the cursor is still over the form. The
		 /// check uses the form's rectangle inset by 2 to 3 pixels and returns while the cursor is
		 /// inside it.
		 /// </summary>
		 protected override void OnMouseLeave(System.EventArgs e)
		{
			Point tplc = this.PointToScreen(new Point(0,0));
			
			if (System.Windows.Forms.Cursor.Position.X > (tplc.X+2) && 
			    System.Windows.Forms.Cursor.Position.X < (tplc.X+this.Width-3) && 
			    System.Windows.Forms.Cursor.Position.Y > (tplc.Y+2) && 
			    System.Windows.Forms.Cursor.Position.Y < (tplc.Y+this.Height-3))
			{
				return;
			}
			OnMouseTrulyLeft(e);
		}
		
		/// <summary>
		/// Raises MouseTrulyLeft with this form as sender, when there are subscribers.
		/// </summary>
		protected virtual void OnMouseTrulyLeft(System.EventArgs e)
		{
			if (DelegateMouseTrulyLeft != null)
			{
				DelegateMouseTrulyLeft(this, e);
			}
		}
	}
}
