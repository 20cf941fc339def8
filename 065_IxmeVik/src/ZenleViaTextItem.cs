/*
 * Displays an item as a centered text label inside the inherited picItem area, hides the base
 * display name, and raises the base item-click event when the label is clicked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace IxmeVik
{
    public class ZenleViaTextItem: ZenleViaItem
    {
        private OBLabel lblTextItem;

        public ZenleViaTextItem()
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            lblTextItem = new OBLabel();
            this.picItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // picItem
            // 
            this.picItem.Controls.Add(this.lblTextItem);
            this.picItem.Name = "picItem";
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Visible = false;
            // 
            // lblTextItem
            // 
            this.lblTextItem.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTextItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTextItem.Location = new System.Drawing.Point(8, 8);
            this.lblTextItem.Name = "lblTextItem";
            this.lblTextItem.Size = new System.Drawing.Size(48, 40);
            this.lblTextItem.TabIndex = 2;
            this.lblTextItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTextItem.Click += new System.EventHandler(this.lblTextItem_Click);
            // 
            // ZenleViaTextItem
            // 
            this.Name = "ZenleViaTextItem";
            this.picItem.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Reads and writes the label's text directly, so no separate field stores it.
        /// </summary>
        public string ItemText
        {
            get
            {
                return this.lblTextItem.Text;
            }
            set
            {
                this.lblTextItem.Text = value;
            }
        }
        /// <summary>
        /// Always false, matching lblDisplayName being hidden.
        /// </summary>
        public override bool ShowName
        {
            get
            {
                return false;
            }
        }
        private void lblTextItem_Click(object sender, EventArgs e)
        {
            this.OnItemClicked(new RowItemClickEventArgs(false));
        }

        protected override void ShowSelected()
        {
            base.ShowSelected();
        }
        protected override void ShowUnselected()
        {
            base.ShowUnselected();
        }
    }
}
