using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// A horizontal slider for one parameter of the knee device (InternalSliderName). Its track
    /// shows GradientImage (or a plain track) with a thumb at Value. Value stays within MinValue
    /// and MaxValue and on the Increment steps from MinValue. Dragging the thumb, clicking the
    /// track or the arrow keys change it; ValueChanged is raised when the user has chosen a new
    /// value (mouse released, key pressed), not when code sets the value.
    /// </summary>
    public class ColoredSlider : Control
    {
        private int minValue;
        private int maxValue = 100;
        private int increment = 1;
        private int value;
        private int valueAtPress;
        private bool dragging;

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public ColoredSlider()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            this.Size = new Size(200, 30);
        }

        public string InternalSliderName { get; set; }

        public Image GradientImage { get; set; }

        public int MinValue
        {
            get { return minValue; }
            set { minValue = value; Value = this.value; }
        }

        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; Value = this.value; }
        }

        public decimal Increment
        {
            get { return increment; }
            set { increment = Math.Max(1, (int)value); Value = this.value; }
        }

        /// <summary>The value, held within the limits and on the steps.</summary>
        public int Value
        {
            get { return value; }
            set
            {
                int v = Math.Max(minValue, Math.Min(maxValue, value));
                v = minValue + (v - minValue) / increment * increment;
                if (v != this.value)
                {
                    this.value = v;
                    Invalidate();
                }
            }
        }

        /// <summary>Sets limits, value and step at once (the device's values of a slider).</summary>
        public void setValues(int max, int min, int value, int step)
        {
            maxValue = max;
            minValue = min;
            increment = Math.Max(1, step);
            Value = value;
            Invalidate();
        }

        private Rectangle Track
        {
            get { return new Rectangle(8, Height / 2 - 4, Math.Max(1, Width - 16), 8); }
        }

        private int ValueAt(int x)
        {
            if (maxValue <= minValue)
            {
                return minValue;
            }
            double part = (x - Track.Left) / (double)Track.Width;
            return minValue + (int)Math.Round(part * (maxValue - minValue) / increment) * increment;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle track = Track;
            if (GradientImage != null)
            {
                e.Graphics.DrawImage(GradientImage, track);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.LightSteelBlue, track);
            }
            e.Graphics.DrawRectangle(Pens.SteelBlue, track);
            int x = maxValue > minValue ? track.Left + (int)((value - minValue) * (long)track.Width / (maxValue - minValue)) : track.Left;
            Rectangle thumb = new Rectangle(x - 5, 2, 10, Height - 4);
            e.Graphics.FillRectangle(Enabled ? Brushes.RoyalBlue : Brushes.Gray, thumb);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Focus();
                dragging = true;
                valueAtPress = value;
                Value = ValueAt(e.X);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                Value = ValueAt(e.X);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragging)
            {
                dragging = false;
                if (value != valueAtPress)
                {
                    OnValueChanged(new ValueChangedEventArgs(value));
                }
            }
            base.OnMouseUp(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            int old = value;
            if (e.KeyCode == Keys.Left)
            {
                Value = value - increment;
            }
            else if (e.KeyCode == Keys.Right)
            {
                Value = value + increment;
            }
            if (value != old)
            {
                OnValueChanged(new ValueChangedEventArgs(value));
            }
            base.OnKeyDown(e);
        }

        protected virtual void OnValueChanged(ValueChangedEventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }
    }
}
