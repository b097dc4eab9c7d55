/*
 * Data-contract enum: zero for no detection, one for detection.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum DetectionStatus
    {
        [EnumMember]
        NoDetection = 0,
        [EnumMember]
        Detection = 1
    }
}
