/*
 * Declares an empty public class that has no members.
 */
namespace MELTAZA.ELNOREN.Editors
{
    public class WMsgs
    {
    }
}
