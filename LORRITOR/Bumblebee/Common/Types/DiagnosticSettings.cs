/*
 * Flags enum of diagnostic settings. SendByRf is zero, so it means no flag is set, and
 * HasFlag(SendByRf) is always true.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [Serializable]
    [DataContract]
    [Flags]
    public enum DiagnosticSettings
    {
        [EnumMember]
        SendByRf = 0,
        [EnumMember]
        SendBySerial = 1,
        [EnumMember]
        NotConfigured = 128
    }
}
