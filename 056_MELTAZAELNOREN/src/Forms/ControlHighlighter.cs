using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;



using MELTAZA.ELNOREN.Forms.Controls;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// Saves a control's colours before highlighting and puts them back on unhighlight.
	/// Section-header handles keep separate expanded and collapsed colour pairs, so they are
	/// handled apart from ordinary controls.
	/// </summary>
	internal class ControlHighlighter
	{
		private Color originalBackColour;
		private Color originalForeColour;
		
		private Color highlightBackColour;
		private Color highlightForeColour;

		private Control control;
		private bool isHighlighted;

		/// <summary>
		/// Expanded state as it was when the colours were saved; the restore writes to this same
		/// pair even if the handle has been toggled since.
		/// </summary>
		private bool handleControlExpanded;

		/// <summary>
		/// Highlights SelectionHandle Controls using SystemColors
		/// </summary>
		/// <param name="whichControl">The control to highlight/unhighlight</param>
		public ControlHighlighter(Control whichControl) : this(whichControl, SystemColors.Highlight, SystemColors.HighlightText)
		{
		}
		
		/// <summary>
		/// Highlights SelectionHandle Controls using your colours
		/// </summary>
		/// <param name="whichControl">The control to highlight/unhighlight</param>
		/// <param name="highlightBackColour">The colour to highlight with</param>
		/// <param name="highlightForeColour">The colour to highlight with</param>
		public ControlHighlighter(Control whichControl, Color highlightBackColour, Color highlightForeColour)
		{
			this.highlightBackColour = highlightBackColour;
			this.highlightForeColour = highlightForeColour;

			control = whichControl;
			isHighlighted = false;
		}
		
		private void ExtractOriginalControlColours()
		{
			if (control != null)
			{
				// Matched by the runtime type name, so a subclass with another name falls to the
				// default branch and only its ForeColor and BackColor are used.
				switch (control.GetType().Name) 
				{
					// Data grids are left alone: nothing is saved and nothing is changed.
					case "DataGrid": 
						break;

					case "SelectionHandle":
					// Both names are cast to SelectionHandle, so a control with either name must
					// derive from it or the cast throws.
					case "InterrogatorHandle":
						handleControlExpanded = ((SelectionHandle)control).IsExpanded;
						if (((SelectionHandle)control).IsExpanded)
						{
							originalForeColour = ((SelectionHandle)control).ExpandedHeaderForeColor;
							originalBackColour = ((SelectionHandle)control).ExpandedHeaderBackColor;
						} 
						else
						{
							originalForeColour = ((SelectionHandle)control).CollapsedHeaderForeColor;
							originalBackColour = ((SelectionHandle)control).CollapsedHeaderBackColor;
						}
						break;
					default: 
						originalForeColour = control.ForeColor;
						originalBackColour = control.BackColor;
						break;
				}
			}
		}
		private void ChangeControlColours(Color newBackColour, Color newForeColour)
		{
			if (control != null)
			{
				switch (control.GetType().Name)
				{
					case "DataGrid":
						break;

					case "SelectionHandle":
					case "InterrogatorHandle":
						if (handleControlExpanded) 
						{
							((SelectionHandle)control).ExpandedHeaderForeColor = newForeColour;
							((SelectionHandle)control).ExpandedHeaderBackColor = newBackColour;
							// Refresh repaints the header at once with the new colours.
							control.Refresh();
						}
						else
						{
							((SelectionHandle)control).CollapsedHeaderForeColor = newForeColour;
							((SelectionHandle)control).CollapsedHeaderBackColor = newBackColour;
							control.Refresh();
						}
						break;
					default:
						control.ForeColor = newForeColour;
						control.BackColor = newBackColour;
						break;
				}
			}
		}
		/// <summary>
		/// Highlights the control with your chosen colours
		/// </summary>
		public void HighlightControl()
		{
			// Colours are saved only on the first highlight, so calling it twice does not save the
			// highlight colours as the originals.
			if (!isHighlighted) 
			{ 
				ExtractOriginalControlColours();
			}

			ChangeControlColours(highlightBackColour, highlightForeColour);
			isHighlighted = true;
		}
		/// <summary>
		/// UnHighlights the control to its original colours
		/// </summary>
		public void UnHighlightControl()
		{
			// Before any highlight the saved colours are still default (empty) values, and those
			// are what get written.
			ChangeControlColours(originalBackColour, originalForeColour);
			isHighlighted = false;
		}

		/// <summary>
		/// The colour with which the control will be unHighlighted to
		/// </summary>
		public Color UnHighlightForeColour
		{
			get
			{
				return originalForeColour;
			}
		}
		/// <summary>
		/// The colour with which the control will be unHighlighted to
		/// </summary>
		public Color UnHighlightBackColour
		{
			get
			{
				return originalBackColour;
			}
		}
		/// <summary>
		/// The colour with which the control will be highlighted with
		/// </summary>
		public Color HighlightBackColour
		{
			get
			{
				return highlightBackColour;
			}
			set
			{
				highlightBackColour = value;
			}
		}
		/// <summary>
		/// The colour with which the control will be highlighted with
		/// </summary>
		public Color HighlightForeColour
		{
			get
			{
				return highlightForeColour;
			}
			set
			{
				highlightForeColour = value;
			}
		}
	}
}
