namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// Why a device restarted, as the panel sends it in two hex digits.
    /// </summary>
    public enum RestartReasonCodes
    {
        Unknown,
        PowerUp,
        PowerUp_MemoryCorruptOrNoKey,
        Brownout,
        External,
        ResetCommand,
        Software,
        Software_HardFault,
        UserReset,
        PowerOnSmokeResetEvent,
        SmokeChamberResetEvent,
        SmartTestFailResetEvent,
        SmartTestResetEvent,
        NormalSmokeClearedEvent,
        CosDetectorResetEvent,
        SmartCosTestFailResetEvent
    }
}
