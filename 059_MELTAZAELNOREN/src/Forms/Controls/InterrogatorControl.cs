using System;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// One question of an Interrogator: a check box or radio button under a name. The user's
	/// changes are reported through ActionOccurred; ShowValueInControl sets the value shown.
	/// Radio buttons do not uncheck each other: whoever listens decides the values.
	/// </summary>
	public class InterrogatorControl : UserControl
	{
		private readonly ButtonBase button;
		private readonly controlType type;
		private readonly string controlName;
		private string description = "";
		private int indent;
		private bool showingValue;

		public event ControlActionOccurred ActionOccurred;

		public InterrogatorControl(controlType type, string controlName, string description, string toolTipText)
		{
			this.type = type;
			this.controlName = controlName;
			Name = controlName;
			if (type == controlType.ControlTypeRadioButton)
			{
				RadioButton radio = new RadioButton();
				radio.AutoCheck = false;
				radio.Click += new EventHandler(button_Click);
				button = radio;
			}
			else
			{
				CheckBox check = new CheckBox();
				check.CheckedChanged += new EventHandler(button_CheckedChanged);
				button = check;
			}
			button.Dock = DockStyle.Fill;
			button.BackColor = System.Drawing.Color.Transparent;
			Controls.Add(button);
			Height = 22;
			Description = description;
			if (!string.IsNullOrEmpty(toolTipText))
			{
				new ToolTip().SetToolTip(button, toolTipText);
			}
		}

		public string ControlName
		{
			get { return controlName; }
		}

		public controlType ControlType
		{
			get { return type; }
		}

		/// <summary>
		/// The text shown; it appears with the next RefreshDescriptions of the Interrogator.
		/// </summary>
		public string Description
		{
			get { return description; }
			set { description = value ?? ""; }
		}

		public bool EnableControl
		{
			get { return button.Enabled; }
			set { button.Enabled = value; }
		}

		/// <summary>
		/// The distance in pixels from the left edge.
		/// </summary>
		public int Indent
		{
			get { return indent; }
			set
			{
				indent = value;
				Padding = new Padding(value, 0, 0, 0);
			}
		}

		public bool Value
		{
			get
			{
				RadioButton radio = button as RadioButton;
				return radio != null ? radio.Checked : ((CheckBox)button).Checked;
			}
		}

		/// <summary>
		/// Shows a value without reporting it as the user's change.
		/// </summary>
		public void ShowValueInControl(bool value)
		{
			showingValue = true;
			RadioButton radio = button as RadioButton;
			if (radio != null)
			{
				radio.Checked = value;
			}
			else
			{
				((CheckBox)button).Checked = value;
			}
			showingValue = false;
		}

		/// <summary>
		/// Shows the current Description.
		/// </summary>
		public void RefreshDescription()
		{
			button.Text = description;
		}

		private void button_CheckedChanged(object sender, EventArgs e)
		{
			OnActionOccurred();
		}

		private void button_Click(object sender, EventArgs e)
		{
			// A radio button is chosen by a click; choosing it again leaves it chosen.
			ShowValueInControl(true);
			OnActionOccurred();
		}

		private void OnActionOccurred()
		{
			if (!showingValue && ActionOccurred != null)
			{
				ActionOccurred(this, new ControlActionOccurredEventArgs(controlName, type, Value));
			}
		}
	}
}
