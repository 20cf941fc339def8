/*
 * Extends IEditor with one settable designer control name.
 */
namespace MELTAZA.ELNOREN.Editors
{
    public interface ILegacyEditor : IEditor
    {
        string DesignerControlName { get; set; }
    }
}
