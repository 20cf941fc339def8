/*
 * Shows the connection state as an image that animates while connecting, with a tooltip chosen for
 * each state. The Value setter either stops the timer on a fixed image for connected or
 * disconnected states, or starts the timer. Timer ticks cycle through every image except the last.
 * Images and ToolTipTexts let the host replace the designer's three images and the per-state
 * texts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.Vienna.OBComLib;
using Timer = System.Windows.Forms.Timer;

namespace MELTAZA.Vienna.OBComLib
{
	public class StdConAnimation : UserControl
	{
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Timer timerAnimation;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Index of the next frame to show; it is not reset when the timer stops, so the animation
		/// resumes where it left off.
		/// </summary>
		protected int step = 1;
		private System.Windows.Forms.PictureBox pbConImage;
		/// <summary>
		/// Images with fewer paths are ignored, which keeps at least two animation frames plus the
		/// connected image.
		/// </summary>
		protected const int MIN_IMAGE_CNT = 3;

		// Container:
		private System.Collections.Generic.List<Image> myImageList;
		private MyToolTip toolTip;
		/// <summary>
		/// Keeps the device-lost tooltip from being replaced by the generic text; only a Connected
		/// state clears it.
		/// </summary>
		private bool ttDeviceLost;
		private string[] toolTipTexts;

		public StdConAnimation()
		{
			InitializeComponent();

			// Container instanziieren
			myImageList = new System.Collections.Generic.List<Image>();

			foreach (Image tempImg in imageList.Images)
			{
				myImageList.Add(tempImg);
			}     

			// erster Image als Startbild
			pbConImage.Image = myImageList[0];
			toolTip = new MyToolTip();
		}

		// Properties
		public virtual ConnectionState Value
		{
			set
			{
				if(value == ConnectionState.Connected)
				{
					// The last image is reserved for Connected; the tick handler never shows it.
					timerAnimation.Stop();
					// Dirty fix for last animation image
					if (myImageList.Count > 0)
						pbConImage.Image = myImageList[myImageList.Count-1];
					SetToolTipText(ConnectionState.Connected);
				}
				else if(value == ConnectionState.Disconnected || value == ConnectionState.Suspended)
				{
					timerAnimation.Stop();
					// Dirty fix for first animation image
					if (myImageList.Count > 0)
						pbConImage.Image = myImageList[0];
					SetToolTipText(ConnectionState.Disconnected);
				}
				else
				{
					// Calling the tick handler first shows the next frame at once instead of after
					// the first interval.
					timerAnimation_Tick(this, new EventArgs());
					timerAnimation.Start();
					SetToolTipText(value);
				}
			}
		}

		protected virtual void timerAnimation_Tick(object sender, EventArgs e)
		{
			if(myImageList.Count > step)
				pbConImage.Image = myImageList[step];    

			step++;

			// Wraps before the last image: with three images the ticks show image 1, then 0, then
			// 1 again.
			if (step > myImageList.Count-2) 
				step = 0;
		}

		public int Interval
		{
			get { return timerAnimation.Interval; } 
			set { timerAnimation.Interval = value; }
		}

		public string[] Images
		{
			set
			{
				// All files are loaded before myImageList is touched, so a file that fails to load
				// throws and leaves the old images in place. The displayed image changes only on
				// the next tick or state change.
				if(value.Length < MIN_IMAGE_CNT) return;
				int n = 0;
				Image[] images = new Image[value.Length];
				for(int i = 0; i < value.Length; i++)
				{
					images[i] = Image.FromFile(value[i]);
					n++;
				}
				if(n == value.Length)
				{
					myImageList.Clear();
					for(int i = 0; i < value.Length; i++)
					{
						myImageList.Add(images[i]);
					}
				}
			}
		}

		public string[] ToolTipTexts
		{
			get { return toolTipTexts; }
			set 
			{ 
				// Setting the texts shows the disconnected text straight away.
				this.toolTipTexts = value;
				SetToolTipText(ConnectionState.Disconnected);
			} 
		}

		private void SetToolTipText(ConnectionState cs)
		{
			// Text slots are 0 for disconnected, 1 for other states, 2 for connected and 3 for
			// device lost; device lost falls back to slot 1, and any other missing slot leaves the
			// current tooltip.
			if (toolTipTexts == null || toolTipTexts.Length == 0) 
				return;
			switch(cs)
			{
				case ConnectionState.Connected:
					ttDeviceLost = false;
					if (toolTipTexts.Length > 2)
						toolTip.SetToolTip(this.pbConImage, toolTipTexts[2]);
					break;
				case ConnectionState.Disconnected:
					if (toolTipTexts.Length > 0)
						toolTip.SetToolTip(this.pbConImage, toolTipTexts[0]);
					break;
				case ConnectionState.DeviceLost:
					if (toolTipTexts.Length > 3)
					{
						toolTip.SetToolTip(this.pbConImage, toolTipTexts[3]);
						this.ttDeviceLost = true;
					}
					else if (toolTipTexts.Length > 1)
					{
						toolTip.SetToolTip(this.pbConImage, toolTipTexts[1]);
					}
					break;
				default:
					if (!ttDeviceLost)
						if (toolTipTexts.Length > 1)
							toolTip.SetToolTip(this.pbConImage, toolTipTexts[1]);
					break;
			}
		}

		#region Vom Designer generiert

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The tooltip is released even when disposing is false.
			if (toolTip != null)
			{
				toolTipTexts = null;
				toolTip.UnregisterAll();
				toolTip.Dispose(); 
				toolTip = null;  
			}
			base.Dispose( disposing );

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StdConAnimation));
			this.pbConImage = new System.Windows.Forms.PictureBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.timerAnimation = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pbConImage)).BeginInit();
			this.SuspendLayout();
			// 
			// pbConImage
			// 
			this.pbConImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbConImage.Location = new System.Drawing.Point(0, 0);
			this.pbConImage.Name = "pbConImage";
			this.pbConImage.Size = new System.Drawing.Size(70, 20);
			this.pbConImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbConImage.TabIndex = 0;
			this.pbConImage.TabStop = false;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "ImgConnection1.gif");
			this.imageList.Images.SetKeyName(1, "ImgConnection2.gif");
			this.imageList.Images.SetKeyName(2, "ImgConnection3.gif");
			// 
			// timerAnimation
			// 
			this.timerAnimation.Interval = 200;
			this.timerAnimation.Tick += new System.EventHandler(this.timerAnimation_Tick);
			// 
			// StdConAnimation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pbConImage);
			this.Name = "ConnectionState";
			this.Size = new System.Drawing.Size(70, 20);
			((System.ComponentModel.ISupportInitialize)(this.pbConImage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
