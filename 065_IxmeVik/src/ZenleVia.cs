/*
 * Hosts a horizontally scrolling row of selectable items, with an optional title header, two
 * scroll buttons and a placeholder label for an empty row. The Add methods call InitItem, which
 * appends the item to the display list and copies the row's shared settings and event handlers
 * onto it; they then register the item's key for lookup. Each layout pass, unless the control has
 * been disposed, runs ShowItems. ShowItems places the items side by side, offset by the current
 * scroll position, and refreshes the scroll buttons, and the header is then rewritten from the
 * selected item. Click, hover and focus events from the items all come back here, where
 * OnSelectItem keeps a single selected item and raises the selection events.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections;

namespace IxmeVik
{
	/// <summary>
	/// Horizontally scrolling row of items hosted in panelContents. items holds the top-level items
	/// in display order; allItems maps every selectable key, including group sub-items, to its
	/// item. Enumerating the control goes through ZenleViaEnumerator over items.
	/// </summary>
	public class ZenleVia : System.Windows.Forms.UserControl, IEnumerable
	{
		
		private OBScrollButton.OBScrlBtn btnScrollRight;
		private OBScrollButton.OBScrlBtn btnScrollLeft;

		private System.ComponentModel.IContainer components;

		private Panel panelContents;

		// die Items

		private bool autosizeItems = false;
		private int itemMinWidth = 0;
		private int itemMaxWidth = 0;
		private double itemMaxProportionOfOriginal = 0;
		private bool showRowHeader = true;
		/// <summary>
		/// Set whenever the item list's membership changes. The next ShowItems then rebuilds the
		/// panel's child controls and resets the scroll.
		/// </summary>
		private bool listChanged = false;
		private bool showNames;

		/// <summary>
		/// scrollPosition is the pixel offset of the row and scrollIndex is the number of leading
		/// items scrolled past. The scroll methods change both together, so scrollPosition stays
		/// equal to the summed widths of the first scrollIndex items.
		/// </summary>
		private int scrollPosition = 0;
		private int scrollIndex = 0;
		/// <summary>
		/// Last height acted on by OnResize, so that only a real height change resets the scroll.
		/// </summary>
		private int indexedHeight;

		private ArrayList items;

		private ZenleViaItem selectedItem = null;
		private ZenleViaItem hoveredItem = null;

		private System.Windows.Forms.ToolTip tipHeader;

		private System.Windows.Forms.TextBox txtRowHeader;

		private System.Windows.Forms.Label lblNoneAvailable;
		string rowTitle;
		RowItemDropDownButtonPosition buttonPosition;
		bool collapsedViewInDropDowns;
		RowItemDisplayOrderSortType sortType;
		bool showAlternativesButtonOnHover;

		/// <summary>
		/// While true, items that gain focus are not scrolled into view. It is raised while the
		/// scroll buttons are enabled or disabled.
		/// </summary>
		private bool suspendFocusEvents = false;
		/// <summary>
		/// True during a programmatic selection. While set, OnSelectItem does not raise
		/// ItemSelected and clicks are not treated as MoreInfo requests.
		/// </summary>
		private bool selectingItem = false;

		private Hashtable allItems;
		//  die Farben

		private Color hoverHighlightColor, selectedBackColor, selectedForeColor;
		/// <summary>
		/// Numbers separator keys. Clear does not reset it, so keys stay distinct for the life of
		/// the control.
		/// </summary>
		int separatorCount;
		bool m_bDisposed = false;

		public event ItemSelectedEventHandler ItemSelected;
		public event ItemSelectionChangedEventHandler ItemSelectionChanged;
		public event ItemSelectedEventHandler ItemMoreInfoSelected;

		public event CtxMnuItemClickedCallb CtxMnuItemClicked;

		/* Public Methods */


		public ZenleVia()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.btnScrollLeft.AutoScroll += new OBScrollButton.CallbAutoScroll(btnScrollLeft_AutoScroll);
			this.btnScrollRight.AutoScroll += new OBScrollButton.CallbAutoScroll(btnScrollRight_AutoScroll);

			// The placeholder label sits over the panel, so it takes the panel's background
			// colour.
			lblNoneAvailable.BackColor = panelContents.BackColor;

			items = new ArrayList();
			allItems = new Hashtable();
			// Set after the lists exist: Mono's label lays out this row (ShowItems) on a text change.
			NoneAvailableText = "";       

			autosizeItems = false;
			listChanged = false;
			itemMinWidth = 0;
			itemMaxWidth = 0;
			itemMaxProportionOfOriginal = 0.0;

			scrollPosition = 0;
			scrollIndex = 0;
			// Starting from the current height means the first OnResize does nothing unless the
			// height actually changes.
			indexedHeight = this.Height;

			showRowHeader = true;
			rowTitle = "";
			showNames = true;
			sortType = RowItemDisplayOrderSortType.None;

			buttonPosition = RowItemDropDownButtonPosition.FullHeight;
			collapsedViewInDropDowns = false;

			selectingItem = false;

			selectedBackColor =  SystemColors.Highlight;
			selectedForeColor = SystemColors.HighlightText;
			hoverHighlightColor = Color.LightGray;

			suspendFocusEvents = false;

			// Splits the client height between the header and the panel, because showRowHeader
			// starts true.
			PositionControls();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Set before anything is torn down, so that a layout triggered during disposal
				// returns early in OnLayout.
				m_bDisposed = true;
				try 
				{		
					if(components != null)
					{
						components.Dispose();
						// Items are disposed here only when a components container exists.
						foreach(ZenleViaItem col in items)
						{
							col.Dispose();
						}
						items.Clear();
					}      

				}
				finally 
				{
					base.Dispose( true );
				}
			}
		}
		public ZenleViaSeparator AddSeparator()
		{
			ZenleViaSeparator separator = new ZenleViaSeparator();
			// The post-increment gives "separator0", "separator1", and so on, keeping separator
			// keys unique within the row.
			separator.Key = "separator" + (separatorCount++).ToString();

			AddItem(separator);
            
			return separator;
		}
		public ZenleViaItem AddItem(ZenleViaItem newItem) 
		{
			InitItem(newItem);
			// Hashtable.Add throws ArgumentException if the key is already registered.
			allItems.Add(newItem.Key, newItem);
			this.PerformLayout();

			return newItem;
		}

		public ZenleViaItem AddItemAfterwards(Object key, string displayName, Image unselectedImage, Image selectedImage)
		{
			ZenleViaItem rowItem = new ZenleViaItem(key, displayName, unselectedImage, selectedImage);
			if(rowItem != null)
			{
				// AddItem's layout runs ShowItems with listChanged set, which resets the scroll to
				// zero. The old offset is saved so scrollIt can put it back.
				int nOldScrollInd = this.scrollIndex;
				int nOldScrollPos = this.scrollPosition;
				
				this.AddItem(rowItem);
				
				this.scrollIt(nOldScrollInd, nOldScrollPos);
			}

			return rowItem;
		}

		public bool RemoveItem(ZenleViaItem oItem)
		{
			if (oItem != null)
			{

				// Keys are matched by their string form, so two different key objects with the
				// same ToString count as the same item.
				string strOldKey = oItem.Key.ToString();
				bool bExists = false;
				// This enumerates only the top-level items in items, so only a top-level key is
				// removed from allItems.
				foreach(ZenleViaItem o in this)
				{
					if (o != null)
					{
						if (strOldKey == o.Key.ToString())
						{
							this.allItems.Remove(o.Key);
							bExists = true;
							
							break;
						}
					}
				}

				if (bExists == true)
				{
					foreach(ZenleViaItem o in this.items)
					{
						int nOldScrollInd = this.scrollIndex;
						int nOldScrollPos = this.scrollPosition;

						if (o != null)
						{
							if (o.Key.ToString() == strOldKey)
							{
								// The method returns straight after Remove, so the foreach never
								// advances over the changed ArrayList, which would throw.
								items.Remove(o);
								oItem = null;

								this.listChanged = true;
								ShowItems();

								this.scrollIt(nOldScrollInd, nOldScrollPos);

								return true;
							}
						}
					}				
				}
			}

			return false;
		}

		/// <summary>
		/// Restores a saved scroll offset after a relayout reset it, but only while the end of the
		/// list is still off screen and the old offset was positive. For example, with an old
		/// position of 120 at index 2, the row returns to 120 instead of jumping back to 0. Returns
		/// whether a relayout was requested.
		/// </summary>
		private bool scrollIt(int nOldScrollInd, int nOldScrollPos)
		{
			if ( this.endOfListVisible() == false)
			{
				// Scollposition restaurieren um Sprunge zu vermeiden
				if (nOldScrollPos > 0)
				{
					this.scrollPosition = nOldScrollPos;
					this.scrollIndex = nOldScrollInd;
				}
				
				this.PerformLayout();

				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds the item only to the display list; callers register its key in allItems themselves.
		/// The item takes the panel's current client height and the row's sizing, colour and naming
		/// settings. Groups also get the sort, button and hover options and the sub-item hook.
		/// </summary>
		public void InitItem(ZenleViaItem newItem)
		{

			items.Add(newItem);
			listChanged = true;

			// Items are kept exactly as tall as the panel. ShowItems reapplies this on each
			// layout, so header or resize changes carry through.
			newItem.Height = panelContents.ClientSize.Height;
			newItem.AutoSize = autosizeItems;
			newItem.ShowName = showNames;
			newItem.CollapsedViewInDropDown = collapsedViewInDropDowns;

			newItem.SelectedForeColor = selectedForeColor;
			newItem.SelectedBackColor = selectedBackColor;
			newItem.HoverHighlightColor = hoverHighlightColor;

			newItem.MinWidth = itemMinWidth;
			newItem.MaxWidth = itemMaxWidth;
			newItem.MaxProportionOfOriginal = itemMaxProportionOfOriginal;

			if (newItem is ZenleViaItemGroup)
			{
				if (this.sortType == RowItemDisplayOrderSortType.WithinGroups)
					((ZenleViaItemGroup)newItem).SortSubItems = true;
				else
					((ZenleViaItemGroup)newItem).SortSubItems = false;
					
				((ZenleViaItemGroup)newItem).ButtonPosition = DropDownButtonPosition;
				((ZenleViaItemGroup)newItem).SubItemAdded += new IxmeVik.ItemAdded(ZenleVia_SubItemAdded);
				
				((ZenleViaItemGroup)newItem).ShowAlternativesButtonOnHover = showAlternativesButtonOnHover;
			
			}

			newItem.ItemClicked += new RowItemClickHandler(rowItem_ItemClicked);
			newItem.ItemCtxMnuOpen += new RowItemCtxOpen(newItem_ItemCtxMnuOpen);
			newItem.ItemCtxMnuClicked += new RowItemCtxClicked(newItem_ItemCtxMnuClicked);
			newItem.ItemHovered += new EventHandler(rowItem_ItemHovered);
			newItem.ItemUnHovered += new EventHandler(rowItem_ItemUnHovered);
			newItem.GotFocus += new EventHandler(rowItem_GotFocus);
			newItem.FocusPreviousItem += new EventHandler(rowItem_FocusPreviousItem);
			newItem.FocusNextItem += new EventHandler(rowItem_FocusNextItem);
			newItem.FocusNextControl += new EventHandler(rowItem_FocusNextControl);
			newItem.FocusPreviousControl += new EventHandler(rowItem_FocusPreviousControl);
		}

		private void newItem_ItemCtxMnuClicked(ZenleViaItem oItem, eRSICtxMnu eCtxClicked)
		{
			OnCtxMnuItemClicked(oItem, eCtxClicked);
		}

		/// <summary>
		/// Lets an item open its context menu only when it is the currently selected item. bValue
		/// is false for any other item and for null.
		/// </summary>
		private void newItem_ItemCtxMnuOpen(ZenleViaItem oItem,ref bool bValue)
		{
			bValue = false;

			if (oItem != null)
			{
				if (oItem == this.selectedItem)
				{
					bValue = true;
				}
			}
		}


		public ZenleViaItemGroup AddItemGroup(Object key, string displayName, Image unselectedImage, Image selectedImage)
		{
			ZenleViaItemGroup group = new ZenleViaItemGroup(key, displayName, unselectedImage, selectedImage);
			
			InitItem(group);
			// The group's key maps to the group's currently selected sub-item, not to the group,
			// so SelectItem on a group key acts on that sub-item.
			allItems.Add(group.Key, group.SelectedSubItem);
			this.PerformLayout();

			return group;
		}

		public ZenleViaTextItem AddTextItem(Object key, string displayName, string itemText)
		{
			ZenleViaTextItem newTextItem = new ZenleViaTextItem();
			newTextItem.Key = key;
			newTextItem.DisplayName = displayName;
			newTextItem.ItemText = itemText;

			AddItem(newTextItem);

			return newTextItem;
		}

		public ZenleViaItem AddItem(Object key, string displayName, Image unselectedImage, Image selectedImage)
		{
			ZenleViaItem item = new ZenleViaItem(key,displayName, unselectedImage, selectedImage);

			if (item != null)
				return AddItem(item);
			else
				return null;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelContents = new System.Windows.Forms.Panel();
			this.lblNoneAvailable = new System.Windows.Forms.Label();
			this.btnScrollRight = new OBScrollButton.OBScrlBtn();
			this.btnScrollLeft = new OBScrollButton.OBScrlBtn();
			this.tipHeader = new System.Windows.Forms.ToolTip(this.components);
			this.txtRowHeader = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// panelContents
			// 
			this.panelContents.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panelContents.BackColor = System.Drawing.Color.White;
			this.panelContents.Location = new System.Drawing.Point(16, 0);
			this.panelContents.Name = "panelContents";
			this.panelContents.Size = new System.Drawing.Size(248, 72);
			this.panelContents.TabIndex = 0;
			this.panelContents.MouseLeave += new System.EventHandler(this.panelContents_MouseLeave);
			// 
			// lblNoneAvailable
			// 
			this.lblNoneAvailable.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblNoneAvailable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblNoneAvailable.Location = new System.Drawing.Point(24, 24);
			this.lblNoneAvailable.Name = "lblNoneAvailable";
			this.lblNoneAvailable.Size = new System.Drawing.Size(232, 40);
			this.lblNoneAvailable.TabIndex = 0;
			this.lblNoneAvailable.Text = "None Available";
			this.lblNoneAvailable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNoneAvailable.Visible = false;
			// 
			// btnScrollRight
			// 
			this.btnScrollRight.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnScrollRight.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnScrollRight.Font = new System.Drawing.Font("Marlett", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(2)));
			this.btnScrollRight.Location = new System.Drawing.Point(264, 0);
			this.btnScrollRight.Name = "btnScrollRight";
			this.btnScrollRight.Size = new System.Drawing.Size(16, 72);
			this.btnScrollRight.TabIndex = 1;
			this.btnScrollRight.Text = "4";
			this.btnScrollRight.Click += new System.EventHandler(this.btnScrollRight_Click);
			// 
			// btnScrollLeft
			// 
			this.btnScrollLeft.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.btnScrollLeft.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnScrollLeft.Font = new System.Drawing.Font("Marlett", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(2)));
			this.btnScrollLeft.Location = new System.Drawing.Point(0, 0);
			this.btnScrollLeft.Name = "btnScrollLeft";
			this.btnScrollLeft.Size = new System.Drawing.Size(16, 72);
			this.btnScrollLeft.TabIndex = 2;
			this.btnScrollLeft.Text = "3";
			this.btnScrollLeft.Click += new System.EventHandler(this.btnScrollLeft_Click);
			// 
			// txtRowHeader
			// 
			this.txtRowHeader.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtRowHeader.AutoSize = false;
			this.txtRowHeader.BackColor = System.Drawing.SystemColors.Control;
			this.txtRowHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtRowHeader.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtRowHeader.ForeColor = System.Drawing.SystemColors.ControlText;
			this.txtRowHeader.Location = new System.Drawing.Point(0, 0);
			this.txtRowHeader.Name = "txtRowHeader";
			this.txtRowHeader.ReadOnly = true;
			this.txtRowHeader.Size = new System.Drawing.Size(280, 16);
			this.txtRowHeader.TabIndex = 3;
			this.txtRowHeader.TabStop = false;
			this.txtRowHeader.Text = "RowHeader";
			this.txtRowHeader.WordWrap = false;
			// 
			// ZenleVia
			// 
			this.Controls.Add(this.lblNoneAvailable);
			this.Controls.Add(this.txtRowHeader);
			this.Controls.Add(this.btnScrollLeft);
			this.Controls.Add(this.btnScrollRight);
			this.Controls.Add(this.panelContents);
			this.Name = "ZenleVia";
			this.Size = new System.Drawing.Size(280, 72);
			this.ResumeLayout(false);

		}

		/* Public Methods */
		public int Test()
		{
			return ItemCount;
		}

		/* Public Properties */
		public int ItemCount
		{
			get
			{
				return this.items.Count;
			}
		}

		/// <summary>
		/// When the list has changed, re-adds every item to the panel in list order and resets the
		/// scroll. It then lays the items left to right from minus scrollPosition. For example,
		/// with widths 50, 80 and 60 and scrollPosition 50, the Left values are -50, 0 and 80.
		/// </summary>
		public void ShowItems()
		{
			panelContents.SuspendLayout();

			if (listChanged)
			{
				panelContents.Controls.Clear();
				scrollIndex = 0;
				scrollPosition = 0;
				foreach(object o in items)
				{
					ZenleViaItem rowItem = (ZenleViaItem)o;
					panelContents.Controls.Add(rowItem);
					rowItem.Top = 0;
				}
				listChanged = false;
			}

			// layout items

			int Left = scrollPosition * -1;
			foreach(object o in items)
			{
				ZenleViaItem rowItem = (ZenleViaItem)o;
				rowItem.Left = Left;
				// ShowItem runs before Width is read, so the next item's position uses this item's
				// width after it has been redrawn.
				rowItem.ShowItem();
				rowItem.Height = panelContents.ClientSize.Height;
				Left += rowItem.Width;
			}

			// Button state depends on the item positions just set, so it has to be computed after
			// the loop.
			SetupScrollButtons();
			panelContents.ResumeLayout();			
		}


		public bool Contains(object key)
		{
			return allItems.ContainsKey(key);
		}
		public ZenleViaItem SelectItem(object key)
		{
			return SelectItem(key, false);
		}
		/// <summary>
		/// Raises selectingItem around the selection, then restores its previous value instead of
		/// clearing it, so a nested call leaves an outer programmatic selection intact. A null or
		/// unknown key clears the selection.
		/// </summary>
		public ZenleViaItem SelectItem(object key, bool bSilent)
		{
			bool prevSelectingItem = selectingItem;

			if (key != null && allItems.ContainsKey(key))
			{
				ZenleViaItem itemToSelect =(ZenleViaItem) allItems[key];

				// A sub-item of a group is selected through its parent group rather than set
				// directly.
				if (itemToSelect.ParentGroup != null)
				{
					selectingItem = true;
					itemToSelect.ParentGroup.SelectAlternative(itemToSelect);
					selectingItem = prevSelectingItem;
				}
				else
				{
					selectingItem = true;
					if (bSilent == true)
					{
						SelectedItemSilent = itemToSelect;
					}
					else
					{
						SelectedItem = itemToSelect;
					}

					selectingItem = prevSelectingItem;
				}
				return itemToSelect;

			}


			selectingItem = true;

			if (bSilent == true)
			{
				SelectedItemSilent = null;
			}
			else
			{
				SelectedItem= null;
			}

			selectingItem = prevSelectingItem;

			return null;
		}

		/* Protected Methods and Properties */
		protected void SetupScrollButtons()
		{
			// Enabling or disabling a button can move keyboard focus. Suspending focus events
			// keeps a focused item from scrolling the row during this update.
			suspendFocusEvents = true;

			if (!(endOfListVisible()))
			{
				btnScrollRight.Text = "4";
				btnScrollRight.Enabled = true;
			}
			else
			{
				btnScrollRight.Text = "";
				btnScrollRight.Enabled = false;
			}

			// Scrolling left is possible only after at least one item has been scrolled past.
			if (scrollIndex > 0)
			{
				btnScrollLeft.Text = "3";
				btnScrollLeft.Enabled = true;
			}
			else
			{
				btnScrollLeft.Text = "";
				btnScrollLeft.Enabled = false;
			}

			suspendFocusEvents = false;
		}

		/// <summary>
		/// Only a height change resets the scroll: items are resized to the new panel height, so
		/// their widths and offsets may change. The row then relays out and scrolls the selection
		/// back into view.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			
			if (indexedHeight != this.Height)
			{
				indexedHeight = this.Height;

				scrollIndex = 0;
				scrollPosition = 0;
				this.PerformLayout();
				EnsureCurrentItemVisible();
			}
		}

		/// <summary>
		/// Example: with a client height of 72 and a 16-pixel header, the buttons and panel are 56
		/// high and start at top 16. Without the header, they fill all 72 from the top.
		/// </summary>
		private void PositionControls()
		{
			if (showRowHeader)
			{
				btnScrollLeft.Height = this.ClientSize.Height - txtRowHeader.Height;   
				btnScrollLeft.Top = txtRowHeader.Height; 

				btnScrollRight.Height = this.ClientSize.Height - txtRowHeader.Height;   
				btnScrollRight.Top = txtRowHeader.Height; 

				panelContents.Height = this.ClientSize.Height - txtRowHeader.Height;   
				panelContents.Top = txtRowHeader.Height;  

				txtRowHeader.Visible = true;
			}
			else
			{
				txtRowHeader.Visible = false;

				btnScrollLeft.Height = this.ClientSize.Height;  
				btnScrollLeft.Top = 0; 

				btnScrollRight.Height = this.ClientSize.Height;   
				btnScrollRight.Top = 0; 

				panelContents.Height = this.ClientSize.Height;   
				panelContents.Top = 0;   
			}

		}

		protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
		{
			if (m_bDisposed)
				return;
			base.OnLayout (levent);

			ShowItems();
			LayoutHeader();
			// The placeholder appears only for an empty row with non-empty text, so empty text
			// turns the placeholder off.
			if (items.Count == 0 && NoneAvailableText != "")
			{
				lblNoneAvailable.Visible = true;
			}
			else
			{
				lblNoneAvailable.Visible = false;
			}
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
			txtRowHeader.BackColor = this.BackColor;
			txtRowHeader.ForeColor = this.ForeColor;
		}

		/// <summary>
		/// With no selection, shows the bare title and clears the tooltip. With a selection, shows
		/// "Title: Name", preferring SelectedDisplayName over DisplayName; for example, RowTitle
		/// "Size" and SelectedDisplayName "Large" give "Size: Large". If both names are empty, the
		/// text is left as it was.
		/// </summary>
		private void LayoutHeader()
		{
			if (selectedItem == null)
			{
				txtRowHeader.Text = rowTitle;
				tipHeader.SetToolTip(txtRowHeader, "");
			}
			else
			{
				string pattern = "";

				// An empty title drops the ": " separator, so only the item name is shown.
				if (RowTitle.Length > 0)
					pattern = RowTitle + ": ";

				if (selectedItem.SelectedDisplayName != "")
				{
					 txtRowHeader.Text = pattern + selectedItem.SelectedDisplayName;
				}
				else if (selectedItem.DisplayName != "")
				{
					 txtRowHeader.Text = pattern + selectedItem.DisplayName;
				}
				tipHeader.SetToolTip(txtRowHeader, txtRowHeader.Text);

			}
		}

		/// <summary>
		/// Auto-repeat stops as soon as a step can no longer scroll.
		/// </summary>
		private void btnScrollRight_AutoScroll(int nZbInd, ref bool bAutoScrollStop)
		{
			if (ScrollRight() == false)
				bAutoScrollStop = true;
		}

		private void btnScrollLeft_AutoScroll(int nZbInd, ref bool bAutoScrollStop)
		{
			if (ScrollLeft() == false)
				bAutoScrollStop = true;
		}
		private void btnScrollRight_Click(object sender, System.EventArgs e)
		{
			ScrollRight();
		}

		private void btnScrollLeft_Click(object sender, System.EventArgs e)
		{
			ScrollLeft();
		}

		/// <summary>
		/// Steps back one item: scrollIndex drops first, and the width of the item at the new index
		/// is subtracted. For example, at index 2 and position 130 with item 1 being 80 wide, the
		/// result is index 1 and position 50.
		/// </summary>
		private bool ScrollLeft()
		{
			if (scrollIndex > 0)
			{
				scrollIndex--;
				if (scrollIndex < items.Count)
				{
					scrollPosition -= ((ZenleViaItem)items[scrollIndex]).Width;
				}
				this.PerformLayout();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the widths of items from scrollIndex onward until the target's right edge, shifted
		/// by that amount, lies strictly inside the panel. For example, with a panel 200 wide and a
		/// target at Left 180 and Width 60, scrolling past one 50-wide item gives 190, which fits.
		/// If the target never fits, nothing changes.
		/// </summary>
		private void ScrollRightToControl(ZenleViaItem targetItem)
		{
			int scrolledWidth = 0;
			int IndexOffset = 0;
			bool targetItemOnScreen = false;

			if (targetItem.Left + targetItem.Width - scrolledWidth < panelContents.ClientSize.Width)
			{
				targetItemOnScreen = true;
			}

			while (IndexOffset+scrollIndex < items.Count && !targetItemOnScreen)
			{
				ZenleViaItem doomedItem = (ZenleViaItem)items[scrollIndex + IndexOffset];
				IndexOffset++;
				scrolledWidth += doomedItem.Width;
				if (targetItem.Left + targetItem.Width - scrolledWidth < panelContents.ClientSize.Width)
				{
					targetItemOnScreen = true;
				}
			}

			if (targetItemOnScreen)
			{
				this.scrollIndex += IndexOffset;
				this.scrollPosition += scrolledWidth;
				this.PerformLayout();
			}
			
		}

		/// <summary>
		/// Walks backwards from scrollIndex. backScrolledWidth grows negative until the target's
		/// left edge, shifted by it, is strictly greater than zero. For example, a target at Left
		/// -30 with a 50-wide previous item gives -30 + 50 = 20, so the row moves back one item and
		/// 50 pixels.
		/// </summary>
		private void ScrollLeftToControl(ZenleViaItem targetItem)
		{
			int backScrolledWidth = 0;
			int IndexOffset = 0;
			bool targetItemOnScreen = false;

			if (targetItem.Left - backScrolledWidth > 0)
			{
				targetItemOnScreen = true;
			}

			// The loop ends at index 0. If the target is still not shown, the else branch resets
			// to the start.
			while (IndexOffset+scrollIndex > 0 && !targetItemOnScreen)
			{
				IndexOffset--;
				ZenleViaItem doomedItem = (ZenleViaItem)items[scrollIndex + IndexOffset];
				backScrolledWidth -= doomedItem.Width;
				if (targetItem.Left - backScrolledWidth > 0)
				{
					targetItemOnScreen = true;
				}
			}

			if (targetItemOnScreen)
			{
				this.scrollIndex += IndexOffset;
				this.scrollPosition += backScrolledWidth;
				this.PerformLayout();
			}
			else
			{
				//we must've got all the way to the start, so reset scrolling
				this.scrollIndex = 0;
				this.scrollPosition = 0;
				this.PerformLayout();
			}
		}

		/// <summary>
		/// Steps forward by the width of the first unscrolled item, then increments the index, the
		/// mirror of ScrollLeft. It refuses once the last item is already showing.
		/// </summary>
		private bool ScrollRight()
		{
			if ( this.endOfListVisible() == false)
			{
				if (scrollIndex < items.Count)
				{
					scrollPosition += ((ZenleViaItem)items[scrollIndex]).Width;
					scrollIndex++;
				}
				this.PerformLayout();
				return true;
			}
			return false;
		}

		public void EnsureCurrentItemVisible()
		{
			ScrollItemIntoView(SelectedItem);
		}

		/// <summary>
		/// Items left of the panel scroll left and items past the right edge scroll right. An item
		/// already wholly inside, or null, leaves the row unchanged.
		/// </summary>
		private void ScrollItemIntoView(ZenleViaItem whichItem)
		{
			if(whichItem != null)
			{
				if (whichItem.Left < 0)
				{
					ScrollLeftToControl(whichItem);
				}
				else if (whichItem.Left + whichItem.Width > panelContents.ClientSize.Width)
				{
					ScrollRightToControl(whichItem);
				}
			}

		}
		/// <summary>
		/// True when there is nothing more to scroll to the right. An empty row counts as fully
		/// visible. A last item wider than the panel counts as visible while part of it lies in the
		/// panel, and as not visible while it lies wholly past either edge.
		/// </summary>
		private bool endOfListVisible()
		{
			if (this.items.Count > 0)
			{
				ZenleViaItem item = (ZenleViaItem) this.items[items.Count - 1];

				// Example: with a panel 200 wide, a 300-wide last item at Left -50 still overlaps
				// the panel, so it counts as visible.
				if (item.Width > panelContents.ClientSize.Width)
				{
					if (item.Left >= panelContents.ClientSize.Width
						|| item.Left+item.Width < 0)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else if (item.Left + item.Width > panelContents.ClientSize.Width)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			return true;
		}

		private void rowItem_ItemClicked(object sender, RowItemClickEventArgs e)
		{
			//determine if this is a MoreInfo click
			ZenleViaItem clickedItem = (ZenleViaItem)sender;
			// A MoreInfo click needs the item to want it and the click to ask for it, and it is
			// ignored during a programmatic selection. Every other click selects the item.
			if (clickedItem.MoreInfoRequired && e.MoreInfoRequested && !this.selectingItem)
			{
				OnItemMoreInfoSelected(clickedItem);
			}
			else
			{
				OnSelectItem(clickedItem, false);
			}
		}

		/// <summary>
		/// Moves focus to the previous item in tab order, skipping one button or separator. If the
		/// result is not an item, including a null result, focus wraps to the last item.
		/// </summary>
		private void rowItem_FocusPreviousItem(object sender, EventArgs e)
		{
			Control candidateControl = this.GetNextControl((Control)sender, false);
			if (candidateControl != null)
			{
				if ((candidateControl is Button) || (candidateControl is ZenleViaSeparator))
				{
					//we are supposed to ignore buttons and separators, so try the *next* one
					candidateControl = this.GetNextControl(candidateControl, false);
				}
				
				if (!(candidateControl is ZenleViaItem))
				{
					//oops we fell off the beginning of the list 
					//(could happen if we started with a button or with the first item)
					//go to the end of the list
					candidateControl = (Control)this.items[this.items.Count-1];
				}
				
				candidateControl.Focus();
			}
		}

		/// <summary>
		/// Forward counterpart of rowItem_FocusPreviousItem. When the walk leaves the items, focus
		/// wraps to the first item.
		/// </summary>
		private void rowItem_FocusNextItem(object sender, EventArgs e)
		{
			Control candidateControl = this.GetNextControl((Control)sender, true);
			if (candidateControl != null)
			{
				if ((candidateControl is Button) || (candidateControl is ZenleViaSeparator))
				{
					//we are supposed to ignore buttons and separators, so try the *next* one
					candidateControl = this.GetNextControl(candidateControl, true);
				}
				
				if (!(candidateControl is ZenleViaItem))
				{
					//oops we fell off the end of the list (could happen if we started with a button or with the last item)
					candidateControl = (Control)this.items[0];
				}
				
				candidateControl.Focus();
			}
		}

		/// <summary>
		/// Moves focus out of the whole row to the next sibling control in the parent's tab order.
		/// </summary>
		private void rowItem_FocusNextControl(object sender, EventArgs e)
		{
			Control nextControl = this.Parent.GetNextControl(this, true);
			if (nextControl != null)
			{
				nextControl.Focus();
			}
		}

		private void rowItem_FocusPreviousControl(object sender, EventArgs e)
		{
			Control nextControl = this.Parent.GetNextControl(this, false);
			if (nextControl != null)
			{
				nextControl.Focus();
			}
		}

		protected virtual void OnItemMoreInfoSelected(ZenleViaItem whichItem)
		{
			//raise the event ;)
			if (this.ItemMoreInfoSelected != null)
				this.ItemMoreInfoSelected(this, new ItemSelectedEventArgs(whichItem));
		}

		protected virtual void OnCtxMnuItemClicked(ZenleViaItem oItem, eRSICtxMnu eCtxMnuClicked)
		{
			//raise the event ;)
			if (this.CtxMnuItemClicked != null)
				this.CtxMnuItemClicked(oItem, eCtxMnuClicked);
		}

		/// <summary>
		/// ItemSelectionChanged fires before the change, carrying the old and new items, and
		/// bSilent suppresses only that event. ItemSelected fires after the change and depends only
		/// on selectingItem. So setting SelectedItemSilent directly still raises ItemSelected.
		/// </summary>
		protected virtual void OnSelectItem(ZenleViaItem whichItem, bool bSilent)
		{
			if (this.ItemSelectionChanged != null && bSilent == false)
			{
				ItemSelectionChangedEventArgs e = new ItemSelectionChangedEventArgs(selectedItem, whichItem);
				this.ItemSelectionChanged(this, e);
			}
			if (this.selectedItem != null)
			{
				selectedItem.Selected = false;
			}
			
			selectedItem = whichItem;
			
			if (whichItem != null)
			{
				whichItem.Selected = true;
			}

			// The hovered item redraws its hover look over its new selected or unselected state.
			if (hoveredItem != null)
			{
				hoveredItem.ShowHover();
			}

			LayoutHeader();

			//raise the event ;)
			if (!this.selectingItem)
			{
				if (this.ItemSelected != null)
					this.ItemSelected(this, new ItemSelectedEventArgs(selectedItem));
			}

		}

		/// <summary>
		/// Only one item shows hover at a time: the previous hovered item is redrawn plainly before
		/// the new one is highlighted.
		/// </summary>
		private void rowItem_ItemHovered(object sender, EventArgs e)
		{
			ZenleViaItem item = (ZenleViaItem)sender;
			if (hoveredItem != null)
			{
				hoveredItem.ShowItem();
			}
			item.ShowHover();
			hoveredItem = item;
		}

		private void rowItem_ItemUnHovered(object sender, EventArgs e)
		{
			ZenleViaItem item = (ZenleViaItem)sender;
			item.ShowItem();
			// The reference is cleared only if it still points to this item, since another item
			// may already have taken the hover.
			if (hoveredItem == item)
			{
				hoveredItem = null;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);				
		}
		private void panelContents_MouseLeave(object sender, EventArgs e)
		{
			if (hoveredItem != null)
			{
				hoveredItem.ShowItem();
			}
			hoveredItem = null;
		}
		/// <summary>
		/// Keyboard focus on an item scrolls it into view, unless the scroll buttons are being
		/// updated.
		/// </summary>
		private void rowItem_GotFocus(object sender, EventArgs e)
		{
			if (suspendFocusEvents == false)
				ScrollItemIntoView((ZenleViaItem)sender);
		}
		/// <summary>
		/// Layout is suspended so the row rebuilds once, at the end, from an empty list. The
		/// selection is cleared first so no disposed item stays selected. Both the display list and
		/// the key table are emptied.
		/// </summary>
		public void Clear()
		{
			this.SuspendLayout();
			if (this.selectedItem != null)
			{
				selectedItem.Selected = false;
			}
			selectedItem = null;
			panelContents.Controls.Clear();

			foreach(ZenleViaItem disposeItem in items)
			{
				disposeItem.Dispose();
			}

			items.Clear();
			
			allItems.Clear();

			listChanged = true;
			this.PerformLayout();
			this.ResumeLayout();
		}

		/// <summary>
		/// WithinGroups sorts each group's sub-items, and Groups sorts the top-level items with
		/// RowItemSortComparer. No layout is requested here; because ShowItems positions items in
		/// list order, the new order appears on the next layout pass.
		/// </summary>
		public void SortItems()
		{
			if (sortType == RowItemDisplayOrderSortType.WithinGroups)
			{
				foreach(Object o in items)
				{
					if (o is ZenleViaItemGroup)
					{
						((ZenleViaItemGroup)o).SortItems();
					}

				}
			}
			else if (sortType == RowItemDisplayOrderSortType.Groups)
			{
				RowItemSortComparer rowSorter = new RowItemSortComparer();
				items.Sort(rowSorter);
			}
		}

		/* Public Properties */
		public bool AutoSizeItems
		{
			get
			{
				return autosizeItems;
			}
			set
			{
				autosizeItems = value;

				foreach(Object o in items)
				{
					((ZenleViaItem)o).AutoSize = value;
				}

				this.PerformLayout();
			}
		}

		[DefaultValue(RowItemDisplayOrderSortType.None), Browsable(true)]
		public RowItemDisplayOrderSortType SortType
		{
			get
			{
				return sortType;
			}
			// Only stored here. It takes effect for groups added later, through InitItem, and in
			// SortItems.
			set
			{
				sortType = value;
			}
		}
		[DefaultValue(true), Browsable(true)]
		public bool ShowRowHeader
		{
			get
			{
				return showRowHeader;
			}
			set
			{
				showRowHeader = value;
				PositionControls();
			}
		}

		[DefaultValue(typeof(ZenleVia)), Browsable(true)]
		public string RowTitle
		{
			get
			{
				return rowTitle;
			}
			set
			{
				rowTitle = value;
				LayoutHeader();
			}
		}

		[DefaultValue(true), Browsable(true)]
		public virtual bool ShowNames
		{
			get
			{
				return showNames;
			}
			set
			{
				showNames = value;
				foreach (object o in items)
				{
					((ZenleViaItem)o).ShowName = value;
				}
				this.PerformLayout();
			}
		}

		[Browsable(false)]
		public virtual ZenleViaItem SelectedItem
		{
			get
			{
				return selectedItem;
			}
			set
			{
				OnSelectItem(value, false);
			}
		}

		[Browsable(false)]
		public virtual ZenleViaItem SelectedItemSilent
		{
			get
			{
				return selectedItem;
			}
			set
			{
				OnSelectItem(value, true);
			}
		}

		[DefaultValue(RowItemDropDownButtonPosition.FullHeight), Browsable(true)]
		public virtual RowItemDropDownButtonPosition DropDownButtonPosition
		{
			get
			{
				return buttonPosition;
			}
			set
			{
				buttonPosition = value;
				
				foreach (Object o in items)
				{
					if (o is ZenleViaItemGroup)
					{
						((ZenleViaItemGroup)o).ButtonPosition = value;
					}
				}

				this.PerformLayout();
			}
		}


		[DefaultValue(false), Browsable(true)]
		public virtual bool CollapsedViewInDropDowns
		{
			get
			{
				return collapsedViewInDropDowns;
			}
			set
			{
				collapsedViewInDropDowns = value;

				foreach (Object o in items)
				{
					((ZenleViaItem)o).CollapsedViewInDropDown = value;
				}

				this.PerformLayout();

			}
		}


		[Browsable(true)]
		public Color HoverHighlightColor
		{
			get
			{
				return hoverHighlightColor;
			}
			// Colour changes are pushed to existing items without requesting a layout.
			set
			{
				hoverHighlightColor = value;

				// update any existing items
				foreach (Object o in items)
				{
					((ZenleViaItem)o).HoverHighlightColor = value;
				}
			}
		}

		[Browsable(true)]
		public Color SelectedBackColor
		{
			get
			{
				return selectedBackColor;
			}
			set
			{
				selectedBackColor = value;

				// update any existing items
				foreach (Object o in items)
				{
					((ZenleViaItem)o).SelectedBackColor = value;
				}
			}
		}

		[Browsable(true)]
		public Color SelectedForeColor
		{
			get
			{
				return selectedForeColor;
			}
			set
			{
				selectedForeColor = value;

				// update any existing items
				foreach (Object o in items)
				{
					((ZenleViaItem)o).SelectedForeColor = value;
				}
			}
		}		
		
		[DefaultValue(0), Browsable(true), 
		Description("The minimum width that any individual item in the row can be")]
		public int ItemMinWidth
		{
			get
			{
				return itemMinWidth;
			}
			// Width limits are pushed to existing items without a relayout. They show on the next
			// layout pass.
			set
			{
				itemMinWidth = value;
				foreach (ZenleViaItem item in items)
				{
					item.MinWidth = value;
				}
			}
		}

		[DefaultValue(0), Browsable(true), 
		Description("The maximum width that any individual item in the row can be")]
		public int ItemMaxWidth
		{
			get
			{
				return itemMaxWidth;
			}
			set
			{
				
				itemMaxWidth = value;
				foreach (ZenleViaItem item in items)
				{
					item.MaxWidth = value;
				}

			}
		}
		[DefaultValue(0), Browsable(true), 
			Description("The maximum proportion of the original image size that any individual item in the row can be")]
		public double ItemMaxProportionOfOriginal
		{
			get
			{
				return itemMaxProportionOfOriginal;
			}
			set
			{
				itemMaxProportionOfOriginal = value;
				foreach (ZenleViaItem item in items)
				{
					item.MaxProportionOfOriginal = value;
				}
			}
		}

		[DefaultValue(false), Browsable(true),
		Description("If true, the 'alternatives' selection button will only appear when the mouse hovers over the items")]
		public bool ShowAlternativesButtonOnHoverOnly
		{
			get
			{
				return showAlternativesButtonOnHover;
			}
			// Applies only to groups, because plain items have no alternatives button.
			set
			{
				showAlternativesButtonOnHover = value;
				
				foreach (Object o in items)
				{
					if (o is ZenleViaItemGroup)
					{
						((ZenleViaItemGroup)o).ShowAlternativesButtonOnHover = value;
					}
				}

			}
		}
		[Browsable(false)]
		public int HeaderHeight
		{
			get
			{
				return this.txtRowHeader.Height;
			}
		}
		[Browsable(false)]
		public int RowItemCount
		{
			get{
				if (items != null)
				{
					return items.Count;
				}
				else
				{
					return 0;
				}
			}
		}
		
		[Browsable(true)]
		public string NoneAvailableText
		{
			get
			{
				return lblNoneAvailable.Text;
			}
			// Placeholder visibility is re-evaluated only on the next layout pass.
			set
			{
				lblNoneAvailable.Text = value;
			}
		}

		/// <summary>
		/// Enumerates only the top-level items in display order; group sub-items in allItems are
		/// not included.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			/* Well seeing as we're using an ArrayList which has an enumerator, 
			 * we could just return items.getenumerator
			 * but we won't because it's bad
			 */			
			return new ZenleViaEnumerator(items);
		}

		/// <summary>
		/// Registers each sub-item added to a group so that SelectItem can find it by key. A key
		/// that is already registered makes Hashtable.Add throw.
		/// </summary>
		private void ZenleVia_SubItemAdded(object sender, ItemAddedEventArgs e)
		{
			allItems.Add(e.AddedItem.Key, e.AddedItem);
		}

	}
}
