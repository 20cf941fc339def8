namespace MELTAZA.ELNOREN.Communication
{
    /// <summary>
    /// Device type of the knee device, as BackgroundEditor tells it from the ruleset name (or the job).
    /// </summary>
    public enum cLegTypes
    {
        Undefined,
        CLegBasic,
        CLeg2ndMode,
        CLeg2ndStandMode,
        CLegFacelift,
        CompactBasic,
        CompactNeu,
        CPuls,
        CBrace,
        CBraceUndefined,
        ERROR
    }
}
