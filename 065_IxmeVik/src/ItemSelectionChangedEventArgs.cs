/*
 * Pairs the previously selected item with the newly selected one, both set once by the constructor
 * and then read-only.
 */
namespace IxmeVik
{
    public class ItemSelectionChangedEventArgs
    {
        ZenleViaItem m_oPreviouslySelectedItem;
        ZenleViaItem m_oSelectedItem;

        /// <summary>
        /// The previous item comes first, and nulls are stored unchecked.
        /// </summary>
        public ItemSelectionChangedEventArgs(ZenleViaItem oPreviouslySelectedItem, ZenleViaItem oSelectedItem)
        {
            m_oPreviouslySelectedItem = oPreviouslySelectedItem;
            m_oSelectedItem = oSelectedItem;
        }

        public ZenleViaItem PreviouslySelectedItem
        {
            get{ return m_oPreviouslySelectedItem; }
        }

        public ZenleViaItem SelectedItem
        {
            get{ return m_oSelectedItem; }
        }
    }
}
