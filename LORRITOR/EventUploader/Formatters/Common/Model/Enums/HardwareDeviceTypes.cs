/*
 * Converts ADL hardware device types into the uploader's hardware device enum. Its explicit
 * numbers differ from the FileTypes codes for the same device names.
 */
using WeR.Infrastructure.Enums.Adl;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public static class HardwareDeviceTypesExtensions
    {
        /// <summary>
        /// Ten ADL types map by name, with EpPlus becoming EPPlus. Every other input takes the
        /// default branch and becomes ControlPanel, which is 0.
        /// </summary>
        public static HardwareDeviceTypes ToHardwareDeviceTypes(this AdlHardwareDeviceTypeEnum value)
        {
            switch (value)
            {
                case AdlHardwareDeviceTypeEnum.PIRMotionDetector: return HardwareDeviceTypes.PIRMotionDetector;
                case AdlHardwareDeviceTypeEnum.IPD: return HardwareDeviceTypes.IPD;
                case AdlHardwareDeviceTypeEnum.SPB: return HardwareDeviceTypes.SPB;
                case AdlHardwareDeviceTypeEnum.SK2: return HardwareDeviceTypes.SK2;
                case AdlHardwareDeviceTypeEnum.MGLS: return HardwareDeviceTypes.MGLS;
                case AdlHardwareDeviceTypeEnum.EP: return HardwareDeviceTypes.EP;
                case AdlHardwareDeviceTypeEnum.TI: return HardwareDeviceTypes.TI;
                case AdlHardwareDeviceTypeEnum.EPA: return HardwareDeviceTypes.EPA;
                case AdlHardwareDeviceTypeEnum.EpPlus: return HardwareDeviceTypes.EPPlus;
                case AdlHardwareDeviceTypeEnum.MDsense: return HardwareDeviceTypes.MDsense;
                default:
                    return HardwareDeviceTypes.ControlPanel;
            }
        }
    }

    /// <summary>
    /// Of these thirteen members, ToHardwareDeviceTypes returns only the first eleven and never NXP
    /// or MDsenseRadar, which are numbered above 1000.
    /// </summary>
    public enum HardwareDeviceTypes
    {
        ControlPanel = 0,
        PIRMotionDetector = 1,
        IPD = 38,
        SPB = 43,
        SK2 = 55,
        MGLS = 57,
        EP = 65,
        TI = 68,
        EPA = 69,
        EPPlus = 73,
        MDsense = 79,
        NXP = 1001,
        MDsenseRadar = 1002
    }
}
