/*
 * A Windows Forms user control that shows one selectable item as a picture box with an optional
 * name label underneath, plus a painted selection border and a small extra text line. Setting
 * Selected calls ShowItem, which places the picture and label and then calls ShowSelected or
 * ShowUnselected. Both of those call SetSize to fit the control to the unselected image. Tooltip
 * setters only mark the tooltip dirty, and InitTooltip copies the stored values into the OBTooltip
 * on the next layout or mouse enter. Clicks, keys, hovering and the context menu are turned into
 * public events so the containing row or column can react.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IxmeVik
{
	/// <summary>
	/// Summary description for ZenleViaItem.
	/// </summary>
	public class ZenleViaItem : System.Windows.Forms.UserControl
	{

		private enum SelectionState
		{
			None,
			Unselected,
			Selected,
			Hovered
		}
		/// <summary>
		/// Shows the current image and the status icons; SetSize positions it, and ShowSelected and
		/// ShowUnselected color it.
		/// </summary>
		protected OBPictureBox picItem;
		protected System.Windows.Forms.Label lblDisplayName;
		private object				itemKey;
		private object				itemTag;
		private string				itemDisplayName;
		private string				itemSelectedDisplayName;
		private string				itemTooltipHeader;
		private string				itemTooltipContents;
		private string				itemTooltipNotesHeader;
		private string				itemTooltipWarning;
		private string				itemTooltipNotes;
		private Image				unselectedImage;
		private Image				selectedImage;
		/// <summary>
		/// Together with collapsedInColumn this selects the compact layout. When both are true,
		/// ShowItem hides the picture and label, SetSize takes the height from the status icons,
		/// and OnPaint draws the icons and MiscText directly.
		/// </summary>
		private bool				inColumn = false;
		private bool				collapsedInColumn = false;
		private bool				showName;
		private OBTooltip			itemTooltip;
		private int					tooltipDelay;
		private string				miscText;
		private int					sortIndex;
		private bool				greyed = false;
		/// <summary>
		/// Set by the tooltip property setters and by InColumn. InitTooltip does nothing unless
		/// this is true, and clears it after copying the values.
		/// </summary>
		private bool				tooltipDirty = false;
		private byte				m_byDisplNameTextLineNo = 1;
		private bool				moreInfoRequired = false;
		private Color				hoverHighlightColor;
		private Color				selectedBackColor;
		private Color				selectedForeColor;
		private ZenleViaItemGroup	parentGroup;
		/// <summary>
		/// Created on the first paint at 7 pixels in the control's font family, and disposed in
		/// Dispose.
		/// </summary>
		private Font				labelFont = null;
		private bool				itemClickEventRaised = false;
		/// <summary>
		/// These width limits are read only by the auto-size branch of SetSize. A zero maxWidth or
		/// maxProportionOfOriginal means no limit, and a zero minWidth never widens the control.
		/// </summary>
		private int					minWidth = 0;
		private int					maxWidth = 0;
		private double				maxProportionOfOriginal = 0;
		/// <summary>
		/// Where MiscText was last drawn, in client coordinates; OnClick tests the mouse position
		/// against it to set the click event's flag.
		/// </summary>
		private Rectangle			miscTextRectangle;
		private bool				isSelected = false;
		private bool				autosize = false;

		private System.ComponentModel.IContainer components;


		/// <summary>
		/// Raised through OnItemClicked for clicks on the control, picture or label and for the
		/// space bar.
		/// </summary>
		public event RowItemClickHandler	ItemClicked;
		public event RowItemCtxOpen			ItemCtxMnuOpen;
		public event RowItemCtxClicked		ItemCtxMnuClicked;
		public event EventHandler			ItemHovered;
		public event EventHandler			ItemUnHovered;
		/// <summary>
		/// Raised from OnKeyDown for Tab, Shift+Tab, Right and Left. The control does not move
		/// focus itself, so a container must handle these events.
		/// </summary>
		public event EventHandler			FocusPreviousItem;
		public event EventHandler			FocusNextItem;
		public event EventHandler			FocusPreviousControl;
		public event EventHandler			FocusNextControl;


		/// <summary>
		/// Built by ContextMenuUseEx on the first paint when ContextMenuUse is true; otherwise the
		/// control's ContextMenu is set to null.
		/// </summary>
		private ContextMenu m_oContextMenu = null;
		private MenuItem m_oMenuDelete = null;
		private bool m_bContextMenuUse = false;
		private object associatedData;


		/// <summary>
		/// Default constructor
		/// </summary>
		public ZenleViaItem() : this(null, "", null as Image, null as Image)
		{
		}
		/// <summary>
		/// Passes a null parent group; the default constructor chains here with a null key, an
		/// empty name and no images.
		/// </summary>
		public ZenleViaItem(object key, string displayName, Image unselectedImage, Image selectedImage)
			: this(key, displayName, unselectedImage, selectedImage, null)
		{
		}

		/// <summary>
		/// Cleared on the first OnPaint, which is where the context menu is built, so
		/// ContextMenuUse must be set before the control first paints.
		/// </summary>
		private bool m_bInitial = true;
		private string m_strConMnuDelete = "[delete]";
        private bool m_bConMnuDelete=true;

		/// <param name="key">Associated key for this item</param>
		/// <param name="displayName">Display name for this item</param>
		/// <param name="unselectedImage">Unselected item image. Can be null.</param>
		/// <param name="selectedImage">Selected item image. Can be null.</param>
		/// <param name="parentGroup">Group this item belongs to. Can be null.</param>
		public ZenleViaItem(object key, string displayName, Image unselectedImage, Image selectedImage, ZenleViaItemGroup parentGroup)
		{
			// Must run first, because later steps such as the AutoSize setter and InitTooltip work
			// on picItem.
			InitializeComponent();
			isSelected = false;
			itemKey = key;
			itemDisplayName = displayName;
			itemSelectedDisplayName = "";
			this.unselectedImage = unselectedImage;
			this.selectedImage = selectedImage;
			showName = false;
			itemTooltipHeader = "";
			itemTooltipContents = "";
			itemTooltipWarning = "";
			tooltipDelay = 1000;
			miscText = "";
			this.collapsedInColumn = false;
			this.greyed = false;
			m_byDisplNameTextLineNo = 1;
			this.itemClickEventRaised = false;
			minWidth = 0;
			maxWidth = 0;
			maxProportionOfOriginal = 0;

			this.selectedBackColor = SystemColors.Highlight;
			this.selectedForeColor = SystemColors.HighlightText;
			this.hoverHighlightColor = System.Drawing.Color.LightGray;

			this.parentGroup = parentGroup;
			// TooltipDirty is still false at this point, so no tooltip is created here. It is
			// built once a tooltip setter or InColumn marks it dirty and a layout pass or mouse
			// enter follows.
			InitTooltip();

			// Going through the property sets picItem to CenterImage and keeps SetSize on its
			// fixed-size branches.
			AutoSize = false;

		}

		/// <summary>
		/// Disposes the picture box, the lazily created label font and the tooltip, and the finally
		/// block makes sure the base still runs if one of these throws. The image fields are only
		/// cleared, not disposed, so the caller keeps ownership of the images it passed in.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				try
				{
					if ( picItem != null )
					{
						picItem.Dispose();
						picItem.Image		= null;
						selectedImage	= null;
						unselectedImage = null;
					}
					if ( labelFont != null )
					{
						labelFont.Dispose();
					}
					if ( itemTooltip != null )
					{
						itemTooltip.Dispose();
						itemTooltip = null;
					}
				}
				finally
				{
					base.Dispose( true );
				}
			}
		}

		/// <summary>
		/// Copies the stored tooltip values into itemTooltip and creates it on first use. In the
		/// collapsed column view the picture box is hidden, so the tooltip targets the whole
		/// control there and the picture box otherwise. Both branches position the tooltip relative
		/// to the picture box.
		/// </summary>
		protected void InitTooltip()
		{
			if (TooltipDirty == true)
			{
				Control tooltipControl;
				if (this.InColumn == true && this.CollapsedViewInDropDown == true)
				{
					tooltipControl = this;
				}
				else
				{
					tooltipControl = picItem;
				}

				if (itemTooltip == null)
				{
					itemTooltip = new OBTooltip(tooltipControl, TooltipHeader, TooltipContents);
					itemTooltip.PositionBaseControl = picItem;
				}
				else
				{
					if (itemTooltip.TargetControl != tooltipControl)
					{
						itemTooltip.TargetControl = tooltipControl;
					}
					itemTooltip.PositionBaseControl = picItem;
				}

				itemTooltip.WarningText		= TooltipWarning;
				itemTooltip.NotesHeaderText	= TooltipNotesHeader;
				itemTooltip.NotesText		= TooltipNotes;
				itemTooltip.Header			= TooltipHeader;
				itemTooltip.Description		= TooltipContents;
				itemTooltip.Delay			= TooltipDelay;
				// Items in a column show their tooltip to the right; all other items use ShowRight
				// false.
				if (inColumn == true)
				{
					itemTooltip.ShowRight = true;
				}
				else
				{
					itemTooltip.ShowRight = false;
				}
				// Cleared last, so later calls skip the copy until a setter marks the values as
				// changed again.
				TooltipDirty = false;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZenleViaItem));
			this.lblDisplayName = new System.Windows.Forms.Label();
			this.picItem = new OBPictureBox();
			this.SuspendLayout();
			// 
			// lblDisplayName
			// 
			this.lblDisplayName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDisplayName.BackColor = System.Drawing.SystemColors.Control;
			this.lblDisplayName.Font = OBFont.OBStdFont2010;
			this.lblDisplayName.Location = new System.Drawing.Point(4, 71);
			this.lblDisplayName.Name = "lblDisplayName";
			this.lblDisplayName.Size = new System.Drawing.Size(72, 14);
			this.lblDisplayName.TabIndex = 1;
			this.lblDisplayName.Text = "...";
			this.lblDisplayName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblDisplayName.MouseLeave += new System.EventHandler(this.lblDisplayName_MouseLeave);
			this.lblDisplayName.Click += new System.EventHandler(this.lblDisplayName_Click);
			this.lblDisplayName.MouseEnter += new System.EventHandler(this.lblDisplayName_MouseEnter);
			this.lblDisplayName.MouseHover += new System.EventHandler(this.item_MouseHover);
			// 
			// picItem
			// 
			this.picItem.Greyed = false;
			this.picItem.Image = null;

			this.picItem.Location = new System.Drawing.Point(8, 8);
			this.picItem.Name = "picItem";
			this.picItem.Size = new System.Drawing.Size(64, 56);
			this.picItem.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picItem.StatusIcons = ((System.Collections.ArrayList)(resources.GetObject("picItem.StatusIcons")));
			this.picItem.TabIndex = 0;
			this.picItem.MouseLeave += new System.EventHandler(this.lblDisplayName_MouseLeave);
			this.picItem.Click += new System.EventHandler(this.picItem_Click);
			this.picItem.MouseEnter += new System.EventHandler(this.lblDisplayName_MouseEnter);
			// 
			// ZenleViaItem
			// 
			this.Controls.Add(this.lblDisplayName);
			this.Controls.Add(this.picItem);
			this.Name = "ZenleViaItem";
			this.Size = new System.Drawing.Size(80, 96);
			this.MouseHover += new System.EventHandler(this.item_MouseHover);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Applies the current visibility, selection colors and name text. With the name shown, the
		/// picture ends just above the label; with it hidden, the picture reaches down to the
		/// label's bottom edge. In the collapsed column view both children are hidden and OnPaint
		/// draws the content instead.
		/// </summary>
		public void ShowItem()
		{
			if (InColumn == true && (CollapsedViewInDropDown == true))
			{
				picItem.Visible = false;
				lblDisplayName.Visible = false;
			}
			else
			{
				picItem.Visible = true;
				if (ShowName == true)
				{
					picItem.Height = lblDisplayName.Top - picItem.Top;
					lblDisplayName.Visible = true;
				}
				else
				{
					lblDisplayName.Visible = false;
					picItem.Height = lblDisplayName.Top + lblDisplayName.Height - picItem.Top;
				}
			}

			if (this.isSelected == true)
			{
				ShowSelected();
			}
			else
			{
				ShowUnselected();
			}
			lblDisplayName.Text = DisplayName;
		}

		/// <summary>
		/// Switches to the selected image if there is one, falling back to the unselected image,
		/// without changing colors or size.
		/// </summary>
		public virtual void ShowHover()
		{
			picItem.BorderStyle = BorderStyle.None;
			if (selectedImage != null)
			{
				picItem.Image = this.SelectedImage;
			}
			else
			{
				picItem.Image = this.UnselectedImage;
			}
			this.Invalidate();
		}

		/// <summary>
		/// Status icons are stored on the picture box, and these members only forward to it.
		/// </summary>
		public virtual void RemoveStatusIcon(string iconName)
		{
			this.picItem.RemoveStatusIcon(iconName);
		}
		public virtual void RemoveStatusIcon(StatusIcon icon)
		{
			this.picItem.RemoveStatusIcon(icon);
		}
		public virtual StatusIcon AddStatusIcon(StatusIcon icon)
		{
			return this.picItem.AddStatusIcon(icon);
		}
		/// <summary>
		/// Builds the StatusIcon, adds it and returns that same instance, so the caller can later
		/// pass it to RemoveStatusIcon.
		/// </summary>
		public virtual StatusIcon AddStatusIcon(string iconName, Image statusImage, ContentAlignment statusImageAlign)
		{
			StatusIcon statusIcon = new StatusIcon(iconName, statusImage, statusImageAlign);
			AddStatusIcon(statusIcon);
			return statusIcon;
		}

		/// <summary>
		/// Resizes first, then shows the selected image (or the unselected one if there is none) on
		/// SelectedBackColor. The label text turns grey when the item is greyed.
		/// </summary>
		protected virtual void ShowSelected()
		{
			SetSize();
			picItem.BorderStyle = BorderStyle.None;
			if (selectedImage != null)
			{
				if (selectedImage.Tag != null)
				{
					string	strTag = (string) selectedImage.Tag;
				}
				picItem.Image = this.SelectedImage;
			}
			else
			{
				picItem.Image = this.UnselectedImage;
			}
			picItem.BackColor = SelectedBackColor;
			picItem.Greyed = this.Greyed;
			lblDisplayName.BackColor = SelectedBackColor;
			if (this.Greyed == true)
			{
				lblDisplayName.ForeColor = SystemColors.GrayText;
			}
			else
			{
				lblDisplayName.ForeColor = System.Drawing.Color.Brown;
			}
			this.Invalidate();
		}

		/// <summary>
		/// Takes the background from the parent so the item blends in. With no parent yet, the
		/// previous colors stay until ShowItem runs again after the control has been added.
		/// </summary>
		protected virtual void ShowUnselected()
		{
			SetSize();
			picItem.BorderStyle = BorderStyle.None;
			picItem.Image = this.UnselectedImage;
			if(Parent!=null)
			{
				this.BackColor = Parent.BackColor;
				lblDisplayName.BackColor = Parent.BackColor;
				picItem.BackColor = Parent.BackColor;
				this.Invalidate();
			}
			if (this.Greyed == true)
			{
				lblDisplayName.ForeColor = SystemColors.GrayText;
			}
			else
			{
				lblDisplayName.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// Colors the whole control in the collapsed column view, where the picture box is hidden,
		/// and only the picture box otherwise.
		/// </summary>
		protected void UpdateHoverBackColor(Color targetColor)
		{
			if (this.InColumn == true && this.CollapsedViewInDropDown == true)
			{
				this.BackColor = targetColor;
			}
			else
			{
				picItem.BackColor = targetColor;
			}
		}

		/// <summary>
		/// Sets the size of the control so that it has its traditional aspect ratio
		/// 
		/// Called from outside after the image has been loaded into it, and the object is about to repaint itself.
		/// </summary>
        public virtual void SetSize()
		{
			// Setting Width or Height below raises OnResize, which runs SetSize again once the
			// control has been created.
			this.SuspendLayout();
			//  set the picture item position to reflect the new colllapsed state.
			if (inColumn == true)
			{
				// In a column the picture and label span the full client width, with no side
				// margins.
				picItem.Left = 0;
				picItem.Width = this.ClientSize.Width;
				lblDisplayName.Left = 0;
				lblDisplayName.Width = this.ClientSize.Width;

			}
			else
			{
				// Elsewhere an 8-pixel margin is kept on the left, and the label is 16 pixels
				// narrower than the client area.
				picItem.Left = 8;
				picItem.Top = 8;
				lblDisplayName.Left = 8;
				lblDisplayName.Width = this.ClientSize.Width - 16;
			}

			if (m_byDisplNameTextLineNo == 1)
			{
				lblDisplayName.Height = 14;		// Equivalent to the original height of the original display name text object
			}
			else
			{
				// For example, 2 lines give a 24-pixel label.
				lblDisplayName.Height = m_byDisplNameTextLineNo * 12;
			}

			// The label sits 2 pixels above the bottom edge, and the height and picture
			// calculations below measure from this Top.
			lblDisplayName.Top = this.ClientSize.Height - lblDisplayName.Height - 2;

			if (CollapsedViewInDropDown == true && InColumn == true)
			{
				// Figure out the device's height:
				int totalStatusIconHeight = 0;
				// The collapsed height is the sum of the status icon heights, with a minimum of 20
				// pixels. Icons of 16 and 12 pixels give 28, while a single 16-pixel icon gives
				// 20.
				foreach (StatusIcon icon in this.StatusIcons)
				{
					if (icon.StatusImage != null)
					{
						totalStatusIconHeight += icon.StatusImage.Height;
					}
				}
				if (totalStatusIconHeight > 20)
				{
					this.Height = totalStatusIconHeight;
				}
				else
				{
					this.Height = 20;
				}
			}
			else
			{
				// Leave length alone, set width to aspect ratio.
				if (UnselectedImage != null)
				{
					if (AutoSize == true)
					{
						// Height divided by width as a double, so a 64-by-48 image gives 0.75. The
						// branches below use it to turn a width into a height or the other way
						// round.
						double aspectRatio = UnselectedImage.Height / (double) UnselectedImage.Width;
						if (inColumn == true)
						{
							// Calculate height:
							if (ShowName == true)
							{
                                // Column items keep their width and take the height of the scaled
                                // image plus equal top and bottom margins, plus the label when it
                                // is shown. With width 80, ratio 0.75, Top 8 and a 14-pixel label
                                // this gives 60 + 16 + 14 = 90.
                                Height = (int)(picItem.Width * aspectRatio) + (picItem.Top * 2) + lblDisplayName.Height;
							}
							else
							{
                                Height = (int)(picItem.Width * aspectRatio) + (picItem.Top * 2);
							}
							picItem.Height = (int) (picItem.Width * aspectRatio);
						}
						else
						{
							// Other items keep their height and derive the width from the space
							// above the label, or from the space down to the label's bottom when
							// the name is hidden.
							int	mainDisplayHeight;
							if (ShowName == true)
							{
                                mainDisplayHeight = lblDisplayName.Top - picItem.Top;
							}
							else
							{
                                mainDisplayHeight = lblDisplayName.Top + lblDisplayName.Height - picItem.Top;
							}
							// For example, 56 pixels of height and a ratio of 0.75 give an image
							// width of 74, or 90 including the two 8-pixel borders.
							int imageWidth = (int) (mainDisplayHeight / aspectRatio);
							int imageWidthPlusBorders = imageWidth + PictureBorderLeftWidth + PictureBorderRightWidth;
							int stretch = 0;
							bool inflexible = false;
							// Caps the scaled width at a multiple of the image's own width and
							// shrinks the height to match. A 40-pixel-wide image with a factor of
							// 1.5 is capped at 60, which gives a height of 45 at ratio 0.75.
							if (maxProportionOfOriginal > 0 && imageWidth > UnselectedImage.Width * maxProportionOfOriginal)
							{
								stretch = (int) (UnselectedImage.Width * maxProportionOfOriginal) - imageWidthPlusBorders;
								imageWidth = (int) (UnselectedImage.Width * maxProportionOfOriginal);
								mainDisplayHeight = (int) (imageWidth * aspectRatio);
								if (inflexible == false)
								{
									imageWidthPlusBorders = imageWidth + PictureBorderLeftWidth + PictureBorderRightWidth;
								}
							}
							// If too narrow, the control is widened to minWidth and the extra
							// width is kept in stretch for centring the picture; the image size
							// does not change.
							if (imageWidthPlusBorders < this.minWidth)
							{
								stretch = this.minWidth - imageWidthPlusBorders;
								imageWidthPlusBorders = this.minWidth;
								inflexible = true;
							}
							else if (maxWidth > 0 && imageWidthPlusBorders > maxWidth)
							{
								// If too wide, the control and image shrink to maxWidth and the
								// height follows the ratio. A maxWidth of 70 leaves an image 54
								// wide and 40 high at ratio 0.75.
								stretch = maxWidth - imageWidthPlusBorders;
								imageWidthPlusBorders = maxWidth;
								imageWidth = imageWidthPlusBorders - PictureBorderLeftWidth - PictureBorderRightWidth;
								mainDisplayHeight = (int) (imageWidth * aspectRatio);
							}
							this.Width = imageWidthPlusBorders;
							picItem.Width = imageWidth;
							picItem.Height = mainDisplayHeight;
							// A positive stretch centres the picture in the extra width: minWidth
							// 100 with 90 pixels needed gives stretch 10 and a left of 8 + 5 = 13.
							// In both branches the picture is centred vertically above the label,
							// or above the label's bottom edge when the name is hidden.
							if (stretch > 0)
							{
								picItem.Left = PictureBorderLeftWidth + stretch / 2;
								if (ShowName == true)
								{
									picItem.Top = (lblDisplayName.Top - mainDisplayHeight) / 2;
								}
								else
								{
									picItem.Top = (lblDisplayName.Top + lblDisplayName.Height - mainDisplayHeight) / 2;
								}
							}
							else
							{
								picItem.Left = PictureBorderLeftWidth;
								if (ShowName == true)
								{
									picItem.Top = (lblDisplayName.Top - mainDisplayHeight) / 2;
								}
								else
								{
									picItem.Top = (lblDisplayName.Top + lblDisplayName.Height - mainDisplayHeight) / 2;
								}
							}
						}
					}
					else if (InColumn == true)
					{
						// Without auto-size, column items take the image height plus both margins,
						// and the picture box centres the image at its own size.
						this.Height = UnselectedImage.Height + picItem.Top * 2;
					}
					else
					{
						// Other fixed-size items take the image width plus both borders and keep
						// their height.
						picItem.Width = UnselectedImage.Width;
						this.Width = UnselectedImage.Width + PictureBorderLeftWidth + PictureBorderRightWidth;
					}
				}
			}
			this.ResumeLayout();
		}

		#region Focus and keyboard handling

		/// <summary>
		/// The base handler runs first. Shift+Tab goes back and Tab alone goes forward; Right and
		/// Left move between items.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			if (e.KeyCode == Keys.Tab)
			{
				if (e.Shift)
				{
					OnFocusPreviousControl();
				}
				else
				{
					OnFocusNextControl();
				}
			}
			if (e.KeyCode == Keys.Right)
			{
				OnFocusNextItem();
			}
			else if (e.KeyCode == Keys.Left)
			{
				OnFocusPreviousItem();
			}

		}

		/// <summary>
		/// Returning true makes these keys reach OnKeyDown instead of being used by the form for
		/// focus navigation.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Right:
				case Keys.Left:
				case Keys.Tab:
				case Keys.Back|Keys.Shift|Keys.LButton:
					return true;
			}
			return base.IsInputKey (keyData);
		}

		/// <summary>
		/// Each of these helpers raises its event only when a handler is attached, with the control
		/// as the sender.
		/// </summary>
		protected void OnFocusPreviousItem()
		{
			if (FocusPreviousItem != null)
			{
				FocusPreviousItem(this, new EventArgs());
			}
		}

		protected void OnFocusNextItem()
		{
			if (FocusNextItem != null)
			{
				FocusNextItem(this, new EventArgs());
			}
		}

		protected void OnFocusPreviousControl()
		{
			if (FocusPreviousControl != null)
			{
				FocusPreviousControl(this, new EventArgs());
			}
		}

		protected void OnFocusNextControl()
		{
			if (FocusNextControl != null)
			{
				FocusNextControl(this, new EventArgs());
			}
		}
		#endregion focus

		/// <summary>
		/// Horizontal margins that SetSize places around the picture; subclasses can override them
		/// to change the width calculation.
		/// </summary>
		protected virtual int PictureBorderLeftWidth
		{
			get { return 8; }
		}
		protected virtual int PictureBorderRightWidth
		{
			get { return 8; }
		}
		/// <summary>
		/// Each layout pass also refreshes the tooltip if a setter has marked it dirty.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);
			InitTooltip();
		}

		/// <summary>
		/// Before the handle exists, resizing skips SetSize; the first ShowItem call performs it
		/// instead.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (this.Created == true)
			{
				SetSize();
			}
		}

		/// <summary>
		/// The painted border follows the selection flag; subclasses may override this.
		/// </summary>
		protected virtual bool ShowBorder
		{
			get { return isSelected; }
		}
		/// <summary>
		/// Draws the selection border and MiscText on the control's own surface, which the child
		/// picture and label cover where they are visible.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			

			// The 7-pixel font is created once and reused, so it is not rebuilt if the control's
			// Font changes later.
			if (labelFont == null)
			{
				FontFamily	fontFamily = this.Font.FontFamily;
				float		size =  7;
				labelFont = new Font(fontFamily, size, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			}
			// Cloned because GenericDefault is shared and its Alignment is changed below; the
			// clone is disposed at the end of the method.
			StringFormat s = (StringFormat)StringFormat.GenericDefault.Clone();
			

			if (ShowBorder == true)
			{
                Size clientSize = this.ClientSize;              
                // Above 25 pixels in both directions the border is a rounded rectangle with
                // 10-pixel corners, filled with SelectedBackColor. Smaller controls get a plain
                // black rectangle instead.
                if ((clientSize.Height > 25) && (this.ClientSize.Width > 25))
				{
					GraphicsPath path = new GraphicsPath();
					// The path runs clockwise from the top edge, and each 20-pixel arc closes one
					// corner. The -1 and -11 offsets keep the outline inside the client area.
					path.AddLine(10, 0, this.ClientSize.Width-11, 0);
					path.AddArc(this.ClientSize.Width-21, 0, 20, 20, -90, 90);
					path.AddLine(this.ClientSize.Width-1, 10, this.ClientSize.Width-1, this.ClientSize.Height-11);
					path.AddArc(this.ClientSize.Width-21, this.ClientSize.Height-21, 20, 20, 0, 90);
					path.AddLine(this.ClientSize.Width-11, this.ClientSize.Height-1, 10, this.ClientSize.Height-1);
					path.AddArc(0, this.ClientSize.Height-21, 20, 20, 90, 90);
					path.AddLine(0, this.ClientSize.Height-11, 0, 10);
					path.AddArc(0, 0, 20, 20, 180, 90);
					using (SolidBrush shadowBrush = new SolidBrush(SelectedBackColor))
						e.Graphics.FillPath(shadowBrush, path);
					e.Graphics.DrawPath(Pens.Black, path);
					path.Dispose();
				}
				else
				{
					e.Graphics.DrawRectangle(Pens.Black, 0, 0, this.ClientSize.Width-1, this.ClientSize.Height-1);
				}
			}
			// MiscText uses the label's current fore color, so it follows the greyed and selection
			// colors set by ShowSelected and ShowUnselected.
			Color fontColor = lblDisplayName.ForeColor;
			using (SolidBrush fontBrush = new SolidBrush(fontColor))
			{
				if (inColumn == true && CollapsedViewInDropDown == true)
				{
					// In the collapsed view the status icons are stacked from the top at their own
					// size, and MiscText is left-aligned to the right of the widest icon.
					int height = 0;
					int maxWidth = 0;
					foreach (StatusIcon icon in this.PicItem.StatusIcons)
					{
						if (icon.StatusImage != null)
						{
							e.Graphics.DrawImageUnscaled(icon.StatusImage, 0, height);
							height = height + icon.StatusImage.Height;
							if (icon.StatusImage.Width > maxWidth)
							{
								maxWidth = icon.StatusImage.Width;
							}
						}
					}
					s.Alignment = StringAlignment.Near;
					Size stringSize = e.Graphics.MeasureString(MiscText, labelFont, this.ClientSize.Width - maxWidth, s).ToSize();
					miscTextRectangle = GetMiscTextRectanglePositionInColumn(stringSize, maxWidth);
					e.Graphics.DrawString(MiscText, labelFont, fontBrush, miscTextRectangle, s);
				}
				else
				{
					// Otherwise MiscText is centred in the strip below the name label.
					s.Alignment = StringAlignment.Center;
					Size stringSize = e.Graphics.MeasureString(MiscText, labelFont, this.ClientSize.Width, s).ToSize();
					miscTextRectangle = GetMiscTextRectanglePosition(stringSize);
					e.Graphics.DrawString(MiscText, labelFont, fontBrush, miscTextRectangle, s);
				}
			}
			// Apply the context menu setting upon the first paint.
			if (m_bInitial == true)
			{
				m_bInitial = false;
				this.ContextMenuUseEx(this.ContextMenuUse);
			}

			s.Dispose();
			
		}

		/// <summary>
		/// Starts at the widest icon's right edge and centres the text vertically; the height is
		/// half the sum of client and text height. A 20-pixel client and 8-pixel text give a top of
		/// 6 and a height of 14.
		/// </summary>
		protected virtual Rectangle GetMiscTextRectanglePositionInColumn(Size stringSize, int widestIcon)
		{
			return new Rectangle(widestIcon, (this.ClientSize.Height - stringSize.Height) / 2, 
				this.ClientSize.Width - widestIcon, (this.ClientSize.Height + stringSize.Height) / 2);
		}
		/// <summary>
		/// Spans the full width from the label's bottom edge to the bottom of the client area. A
		/// label ending at 94 in a 96-pixel client leaves a 2-pixel strip.
		/// </summary>
		protected virtual Rectangle GetMiscTextRectanglePosition(Size stringSize)
		{
			return new Rectangle(0, lblDisplayName.Top + lblDisplayName.Height, 
				this.ClientSize.Width, this.ClientSize.Height - lblDisplayName.Top - lblDisplayName.Height);
		}

		/// <summary>
		/// Raises ItemClicked and then takes keyboard focus so arrow and Tab keys go to this item.
		/// Gaining focus also raises ItemHovered through OnGotFocus.
		/// </summary>
		protected virtual void OnItemClicked(RowItemClickEventArgs e)
		{
			if (ItemClicked != null)
			{
				ItemClicked(this, e);
			}
			//capture keyboard focus
			this.Focus();
		}

		/// <summary>
		/// bValue is passed by reference so a handler can change it.
		/// </summary>
		protected virtual void OnItemCtxMnuOpen(ref bool bValue)
		{
			if (ItemCtxMnuOpen != null)
			{
				ItemCtxMnuOpen(this, ref bValue);
			}
		}

		protected virtual void OnItemCtxMnuClicked(eRSICtxMnu eCtxClicked)
		{
			if (ItemCtxMnuClicked != null)
			{
				ItemCtxMnuClicked(this, eCtxClicked);
			}
		}

		/// <summary>
		/// The flag in RowItemClickEventArgs is true when the click falls inside the area where
		/// MiscText was last painted. The rectangle is converted to screen coordinates so it can be
		/// compared with Control.MousePosition.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			bool bLeft = false;

			bLeft = this.RectangleToScreen(miscTextRectangle).Contains(Control.MousePosition);

			base.OnClick(e);

			OnItemClicked(new RowItemClickEventArgs(bLeft));

		}
		/// <summary>
		/// Right clicks on the picture raise no ItemClicked. The cast relies on the picture box
		/// passing MouseEventArgs with its Click event.
		/// </summary>
		private void picItem_Click(object sender, System.EventArgs e)
		{

			MouseEventArgs		me;

			// Determine click.
			me = (MouseEventArgs) e;

			if(me.Button == MouseButtons.Right)
			{
				return;
			}
			OnItemClicked(new RowItemClickEventArgs(false));
		}

		/// <summary>
		/// Label clicks always report false for the MiscText flag.
		/// </summary>
		private void lblDisplayName_Click(object sender, System.EventArgs e)
		{
			OnItemClicked(new RowItemClickEventArgs(false));
		}

		/// <summary>
		/// Keyboard focus is treated like hovering and raises ItemHovered.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			OnHover(e);
		}

		/// <summary>
		/// Entering the control refreshes a dirty tooltip before ItemHovered is raised.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			InitTooltip();
			OnHover(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			OnUnHover(e);
		}

		/// <summary>
		/// Space acts as a click, and the base handler still runs afterwards.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (e.KeyChar == ' ')
			{
				OnItemClicked(new RowItemClickEventArgs(false));
			}
			base.OnKeyPress (e);
		}

		protected virtual void OnHover(EventArgs e)
		{
			if (this.ItemHovered != null)
			{
				this.ItemHovered(this, e);
			}
		}
		
		protected virtual void OnUnHover(EventArgs e)
		{
			if (this.ItemUnHovered != null)
			{
				this.ItemUnHovered(this, e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
		}

		/// <summary>
		/// Mouse enter on the picture or the label also raises ItemHovered, so hovering over a
		/// child counts as hovering over the item.
		/// </summary>
		private void lblDisplayName_MouseEnter(object sender, System.EventArgs e)
		{
			OnHover(e);
		}

		private void lblDisplayName_MouseLeave(object sender, System.EventArgs e)
		{
		}

		private void item_MouseHover(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Rebuilds the menu from scratch on each call. With bUseIt false the control ends up with
		/// no context menu; with true it gets a single delete item whose text and enabled state
		/// come from the stored fields.
		/// </summary>
		private void ContextMenuUseEx(bool bUseIt)
		{
			this.m_oContextMenu = null;
			this.m_oMenuDelete = null;

			if (bUseIt == true)
			{
				m_oContextMenu = new ContextMenu();
				m_oContextMenu.Popup += new System.EventHandler(this.m_oContextMenu_Popup);

				m_oMenuDelete = new MenuItem(this.m_strConMnuDelete);
				m_oContextMenu.MenuItems.Add(this.m_oMenuDelete);
				this.m_oMenuDelete.Click += new System.EventHandler(this.oMenuDelete_Click);
				this.m_oMenuDelete.Enabled = this.m_bConMnuDelete;
			}

			this.ContextMenu = this.m_oContextMenu;
		}

		/// <summary>
		/// Reports the delete choice through ItemCtxMnuClicked; the control removes nothing itself.
		/// </summary>
		private void oMenuDelete_Click(object sender, System.EventArgs e)
		{
			this.OnItemCtxMnuClicked(eRSICtxMnu.eCtxMnuDelete);
		}

		private void m_oContextMenu_Popup(object sender, System.EventArgs e)
		{
			bool bValue = false;

			// Let caller decide if they want to progress with menu opening
			this.OnItemCtxMnuOpen(ref bValue);
		}

		#region Public Properties

		/// <summary>
		/// Stored for menus built later, and applied at once to an existing delete item.
		/// </summary>
		public string ContextMenuItemText_Delete
		{
			get { return this.m_strConMnuDelete; }
			set
			{ 
				this.m_strConMnuDelete = value;
				if (this.m_oMenuDelete != null)
				{
					this.m_oMenuDelete.Text = value;
				}
			}
		}

        /// <summary>
        /// Stored like the text and pushed to the delete item if it already exists.
        /// </summary>
        public bool ContextMenuItemEnabled_Delete
        {
            get
            {
                return m_bConMnuDelete;
            }
            set
            {
                this.m_bConMnuDelete = value;
                if (m_oMenuDelete != null)
                    m_oMenuDelete.Enabled = value;
            }
        }

		/// <summary>
		/// Only stored here. It takes effect when the first paint builds the menu, so changes made
		/// after that are not applied.
		/// </summary>
		public bool ContextMenuUse
		{
			get { return m_bContextMenuUse; }
			set
			{ 
				m_bContextMenuUse = value;
			}
		}

		/// <summary>
		/// Read by SetSize; changing it has no effect on the layout until SetSize runs again.
		/// </summary>
		public byte DisplNameTextLineNo
		{
			get { return this.m_byDisplNameTextLineNo; }
			set { this.m_byDisplNameTextLineNo = value; }
		}

		/// <summary>
		/// Defines whether the link is selected or not
		/// </summary>
		public bool Selected
		{
			get { return isSelected; }
			set 
			{ 
				// Every assignment runs ShowItem again, even when the value is unchanged, so it
				// also refreshes layout and colors.
				isSelected = value;
				ShowItem();
			}
		}

		/// <summary>
		/// With auto-size on, the picture box stretches the image to fill the size SetSize computes
		/// from the aspect ratio. With it off, the image is centred at its own size.
		/// </summary>
		public virtual bool AutoSize
		{
			get { return autosize; }
			set 
			{ 
				autosize = value;
				if (value == true)
				{
					picItem.SizeMode= PictureBoxSizeMode.StretchImage;
				}
				else
				{
					picItem.SizeMode= PictureBoxSizeMode.CenterImage;
				}
			}
		}

		public virtual Image SelectedImage
		{
			get { return selectedImage; }
			set
			{
				selectedImage = value; 
			}
		}

		/// <summary>
		/// The unselected image drives all size calculations in SetSize. Setting it does not
		/// refresh the control, so ShowItem or SetSize must run afterwards.
		/// </summary>
		public virtual Image UnselectedImage
		{
			get { return unselectedImage; }
			set
			{
				unselectedImage = value; 
			}
		}

		/// <summary>
		/// Practically the same as the Name, this will be used as the heading in the tooltip. 
		/// </summary>
		public virtual string DisplayName
		{
			get { return itemDisplayName; }
			set { itemDisplayName = value; }
		}				

		/// <summary>
		/// Identifies the item e.g. IP address, ITUName, SWIN. 
		/// Use this vs. the Name property since this may have to be formatted for 
		/// sorting purposes. 
		/// </summary>
		public virtual object Key
		{
			get { return itemKey; }
			set { itemKey = value; }
		}

		/// <summary>
		/// Name used when this item is selected. 
		/// </summary>
		public virtual string SelectedDisplayName
		{
			get { return itemSelectedDisplayName; }
			set { itemSelectedDisplayName = value; }
		}

		public virtual string MiscText
		{
			get { return miscText; }
			set 
			{ 
				// Invalidates so that OnPaint draws the new text.
				miscText = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Determines how the item will draw itself. When this is true,
		/// the item will draw itself for a sizable collapsed column with homogenous sizing,
		/// and ignore ShowName, and the individual sizing of the item (SetSize()). 
		/// 
		/// Meant to be set at the row level (ZenleViaRow) when a column is put into that
		/// collapsed state. 
		/// </summary>
		public virtual bool InColumn
		{
			get { return inColumn;}
			set
			{
				// Marks the tooltip dirty because the tooltip's target control and side depend on
				// the column state.
				inColumn = value;
				TooltipDirty = true;
			}
		}
		/// <summary>
		/// If False, name is not shown. 
		/// </summary>
		public virtual bool ShowName
		{
			get { return showName;}
			set { showName = value;}
		}

		protected OBPictureBox PicItem
		{
			get { return picItem;}
		}

		/// <summary>
		/// This is the picture box's own list, so changes made through it affect the icons drawn
		/// and the collapsed height in SetSize.
		/// </summary>
		public ArrayList		StatusIcons
		{
			get { return PicItem.StatusIcons; }
			set {  PicItem.StatusIcons = value; }
		}


		/// <summary>
		/// RowSelectorItem will know nothing of names and objects. 
		/// Use this to contain any data you want associated wtih it. 
		/// </summary>
		public virtual object AssociatedData
		{
			get { return associatedData; }
			set { associatedData = value; }
		}

		/// <summary>
		/// Marked when this object's tooltip needs to be re-init'ed. 
		/// </summary>
		protected bool TooltipDirty
		{
			get { return this.tooltipDirty; }
			set { this.tooltipDirty = value; }
		}
		/// <summary>
		/// Tooltip for this item
		/// </summary>
		public virtual string TooltipHeader
		{
			get { return itemTooltipHeader; }
			set 
			{ 
				itemTooltipHeader = value;
				this.TooltipDirty = true;
			}
		}
		/// <summary>
		/// Warning message within tooltip
		/// </summary>
		public virtual string TooltipWarning
		{
			get { return itemTooltipWarning; }
			set 
			{ 
				itemTooltipWarning = value;
				this.TooltipDirty = true;
			}
		}

		/// <summary>
		/// Removes all content items if OBContentsTooltip is the tooltip. If its a normal OBTooltip this should do nothing. 
		/// Use after TooltipAddContentItem() to crete a contents tooltip
		/// </summary>
		public virtual void TooltipClearContentItems()
		{
			if (itemTooltip is OBContentsTooltip)
			{
				(itemTooltip as OBContentsTooltip).Contents.Clear();
			}
		}
		/// <summary>
		///	Adds a content item to the pop-up tooltip if it is of that type. 
		///	Make sure you've cleared the tooltip first with TooltipClearContentItems()
		/// </summary>
		public virtual void TooltipAddContentItem(string name, string description, string note)
		{
			// Replaces a plain tooltip with a contents tooltip on the same target and keeps its
			// header. The other tooltip values are copied again only when InitTooltip next runs
			// while the tooltip is dirty.
			if (!(itemTooltip is OBContentsTooltip))
			{
				string	headerStr = "";
				if (itemTooltip != null)
				{
					headerStr = itemTooltip.Header;
					itemTooltip = new OBContentsTooltip(itemTooltip.TargetControl);
				}
				else
				{
				    itemTooltip = new OBContentsTooltip(null);
				}
				itemTooltip.Header = headerStr;
			}
			(itemTooltip as OBContentsTooltip).AddContentItem(name, description, note);
		}
		/// <summary>
		/// Description to go under header in tooltip
		/// </summary>
		public virtual string TooltipContents
		{
			get { return itemTooltipContents; }
			set 
			{ 
				itemTooltipContents = value; 
				this.TooltipDirty = true;
			}
		}
		/// <summary>
		/// Header for Notes in tooltip
		/// </summary>
		public virtual string TooltipNotesHeader
		{
			get { return itemTooltipNotesHeader; }
			set 
			{ 
				itemTooltipNotesHeader = value; 
				this.TooltipDirty = true;
			}
		}
		/// <summary>
		/// Notes in tooltip after description. 
		/// </summary>
		public virtual string TooltipNotes
		{
			get { return itemTooltipNotes; }
			set 
			{ 
				itemTooltipNotes = value; 
				this.TooltipDirty = true;
			}
		}

		/// <summary>
		/// Delay before showing tooltops
		/// </summary>
		public virtual int TooltipDelay
		{
			get { return tooltipDelay; }
			set 
			{ 
				tooltipDelay = value; 
				this.TooltipDirty = true;
			}
		}
		/// <summary>
		/// If true in a ZenleViaColumn, item will  be drawn with no name and with smaller
		/// dimensions. 
		/// </summary>
		public virtual bool CollapsedViewInDropDown
		{
			// Checked together with InColumn by ShowItem, SetSize, OnPaint, InitTooltip and
			// UpdateHoverBackColor; it has an effect only when InColumn is also true.
			get { return collapsedInColumn;}
			set { collapsedInColumn = value;}
		}

		/// <summary>
		/// Would like to tell us that item requires an additional display for further information. 
		/// 
		/// NOTE: This property is referred to, but not used by RowSelectorItem.
		/// </summary>
		public virtual bool MoreInfoRequired
		{
			get { return moreInfoRequired; }
			set { moreInfoRequired = value; }
		}
		
		/// <summary>
		/// Statically grey-out item. 
		/// </summary>
		public virtual bool Greyed
		{
			get { return greyed; }
			set 
			{ 
				// Passes the flag to the picture box and repaints. The label color changes only on
				// the next ShowSelected or ShowUnselected.
				greyed = value;
				this.PicItem.Greyed = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Color of the background when hovered over.
		/// Defaults to LightGray
		/// </summary>
		public virtual Color HoverHighlightColor
		{
			get { return hoverHighlightColor; }
			set { hoverHighlightColor = value; }
		}
		
		public virtual Color SelectedBackColor
		{
			// Used as the selected background of the picture and label and as the border fill.
			// Changing it does not repaint, so set it before selecting.
			get { return selectedBackColor; }
			set { selectedBackColor = value; }
		}

		public virtual Color SelectedForeColor
		{
			get { return selectedForeColor; }
			set { selectedForeColor = value; }
		}

		/// <summary>
		/// Defines where in the default set of items that instantly instatiate
		/// this items is sorted. 
		/// </summary>
		public virtual int SortIndex
		{
			get { return sortIndex; }
			set { sortIndex = value; }
		}

		public ZenleViaItemGroup ParentGroup
		{
			get { return parentGroup; }
			set { parentGroup = value; }
		}


		/// <summary>
		/// Read only by SetSize, with AutoSize on and outside a column.
		/// </summary>
		public virtual int MinWidth
		{
			get { return this.minWidth; }
			set { this.minWidth = value; }
		}
		public virtual int MaxWidth
		{
			get { return this.maxWidth; }
			set { this.maxWidth = value; }
		}
		public virtual double MaxProportionOfOriginal
		{
			get { return this.maxProportionOfOriginal; }
			set { this.maxProportionOfOriginal = value; }
		}


		#endregion
	}
}
