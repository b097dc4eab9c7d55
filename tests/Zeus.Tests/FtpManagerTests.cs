/*
 * Drives a batch file through the FTP manager and the panel command manager, checking the status
 * pair the batch holds after each step. The upload job moves the batch to waiting for panel
 * insertion. A status update before the panels have fetched the file changes nothing, and after
 * the panel command job has sent the download commands it marks the file saved. The delete job
 * removes the file from the server. A separate test covers the responses for a missing batch and
 * for a payload of the wrong type.
 */
using System.Collections.Concurrent;
using System.Text;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using Stubs.CommandService;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Utilities.Ftp;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// FTP manager jobs through the program's consumer, on batches put in the database, against the
/// FTP server that .ci/run starts.
/// </summary>
public class FtpManagerTests
{
    private readonly ConcurrentQueue<string> _panelCommands = ((FacadeCommandsExecutor)ProgramContainer.Instance.Resolve<IFacadeCommandsExecutor>()).Commands;

    [Fact]
    public void RsuBatchFileGoesUpItsPanelsFetchItThenItComesOff()
    {
        var first = AdlDatabase.AddPanel();
        var second = AdlDatabase.AddPanel();
        var rsu = ProgramContainer.Instance.Resolve<IPanelBatchFileDataRsu>();
        rsu.FileName = $"rsu-{Guid.NewGuid():N}.bin";
        rsu.FileType = RsuFileTypesEnum.ControlPanelSoftware;
        // The content starts with bytes 1 and 0xFF, so the download check also shows that non-text
        // bytes survive the upload.
        rsu.BatchFileContent = "\u0001\u00ff" + rsu.FileName;
        rsu.BatchCommandReferencesStatus = BatchCommandReferencesStatus.PendingFileUpload;
        rsu.BatchFileContentStatus = BatchFileContentStatus.PendingFileUpload;
        // Both panels are marked online so that the panel command job sends each of them a
        // download command.
        var batchId = BatchDatabase.AddBatch(rsu, (first, true), (second, true));

        Assert.Equal(MessageConsumerResponseTypes.Ok, BatchDatabase.RunFtpManagerJob(FtpManagerJobTypesEnum.UploadFile, batchId));
        Assert.Equal(new byte[] { 1, 0xff }.Concat(Encoding.ASCII.GetBytes(rsu.FileName)), BatchDatabase.DownloadFromFtp(rsu.FileName));
        Assert.False(BatchDatabase.TempFolderHolds(rsu.FileName));
        var uploaded = (IPanelBatchFileDataRsu)BatchDatabase.GetBatch(batchId);
        // After upload, FilePath is just the file name on the server.
        Assert.Equal((BatchCommandReferencesStatus.PendingPanelInsertion, BatchFileContentStatus.PendingSendFileToServer, rsu.FileName),
            (uploaded.BatchCommandReferencesStatus, uploaded.BatchFileContentStatus, uploaded.FilePath));

        // The panels have not fetched the file yet, so its status stays.
        BatchDatabase.RunFtpManagerJob(FtpManagerJobTypesEnum.UpdateFileStatus, batchId);
        Assert.Equal(BatchCommandReferencesStatus.PendingPanelInsertion, BatchDatabase.GetBatch(batchId).BatchCommandReferencesStatus);

        // Download commands carry the batch's DbId, so the panels are checked for that number
        // together with the file name.
        Assert.Equal(MessageConsumerResponseTypes.Ok, BatchDatabase.RunPanelCommandManagerJob(batchId, first, second));
        Assert.Contains($"PanelFtpDownload {first.Account} CP {rsu.FileName} {uploaded.DbId}", _panelCommands);
        Assert.Contains($"PanelFtpDownload {second.Account} CP {rsu.FileName} {uploaded.DbId}", _panelCommands);
        // Each panel ends Completed after one try, with no description.
        Assert.All(BatchDatabase.GetPanels(batchId).Values, o => Assert.Equal((BatchPanelStatus.Completed, 1, null), o));

        // Only now, with every panel completed, does the status update move the batch to saved.
        BatchDatabase.RunFtpManagerJob(FtpManagerJobTypesEnum.UpdateFileStatus, batchId);
        var saved = (IPanelBatchFileDataRsu)BatchDatabase.GetBatch(batchId);
        Assert.Equal((BatchCommandReferencesStatus.BatchSavedAtPanel, BatchFileContentStatus.SavedToServer), (saved.BatchCommandReferencesStatus, saved.BatchFileContentStatus));

        Assert.Equal(MessageConsumerResponseTypes.Ok, BatchDatabase.RunFtpManagerJob(FtpManagerJobTypesEnum.DeleteFile, batchId));
        // The program's own FTP utility, initialised first, confirms the file is gone from the
        // server.
        Assert.False(ProgramFtpUtility().IsFileExist(rsu.FileName));
        var deleted = (IPanelBatchFileDataRsu)BatchDatabase.GetBatch(batchId);
        Assert.Equal((BatchCommandReferencesStatus.PendingDelete, BatchFileContentStatus.PendingDeleteFromServer), (deleted.BatchCommandReferencesStatus, deleted.BatchFileContentStatus));
    }

    // A job on a batch that is not there fails and is sent again; a message of another type goes
    // to the dead-letter queue.
    [Fact]
    public void JobOnAMissingBatchIsRetriedAndAForeignMessageDeadLettered()
    {
        // A random batch id matches no batch, so the job answers Nack and the message is retried
        // rather than dropped.
        Assert.Equal(MessageConsumerResponseTypes.Nack, BatchDatabase.RunFtpManagerJob(FtpManagerJobTypesEnum.UpdateFileStatus, Guid.NewGuid()));

        var foreign = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IPanelCommandManagerServerMessagePayload>();
        // A panel-command payload sent to the FtpManager consumer is not one of its jobs, and it
        // goes to the dead-letter queue.
        Assert.Equal(MessageConsumerResponseTypes.ToDeadLetter, BatchDatabase.Consumer("FtpManager").HandleMessage(foreign).ResponseType);
    }

    private static IConfigFileFtpUtility ProgramFtpUtility()
    {
        var ftpUtility = ProgramContainer.Instance.Resolve<IConfigFileFtpUtility>();
        // Init must run before the utility is used.
        ftpUtility.Init();
        return ftpUtility;
    }
}
