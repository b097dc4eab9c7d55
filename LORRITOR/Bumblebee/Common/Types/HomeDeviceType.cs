/*
 * Data-contract enum of automation types, with Consult at 0, then RF output and X10.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    //--- Types of automations
    [DataContract]
    public enum HomeDeviceType
    {
        [EnumMember] Consult = 0,

        [EnumMember] RFOutput = 1,

        [EnumMember] X10 = 2
    }
}
