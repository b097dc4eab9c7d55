/*
 * Radio and GSM settings. Each string is the member's implicit value, 0 to 3, written as two
 * binary digits, so "10" is 2.
 */
using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
    public enum JammingConfigurationType
    {
        [StringValue("00")] DisableRadioGSM,
        [StringValue("01")] DisableRadioEnableGSM,
        [StringValue("10")] EnableRadioDisableGSM,
        [StringValue("11")] EnableRadioGSM
    }
}
