// Stand-in for ActiveReports (DataDynamics.ActiveReports): the base of the report controls.
// Positions and sizes are in inches from the top left of the control's section.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DataDynamics.ActiveReports
{
	public abstract class ARControl
	{
		private string name = "";
		private object tag;
		private bool visible = true;
		private float left, top, width, height;
		private string dataField = "";

		public string Name { get { return name; } set { name = value; } }
		public object Tag { get { return tag; } set { tag = value; } }
		public bool Visible { get { return visible; } set { visible = value; } }
		public virtual float Left { get { return left; } set { left = value; } }
		public virtual float Top { get { return top; } set { top = value; } }
		public virtual float Width { get { return width; } set { width = value; } }
		public virtual float Height { get { return height; } set { height = value; } }
		public string DataField { get { return dataField; } set { dataField = value; } }

		public PointF Location
		{
			get { return new PointF(Left, Top); }
			set { Left = value.X; Top = value.Y; }
		}

		public SizeF Size
		{
			get { return new SizeF(Width, Height); }
			set { Width = value.Width; Height = value.Height; }
		}

		/// <summary>
		/// Lowest point of the control in its section (a line's lower end).
		/// </summary>
		internal virtual float Bottom
		{
			get { return Top + Height; }
		}

		/// <summary>
		/// Draws the control; origin is the device position of its section's top left and scale
		/// the device units per inch.
		/// </summary>
		internal abstract void Draw(Graphics g, PointF origin, float scale);

		internal RectangleF Bounds(PointF origin, float scale)
		{
			return new RectangleF(origin.X + Left * scale, origin.Y + Top * scale, Width * scale, Height * scale);
		}

		/// <summary>
		/// A pen of the given style; weight in points, as a report line's weight.
		/// </summary>
		internal static Pen MakePen(Color color, float weight, LineStyle style, float scale)
		{
			Pen pen = new Pen(color, System.Math.Max(1f, weight * scale / 72f));
			switch (style)
			{
				case LineStyle.Dash: pen.DashStyle = DashStyle.Dash; break;
				case LineStyle.Dot: pen.DashStyle = DashStyle.Dot; break;
				case LineStyle.DashDot: pen.DashStyle = DashStyle.DashDot; break;
				case LineStyle.DashDotDot: pen.DashStyle = DashStyle.DashDotDot; break;
			}
			return pen;
		}

		/// <summary>
		/// The font at the device size (the report's fonts are in points).
		/// </summary>
		internal static Font ScaleFont(Font font, float scale)
		{
			return new Font(font.FontFamily, System.Math.Max(1f, font.SizeInPoints * scale / 72f), font.Style, GraphicsUnit.Pixel);
		}
	}
}
