/*
 * Learn or no-learn state; Learn is 0, which is also the default value.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum LearnStateType
    {
        [EnumMember]
        Learn = 0x00,

        [EnumMember]
        NoLearn = 0x01
    }
}
