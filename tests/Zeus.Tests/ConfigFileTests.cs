/*
 * Checks how panel configuration files are built and delivered. Rules are saved, a batch is
 * initialised, or an external JSON file is parsed, and the tests then read back the commands sent
 * to panels and the file downloaded from FTP. A downloaded file is a 50-byte binary header
 * followed by an ASCII body of newline-separated lines. The header is checked field by field: a
 * leading byte, the device type, the body length, the configuration set, the batch identifier, a
 * CRC32 and the file name. Body lines are compared as text, and numeric field values are written
 * in upper-case hexadecimal.
 */
using System.Collections.Concurrent;
using System.IO.Hashing;
using System.Text;
using BL.Settings.Adl.ConfigFileGeneration;
using FluentFTP;
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Interfaces;
using Stubs.CommandService;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Utilities.Ftp;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Panel configuration files through the program's registrations, put on the FTP server that
/// .ci/run starts; the command service stand-in records the panel commands.
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public class ConfigFileTests
{
    /// <summary>
    /// The header is 18 bytes of fixed fields followed by a 32-byte NUL-padded file name, so the
    /// body starts at byte 50.
    /// </summary>
    private const int HeaderLength = 50;
    private const string LogicUnit = "PushConfigFileGenerationService";

    private readonly IAdlRulesHandler _rulesHandler = ProgramContainer.Instance.Resolve<IAdlRulesHandler>();
    private readonly IRuleFactory _ruleFactory = ProgramContainer.Instance.Resolve<IRuleFactory>();
    /// <summary>
    /// The queue is read from the test thread while commands arrive asynchronously, so checks that
    /// depend on timing go through WaitForPanelCommand rather than a single Contains.
    /// </summary>
    private readonly ConcurrentQueue<string> _panelCommands = ((FacadeCommandsExecutor)ProgramContainer.Instance.Resolve<IFacadeCommandsExecutor>()).Commands;

    [Fact]
    public void SavedRulesEndAsTheAccountsFileOnTheFtpServerAndThePanelIsToldToFetchIt()
    {
        // The panel gets activity report interval 300 and device 3 (a walk sensor), which reappear
        // in the file as 12C on the P0 line and as the Z3 line.
        var panel = AdlDatabase.AddPanel(PanelServicePackages.Family);
        AdlDatabase.Execute("UPDATE CpTbl SET ActivityReportInterval = 300, DeviceType = @deviceType WHERE CpId = @panelId", ("@deviceType", (int)PanelDeviceTypes.Control_101_C7000), ("@panelId", panel.PanelId));
        AdlDatabase.Execute("INSERT INTO AdlDeviceTbl (CpId, DeviceId, ActivityType, DeviceFamily) VALUES (@panelId, 3, @walk, 1)", ("@panelId", panel.PanelId), ("@walk", (int)ActvtTypes.Walk));
        // The subscriber for this logic unit is taken from the broker cache so that the finally
        // block can dispose it and remove its cache entry, leaving later tests to get a fresh one
        // even if an assertion fails.
        var subscriber = ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection().GetByItemBy(LogicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        var consumer = ServiceBrokerCache.Instance.Get<IPaganiniConsumer>(subscriber);
        try
        {
            var rules = _rulesHandler.GetRulesForAccount(panel.Account, panel.PanelId);
            var period = AddPeriod(rules);
            var openDoor = (IAdlRuleOpenDoor)AddRule(rules, AdlRuleTypeEnum.OpenDoor, period);
            openDoor.DurationValue = 30;
            openDoor.GroupDeviceId = 3;
            ((IAdlRuleOutOfHome)AddRule(rules, AdlRuleTypeEnum.OutOfHome, null)).DelayValue = 60;
            // Saving the rules is all the test does; the file upload and the panel commands follow
            // from the save and are waited for below.
            rules.Save();

            var fileName = $"{panel.Account}.lorritor";
            // For a file that is not part of a batch, the name is the account plus .lorritor and
            // the trailing number is 0; compare the batch test, which uses the "7-" prefix and 7.
            WaitForPanelCommand($"PanelFtpDownload {panel.Account} InitFile {fileName} 0");
            Assert.Contains($"PanelFtpConfigure {panel.Account} localhost 2121 anonymous", _panelCommands);
            var (header, body) = DownloadFromFtp(fileName);
            Assert.Equal(new byte[] { 1, (byte)PanelDeviceTypes.Control_101_C7000 }, header[..2]);
            // Bytes 2 to 5 hold the body length as a little-endian Int32.
            Assert.Equal(body.Length, BitConverter.ToInt32(header, 2));
            // Bytes 6 to 9 hold the configuration set id, re-read after the save because saving
            // assigns it.
            Assert.Equal(_rulesHandler.GetRulesForAccount(panel.Account, panel.PanelId).ConfigurationSetId, BitConverter.ToInt32(header, 6));
            // Bytes 14 to 17 are the CRC32 of the body's ASCII bytes.
            Assert.Equal(Crc32.Hash(Encoding.ASCII.GetBytes(body)), header[14..18]);
            // Bytes 18 to 49 hold the file name, padded with NULs, which are trimmed before
            // comparing.
            Assert.Equal(fileName, Encoding.ASCII.GetString(header, 18, 32).TrimEnd('\0'));
            var lines = body.Split('\n');
            // 12C is 300, the activity report interval set on the panel.
            Assert.Equal(@"P0:\+418\+12C", lines[0]);
            Assert.Contains(@"Z3:40\+2\+46\+0\+41\+0", lines);
            // The period from AddPeriod, 08:00 to 12:00, is written as 0800 and 1200.
            Assert.Contains(@"T1.0:0\+0800\+1200", lines);
            Assert.Contains(@"T1.7:\$", lines);
            // On the open-door rule, 15\+1E is the duration 30 and 14\+3 is the group device 3.
            Assert.Contains(@"R1:10\+0\+11\+1\+15\+1E\+14\+3", lines);
            Assert.Contains(@"R128:12\+0\+13\+0\+14\+0\+15\+0", lines);
            // On the out-of-home rule, 31\+3C is the delay of 60.
            Assert.Equal(@"O1:30\+1\+31\+3C", lines[^2]);
        }
        finally
        {
            consumer.Dispose();
            ServiceBrokerCache.Instance.Remove(LogicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        }
    }

    [Fact]
    public void BatchFileAndRsuDownloadAreSentToThePanel()
    {
        // This test builds the batch data directly and calls the handler, with no broker consumer
        // involved.
        var panel = AdlDatabase.AddPanel(PanelServicePackages.Family);
        var rules = ProgramContainer.Instance.Resolve<IAdlAccountRules>();
        rules.AccountIdentifier = panel.Account;
        rules.PanelId = panel.PanelId;
        var initData = ProgramContainer.Instance.Resolve<IAdlConfigFileBuilderDataProviderInitDataBatch>();
        initData.BatchIdentifier = 7;
        initData.PanelServicePackages = PanelServicePackages.Family;
        var panelData = new AdlConfigFileDataPanelData();
        panelData.AddOrUpdate(AdlConfigFileFieldIdsEnum.Adl_Panel_SpeakerVolume, "5", "5");
        // PanelId is added after the speaker volume yet written first on the P0 line (1\+4D before
        // 417\+5), so fields come out ordered by id rather than by insertion order.
        panelData.AddOrUpdate(AdlConfigFileFieldIdsEnum.PanelId, "77", "4D");
        initData.PanelConfigurationAttributes = new PanelConfigurationAttributes
        {
            PanelData = panelData,
            Devices = new List<AdlConfigFileDataDevice> { new() { DeviceId = 7, SerialNumber = "SN7", Bypass = true } },
            MobileOperators = new List<AdlConfigFileDataMobileOperator> { new() { Id = 1, NetworkCode = 42501, Apn = "internet", User = "u", Password = "p" } },
            DialerData = new PanelConfigurationAttributesDialerData
            {
                DialingDestinations = new List<AdlConfigFileDataDialingDestination> { new() { Id = 1, Protocol = AdlConfigFileDialerProtocolTypeEnum.Scaip, Address = "alarm.example", Port = 5060 } },
                DialingPlans = new List<AdlConfigFileDataDialingPlanItemBase>
                {
                    new AdlConfigFileDataDialingPlanSingleDial { SequenceType = AdlConfigFileDialerPlanSequenceTypeEnum.Stun, Destination = 2 },
                    new AdlConfigFileDataDialingPlanDialSequence { SequenceType = AdlConfigFileDialerPlanSequenceTypeEnum.Receiver, Sequence = new List<int> { 1, 2 }, NumberOfAttempts = 3 }
                }
            }
        };
        var handler = ProgramContainer.Instance.Resolve<IAdlConfigFileHandler>();

        // Batch identifier 7 makes the file name "7-{account}.lorritor", and 7 is also the number
        // at the end of the download command.
        Assert.True(handler.InitConfigFileForBatch(initData, rules));
        // The RSU command names the file type CP and carries the 8 passed here.
        Assert.True(handler.SendFtpCommandsForRsu(panel.Account, "panel.bin", 8, RsuFileTypesEnum.ControlPanelSoftware));

        WaitForPanelCommand($"PanelFtpDownload {panel.Account} InitFile 7-{panel.Account}.lorritor 7");
        WaitForPanelCommand($"PanelFtpDownload {panel.Account} CP panel.bin 8");
        var (header, body) = DownloadFromFtp($"7-{panel.Account}.lorritor");
        // The upload must leave no temporary file in the temp folder holding the account's file
        // name.
        Assert.False(BatchDatabase.TempFolderHolds($"{panel.Account}.lorritor"));
        // Bytes 10 to 13 carry the batch identifier, 7.
        Assert.Equal(7, BitConverter.ToInt32(header, 10));
        Assert.NotEqual(0, BitConverter.ToInt32(header, 6));
        // Worked values: 4D is 77, A605 is 42501, and 13C4 is port 5060. L4 is the receiver
        // sequence 1,2 with 3 attempts, L8 is the STUN single dial to destination 2, and S7 is
        // device 7 with serial SN7 and bypass 1.
        Assert.Equal(new[]
        {
            @"P0:1\+4D\+417\+5",
            @"M1:70\+A605\+71\@internet\+72\@u\+73\@p",
            @"D1:80\+2\+85\@alarm.example\+86\+13C4\+90\+0",
            @"L4:100\+4\+101\+1,2\+102\+3",
            @"L8:100\+8\+103\+2",
            @"S7:51\+SN7\+53\+1",
            @"T1.0:"
        }, body.Split('\n').Take(7));
    }

    // A WeGuard2 (analytics) file: calculated periods from slot 0 and manual ones from slot 6,
    // calculated rules first, a presence rule once per device of its group.
    [Fact]
    public void AnalyticsFileHoldsCalculatedRulesFirstAndAPresenceRulePerDevice()
    {
        // The calculated period and the PossibleFall rule are inserted straight into the analytics
        // tables, while the presence rule goes through the account rules.
        var panel = AdlDatabase.AddPanel(PanelServicePackages.WeGuard2);
        var calculatedPeriod = Guid.NewGuid().ToString();
        AdlDatabase.Execute("UPDATE CpTbl SET ActivityReportInterval = 60 WHERE CpId = @panelId", ("@panelId", panel.PanelId));
        AdlDatabase.Execute("INSERT INTO AdlDeviceTbl (CpId, DeviceId, ActivityType, DeviceFamily) VALUES (@panelId, 3, @walk, 1)", ("@panelId", panel.PanelId), ("@walk", (int)ActvtTypes.Walk));
        AdlDatabase.Execute("INSERT INTO AdlAnalyticsPeriodTbl (CpId, PeriodId, Is24Hours, StartTime, EndTime, ExternalId) VALUES (@panelId, 1, 0, @start, @end, @externalId)",
            ("@panelId", panel.PanelId), ("@start", new DateTime(2000, 1, 1, 6, 0, 0)), ("@end", new DateTime(2000, 1, 1, 9, 0, 0)), ("@externalId", calculatedPeriod));
        AdlDatabase.Execute("INSERT INTO AdlAnalyticsRuleTbl (CpId, RuleType, PeriodId, PeriodExternalId, IsGroup, GroupDeviceId, DurationValue) VALUES (@panelId, 'PossibleFall', 1, @externalId, 0, 3, 60)",
            ("@panelId", panel.PanelId), ("@externalId", calculatedPeriod));
        var rules = _rulesHandler.GetRulesForAccount(panel.Account, panel.PanelId);
        var presence = (IAdlRulePresence)AddRule(rules, AdlRuleTypeEnum.Presence, AddPeriod(rules));
        presence.IsGroup = true;
        presence.GroupDeviceList = new[] { 2, 5 };
        presence.NumOfDetectionsValue = 4;
        // The rules are saved through the data access layer, not through rules.Save(), and the
        // file is then built explicitly by InitConfigFile below.
        ProgramContainer.Instance.Resolve<IAdlRulesDataAccess>().SaveRules(rules);

        // InitConfigFile returns the name of the file it uploaded, and that name is downloaded
        // directly.
        var (header, body) = DownloadFromFtp(ProgramContainer.Instance.Resolve<IAdlConfigFileHandler>().InitConfigFile(panel.Account));

        // Byte 0 is 2 for the WeGuard2 file, against 1 for Family.
        Assert.Equal(2, header[0]);
        var lines = body.Split('\n');
        // The calculated period 06:00 to 09:00 is in slot 0, and the manual 08:00 to 12:00 period
        // is in slot 6.
        Assert.Contains(@"T1.0:0\+0600\+0900", lines);
        Assert.Contains(@"T1.6:0\+0800\+1200", lines);
        // The calculated rule comes first: period slot 0 (20\+0) on device 3 (14\+3).
        Assert.Contains(@"R1:20\+0\+21\+4\+22\+C\+14\+3", lines);
        // The presence group of devices 2 and 5 becomes R2 and R3, each with detections 4 (15\+4),
        // period slot 6 and one device (16\+2, 16\+5).
        Assert.Contains(@"R2:20\+6\+21\+5\+15\+4\+16\+2\+17\+1", lines);
        Assert.Contains(@"R3:20\+6\+21\+5\+15\+4\+16\+5\+17\+1", lines);
        Assert.Contains(@"R4:12\+0\+13\+0\+14\+0\+15\+0", lines);
    }

    [Fact]
    public void ExternalFileImportsIntoAccountRulesAndFileData()
    {
        var rules = ProgramContainer.Instance.Resolve<IAdlAccountRules>();
        var initData = ProgramContainer.Instance.Resolve<IAdlConfigFileBuilderDataProviderInitDataExternalFile>();

        // Parsing fills both targets: the account rules, and the file data for devices, panel
        // fields, operators and the dialer.
        ProgramContainer.Instance.Resolve<IAdlConfigFileExternalFileJsonParser>().Parse(ExternalFile("Family", "DoorOpen"), rules, initData);

        Assert.Equal(("00001234", 5, PanelDeviceTypes.ControlPanel), (rules.AccountIdentifier, rules.ConfigurationSetId, rules.PanelInfo.PanelDeviceType));
        var period = Assert.Single(rules.Periods);
        Assert.Equal(new TimeSpan(8, 0, 0), period.StartTime.TimeOfDay);
        var openDoor = Assert.Single(rules.GetRulesOfType<IAdlRuleOpenDoor>());
        Assert.Equal((30, AdlRuleDurationUnitsEnum.Minutes, false, 3, period.SystemId), (openDoor.DurationValue, openDoor.DurationUnits, openDoor.IsGroup, openDoor.GroupDeviceId, openDoor.PeriodId.SystemId));
        var outOfHome = Assert.Single(rules.GetRulesOfType<IAdlRuleOutOfHome>());
        Assert.Equal((60, AdlRuleDurationUnitsEnum.Hours), (outOfHome.DelayValue, outOfHome.DelayUnits));
        // Device 3 names 4 as its associated device, and 4 is in the file, so the association is
        // kept.
        var associated = initData.Devices.Single(o => o.DeviceId == 3);
        Assert.True(associated.ClearPossibleFall);
        Assert.Equal(4, Assert.Single(associated.DeviceAssociations).RelatedDeviceId);
        // Device 4 names device 9, which the file does not list, and is left with no associations.
        Assert.Empty(initData.Devices.Single(o => o.DeviceId == 4).DeviceAssociations);
        // The panel info value "90" is written as 5A, its hexadecimal form.
        Assert.Equal("5A", initData.PanelData.GetValueForConfigFile(AdlConfigFileFieldIdsEnum.Field_418, null));
        Assert.Equal("42501", initData.PanelData.GetValueForConfigFile(AdlConfigFileFieldIdsEnum.Adl_Panel_LockedCellularProvider_MCCMNC, null));
        Assert.Equal(42501, Assert.Single(initData.MobileOperators).NetworkCode);
        // A callHandling of "CallBack" sets CallBack on the destination.
        Assert.True(Assert.Single(initData.DialingDestinations).CallBack);
        var plan = Assert.IsType<AdlConfigFileDataDialingPlanDialSequence>(Assert.Single(initData.DialingPlans));
        Assert.Equal(AdlConfigFileDialerPlanSequenceTypeEnum.Receiver, plan.SequenceType);
        Assert.Equal(new[] { 1 }, plan.Sequence);
    }

    // Only a Pro file reads low number of detections as the analytics engine's low activity.
    [Theory]
    [InlineData("Family", false)]
    [InlineData("Pro", true)]
    public void LowNumberOfDetectionsIsLowActivityOnProOnly(string servicePackage, bool lowActivity)
    {
        var rules = ProgramContainer.Instance.Resolve<IAdlAccountRules>();
        var initData = ProgramContainer.Instance.Resolve<IAdlConfigFileBuilderDataProviderInitDataExternalFile>();

        ProgramContainer.Instance.Resolve<IAdlConfigFileExternalFileJsonParser>().Parse(ExternalFile(servicePackage, "LowNumberOfDetections"), rules, initData);

        // Exactly one of the two places holds the rule: analytics low activity on Pro, and the
        // account's low-number-of-detections rule otherwise.
        Assert.Equal(lowActivity, initData.AnalyticsRules.Rules.OfType<AdlAccountRulesAnalyticsRuleLowActivityDto>().Any());
        Assert.Equal(!lowActivity, rules.GetRulesOfType<IAdlRuleLowNumOfDetections>().Any());
    }

    [Theory]
    [InlineData("Teleport", 1, AdlConfigFileExternalFileParserResponseCodesEnum.RULE_TYPE_UNKNOWN)]
    [InlineData("DoorOpen", 9, AdlConfigFileExternalFileParserResponseCodesEnum.GeneralError)]
    [InlineData(null, 1, AdlConfigFileExternalFileParserResponseCodesEnum.InvalidSyntaxOrEmptyFile)]
    [InlineData("", 1, AdlConfigFileExternalFileParserResponseCodesEnum.InvalidSyntaxOrEmptyFile)]
    public void ExternalFileIsRefusedWithItsErrorCode(string ruleType, int rulePeriodId, AdlConfigFileExternalFileParserResponseCodesEnum expected)
    {
        // The null case is JSON cut off after its first key and the empty case is only a space;
        // both give InvalidSyntaxOrEmptyFile. A periodId of 9 points to no period and gives
        // GeneralError.
        var file = ruleType switch
        {
            null => "{\"account\": ",
            "" => " ",
            _ => ExternalFile("Family", ruleType, rulePeriodId)
        };

        var refused = Assert.Throws<ConfigFileExternalFileException>(() => ProgramContainer.Instance.Resolve<IAdlConfigFileExternalFileJsonParser>()
            .Parse(file, ProgramContainer.Instance.Resolve<IAdlAccountRules>(), ProgramContainer.Instance.Resolve<IAdlConfigFileBuilderDataProviderInitDataExternalFile>()));

        Assert.Equal(expected, refused.ExternalFileParserResponseCodes);
    }

    // A field is "{separator}{decimal field id}{prefix}{value}", a number in upper-case hexadecimal.
    [Theory]
    [InlineData(AdlConfigFileFieldIdsEnum.Field_418, 300, "", @"\+", @"418\+12C")]
    [InlineData(AdlConfigFileFieldIdsEnum.RuleParameter4, -1, @"\+", @"\+", @"\+15\+FFFFFFFF")]
    [InlineData(AdlConfigFileFieldIdsEnum.DialingDestinationAddress, "alarm.example", @"\+", @"\@", @"\+85\@alarm.example")]
    [InlineData(AdlConfigFileFieldIdsEnum.MobileOperatorApn, null, @"\+", @"\@", @"\+71\@")]
    public void FieldIsWrittenWithItsIdAndHexadecimalValue(AdlConfigFileFieldIdsEnum fieldId, object value, string separator, string prefix, string expected)
    {
        // The expected values are built as separator, decimal id, prefix and hex value. -1 is
        // written as FFFFFFFF, its 32-bit two's-complement form, and a null value leaves nothing
        // after the prefix.
        Assert.Equal(expected, new AdlFamilyConfigFileRulePartField(fieldId, value, separator, prefix).Serialize());
    }

    // Every rule type the factory makes gets a file id of its own; low number of detections and
    // possible fall take the analytics engine's ids of low activity and possible fall.
    [Fact]
    public void EachRuleTypeHasItsOwnFileId()
    {
        // Distinct drops enum names that share a value, and only rule types whose created rule
        // takes a period are kept.
        var ruleTypes = Enum.GetValues<AdlRuleTypeEnum>().Distinct().Where(o => _ruleFactory.CreateRule(o) is IAdlRuleBaseWithPeriod).ToList();
        var fileIds = ruleTypes.Select(o => o.GetRuleConfigFileId()).ToList();

        // Adding a periodic rule type changes this count, and the new type needs a file id of its
        // own for the next assertion to pass.
        Assert.Equal(16, ruleTypes.Count);
        Assert.Equal(fileIds.Count, fileIds.Distinct().Count());
        Assert.Equal(new AdlAccountRulesAnalyticsRuleLowActivityDto().GetRuleConfigFileId(), AdlRuleTypeEnum.LowNumberOfDetections.GetRuleConfigFileId());
        Assert.Equal(new AdlAccountRulesAnalyticsRulePossibleFallDto().GetRuleConfigFileId(), AdlRuleTypeEnum.PossibleFall.GetRuleConfigFileId());
    }

    private static string ExternalFile(string servicePackage, string ruleType, int rulePeriodId = 1)
    {
        // The $$ raw string means {{...}} interpolates while single braces stay literal JSON. The
        // first rule takes the given type and period, and the second is always an OutOfHome rule
        // on period 1.
        return $$"""
            {"account": "00001234", "configSet": 5, "panelDeviceType": "ControlPanel", "panelServicePackage": "{{servicePackage}}", "version": "1.0.0.0",
             "data": {
               "devices": [{"deviceFamily": "ActivitySensors", "deviceId": 3, "activityType": "Walk", "clearPossibleFall": true, "associatedDeviceId": 4},
                           {"deviceFamily": "ActivitySensors", "deviceId": 4, "activityType": "AtHome", "associatedDeviceId": 9}],
               "periods": [{"id": 1, "is24Hours": false, "startTime": "08:00", "endTime": "12:00"}],
               "rules": [{"id": 1, "periodId": {{rulePeriodId}}, "ruleType": "{{ruleType}}", "duration": 30, "durationUnits": "Minutes", "detections": 2, "deviceId": 3},
                         {"id": 2, "periodId": 1, "ruleType": "OutOfHome", "delay": 60, "delayUnits": "Hours"}],
               "mobileOperators": [{"id": 1, "networkCode": 42501, "apn": "internet"}],
               "dialer": {"destinations": [{"id": 1, "protocol": "Scaip", "address": "alarm.example", "callHandling": "CallBack"}], "dialingPlan": {"receiverEvents": {"sequence": [1]} } },
               "panelInfo": [{"name": "activityReportIntervalInMinutes", "value": "90"}, {"name": "lockedCellularProviderMccMnc", "value": "42501"}]
             }
            }
            """;
    }

    private void WaitForPanelCommand(string command)
    {
        // Polls up to 100 times at 100 ms, about ten seconds, before giving up.
        for (var attempt = 0; attempt < 100 && !_panelCommands.Contains(command); attempt++)
        {
            Thread.Sleep(100);
        }

        // The final Contains makes a timeout fail with the queue's contents in the message.
        Assert.Contains(command, _panelCommands);
    }

    private static (byte[] Header, string Body) DownloadFromFtp(string fileName)
    {
        var settings = ProgramContainer.Instance.Resolve<IFtpUtilityConfigurationLoader>().GetConfiguration();
        using var client = new FtpClient(settings.Address, settings.UserName, settings.Password, settings.Port);
        client.Connect();
        Assert.True(client.DownloadBytes(out var bytes, fileName));
        // The first 50 bytes form the header and the rest is decoded as ASCII, so a file shorter
        // than the header makes the range throw.
        return (bytes[..HeaderLength], Encoding.ASCII.GetString(bytes, HeaderLength, bytes.Length - HeaderLength));
    }

    private static IAdlRulePeriod AddPeriod(IAdlAccountRules rules)
    {
        var period = ProgramContainer.Instance.Resolve<IAdlRulePeriod>();
        period.SystemId = Guid.NewGuid();
        // Only the time of day matters here; the date 2000-01-01 has no meaning of its own.
        period.StartTime = new DateTime(2000, 1, 1, 8, 0, 0);
        period.EndTime = new DateTime(2000, 1, 1, 12, 0, 0);
        period.PeriodDefinitionType = AdlRuleDefinitionTypeEnum.Basic;
        rules.AddOrUpdate(period, false);
        return period;
    }

    /// <summary>
    /// Rule types without a period ignore the period argument, which is why the OutOfHome rule is
    /// added with null.
    /// </summary>
    private IAdlRuleBase AddRule(IAdlAccountRules rules, AdlRuleTypeEnum type, IAdlRuleSystemId period)
    {
        var rule = _ruleFactory.CreateRule(type);
        rule.SystemId = Guid.NewGuid();
        rule.Name = type.ToString();
        rule.Enabled = true;
        if (rule is IAdlRuleBaseWithPeriod ruleWithPeriod)
        {
            ruleWithPeriod.PeriodId = period;
        }

        rules.AddOrUpdate(rule, false);
        return rule;
    }
}
