namespace MELTAZA.ELNOREN.Editors
{
    /// <summary>
    /// Keeps the computer from going to standby while a knee device is connected: PreventAutoStandby
    /// on connecting, AllowautoStandby on closing the connection. Only Windows knows the request;
    /// elsewhere both calls do nothing.
    /// </summary>
    public static class StandbyHandler
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        public static void PreventAutoStandby()
        {
            SetState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
        }

        public static void AllowautoStandby()
        {
            SetState(ES_CONTINUOUS);
        }

        private static void SetState(uint flags)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
            {
                SetThreadExecutionState(flags);
            }
        }
    }
}
