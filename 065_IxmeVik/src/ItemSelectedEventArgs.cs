/*
 * Wraps one selected ZenleViaItem, which is set once by the constructor and then exposed
 * read-only.
 */
namespace IxmeVik
{
    public class ItemSelectedEventArgs
    {
        ZenleViaItem selectedItem;

        public ItemSelectedEventArgs(ZenleViaItem selectedItem)
        {
            this.selectedItem = selectedItem;
        }

        public ZenleViaItem SelectedItem
        {
            get { return selectedItem; }
        }
    }
}
