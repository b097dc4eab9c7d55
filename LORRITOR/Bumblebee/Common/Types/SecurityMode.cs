/*
 * Zone security modes, each tied to a letter through CharValue and serialized by name. The values
 * are implicit, 0 to 5 by member order, so reordering members changes their numbers but never
 * their letters.
 */
using System;
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Types.CharEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum SecurityMode
    {
        #region Char Values

        [EnumMember, CharValue('H')]
        Hours24, // 24-hour mode

        [EnumMember, CharValue('I')]
        Immediate, // Immediate mode

        [EnumMember, CharValue('E')]
        EntryExit, // Entry/Exit mode

        [EnumMember, CharValue('W')]
        WalkThrough, // Walk-through mode

        [EnumMember, CharValue('P')]
        Perimetral, // Perimetral

        [EnumMember, CharValue('R')]
        RestrictedAlarm // Restricted Alarm

        #endregion

    }
}
