using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A date picker with a check mark that says whether a date is given at all, and an info text
	/// below it. Clearing the check mark shows DateTimePickerDefaultValue again. Only the user's
	/// changes raise DateTimePickerValueChanged.
	/// </summary>
	public class OBDateTimePicker : UserControl
	{
		#region member variables
		private readonly DateTimePicker picker;
		private readonly Label infoLabel;
		private DateTime defaultValue;
		private bool settingValues;
		#endregion

		#region events
		public event OnDateTimePickerValueChanged DateTimePickerValueChanged;
		#endregion

		#region constructors
		public OBDateTimePicker()
		{
			picker = new DateTimePicker();
			picker.ShowCheckBox = true;
			picker.Dock = DockStyle.Top;
			picker.ValueChanged += new EventHandler(picker_ValueChanged);
			infoLabel = new Label();
			infoLabel.Dock = DockStyle.Fill;
			infoLabel.ForeColor = SystemColors.GrayText;
			Controls.Add(infoLabel);
			Controls.Add(picker);
		}
		#endregion

		#region properties
		/// <summary>
		/// Whether a date is given; false shows the default value.
		/// </summary>
		public bool CheckMark
		{
			get { return picker.Checked; }
			set
			{
				SetQuietly(delegate
				{
					if (!value)
					{
						picker.Value = Clamp(defaultValue);
					}
					picker.Checked = value;
				});
			}
		}

		public DateTime DateTimePickerDefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		public DateTimePickerFormat DateTimePickerFormat
		{
			get { return picker.Format; }
			set { picker.Format = value; }
		}

		public DateTime DateTimePickerMaxDate
		{
			get { return picker.MaxDate; }
			set
			{
				SetQuietly(delegate
				{
					if (picker.Value > value)
					{
						picker.Value = value;
					}
					picker.MaxDate = value;
				});
			}
		}

		public DateTime DateTimePickerMinDate
		{
			get { return picker.MinDate; }
			set
			{
				SetQuietly(delegate
				{
					if (picker.Value < value)
					{
						picker.Value = value;
					}
					picker.MinDate = value;
				});
			}
		}

		public DateTime DateTimePickerValue
		{
			get { return picker.Value; }
			set { SetQuietly(delegate { picker.Value = Clamp(value); }); }
		}

		public string InfoText
		{
			get { return infoLabel.Text; }
			set { infoLabel.Text = value; }
		}
		#endregion

		#region methods
		private DateTime Clamp(DateTime value)
		{
			if (value < picker.MinDate)
			{
				return picker.MinDate;
			}
			if (value > picker.MaxDate)
			{
				return picker.MaxDate;
			}
			return value;
		}

		private void SetQuietly(MethodInvoker set)
		{
			bool wasSetting = settingValues;
			settingValues = true;
			try
			{
				set();
			}
			finally
			{
				settingValues = wasSetting;
			}
		}

		private void picker_ValueChanged(object sender, EventArgs e)
		{
			if (!settingValues && DateTimePickerValueChanged != null)
			{
				DateTimePickerValueChanged(this, e);
			}
		}
		#endregion
	}
}
