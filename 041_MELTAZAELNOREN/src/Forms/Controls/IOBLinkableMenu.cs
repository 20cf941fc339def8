using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    public interface IOBLinkableMenu
    {
        /// <summary>
        /// OwnerName is only set when the menu has a tag item.
        /// </summary>
        String OwnerName { get; set; }  //The tag item - if present

        //GlobalMenuName is the Global name of the menu if it exists in the Main Menu thgat needs to be modified.
        String GlobalMenuName { get; set; }  //To be used like, Edit->Save

        /// <summary>
        /// IsPermanent and Available are separate flags, so a permanent menu can still be hidden.
        /// </summary>
        bool IsPermanent { get; set; }

        bool Available { get; set; }

        //The Owner of this MenuStrip
        ToolStrip Owner { get; }

        //The Item which happens to be the owner of this MenuStrip
        ToolStripItem OwnerItem { get; }

        //clone this IOBLinkableMenu all the way till the relevant properties
        object CloneRelevantForMerging();

        /// <summary>
        /// MergeIndex decides where this menu is placed when it is merged into the main menu.
        /// </summary>
        int MergeIndex { get; set; }
        string Text { get; set; }
        bool DirectlyAccessible { get; set; }
    }
}
