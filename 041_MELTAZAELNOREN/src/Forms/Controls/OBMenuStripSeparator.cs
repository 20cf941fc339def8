using System;
using System.ComponentModel;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Editors;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	public class OBMenuStripSeparator : ToolStripSeparator, IOBLinkableMenu
	{
		#region member variables
		private string globalMenuName;
		private bool isPermanent;
		private string ownerName = "";
		private bool directlyAccessible = true;
		#endregion

		#region constructors
		public OBMenuStripSeparator() {}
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
			var returnMe = new OBMenuStripSeparator();
			returnMe.GlobalMenuName = globalMenuName;
			returnMe.Available = this.Available;
			returnMe.MergeIndex = this.MergeIndex;
			returnMe.MergeAction = this.MergeAction;
			
			return returnMe;
		}
		
		public static OBMenuStripSeparator CreateFromTaggedMenuItem(TaggedMenuItem itemToClone) {
			var returnMe = new OBMenuStripSeparator();
			returnMe.GlobalMenuName = itemToClone.GlobalMenuName;
			returnMe.Available = itemToClone.Visible;
			returnMe.MergeIndex = itemToClone.MergeOrder;
			
			if (itemToClone.MergeType == MenuMerge.Add) {
				returnMe.MergeAction = MergeAction.Insert;
			} else if (itemToClone.MergeType == MenuMerge.MergeItems) {
				returnMe.MergeAction = MergeAction.Insert;
			} else if (itemToClone.MergeType == MenuMerge.Remove) {
				returnMe.MergeAction = MergeAction.Remove;
			} else if (itemToClone.MergeType == MenuMerge.Replace) {
				returnMe.MergeAction = MergeAction.Replace;
			}

			return returnMe;
		}
		#endregion

		#region IOBLinkableMenu Members

		bool IOBLinkableMenu.Available {
			get { return this.Available; }
			set { this.Available = value; }
		}

		ToolStrip IOBLinkableMenu.Owner {
			get { return this.Owner; }
		}

		ToolStripItem IOBLinkableMenu.OwnerItem {
			get { return this.OwnerItem; }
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
