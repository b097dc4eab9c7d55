/*
 * Holds a rule-based activity alert as a serializable message; each property reads or writes one
 * private field unchecked, so any value, null or negative, is kept as given.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums;


namespace BL.PanelDetections.Alert;


/// <summary>
/// Serializable covers these private fields, so renaming or retyping one can break reading data
/// serialized earlier.
/// </summary>
[Serializable()]
public class EHCP_EVENT_RULES_ALERT : EHCP_EVENT_MESSAGE, IEHCP_EVENT_RULES_ALERT
{
    #region Class members

    /// <summary>
    /// Period bounds stay strings, never parsed, so no time format or start-before-end order is
    /// enforced.
    /// </summary>
    private string activityPeriodStartTime;
    private string activityPeriodEndTime;
    private ActivityRuleTypes ruleType;
    private ActivityType activityType;
    private int expectedValue;
    private int actualValue;
    private int activityGroupId;
    private int ruleId;

    #endregion

    #region Class properties


    #region Implementation of IEHCP_EVENT_RULES_ALERT

    public string ActivityPeriodStartTime
    {
        get => activityPeriodStartTime;
        set => activityPeriodStartTime = value;
    }

    public string ActivityPeriodEndTime
    {
        get => activityPeriodEndTime;
        set => activityPeriodEndTime = value;
    }

    public ActivityRuleTypes RuleType
    {
        get => ruleType;
        set => ruleType = value;
    }

    public ActivityType ActivityType
    {
        get => activityType;
        set => activityType = value;
    }

    /// <summary>
    /// Expected and actual values sit side by side; nothing here compares them.
    /// </summary>
    public int ExpectedValue
    {
        get => expectedValue;
        set => expectedValue = value;
    }

    public int ActualValue
    {
        get => actualValue;
        set => actualValue = value;
    }

    public int ActivityGroupId
    {
        get => activityGroupId;
        set => activityGroupId = value;
    }

    /// <summary>
    /// Unset identifiers stay zero.
    /// </summary>
    public int RuleId
    {
        get => ruleId;
        set => ruleId = value;
    }

    #endregion





    #endregion
}
