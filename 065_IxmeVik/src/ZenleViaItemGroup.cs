/*
 * Presents several ZenleViaItem sub-items as one item that shows a single current sub-item and
 * forwards most display, tooltip and status properties to it. The side button or the Down key
 * opens a FrmColumnSelector listing the other sub-items, and closing that form with OK makes the
 * chosen one current through SelectAlternative. The fields currentItem, items and
 * defaultSelectionShown are shared by adding, sorting, selection and enumeration.
 * ItemAddedEventArgs carries the item passed to SubItemAdded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OBScrollButton;

namespace IxmeVik
{
	/// <summary>
	/// Implements a group of items that shows the available 'default' selection.
	/// The button at the side will switch to a single column selector with all the 'sub' row
	/// selector items on view. If the user then clicks on one of these then this will become
	/// the new default. This will not convert to a grouping of ROW selectors, this class
	/// will last until the form is closed/reopened.
	/// </summary>
	public class ZenleViaItemGroup : ZenleViaItem, IEnumerable
	{
		private Button btnShowAlternative;
		private IContainer components = null;
		/// <summary>
		/// The sub-item whose text, images and data the group shows and forwards to; it is also one
		/// of items.
		/// </summary>
		private ZenleViaItem currentItem;
		private ArrayList items;
		/// <summary>
		/// Used only in hover mode to hide the button. Its Interval is not set here, so it ticks at
		/// the WinForms Timer default of 100 ms.
		/// </summary>
		private Timer tmrHideButton;
		private FrmColumnSelector frmColumnSelector;
		private bool sortSubItems;
		/// <summary>
		/// True until an alternative is chosen; while true, sorting makes the first sorted item
		/// current.
		/// </summary>
		private bool defaultSelectionShown;
		private bool showAlternativesButtonOnHover;
		/// <summary>
		/// Kept so the Closed handler can detach exactly the delegate it attached.
		/// </summary>
		private EventHandler columnSelectorCloseEventHandler;
		private RowItemDropDownButtonPosition buttonPosition;
		private bool isDisposed = false;

		//Events
		public event ItemAdded SubItemAdded;

		/// <summary>
		/// Creates no button, timer or item list and leaves currentItem null; the null-checked
		/// getters below fall back to base values in that case.
		/// </summary>
		public ZenleViaItemGroup()
		{
		}

		public ZenleViaItemGroup(Object key, string displayName, Image unselectedImage, Image selectedImage)
		{
			// Layout is built first. items and currentItem are set before AddItem, because AddItem
			// appends to items and copies settings read through currentItem. The group starts with
			// one item, so the alternatives button stays hidden until a second one is added.
			InitializeComponent();
			buttonPosition = RowItemDropDownButtonPosition.FullHeight;

			items = new ArrayList();
			ZenleViaItem defaultItem = new ZenleViaItem(key, displayName, unselectedImage, selectedImage);
			this.currentItem = defaultItem;
			defaultSelectionShown = true;
			showAlternativesButtonOnHover = false;
			AddItem(defaultItem);
		}

		#region Overridden base members

		protected override void Dispose( bool disposing )
		{
			// isDisposed makes repeated calls do nothing. When disposing is true, every sub-item,
			// the current one included, is disposed. base.Dispose still runs in finally even if
			// one of them throws.
			if (!isDisposed)
			{
				if( disposing )
				{
					try 
					{
						if (components != null) 
						{
							components.Dispose();
						}

						if (frmColumnSelector != null)
						{
							frmColumnSelector = null;
						}

						if (items != null)
						{
							foreach(object obj in items)
							{
								((ZenleViaItem)obj).Dispose();
							}
							items.Clear();
						}
						isDisposed = true;
					} 
					finally 
					{
						base.Dispose( disposing );
					}
				}
			}
		}

		/// <summary>
		/// Lays out the base picture and label plus the hidden alternatives button, which is
		/// anchored to the right edge. The last SetChildIndex call puts the button in front of the
		/// picture and label.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnShowAlternative = new System.Windows.Forms.Button();
			this.tmrHideButton = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// picItem
			// 
			this.picItem.Name = "picItem";
			this.picItem.Size = new System.Drawing.Size(64, 48);
			// 
			// lblDisplayName
			// 
			this.lblDisplayName.Location = new System.Drawing.Point(8, 56);
			this.lblDisplayName.Name = "lblDisplayName";
			this.lblDisplayName.Size = new System.Drawing.Size(72, 20);
			// 
			// btnShowAlternative
			// 
			this.btnShowAlternative.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.btnShowAlternative.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnShowAlternative.Font = new System.Drawing.Font("Marlett", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(2)));
			this.btnShowAlternative.Location = new System.Drawing.Point(72, 0);
			this.btnShowAlternative.Name = "btnShowAlternative";
			this.btnShowAlternative.Size = new System.Drawing.Size(16, 88);
			this.btnShowAlternative.TabIndex = 0;
			this.btnShowAlternative.TabStop = false;
			this.btnShowAlternative.Text = "6";
			this.btnShowAlternative.Visible = false;
			this.btnShowAlternative.Click += new System.EventHandler(this.btnShowAlternative_Click);
			this.btnShowAlternative.MouseEnter += new System.EventHandler(this.btnShowAlternative_MouseEnter);
			this.btnShowAlternative.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnShowAlternative_KeyDown);
			// 
			// tmrHideButton
			// 
			this.tmrHideButton.Tick += new System.EventHandler(this.tmrHideButton_Tick);
			// 
			// ZenleViaItemGroup
			// 
			this.Controls.Add(this.btnShowAlternative);
			this.Name = "ZenleViaItemGroup";
			this.Size = new System.Drawing.Size(88, 88);
			this.Controls.SetChildIndex(this.picItem, 0);
			this.Controls.SetChildIndex(this.lblDisplayName, 0);
			this.Controls.SetChildIndex(this.btnShowAlternative, 0);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The new item copies the group's display settings, which mostly read from currentItem, so
		/// it takes on the current sub-item's look. SubItemAdded fires before sorting. Example:
		/// with SortSubItems on and no alternative chosen yet, adding an item with SortIndex 2 to a
		/// default item at SortIndex 5 sorts the new item first and makes it current.
		/// </summary>
		public ZenleViaItem AddItem(ZenleViaItem newItem)
		{
			this.items.Add(newItem);
			newItem.Height = this.Height;
			
			newItem.AutoSize = this.AutoSize;
			newItem.ShowName = this.ShowName;
			newItem.CollapsedViewInDropDown = this.CollapsedViewInDropDown;
			newItem.SelectedForeColor = this.SelectedForeColor;
			newItem.SelectedBackColor = this.SelectedBackColor;
			newItem.HoverHighlightColor = this.HoverHighlightColor;
			newItem.ParentGroup = this;

			this.OnItemAdded(new ItemAddedEventArgs(newItem));
			this.SortItems();
			return newItem;
		}

		public ZenleViaItem AddItem(object key, string displayName, Image unselectedImage, Image selectedImage)
		{
			ZenleViaItem newItem = new ZenleViaItem(key, displayName, unselectedImage, selectedImage, this);
			return AddItem(newItem);
		}


		public override bool AutoSize
		{
			get
			{
				// False when there is no current item. The setter also switches the group's own
				// picture between stretching and centring.
				return currentItem != null && currentItem.AutoSize;
			}
			set
			{
				if (currentItem != null)
				{
					currentItem.AutoSize = value;
				}
				if (value)
				{
					this.picItem.SizeMode = PictureBoxSizeMode.StretchImage;
				}
				else
				{
					this.picItem.SizeMode = PictureBoxSizeMode.CenterImage;
				}
			}
		}



		public override void ShowHover()
		{
			base.ShowHover ();
			// In hover mode the button appears only when there is more than one sub-item. The hide
			// timer is stopped so it does not hide the button while it is hovered.
			if (showAlternativesButtonOnHover && items.Count > 1)
			{
				tmrHideButton.Enabled = false;
				btnShowAlternative.Visible = true;
			}
		}

		protected override void ShowSelected()
		{
			// In hover mode these states start the hide timer; otherwise the button is shown
			// whenever there are at least two sub-items.
			if (showAlternativesButtonOnHover)
			{
				tmrHideButton.Enabled = true;
			}
			else if (items.Count > 1)
			{
				btnShowAlternative.Visible = true;
			}
			else
			{
				btnShowAlternative.Visible = false;
			}
			base.ShowSelected ();
		}

		protected override void ShowUnselected()
		{
			if (showAlternativesButtonOnHover)
			{
				tmrHideButton.Enabled = true;
			}
			else if (items.Count > 1)
			{
				btnShowAlternative.Visible = true;
			}
			else
			{
				btnShowAlternative.Visible = false;
			}
			base.ShowUnselected();
		}

		protected override bool ShowBorder
		{
			get
			{
				return (base.ShowBorder || (currentItem != null && currentItem.Selected));
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Down)
			{
				ShowAlternatives();
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Down is declared an input key so it reaches OnKeyDown and opens the alternatives,
			// rather than being used for focus navigation.
			if (keyData == Keys.Down)
			{
				return true;
			}
			else
			{
				return base.IsInputKey (keyData);
			}
		}

		#endregion

		#region New public members

		public void SortItems()
		{
			// Setting SortSubItems does not sort by itself; sorting happens here, when called from
			// AddItem or by a caller. Once an alternative has been chosen, sorting no longer
			// changes currentItem.
			if (sortSubItems)
			{
				this.items.Sort(new RowItemSortComparer());
				if (defaultSelectionShown && items.Count > 0)
				{
					currentItem = (ZenleViaItem)items[0];
				}
			}
		}

		#endregion

		#region New internal members

		protected override System.Drawing.Rectangle GetMiscTextRectanglePosition(Size stringSize)
		{
			// Returns the text area below the label. It is narrowed by the button width only when
			// the button shows and the text is wider than the button's Left minus its width.
			// Example: client width 88 with a 16-wide button at Left 72 gives a threshold of 56,
			// so text 60 wide gets 72 pixels and text 50 wide gets all 88.
			if (btnShowAlternative.Visible)
			{
				if (stringSize.Width > btnShowAlternative.Left - btnShowAlternative.Width)
				{
					return new Rectangle(0, lblDisplayName.Top+lblDisplayName.Height, this.ClientSize.Width-btnShowAlternative.Width, this.ClientSize.Height-lblDisplayName.Top-lblDisplayName.Height);
				}
				else
				{
					return new Rectangle(0, lblDisplayName.Top+lblDisplayName.Height, this.ClientSize.Width, this.ClientSize.Height-lblDisplayName.Top-lblDisplayName.Height);
				}
			}
			else
			{
				return new Rectangle(0, lblDisplayName.Top+lblDisplayName.Height, this.ClientSize.Width, this.ClientSize.Height-lblDisplayName.Top-lblDisplayName.Height);
			}
		}

		private void btnShowAlternative_Click(object sender, EventArgs e)
		{
			ShowAlternatives();
		}

		#endregion

		#region New public properties

		/// <summary>
		/// These forwarding properties use currentItem without a null check, unlike the tooltip and
		/// colour getters further down.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				return currentItem.DisplayName; 
			}
			set
			{
				currentItem.DisplayName = value;
			}
		}


		public override string SelectedDisplayName
		{
			get
			{
				return currentItem.SelectedDisplayName;
			}
			set
			{
				currentItem.SelectedDisplayName = value;
			}
		}

		public override System.Drawing.Image UnselectedImage
		{
			get
			{
				return currentItem.UnselectedImage;
			}
			set
			{
				currentItem.UnselectedImage = value;
			}
		}

		public override System.Drawing.Image SelectedImage
		{
			get
			{
				return currentItem.SelectedImage;
			}
			set
			{
				currentItem.SelectedImage = value;
			}
		}


		/// <summary>
		/// Status icons go to both the group and the current sub-item, and the sub-item's result is
		/// returned.
		/// </summary>
		public override StatusIcon  AddStatusIcon(StatusIcon icon)
		{
			base.AddStatusIcon (icon);
			return currentItem.AddStatusIcon (icon);
		}


		public override string MiscText
		{
			get
			{
				return currentItem.MiscText;
			}
			set
			{
				currentItem.MiscText = value;
				this.Invalidate();
			}
		}


		public override int SortIndex
		{
			get
			{
				// Comparisons involving the group therefore use its current sub-item's index.
				return currentItem.SortIndex;
			}
			set
			{
				currentItem.SortIndex = value;
			}
		}

		public bool SortSubItems
		{
			get
			{
				return sortSubItems;
			}
			set
			{
				sortSubItems = value;
			}
		}


		public override object AssociatedData
		{
			get
			{
				return currentItem.AssociatedData;
			}
			set
			{
				currentItem.AssociatedData = value;
			}
		}

		public override void RemoveStatusIcon(string iconName)
		{
			base.RemoveStatusIcon (iconName);
			currentItem.RemoveStatusIcon (iconName);
		}
		public override void RemoveStatusIcon(StatusIcon icon)
		{
			base.RemoveStatusIcon (icon);
			currentItem.RemoveStatusIcon (icon);
		}

		public override StatusIcon AddStatusIcon(string iconName, Image statusImage, ContentAlignment statusImageAlign)
		{
			base.AddStatusIcon (iconName, statusImage, statusImageAlign);
			return currentItem.AddStatusIcon (iconName, statusImage, statusImageAlign);
		}

		public RowItemDropDownButtonPosition ButtonPosition
		{
			get
			{
				return buttonPosition;
			}
			set
			{
				buttonPosition = value;
			}
		}
		#endregion


		#region Tooltip properties and methods

		/// <summary>
		/// Tooltip getters fall back to empty text, or 2000 for the delay, when there is no current
		/// item. Every setter forwards the value and sets TooltipDirty.
		/// </summary>
		public override string TooltipHeader
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.TooltipHeader;
				}
				else
				{
					return "";
				}
			}
			set
			{
				currentItem.TooltipHeader = value;
				TooltipDirty = true;
			}
		}

		public override string TooltipWarning
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.TooltipWarning;
				}
				else
				{
					return "";
				}
			}
			set
			{
				currentItem.TooltipWarning = value;
				TooltipDirty = true;
			}
		}

		public override string TooltipContents
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.TooltipContents;
				}
				else
				{
					return "";
				}
			}
			set
			{
				currentItem.TooltipContents = value;
				TooltipDirty = true;
			}
		}

		public override string TooltipNotes
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.TooltipNotes;
				}
				else
				{
					return "";
				}
			}
			set
			{
				currentItem.TooltipNotes = value;
				TooltipDirty = true;
			}
		}

		public override string TooltipNotesHeader
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.TooltipNotesHeader;
				}
				else
				{
					return "";
				}
			}
			set
			{
				currentItem.TooltipNotesHeader = value;
				TooltipDirty = true;
			}
		}

		public override int TooltipDelay
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.TooltipDelay;
				}
				else
				{
					return 2000;
				}
			}
			set
			{
				currentItem.TooltipDelay = value;
				TooltipDirty = true;
			}
		}

		public override bool CollapsedViewInDropDown
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.CollapsedViewInDropDown;
				}
				else
				{
					return base.CollapsedViewInDropDown;
				}
			}
			set
			{
				currentItem.CollapsedViewInDropDown = value;
			}
		}

		public override System.Drawing.Color HoverHighlightColor
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.HoverHighlightColor;
				}
				else
				{
					return base.HoverHighlightColor;
				}
			}
			set
			{
				currentItem.HoverHighlightColor = value;
			}
		}

		public override bool MoreInfoRequired
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.MoreInfoRequired;
				}
				else
				{
					return base.MoreInfoRequired;
				}
			}
			set
			{
				currentItem.MoreInfoRequired = value;
			}
		}

		public override System.Drawing.Color SelectedBackColor
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.SelectedBackColor;
				}
				else
				{
					return base.SelectedBackColor;
				}
			}
			set
			{
				currentItem.SelectedBackColor = value;
			}
		}

		public override System.Drawing.Color SelectedForeColor
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.SelectedForeColor;
				}
				else
				{
					return base. SelectedForeColor;
				}
			}
			set
			{
				currentItem.SelectedForeColor = value;
			}
		}

		public override void TooltipAddContentItem(string name, string description, string note)
		{
			if (currentItem != null)
			{
				currentItem.TooltipAddContentItem (name, description, note);
			}
			base.TooltipAddContentItem (name, description, note);
		}

		public override void TooltipClearContentItems()
		{
			if (currentItem != null)
			{
				currentItem.TooltipClearContentItems ();
			}
			base.TooltipClearContentItems ();
		}
		#endregion

		#region Picture box greyed out

		public override bool Greyed
		{
			get
			{
				if (currentItem != null)
				{
					return currentItem.Greyed;
				}
				else
				{
					return base.Greyed;
				}
			}
			set
			{
				// Greying also applies to the group's own picture.
				currentItem.Greyed = value;
				PicItem.Greyed = value;
			}
		}

		#endregion

		public override object Key
		{
			get
			{
				// The group's key is its current sub-item's key, so it changes after an
				// alternative is chosen.
				return currentItem.Key;
			}
			set
			{
				currentItem.Key = value;
			}
		}

		public ZenleViaItem SelectedSubItem
		{
			get
			{
				return this.currentItem;
			}
		}


		private void ShowAlternatives()
		{
			// A new selector form is built on each call and shown modelessly, and the choice is
			// applied later in frmColumnSelector_Closed. Every sub-item except the current one is
			// listed and marked InColumn. Only the one finally chosen has that flag cleared again.
			frmColumnSelector = new FrmColumnSelector();
			columnSelectorCloseEventHandler = new EventHandler(frmColumnSelector_Closed);
			frmColumnSelector.Closed += columnSelectorCloseEventHandler;

			//Dont want to show it twice!
			frmColumnSelector.HideDuplicates = true;

			foreach (object obj in this.items)
			{
				if (obj != this.currentItem)
				{
					frmColumnSelector.AddItem((ZenleViaItem)obj);
					((ZenleViaItem)obj).InColumn = true;
				}
			}
			frmColumnSelector.Position(this);
			frmColumnSelector.Show();
		}

		protected override int PictureBorderLeftWidth
		{
			get
			{
				return 8;
			}
		}

		/// <summary>
		/// The right border equals the 16-pixel width of the alternatives button.
		/// </summary>
		protected override int PictureBorderRightWidth
		{
			get
			{
				return 16;
			}
		}

		public bool ShowAlternativesButtonOnHover
		{
			get
			{
				return showAlternativesButtonOnHover;
			}
			set
			{
				showAlternativesButtonOnHover = value;
			}
		}

		public override void SetSize()
		{
			base.SetSize ();
			// Places the button vertically by ButtonPosition, then against the right edge.
			// Example: with a client size of 88 by 88 and FullHeight, it spans Top 0, Height 88,
			// Left 72.
			switch (buttonPosition)
			{
				case RowItemDropDownButtonPosition.FullHeight:
					btnShowAlternative.Top = 0;
					btnShowAlternative.Height = this.ClientSize.Height;
					break;
				case RowItemDropDownButtonPosition.PictureOnly:
					btnShowAlternative.Top = this.PicItem.Top;
					btnShowAlternative.Height = this.PicItem.Height;
					break;
				case RowItemDropDownButtonPosition.PictureAndLabel:
					btnShowAlternative.Top = this.PicItem.Top;
					btnShowAlternative.Height = this.PicItem.Height + this.lblDisplayName.Height;
					break;
				case RowItemDropDownButtonPosition.MiscTextOnly:
					btnShowAlternative.Top = this.lblDisplayName.Top + this.lblDisplayName.Height;
					btnShowAlternative.Height = this.ClientSize.Height - this.lblDisplayName.Top - this.lblDisplayName.Height;
					break;
			}
			btnShowAlternative.Left = this.ClientSize.Width - btnShowAlternative.Width;
		}

		private void frmColumnSelector_Closed(object sender, EventArgs e)
		{
			// Only an OK result changes the selection; the stored handler is detached from the
			// closed form either way.
			if (((FrmColumnSelector)sender).DialogResult == DialogResult.OK)
			{
				SelectAlternative(((FrmColumnSelector)sender).SelectedItem);
			}
			((FrmColumnSelector)sender).Closed -= columnSelectorCloseEventHandler;
		}

		public void SelectAlternative(ZenleViaItem alternative)
		{
			// Makes the chosen sub-item current, ends the default-sort behaviour and shows its
			// status icons. Unlike MakeAlternativeVisible, it also rebuilds the tooltip and raises
			// ItemClicked with the item's MoreInfoRequired value.
			this.currentItem = alternative;
			this.currentItem.InColumn = false;
			this.defaultSelectionShown = false;
			this.picItem.StatusIcons = this.currentItem.StatusIcons;
			this.InitTooltip();
			this.OnItemClicked(new RowItemClickEventArgs(alternative.MoreInfoRequired));
			this.Invalidate();
		}

		public void MakeAlternativeVisible(ZenleViaItem alternative)
		{
			this.currentItem = alternative;
			this.defaultSelectionShown = false;
			this.currentItem.InColumn = false;
			this.picItem.StatusIcons = this.currentItem.StatusIcons;
			this.Invalidate();
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated (e);
			// The picture is a child control, so it is invalidated too in order to redraw with the
			// group.
			this.picItem.Invalidate();
		}

		#region Event handlers

		private void OnItemAdded(ItemAddedEventArgs e)
		{
			if (this.SubItemAdded != null)
			{
				this.SubItemAdded(this, e); 
			}
		}

		#endregion

		private void btnShowAlternative_MouseEnter(object sender, EventArgs e)
		{
			// Forwards the button's mouse-enter to the group, so hovering over the button counts
			// as hovering over the group.
			OnMouseEnter(e);
		}

		private void tmrHideButton_Tick(object sender, EventArgs e)
		{
			// The tick does not disable the timer, so it keeps firing until ShowHover turns it
			// off.
			if (this.showAlternativesButtonOnHover)
			{
				btnShowAlternative.Visible = false;
			}
		}

		#region Private item changers - for lists

		public IEnumerator GetEnumerator()
		{
			return new ZenleViaEnumerator(this.items, this.currentItem, this);
		}

		#endregion

		private void btnShowAlternative_KeyDown(object sender, KeyEventArgs e)
		{
			// Left and Right on the focused button move focus to the neighbouring items.
			if (e.KeyCode == Keys.Right)
			{
				this.OnFocusNextItem();
			}
			else if (e.KeyCode == Keys.Left)
			{
				this.OnFocusPreviousItem();
			}
		}
	}

	/// <summary>
	/// Immutable payload of SubItemAdded: the item just added to the group.
	/// </summary>
	public class ItemAddedEventArgs
	{

		private ZenleViaItem addedItem;
		public ItemAddedEventArgs(ZenleViaItem addedItem)
		{
			this.addedItem = addedItem;
		}

		public ZenleViaItem AddedItem
		{
			get
			{
				return this.addedItem;
			}
		}
	}
}
