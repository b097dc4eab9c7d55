/*
 * Data-contract enum of bypass procedures, numbered 1 to 3: local, order and CMS.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum BypassProcedureType
    {
        [EnumMember]
        Local = 1,
        [EnumMember]
        Order = 2,
        [EnumMember]
        CMS = 3, 
    }


}
