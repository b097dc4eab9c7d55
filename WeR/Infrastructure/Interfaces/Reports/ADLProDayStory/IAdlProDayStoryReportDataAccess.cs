namespace WeR.Infrastructure.Interfaces.Reports.ADLProDayStory
{
    /// <summary>
    /// Data access for the day-story reports of patients.
    /// </summary>
    public interface IAdlProDayStoryReportDataAccess
    {
        int GetPanelIdByPatientId(int patientId);
    }
}
