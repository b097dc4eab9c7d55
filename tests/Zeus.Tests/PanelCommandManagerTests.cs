/*
 * Drives the panel command manager job end to end and checks the pieces it rests on. Each job test
 * builds batch data from the container, stores it with BatchDatabase.AddBatch, runs the job, then
 * reads the commands queued on the command executor and each panel's stored status, try count and
 * description. Command, configuration file and RSU batches are covered, as are a job that names no
 * panels and a batch not yet ready. The last tests take result items alone: the status each kind
 * of result gives a panel, how an error answer is turned into a result, and which results a result
 * list drops.
 */
using System.Collections.Concurrent;
using System.Text;
using BL.Settings.PanelCommandManager;
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Messages;
using Stubs.CommandService;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.JsonEntities;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Panel command manager jobs through the program's consumer, on batches put in the database; the
/// command service stand-in records the panel commands.
/// </summary>
public class PanelCommandManagerTests
{
    /// <summary>
    /// Cast to the concrete executor to read its Commands queue; the cast throws if the container
    /// resolves IFacadeCommandsExecutor to any other type. The queue can hold commands from other
    /// tests, so the tests find a panel's command by its account, never by its position.
    /// </summary>
    private readonly ConcurrentQueue<string> _panelCommands = ((FacadeCommandsExecutor)ProgramContainer.Instance.Resolve<IFacadeCommandsExecutor>()).Commands;

    // The online panel takes the command (the time zone one its own zone, in the vendor's change
    // interval), the offline one times out and is to run again.
    [Theory]
    [InlineData(BatchFilePanelCommandCodesEnum.DataSynchronisation, "DataSynchronisationCommand {0} {0} TCPIP")]
    [InlineData(BatchFilePanelCommandCodesEnum.ModifyPanelTimeZoneData, "PanelTimeZoneSet {0} 26 60 45 TCPIP")]
    [InlineData(BatchFilePanelCommandCodesEnum.ResetDevice, "ResetDevice {0} 2 1 TCPIP")]
    [InlineData(BatchFilePanelCommandCodesEnum.SendEventsLogFile, "SendEventsLogFileCommand {0} TCPIP")]
    public void CommandBatchSendsItsCommandToOnlinePanelsAndStoresTheResults(BatchFilePanelCommandCodesEnum commandCode, string expectedCommand)
    {
        ParserDatabase.Prepare();
        var online = AdlDatabase.AddPanel();
        var offline = AdlDatabase.AddPanel();
        // Only the online panel gets a zone, and only its vendor gets a change interval of 45,
        // which is the last number in the expected PanelTimeZoneSet line.
        AdlDatabase.Execute("UPDATE CpTbl SET TimeZoneId = @timeZoneId WHERE CpId = @panelId", ("@timeZoneId", ParserDatabase.RomeTimeZoneId), ("@panelId", online.PanelId));
        AdlDatabase.Execute("INSERT INTO VendorTbl (VendorId, PanelTimeZoneChangeInterval) VALUES (@vendorId, 45)", ("@vendorId", online.VendorId));
        var command = ProgramContainer.Instance.Resolve<IPanelBatchFileDataCommand>();
        // The command is given only by this file name, the code's name in lower case; ResetDevice,
        // for example, gives "resetdevice".
        command.FileName = commandCode.ToString().ToLowerInvariant();
        command.BatchCommandReferencesStatus = BatchCommandReferencesStatus.PendingPanelInsertion;
        // Both attributes are set in every case, but only the ResetDevice line shows them, as its
        // 2 and 1.
        command.Attributes = new List<IPanelBatchFileDataAttribute>
        {
            Attribute(BatchFilePanelCommandArgumentCodesEnum.ResetDeviceReason, "2"),
            Attribute(BatchFilePanelCommandArgumentCodesEnum.ResetDeviceConection, "1")
        };
        // The flag paired with each panel marks it online (true) or offline (false).
        var batchId = BatchDatabase.AddBatch(command, (online, true), (offline, false));

        // Both panels are named in the job, and the job still answers Ok although one of them
        // times out.
        Assert.Equal(MessageConsumerResponseTypes.Ok, BatchDatabase.RunPanelCommandManagerJob(batchId, online, offline));

        // string.Format puts the online account in each {0}; the DataSynchronisation line, for
        // example, names it twice.
        Assert.Contains(string.Format(expectedCommand, online.Account), _panelCommands);
        // No command of any kind carries the offline account.
        Assert.DoesNotContain(_panelCommands, o => o.Contains(offline.Account));
        var panels = BatchDatabase.GetPanels(batchId);
        // Each tuple is (status, try count, description). Both panels used one try, but only the
        // timed-out one is left at RunResume to run again.
        Assert.Equal((BatchPanelStatus.Completed, 1, "Success"), panels[online.PanelId]);
        Assert.Equal((BatchPanelStatus.RunResume, 1, "Timeout"), panels[offline.PanelId]);
        // The job row for the batch is still in PanelCommandManagerJobTbl after the run.
        Assert.Equal(batchId.ToString(), AdlDatabase.Execute("SELECT BatchId FROM PanelCommandManagerJobTbl WHERE BatchId = @batchId", ("@batchId", batchId.ToString())));
    }

    [Fact]
    public void ConfigurationFileBatchBuildsAndSendsEachOnlinePanelItsFile()
    {
        var online = AdlDatabase.AddPanel(PanelServicePackages.Family);
        var offline = AdlDatabase.AddPanel(PanelServicePackages.Family);
        var panelData = new AdlConfigFileDataPanelData();
        panelData.AddOrUpdate(AdlConfigFileFieldIdsEnum.Adl_Panel_SpeakerVolume, "5", "5");
        var configurationFile = ProgramContainer.Instance.Resolve<IPanelBatchFileDataConfigurationFile>();
        configurationFile.BatchCommandReferencesStatus = BatchCommandReferencesStatus.PendingPanelInsertion;
        // The configuration holds one panel field, the speaker volume, and one dialing plan, a
        // single Stun dial to destination 2. The file body is checked against fixed lines below.
        configurationFile.PanelConfigurationAttributesData = new PanelConfigurationAttributes
        {
            PanelData = panelData,
            DialerData = new PanelConfigurationAttributesDialerData
            {
                DialingPlans = new List<AdlConfigFileDataDialingPlanItemBase> { new AdlConfigFileDataDialingPlanSingleDial { SequenceType = AdlConfigFileDialerPlanSequenceTypeEnum.Stun, Destination = 2 } }
            }
        };
        var batchId = BatchDatabase.AddBatch(configurationFile, (online, true), (offline, false));
        // The batch's DbId, not batchId, names the uploaded file and ends the download command.
        var batchIdentifier = BatchDatabase.GetBatch(batchId).DbId;

        Assert.Equal(MessageConsumerResponseTypes.Ok, BatchDatabase.RunPanelCommandManagerJob(batchId, online, offline));

        // With a DbId of 7 and an account of 1234, for example, the name is "7-1234.lorritor".
        var fileName = $"{batchIdentifier}-{online.Account}.lorritor";
        Assert.Contains($"PanelFtpDownload {online.Account} InitFile {fileName} {batchIdentifier}", _panelCommands);
        // The first 50 bytes of the downloaded file are skipped, and the rest is read as ASCII and
        // split on \n into lines.
        var body = Encoding.ASCII.GetString(BatchDatabase.DownloadFromFtp(fileName)[50..]).Split('\n');
        // The first line must match exactly, while the dialing line may be any line of the body.
        Assert.Equal(@"P0:\+417\+5", body[0]);
        Assert.Contains(@"L8:100\+8\+103\+2", body);
        var panels = BatchDatabase.GetPanels(batchId);
        // The online panel waits for a next process with "Done", where a command batch completes.
        // The offline panel fails outright after one try instead of being left to run again.
        Assert.Equal((BatchPanelStatus.WaitingForNextProcess, 1, "Done"), panels[online.PanelId]);
        Assert.Equal((BatchPanelStatus.Failed, 1, "Offline"), panels[offline.PanelId]);
    }

    // An RSU panel that is offline is to run again; panels the message does not name are left alone.
    /// <summary> protobuf sends no empty list: the job's panel list comes off the broker as none. </summary>
    [Fact]
    public void JobThatNamesNoPanelsRunsNoneAndIsFinishedOnce()
    {
        // The panel is added as online below, so only the empty panel list keeps it from being
        // run.
        var panel = AdlDatabase.AddPanel();
        var command = ProgramContainer.Instance.Resolve<IPanelBatchFileDataCommand>();
        command.FileName = BatchFilePanelCommandCodesEnum.DataSynchronisation.ToString().ToLowerInvariant();
        command.BatchCommandReferencesStatus = BatchCommandReferencesStatus.PendingPanelInsertion;
        // Only the batch id is set on the payload; no panel ids are given.
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IPanelCommandManagerServerMessagePayload>();
        payload.BatchId = BatchDatabase.AddBatch(command, (panel, true));
        // The payload is built, serialized and read back as the broker would deliver it, so the
        // consumer sees the panel list as decoded, not as set here.
        var delivered = ServerMessage.Deserialize(ProgramContainer.Instance.Resolve<IServerMessageBuilder>().Build(payload).Serialize()).Payload;

        Assert.Equal(MessageConsumerResponseTypes.Ok, BatchDatabase.Consumer(PanelCommandManagerJobConsumer.RegistrationName).HandleMessage(delivered).ResponseType);

        // The batch names the panel as online, yet no command reaches it.
        Assert.DoesNotContain(_panelCommands, o => o.Contains(panel.Account));
        // COUNT(*) comes back as a long. Exactly one job row shows the job was finished once.
        Assert.Equal(1L, AdlDatabase.Execute("SELECT COUNT(*) FROM PanelCommandManagerJobTbl WHERE BatchId = @batchId", ("@batchId", payload.BatchId.ToString())));
    }

    [Fact]
    public void RsuBatchLeavesOfflinePanelsToRunAgain()
    {
        // Only the offline panel is named in the job below; notNamed is online but is left out of
        // the run.
        var offline = AdlDatabase.AddPanel();
        var notNamed = AdlDatabase.AddPanel();
        var rsu = ProgramContainer.Instance.Resolve<IPanelBatchFileDataRsu>();
        rsu.FileName = "voice.bin";
        rsu.FileType = RsuFileTypesEnum.VoiceFile;
        rsu.BatchCommandReferencesStatus = BatchCommandReferencesStatus.PendingPanelInsertion;
        var batchId = BatchDatabase.AddBatch(rsu, (offline, false), (notNamed, true));

        // The job's response is not checked here.
        BatchDatabase.RunPanelCommandManagerJob(batchId, offline);

        var panels = BatchDatabase.GetPanels(batchId);
        // The offline panel moves to NextStatus with one try counted and "Exception" as its
        // description.
        Assert.Equal((BatchPanelStatus.NextStatus, 1, "Exception"), panels[offline.PanelId]);
        // (RunResume, 0, null) is the state AddBatch leaves a panel in, since no run touched this
        // one.
        Assert.Equal((BatchPanelStatus.RunResume, 0, null), panels[notNamed.PanelId]);
        Assert.DoesNotContain(_panelCommands, o => o.Contains(notNamed.Account));
    }

    // A batch whose file is not up yet runs no panel, and its job message still finishes; a
    // message of another type is refused.
    [Fact]
    public void BatchNotReadyForItsPanelsIsSkippedAndAForeignMessageRefused()
    {
        var panel = AdlDatabase.AddPanel();
        var rsu = ProgramContainer.Instance.Resolve<IPanelBatchFileDataRsu>();
        rsu.FileName = "cp.bin";
        // PendingFileUpload, rather than the PendingPanelInsertion of the other batches, is what
        // holds the panel back.
        rsu.BatchCommandReferencesStatus = BatchCommandReferencesStatus.PendingFileUpload;
        var batchId = BatchDatabase.AddBatch(rsu, (panel, true));

        Assert.Equal(MessageConsumerResponseTypes.Ok, BatchDatabase.RunPanelCommandManagerJob(batchId, panel));

        // The panel keeps the state AddBatch gave it, with no try counted and no description.
        Assert.Equal((BatchPanelStatus.RunResume, 0, null), BatchDatabase.GetPanels(batchId)[panel.PanelId]);
        // The job row is still written, and its PanelIds holds the one panel id as text.
        Assert.Equal(panel.PanelId.ToString(), AdlDatabase.Execute("SELECT PanelIds FROM PanelCommandManagerJobTbl WHERE BatchId = @batchId", ("@batchId", batchId.ToString())));
        // A payload of another job's type is handed straight to the consumer, without the wire
        // round trip.
        var foreign = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IFtpManagerJobServerMessagePayload>();
        Assert.Equal(MessageConsumerResponseTypes.Nack, BatchDatabase.Consumer("PanelCommandManager").HandleMessage(foreign).ResponseType);
    }

    // Each kind of result gives its panel's next status and whether the try counts.
    [Theory]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemCommand), PanelCommandManagerStateHandleResultItemStatusEnum.Success, BatchPanelStatus.Completed, true)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemCommand), PanelCommandManagerStateHandleResultItemStatusEnum.TryAgain, BatchPanelStatus.RunResume, false)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemCommand), PanelCommandManagerStateHandleResultItemStatusEnum.Failed, BatchPanelStatus.Error, true)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemRsu), PanelCommandManagerStateHandleResultItemStatusEnum.Success, BatchPanelStatus.PendingToStatus, true)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemRsu), PanelCommandManagerStateHandleResultItemStatusEnum.Error, BatchPanelStatus.Error, true)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemRsu), PanelCommandManagerStateHandleResultItemStatusEnum.NextStatus, BatchPanelStatus.NextStatus, false)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemConfigurationFile), PanelCommandManagerStateHandleResultItemStatusEnum.Done, BatchPanelStatus.WaitingForNextProcess, true)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemConfigurationFile), PanelCommandManagerStateHandleResultItemStatusEnum.Error, BatchPanelStatus.Error, true)]
    [InlineData(typeof(IPanelCommandManagerStateHandleResultItemConfigurationFile), PanelCommandManagerStateHandleResultItemStatusEnum.Failed, BatchPanelStatus.Failed, false)]
    public void ResultGivesThePanelsNextStatusAndWhetherTheTryCounts(Type resultType, PanelCommandManagerStateHandleResultItemStatusEnum resultStatus, BatchPanelStatus newStatus, bool updateRetry)
    {
        // The result type comes from the case's Type and is cast to the common result interface.
        var result = (IPanelCommandManagerStateHandleResultItem)ProgramContainer.Instance.Resolve(resultType);
        result.ResultItemStatus = resultStatus;

        // Every case starts from RunResume. A command result of TryAgain, for example, keeps
        // RunResume and does not count the try, while Failed gives Error and counts it.
        Assert.Equal((newStatus, updateRetry), (result.GetNewStatus(BatchPanelStatus.RunResume), result.ShouldUpdateRetry()));
    }

    // A command answered with anything but Ok fails with the answer's message.
    [Fact]
    public void CommandAnsweredWithAnErrorFails()
    {
        var result = ProgramContainer.Instance.Resolve<IPanelCommandManagerStateHandleResultItemCommand>();

        // PanelNotExist stands here for any response other than Ok.
        result.ResultStatusFromResult(new Result { Response = ResponseCode.PanelNotExist, Message = "No such panel" });

        Assert.Equal(PanelCommandManagerStateHandleResultItemStatusEnum.Failed, result.ResultItemStatus);
        // The description holds the answer's message after an "ErrorMessage: " prefix.
        Assert.Contains("ErrorMessage: No such panel", result.ResultDescription);
    }

    [Fact]
    public void OnlySuccessResultsAreRemoved()
    {
        var results = ProgramContainer.Instance.Resolve<IPanelCommandManagerStateHandleResult>();
        // Panels 1 to 3 get Success, Error and Done, all on RSU result items.
        foreach (var (panelId, status) in new[] { (1, PanelCommandManagerStateHandleResultItemStatusEnum.Success), (2, PanelCommandManagerStateHandleResultItemStatusEnum.Error), (3, PanelCommandManagerStateHandleResultItemStatusEnum.Done) })
        {
            var result = ProgramContainer.Instance.Resolve<IPanelCommandManagerStateHandleResultItemRsu>();
            result.PanelId = panelId;
            result.ResultItemStatus = status;
            results.Add(result);
        }

        // Only Success is removed, so Done stays. The rest keep their order, giving 2 and then 3.
        results.RemoveSuccessResults();

        Assert.Equal(new[] { 2, 3 }, results.Select(o => o.PanelId));
    }

    /// <summary>
    /// Resolves an attribute from the container and sets its key and value for a command batch.
    /// </summary>
    private static IPanelBatchFileDataAttribute Attribute(BatchFilePanelCommandArgumentCodesEnum key, string value)
    {
        var attribute = ProgramContainer.Instance.Resolve<IPanelBatchFileDataAttribute>();
        attribute.Key = key;
        attribute.Value = value;
        return attribute;
    }
}
