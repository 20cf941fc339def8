/*
 * Lists the three outcomes that the update helpers return to report what happened to the blob.
 */
namespace MELTAZA.ELNOREN.Data {
    public enum CompatibilityStatus {
        NoUpdateRequired, NoUpdatePossible, UpdateOccurred
    }
}
