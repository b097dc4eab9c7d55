using BL.Settings.FtpManager;
using FluentFTP;
using BL.Settings.PanelCommandManager;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Utilities.Ftp;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Batches of the FTP manager and panel command manager tests, put in the database through the
/// program's batch handler, and the two consumers as the program registers them.
/// </summary>
internal static class BatchDatabase
{
    /// <summary> Puts the batch in the database with the panels, each online or not. </summary>
    public static Guid AddBatch(IBasePanelBatchFileData batch, params (AdlTestPanel Panel, bool Online)[] panels)
    {
        batch.BatchPanelsCollection = ProgramContainer.Instance.Resolve<IBatchPanelsCollection>();
        foreach (var (panel, online) in panels)
        {
            AdlDatabase.Execute("UPDATE CpTbl SET IsOnline = @online WHERE CpId = @panelId", ("@online", online), ("@panelId", panel.PanelId));
            var batchPanel = ProgramContainer.Instance.Resolve<IBatchPanelData>();
            batchPanel.PanelId = panel.PanelId;
            batch.BatchPanelsCollection.Add(batchPanel);
        }

        return ProgramContainer.Instance.Resolve<IPanelBatchFileHandler>().SetBatchCommand(batch, null);
    }

    public static IBasePanelBatchFileData GetBatch(Guid batchId)
    {
        return ProgramContainer.Instance.Resolve<IBatchFileManager>().GetBatchFileDataByBatchId(batchId);
    }

    /// <summary> Each panel of the batch: its status, tries and the description of its last result. </summary>
    public static Dictionary<int, (BatchPanelStatus Status, int RetryCount, string Description)> GetPanels(Guid batchId)
    {
        return GetBatch(batchId).BatchPanelsCollection.ToDictionary(o => o.PanelId, o => (o.BatchPanelStatus, o.RetryCount, o.Description?.TrimEnd()));
    }

    public static MessageConsumerResponseTypes RunFtpManagerJob(FtpManagerJobTypesEnum jobType, Guid batchId)
    {
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IFtpManagerJobServerMessagePayload>();
        payload.JobType = jobType;
        payload.BatchId = batchId;
        return Consumer(FtpManagerJobConsumer.RegistrationName).HandleMessage(payload).ResponseType;
    }

    public static MessageConsumerResponseTypes RunPanelCommandManagerJob(Guid batchId, params AdlTestPanel[] panels)
    {
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IPanelCommandManagerServerMessagePayload>();
        payload.BatchId = batchId;
        payload.PanelIds = panels.Select(o => o.PanelId).ToList();
        payload.ProcessJobId = Guid.NewGuid();
        return Consumer(PanelCommandManagerJobConsumer.RegistrationName).HandleMessage(payload).ResponseType;
    }

    public static byte[] DownloadFromFtp(string fileName)
    {
        var settings = ProgramContainer.Instance.Resolve<IFtpUtilityConfigurationLoader>().GetConfiguration();
        using var client = new FtpClient(settings.Address, settings.UserName, settings.Password, settings.Port);
        client.Connect();
        Assert.True(client.DownloadBytes(out var bytes, fileName));
        return bytes;
    }

    /// <summary> Whether a temporary file that the program left behind holds the text. </summary>
    public static bool TempFolderHolds(string text)
    {
        return Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Any(o =>
        {
            try
            {
                return File.ReadAllText(o).Contains(text);
            }
            catch (IOException)
            {
                return false;
            }
        });
    }

    public static IServiceBrokerMessageConsumer Consumer(string registrationName)
    {
        return ProgramContainer.Instance.Resolve<IServiceBrokerMessageConsumer>(registrationName);
    }
}
