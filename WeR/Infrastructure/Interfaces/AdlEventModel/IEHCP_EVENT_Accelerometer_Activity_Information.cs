/*
 * All three step counts are nullable, so any period can go without a count. Compliance is kept as
 * plain text.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_Accelerometer_Activity_Information panel event.
    /// </summary>
    public interface IEHCP_EVENT_Accelerometer_Activity_Information : IEHCP_EVENT_MESSAGE
    {
        string Compliance { get; set; }
        int? firstPeriodSteps { get; set; }
        int? secondPeriodSteps { get; set; }
        int? thirdPeriodSteps { get; set; }
    }
}
