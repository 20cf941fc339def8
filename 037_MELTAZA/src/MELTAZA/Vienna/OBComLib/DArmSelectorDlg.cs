/*
 * Lists the found dynamic arms by name in a resizable tool window and hands back the pick through
 * public fields rather than a dialog result. The caption fields are read only by TranslateStrings,
 * and the position and size fields only in OnLoad, so set them before calling those. The pick is
 * written back on Select, and the final size on any close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.Vienna.OBComLib
{
	/// <summary>
	/// Lets the user pick one of the dynamic arms that the Bluetooth adapter found. The caller sets
	/// the captions, calls TranslateStrings, adds the devices and shows the dialog centred on
	/// nPosX/nPosY. Afterwards m_oDArmSelectedDevice holds the pick unless m_bCancelled is set,
	/// and nWidth/nHeight hold the size the user left the dialog at.
	/// </summary>
	public class DArmSelectorDlg : Form
	{
		public string m_strCaptTitleBar = "";
		public string m_strCaptListBoxLabel = "";
		public string m_strCaptBtnSelect = "";
		public string m_strCaptBtnCancel = "";

		/// <summary>
		/// Applied only when both are positive; otherwise the designed client size of 280 by 176
		/// stays.
		/// </summary>
		public int nInitialWidth = 0;
		public int nInitialHeight = 0;
		public int nPosX = 0;
		public int nPosY = 0;
		public int nWidth = 0;
		public int nHeight = 0;

		public DArmDevice m_oDArmSelectedDevice = null;
		/// <summary>
		/// Stays true unless a device is selected, so closing the dialog counts as cancel.
		/// </summary>
		public bool m_bCancelled = true;

		private Label lblDevices;
		private ListBox lstDevices;
		private Button btnSelect;
		private Button btnCancel;

		public DArmSelectorDlg()
		{
			InitializeComponent();
		}

		public void TranslateStrings()
		{
			Text = m_strCaptTitleBar;
			lblDevices.Text = m_strCaptListBoxLabel;
			btnSelect.Text = m_strCaptBtnSelect;
			btnCancel.Text = m_strCaptBtnCancel;
		}

		public void DArmDevice_Add(string strName, string strAddress)
		{
			lstDevices.Items.Add(new DArmDevice(strName, strAddress));
			// The first device added becomes selected, so Select or Enter works at once; later
			// additions keep the user's choice.
			if (lstDevices.SelectedIndex < 0)
			{
				lstDevices.SelectedIndex = 0;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			if (nInitialWidth > 0 && nInitialHeight > 0)
			{
				Size = new Size(nInitialWidth, nInitialHeight);
			}
			// Centres the outer size after any resize: nPosX 500 and Width 300 put the left edge
			// at 350.
			Location = new Point(nPosX - Width / 2, nPosY - Height / 2);
			base.OnLoad(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Recorded on every close, cancelled or not, so the caller can reuse it as
			// nInitialWidth/nInitialHeight.
			nWidth = Width;
			nHeight = Height;
			base.OnFormClosed(e);
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			m_oDArmSelectedDevice = lstDevices.SelectedItem as DArmDevice;
			// Select with nothing selected still closes, but counts as cancel.
			m_bCancelled = (m_oDArmSelectedDevice == null);
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			m_bCancelled = true;
			Close();
		}

		private void InitializeComponent()
		{
			this.lblDevices = new Label();
			this.lstDevices = new ListBox();
			this.btnSelect = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblDevices.Location = new Point(8, 8);
			this.lblDevices.Size = new Size(264, 16);
			this.lblDevices.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lstDevices.Location = new Point(8, 28);
			this.lstDevices.Size = new Size(264, 108);
			this.lstDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstDevices.DoubleClick += new EventHandler(btnSelect_Click);
			this.btnSelect.Location = new Point(116, 144);
			this.btnSelect.Size = new Size(75, 24);
			this.btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSelect.Click += new EventHandler(btnSelect_Click);
			this.btnCancel.Location = new Point(197, 144);
			this.btnCancel.Size = new Size(75, 24);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Click += new EventHandler(btnCancel_Click);
			this.AcceptButton = this.btnSelect;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(280, 176);
			this.Controls.Add(this.lblDevices);
			this.Controls.Add(this.lstDevices);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Name = "DArmSelectorDlg";
			this.ResumeLayout(false);
		}
	}
}
