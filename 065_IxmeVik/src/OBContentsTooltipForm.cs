/*
 * Shows a tooltip form that lists the named items of an OBContentsTooltip. As the pointer moves
 * over that list, it shows the hovered item's description and notes below it, together with any
 * tooltip-wide warning. The constructor lays out the designer controls, and then ShowContents
 * fills the list and marks the tooltip's default selection. Hovering selects a row, and the
 * selection handler takes the TooltipContentItem back out of the row's Tag. ShowItemText then
 * resizes and fills the description, notes and warning boxes for that item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxmeVik
{
    /// <summary>
    /// Summary description for OBContentsTooltipForm.
    /// </summary>
    public class OBContentsTooltipForm : IxmeVik.OBTooltipForm
    {
        /// <summary>
        /// Single-column list of item names; each row's Tag holds its TooltipContentItem.
        /// </summary>
        private System.Windows.Forms.ListView lvContents;
        private System.Windows.Forms.ColumnHeader colName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        public OBContentsTooltipForm(OBContentsTooltip tooltip)
                : base(tooltip)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // ShowContents has to run after InitializeComponent, because it positions and fills
            // lvContents, which that method creates.
            ShowContents();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose (disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvContents = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // rtbDescription
            // 
            this.rtbDescription.Location = new System.Drawing.Point(8, 104);
            this.rtbDescription.Name = "rtbDescription";
            this.rtbDescription.Size = new System.Drawing.Size(464, 104);
            // 
            // picThumbnail
            // 
            this.picThumbnail.Location = new System.Drawing.Point(312, 8);
            this.picThumbnail.Name = "picThumbnail";
            // 
            // lblHeader
            // 
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(460, 32);
            // 
            // lblNoteHeader
            // 
            this.lblNoteHeader.Location = new System.Drawing.Point(8, 216);
            this.lblNoteHeader.Name = "lblNoteHeader";
            this.lblNoteHeader.Size = new System.Drawing.Size(464, 16);
            // 
            // rtbNotes
            // 
            this.rtbNotes.Location = new System.Drawing.Point(8, 232);
            this.rtbNotes.Name = "rtbNotes";
            this.rtbNotes.Size = new System.Drawing.Size(464, 40);
            // 
            // txtWarning
            // 
            this.txtWarning.Location = new System.Drawing.Point(8, 272);
            this.txtWarning.Name = "txtWarning";
            this.txtWarning.ReadOnly = true;
            this.txtWarning.Size = new System.Drawing.Size(464, 32);
            // 
            // lvContents
            // 
            this.lvContents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left)));
            this.lvContents.BackColor = System.Drawing.SystemColors.Info;
            this.lvContents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvContents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                          this.colName});
            this.lvContents.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.lvContents.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lvContents.FullRowSelect = true;
            this.lvContents.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvContents.HideSelection = false;
            this.lvContents.Location = new System.Drawing.Point(8, 40);
            this.lvContents.MultiSelect = false;
            this.lvContents.Name = "lvContents";
            this.lvContents.Size = new System.Drawing.Size(464, 56);
            this.lvContents.TabIndex = 5;
            this.lvContents.View = System.Windows.Forms.View.Details;
            this.lvContents.MouseEnter += new System.EventHandler(this.control_MouseEnter);
            this.lvContents.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvContents_MouseMove);
            this.lvContents.MouseLeave += new System.EventHandler(this.control_MouseLeave);
            this.lvContents.SelectedIndexChanged += new System.EventHandler(this.lvContents_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "";
            // 
            // OBContentsTooltipForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(478, 310);
            this.Controls.Add(this.lvContents);
            this.Name = "OBContentsTooltipForm";
            this.Controls.SetChildIndex(this.txtWarning, 0);
            this.Controls.SetChildIndex(this.lvContents, 0);
            this.Controls.SetChildIndex(this.rtbDescription, 0);
            this.Controls.SetChildIndex(this.lblHeader, 0);
            this.Controls.SetChildIndex(this.picThumbnail, 0);
            this.Controls.SetChildIndex(this.lblNoteHeader, 0);
            this.Controls.SetChildIndex(this.rtbNotes, 0);
            this.ResumeLayout(false);
        }
        
        #endregion


        /// <summary>
        /// Places the list just below the header label, or at the header's own top when there is no
        /// header text, and always stretches it down to the description box. With the designer
        /// values the list ends at 104, so a header at top T and 32 high gives a list from T+32 to
        /// 104.
        /// </summary>
        private void ShowContents()
        {
            if ((TooltipInfo.Header == null) || (TooltipInfo.Header == ""))
            {
                lvContents.Top = lblHeader.Top;
                lvContents.Height = rtbDescription.Top - lvContents.Top;
                lblHeader.Visible = false;
            }
            else
            {
                lvContents.Top = lblHeader.Top + lblHeader.Height;
                lvContents.Height = rtbDescription.Top - lvContents.Top;
                lblHeader.Visible = true;
            }
            
            lvContents.Items.Clear();
            // The header row is hidden, so the single column is made as wide as the client area
            // and the names fill the whole row.
            lvContents.Columns[0].Width = lvContents.ClientSize.Width;

            foreach (TooltipContentItem item in TooltipInfo.Contents)
            {
                ListViewItem lvItem = lvContents.Items.Add(item.Name);
                lvItem.Tag = item;
                // This is a reference comparison, so only the exact object named as
                // DefaultSelection starts out selected.
                if (TooltipInfo.DefaultSelection == item)
                {
                    lvItem.Selected = true;
                }
            }
        }

        /// <summary>
        /// Hides the base property with the narrower type; the getter casts whatever the base
        /// holds, so anything other than an OBContentsTooltip there throws InvalidCastException.
        /// </summary>
        protected new OBContentsTooltip TooltipInfo
        {
            get
            {
                return (OBContentsTooltip)base.TooltipInfo;
            }
            set
            {
                base.TooltipInfo = value;
            }
        }

        /// <summary>
        /// Passes mouse entry over the child list on to the form's own OnMouseEnter, so form-level
        /// mouse handling still sees it.
        /// </summary>
        private void control_MouseEnter(object sender, System.EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void control_MouseLeave(object sender, System.EventArgs e)
        {
            OnMouseLeave(e);
        }

        /// <summary>
        /// Hovering selects the row under the pointer, which with MultiSelect off replaces the
        /// previous selection and raises SelectedIndexChanged. Empty space under the rows returns
        /// null and keeps the current selection.
        /// </summary>
        private void lvContents_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListViewItem item = lvContents.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                item.Selected = true;
            }
        }

        private void lvContents_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The event can fire while nothing is selected, so an item is shown only for a single
            // row that carries a Tag.
            if ((lvContents.SelectedItems.Count == 1)
                    && (lvContents.SelectedItems[0].Tag != null))
            {
                TooltipContentItem item = (TooltipContentItem)
                        lvContents.SelectedItems[0].Tag;
                ShowItemText(item);
            }
        }


        /// <summary>
        /// Chooses one of three layouts depending on which of Note and Description are empty, then
        /// loads both texts. The warning strip depends only on the tooltip, not on the item.
        /// </summary>
        private void ShowItemText(TooltipContentItem item)
        {
            // Warning always appears, if present
            if ((TooltipInfo.WarningText != null) && (TooltipInfo.WarningText != ""))
            {
                txtWarning.Text = TooltipInfo.WarningText;
                txtWarning.Visible = true;
            }
            else
            {
                txtWarning.Text = "";
                txtWarning.Visible = false;
            }

            // If we have no notes for this item
            if ((item.Note == null) || (item.Note == ""))
            {
                rtbDescription.Visible = true;
                rtbNotes.Visible = false;
                if (txtWarning.Text != "")
                {
                    rtbDescription.Height = txtWarning.Top - rtbDescription.Top - 12;
                }
                else
                {
                    rtbDescription.Height = this.Height - rtbDescription.Top - 12;
                }
                lblNoteHeader.Visible = false;
            }
            else if ((item.Description == null) || (item.Description == ""))
            // If we have notes but no description
            {
                // With notes but no description, the description keeps a fixed 40-pixel strip and
                // the notes start at 144, leaving 272 - 144 - 12 = 116 pixels when a warning
                // shows.
                rtbDescription.Visible = true;
                rtbNotes.Visible = true;
                rtbDescription.Height = 40;
                rtbNotes.Top = rtbDescription.Top + rtbDescription.Height;
                if (txtWarning.Text != "")
                {
                    rtbNotes.Height = txtWarning.Top - rtbNotes.Top - 12;
                }
                else
                {
                    rtbNotes.Height = this.Height - rtbNotes.Top - 12;
                }
                lblNoteHeader.Visible = false;
            }
            else
            // if we have both description and notes
            {
                // With both present, the description ends at the note header (216 - 104 = 112
                // pixels), and the notes start below it at 232, leaving 272 - 232 - 12 = 28 pixels
                // above a warning.
                rtbDescription.Visible = true;
                rtbNotes.Visible = true;
                rtbDescription.Height = lblNoteHeader.Top - rtbDescription.Top;
                rtbNotes.Top = lblNoteHeader.Top + lblNoteHeader.Height;
                if (txtWarning.Text != "")
                {
                    rtbNotes.Height = txtWarning.Top - rtbNotes.Top - 12;
                }
                else
                {
                    rtbNotes.Height = this.Height - rtbNotes.Top - 12;
                }
            }

            // Text that IsRtfString rejects goes through Text, so it is shown literally instead of
            // being parsed as RTF.
            if (IsRtfString(item.Description))
            {
                rtbDescription.Rtf = item.Description;
            }
            else
            {
                rtbDescription.Rtf = null;
                rtbDescription.Text = item.Description;
            }

            if (IsRtfString(item.Note))
            {
                rtbNotes.Rtf = item.Note;
            }
            else
            {
                rtbNotes.Rtf = null;
                rtbNotes.Text = item.Note;
            }
        }
    }
}
