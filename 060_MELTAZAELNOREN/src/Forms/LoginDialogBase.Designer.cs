using System.Drawing;
namespace MELTAZA.ELNOREN.Forms
{
    partial class LoginDialogBase
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
	        // 
	        // buttonOK
	        // 
            this.buttonOK.Location = new Point(256, 210);
	        // 
	        // buttonCancel
	        // 
            this.buttonCancel.Location = new Point(352, 210);
	        // 
	        // LoginDialog
	        // 
            this.ClientSize = new Size(442, 242);
            this.Name = "LoginDialog";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
