/*
 * Turns a data blob into an IEditor through one factory method.
 */
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Editors
{
    public interface IEditorLauncher
    {
        IEditor LaunchEditor(IDataAccessible datablob);
    }
}
