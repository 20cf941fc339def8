/*
 * Builds a fixed-size dialog entirely in code. Both buttons carry a DialogResult, so a click
 * closes the modal dialog with OK or Cancel. Through AcceptButton and CancelButton, Enter presses
 * OK and Escape presses Cancel. Which buttons show is decided in OnLoad, so header, message and
 * CancelButtonText set after construction still take effect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// The knee-device editors' confirmation dialog for safety-critical steps: a header, a message
    /// and OK with or without Cancel. ShowDialog returns OK or Cancel. An empty CancelButtonText,
    /// or the type OKOnly, shows OK alone.
    /// </summary>
    public class FrmSafetyCritical : Form
    {
        /// <summary>
        /// Read only in OnLoad. Every type other than OKOnly shows Cancel, as long as its text is
        /// not empty.
        /// </summary>
        private readonly SafetyCriticalDialogType dialogType;
        private readonly Label lblHeader = new Label();
        private readonly Label lblMessage = new Label();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public FrmSafetyCritical(SafetyCriticalDialogType dialogType)
        {
            this.dialogType = dialogType;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ClientSize = new Size(400, 180);
            lblHeader.SetBounds(12, 10, 376, 24);
            lblHeader.Font = new Font(this.Font, FontStyle.Bold);
            lblMessage.SetBounds(12, 40, 376, 90);
            // OK sits just left of Cancel: 232 + 75 + 6 = 313, the left edge of Cancel.
            btnOK.SetBounds(232, 142, 75, 26);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(313, 142, 75, 26);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { lblHeader, lblMessage, btnOK, btnCancel });
        }

        public string MessageText
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public string CustomHeaderText
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        public string CancelButtonText
        {
            get { return btnCancel.Text; }
            set { btnCancel.Text = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Evaluated at load rather than in the constructor, because callers set
            // CancelButtonText after construction. Setting it to an empty string hides Cancel.
            btnCancel.Visible = dialogType != SafetyCriticalDialogType.OKOnly && btnCancel.Text.Length > 0;
            // With Cancel hidden, OK moves to Cancel's place at x 313, so a lone OK stays at the
            // right edge.
            btnOK.Left = btnCancel.Visible ? 232 : 313;
            base.OnLoad(e);
        }
    }
}
