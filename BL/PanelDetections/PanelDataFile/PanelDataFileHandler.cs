using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Interfaces.Panel;


namespace BL.PanelDetections.PanelDataFile;

public class PanelDataFileHandler : IPanelDataFileHandler
{
    private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;

    public PanelDataFileHandler(
        IPanelsDataManagerAdl panelsDataManagerAdl)
    {
        _panelsDataManagerAdl = panelsDataManagerAdl;
    }

    /// <summary>
    /// Passes every argument unchanged to the data manager and returns its result. Any exception is
    /// caught and dropped, so callers get null when saving fails and must check for it.
    /// </summary>
    public IPanelFileSaveResult Save(int panelId, string account, string fileName, byte[] byteArray, DateTime createdUtc)
    {
        // Starts as null so that null is what comes back when the call throws.
        IPanelFileSaveResult result = null;
        try
        {
            result = _panelsDataManagerAdl.SavePanelFileDetails(panelId, account, fileName, byteArray, createdUtc);
        }
        catch (Exception)
        {
            // Log is handled by PostSharp Logging.
        }

        return result;
    }
}
