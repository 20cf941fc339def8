/*
 * Keeps one tooltip per target control, keyed by the control's Name. Adding a tooltip for a name
 * already present replaces the earlier entry, so controls that share a Name, including an empty
 * one, overwrite each other. The three-argument overload passes a null thumbnail.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IxmeVik
{
	public class OBTooltipManager
	{
		private Hashtable tooltips;
		public OBTooltipManager()
		{
			tooltips = new Hashtable();
		}
		
		public OBTooltip AddTooltip(OBTooltip tooltip)
		{
			if (tooltips.ContainsKey(tooltip.TargetControl.Name))
			{
				tooltips.Remove(tooltip.TargetControl.Name);
			}
			tooltips.Add(tooltip.TargetControl.Name, tooltip);
			return tooltip;
		}

		public OBTooltip AddTooltip(Control targetControl, string header, string description, Image thumbnail)
		{
			OBTooltip tt = new OBTooltip(targetControl, header, description, thumbnail);
			AddTooltip(tt);
			return tt;
		}
		
		public OBTooltip AddTooltip(Control targetControl, string header, string description)
		{
			return AddTooltip (targetControl, header, description, null);
		}
	}
}
