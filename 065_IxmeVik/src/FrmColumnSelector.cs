/*
 * Shows a borderless, topmost popup form that lists ZenleViaItem controls stacked in a scrolling
 * panel and places itself just below or above an anchor control. Callers add items with AddItem,
 * call Position, then show the form. Clicking an item records it as SelectedItem, sets
 * DialogResult to OK and closes the form. Escape or focus leaving the form closes it with the
 * Cancel result set in the constructor. The hover handlers keep track of one highlighted item at a
 * time.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;


namespace IxmeVik
{
	
	
	internal class FrmColumnSelector : System.Windows.Forms.Form
	{

		private ZenleViaItem hoveredItem;
		private ZenleViaItem selectedItem;
		
		private bool hideDuplicates;
		private ArrayList items;

		#region Form Builder


		public FrmColumnSelector()
		{
			InitializeComponent();

			this.items = new ArrayList();
			// Starts as Cancel, so any close that doesn't come from an item click reports Cancel.
			this.DialogResult = DialogResult.Cancel;

			this.hideDuplicates = false;
		}

		public ZenleViaItem AddItem(ZenleViaItem item)
		{
			bool doAdd = true;
			// HideDuplicates must be set before items are added to have any effect.
			if (this.hideDuplicates)
			{
				foreach (ZenleViaItem currItem in this.items)
				{
					// A duplicate by MiscText is neither stored nor wired up, but it is still
					// returned to the caller.
					if (currItem.MiscText == item.MiscText)
					{
						doAdd = false;
						break;
					}
				}
			}
			if (doAdd)
			{
				this.items.Add(item);
				item.ItemHovered += new EventHandler(item_ItemHovered);
				item.ItemUnHovered += new EventHandler(item_ItemUnHovered);
				item.ItemClicked += new RowItemClickHandler(item_ItemClicked);
			}
			return item;
		}
		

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

		/// <summary>
		/// Runs from both OnLayout and Position, and each run adds the event handlers again.
		/// </summary>
		void ShowItems()
		{
			ZenleViaItem currItem;
			int currTop = 0;
			foreach(Object o in this.items)
			{
				currItem = (ZenleViaItem)o;
				currItem.AutoSize = true;
				// Each item is laid out 24 pixels narrower than the panel.
				currItem.Width = this.panelContents.Width - 24;
				this.panelContents.Controls.Add(currItem);
				currItem.Top = currTop;
				currItem.ShowItem();
				currTop += currItem.Height;
				currItem.LostFocus += new EventHandler(currentItem_LostFocus);
				currItem.ItemHovered += new EventHandler(currentItem_ItemHovered);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			if(e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
		}
		
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);
			this.ShowItems();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			// Closes only when focus has left the form and all of its children. Item LostFocus
			// events are routed here, so moving focus from one item to another keeps the form
			// open.
			if(!this.ContainsFocus && this.Visible)
			{
				this.Close();
			}
		}


		protected override void OnClosed (EventArgs e)
		{
			this.Hide();
			this.panelContents.Controls.Clear();
			base.OnClosed (e);
		}

		private int HeightOfContents
		{
			get 
			{
				// Starts with 5 pixels of padding. Once at least two items are counted and the
				// total passes 250, the loop stops. For example, 30-pixel items give 5 plus 9
				// times 30, which is 275.
				int currHeight = 5;
				int count = 0;

				ZenleViaItem currItem;
				foreach(Object o in this.items)
				{
					currItem = (ZenleViaItem)o;
					currHeight += currItem.Height;

					count++;
					if(count >= 2 && currHeight > 250) break;
				}
				return currHeight;
			}
		}



		public void Position(Control anchorControl)
		{
			this.Width = anchorControl.Width + 12;

			// set the position of control
			this.StartPosition = FormStartPosition.Manual;

			int screenMax;
			
			// Get the max height of the current screen.
			Rectangle wkArea = Screen.FromControl(anchorControl).WorkingArea;
			int top = wkArea.Top;
			screenMax = top + Screen.FromControl(anchorControl).WorkingArea.Height;

			this.ShowItems();

			// determine whether control will fit below
			Point location = anchorControl.PointToScreen(new Point( 0, anchorControl.Height));
			Point locationAbove = anchorControl.PointToScreen(new Point( 0, 0));

			this.Location = location;
			int contentsHeight = this.HeightOfContents;


			// If the list fits below the anchor, it uses the content height. If there is more room
			// below than above, it stretches to the bottom of the screen. Otherwise it moves above
			// the anchor and its height is capped by the anchor's top. For example, with screenMax
			// 1000, an anchor spanning 880 to 900 and contents of 275, the form goes above at Y
			// 605.
			if (contentsHeight + this.Top < screenMax)
			{
				this.Height = contentsHeight;
				return;
			}
			else if (screenMax - location.Y > locationAbove.Y)
			{
				this.Height = screenMax - this.Top;
				return;
			}
			else if (locationAbove.Y < contentsHeight)
			{
				this.Height = locationAbove.Y;
			}
			else
			{
				this.Height = contentsHeight;
			}

			
			this.Location = new Point(locationAbove.X, locationAbove.Y - this.Height);
			
			
		}

		#endregion

		void item_ItemHovered(object sender, EventArgs e)
		{
			ZenleViaItem item = (ZenleViaItem)sender;
			// Returns the previously hovered item to its normal look before the new one is
			// highlighted.
			if(hoveredItem != null) hoveredItem.ShowItem();
			item.ShowHover();
			hoveredItem = item;
		}

		void item_ItemUnHovered(object sender, EventArgs e)
		{
			ZenleViaItem item = (ZenleViaItem)sender;
			item.ShowItem();
			// Clears the tracked item only if it is the one being unhovered.
			if(item == hoveredItem) hoveredItem = null;
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panelContents = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelContents
			// 
			this.panelContents.Anchor = ((( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panelContents.AutoScroll = true;
			this.panelContents.BackColor = System.Drawing.Color.White;
			this.panelContents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelContents.Location = new System.Drawing.Point(0, 0);
			this.panelContents.Name = "panelContents";
			this.panelContents.Size = new System.Drawing.Size(16, 256);
			this.panelContents.TabIndex = 0;
			// 
			// FrmColumnSelector
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(16, 256);
			this.Controls.Add(this.panelContents);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(5, 0);
			this.Name = "FrmColumnSelector";
			this.ShowInTaskbar = false;
			this.Text = "FrmColumnSelector";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion


		#region Item Selection
		void item_ItemClicked(object sender, RowItemClickEventArgs e)
		{
			// Deselects the previous selection before recording the clicked item.
			if(this.selectedItem != null) this.selectedItem.Selected = false;
			this.selectedItem = (ZenleViaItem)sender;

			SelectAlternative();
		}

		void SelectAlternative()
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		
		#endregion


		#region Properties

		public bool HideDuplicates
		{
			get{return this.hideDuplicates;}
			set{this.hideDuplicates = value;}
		}
		
		public ZenleViaItem SelectedItem
		{
			get {return this.selectedItem;}
		}


		#endregion

		#region Control Events
		private void currentItem_LostFocus(object sender, EventArgs e)
		{
			this.OnLostFocus(e);
		}
		#endregion

		/// <summary>
		/// Hovering gives the item focus, so focus follows the mouse among the items.
		/// </summary>
		private void currentItem_ItemHovered(object sender, System.EventArgs e)
		{
			((Control)sender).Focus();
		}


		private System.Windows.Forms.Panel panelContents;

		private System.ComponentModel.Container components = null;

	}
}
