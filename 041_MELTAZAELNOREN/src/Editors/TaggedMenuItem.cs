using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Editors
{
	public class TaggedMenuItem : System.Windows.Forms.MenuItem
	{
		private string globalMenuName;
		private bool isPermanent;
		private ArrayList equivalentMenus;
		private MenuItem interfaceMenu;
		private bool addingEquivalents;
		private string ownerName;
		private int preferredPosition;
		private bool clearingMenus;
		private bool explicitlyEnabled;
		private bool explicitlyVisible;

		public event EventHandler EnabledChanged;
		public event EventHandler VisibleChanged;
		public event EventHandler TextChanged;

		public TaggedMenuItem()
			:base() {
			equivalentMenus = new ArrayList();
			isPermanent = false;
			ownerName = "";
			preferredPosition = this.Index;
			clearingMenus = false;
			explicitlyEnabled = base.Enabled;
			explicitlyVisible = base.Visible;

		}
#region externally settable properties

		#if !WindowsCE
		[Browsable(true)]
		#endif
		public string GlobalMenuName {
			get { return globalMenuName ?? Text; }
			set { globalMenuName = value; }
		}
    #if !WindowsCE
		[Browsable(true)]
    #endif
		public bool IsPermanent {
			get { return isPermanent; }
			set { isPermanent = value; }
		}
		
		#if !WindowsCE
		[Browsable(false)]
		#endif
		public string OwnerName {
			get { return ownerName; }
			set { ownerName = value; }
		}
#endregion
		public void AddEquivalentMenu(MenuItem equivalentMenu) {
			if (!addingEquivalents) {
				addingEquivalents = true;
			
				TaggedMenuItem itemFromStore;
				foreach (Object currentArrayElement in equivalentMenus) {
					if (!ReferenceEquals(currentArrayElement, equivalentMenu)) {
						itemFromStore = currentArrayElement as TaggedMenuItem;
						if (itemFromStore != null) {
							itemFromStore.AddEquivalentMenu(equivalentMenu);
						}
					}
				}
			
				equivalentMenus.Add(equivalentMenu);
			
				if (equivalentMenu.GetType() == typeof(TaggedMenuItem)) {
					((TaggedMenuItem) equivalentMenu).AddReciprocalMenu(this);

					((TaggedMenuItem) equivalentMenu).EnabledChanged += TaggedMenuItem_EnabledChanged;
					((TaggedMenuItem) equivalentMenu).VisibleChanged += TaggedMenuItem_VisibleChanged;
				}
				
				addingEquivalents = false;
			}
		}
		private void RefreshMenuState()
		{
		  bool newEnabledState = explicitlyEnabled;
		  bool newVisibleState = explicitlyVisible;
		  if (equivalentMenus != null)
		  {
		    foreach (var item in equivalentMenus)
		    {
          MenuItem tagItem = (MenuItem) item;
          newEnabledState |= tagItem.Enabled;
		      newVisibleState |= tagItem.Visible;
		    }
		  }
		  base.Enabled = newEnabledState;
		  base.Visible = newVisibleState;
		}
		public void ClearEquivalentMenus() {
			if (equivalentMenus != null) {
				foreach (Object item in equivalentMenus) {
					DetachEquivalentMenu(item);
				}
				equivalentMenus.Clear();
			}
		}

		private void DetachEquivalentMenu(Object item) {
			TaggedMenuItem tagged = item as TaggedMenuItem;
			if (tagged != null) {
				tagged.EnabledChanged -= TaggedMenuItem_EnabledChanged;
				tagged.VisibleChanged -= TaggedMenuItem_VisibleChanged;
				this.Click -= tagged.interfaceMenu_Click;
				if (ReferenceEquals(tagged.interfaceMenu, this)) {
					tagged.interfaceMenu = null;
				}
			}
		}
		
		public new bool Enabled
		{
      get { return base.Enabled; }
		  set
		  {
        explicitlyEnabled = value;
        if (base.Enabled != value)
        {
          base.Enabled = value;
          OnEnabledChanged(EventArgs.Empty);
        }
		  }
		}
    public new bool Visible
    {
      get { return base.Visible; }
      set
      {
        explicitlyVisible = value;
        if (base.Visible != value)
        {
          base.Visible = value;
          OnVisibleChanged(EventArgs.Empty);
        }
      }
    }
		public void ClearEquivalentMenus(string ownerName) {
			if (!clearingMenus) {
				clearingMenus = true;

				if (ownerName.Length == 0) {
					ClearEquivalentMenus();
				} else {
					var toRemove = new ArrayList();
					if (equivalentMenus != null) {
						foreach (Object currentArrayElement in equivalentMenus) {
							TaggedMenuItem taggedElement = currentArrayElement as TaggedMenuItem;
							if (taggedElement == null) {
								continue;
							}
							if (taggedElement.OwnerName == ownerName) {
								toRemove.Add(currentArrayElement);
							}
							taggedElement.ClearEquivalentMenus(ownerName);
						}
					}
					foreach (Object itemToRemove in toRemove) {
						DetachEquivalentMenu(itemToRemove);
						equivalentMenus.Remove(itemToRemove);
					}
				}

				clearingMenus = false;
			}
		}
		#region textchanged nonsense
		public new string Text
		{
		  get { return base.Text; }
      set { 
        base.Text = value;
        OnTextChanged(EventArgs.Empty);
		  }
		}
		private void OnTextChanged(EventArgs e) {
			if(TextChanged != null) {
				TextChanged(this, e);
			}
		}
		#endregion

		#region taggedmenuitem specific nonsense
		public void AddReciprocalMenu(MenuItem equivalentMenu) {
			interfaceMenu = equivalentMenu;
			interfaceMenu.Click += interfaceMenu_Click;
		}
		private void OnEnabledChanged(EventArgs e) {
			if (!DesignMode) {
				if (EnabledChanged != null) {
					EnabledChanged(this, e);
				}
				RefreshMenuState();
			}
		}
		private void OnVisibleChanged(EventArgs e) {
			if (!DesignMode) {
				if (VisibleChanged != null) {
					VisibleChanged(this, e);
				}
				RefreshMenuState();
			}
		}
		
		/// <summary>
		/// Merges the sub menu items of the MenuItem to this MenuItem
		/// </summary>
		/// <param name="menuToAddSubItemsFrom"></param>
		public void AddMenuSubItems(Menu menuToAddSubItemsFrom) {
			if (menuToAddSubItemsFrom.IsParent) {
				
				while (menuToAddSubItemsFrom.MenuItems.Count > 0) {
					TaggedMenuItem whichMenu = (TaggedMenuItem) menuToAddSubItemsFrom.MenuItems[0];
					
					int spliceAfterArrayPosition = this.MenuItems.Count;
					
					foreach (MenuItem alreadyInMenu in this.MenuItems) {
						if (alreadyInMenu.MergeOrder > whichMenu.MergeOrder) {
							spliceAfterArrayPosition = alreadyInMenu.Index;
							break;
						}
					}

					this.MenuItems.Add(whichMenu);
					whichMenu.Index = spliceAfterArrayPosition;
				}
			}
		}
		#endregion
		
		// equivalent menu event handlers
		#region equivalent menu event handlers
		private void interfaceMenu_Click(object sender, EventArgs e) {
			this.PerformClick();
		}
		private void TaggedMenuItem_EnabledChanged(object sender, EventArgs e)
		{
		  RefreshMenuState();
		}
    private void TaggedMenuItem_VisibleChanged(object sender, EventArgs e)
    {
      RefreshMenuState();
    }
    #endregion
  }
}
