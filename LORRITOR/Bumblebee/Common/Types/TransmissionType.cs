/*
 * Transmission categories numbered 0 to 4, each also tied to a letter through CharValue. The
 * letter is chosen per member and is not derived from the number.
 */
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Types.CharEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum TransmissionType
    {
        #region Char Values

        [EnumMember, CharValue('A')]
        Alarm = 0x00,

        [EnumMember, CharValue('S')]
        Security = 0x01,

        [EnumMember, CharValue('I')]
        Information = 0x02,

        [EnumMember, CharValue('T')]
        Technical = 0x03,

        [EnumMember, CharValue('V')]
        PhotoVideoAlarm = 0x04

        #endregion

    }
}
