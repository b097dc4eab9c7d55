/*
 * Property status: NotAvailable is 0, the default value, followed by Ok at 1 and Fault at 2.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [Serializable]
    [DataContract]
    public enum PeripheralPropertyStatus
    {
        [EnumMember]
        NotAvailable = 0x00,

        [EnumMember]
        Ok = 0x01,

        [EnumMember]
        Fault = 0x02
    }
}
