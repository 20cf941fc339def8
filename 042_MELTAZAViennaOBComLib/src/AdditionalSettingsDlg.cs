/*
 * Lets the user view and edit the version and Bluetooth settings held by an OBComModul. The
 * constructor fills the text boxes from com.DeviceSettings and com.PortSettings, joining arrays
 * into comma-separated text. The OK handler runs the Check* helpers on each box in a fixed order.
 * It stops at the first invalid field, warning the user and selecting that box. Only when every
 * field passes are the values written back to com and the dialog closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.Vienna.OBComLib
{
	public class AdditionalSettingsDlg : Form
	{
		private const int IDX_STANDARD_DRIVER = 0;
		private const int IDX_CLEG_DRIVER = 1;
		private const int IDX_DYNAMIC_ARM_DRIVER = 2;

		/// <summary>
		/// Supplies the settings shown at construction and receives the edited values on OK.
		/// </summary>
		private OBComModul com;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpBluetooth;
        private System.Windows.Forms.Label lblAssignedNumber;
        private System.Windows.Forms.Label lblBluetoothPin;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.GroupBox grpVersion;
        private System.Windows.Forms.Label lblVersionIds;
		private System.Windows.Forms.TextBox txtAcceptedVersions;
        private System.Windows.Forms.TextBox txtAsssignedNumber;
        private System.Windows.Forms.TextBox txtPinCode;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblVersionCmd;
        private System.Windows.Forms.TextBox txtVersionCmd;

		public AdditionalSettingsDlg(OBComModul com)
		{
			InitializeComponent();

			this.com = com;
			
			// A null array leaves its box blank, because the Insert helpers return before touching
			// the text.
			InsertStringsToTextBox(txtAcceptedVersions, com.DeviceSettings.DeviceId);
			txtVersionCmd.Text = com.DeviceSettings.AliveCmd;

			InsertStringsToTextBox(txtName, com.DeviceSettings.BluetoothIdString);
			InsertIntsToTextBox(txtAsssignedNumber, com.DeviceSettings.BluetoothAssignedNum);
			txtPinCode.Text = com.PortSettings.BluetoothAuthPin;
		}

        public Color DialogColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public Color ButtonColor
        {
            get { return btnCancel.BackColor; }
            // The getter reads only the Cancel button, so the two buttons report one colour only
            // after being set through this property.
            set { btnCancel.BackColor = value; btnOk.BackColor = value; }
        }


		/// <summary>
		/// Joins with ", " and puts no separator after the last item, so {"A","B"} becomes "A, B".
		/// An empty array gives an empty box.
		/// </summary>
		private void InsertStringsToTextBox(TextBox tb, string[] sa)
		{
			if (sa == null)
			{
				return;
			}
 
			string s = "";
			for (int i = 0; i < sa.Length; ++i)
			{
				s += sa[i];
				if (i < sa.Length - 1)
				{
					s += ", ";
				}
			}
			tb.Text = s;
		}

		/// <summary>
		/// Each value is written as four uppercase hex digits, so {4353, 10} shows as "1101, 000A".
		/// This is the format CheckIntArray reads back.
		/// </summary>
		private void InsertIntsToTextBox(TextBox tb, int[] sa)
		{
			if (sa == null)
			{
				return;
			}
 
			string s = "";
			for (int i = 0; i < sa.Length; ++i)
			{
				s += sa[i].ToString("X4");
				if (i < sa.Length - 1)
				{
					s += ", ";
				}
			}
			tb.Text = s;
		}

	    private bool CheckStringArray(string s, ref string[] target, int maxLen)
		{
			bool retVal = false;
			bool failed = false;

			target = null;

			// Bars, spaces and commas all act as separators and empty pieces are dropped, so "A,
			// B|C" yields A, B and C. Text made only of separators gives zero entries, and the
			// method returns false with target left null.
			string[] sa = s.Split(new char[]{'|', ' ', ','}, StringSplitOptions.RemoveEmptyEntries);

			if (sa.Length > 0)
			{
				if (maxLen > 0)
				{
					foreach (string test in sa)
					{
						if (s.Length > maxLen)
						{
							failed = true;
							break;
						}
					}
				}

				if (!failed)
				{
					target = sa;
					retVal = true;
				}
			}
			else
			{
				failed = true;
			}

			return retVal;
		}

		private bool CheckString(string s, ref string target, int fixLen)
		{
			bool retVal = false;
			bool failed = false;

			// The input is trimmed before the checks, so "  x " is stored as "x". With fixLen 4,
			// the trimmed text must be exactly four characters long.
			s = s.Trim();
			if (s != "")
			{
				if (fixLen != -1)
				{
					if (s.Length != fixLen)
					{
						failed = true;
					}
				}

				if (!failed)
				{
					target = s;
					retVal = true;
				}
			}
			else
			{
				failed = true;
			}

			return retVal;
		}

		private bool CheckStringEmptyAllowed(string s, ref string target, int fixLen)
		{
			bool retVal = false;

			// Only an exactly empty string counts as empty here. Text made only of spaces goes on
			// to CheckString, trims to "" and is rejected.
			if (s == "")
			{
				target = s;
				retVal = true;
			}
			else
			{
				retVal = CheckString(s, ref target, fixLen);
			}

			return retVal;
		}

		private bool CheckIntArray(string s, ref int[] target, int fixLen)
		{
			bool retVal = false;
			bool failed = false;

			// For example, "1101, 00a0" splits into two four-character tokens, which parse as hex
			// to 4353 and 160. A bad hex character such as in "12G4" throws FormatException, which
			// is caught, so the method returns false and target stays unchanged.
			string[] sa = s.Split(new char[]{',', ' '}, StringSplitOptions.RemoveEmptyEntries);

			if (sa.Length > 0)
			{
				if (fixLen != -1)
				{
					foreach (string test in sa)
					{
						if (test.Trim().Length != fixLen)
						{
							failed = true;
							break;
						}
					}
				}

				if (!failed)
				{
					try 
					{
						int[] ia = new int[sa.Length];
					
						for (int i = 0; i < ia.Length; ++i)
						{
							ia[i] =  int.Parse(sa[i], System.Globalization.NumberStyles.HexNumber);
						}
						target = ia;
						retVal = true;
					}
					catch(System.FormatException)
					{
					}
				}
			}

			return retVal;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			DeviceConfig config = com.DeviceSettings;
			ComPortSettings settings = com.PortSettings;
			string[] arr = null;
			string str = "";
			int[] i_arr = null;
			bool retVal;

			// Each later check runs only while retVal is still true. The fields are therefore
			// validated in this order, and only the first failing field is reported and focused.
			if (retVal = CheckStringArray(txtAcceptedVersions.Text, ref arr, -1))
			{
				config.DeviceId = arr;
			}
			else
			{
				MessageBox.Show("The '" + lblVersionIds.Text + "' field must contain at least one string\n" +
								"Multiple strings must be separated by a ','.", 
					"Invalid String",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				txtAcceptedVersions.Focus();
				txtAcceptedVersions.SelectAll();
			}

			if (retVal)
			{
				if (retVal = CheckString(txtVersionCmd.Text, ref str, -1))
				{
					config.AliveCmd = str;
				}
				else
				{
					MessageBox.Show("The '" + lblVersionCmd.Text + "' must contain a command string.",
						"Invalid String",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					txtVersionCmd.Focus();
					txtVersionCmd.SelectAll();
				}
			}

			if (retVal)
			{
				if (retVal = CheckStringArray(txtName.Text, ref arr, -1))
				{
					config.BluetoothIdString = arr;
				}
				else
				{
					MessageBox.Show("The '" + lblName.Text + "' field must contain at least one string\n" +
						"Multiple strings must be separated by a ','.", 
						"Invalid String",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					txtName.Focus();
					txtName.SelectAll();
				}
			}

			if (retVal)
			{
				if (retVal = CheckStringEmptyAllowed(txtPinCode.Text, ref str, 4))
				{
					settings.BluetoothAuthPin = str;
				}
				else
				{
					MessageBox.Show("The '" + lblBluetoothPin.Text + "' field must be empty or contain a 4 digit number in decimal format",
						"Invalid String",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);;
					txtPinCode.Focus();
					txtPinCode.SelectAll();
				}
			}

			if (retVal)
			{
				if (retVal = CheckIntArray(txtAsssignedNumber.Text, ref i_arr, 4))
				{
					config.BluetoothAssignedNum = i_arr;
				}
				else
				{
					MessageBox.Show("The '" + lblAssignedNumber.Text + "' field must contain one or more 4 digit numbers in hexadecimal format",
						"Invalid String",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					txtAsssignedNumber.Focus();
					txtAsssignedNumber.SelectAll();
				}
			}

			if (retVal)
			{
				// This point is reached only after all five checks pass. Close is called here
				// alone, so any failed field leaves the dialog open for correction.
				com.DeviceSettings.AliveCmd				= config.AliveCmd;
				com.DeviceSettings.BluetoothAssignedNum = config.BluetoothAssignedNum;
				com.DeviceSettings.BluetoothIdString	= config.BluetoothIdString;
				com.DeviceSettings.DeviceId			    = config.DeviceId;

				com.PortSettings.BluetoothAuthPin		= settings.BluetoothAuthPin;
				Close();			
			}
		}		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                if (components != null) 
                {
				    components.Dispose();
                }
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
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBluetooth = new System.Windows.Forms.GroupBox();
            this.txtAsssignedNumber = new System.Windows.Forms.TextBox();
            this.txtPinCode = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblAssignedNumber = new System.Windows.Forms.Label();
            this.lblBluetoothPin = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.grpVersion = new System.Windows.Forms.GroupBox();
            this.lblVersionCmd = new System.Windows.Forms.Label();
            this.txtVersionCmd = new System.Windows.Forms.TextBox();
            this.txtAcceptedVersions = new System.Windows.Forms.TextBox();
            this.lblVersionIds = new System.Windows.Forms.Label();
            this.grpBluetooth.SuspendLayout();
            this.grpVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(150, 190);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(130, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(130, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpBluetooth
            // 
            this.grpBluetooth.Controls.Add(this.txtAsssignedNumber);
            this.grpBluetooth.Controls.Add(this.txtPinCode);
            this.grpBluetooth.Controls.Add(this.txtName);
            this.grpBluetooth.Controls.Add(this.lblAssignedNumber);
            this.grpBluetooth.Controls.Add(this.lblBluetoothPin);
            this.grpBluetooth.Controls.Add(this.lblName);
            this.grpBluetooth.Location = new System.Drawing.Point(12, 83);
            this.grpBluetooth.Name = "grpBluetooth";
            this.grpBluetooth.Size = new System.Drawing.Size(268, 99);
            this.grpBluetooth.TabIndex = 2;
            this.grpBluetooth.TabStop = false;
            this.grpBluetooth.Text = "Bluetooth";
            // 
            // txtAsssignedNumber
            // 
            this.txtAsssignedNumber.Location = new System.Drawing.Point(120, 69);
            this.txtAsssignedNumber.Name = "txtAsssignedNumber";
            this.txtAsssignedNumber.Size = new System.Drawing.Size(137, 20);
            this.txtAsssignedNumber.TabIndex = 5;
            // 
            // txtPinCode
            // 
            this.txtPinCode.Location = new System.Drawing.Point(120, 43);
            this.txtPinCode.Name = "txtPinCode";
            this.txtPinCode.Size = new System.Drawing.Size(137, 20);
            this.txtPinCode.TabIndex = 4;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(120, 17);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(137, 20);
            this.txtName.TabIndex = 3;
            // 
            // lblAssignedNumber
            // 
            this.lblAssignedNumber.AutoSize = true;
            this.lblAssignedNumber.Location = new System.Drawing.Point(7, 72);
            this.lblAssignedNumber.Name = "lblAssignedNumber";
            this.lblAssignedNumber.Size = new System.Drawing.Size(101, 13);
            this.lblAssignedNumber.TabIndex = 2;
            this.lblAssignedNumber.Text = "Assigned Number(s)";
            // 
            // lblBluetoothPin
            // 
            this.lblBluetoothPin.AutoSize = true;
            this.lblBluetoothPin.Location = new System.Drawing.Point(7, 46);
            this.lblBluetoothPin.Name = "lblBluetoothPin";
            this.lblBluetoothPin.Size = new System.Drawing.Size(53, 13);
            this.lblBluetoothPin.TabIndex = 1;
            this.lblBluetoothPin.Text = "PIN Code";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(7, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(83, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Bluetooth Name";
            // 
            // grpVersion
            // 
            this.grpVersion.Controls.Add(this.lblVersionCmd);
            this.grpVersion.Controls.Add(this.txtVersionCmd);
            this.grpVersion.Controls.Add(this.txtAcceptedVersions);
            this.grpVersion.Controls.Add(this.lblVersionIds);
            this.grpVersion.Location = new System.Drawing.Point(12, 7);
            this.grpVersion.Name = "grpVersion";
            this.grpVersion.Size = new System.Drawing.Size(268, 70);
            this.grpVersion.TabIndex = 3;
            this.grpVersion.TabStop = false;
            this.grpVersion.Text = "Version";
            // 
            // lblVersionCmd
            // 
            this.lblVersionCmd.AutoSize = true;
            this.lblVersionCmd.Location = new System.Drawing.Point(8, 44);
            this.lblVersionCmd.Name = "lblVersionCmd";
            this.lblVersionCmd.Size = new System.Drawing.Size(66, 13);
            this.lblVersionCmd.TabIndex = 3;
            this.lblVersionCmd.Text = "Version Cmd";
            // 
            // txtVersionCmd
            // 
            this.txtVersionCmd.Location = new System.Drawing.Point(120, 44);
            this.txtVersionCmd.Name = "txtVersionCmd";
            this.txtVersionCmd.Size = new System.Drawing.Size(34, 20);
            this.txtVersionCmd.TabIndex = 2;
            // 
            // txtAcceptedVersions
            // 
            this.txtAcceptedVersions.Location = new System.Drawing.Point(120, 17);
            this.txtAcceptedVersions.Name = "txtAcceptedVersions";
            this.txtAcceptedVersions.Size = new System.Drawing.Size(137, 20);
            this.txtAcceptedVersions.TabIndex = 1;
            // 
            // lblVersionIds
            // 
            this.lblVersionIds.AutoSize = true;
            this.lblVersionIds.Location = new System.Drawing.Point(7, 21);
            this.lblVersionIds.Name = "lblVersionIds";
            this.lblVersionIds.Size = new System.Drawing.Size(102, 13);
            this.lblVersionIds.TabIndex = 0;
            this.lblVersionIds.Text = "Accepted Version(s)";
            // 
            // AdditionalSettingsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 222);
            this.Controls.Add(this.grpVersion);
            this.Controls.Add(this.grpBluetooth);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdditionalSettingsDlg";
            this.Text = "Additional Settings";
            this.grpBluetooth.ResumeLayout(false);
            this.grpBluetooth.PerformLayout();
            this.grpVersion.ResumeLayout(false);
            this.grpVersion.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
