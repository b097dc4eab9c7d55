/*
 * Converts infrastructure panel device types into the uploader's panel type, the type that
 * PanelDetails.Type carries.
 */
using WeR.Infrastructure.Enums;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public static class EupPanelDeviceTypesExtensions
    {
        /// <summary>
        /// Three panel types map directly, and any other value yields Unknown, which is 0.
        /// </summary>
        public static EupPanelDeviceTypes ToEupPanelDeviceTypes(this PanelDeviceTypes value)
        {
            switch (value)
            {
                case PanelDeviceTypes.Control_101_C7000:
                    return EupPanelDeviceTypes.C7000;
                case PanelDeviceTypes.ControlPanel:
                    return EupPanelDeviceTypes.CP;
                case PanelDeviceTypes.Virtual:
                    return EupPanelDeviceTypes.Virtual;
            }

            return EupPanelDeviceTypes.Unknown;
        }
    }

    /// <summary>
    /// CP is 1, C7000 is 2 and Virtual is 3, matching the numbers that the PanelDetails summary
    /// lists.
    /// </summary>
    public enum EupPanelDeviceTypes
    {
        Unknown = 0,
        CP = 1,
        C7000 = 2,
        Virtual = 3
    }
}
