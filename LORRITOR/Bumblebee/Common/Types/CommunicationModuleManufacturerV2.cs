/*
 * A second list of module makers, numbered 1 to 6. It splits one 3G model into three variants, so
 * Telit2G moves from 4 in CommunicationModuleManufacturer to 6 here.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    [Serializable]
    public enum CommunicationModuleManufacturerV2
    {

        [EnumMember]
        Sumsung = 1,

        [EnumMember]
        MotorolaOrTelit2Gg24L = 2,
        
        [EnumMember]
        Telit3Ghe910G = 3,

        [EnumMember]
        Telit3Ghe910Eur = 4, 
        
        [EnumMember]
        Telit3Ghe910Nar = 5,

        [EnumMember]
        Telit2Gge910 = 6
    }
}
