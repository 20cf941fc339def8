using System;
using System.Drawing;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Shows the knee angle: a quarter arc from 0 (ArcZeroColor) to 90 degrees (ArcNinetyColor)
    /// drawn in BowColor, a hand at Angle and a thin hand at the trailing peak
    /// (AngleSchleppzeiger), over LegImg (LegImgDis while disabled). The colours ending in Dis are
    /// used while disabled; the hands are drawn only while ZeroSettingOK or AllowZeroSetting.
    /// </summary>
    public class KneeArcShadow : ShadowBasePanel
    {
        public enum ArcPictureType
        {
            C2,
            CBrace,
            CFacelift,
            Compact
        }

        public enum Image_type
        {
            Standard,
            Compact,
            Facelift,
            CBrace
        }

        public enum PicType
        {
            CBrace,
            CLeg2ndMode,
            CLeg3rdMode
        }

        private double angle, angleSchleppzeiger;

        public double Angle
        {
            get { return angle; }
            set { angle = value; Invalidate(); }
        }

        public double AngleSchleppzeiger
        {
            get { return angleSchleppzeiger; }
            set { angleSchleppzeiger = value; Invalidate(); }
        }

        public bool ZeroSettingOK { get; set; }
        public bool AllowZeroSetting { get; set; }
        public Image LegImg { get; set; }
        public Image LegImgDis { get; set; }
        public Color BowColor { get; set; }
        public Color BowColorDis { get; set; }
        public Color ArcZeroColor { get; set; }
        public Color ArcZeroColorDis { get; set; }
        public Color ArcNinetyColor { get; set; }
        public Color ArcNinetyColorDis { get; set; }

        protected override void OnPaintGauge(Graphics g)
        {
            Rectangle inner = Inner;
            Image leg = Enabled ? LegImg : LegImgDis;
            if (leg != null)
            {
                g.DrawImage(leg, inner);
            }
            int radius = Math.Min(inner.Width, inner.Height) - 10;
            Point centre = new Point(inner.Left + 5, inner.Top + 5);
            Rectangle arc = new Rectangle(centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
            using (Pen bow = new Pen(Enabled ? BowColor : BowColorDis, 3))
            {
                g.DrawArc(bow, arc, 0, 90);
            }
            using (Brush zero = new SolidBrush(Enabled ? ArcZeroColor : ArcZeroColorDis), ninety = new SolidBrush(Enabled ? ArcNinetyColor : ArcNinetyColorDis))
            {
                g.FillEllipse(zero, centre.X + radius - 4, centre.Y - 4, 8, 8);
                g.FillEllipse(ninety, centre.X - 4, centre.Y + radius - 4, 8, 8);
            }
            if (ZeroSettingOK || AllowZeroSetting)
            {
                DrawHand(g, centre, radius, angleSchleppzeiger, 1);
                DrawHand(g, centre, radius, angle, 3);
            }
        }

        private void DrawHand(Graphics g, Point centre, int radius, double degrees, int width)
        {
            double rad = Math.Max(0, Math.Min(90, degrees)) * Math.PI / 180;
            using (Pen hand = new Pen(Enabled ? Color.Black : Color.Gray, width))
            {
                g.DrawLine(hand, centre, new Point(centre.X + (int)(radius * Math.Cos(rad)), centre.Y + (int)(radius * Math.Sin(rad))));
            }
        }
    }
}
