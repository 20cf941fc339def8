namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// Which picture of the knee device a CLegPictureBox shows (device kind).
    /// </summary>
    public enum PictureType
    {
        Standard,
        CBrace,
        _30_0_0
    }
}
