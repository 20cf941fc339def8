using System;
using System.Drawing;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Schematic of the flexion damping: the damping at the start (StartDamping) rising by its
    /// progression (DampingProgression), both slider values.
    /// </summary>
    public class DampingShadow : ShadowBasePanel
    {
        public enum PicType
        {
            CBrace,
            CLeg3rdMode
        }

        private double startDamping, dampingProgression;

        public double StartDamping
        {
            get { return startDamping; }
            set { startDamping = value; Invalidate(); }
        }

        public double DampingProgression
        {
            get { return dampingProgression; }
            set { dampingProgression = value; Invalidate(); }
        }

        protected override void OnPaintGauge(Graphics g)
        {
            Rectangle inner = Inner;
            int y0 = inner.Bottom - (int)(Math.Max(0, Math.Min(255, startDamping)) * inner.Height / 255);
            int y1 = y0 - (int)(Math.Max(0, Math.Min(255, dampingProgression)) * (y0 - inner.Top) / 255);
            using (Pen curve = new Pen(Enabled ? Color.RoyalBlue : Color.Gray, 2))
            {
                g.DrawLine(curve, inner.Left, y0, inner.Right, y1);
            }
        }
    }
}
