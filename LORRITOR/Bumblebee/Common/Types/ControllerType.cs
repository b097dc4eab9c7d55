/*
 * Data-contract tri-state enum: NoChange at 0, then Yes at 1 and No at 2.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ControllerType
    {
        [EnumMember]
        NoChange = 0,

        [EnumMember]
        Yes = 1,

        [EnumMember]
        No = 2
    }
}
