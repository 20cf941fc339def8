namespace MELTAZA.ELNOREN.Forms
{
    partial class FrmLibraryValueSetViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cmbLibraryValueSets;
        private System.Windows.Forms.DataGridView dgvLibraryValueSet;
        private System.Windows.Forms.Button btnClearList;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.cmbLibraryValueSets = new System.Windows.Forms.ComboBox();
            this.dgvLibraryValueSet = new System.Windows.Forms.DataGridView();
            this.btnClearList = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLibraryValueSet)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbLibraryValueSets
            // 
            this.cmbLibraryValueSets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLibraryValueSets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLibraryValueSets.FormattingEnabled = true;
            this.cmbLibraryValueSets.Location = new System.Drawing.Point(12, 12);
            this.cmbLibraryValueSets.Name = "cmbLibraryValueSets";
            this.cmbLibraryValueSets.Size = new System.Drawing.Size(398, 21);
            this.cmbLibraryValueSets.TabIndex = 0;
            this.cmbLibraryValueSets.SelectedIndexChanged += new System.EventHandler(this.cmbLibraryValueSets_SelectedIndexChanged);
            // 
            // dgvLibraryValueSet
            // 
            this.dgvLibraryValueSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLibraryValueSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLibraryValueSet.Location = new System.Drawing.Point(12, 39);
            this.dgvLibraryValueSet.Name = "dgvLibraryValueSet";
            this.dgvLibraryValueSet.Size = new System.Drawing.Size(398, 346);
            this.dgvLibraryValueSet.TabIndex = 1;
            // 
            // btnClearList
            // 
            this.btnClearList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearList.Location = new System.Drawing.Point(226, 391);
            this.btnClearList.Name = "btnClearList";
            this.btnClearList.Size = new System.Drawing.Size(184, 23);
            this.btnClearList.TabIndex = 2;
            this.btnClearList.Text = "Clear List of Library Value Sets";
            this.btnClearList.UseVisualStyleBackColor = true;
            this.btnClearList.Click += new System.EventHandler(this.btnClearList_Click);
            // 
            // FrmLibraryValueSetViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(422, 425);
            this.Controls.Add(this.btnClearList);
            this.Controls.Add(this.dgvLibraryValueSet);
            this.Controls.Add(this.cmbLibraryValueSets);
            this.Name = "FrmLibraryValueSetViewer";
            this.Text = "FrmLibraryValueSetViewer";
            ((System.ComponentModel.ISupportInitialize)(this.dgvLibraryValueSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
