using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A SelectionHandle whose body ends in an optional message and OK and Cancel buttons (a
	/// button shows only while it has a text). OK sets DialogResult to OK, raises Confirmed and
	/// folds the handle; Cancel sets DialogResult to Cancel and folds it. While AllowExpandCollapse
	/// is false the header does not unfold the handle, and Click is raised only while AllowClick
	/// is true. A handle with ModalWhenExpanded that sits on no form is shown in a dialog of its
	/// own when it is expanded, and IsExpanded returns when that dialog closes.
	/// </summary>
	public class SelectionHandleDialog : SelectionHandle
	{
		#region member variables
		private readonly Panel buttonPanel;
		private readonly Label messageLabel;
		private readonly Button okButton;
		private readonly Button cancelButton;
		private bool allowExpandCollapse = true;
		private bool allowClick = true;
		private bool modalWhenExpanded;
		private DialogResult dialogResult = DialogResult.None;
		private Form modalForm;
		#endregion

		#region events
		public event EventHandler Confirmed;
		#endregion

		#region constructors
		public SelectionHandleDialog()
		{
			okButton = new Button();
			okButton.Click += new EventHandler(okButton_Click);
			cancelButton = new Button();
			cancelButton.Click += new EventHandler(cancelButton_Click);
			buttonPanel = new Panel();
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 32;
			buttonPanel.Controls.Add(okButton);
			buttonPanel.Controls.Add(cancelButton);
			buttonPanel.Resize += new EventHandler(buttonPanel_Resize);
			messageLabel = new Label();
			messageLabel.Dock = DockStyle.Bottom;
			messageLabel.AutoSize = false;
			messageLabel.Height = 36;
			Controls.Add(buttonPanel);
			Controls.Add(messageLabel);
			OKText = "OK";
			CancelText = "Cancel";
			ShowBody();
			Expanding += new CancelEventHandler(SelectionHandleDialog_Expanding);
			Expanded += new EventHandler(SelectionHandleDialog_Expanded);
		}
		#endregion

		#region properties
		public string OKText
		{
			get { return okButton.Text; }
			set
			{
				okButton.Text = value ?? "";
				okButton.Visible = okButton.Text.Length > 0;
				ArrangeButtons();
			}
		}

		public string CancelText
		{
			get { return cancelButton.Text; }
			set
			{
				cancelButton.Text = value ?? "";
				cancelButton.Visible = cancelButton.Text.Length > 0;
				ArrangeButtons();
			}
		}

		public bool OKEnabled
		{
			get { return okButton.Enabled; }
			set { okButton.Enabled = value; }
		}

		public bool CancelEnabled
		{
			get { return cancelButton.Enabled; }
			set { cancelButton.Enabled = value; }
		}

		/// <summary>
		/// A message shown above the buttons; none while empty.
		/// </summary>
		public string AdditionalMessageText
		{
			get { return messageLabel.Text; }
			set
			{
				messageLabel.Text = value ?? "";
				ShowBody();
			}
		}

		public bool AllowExpandCollapse
		{
			get { return allowExpandCollapse; }
			set { allowExpandCollapse = value; }
		}

		public bool AllowClick
		{
			get { return allowClick; }
			set { allowClick = value; }
		}

		public bool ModalWhenExpanded
		{
			get { return modalWhenExpanded; }
			set { modalWhenExpanded = value; }
		}

		/// <summary>
		/// The button the handle was last closed with: None while it is open.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DialogResult DialogResult
		{
			get { return dialogResult; }
			set { dialogResult = value; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Folds the handle.
		/// </summary>
		public void CollapseView()
		{
			IsExpanded = false;
			if (modalForm != null)
			{
				modalForm.Close();
			}
		}

		protected override void OnClick(EventArgs e)
		{
			if (allowClick)
			{
				base.OnClick(e);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ShowBody();
		}

		/// <summary>
		/// A handle anchored to neither top nor bottom keeps its height position when its parent
		/// lays it out, if the parent has a header (top padding): Mono's layout moves such a
		/// control up by half the padding each time its size changes.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (specified == BoundsSpecified.None && Parent != null && Parent.Padding.Top > 0 &&
				(Anchor & (AnchorStyles.Top | AnchorStyles.Bottom)) == 0)
			{
				y = Top;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}

		/// <summary>
		/// The message and the buttons show only while the handle is open, so that they do not
		/// cover the header of the folded handle.
		/// </summary>
		private void ShowBody()
		{
			bool open = Height > HeaderHeight;
			buttonPanel.Visible = open;
			messageLabel.Visible = open && messageLabel.Text.Length > 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The body's parts take the body's colours.
			if (buttonPanel.BackColor != ExpandedBackColor)
			{
				buttonPanel.BackColor = ExpandedBackColor;
				messageLabel.BackColor = ExpandedBackColor;
				messageLabel.ForeColor = ExpandedForeColor;
			}
			base.OnPaint(e);
		}

		private void SelectionHandleDialog_Expanding(object sender, CancelEventArgs e)
		{
			if (!allowExpandCollapse)
			{
				e.Cancel = true;
				return;
			}
			dialogResult = DialogResult.None;
			if (Parent != null)
			{
				BringToFront();
			}
		}

		private void SelectionHandleDialog_Expanded(object sender, EventArgs e)
		{
			if (modalWhenExpanded && Parent == null && modalForm == null)
			{
				ShowModal();
			}
		}

		/// <summary>
		/// Shows the expanded handle in a dialog at its Location (screen coordinates) and waits
		/// until OK or Cancel closes it.
		/// </summary>
		private void ShowModal()
		{
			modalForm = new Form();
			modalForm.FormBorderStyle = FormBorderStyle.None;
			modalForm.ShowInTaskbar = false;
			modalForm.StartPosition = FormStartPosition.Manual;
			modalForm.Location = Location;
			modalForm.ClientSize = Size;
			Location = Point.Empty;
			modalForm.Controls.Add(this);
			modalForm.ShowDialog();
			modalForm.Controls.Remove(this);
			modalForm.Dispose();
			modalForm = null;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			dialogResult = DialogResult.OK;
			if (Confirmed != null)
			{
				Confirmed(this, EventArgs.Empty);
			}
			CollapseView();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			dialogResult = DialogResult.Cancel;
			CollapseView();
		}

		private void buttonPanel_Resize(object sender, EventArgs e)
		{
			ArrangeButtons();
		}

		/// <summary>
		/// The buttons sit at the right of the panel, OK left of Cancel.
		/// </summary>
		private void ArrangeButtons()
		{
			int right = buttonPanel.ClientSize.Width - 6;
			foreach (Button button in new Button[] { cancelButton, okButton })
			{
				if (button.Text.Length > 0)
				{
					button.SetBounds(right - 80, 4, 80, 24);
					right -= 86;
				}
			}
		}
		#endregion
	}
}
