/*
 * Flags enum of reset parts. The values are powers of two so they combine; for example,
 * Users|Rules is 5.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    [Flags]
    public enum FactoryResetStatusTypes
    {
        None = 0,
        Users = 1,
        Devices = 2,
        Rules = 4,
        ZwaveDatabase = 8,
        ZwaveDongle = 16,
    }
}
