/*
 * Records how a device was made: serial number, PcbRevision as an int, BomRevision as text,
 * production line, week and year, radio frequency, and a SupportIndicators value.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_PRODUCTION_INFORMATION panel event.
    /// </summary>
    public interface IEHCP_EVENT_PRODUCTION_INFORMATION : IEHCP_EVENT_MESSAGE
    {
        string SerialNumber { get; set; }
        int PcbRevision { get; set; }
        string BomRevision { get; set; }
        int ProductionLine { get; set; }
        int ProductionWeek { get; set; }
        int ProductionYear { get; set; }
        int RadioFrequency { get; set; }
        SupportIndicators SupportIndication { get; set; }
    }
}
