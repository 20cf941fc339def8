/*
 * Fills a horizontal bar inside the base panel's inner area from the no-load position to the
 * current load, then frames the bar and draws the no-load and maximum marks across it. The base's
 * OnPaint calls OnPaintGauge first and draws its own frame afterwards. Each of the three load
 * setters invalidates, so the next paint uses the new value.
 */
using System;
using System.Drawing;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Shows the toe/heel load as a bar from -100 (heel) to 100 (toe) percent: the load
    /// (LoadPercentage) filled from the no-load line, the trailing peak (LoadSchleppzeiger) and the
    /// maximum toe load (MaxLoadPercentage) as lines. The colours ending in Dis are used while
    /// disabled; the load is drawn only while ZeroSettingOK or AllowZeroSetting.
    /// </summary>
    public class ToeHeelShadow : ShadowBasePanel
    {
        public enum Image_type
        {
            Facelift,
            CBrace
        }

        public enum PicType
        {
            CBrace,
            CLeg3rdMode
        }

        public enum ToeHeelPictureType
        {
            Standard,
            CBrace
        }

        private double load, maxLoad, loadSchleppzeiger;

        public double LoadPercentage
        {
            get { return load; }
            set { load = value; Invalidate(); }
        }

        public double MaxLoadPercentage
        {
            get { return maxLoad; }
            set { maxLoad = value; Invalidate(); }
        }

        public double LoadSchleppzeiger
        {
            get { return loadSchleppzeiger; }
            set { loadSchleppzeiger = value; Invalidate(); }
        }

        public bool ZeroSettingOK { get; set; }
        public bool AllowZeroSetting { get; set; }
        public Color NoLoadColor { get; set; }
        public Color NoLoadColorDis { get; set; }
        public Color MaxLoadColor { get; set; }
        public Color MaxLoadColorDis { get; set; }
        public Color LoadBorderColor { get; set; }
        public Color LoadBorderColorDis { get; set; }

        private int XOf(Rectangle bar, double percent)
        {
            // Clamps the percent to -100..100 and maps it linearly onto the bar's width. For a bar
            // at Left 10 with Width 200, a percent of 50 gives 10 + 150 * 200 / 200 = 160, and
            // -150 clamps to -100, which gives 10.
            return bar.Left + (int)((Math.Max(-100, Math.Min(100, percent)) + 100) * bar.Width / 200);
        }

        protected override void OnPaintGauge(Graphics g)
        {
            Rectangle inner = Inner;
            // The bar is 20 pixels high, centred vertically and 5 pixels in from each side.
            // Math.Max keeps its width at least 1 when the panel is very narrow.
            Rectangle bar = new Rectangle(inner.Left + 5, inner.Top + inner.Height / 2 - 10, Math.Max(1, inner.Width - 10), 20);
            int zero = XOf(bar, 0);
            // When neither flag is set, neither the fill nor the trailing-peak line is drawn; only
            // the frame, the no-load mark and the maximum mark appear.
            if (ZeroSettingOK || AllowZeroSetting)
            {
                int x = XOf(bar, load);
                using (Brush fill = new SolidBrush(Enabled ? Color.SteelBlue : Color.Gray))
                {
                    // Min and Abs let the fill grow in either direction from the zero position. A
                    // load of -40 fills leftwards, toward the heel side.
                    g.FillRectangle(fill, Math.Min(zero, x), bar.Top, Math.Abs(x - zero), bar.Height);
                }
                g.DrawLine(Pens.Black, XOf(bar, loadSchleppzeiger), bar.Top, XOf(bar, loadSchleppzeiger), bar.Bottom);
            }
            // Each pen is chosen by Enabled. The frame pen is 1 pixel wide; the no-load and
            // maximum pens are 2 pixels wide, and their lines reach 4 pixels above and below the
            // bar.
            using (Pen border = new Pen(Enabled ? LoadBorderColor : LoadBorderColorDis), noLoad = new Pen(Enabled ? NoLoadColor : NoLoadColorDis, 2), max = new Pen(Enabled ? MaxLoadColor : MaxLoadColorDis, 2))
            {
                g.DrawRectangle(border, bar);
                g.DrawLine(noLoad, zero, bar.Top - 4, zero, bar.Bottom + 4);
                g.DrawLine(max, XOf(bar, maxLoad), bar.Top - 4, XOf(bar, maxLoad), bar.Bottom + 4);
            }
        }
    }
}
