namespace MELTAZA.ELNOREN.Communication
{
    /// <summary>
    /// The step that a command sent by BackgroundEditor belongs to; it chooses the handler of the answer.
    /// </summary>
    public enum complexCommands
    {
        None,
        PWLines,
        SendHeader,
        SendRuleSet,
        SendSliders,
        BatteryState,
        SendAngleLoad,
        SetSliderValue,
        ZeroSetting,
        StandMode,
        SecureMode,
        MaxLoadP,
        WriteUser
    }
}
