namespace WeR.Infrastructure.Interfaces.Reports
{
    /// <summary>
    /// A resident's low-activity report.
    /// </summary>
    public interface IResidentLowActivityReport
    {
    }
}
