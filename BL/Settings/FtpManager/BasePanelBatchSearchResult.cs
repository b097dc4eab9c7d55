/*
 * Carries a panel batch search outcome: batch file entries plus a separately set count.
 */
namespace BL.Settings.FtpManager;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Panel;

public class BasePanelBatchSearchResult : IBasePanelBatchSearchResult
{
    /// <summary>
    /// Starts empty rather than null, so callers can add entries directly.
    /// </summary>
    public List<IBasePanelBatchFileData> Batches { get; set; } = new List<IBasePanelBatchFileData>();
    public int ResultCount { get; set; }
}
