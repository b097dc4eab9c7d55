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
            using var connection = OpenConnection();
            using (var command = CreateCommand(connection, "UPDATE AdlTaskTbl SET Status = @replaced WHERE CpId = @panelId AND Status = @pending",
                       ("@replaced", StatusReplaced), ("@panelId", panelId), ("@pending", StatusPending)))
            {
                command.ExecuteNonQuery();
            }

            using var insert = CreateCommand(connection, "INSERT INTO AdlTaskTbl (CpId, ConfigurationSetId, Status, Created) VALUES (@panelId, @configurationSetId, @pending, @created)",
                ("@panelId", panelId), ("@configurationSetId", configurationSetId), ("@pending", StatusPending), ("@created", DateTime.UtcNow));
            insert.ExecuteNonQuery();
        }
    }
}
