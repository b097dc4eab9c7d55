/*
 * Enum of communication module makers and models, numbered 1 to 4, marked for both data-contract
 * and runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    [Serializable]
    public enum CommunicationModuleManufacturer
    {
         
        [EnumMember]
        Samsung =1,

        [EnumMember]
        MotorolaTelit2GG24L = 2,

        [EnumMember]
        Telit3GHE910 = 3,

        [EnumMember]
        Telit2GGE910 = 4
    }
}
