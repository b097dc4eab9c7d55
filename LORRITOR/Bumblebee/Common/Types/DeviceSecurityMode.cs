/*
 * Data-contract enum of security modes whose numbers are powers of two. Each member has a
 * one-letter CharValue code, and Immediate's letter is marked DefaultValue.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    using LORRITOR.Bumblebee.Common.Types.CharEnum;

    //Modo seguridad auto DEP
    [DataContract]
    public enum DeviceSecurityMode
    {
        [EnumMember]
        [CharValue('H')]
        AllTime = 2,

        [EnumMember]
        [CharValue('I', CharValueOptions.DefaultValue)]
        Immediate = 8,

        [EnumMember]
        [CharValue('E')]
        EntryExit = 16,

        [EnumMember]
        [CharValue('W')]
        WalkThrough = 32
    }
}
