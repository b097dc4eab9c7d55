using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Stores the activity files that panels send.
    /// </summary>
    public interface IPanelDataFileHandler
    {
        /// <returns>null when the file could not be stored</returns>
        IPanelFileSaveResult Save(int panelId, string account, string fileName, byte[] byteArray, DateTime createdUtc);
    }
}
