using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	public class OBMenuStripItem : ToolStripMenuItem, IOBLinkableMenu
	{
		#region member variables
		private string globalMenuName;
		private bool isPermanent;
		private System.ComponentModel.IContainer components;
		private string ownerName = "";
		private bool directlyAccessible = true;
		#endregion

		#region event objects
		public event EventHandler ShortcutKeysChanged;
		#endregion

		#region constructors
		public OBMenuStripItem()
		{
			InitializeComponent();
		}
		#endregion
		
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
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string OwnerName {
			get { return ownerName; }
			set { ownerName = value; }
		}

		[Browsable(false)]
		public bool DirectlyAccessible {
			get { return directlyAccessible; }
			set { directlyAccessible = value; }
		}
		#endregion
		
		#region ICloneable Nonsense
		public object CloneRelevantForMerging() {
			var returnMe = new OBMenuStripItem();
			returnMe.GlobalMenuName = globalMenuName;
			returnMe.Text = this.Text;
			returnMe.ShortcutKeyDisplayString = this.ShortcutKeyDisplayString;
			returnMe.ShortcutKeys = this.ShortcutKeys;
			returnMe.ShowShortcutKeys = this.ShowShortcutKeys;
			returnMe.ToolTipText = this.ToolTipText;
			returnMe.Available = this.Available;
			returnMe.Enabled = this.Enabled;
			returnMe.Image = this.Image;
			returnMe.ImageAlign = this.ImageAlign;
			returnMe.ImageIndex = this.ImageIndex;
			returnMe.ImageKey = this.ImageKey;
			returnMe.ImageScaling = this.ImageScaling;
			returnMe.ImageTransparentColor = this.ImageTransparentColor;
			returnMe.MergeIndex = this.MergeIndex;
			returnMe.MergeAction = this.MergeAction;
			returnMe.DisplayStyle = this.DisplayStyle;
			return returnMe;
		}
		
		public static OBMenuStripItem CreateFromTaggedMenuItem(TaggedMenuItem itemToClone) {
			var returnMe = new OBMenuStripItem();
			returnMe.GlobalMenuName = itemToClone.GlobalMenuName;
			returnMe.Text = itemToClone.Text;
			returnMe.ShortcutKeys = (Keys) itemToClone.Shortcut;
			returnMe.ShowShortcutKeys = itemToClone.ShowShortcut;
			returnMe.Available = itemToClone.Visible;
			returnMe.Enabled = itemToClone.Enabled;
			returnMe.MergeIndex = itemToClone.MergeOrder;
			
			if (itemToClone.MergeType == MenuMerge.Add) {
				returnMe.MergeAction = MergeAction.Insert;
			} else if (itemToClone.MergeType == MenuMerge.MergeItems) {
				returnMe.MergeAction = MergeAction.MatchOnly;
			} else if (itemToClone.MergeType == MenuMerge.Remove) {
				returnMe.MergeAction = MergeAction.Remove;
			} else if (itemToClone.MergeType == MenuMerge.Replace) {
				returnMe.MergeAction = MergeAction.Replace;
			}
			
			return returnMe;
		}
		#endregion
		
		#region Handling WinForms Events
		
		#region Shortcuts nonsense
		public new Keys ShortcutKeys {
			get { return base.ShortcutKeys; }
			set { 
				base.ShortcutKeys = value;
				OnShortcutKeysChanged(EventArgs.Empty);
			}
		}
		private void OnShortcutKeysChanged(EventArgs e) {
			if (ShortcutKeysChanged != null) {
				ShortcutKeysChanged(this, e);
			}
		}
		#endregion
		#endregion
		
		#region Windows Forms Designer generated code
		
		protected override void Dispose( bool disposing ) {
			
			if( disposing ) {
				
				if (components != null) {
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}
		
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
		#endregion
		
		#region IOBLinkableMenu Members

		bool IOBLinkableMenu.Available {
			get { return base.Available; }
			set { base.Available = value; }
		}

		ToolStrip IOBLinkableMenu.Owner {
			get { return base.Owner; }
		}

		ToolStripItem IOBLinkableMenu.OwnerItem {
			get { return base.OwnerItem; }
		}

		int IOBLinkableMenu.MergeIndex
		{
			get
			{
				return MergeIndex;
			}
			set
			{
				MergeIndex = value;
			}
		}
		#endregion
	}
}
