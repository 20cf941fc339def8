/*
 * A combo box that keeps a parent string from construction; each SetItems call appends three
 * empty-string items.
 */
using System.Windows.Forms;

namespace ValvoVik
{
	/// <summary>
	/// Summary description for ProgramComboBox.
	/// </summary>
	public class ProgramComboBox : ComboBox
	{
		string m_strParent;

		public ProgramComboBox( string strParent)
		{
			m_strParent	= strParent;
		}
		public void SetItems(){
			
			this.Items.AddRange(new object[] {
												 "",
												 "",
												 ""});
		}
	}
}
