using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// The editors' message box (help texts and notes): a RoundedRectangleForm shown over its
    /// owner without blocking it. With a wait time it closes itself after that many seconds. Only
    /// one is open at a time; Hide closes it.
    /// </summary>
    public static class ZenvaLiaMsgBox
    {
        private static RoundedRectangleForm current;

        public static void Show(IWin32Window owner, string title, string text)
        {
            Show(owner, title, text, MessageType.MESSAGE, 0);
        }

        public static void Show(IWin32Window owner, string title, string text, MessageType type, int wait_time)
        {
            Hide();
            current = new RoundedRectangleForm(title, text);
            if (wait_time > 0)
            {
                Timer timer = new Timer();
                timer.Interval = wait_time * 1000;
                RoundedRectangleForm form = current;
                timer.Tick += delegate
                {
                    timer.Dispose();
                    form.Close();
                };
                timer.Start();
            }
            current.Show(owner);
        }

        public static void Hide()
        {
            if (current != null && !current.IsDisposed)
            {
                current.Close();
            }
            current = null;
        }
    }
}
