/*
 * A panel that paints one image, or a grey copy of it when Greyed is set, and draws named status
 * icons over it, grouped into nine alignment slots. Setting Image, Greyed or SizeMode invalidates
 * the control, and OnPaint then draws the picture first and the icons second, so icons sit on top.
 * Icons live in one ArrayList, and adding an icon first removes any icon with the same name. Name
 * lookups and removal lock on the control itself. The grey copy is built lazily the first time a
 * greyed paint follows an image change.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IxmeVik
{
    public class OBPictureBox : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Icons are drawn in list order, and that order decides how icons sharing an alignment
        /// slot are stacked.
        /// </summary>
        private ArrayList statusIcons;
        /// <summary>
        /// Each of the nine indents is a running offset for one ContentAlignment slot, advanced by
        /// the width or height of every icon drawn there during the current paint.
        /// </summary>
        private int topLeftIndent;
        private int topCentreIndent;
        private int topRightIndent;
        private int middleLeftIndent;
        private int middleCentreIndent;
        private int middleRightIndent;
        private int bottomLeftIndent;
        private int bottomCentreIndent;
        private int bottomRightIndent;
        private bool greyed;
        private Image image;
        /// <summary>
        /// Cached grey copy of image, created here and disposed with the control.
        /// </summary>
        private Image greyedImage;
        /// <summary>
        /// Set when Image receives a different reference, telling GreyedImage to rebuild its cached
        /// copy.
        /// </summary>
        private bool imageChanged;
        private PictureBoxSizeMode sizeMode;
        private System.ComponentModel.Container components;

        public OBPictureBox()
        {
            InitializeComponent();

            statusIcons = new ArrayList();
            greyed = false;
        }

        protected override void Dispose( bool disposing )
        {
            // Only the container and the grey copy created here are disposed; the caller's image
            // is not, and the finally block makes base disposal run even if those calls throw.
            if( disposing )
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    if (greyedImage != null)
                    {
                        greyedImage.Dispose();
                    }
                }
                finally
                {
                    base.Dispose( disposing );
                }
            }
        }

        /// <summary>
        /// Replacing the list swaps in the collection that painting and every name lookup use.
        /// </summary>
        public ArrayList StatusIcons
        {
            get { return statusIcons; }
            set { statusIcons = value; }
        }

        /// <summary>
        /// Add a status icon to the pictureBox, replacing any existing icon with the same name.
        /// </summary>
        /// <param name="icon"> The status icon to display.</param>
        /// <returns> The added icon.</returns>
        public StatusIcon AddStatusIcon(StatusIcon icon)
        {
            // Removing a same-named icon first keeps names unique, which the first-match lookups
            // rely on; the new icon is appended, so it is drawn last in its slot.
            if (StatusIconExists(icon.Name))
            {
                RemoveStatusIcon(icon.Name);
            }

            statusIcons.Add(icon);

            this.Invalidate();

            return icon;
        }

        public void RemoveStatusIcon(string iconName)
        {
            // The ArrayList enumerator gives no index, so cnt tracks the position of the current
            // element for RemoveAt.
            int cnt = 0;

            try
            {
                Monitor.Enter(this);

                foreach (StatusIcon icon in StatusIcons)
                {
                    if (icon.Name == iconName)
                    {
                        // Breaking right after RemoveAt matters, because continuing the foreach
                        // over a modified ArrayList makes the enumerator throw.
                        StatusIcons.RemoveAt(cnt);
                        break;
                    }

                    cnt++;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Find the status icon using its name.
        /// </summary>
        /// <param name="iconName"> The name to search for.</param>
        /// <returns> The icon with the given name.</returns>
        private StatusIcon GetStatusIcon(string iconName)
        {
            // Stays null when no icon has the name, including on an empty list.
            StatusIcon toReturn = null;

            try
            {
                Monitor.Enter(this);

                foreach (StatusIcon icon in StatusIcons)
                {
                    // Indent name should be unique.
                    if (icon.Name == iconName)
                    {
                        toReturn = icon;
                        break;
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }

            return toReturn;
        }

        private bool StatusIconExists(string iconName)
        {
            // False for an empty list or no match.
            bool toReturn = false;

            try
            {
                Monitor.Enter(this);

                foreach (StatusIcon icon in StatusIcons)
                {
                    // Indent name should be unique.
                    if (icon.Name == iconName)
                    {
                        toReturn = true;
                        break;
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }

            return toReturn;
        }

        public StatusIcon AddStatusIcon(string iconName, Image statusImage, ContentAlignment statusImageAlign)
        {
            // Wraps the arguments in a new StatusIcon and goes through the replacing overload, so
            // a same-named icon is dropped.
            StatusIcon toReturn = new StatusIcon(iconName, statusImage, statusImageAlign);

            AddStatusIcon(toReturn);

            return toReturn;
        }

        public void RemoveStatusIcon(StatusIcon icon)
        {
            // Removal goes by name, so the first icon carrying icon's name is removed, whether or
            // not it is this same object.
            RemoveStatusIcon(icon.Name);
        }

        // Show the status icons.
        private void ShowStatus(Graphics g)
        {
            // Indexes the position of each status image in the controls item array.

            topLeftIndent = 0;
            // Offsets are zeroed on every paint so each pass starts at the panel edges; otherwise
            // they would keep growing across repaints.
            topCentreIndent = 0;
            topRightIndent = 0;
            middleLeftIndent = 0;
            middleCentreIndent = 0;
            middleRightIndent = 0;
            bottomLeftIndent = 0;
            bottomCentreIndent = 0;
            bottomRightIndent = 0;

            foreach (StatusIcon icon in statusIcons)
            {
                ShowStatusIcon(icon, g);
            }
        }

        private void ShowStatusIcon(StatusIcon icon, Graphics g)
        {
            // Icons without an image are skipped and take no space in their slot.
            if (icon.StatusImage != null)
            {
                switch (icon.IconAlign)
                {
                    // Left slots grow rightward: with two 16-pixel-wide icons, the first is drawn
                    // at x=0 and the second at x=16.
                    case ContentAlignment.TopLeft:
                        g.DrawImageUnscaled(icon.StatusImage, topLeftIndent, 0);
                        topLeftIndent += icon.StatusImage.Width;
                        break;
                    // Centre slots on the top and bottom stack vertically rather than side by
                    // side.
                    case ContentAlignment.TopCenter:
                        g.DrawImageUnscaled(icon.StatusImage, (Width - icon.StatusImage.Width) / 2, topCentreIndent);
                        topCentreIndent += icon.StatusImage.Height;
                        break;
                    // Right slots grow leftward: with Width 100 and 16-pixel icons, the x
                    // positions are 84, then 68.
                    case ContentAlignment.TopRight:
                        g.DrawImageUnscaled(icon.StatusImage, Width - topRightIndent - icon.StatusImage.Width, 0);
                        topRightIndent += icon.StatusImage.Width;
                        break;
                    case ContentAlignment.MiddleLeft:
                        g.DrawImageUnscaled(icon.StatusImage, middleLeftIndent, (Height - icon.StatusImage.Height) / 2);
                        middleLeftIndent += icon.StatusImage.Width;
                        break;
                    case ContentAlignment.MiddleCenter:
                        // The first centred icon is placed dead centre, and the offset becomes
                        // half its height so the next icon starts at its bottom edge. Example:
                        // Height 100 and a first icon 20 high give y=40 and offset 10, so a second
                        // icon is drawn at y=60.
                        if (middleCentreIndent == 0)
                        {
                            g.DrawImageUnscaled(icon.StatusImage, (Width - icon.StatusImage.Width) / 2, (Height - icon.StatusImage.Height) / 2);
                            middleCentreIndent += icon.StatusImage.Height / 2;
                        }
                        else
                        {
                            g.DrawImageUnscaled(icon.StatusImage, (Width - icon.StatusImage.Width) / 2, Height / 2 + middleCentreIndent);
                            middleCentreIndent += icon.StatusImage.Height;
                        }
                        break;
                    case ContentAlignment.MiddleRight:
                        g.DrawImageUnscaled(icon.StatusImage, Width - middleRightIndent - icon.StatusImage.Width, (Height - icon.StatusImage.Height) / 2);
                        middleRightIndent += icon.StatusImage.Width;
                        break;
                    case ContentAlignment.BottomLeft:
                        g.DrawImage(icon.StatusImage, bottomLeftIndent, Height - icon.StatusImage.Height);
                        bottomLeftIndent += icon.StatusImage.Width;
                        break;
                    // Bottom-centre icons stack upward from the bottom edge.
                    case ContentAlignment.BottomCenter:
                        g.DrawImageUnscaled(icon.StatusImage, (Width - icon.StatusImage.Width) / 2, Height - bottomCentreIndent - icon.StatusImage.Height);
                        bottomCentreIndent += icon.StatusImage.Height;
                        break;
                    case ContentAlignment.BottomRight:
                        g.DrawImageUnscaled(icon.StatusImage, Width - bottomRightIndent - icon.StatusImage.Width, Height - icon.StatusImage.Height);
                        bottomRightIndent += icon.StatusImage.Width;
                        break;
                    // Any alignment value outside the nine named cases draws nothing.
                    default:
                        break;
                }
            }
        }

        private void DrawPicture(Graphics g)
        {
            // With no image the picture is skipped, but status icons are still painted by OnPaint.
            if (image != null)
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                Image imageToDraw;

                if (Greyed)
                {
                    imageToDraw = GreyedImage;
                }
                else
                {
                    imageToDraw = Image;
                }

                // Normal and CenterImage both draw at original size from the top-left corner;
                // every other mode stretches the picture to the client rectangle.
                if (sizeMode == PictureBoxSizeMode.CenterImage || sizeMode == PictureBoxSizeMode.Normal)
                {
                    g.DrawImageUnscaled(imageToDraw, 0, 0);
                }
                else
                {
                    g.DrawImage(imageToDraw, this.ClientRectangle);
                }
            }
        }

        #region Greyed Image

        public System.Drawing.Image Image
        {
            get { return image; }
            set
            {
                // This is a reference comparison, so assigning the same Image object again does
                // not force the grey copy to be rebuilt.
                if (image != value)
                {
                    imageChanged = true;
                }

                image = value;

                // The control repaints even when the same image is assigned again.
                this.Invalidate();
            }
        }

        protected Image GreyedImage
        {
            get {
                if (imageChanged)
                {
                    // The grey copy is only built when DrawPicture needs it while greyed; the cast
                    // requires image to be a Bitmap and throws InvalidCastException otherwise.
                    greyedImage = GraphicUtilities.GreyIndexedImage((Bitmap)image);
                    imageChanged = false;
                    return greyedImage;
                }
                else
                {
                    return greyedImage;
                }
            }
        }
        #endregion

        public PictureBoxSizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                sizeMode = value;
                // Each assignment triggers a repaint, even one that leaves the mode unchanged.
                this.Invalidate();
            }
        }

        public bool Greyed
        {
            get { return greyed; }
            set
            {
                greyed = value;
                // Toggling only switches which image DrawPicture uses; the grey copy is built on
                // the next paint if it is stale.
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The picture is drawn before the icons so the icons overlay it.
            base.OnPaint(e);
            DrawPicture(e.Graphics);
            ShowStatus(e.Graphics);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
