/*
 * Panel models numbered 0 to 8 without gaps and serialized by name. Any new member needs
 * EnumMember, or DataContractSerializer will not accept it.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum PanelType
    {
        /// <summary>
        /// WeR is 0, which is also the default value.
        /// </summary>
        [EnumMember]
        WeR = 0x00,

        [EnumMember]
        Everguard = 0x01,

        [EnumMember]
        Ege = 0x02,

        [EnumMember]
        SyvobexFast = 0x03,

        [EnumMember]
        SyvobexFast2 = 0x04,

        [EnumMember]
        Healthcare = 0x05,

        [EnumMember]
        Ege2 = 0x06,

        [EnumMember]
        AdlV1 = 0x07,

        [EnumMember]
        AdlExpress = 0x08
    }
}
