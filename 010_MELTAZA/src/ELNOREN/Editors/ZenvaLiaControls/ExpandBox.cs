using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// A box with a header line (HeaderText) that opens and closes its content: a click on the
    /// header toggles Expanded and raises ExpandedChanged. Closed, only the header shows. Its
    /// content flows in FlowDirection (wrapped if WrapContents).
    /// </summary>
    public class ExpandBox : FlowLayoutPanel
    {
        public delegate void ExpandedEvent(bool expanded);

        public event ExpandedEvent ExpandedChanged;

        private const int HeaderHeight = 24;
        private bool expanded = true;
        private string headerText = "";
        private int expandedHeight;

        public ExpandBox()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            this.Padding = new Padding(2, HeaderHeight, 2, 2);
            this.TextColor = Color.Black;
        }

        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value ?? ""; Invalidate(); }
        }

        public Color TextColor { get; set; }
        public Color BorderColor { get; set; }
        public int CornerRadius { get; set; }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (value == expanded)
                {
                    return;
                }
                expanded = value;
                foreach (Control content in Controls)
                {
                    content.Visible = expanded;
                }
                if (!expanded)
                {
                    expandedHeight = Height;
                    Height = HeaderHeight;
                }
                else if (expandedHeight > 0)
                {
                    Height = expandedHeight;
                }
                if (ExpandedChanged != null)
                {
                    ExpandedChanged(expanded);
                }
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Y < HeaderHeight)
            {
                Expanded = !Expanded;
            }
            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle header = new Rectangle(0, 0, Width - 1, HeaderHeight - 1);
            string sign = expanded ? "- " : "+ ";
            TextRenderer.DrawText(e.Graphics, sign + headerText, Font, header, TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            using (Pen border = new Pen(BorderColor))
            {
                e.Graphics.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
