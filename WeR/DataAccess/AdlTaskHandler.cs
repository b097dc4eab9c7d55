/*
 * Records a new pending ADL task for a panel and configuration set. Before inserting it, the code
 * marks that panel's earlier pending tasks as replaced.
 */
using System;
using WeR.Infrastructure.Interfaces.Task;

namespace WeR.DataAccess
{
    public class AdlTaskHandler : DataAccessBase, IAdlTaskHandler
    {
        private const string StatusPending = "Pending";
        private const string StatusReplaced = "Replaced";

        public void CreateNewTaskAndHandlePrevTasks(int panelId, int configurationSetId)
        {
            // This runs before the insert so that the new row, which is also pending, is not
            // itself marked replaced. Only the panel's pending rows change.
            ExecuteNonQuery("UPDATE AdlTaskTbl SET Status = @replaced WHERE CpId = @panelId AND Status = @pending",
                ("@replaced", StatusReplaced), ("@panelId", panelId), ("@pending", StatusPending));
            ExecuteNonQuery("INSERT INTO AdlTaskTbl (CpId, ConfigurationSetId, Status, Created) VALUES (@panelId, @configurationSetId, @pending, @created)",
                ("@panelId", panelId), ("@configurationSetId", configurationSetId), ("@pending", StatusPending), ("@created", DateTime.UtcNow));
        }
    }
}
