/*
 * Scenario settings numbered 1 to 3, where 3 means enabled plus automatic transmission; 0 has no
 * member.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [Serializable]
    [DataContract]
    public enum PhotoVideoScenarioConfiguration
    {
        [EnumMember]
        Enabled = 0x01,

        [EnumMember]
        Disabled = 0x02,

        [EnumMember]
        EnabledAndAutoTransmitted = 0x03
    }
}
