using System.ComponentModel;
using System.Windows.Forms;

namespace MELTAZA.Vienna.Forms.Controls
{
    /// <summary>
    /// A page of an OBSubTab; Appearance chooses how its tab is drawn.
    /// </summary>
    public class OBSubTabPage : TabPage
    {
        /// <summary>How a page's tab is drawn: not at all, as a button, or in the tab colours.</summary>
        public enum CustomTabAppearance
        {
            none,
            Button,
            Custom
        }

        private CustomTabAppearance appearance = CustomTabAppearance.Custom;

        public OBSubTabPage()
        {
        }

        public OBSubTabPage(IContainer container)
        {
            container.Add(this);
        }

        public CustomTabAppearance Appearance
        {
            get { return appearance; }
            set { appearance = value; }
        }
    }
}
