/*
 * A borderless 420 by 220 white box with rounded corners and a steel-blue edge, holding a bold
 * title, a message text and an OK button that closes it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// A borderless form with rounded corners, the face of the editors' message boxes: a title, a
    /// message and an OK button (OKText). OKText and CancelText are the translated button texts
    /// that the editors set for all such boxes.
    /// </summary>
    public class RoundedRectangleForm : Form
    {
        /// <summary>
        /// Read when each box is built, so changing it affects only boxes created afterwards.
        /// </summary>
        public static string OKText = "OK";
        public static string CancelText = "Cancel";

        private readonly Label lblTitle = new Label();
        private readonly Label lblText = new Label();
        private readonly Button btnOK = new Button();

        public RoundedRectangleForm(string title, string text)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.BackColor = Color.White;
            this.ClientSize = new Size(420, 220);
            lblTitle.SetBounds(16, 12, 388, 24);
            lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            lblTitle.Text = title;
            lblText.SetBounds(16, 42, 388, 130);
            lblText.Text = text;
            btnOK.SetBounds(329, 182, 75, 26);
            btnOK.Text = OKText;
            btnOK.DialogResult = DialogResult.OK;
            // Close is needed because ZenvaLiaMsgBox shows the box modeless, and there
            // DialogResult alone does not close the form.
            btnOK.Click += delegate { Close(); };
            this.AcceptButton = btnOK;
            this.Controls.AddRange(new Control[] { lblTitle, lblText, btnOK });
            // With no border, Width and Height equal the client size 420 by 220, so each arc fills
            // a 20-pixel square in a corner, e.g. the top-right one at x 400; the region is built
            // once, so a resized box keeps these corners.
            using (GraphicsPath path = new GraphicsPath())
            {
                const int d = 20;
                path.AddArc(0, 0, d, d, 180, 90);
                path.AddArc(Width - d, 0, d, d, 270, 90);
                path.AddArc(Width - d, Height - d, d, d, 0, 90);
                path.AddArc(0, Height - d, d, d, 90, 90);
                path.CloseFigure();
                this.Region = new Region(path);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width - 1 and Height - 1 keep the right and bottom lines inside the form; the
            // rounded region clips the rectangle's corners.
            e.Graphics.DrawRectangle(Pens.SteelBlue, 0, 0, Width - 1, Height - 1);
        }
    }
}
