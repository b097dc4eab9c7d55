namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A panel's reporting intervals, in minutes; null when not set.
    /// </summary>
    public interface IPanelData
    {
        int? ActivityReportInterval { get; set; }

        int? PeriodicTestPeriod { get; set; }
    }
}
