// Stand-in for ActiveReports (DataDynamics.ActiveReports): a band of a report; its controls are
// placed from its top left, in inches.
namespace DataDynamics.ActiveReports
{
	public class Section
	{
		private readonly ControlCollection controls = new ControlCollection();

		public string Name { get; set; }
		public float Height { get; set; }

		public ControlCollection Controls
		{
			get { return controls; }
		}

		/// <summary>
		/// Grows (or, with shrink, also shrinks) the section to the lowest of its controls.
		/// </summary>
		public void SizeToFit(bool shrink)
		{
			float bottom = 0;
			foreach (ARControl c in controls)
			{
				if (c.Bottom > bottom)
				{
					bottom = c.Bottom;
				}
			}
			if (shrink || bottom > Height)
			{
				Height = bottom;
			}
		}

		/// <summary>
		/// The kind of band written in the layout (Detail for the detail section).
		/// </summary>
		internal virtual string Type
		{
			get { return "Section"; }
		}
	}
}
