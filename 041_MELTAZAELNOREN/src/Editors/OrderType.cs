/*
 * Two order purposes, sending or review, with explicit values zero and one.
 */
namespace MELTAZA.ELNOREN.Editors
{
    public enum OrderType
    {
        forSending = 0,
        forReview = 1
    }
}
