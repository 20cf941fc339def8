using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Applications
{
    public partial class BackupDialog 
    {
		#region Visual Designer        
		protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        private void InitializeComponent()
        {
            this.obDataBaseBackup1 = new MELTAZA.ELNOREN.Forms.Controls.OBDataBaseBackup();
            this.SuspendLayout();
            // 
            // obDataBaseBackup1
            // 
            this.obDataBaseBackup1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.obDataBaseBackup1.AppSettings = null;
            this.obDataBaseBackup1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.obDataBaseBackup1.ConnectionParameters = null;
            this.obDataBaseBackup1.DBMS = MELTAZA.ELNOREN.Applications.DbmsSys.SqlServer;
            this.obDataBaseBackup1.Font = new System.Drawing.Font("Arial", 9F);
            this.obDataBaseBackup1.Location = new System.Drawing.Point(8, 4);
            this.obDataBaseBackup1.Name = "obDataBaseBackup1";
            this.obDataBaseBackup1.Size = new System.Drawing.Size(593, 219);
            this.obDataBaseBackup1.TabIndex = 0;
            // 
            // BackupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(613, 227);
            this.Controls.Add(this.obDataBaseBackup1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "BackupDialog";
            this.ResumeLayout(false);
        }
		#endregion
    }
}
