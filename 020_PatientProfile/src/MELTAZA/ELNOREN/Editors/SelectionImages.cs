/*
 * Loads two ImageLists from this control's embedded resources in InitializeComponent and exposes
 * them read-only through Images4Programs and Images4Inputs. Both lists are registered with the
 * components container, so disposing the control disposes them as well.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MELTAZA.ELNOREN.Editors
{
	#region class SelectionImages
	/// <summary>
	/// provides a UserControl to host two ImageLists for selection controls
	/// </summary>
    public class SelectionImages : System.Windows.Forms.UserControl
    {
        #region private members

        /// <summary>
        /// Indexes 0 to 19 get key names, and only 18 and 19 get non-empty ones, so lookup by key
        /// works just for those two.
        /// </summary>
        private System.Windows.Forms.ImageList imgListRowSelProgs;
        /// <summary>
        /// Indexes 0 to 15 all get empty key names, so its images are reached by index only.
        /// </summary>
        private System.Windows.Forms.ImageList imgListRowSelInputs;
        private System.ComponentModel.IContainer components;

        #endregion

        #region constructor
		/// <summary>
		/// create a instance of the SelectionImages class
		/// </summary>
		public SelectionImages()
		{
			InitializeComponent();		
		}

		#endregion

        #region public operations

        /// <summary>
        /// if components resource not null dispose it
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not on a finalizer call.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region public properties
        /// <summary>
		/// get the image list of of the programs 
		/// </summary>
		public System.Windows.Forms.ImageList Images4Programs
		{
			//get the image list of of the programs 
			get{ return this.imgListRowSelProgs; }
		}

		/// <summary>
		/// get the image list of of the inputs
		/// </summary>
		public System.Windows.Forms.ImageList Images4Inputs
		{
			//get the image list of of the inputs
			get{ return this.imgListRowSelInputs; }
		}

		#endregion

        #region private member functions

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionImages));
            this.imgListRowSelProgs = new System.Windows.Forms.ImageList(this.components);
            this.imgListRowSelInputs = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imgListRowSelProgs
            // 
            this.imgListRowSelProgs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListRowSelProgs.ImageStream")));
            this.imgListRowSelProgs.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListRowSelProgs.Images.SetKeyName(0, "");
            this.imgListRowSelProgs.Images.SetKeyName(1, "");
            this.imgListRowSelProgs.Images.SetKeyName(2, "");
            this.imgListRowSelProgs.Images.SetKeyName(3, "");
            this.imgListRowSelProgs.Images.SetKeyName(4, "");
            this.imgListRowSelProgs.Images.SetKeyName(5, "");
            this.imgListRowSelProgs.Images.SetKeyName(6, "");
            this.imgListRowSelProgs.Images.SetKeyName(7, "");
            this.imgListRowSelProgs.Images.SetKeyName(8, "");
            this.imgListRowSelProgs.Images.SetKeyName(9, "");
            this.imgListRowSelProgs.Images.SetKeyName(10, "");
            this.imgListRowSelProgs.Images.SetKeyName(11, "");
            this.imgListRowSelProgs.Images.SetKeyName(12, "");
            this.imgListRowSelProgs.Images.SetKeyName(13, "");
            this.imgListRowSelProgs.Images.SetKeyName(14, "");
            this.imgListRowSelProgs.Images.SetKeyName(15, "");
            this.imgListRowSelProgs.Images.SetKeyName(16, "");
            this.imgListRowSelProgs.Images.SetKeyName(17, "");
            this.imgListRowSelProgs.Images.SetKeyName(18, "DynamicArm-CustProg.jpg");
            this.imgListRowSelProgs.Images.SetKeyName(19, "DynamicArm-CustProg-select.jpg");
            // 
            // imgListRowSelInputs
            // 
            this.imgListRowSelInputs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListRowSelInputs.ImageStream")));
            this.imgListRowSelInputs.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListRowSelInputs.Images.SetKeyName(0, "");
            this.imgListRowSelInputs.Images.SetKeyName(1, "");
            this.imgListRowSelInputs.Images.SetKeyName(2, "");
            this.imgListRowSelInputs.Images.SetKeyName(3, "");
            this.imgListRowSelInputs.Images.SetKeyName(4, "");
            this.imgListRowSelInputs.Images.SetKeyName(5, "");
            this.imgListRowSelInputs.Images.SetKeyName(6, "");
            this.imgListRowSelInputs.Images.SetKeyName(7, "");
            this.imgListRowSelInputs.Images.SetKeyName(8, "");
            this.imgListRowSelInputs.Images.SetKeyName(9, "");
            this.imgListRowSelInputs.Images.SetKeyName(10, "");
            this.imgListRowSelInputs.Images.SetKeyName(11, "");
            this.imgListRowSelInputs.Images.SetKeyName(12, "");
            this.imgListRowSelInputs.Images.SetKeyName(13, "");
            this.imgListRowSelInputs.Images.SetKeyName(14, "");
            this.imgListRowSelInputs.Images.SetKeyName(15, "");
            // 
            // SelectionImages
            // 
            this.Name = "SelectionImages";
            this.Size = new System.Drawing.Size(376, 288);
            this.ResumeLayout(false);

        }

        #endregion
    }
	#endregion
}
