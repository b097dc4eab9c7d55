/*
 * Serializable enum of user interface kinds numbered from one, so a zero value names no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{    [DataContract]
    public enum UserInterfaceType
    {
        [EnumMember]
        Code = 1,
        [EnumMember]
        Keyfob = 2,
        [EnumMember]
        Tag = 3
    }
}
