/*
 * Data-contract enum: 1 for attendance and 2 for none; zero has no name.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum AttendanceType
    {
        [EnumMember]
        Attendance = 1,

        [EnumMember]
        NoAttendance = 2
    }
}
