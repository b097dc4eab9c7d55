/*
 * Data-contract enum of interface kinds with implicit values, from ControlPanel at 0 to LCK at 4.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum InterfaceType
    {
        
        [EnumMember]
        ControlPanel,
        [EnumMember]
        TagReader,
        [EnumMember]
        Keyfob,
        [EnumMember]
        Keypad,
        [EnumMember]
        LCK
    }
}
