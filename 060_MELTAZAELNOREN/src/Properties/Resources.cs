/*
 * Hands out the log-on dialogs' pictures by name from the assembly's embedded resources, through
 * one ResourceManager made on first read and kept for every later read.
 */
using System.Drawing;
using System.Resources;

namespace MELTAZA.ELNOREN.Forms.Properties
{
	/// <summary>
	/// The pictures of the log-on dialogs (Resources.resx beside this file).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceManager;

		private static ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
				{
					resourceManager = new ResourceManager("MELTAZA.ELNOREN.Forms.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceManager;
			}
		}

		internal static Bitmap warning
		{
			// The cast assumes the entry named "warning" holds an image; GetObject returns null
			// when no entry has that name.
			get { return (Bitmap)ResourceManager.GetObject("warning"); }
		}

		internal static Bitmap EvvoDorSlogan
		{
			get { return (Bitmap)ResourceManager.GetObject("EvvoDorSlogan"); }
		}
	}
}
