/*
 * Declares a delegate for handlers that take only the sender.
 */
namespace MELTAZA.ELNOREN.Data
{
    public delegate void OnCancelDBImport(object sender);
}
