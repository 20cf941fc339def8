using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// A label of the knee-device editors that grows with its (translated) text.
    /// </summary>
    public class AutoSizeLabel : Label
    {
        public AutoSizeLabel()
        {
            this.AutoSize = true;
        }
    }
}
