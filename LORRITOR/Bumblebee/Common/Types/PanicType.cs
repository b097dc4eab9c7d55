/*
 * Panic kinds: SilentNormal is 0, the default value, and SilentRemote is 1.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum PanicType
    {
        [EnumMember]
        SilentNormal = 0x00,

        [EnumMember]
        SilentRemote = 0x01
    }
}
