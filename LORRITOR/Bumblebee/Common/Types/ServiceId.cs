/*
 * Media service identifiers, serialized by name. Values reach 0x0104, which is 260, so they need
 * more than one byte.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ServiceId
    {
        [EnumMember]
        VideoAlarm = 0x0001,

        [EnumMember]
        PhotoAlarm = 0x0002,

        [EnumMember]
        VideoPreAlarm = 0x000A,

        [EnumMember]
        PhotoPreAlarm = 0x000C,

        [EnumMember]
        OperatorRequestAlarmVideo = 0x0014,

        [EnumMember]
        OperatorRequestAllAlarmVideo = 0x0015,

        [EnumMember]
        OperatorRequestAlarmPhoto = 0x0016,

        [EnumMember]
        OperatorRequestAllAlarmPhoto = 0x0017,

        /// <summary>
        /// In decimal, each photo service from here on is its video counterpart plus 100. For
        /// example, VideoSuspicious 0x006E is 110 and PhotoSuspicious 0x00D2 is 210. Likewise,
        /// EventTriggeredVideo at 160 pairs with EventTriggeredPhoto at 260.
        /// </summary>
        [EnumMember]
        VideoSuspicious = 0x006E,

        [EnumMember]
        VideoOpenClose = 0x0079,

        [EnumMember]
        VideoEmployeeControl = 0x0083,

        [EnumMember]
        VideoUserRequest = 0x008C,

        [EnumMember]
        TeleSurveillanceVideo = 0x0096,

        [EnumMember]
        EventTriggeredVideo = 0x00A0,

        [EnumMember]
        PhotoSuspicious = 0x00D2,

        [EnumMember]
        PhotoOpenClose = 0x00DD,

        [EnumMember]
        PhotoEmployeeControl = 0x00E7,

        [EnumMember]
        PhotoUserRequest = 0x00F0,

        [EnumMember]
        TeleSurveillancePhoto = 0x00FA,

        [EnumMember]
        EventTriggeredPhoto = 0x0104
    }
}
