/*
 * A list view that saves and restores a zoom byte and a short position for an indexed view through
 * static ElbbowEMG calls. LoadView stores the values those calls return when given 0xff and -1.
 * RestoreView sends the stored pair back. Unselect resets the pair to 0xff and -1.
 */
using System.Windows.Forms;
using MELTAZA.TORTALIN.ValvoVik.EMG;



namespace MELTAZA.TORTALIN.ArchiveData
{
    public class MyListView : ListView
    {
        // record system selected index
        private int _SelectedIndex = -1;

        // zoom ratio
        private byte _zoom = 0xff;

        // pos value
        private short _nPos = -1;

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
			int count = this.SelectedItems.Count;
			            
            base.OnItemSelectionChanged (e);
        }

        internal void RestoreView(byte idx)
        {
            // If LoadView has not run since construction or Unselect, this sends the defaults 0xff
            // and -1.
            ElbbowEMG.SetEMGZoom(idx, _zoom);
            ElbbowEMG.DLLSetEMGPos(idx, _nPos);
        }

        internal void LoadView(byte idx)
        {
            _zoom = ElbbowEMG.SetEMGZoom(idx, 0xff);
            _nPos = ElbbowEMG.DLLSetEMGPos(idx, -1);
        }

        internal void Unselect()
        {
            _SelectedIndex = -1;
            _zoom = 0xff;
            _nPos = -1;
        }
    }
}
