using System.ComponentModel;

namespace MELTAZA.Vienna.Forms.Controls
{
    /// <summary>
    /// Raised by OBSubTab before the selected page changes; setting Cancel keeps the page.
    /// </summary>
    public class CISubTabEventArgs : CancelEventArgs
    {
        private readonly int newIndex;

        public CISubTabEventArgs(int newIndex)
        {
            this.newIndex = newIndex;
        }

        public int NewIndex
        {
            get { return newIndex; }
        }
    }
}
