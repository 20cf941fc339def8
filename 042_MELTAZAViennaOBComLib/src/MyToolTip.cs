using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Derived from tool tip; used to get around a problem in the .Net framework where
    /// tool tips will fail to appear if the window that they are created in loses focus
    /// and another window gains focus (this means that multiple modal dialogs cannot
    /// share a tool tip).
    /// On the click event of the control we re-register the tool tip and 
    /// before we destruct the dialog we remove the additional event handler
    /// </summary>
    public class MyToolTip : ToolTip
    {
        private List<Control> associatedControls;

        public MyToolTip()
            : base()
        {
            associatedControls = new List<Control>();
            // this property is used to have the tool tips show (which might not happen
            // if another window gets focus
            ShowAlways = true;
        }

        /// <summary>
        /// Hides the base SetToolTip rather than overriding it, so callers holding a plain ToolTip
        /// reference skip the control bookkeeping below.
        /// </summary>
        public void SetToolTip(Control control, string text)
        {
            base.SetToolTip(control, text);

            // Handlers are attached only once per control; calling again just updates the text
            // through the base call above.
            if (!associatedControls.Contains(control))
            {
                associatedControls.Add(control);
                control.Click += new EventHandler(control_Click);
                control.MouseLeave += new EventHandler(control_MouseLeave);
            }
        }

        /// <summary>
        /// Call before the dialog is destroyed so the controls no longer hold handlers into this
        /// tool tip. Disposed controls are skipped, but the list is still cleared.
        /// </summary>
        public void UnregisterAll()
        {
            foreach (Control c in associatedControls)
            {
                if (!c.IsDisposed)
                {
                    c.Click -= control_Click;
                    c.MouseLeave -= control_MouseLeave;
                }
            }
            associatedControls.Clear();
        }

        private void control_MouseLeave(object sender, EventArgs e)
        {
            Control c = sender as Control;

            if (c != null)
            {
                String text = GetToolTip(c);
                // Only hides when the control actually has tool tip text; an empty string means
                // nothing is shown.
                if (text.Length > 0)
                    Hide(c);
            }

        }

        /// <summary>
        /// this callback makes sure that the tool tip that we want to be shown will be shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_Click(object sender, EventArgs e)
        {
            Control c = sender as Control;

            if (c != null)
            {
                // Re-registering the same text makes the tip show again after focus has moved to
                // another window.
                base.SetToolTip(c, GetToolTip(c));
            }
        }

      
    }
}
