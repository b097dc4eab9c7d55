namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A panel's test (install) mode status: whether it starts, what started it and its time limit.
    /// </summary>
    public interface IPanelTestStatusLog
    {
        bool IsStart { get; set; }
        int StartTrigger { get; set; }
        int TimeLimit { get; set; }

        void FromMessage(string message);
    }
}
