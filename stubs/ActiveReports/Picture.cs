// Stand-in for ActiveReports (DataDynamics.ActiveReports): an image box.
using System.Drawing;

namespace DataDynamics.ActiveReports
{
	public class Picture : ARControl
	{
		private Color backColor = Color.Transparent;
		private Color lineColor = Color.Black;
		private LineStyle lineStyle = LineStyle.Transparent;
		private float lineWeight = 1f;
		private SizeModes sizeMode = SizeModes.Zoom;

		public Image Image { get; set; }
		public Color BackColor { get { return backColor; } set { backColor = value; } }
		public Color LineColor { get { return lineColor; } set { lineColor = value; } }
		public LineStyle LineStyle { get { return lineStyle; } set { lineStyle = value; } }
		public float LineWeight { get { return lineWeight; } set { lineWeight = value; } }
		public SizeModes SizeMode { get { return sizeMode; } set { sizeMode = value; } }
		public PictureAlignment PictureAlignment { get; set; }
		public string Description { get; set; }
		public string HyperLink { get; set; }
		public string Title { get; set; }

		internal override void Draw(Graphics g, PointF origin, float scale)
		{
			RectangleF r = Bounds(origin, scale);
			if (backColor.A != 0)
			{
				using (Brush b = new SolidBrush(backColor))
				{
					g.FillRectangle(b, r);
				}
			}
			if (Image != null)
			{
				// The image always sits at the box's top left here, whereas the library places it
				// by PictureAlignment.
				RectangleF target = r;
				if (sizeMode == SizeModes.Zoom && Image.Width > 0 && Image.Height > 0)
				{
					float f = System.Math.Min(r.Width / Image.Width, r.Height / Image.Height);
					target = new RectangleF(r.X, r.Y, Image.Width * f, Image.Height * f);
				}
				else if (sizeMode == SizeModes.Clip)
				{
					target = new RectangleF(r.X, r.Y, Image.Width * scale / Image.HorizontalResolution, Image.Height * scale / Image.VerticalResolution);
				}
				g.DrawImage(Image, target);
			}
			if (lineStyle != LineStyle.Transparent)
			{
				using (Pen pen = MakePen(lineColor, lineWeight, lineStyle, scale))
				{
					g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
				}
			}
		}
	}
}
