// Stand-in for ActiveReports (DataDynamics.ActiveReports): the value types of the report
// controls' properties that 049 sets and copies.
namespace DataDynamics.ActiveReports
{
	/// <summary>Horizontal text alignment of a label (049 casts 0, 1, 2 to it).</summary>
	public enum TextAlignment { Left = 0, Right = 1, Center = 2, Justify = 3 }

	public enum VerticalTextAlignment { Top, Middle, Bottom }

	/// <summary>Style of a drawn line: a report line, a shape's or picture's border, a chart line.</summary>
	public enum LineStyle { Transparent, Solid, Dash, Dot, DashDot, DashDotDot }

	public enum ShapeType { Rectangle, Ellipse, RoundRect }

	public enum PictureAlignment { TopLeft, TopRight, Center, BottomLeft, BottomRight }

	public enum SizeModes { Clip, Stretch, Zoom }
}
