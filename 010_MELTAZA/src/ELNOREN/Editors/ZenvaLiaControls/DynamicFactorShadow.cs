using System;
using System.Drawing;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Schematic of the damping over the knee angle: no damping up to NoDampingAngle, then
    /// rising with the slider's value (SliderValue, 0 to 100) from MinDampingColor to
    /// MaxDampingColor. Simple tells the device kind; a negative SliderValue draws no curve.
    /// </summary>
    public class DynamicFactorShadow : ShadowBasePanel
    {
        private double sliderValue = -1, noDampingAngle;
        private DynamicFactor.CLegType simple;

        public DynamicFactor.CLegType Simple
        {
            get { return simple; }
            set { simple = value; Invalidate(); }
        }

        public double SliderValue
        {
            get { return sliderValue; }
            set { sliderValue = value; Invalidate(); }
        }

        public double NoDampingAngle
        {
            get { return noDampingAngle; }
            set { noDampingAngle = value; Invalidate(); }
        }

        public Color MinDampingColor { get; set; }
        public Color MaxDampingColor { get; set; }

        protected override void OnPaintGauge(Graphics g)
        {
            if (sliderValue < 0)
            {
                return;
            }
            Rectangle inner = Inner;
            int x0 = inner.Left + (int)(Math.Min(90, noDampingAngle) * inner.Width / 90);
            int y = inner.Bottom - (int)(Math.Min(100, sliderValue) * inner.Height / 100);
            using (Pen low = new Pen(MinDampingColor, 2), high = new Pen(MaxDampingColor, 2))
            {
                g.DrawLine(low, inner.Left, inner.Bottom, x0, inner.Bottom);
                g.DrawLine(high, x0, inner.Bottom, inner.Right, y);
            }
        }
    }
}
