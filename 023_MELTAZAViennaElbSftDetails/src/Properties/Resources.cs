/*
 * Loads the plug-in's embedded resources by name through one shared ResourceManager, which is
 * created the first time any resource is read.
 */
using System.Drawing;
using System.Resources;

namespace MELTAZA.ELNOREN.Tools.Properties
{
    /// <summary>
    /// The plug-in's resources (Resources.resx): the CE mark that DetailsControl shows.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The first read creates the manager and later reads reuse it.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("MELTAZA.ELNOREN.Tools.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap CE_Symbol
        {
            get
            {
                // GetObject returns null for a missing name, so this property then returns null.
                return (Bitmap)ResourceManager.GetObject("CE_Symbol");
            }
        }
    }
}
