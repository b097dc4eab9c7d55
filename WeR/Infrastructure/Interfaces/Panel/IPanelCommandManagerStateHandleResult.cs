using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The outcomes of a panel command manager job, one per panel.
    /// </summary>
    public interface IPanelCommandManagerStateHandleResult : IList<IPanelCommandManagerStateHandleResultItem>
    {
        void RemoveSuccessResults();
    }
}
