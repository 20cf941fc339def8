// Stand-in for ActiveReports (DataDynamics.ActiveReports.Document): one page of a run report: its
// paper size and the controls on it, each with the page position (inches) of its section's top
// left.
using System.Collections.Generic;
using System.Drawing;

namespace DataDynamics.ActiveReports.Document
{
	public class Page
	{
		private readonly List<KeyValuePair<ARControl, PointF>> items = new List<KeyValuePair<ARControl, PointF>>();

		public Page(float width, float height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>Paper width in inches.</summary>
		public float Width { get; private set; }

		/// <summary>Paper height in inches.</summary>
		public float Height { get; private set; }

		internal void Add(ARControl control, PointF origin)
		{
			items.Add(new KeyValuePair<ARControl, PointF>(control, origin));
		}

		/// <summary>
		/// Draws the page with its top left at the device position given, scale device units per
		/// inch.
		/// </summary>
		public void Draw(Graphics g, PointF topLeft, float scale)
		{
			foreach (KeyValuePair<ARControl, PointF> item in items)
			{
				item.Key.Draw(g, new PointF(topLeft.X + item.Value.X * scale, topLeft.Y + item.Value.Y * scale), scale);
			}
		}
	}
}
