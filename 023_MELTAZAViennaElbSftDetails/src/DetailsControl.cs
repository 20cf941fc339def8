/*
 * Hosts a details panel: a rich text box filling the control, a small picture box over its
 * top-right corner, and an image list loaded from the resources. SizeChanged keeps the picture
 * pinned to the right edge. The index methods hand out images from the list and advance a cursor
 * held by the caller, which wraps around.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Tools.Properties;

namespace MELTAZA.Vienna.ElbSftDetails
{
	public class DetailsControl : UserControl
	{
        private System.ComponentModel.IContainer components;
        private RichTextBox rtfBox;
        private PictureBox pbxCE;
        private ImageList iml256x164;
		
		public DetailsControl()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

            // Repositioning happens only on resize, so the designer location (393, 16) holds until
            // the first size change.
            this.SizeChanged += new EventHandler(DetailsControl_SizeChanged);
		}

        void DetailsControl_SizeChanged(Object sender, EventArgs e)
        {
            Rectangle r = ClientRectangle;

            pbxCE.Width = 49;
            pbxCE.Height = 36;
            // Keeps the picture 40 px from the right edge; at the designer width of 460 this gives
            // Left = 460 - 49 - 40 = 371.
            pbxCE.Left = r.Width - pbxCE.Width - 40;
            pbxCE.Top = 8;
        }
        //---------------------------------------------------------------------
        public int ImageCnt
        {
            get
            {
                return iml256x164.Images.Count;
            }
        }

        public Image ImageGetByInd(int nInd)
        {
             int nIndEx = nInd;
            // Works on a copy, so the caller's own index is not advanced.
            return ImageGetByIndEx(ref nIndEx); 
        }

        public Image ImageGetByIndEx(ref int nInd)
        {
            Image iRet = null;

            int nCnt = ImageCnt;
            // An index past the end falls back to image 0 instead of throwing.
            if (nInd < ImageCnt)
            {
                iRet = iml256x164.Images[nInd];
            }
            else if (ImageCnt > 0)
            {
                iRet = iml256x164.Images[0];
            }
            else
            {
                return null;//no images at all
            }

            nInd++;
            if (nInd >= ImageCnt)
            {
                // With several images the cursor wraps to 1, not 0: with 3 images, index 2 returns
                // image 2 and leaves the cursor at 1, so image 0 is reached again only by passing
                // 0 or an out-of-range index.
                nInd = nCnt > 1 ? 1: 0;
            }
            return iRet;
        }

        //  ---------------------------------------------------------------------
        public RichTextBox RtfBox
        {
            get
            {
                return this.rtfBox;
            }
        }

        //  ---------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The image list was created with this container, so it is released here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //  ---------------------------------------------------------------------
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DetailsControl));
            rtfBox = new RichTextBox();
            pbxCE = new PictureBox();
            iml256x164 = new ImageList(this.components);
            ((ISupportInitialize)(pbxCE)).BeginInit();
            SuspendLayout();
            //rtfBox
            rtfBox.BorderStyle = BorderStyle.None;
            rtfBox.Dock = DockStyle.Fill;
            rtfBox.Location = new Point(0, 0);
            rtfBox.Name = "rtfBox";
            rtfBox.Size = new Size(460, 145);
            rtfBox.TabIndex = 0;
            rtfBox.Text = "";
            //pbxCE
            pbxCE.Image = Resources.CE_Symbol;
            pbxCE.Location = new Point(393, 16);
            pbxCE.Name = "pbxCE";
            pbxCE.Size = new Size(49, 36);
            pbxCE.TabIndex = 1;
            pbxCE.TabStop = false;
            //iml256x164
            iml256x164.ImageStream = ((ImageListStreamer)(resources.GetObject("iml256x164.ImageStream")));
            iml256x164.TransparentColor = Color.Transparent;
            iml256x164.Images.SetKeyName(0, "EvvoDorifant-256x164-whbkgr.bmp");
            iml256x164.Images.SetKeyName(1, "Gaston-256x164-AndCat.bmp");
            //DetailsControl
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(this.pbxCE);
            Controls.Add(this.rtfBox);
            Name = "DetailsControl";
            Size = new Size(460, 145);
            ((ISupportInitialize)(pbxCE)).EndInit();
            ResumeLayout(false);
        }
        #endregion

	}
}
