using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// Popup form that shows a message tip.
    /// </summary>
    internal class BelvoNor: System.Windows.Forms.Form
    {
        #region Member

        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOACTIVATE = 0x0010;
        private Hashtable objectList;
        private bool fadeIn;
        private Hashtable toolTipControls;
        private bool autoClose;
        private int autoCloseTime;

        #endregion

        #region Designer

        private System.Windows.Forms.Label lblShowText;
        private System.Windows.Forms.Timer timerFade;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Timer timerAutoClose;
        private System.Windows.Forms.Label labelTitel;
        private System.ComponentModel.IContainer components;

        [DllImport("user32.dll")]
        public static extern int SetWindowPos(IntPtr hwnd,			// window handle
            IntPtr hWndInsertAfter,	// placement-order handle
            int x,					// horizontal position
            int y,					// vertical position
            int cx,					// width
            int cy,					// height
            int wFlags);				// window positioning flags

        /// <summary>
        /// Passed as the insert-after handle; -1 places the popup above all non-topmost windows.
        /// </summary>
        IntPtr HWND_TOPMOST = new IntPtr(-1);
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BelvoNor"/> class.
        /// </summary> 
        public BelvoNor()
        {
            InitializeComponent();

            this.objectList = new Hashtable();
            this.fadeIn = true;
            this.toolTipControls = new Hashtable();
            this.autoClose = false;
            this.autoCloseTime = 100;

            // Reading Handle creates the window here. SWP_NOSIZE makes the zero width and height
            // be ignored, and SWP_NOACTIVATE keeps focus on the form in use.
            SetWindowPos(this.Handle, HWND_TOPMOST,
                this.Location.X, this.Location.Y, 0, 0, SWP_NOSIZE | SWP_NOACTIVATE);

        }

        #endregion

        #region Event handler

        /// <summary>
        /// MouseEnter event for the text label
        /// </summary>
        /// <param name="sender">
        /// The event sender
        /// </param>
        /// <param name="e">
        /// Additional event arguments
        /// </param>
        private void lblShowText_MouseEnter(object sender, System.EventArgs e)
        {
            // Moving the pointer onto the text closes the popup at once, as entering the form
            // itself does.
            this.CloseThis();
        }

        /// <summary>
        /// MouseEnter-Eventhandler for the current Form.
        /// </summary>
        /// <param name="sender">
        /// The event sender
        /// </param>
        /// <param name="e">
        /// Additional event arguments
        /// </param>
        private void BelvoNor_MouseEnter(object sender, System.EventArgs e)
        {
            this.CloseThis();
        }

        /// <summary>
        /// Enables form to fadeout on expiration of timer autoClose
        /// </summary>
        /// <param name="sender">
        /// The event sender
        /// </param>
        /// <param name="e">
        /// Additional event arguments.
        /// </param>
        private void timerAutoClose_Tick(object sender, System.EventArgs e)
        {
            // Reuses timerFade with fadeIn cleared, so the next ticks lower the opacity instead of
            // raising it.
            this.fadeIn = false;
            this.timerFade.Enabled = true;
        }

        /// <summary>
        /// Executes the Tick event of the timerFade control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void timerFade_Tick(object sender, System.EventArgs e)
        {
            // timerFade starts enabled with a 10 ms interval and the form at opacity 0, so fading
            // in begins as soon as the form exists.
            this.Fade();
        }

        /// <summary>
        /// Closes the form on click.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void panel1_Click(object sender, System.EventArgs e)
        {
            this.CloseThis();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Sets a value indicating whether [auto close].
        /// </summary>
        /// <value>
        /// <c>true</c> if [auto close]; otherwise, <c>false</c>.</value>
        public bool AutoClose
        {
            set
            {
                this.autoClose = value;
                // Restarts the timer with the stored autoCloseTime. Changing AutoCloseTime
                // afterwards has no effect until AutoClose is set again.
                this.StartAutoClose();
            }
        }

        /// <summary>
        /// Sets the auto close time.
        /// </summary>
        /// <value>
        /// The auto close time.</value>
        public int AutoCloseTime
        {
            set
            {
                this.autoCloseTime = value;
            }
        }

        public MessageBoxIcon WhichIcon
        {
            set
            {
                if (value == MessageBoxIcon.Warning)
                {
                    // Indexes 0 and 1 follow the key order given in InitializeComponent: warning,
                    // then error.
                    this.pictureBox.Image = this.imageList1.Images[0];
                    this.pictureBox.Visible = true;
                }
                else if (value == MessageBoxIcon.Error)
                {
                    this.pictureBox.Image = this.imageList1.Images[1];
                    this.pictureBox.Visible = true;
                }
                else
                {
                    this.pictureBox.Visible = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [title bar visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [title bar visible]; otherwise, <c>false</c>.
        /// </value>
        public bool TitleBarVisible
        {
            get
            {
                return this.labelTitel.Visible;
            }
            set
            {
                // The title label spans y 2 to 17, so with it shown the text starts at 27. Without
                // it the text moves up to 8.
                if (value == true)
                {
                    this.labelTitel.Visible = true;
                    this.lblShowText.Location = new System.Drawing.Point(8, 27);
                }
                else
                {
                    this.labelTitel.Visible = false;
                    this.lblShowText.Location = new System.Drawing.Point(8, 8);

                }
            }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message
        {
            get
            {
                return this.lblShowText.Text;
            }
            set
            {
                this.SetText(value);
            }
        }

        #endregion

        #region Member methods

        public string GetMsgText(object parent)
        {
            string result = string.Empty;

            if ((this.objectList != null) &&
                (this.objectList.Contains(parent) == true))
            {
                // SetMsgText stores values as strings, so ToString returns them unchanged.
                result = this.objectList[parent].ToString();
            }
            return result;
        }

        /// <summary>
        /// Null counts as empty, and an empty value removes the entry, so stored values are never
        /// empty.
        /// </summary>
        public void SetMsgText(object parent, string value)
        {
            if (objectList != null)
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                if (value.Length == 0)
                {
                    if (objectList.Contains(parent) == true)
                    {
                        objectList.Remove(parent);
                    }
                }
                else
                {
                    if (objectList.Contains(parent) == true)
                    {
                        objectList[parent] = value;
                    }
                    else
                    {
                        objectList.Add(parent, value);
                    }
                }
            }
        }
        /// <summary>
        /// Closes the this.
        /// </summary>
        private void CloseThis()
        {
            // Timers are stopped before Close so no Tick runs against a closing form.
            this.timerAutoClose.Enabled = false;
            this.timerFade.Enabled = false;
            this.Close();
        }


        /// <summary>
        /// Shows the window without activating it
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                // Lets Show display the popup without taking focus from the active form.
                return true;
            }
        }

        /// <summary>
        /// Fades this instance.
        /// </summary>
        private void Fade()
        {
            if (fadeIn == true)
            {
                this.FadeIn();
            }
            else
            {
                this.FadeOut();
            }
        }

        /// <summary>
        /// Fades the in.
        /// </summary>
        private void FadeIn()
        {
            // Steps of 0.03 from 0 stop after about 31 ticks, near 0.93.
            if (this.Opacity <= 0.9)
            {
                this.Opacity += 0.03;
            }
            else
            {
                this.timerFade.Enabled = false;
            }
        }

        /// <summary>
        /// Fades the out.
        /// </summary>
        private void FadeOut()
        {
            // Steps of 0.02 from about 0.93 take about 46 ticks before the form closes.
            if (this.Opacity > 0.02)
            {
                this.Opacity -= 0.02;
            }
            else
            {
                this.timerFade.Enabled = false;
                this.CloseThis();
            }
        }

        /// <summary>
        /// Starts the auto close.
        /// </summary>
        private void StartAutoClose()
        {
            this.timerAutoClose.Enabled = false;

            // A zero or negative time never starts the timer, so the popup then stays until the
            // pointer enters it. With the constructor default of 100 ms, setting only AutoClose
            // starts the fade-out after 100 ms.
            if ((this.autoClose == true) && (this.autoCloseTime > 0))
            {
                this.timerAutoClose.Interval = this.autoCloseTime;
                this.timerAutoClose.Enabled = true;
            }
        }

        /// <summary>
        /// Ubergibt die anzuzeigenden Styles an aufrufende Metho
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= 0x00020000; //Fügt den Schatten unter dem Control ein

                return cp;
            }

        }
        /// <summary>
        /// Setzt den Anzeigetext sowie die Groesse des anzuzeigenden Formulars 
        /// </summary>
        /// <param name="txt"></param>
        private void SetText(string txt)
        {
            this.lblShowText.Text = txt;
            // Width leaves the text's left margin on both sides, and height adds 10 below.
            // Example: a 65 x 13 label at (8, 27) gives 81 x 50. The label autosizes, so Width
            // already follows the new text.
            this.Size = new Size(this.lblShowText.Width + (2 * this.lblShowText.Left),
                                 this.lblShowText.Height + this.lblShowText.Top + 10);

        }
        #endregion

        #region Designer Program
        protected override void Dispose(bool disposing)
        {
            // components owns both timers and the image list, so disposing it also stops the
            // timers.
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelvoNor));
            this.lblShowText = new System.Windows.Forms.Label();
            this.timerFade = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.timerAutoClose = new System.Windows.Forms.Timer(this.components);
            this.labelTitel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lblShowText
            // 
            this.lblShowText.AutoSize = true;
            this.lblShowText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblShowText.Location = new System.Drawing.Point(8, 27);
            this.lblShowText.Name = "lblShowText";
            this.lblShowText.Size = new System.Drawing.Size(65, 13);
            this.lblShowText.TabIndex = 1;
            this.lblShowText.Text = "lblShowText";
            this.lblShowText.MouseEnter += new System.EventHandler(this.lblShowText_MouseEnter);
            // 
            // timerFade
            // 
            this.timerFade.Enabled = true;
            this.timerFade.Interval = 10;
            this.timerFade.Tick += new System.EventHandler(this.timerFade_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "warning.gif");
            this.imageList1.Images.SetKeyName(1, "error_icon.gif");
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(138, 46);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(64, 39);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 4;
            this.pictureBox.TabStop = false;
            this.pictureBox.Visible = false;
            // 
            // timerAutoClose
            // 
            this.timerAutoClose.Tick += new System.EventHandler(this.timerAutoClose_Tick);
            // 
            // labelTitel
            // 
            this.labelTitel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitel.BackColor = System.Drawing.Color.Silver;
            this.labelTitel.Location = new System.Drawing.Point(2, 2);
            this.labelTitel.Name = "labelTitel";
            this.labelTitel.Size = new System.Drawing.Size(277, 15);
            this.labelTitel.TabIndex = 5;
            this.labelTitel.Text = "Warning";
            // 
            // BelvoNor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(281, 120);
            this.Controls.Add(this.labelTitel);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.lblShowText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BelvoNor";
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MouseEnter += new System.EventHandler(this.BelvoNor_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
