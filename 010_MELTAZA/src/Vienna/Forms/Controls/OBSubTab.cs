using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.Vienna.Forms.Controls
{
    /// <summary>
    /// The editors' tab control: tabs drawn in TabColor (the selected one in SelectedColor) with
    /// TabFontColor, a SelectedIndexChanging event that can keep the current page, and pages that
    /// can be hidden (HideTabPage) and shown again (ShowTabPage) in their place.
    /// </summary>
    public class OBSubTab : TabControl
    {
        private readonly List<TabPage> hiddenPages = new List<TabPage>();
        private Color tabColor = Color.White;
        private Color selectedColor = Color.LightSteelBlue;
        private Color tabFontColor = Color.Black;

        public event CISubTabEventHandler SelectedIndexChanging;

        /// <summary>Raised when the row of tabs is scrolled.</summary>
        public event ScrollEventHandler HScroll;

        public OBSubTab()
        {
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public OBSubTab(IContainer container) : this()
        {
            container.Add(this);
        }

        public int ArrowIndent { get; set; }
        public Color BorderColor { get; set; }
        public Color CustomBackColor { get; set; }
        public Color FocusColor { get; set; }
        public int Radius { get; set; }
        public bool ShowFocus { get; set; }

        public Color TabColor
        {
            get { return tabColor; }
            set { tabColor = value; Invalidate(); }
        }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set { selectedColor = value; Invalidate(); }
        }

        public Color TabFontColor
        {
            get { return tabFontColor; }
            set { tabFontColor = value; Invalidate(); }
        }

        /// <summary>Takes the page out of the tabs; ShowTabPage puts it back.</summary>
        public void HideTabPage(TabPage page)
        {
            if (TabPages.Contains(page))
            {
                TabPages.Remove(page);
                hiddenPages.Add(page);
            }
        }

        public void ShowTabPage(TabPage page)
        {
            if (hiddenPages.Remove(page))
            {
                TabPages.Add(page);
            }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (SelectedIndexChanging != null)
            {
                CISubTabEventArgs args = new CISubTabEventArgs(e.TabPageIndex);
                SelectedIndexChanging(this, args);
                e.Cancel = args.Cancel;
            }
            base.OnSelecting(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle bounds = GetTabRect(e.Index);
            using (Brush back = new SolidBrush(e.Index == SelectedIndex ? selectedColor : tabColor))
            {
                e.Graphics.FillRectangle(back, bounds);
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, bounds, tabFontColor);
            base.OnDrawItem(e);
        }
    }
}
