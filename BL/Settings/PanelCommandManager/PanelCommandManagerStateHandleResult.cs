/*
 * Holds per-panel handler result items as a list and can drop every item whose IsSuccessResult
 * returns true.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.PanelCommandManager
{
    public class PanelCommandManagerStateHandleResult : List<IPanelCommandManagerStateHandleResultItem>, IPanelCommandManagerStateHandleResult
    {
        public void RemoveSuccessResults()
        {
            RemoveAll(item => item.IsSuccessResult());
        }
    }
}
