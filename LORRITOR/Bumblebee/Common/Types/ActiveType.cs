/*
 * Data-contract enum with Consult at zero, then Active and NoActive.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ActiveType
    {
        [EnumMember]
        Consult = 0,

        [EnumMember]
        Active = 1,

        [EnumMember]
        NoActive = 2
    }
}
