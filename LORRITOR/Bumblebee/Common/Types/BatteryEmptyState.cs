/*
 * Data-contract enum: zero means the battery is not empty, one means it is empty.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum BatteryEmptyState
    {
        [EnumMember]
        NoEmptyBattery = 0,
        [EnumMember]
        BatteryEmpty = 1
    }
}
