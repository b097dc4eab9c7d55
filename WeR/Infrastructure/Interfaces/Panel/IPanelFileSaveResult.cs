namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The stored activity file, and whether a file of that name was stored before.
    /// </summary>
    public interface IPanelFileSaveResult
    {
        int? FileId { get; set; }

        bool IsFileExisted { get; set; }
    }
}
