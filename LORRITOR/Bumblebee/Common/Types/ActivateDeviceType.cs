/*
 * Data-contract enum of device activation kinds. The values jump from 4 to 9, so NoActivate and
 * NoActivation carry different codes.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ActivateDeviceType
    {
        [EnumMember]
        Consult = 0,

        [EnumMember]
        DoorLock = 1,

        [EnumMember]
        RFOutput = 2,

        [EnumMember]
        X10 = 3,

        [EnumMember]
        NoActivate = 4,

        [EnumMember]
        NoActivation = 9
    }
}
