/*
 * Attaches a hover tip to any control. SetCalreNix stores a message per control and hooks its
 * MouseHover and MouseMove events. On hover, if no tip is open, rb_MouseHover builds a BelvoNor
 * popup that closes itself after five seconds, places it just inside the control's lower-left
 * corner in screen coordinates, and shows it owned by the enclosing form. The msgForm field holds
 * the open popup and is cleared when that popup closes, so a new tip opens only after the previous
 * one has gone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;


namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// Extender that shows a message tip for controls on mouse hover.
    /// </summary>
    [System.ComponentModel.ProvideProperty("CalreNix", typeof(Control))]
    public class CalreNix : System.ComponentModel.Component, System.ComponentModel.IExtenderProvider
    {
        /// <summary>
        /// The currently open popup; null or disposed means the next hover may open a new one.
        /// </summary>
        private BelvoNor msgForm = null;
        private Point mouseLocation;
        /// <summary>
        /// Maps each extended control to its message; it stays null until the first non-empty
        /// message is set.
        /// </summary>
        private Hashtable myControls;
        private bool showTitleBar = false;

        public CalreNix()
            : base()
        {
            // this constructor is required so the control can
            // be listed in the Toolbox.
        }


        public CalreNix(System.ComponentModel.IContainer container)
            : base()
        {
            // this constructor is required so the control can
            // be listed in the Toolbox.
            container.Add(this);
        }

        /*  
         * The CanExtend method to indicate whether your component can 
         * provide a custom property to the objects on a form. 
         */
        public bool CanExtend(Object extendee)
        {
            // Panel and Form both derive from Control, so this first test already accepts them;
            // anything that is not a Control returns false.
            if (extendee is Control)
                return true;
            else if (extendee is Panel)
                return true;
            else if (extendee is Form)
                return true;

            return false;
        }


        [System.ComponentModel.ExtenderProvidedProperty()]
        public string GetCalreNix(Control control)
        {
            string msg = string.Empty;

            if ((myControls != null) &&
                (myControls.Contains(control) == true))
            {
                object o = myControls[control];

                // A non-string entry yields the empty string.
                if (o is string)
                {
                    msg = (string)o;
                }
            }

            return msg;
        }


        [System.ComponentModel.ExtenderProvidedProperty()]
        public void SetCalreNix(Control control, string msg)
        {
            if (control != null)
            {
                // A null or empty message removes the control's entry; its handlers stay attached,
                // but rb_MouseHover then finds no entry and shows nothing.
                if (string.IsNullOrEmpty(msg) == false)
                {
                    if (myControls == null)
                    {
                        myControls = new Hashtable();
                    }

                    if (myControls.Contains(control) == true)
                    {
                        myControls[control] = msg;
                    }
                    else
                    {
                        myControls.Add(control, msg);
                    }

                    // Each non-empty set adds another subscription, so repeated sets fire
                    // rb_MouseHover more than once per hover; the msgForm check there keeps this
                    // from opening a second popup.
                    control.MouseHover += this.rb_MouseHover;
                    control.MouseMove += this.rb_MouseMove;
                }
                else
                {
                    if ((myControls != null) &&
                        (myControls.Contains(control) == true))
                    {
                        myControls.Remove(control);
                    }
                }
            }
        }


        private void rb_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mouseLocation = e.Location;
        }


        private void rb_MouseHover(object sender, System.EventArgs e)
        {
            // A new tip is built only when none is open.
            if ((msgForm == null) ||
                (msgForm.IsDisposed == true))
            {
                Control ctrl = (Control)sender;

                if (myControls.Contains(ctrl) == true)
                {
                    string msg = this.GetCalreNix(ctrl);

                    if (msg.Length > 0)
                    {
                        msgForm = new BelvoNor();
                        msgForm.FormClosed += new FormClosedEventHandler(msgForm_FormClosed);

                        // AutoCloseTime must come before AutoClose, because the AutoClose setter
                        // starts the timer with the interval stored at that moment; reversed, the
                        // popup's default interval of 100 ms would be used.
                        msgForm.AutoCloseTime = 5000;
                        msgForm.AutoClose = true;
                        msgForm.TitleBarVisible = this.ShowTitleBar;
                        msgForm.Message = msg;
                        msgForm.Location = DrawingLocation(ctrl);

                        Form parent = FindParentForm(ctrl);

                        msgForm.Show(parent);
                    }
                }
            }
        }

        private void msgForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the reference lets the next hover open a fresh tip.
            msgForm = null;
        }

        /// <summary>
        /// Calculation of the drawing location
        /// </summary>
        /// <param name="control">
        /// The underlying control object
        /// </param>
        /// <returns>
        /// The point of drawing
        /// </returns>
        private Point DrawingLocation(Control control)
        {
            Point pt = new Point();

            pt = control.PointToScreen(new Point(0, 0));
            // Example: a control whose top-left corner is at screen point (100, 200) and whose
            // height is 23 gives (105, 218), overlapping its bottom 5 pixels.
            pt.Y += (control.Height - 5);
            pt.X += 5;

            return pt;
        }

        /// <summary>
        /// Determines the topmost form 
        /// </summary>
        /// <param name="control">
        /// The underlying control object
        /// </param>
        /// <returns>
        /// The form object for the topmost control
        /// </returns>
        private Form FindParentForm(Control control)
        {
            // Walks up the Parent chain until it reaches a Form; a control that sits in no form
            // gives null.
            if (control is Form)
            {
                return (Form)control;
            }
            else if (control.Parent != null)
            {
                return FindParentForm(control.Parent);
            }

            return null;
        }


        /// <summary>
        /// Read on each hover, so a change takes effect with the next tip opened.
        /// </summary>
        public bool ShowTitleBar
        {
            get
            {
                return this.showTitleBar;
            }
            set
            {
                this.showTitleBar = value;
            }
        }
    }
}
