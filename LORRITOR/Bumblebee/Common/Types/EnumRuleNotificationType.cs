using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    
    [DataContract]
    public enum EnumRuleNotificationType
    {
        [EnumMember]
        WakeUpAlarm,
        [EnumMember]
        TextMessage
    }
}
