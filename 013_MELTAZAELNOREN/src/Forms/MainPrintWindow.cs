/*
 * Declares delegate signatures for company-choice, list-refresh and save-current-job callbacks,
 * and an int-backed enum naming eight tab pages.
 */
namespace MELTAZA.ELNOREN.Forms
{
    #region CompanyModifiedEvent
    public delegate void CompanyChoiceEventHandler(object sender, CompanyChoiceEventArgs e);
    public delegate void OnRefreshLists(object sender);
    public delegate void OnSaveCurrentJob(object sender);
    #endregion

    /// <summary>
    /// The explicit values run from 0 to 7 with no gaps.
    /// </summary>
    public enum TabPages : int
    {
        tabPageGeneral = 0,
        tabPageCompany = 1,
        tabPageCountry = 2,
        tabPageEmail = 3,
        tabPageAddress = 4,
        tabPageOrder = 5,
        tabPageDatabase = 6,
        tabPageProduction = 7,
    }

}
