/*
 * Reports a saved file's id, null when absent, and whether it already existed.
 */
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.Infrastructure.Entites.Panel
{
    public class PanelFileSaveResult : IPanelFileSaveResult
    {
        public int? FileId { get; set; }

        public bool IsFileExisted { get; set; }
    }
}
