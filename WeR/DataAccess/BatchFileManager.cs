/*
 * Stores and loads panel batches. SetBatchCommand inserts a batch row, then its panel and argument
 * rows keyed by the new database id. Every read goes through ReadBatches, which reads the batch
 * rows first and then fills each batch with its panels and, for command batches, its arguments.
 * The command manager job picks batches by references status through GetCommandManagerJobBatches,
 * writes per-panel outcomes with SetCommandManagerJobResults and logs finished messages with
 * CommandManagerJobMessageFinished. Per-panel status changes, including those made by
 * CancelBatches, all go through UpdatePanel.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.DataAccess
{
    /// <summary>
    /// Batches (PanelBatchTbl) with their panels (PanelBatchPanelTbl) and command arguments
    /// (PanelBatchAttributeTbl), into the objects the container gives for them.
    /// </summary>
    public class BatchFileManager : DataAccessBase, IBatchFileManager
    {
        /// <summary>
        /// ReadBatch reads these columns by position (0 Id, 1 BatchId, 2 CommandType, 6 Content, 8
        /// ContentStatus, 12 UpdatedDate), so any change to this order must be made there too.
        /// </summary>
        private const string BatchColumns = "Id, BatchId, CommandType, FileName, FilePath, FileType, Content, ReferencesStatus, ContentStatus, Description, ModifiedByUserName, CreatedDate, UpdatedDate";

        /// <summary>
        /// Returns null when no batch has this id. A batch that is found carries its panels and
        /// arguments.
        /// </summary>
        public IBasePanelBatchFileData GetBatchFileDataByBatchId(Guid batchId)
        {
            return ReadBatches($"SELECT {BatchColumns} FROM PanelBatchTbl WHERE BatchId = @batchId", ("@batchId", batchId.ToString())).FirstOrDefault();
        }

        /// <summary>
        /// UpdatedDate comes from the database clock in UTC, not from the application server.
        /// </summary>
        public void UpdateBatchIdStatus(Guid batchId, BatchCommandReferencesStatus batchCommandReferencesStatus, BatchFileContentStatus batchFileContentStatus)
        {
            ExecuteNonQuery("UPDATE PanelBatchTbl SET ReferencesStatus = @referencesStatus, ContentStatus = @contentStatus, UpdatedDate = GETUTCDATE() WHERE BatchId = @batchId",
                ("@referencesStatus", (int)batchCommandReferencesStatus), ("@contentStatus", (int)batchFileContentStatus), ("@batchId", batchId.ToString()));
        }

        /// <summary>
        /// Runs the three-argument overload first, then a second statement for RetryCount and
        /// Status. These are separate statements, so if the second fails the first stays written.
        /// </summary>
        public void UpdateBatchIdStatus(Guid batchId, BatchCommandReferencesStatus batchCommandReferencesStatus, BatchFileContentStatus batchFileContentStatus, int retryCount, BatchPanelStatus batchStatus)
        {
            UpdateBatchIdStatus(batchId, batchCommandReferencesStatus, batchFileContentStatus);
            ExecuteNonQuery("UPDATE PanelBatchTbl SET RetryCount = @retryCount, Status = @status WHERE BatchId = @batchId",
                ("@retryCount", retryCount), ("@status", (int)batchStatus), ("@batchId", batchId.ToString()));
        }

        public void UpdateFilePathForBatchId(Guid batchId, string filePath)
        {
            ExecuteNonQuery("UPDATE PanelBatchTbl SET FilePath = @filePath, UpdatedDate = GETUTCDATE() WHERE BatchId = @batchId", ("@filePath", filePath), ("@batchId", batchId.ToString()));
        }

        /// <summary> The batch gets a new id; its panels, arguments and file are kept with it. </summary>
        public Guid SetBatchCommand(IBasePanelBatchFileData batchFileData, IBaseAdlUser userExecuting)
        {
            // Any BatchId the caller set is overwritten. The object is changed in place, so the
            // caller also sees the new BatchId and DbId.
            batchFileData.BatchId = Guid.NewGuid();
            // This is null for batch types without a file, which leaves Content and ContentStatus
            // null.
            var withFile = batchFileData as IPanelBatchFileDataWithFile;
            using var connection = OpenConnection();
            // SCOPE_IDENTITY returns a numeric value, hence Convert.ToInt32. The batch row has to
            // be written first because the child rows need DbId. FileType is filled only for RSU
            // batches. ModifiedByUserName falls back to the executing user's id, and is null when
            // both are missing.
            batchFileData.DbId = Convert.ToInt32(CreateCommand(connection,
                "INSERT INTO PanelBatchTbl (BatchId, CommandType, FileName, FilePath, FileType, Content, ReferencesStatus, ContentStatus, Description, ModifiedByUserName, CreatedDate, UpdatedDate) " +
                "VALUES (@batchId, @commandType, @fileName, @filePath, @fileType, @content, @referencesStatus, @contentStatus, @description, @modifiedByUserName, GETUTCDATE(), GETUTCDATE()); SELECT SCOPE_IDENTITY();",
                ("@batchId", batchFileData.BatchId.ToString()), ("@commandType", (int)batchFileData.PanelBatchFileCommandType), ("@fileName", batchFileData.FileName), ("@filePath", batchFileData.FilePath),
                ("@fileType", (int?)(batchFileData as IPanelBatchFileDataRsu)?.FileType), ("@content", withFile?.ContentAsString()), ("@referencesStatus", (int)batchFileData.BatchCommandReferencesStatus),
                ("@contentStatus", (int?)withFile?.GetStatus()), ("@description", batchFileData.Description),
                ("@modifiedByUserName", batchFileData.ModifiedByUserName ?? userExecuting?.UserId.ToString())).ExecuteScalar());

            // A null panel collection inserts no panel rows. The panel rows reuse the open
            // connection.
            foreach (var panel in batchFileData.BatchPanelsCollection ?? Enumerable.Empty<IBatchPanelData>())
            {
                CreateCommand(connection, "INSERT INTO PanelBatchPanelTbl (PanelBatchId, CpId, Status, RetryCount, MaxRetryCount, CreatedDate, UpdatedDate) " +
                    "VALUES (@panelBatchId, @panelId, @status, @retryCount, @maxRetryCount, GETUTCDATE(), GETUTCDATE())",
                    ("@panelBatchId", batchFileData.DbId), ("@panelId", panel.PanelId), ("@status", (int)panel.BatchPanelStatus), ("@retryCount", panel.RetryCount), ("@maxRetryCount", panel.MaxRetryCount)).ExecuteNonQuery();
            }

            // Only IPanelBatchFileDataCommand batches have arguments; other types insert none.
            foreach (var attribute in (batchFileData as IPanelBatchFileDataCommand)?.Attributes ?? new List<IPanelBatchFileDataAttribute>())
            {
                CreateCommand(connection, "INSERT INTO PanelBatchAttributeTbl (PanelBatchId, Code, Value, ArgumentGuid) VALUES (@panelBatchId, @code, @value, @argumentGuid)",
                    ("@panelBatchId", batchFileData.DbId), ("@code", (int)attribute.Key), ("@value", attribute.Value), ("@argumentGuid", attribute.CommandArgumentGuid.ToString())).ExecuteNonQuery();
            }

            return batchFileData.BatchId;
        }

        /// <summary> The filter names no criterion, so every batch is found. </summary>
        public IBasePanelBatchSearchResult GetBatches(IBatchesFilter batchesFilter)
        {
            // Batches come in Id order with their panels and arguments loaded. ResultCount is the
            // number loaded.
            var result = IocManager.Instance.Resolve<IBasePanelBatchSearchResult>();
            result.Batches = ReadBatches($"SELECT {BatchColumns} FROM PanelBatchTbl ORDER BY Id");
            result.ResultCount = result.Batches.Count;
            return result;
        }

        public IPanelBatchCommandJobBatchesCollection GetCommandManagerJobBatches()
        {
            var referencesStatuses = BatchFileEnumsExtensions.GetBatchCommandReferencesStatusValuesForCommandManagerJob().ToList();
            // Each status from BatchFileEnumsExtensions becomes a numbered parameter. Example: two
            // statuses give "ReferencesStatus IN (@referencesStatus0, @referencesStatus1)".
            var parameters = referencesStatuses.Select((status, i) => ($"@referencesStatus{i}", (object)(int)status)).ToArray();
            var batches = IocManager.Instance.Resolve<IPanelBatchCommandJobBatchesCollection>();
            foreach (var batchFileData in ReadBatches($"SELECT {BatchColumns} FROM PanelBatchTbl WHERE ReferencesStatus IN ({string.Join(", ", parameters.Select(o => o.Item1))})", parameters))
            {
                var batch = IocManager.Instance.Resolve<IPanelBatchCommandJobBatchItem>();
                batch.Id = batchFileData.DbId;
                batch.BatchId = batchFileData.BatchId;
                batch.PanelBatchFileCommandType = batchFileData.PanelBatchFileCommandType;
                batch.CreateUtc = batchFileData.CreatedDate;
                batch.UpdatedUtc = batchFileData.UpdatedDate;
                // Only the panels that FilterByCanRunStatus keeps are passed on. File name,
                // content and the other batch fields are not copied to the job item.
                batch.BatchPanelsCollection = batchFileData.BatchPanelsCollection.FilterByCanRunStatus();
                batches.Add(batch);
            }

            return batches;
        }

        /// <summary> The panels of the batches that would still run fail, as cancelled. </summary>
        public string CancelBatches(List<Guid> batchIds, IBaseAdlUser userExecuting)
        {
            // Ids with no batch are skipped, but they still count in the batch total of the
            // message. Example: 3 ids, one unknown, with 4 runnable panels give "4 panels of 3
            // batches cancelled".
            var cancelledPanels = 0;
            foreach (var batch in batchIds.Select(GetBatchFileDataByBatchId).Where(o => o != null))
            {
                foreach (var panel in batch.BatchPanelsCollection.FilterByCanRunStatus())
                {
                    // The panel is marked Failed with "Cancelled" as its description, and its
                    // retry count is not raised.
                    UpdatePanel(batch.DbId, panel.PanelId, BatchPanelStatus.Failed, false, "Cancelled");
                    cancelledPanels++;
                }

                // The batch row records the user and update time even when it had no runnable
                // panel.
                ExecuteNonQuery("UPDATE PanelBatchTbl SET ModifiedByUserName = @modifiedByUserName, UpdatedDate = GETUTCDATE() WHERE Id = @id",
                    ("@modifiedByUserName", userExecuting?.UserId.ToString()), ("@id", batch.DbId));
            }

            return $"{cancelledPanels} panels of {batchIds.Count} batches cancelled";
        }

        public PanelConfigurationAttributes GetPanelConfigurationAttributesForPanel(int panelId)
        {
            // ORDER BY Id DESC puts the newest configuration-file batch that contains the panel in
            // the first row. When there is no such batch, the result is null.
            var content = ExecuteScalar("SELECT Content FROM PanelBatchTbl WHERE CommandType = @commandType AND Id IN (SELECT PanelBatchId FROM PanelBatchPanelTbl WHERE CpId = @panelId) ORDER BY Id DESC",
                ("@commandType", (int)PanelBatchFileCommandTypeEnum.ConfigurationFile), ("@panelId", panelId));
            return content == null ? null : new PanelConfigurationAttributes().LoadFromString((string)content);
        }

        public void SetCommandManagerJobResults(IBasePanelBatchFileData batchFileData, IPanelCommandManagerStateHandleResult results)
        {
            // Current statuses are read from the database rather than from the in-memory
            // collection. A result for a panel that is not stored in this batch throws
            // KeyNotFoundException at the lookup.
            var currentStatuses = ReadPanels(batchFileData.DbId).ToDictionary(o => o.PanelId, o => o.BatchPanelStatus);
            foreach (var result in results)
            {
                // The new status is derived from the stored one by the result itself. The retry
                // count rises only when ShouldUpdateRetry is true.
                UpdatePanel(batchFileData.DbId, result.PanelId, result.GetNewStatus(currentStatuses[result.PanelId]), result.ShouldUpdateRetry(), result.ResultDescription);
            }

            // Panels in the in-memory collection that got no result are marked Completed. Their
            // retry count is raised by one and their description is cleared.
            foreach (var panel in batchFileData.BatchPanelsCollection.Where(o => results.All(result => result.PanelId != o.PanelId)))
            {
                UpdatePanel(batchFileData.DbId, panel.PanelId, BatchPanelStatus.Completed, true, null);
            }
        }

        public void CommandManagerJobMessageFinished(IPanelBatchCommandJobBatchItemForMessage batchItemForMessage)
        {
            // Panel ids are stored comma-joined: [12, 40] becomes "12,40", and null becomes an
            // empty string.
            ExecuteNonQuery("INSERT INTO PanelCommandManagerJobTbl (ProcessJobId, BatchId, PanelIds, FinishedDate) VALUES (@processJobId, @batchId, @panelIds, GETUTCDATE())",
                ("@processJobId", batchItemForMessage.ProcessJobId.ToString()), ("@batchId", batchItemForMessage.BatchId.ToString()),
                ("@panelIds", string.Join(",", batchItemForMessage.PanelIds ?? new List<int>())));
        }

        /// <summary>
        /// RetryCount is raised in SQL by 1 or 0 against the stored value. Description is
        /// overwritten, and null clears it.
        /// </summary>
        private static void UpdatePanel(int panelBatchId, int panelId, BatchPanelStatus status, bool updateRetry, string description)
        {
            ExecuteNonQuery("UPDATE PanelBatchPanelTbl SET Status = @status, RetryCount = RetryCount + @retry, Description = @description, UpdatedDate = GETUTCDATE() " +
                "WHERE PanelBatchId = @panelBatchId AND CpId = @panelId",
                ("@status", (int)status), ("@retry", updateRetry ? 1 : 0), ("@description", description), ("@panelBatchId", panelBatchId), ("@panelId", panelId));
        }

        /// <summary>
        /// Batch rows are read, and their connection released, before any child load, because
        /// ReadPanels and ReadAttributes open their own connections. This costs one panel query per
        /// batch plus one argument query per command batch. An empty result returns an empty list.
        /// </summary>
        private static List<IBasePanelBatchFileData> ReadBatches(string commandText, params (string Name, object Value)[] parameters)
        {
            var batches = new List<IBasePanelBatchFileData>();
            using (var connection = OpenConnection())
            {
                var reader = CreateCommand(connection, commandText, parameters).ExecuteReader();
                while (reader.Read())
                {
                    batches.Add(ReadBatch(reader));
                }

                reader.Close();
            }

            foreach (var batch in batches)
            {
                // Replaces whatever panel collection the batch object already had.
                batch.BatchPanelsCollection = IocManager.Instance.Resolve<IBatchPanelsCollection>();
                batch.BatchPanelsCollection.AddRange(ReadPanels(batch.DbId));
                if (batch is IPanelBatchFileDataCommand command)
                {
                    command.Attributes = ReadAttributes(batch.DbId);
                }
            }

            return batches;
        }

        /// <summary>
        /// CommandType picks the concrete type; an unknown value throws
        /// ArgumentOutOfRangeException. RSU batches read FileType and ContentStatus, and
        /// configuration-file batches read ContentStatus, both with GetInt32, so those columns must
        /// be non-null for them. Command batches ignore content, file type and content status.
        /// </summary>
        private static IBasePanelBatchFileData ReadBatch(SqlDataReader reader)
        {
            IBasePanelBatchFileData batch;
            var commandType = (PanelBatchFileCommandTypeEnum)reader.GetInt32(2);
            var content = reader.IsDBNull(6) ? null : reader.GetString(6);
            switch (commandType)
            {
                case PanelBatchFileCommandTypeEnum.Command:
                    batch = IocManager.Instance.Resolve<IPanelBatchFileDataCommand>();
                    break;
                case PanelBatchFileCommandTypeEnum.Rsu:
                    var rsu = IocManager.Instance.Resolve<IPanelBatchFileDataRsu>();
                    rsu.FileType = (RsuFileTypesEnum)reader.GetInt32(5);
                    rsu.BatchFileContentStatus = (BatchFileContentStatus)reader.GetInt32(8);
                    rsu.LoadFromString(content);
                    batch = rsu;
                    break;
                case PanelBatchFileCommandTypeEnum.ConfigurationFile:
                    var configurationFile = IocManager.Instance.Resolve<IPanelBatchFileDataConfigurationFile>();
                    configurationFile.BatchFileContentStatus = (BatchFileContentStatus)reader.GetInt32(8);
                    configurationFile.LoadFromString(content);
                    batch = configurationFile;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(commandType), commandType, null);
            }

            // The common fields are set after the switch, whatever the type.
            batch.DbId = reader.GetInt32(0);
            batch.BatchId = Guid.Parse(reader.GetString(1));
            batch.PanelBatchFileCommandType = commandType;
            batch.FileName = reader.IsDBNull(3) ? null : reader.GetString(3);
            batch.FilePath = reader.IsDBNull(4) ? null : reader.GetString(4);
            batch.BatchCommandReferencesStatus = (BatchCommandReferencesStatus)reader.GetInt32(7);
            batch.Description = reader.IsDBNull(9) ? null : reader.GetString(9);
            batch.ModifiedByUserName = reader.IsDBNull(10) ? null : reader.GetString(10);
            batch.CreatedDate = reader.GetDateTime(11);
            batch.UpdatedDate = reader.GetDateTime(12);
            return batch;
        }

        /// <summary>
        /// The inner join to CpTbl drops panel rows with no CpTbl match. A panel without a vendor
        /// gets VendorId 0 and a null VendorName. Rows come ordered by CpId, and Status, RetryCount
        /// and the dates must be non-null.
        /// </summary>
        private static List<IBatchPanelData> ReadPanels(int panelBatchId)
        {
            var panels = new List<IBatchPanelData>();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT p.CpId, c.Account, c.VendorId, v.VendorName, p.Status, p.RetryCount, p.MaxRetryCount, p.Description, p.CreatedDate, p.UpdatedDate " +
                "FROM PanelBatchPanelTbl p JOIN CpTbl c ON c.CpId = p.CpId LEFT JOIN VendorTbl v ON v.VendorId = c.VendorId WHERE p.PanelBatchId = @panelBatchId ORDER BY p.CpId",
                ("@panelBatchId", panelBatchId)).ExecuteReader();
            while (reader.Read())
            {
                var panel = IocManager.Instance.Resolve<IBatchPanelData>();
                panel.PanelId = reader.GetInt32(0);
                panel.AccountNumber = reader.IsDBNull(1) ? null : reader.GetString(1);
                panel.VendorId = reader.IsDBNull(2) ? 0 : reader.GetInt32(2);
                panel.VendorName = reader.IsDBNull(3) ? null : reader.GetString(3);
                panel.BatchPanelStatus = (BatchPanelStatus)reader.GetInt32(4);
                panel.RetryCount = reader.GetInt32(5);
                panel.MaxRetryCount = reader.IsDBNull(6) ? 0 : reader.GetInt32(6);
                panel.Description = reader.IsDBNull(7) ? null : reader.GetString(7);
                panel.CreatedDate = reader.GetDateTime(8);
                panel.UpdatedDate = reader.GetDateTime(9);
                panels.Add(panel);
            }

            reader.Close();
            return panels;
        }

        private static List<IPanelBatchFileDataAttribute> ReadAttributes(int panelBatchId)
        {
            var attributes = new List<IPanelBatchFileDataAttribute>();
            using var connection = OpenConnection();
            // There is no ORDER BY, so arguments come back in whatever order the database returns.
            var reader = CreateCommand(connection, "SELECT Code, Value, ArgumentGuid FROM PanelBatchAttributeTbl WHERE PanelBatchId = @panelBatchId", ("@panelBatchId", panelBatchId)).ExecuteReader();
            while (reader.Read())
            {
                var attribute = IocManager.Instance.Resolve<IPanelBatchFileDataAttribute>();
                attribute.Key = (BatchFilePanelCommandArgumentCodesEnum)reader.GetInt32(0);
                attribute.Value = reader.IsDBNull(1) ? null : reader.GetString(1);
                // A missing ArgumentGuid is read as Guid.Empty. Stored text that is not a GUID
                // throws FormatException.
                attribute.CommandArgumentGuid = reader.IsDBNull(2) ? Guid.Empty : Guid.Parse(reader.GetString(2));
                attributes.Add(attribute);
            }

            reader.Close();
            return attributes;
        }
    }
}
