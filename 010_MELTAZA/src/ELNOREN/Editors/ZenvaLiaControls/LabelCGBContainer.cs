using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// A list of parameter lines, one under the other: each shows the parameter's name, its value
    /// in the job and its value in the device (a LabelCBG). A slider line adds an icon and a
    /// ColoredSlider with the device's limits; moving it raises SliderValueChanged. ValueChanged
    /// shows a new device value on the line of that parameter. The container is as high as its
    /// lines, as the editors stack their containers by height.
    /// </summary>
    public class LabelCGBContainer : Panel
    {
        public delegate void SliderValueChangedDelegate(string internalSliderValue, int newValue);

        public event SliderValueChangedDelegate SliderValueChanged;

        private const int LineHeight = 26;

        /// <summary>Removes all lines; the empty container has no height.</summary>
        public void Clear()
        {
            while (Controls.Count > 0)
            {
                Control line = Controls[0];
                Controls.RemoveAt(0);
                line.Dispose();
            }
            Height = 0;
        }

        public void AddCGBLine(string internalName, string name, string jobValue, string deviceValue)
        {
            LabelCBG label = NewLabel(internalName, name, jobValue, deviceValue);
            label.SetBounds(0, Controls.Count * LineHeight, ClientSize.Width, LineHeight - 2);
            Controls.Add(label);
            Height = label.Bottom;
        }

        public void AddCGBSliderLine(string internalName, string name, string jobValue, int min, int max, int value, int step, Image icon)
        {
            Panel line = new Panel();
            line.SetBounds(0, Controls.Count * LineHeight * 2, ClientSize.Width, 2 * LineHeight - 2);
            line.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            LabelCBG label = NewLabel(internalName, name, jobValue, value.ToString());
            label.SetBounds(0, 0, line.Width, LineHeight - 2);
            PictureBox picture = new PictureBox();
            picture.SetBounds(0, LineHeight, LineHeight, LineHeight - 2);
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.Image = icon;
            ColoredSlider slider = new ColoredSlider();
            slider.SetBounds(LineHeight + 4, LineHeight, line.Width - LineHeight - 4, LineHeight - 2);
            slider.InternalSliderName = internalName;
            slider.setValues(max, min, value, step);
            slider.ValueChanged += new System.EventHandler<ValueChangedEventArgs>(slider_ValueChanged);
            line.Controls.AddRange(new Control[] { label, picture, slider });
            Controls.Add(line);
            Height = line.Bottom;
        }

        /// <summary>Shows the device's new value of the parameter as a text (labels only).</summary>
        public void ValueChanged(string internalName, string text)
        {
            foreach (Control line in Controls)
            {
                LabelCBG label = line as LabelCBG;
                if (label != null && label.InternalSliderName == internalName)
                {
                    label.RightLblText = text;
                }
            }
        }

        /// <summary>Shows the device's new value of the parameter (label and slider).</summary>
        public void ValueChanged(string internalName, int value)
        {
            foreach (Control line in Controls)
            {
                foreach (Control control in line is LabelCBG ? new Control[] { line } : ToArray(line.Controls))
                {
                    LabelCBG label = control as LabelCBG;
                    ColoredSlider slider = control as ColoredSlider;
                    if (label != null && label.InternalSliderName == internalName)
                    {
                        label.RightLblText = value.ToString();
                    }
                    else if (slider != null && slider.InternalSliderName == internalName)
                    {
                        slider.Value = value;
                        slider.Enabled = true;
                    }
                }
            }
        }

        private static Control[] ToArray(ControlCollection controls)
        {
            Control[] array = new Control[controls.Count];
            controls.CopyTo(array, 0);
            return array;
        }

        private LabelCBG NewLabel(string internalName, string name, string jobValue, string deviceValue)
        {
            LabelCBG label = new LabelCBG();
            label.InternalSliderName = internalName;
            label.LeftLblText = name;
            label.CenterLblText = jobValue;
            label.RightLblText = deviceValue;
            label.LeftIndentation = 4;
            label.RightIndentation = 4;
            label.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            return label;
        }

        private void slider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (SliderValueChanged != null)
            {
                SliderValueChanged(((ColoredSlider)sender).InternalSliderName, e.value);
            }
        }
    }
}
