/*
 * Declares three serializable enums for rules: an outcome status, a reason code for that status,
 * and the operation involved. Every member has an explicit hex value, so moving members around
 * keeps their numbers.
 */
using System.Runtime.Serialization;


namespace LORRITOR.Bumblebee.Common.Types
{
    /// <summary>
    /// Because the enum carries DataContract, only members marked EnumMember join the contract, so
    /// a new member needs the attribute as well.
    /// </summary>
    [DataContract]
    public enum enumRuleStatus
    {
        /// <summary>
        /// Zero, so an unset status reads as Success.
        /// </summary>
        [EnumMember]
        Success = 0x00,
        [EnumMember]
        StartExecute = 0x01,
        [EnumMember]
        EndPartialSuccess = 0x02,
        [EnumMember]
        EndSuccess = 0x03,
        [EnumMember]
        Fail = 0x04,
        [EnumMember]
        TBD = 0x05
    }

    [DataContract]
    public enum enumRuleStatusDescription
    {
        /// <summary>
        /// Zero, the default, for cases where no reason applies; the codes run on to 0x13.
        /// </summary>
        [EnumMember]
        NonRelevant = 0x00,
        [EnumMember]
        DeviceNotFound = 0x01,
        [EnumMember]
        OutOfMemory = 0x02,
        [EnumMember]
        OutOfRange = 0x03,
        [EnumMember]
        TimeoutExpired = 0x04,
        [EnumMember]
        Busy = 0x05,
        [EnumMember]
        RuleListIsFull = 0x06,
        [EnumMember]
        RuleIdNotExists = 0x07,
        [EnumMember]
        RuleSizeTooBig = 0x08,
        [EnumMember]
        InvalidRuleLength = 0x09,
        [EnumMember]
        InvalidActionLength = 0x0a,
        [EnumMember]
        InvalidNumberOfTriggers = 0x0b,
        [EnumMember]
        InvalidNumberOfActions = 0x0c,
        [EnumMember]
        InvalidActionType = 0x0d,
        [EnumMember]
        InvalidTriggerType = 0x0e,
        [EnumMember]
        ServerRuleIdAlreadyExists = 0x0f,
        [EnumMember]
        InvalidTriggerDateOrTime = 0x10,
        [EnumMember]
        GeneralError = 0x11,
        [EnumMember]
        ParseError = 0x12,
        [EnumMember]
        Tbd = 0x13
    }

    [DataContract]
    public enum enumRuleStatusOperation
    {
        /// <summary>
        /// Add is zero, so an unset operation reads as Add.
        /// </summary>
        [EnumMember]
        Add = 0x00,
        [EnumMember]
        Modify = 0x01,
        [EnumMember]
        Delete = 0x02, 
        [EnumMember]
        Execute = 0x03, 
        [EnumMember]
        Stop = 0x04, 
        [EnumMember]
        UpdateStatus = 0x05
    }

}
