/*
 * Data-contract enum of AC fault state: zero for no fault, one for a fault.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ACFaultState
    {
        [EnumMember]
        NoAcFault = 0,

        [EnumMember]
        AcFault = 1
    }
}
