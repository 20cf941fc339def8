/*
 * Finds a menu item by its Tag text, searching the tool strip item tree depth-first. It checks
 * each item before its drop-down items and returns the first match, or null.
 */
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Summary description for ToolStripMnuMngr.
	/// </summary>
	internal class ToolStripMnuMngr
	{
		public const int MAXLEVELSUBMENU = 5;
		int			_nMaxSubMnus;

		public ToolStripMenuItem MenuItemFindByTag(  System.Windows.Forms.ToolStripItemCollection oTSIC, string strTag)
		{
			_nMaxSubMnus = 0;
			return MenuItemFindByTagInternal( oTSIC,strTag);
		}
		protected ToolStripMenuItem MenuItemFindByTagInternal(  System.Windows.Forms.ToolStripItemCollection oTSIC, string strTag)
		{	ToolStripMenuItem oTSMirec;
			// Counts the collections visited during one search; the public entry resets it to 0.
			_nMaxSubMnus++;
			foreach ( ToolStripItem item in oTSIC )
			{	ToolStripMenuItem it = item as ToolStripMenuItem;
				if( it != null )
				{	if( (string) it.Tag == strTag )
						return it;
					oTSMirec = MenuItemFindByTagInternal( it.DropDownItems, strTag ); 
					if( oTSMirec != null )
						return oTSMirec;
				}
			}
			return null;
		}
	}
}
