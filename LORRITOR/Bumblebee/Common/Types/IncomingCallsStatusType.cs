/*
 * Data-contract enum: 1 for white list active, 2 for inactive; zero has no name.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum IncomingCallsStatusType
    {
        [EnumMember]
        WhiteListActive = 1,

        [EnumMember]
        WhiteListInactive = 2
    }

}
