/*
 * Search field choices coded 0 to 12; ComboBoxItem pairs one of them with the text a combo box
 * shows.
 */
namespace MELTAZA.ELNOREN.Forms
{
    internal enum ProdSearch
    {
        ProductionNumber = 0,
        City = 1,
        PostCode = 2,
        CustomerNumber = 3,
        JobStatus = 4,
        JobCreated = 5,
        JobReference = 6,
        CompanyName = 7,
        PatientName = 8,
        NoFilter = 9,
        PatReference = 10,
        OrderReference = 11,
        OrderID = 12
    }
}
