namespace MELTAZA.Vienna.Forms.Controls
{
    /// <summary>
    /// Handles OBSubTab.SelectedIndexChanging.
    /// </summary>
    public delegate void CISubTabEventHandler(object sender, CISubTabEventArgs e);
}
