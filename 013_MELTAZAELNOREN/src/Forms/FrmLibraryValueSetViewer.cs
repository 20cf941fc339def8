/*
 * Shows a list of library value sets in a drop-down and the values of the selected set in a grid.
 * Assigning LibraryValueSets rebinds the drop-down, a change of selection rebinds the grid, and
 * Refresh rebinds both. The clear button empties the stored list itself, which is the same
 * instance the caller assigned, and then refreshes so that both views show empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Forms
{
    public partial class FrmLibraryValueSetViewer : Form
    {
        IList<ILibraryValueSet> libraryValueSets;
        public FrmLibraryValueSetViewer()
        {
            InitializeComponent();
        }

        public IList<ILibraryValueSet> LibraryValueSets
        {
            get
            {
                return libraryValueSets;
            }
            set
            {
                libraryValueSets = value;
                BindCombo();
            }
        }

        private void BindCombo()
        {
            // Setting DataSource to null first forces a full rebind, so items added to or removed
            // from the same list instance are shown.
            cmbLibraryValueSets.DataSource = null;
            cmbLibraryValueSets.DataSource = libraryValueSets;
        }

        private void BindGrid()
        {
            // When nothing is selected or the item is not a value set, the grid is cleared.
            if (cmbLibraryValueSets.SelectedItem != null && cmbLibraryValueSets.SelectedItem is ILibraryValueSet)
            {
                dgvLibraryValueSet.DataSource = ((ILibraryValueSet)cmbLibraryValueSets.SelectedItem).AllLibraryValues;
            }
            else
                dgvLibraryValueSet.DataSource = null;
        }

        public override void Refresh()
        {
            base.Refresh();
            BindCombo();
            BindGrid();
        }

        private void cmbLibraryValueSets_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindGrid();
        }

        private void btnClearList_Click(object sender, System.EventArgs e)
        {
            libraryValueSets.Clear();
            Refresh();
        }
     
    }
}
