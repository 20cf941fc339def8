/// <summary>
/// Locator type for the embedded toolbox bitmap
/// </summary>
internal class ResourceFinder
{
    /// <summary>
    /// Has no members; ToolboxBitmap uses only this type to locate the embedded bitmap.
    /// </summary>
    public ResourceFinder()
    {
    }
}
