/*
 * Lists the Bluetooth devices from comModul.AvailableBluetoothDevices in a fixed-size dialog with
 * OK and Cancel buttons, preselects the first device and takes its title from
 * comModul.SelectDeviceDlgCfg.Title. The appearance properties write straight through to the form
 * and its buttons. When the dialog closes, the highlighted list entry is copied into
 * SelectedDevice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Lets the user choose one of the Bluetooth devices that the inquiry found
    /// (OBComModul.AvailableBluetoothDevices). OK with a device chosen leaves it in SelectedDevice.
    /// </summary>
    public class StdSelectDeviceDlg : Form
    {
        private ListBox lstDevices = new ListBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();
        private BluetoothDevice selectedDevice;

        public StdSelectDeviceDlg(OBComModul comModul)
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(260, 200);
            this.MaximizeBox = this.MinimizeBox = false;
            lstDevices.SetBounds(10, 10, 240, 145);
            // The list shows each device by its Name property.
            lstDevices.DisplayMember = "Name";
            btnOk.SetBounds(90, 165, 75, 25);
            // A button with a DialogResult closes the modal dialog with that result on a click,
            // with no handler.
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(175, 165, 75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;
            // Enter acts as OK and Esc as Cancel.
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { lstDevices, btnOk, btnCancel });
            foreach (BluetoothDevice device in comModul.AvailableBluetoothDevices)
            {
                lstDevices.Items.Add(device);
            }
            // With no devices nothing is selected, so OK leaves SelectedDevice null.
            if (lstDevices.Items.Count > 0)
            {
                lstDevices.SelectedIndex = 0;
            }
            Title = comModul.SelectDeviceDlgCfg.Title;
        }

        public BluetoothDevice SelectedDevice
        {
            get { return selectedDevice; }
        }

        public string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public Color DialogColor
        {
            get { return this.BackColor; }
            set { this.BackColor = value; }
        }

        public string OkButtonText
        {
            get { return btnOk.Text; }
            set { btnOk.Text = value; }
        }

        public Color OkButtonColor
        {
            get { return btnOk.BackColor; }
            set { btnOk.BackColor = value; }
        }

        public string CancelButtonText
        {
            get { return btnCancel.Text; }
            set { btnCancel.Text = value; }
        }

        public Color CancelButtonColor
        {
            get { return btnCancel.BackColor; }
            set { btnCancel.BackColor = value; }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // This runs on every close, Cancel and the close box included, so SelectedDevice can
            // hold a device even when DialogResult is Cancel; callers check DialogResult first.
            selectedDevice = lstDevices.SelectedItem as BluetoothDevice;
            base.OnClosing(e);
        }
    }
}
