namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The hardware of an ADL device.
    /// </summary>
    public enum AdlHardwareDeviceTypeEnum
    {
        PIRMotionDetector,
        IPD,
        SPB,
        SK2,
        MGLS,
        EP,
        TI,
        EPA,
        EpPlus,
        MDsense
    }
}
