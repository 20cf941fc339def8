namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Kind of a ZenvaLiaMsgBox message.
    /// </summary>
    public enum MessageType
    {
        MESSAGE,
        Information,
        OK
    }
}
