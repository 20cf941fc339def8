/*
 * Lists the kinds of printout, with explicit integer values from zero to five.
 */
namespace MELTAZA.ELNOREN.Printing
{
    public enum PrintoutType
    {
        NotAnOrder = 0,
        Order = 1,
        CopyOfOrder = 2,
        Final = 3,
        TrainingFile = 4,
        DeliveryConfirm = 5
    }
}
