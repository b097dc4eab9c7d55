/*
 * Turns the JSON text of an external configuration file into account rules and config-builder init
 * data, writing into the two objects the caller passes in. Parse deserializes the text once and
 * then runs the fill steps in a fixed order, each reading the parsed data and adding to its own
 * part of the output. Inside the rules step, periods get new system ids first, so that rules can
 * point at them. Each rule then records on the shared period mapping whether it is a regular or an
 * analytics rule. Afterwards, periods used by analytics rules are copied into the analytics data.
 * Every failure leaves Parse as a ConfigFileExternalFileException carrying a response code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration;

public class AdlConfigFileExternalFileJsonParser : IAdlConfigFileExternalFileJsonParser
{
    /// <summary>
    /// Builds the typed rule object for each file rule whose type converts to an ADL rule type.
    /// </summary>
    private readonly IRuleFactory _ruleFactory;

    public AdlConfigFileExternalFileJsonParser(IRuleFactory ruleFactory)
    {
        _ruleFactory = ruleFactory;
    }

    /// <summary>
    /// The fill steps run in this order against the same output objects, so a failure part-way
    /// leaves earlier steps' additions in place.
    /// </summary>
    [Log]
    public void Parse(string fileData, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        try
        {
            var data = ParseFileDataToJson(fileData);
            FillAccountRules(data, accountRules, initDataExternalFile);
            FillInitData(data, accountRules, initDataExternalFile);
            FillDevices(data, accountRules, initDataExternalFile);
            FillPanelData(data, accountRules, initDataExternalFile);
            FillMobileOperators(data, accountRules, initDataExternalFile);
            FillDialerDestinations(data, accountRules, initDataExternalFile);
            FillDialerPlans(data, accountRules, initDataExternalFile);
        }
        catch (Exception e)
        {
            // A code set deeper down, such as InvalidSyntaxOrEmptyFile, is kept by rethrowing.
            // Anything else, for example the InvalidOperationException from a Single lookup, is
            // wrapped as GeneralError with the original as inner exception.
            if (e is ConfigFileExternalFileException)
            {
                throw;
            }
            throw new ConfigFileExternalFileException(e.Message, e)
            {
                ExternalFileParserResponseCodes = AdlConfigFileExternalFileParserResponseCodesEnum.GeneralError
            };
        }
    }

    [Log]
    private ConfigFileExternalFileJsonFileData ParseFileDataToJson(string fileData)
    {
        // Null, empty and whitespace-only text is refused before Json.NET is called, with
        // InvalidSyntaxOrEmptyFile.
        if (string.IsNullOrWhiteSpace(fileData))
        {
            throw new ConfigFileExternalFileException()
            {
                ExternalFileParserResponseCodes = AdlConfigFileExternalFileParserResponseCodesEnum.InvalidSyntaxOrEmptyFile
            };
        }

        try
        {
            // Any deserialization failure is mapped to InvalidSyntaxOrEmptyFile, but a refusal that
            // already carries its code (thrown by an item's deserialization hook, and wrapped by the
            // reflection that called it) keeps it. The raw text is kept on the result alongside the
            // parsed fields.
            var jsonObj = JsonConvert.DeserializeObject<ConfigFileExternalFileJsonFileData>(fileData);
            // JSON text that is the literal null deserializes to null, so this line throws. The
            // catch below turns that into InvalidSyntaxOrEmptyFile.
            jsonObj.RawData = fileData;
            return jsonObj;
        }
        catch (Exception e)
        {
            // GetBaseException walks to the innermost exception, which reaches a coded exception
            // even when it arrives wrapped.
            throw e.GetBaseException() as ConfigFileExternalFileException ?? new ConfigFileExternalFileException(e)
            {
                ExternalFileParserResponseCodes = AdlConfigFileExternalFileParserResponseCodesEnum.InvalidSyntaxOrEmptyFile
            };
        }
    }

    [Log]
    private void FillAccountRules(ConfigFileExternalFileJsonFileData data, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        accountRules.AccountIdentifier = data.Account;
        // Rules built from the file always get PanelId 0. The account and configuration set come
        // from the file.
        accountRules.PanelId = 0;
        accountRules.ConfigurationSetId = data.ConfigSet;
        // The panel info instance comes from the IoC container, and only its device type is filled
        // here.
        var panelInfo = IocManager.Instance.Resolve<IAdlAccountRulesPanelInfo>();
        panelInfo.PanelDeviceType = data.PanelDeviceType;
        accountRules.PanelInfo = panelInfo;

        // Links each file period id to its new system GUID and records which definition types
        // referenced it. Step 1 fills it, step 2 marks it, and step 3 reads it, so the steps must
        // stay in this order.
        var periodsIdsMapper = new List<ConfigFileExternalFilePeriodsMappingId>();
        // 1. Assign system id to all periods and keep mapping
        foreach (var period in data.Periods)
        {
            var periodItem = IocManager.Instance.Resolve<IAdlRulePeriod>();
            periodItem.SystemId = Guid.NewGuid();
            periodItem.PeriodDefinitionType = AdlRuleDefinitionTypeEnum.NotSet;
            periodItem.Id = period.Id;
            periodItem.Is24Hours = period.Is24Hours;
            // A 24-hour period leaves StartTime and EndTime unset.
            if (!periodItem.Is24Hours)
            {
                periodItem.StartTime = period.StartTime;
                periodItem.EndTime = period.EndTime;
            }
            accountRules.AddOrUpdate(periodItem, false);

            periodsIdsMapper.Add(new ConfigFileExternalFilePeriodsMappingId(periodItem.SystemId, period.Id));
        }

        // 2. Assign system id to the relevant referenced inputs and fill the data
        foreach (var rule in data.Rules)
        {
            // A type with no ADL rule equivalent is treated as analytics. GetAnalyticsRule returns
            // null for anything but PossibleFall and LowActivity, so such rules are dropped
            // without error.
            var convertedRuleTypeMaybe = rule.RuleType.ToAdlRuleTypeEnum();
            if (convertedRuleTypeMaybe is null)
            {
                // Is analytics
                var analyticsRuleData = GetAnalyticsRule(rule, periodsIdsMapper);
                if (analyticsRuleData is not null)
                {
                    initDataExternalFile.AnalyticsRules.Rules.Add(analyticsRuleData);
                }

                continue;
            }

            // Regular rules are created with definition type NotSet, matching how their period is
            // marked in SetRuleProperties.
            var ruleItem = _ruleFactory.CreateRule(convertedRuleTypeMaybe.Value, AdlRuleDefinitionTypeEnum.NotSet);
            SetRuleProperties(ruleItem, rule, periodsIdsMapper);
            accountRules.AddOrUpdate(ruleItem, false);
        }

        // 3. Allow all referenced analytics periods to be sent via analytics periods
        var periodsAnalyticIds = periodsIdsMapper
            .Where(o => o.Contains(AdlRuleDefinitionTypeEnum.Analytics)).Select(o => o.InputId);

        foreach (var period in data.Periods.Where(o => periodsAnalyticIds.Contains(o.Id)))
        {
            // The analytics copy uses the file period id as its name, so period 7 becomes "7".
            var dummyPeriod = new AdlAccountRulesAnalyticsPeriodDto()
            {
                PeriodId = period.Id,
                Name = $"{period.Id}"
            };
            dummyPeriod.Is24Hours = period.Is24Hours;
            if (!dummyPeriod.Is24Hours)
            {
                dummyPeriod.StartTime = period.StartTime;
                dummyPeriod.EndTime = period.EndTime;
            }
            initDataExternalFile.AnalyticsRules.Periods.Add(dummyPeriod);
        }
    }

    /// <summary>
    /// Fills fields according to the capability interfaces the rule implements. A rule may
    /// implement several, and each matching block runs.
    /// </summary>
    private static void SetRuleProperties(IAdlRuleBase rule, ConfigFileExternalFileJsonBodyRule ruleFromConfig, List<ConfigFileExternalFilePeriodsMappingId> periodMapping)
    {
        SetBaseRuleProps(rule, ruleFromConfig);

        if (rule is IAdlRuleWeekdays ruleDays)
        {
            ruleDays.DaysOfWeek = ruleFromConfig.DaysOfWeek;
        }
        
        if (rule is IAdlRuleMaxDetections ruleDetections)
        {
            ruleDetections.NumOfDetectionsValue = ruleFromConfig.NumOfDetectionsValue;
        }

        if (rule is IAdlRuleDuration ruleDuration)
        {
            ruleDuration.DurationValue = ruleFromConfig.DurationValue;
            ruleDuration.DurationUnits = ruleFromConfig.DurationUnits;
        }

        if (rule is IAdlRuleGroupDevice ruleGroupDevice)
        {
            ruleGroupDevice.GroupDeviceId = ruleFromConfig.GroupDeviceId;
            ruleGroupDevice.IsGroup = ruleFromConfig.IsGroup;
        }

        // Takes precedence over the normal check, should there be mismatch
        if (rule is IAdlRuleGroupDeviceList ruleGroupDeviceList)
        {
            // The list always holds exactly one entry, the file's single GroupDeviceId.
            ruleGroupDeviceList.GroupDeviceList = new[] { ruleFromConfig.GroupDeviceId };
            ruleGroupDeviceList.IsGroup = ruleFromConfig.IsGroup;
        }

        if (rule is IAdlRuleDelay ruleDelay)
        {
            ruleDelay.DelayValue = ruleFromConfig.DelayValue;
            ruleDelay.DelayUnits = ruleFromConfig.DelayUnits;
        }

        if (rule is IAdlRuleBaseWithPeriod ruleWithPeriod)
        {
            // Single throws when no period, or more than one period, in the file has this id.
            // Duplicate period ids therefore fail any rule that references them, and Parse reports
            // GeneralError.
            var referencedPeriod = periodMapping.Single(o => o.InputId == ruleFromConfig.PeriodId);
            // The rule refers to its period by the generated system GUID, not by the file id.
            var period = IocManager.Instance.Resolve<IAdlRuleSystemId>();
            period.SystemId = referencedPeriod.SystemId;
            
            ruleWithPeriod.PeriodId = period;
            referencedPeriod.AddRefDefinitionType(AdlRuleDefinitionTypeEnum.NotSet);
        }
    }

    private static void SetBaseRuleProps(IAdlRuleBase rule, ConfigFileExternalFileJsonBodyRule ruleFromConfig)
    {
        rule.Editable = true;
        rule.Enabled = true;
        // The name is a fresh random GUID string, while Id keeps the file's rule id.
        rule.Name = Guid.NewGuid().ToString();
        rule.SystemId = Guid.NewGuid();
        rule.Id = ruleFromConfig.Id;
    }

    [Log]
    private AdlAccountRulesAnalyticsRuleDto GetAnalyticsRule(
        ConfigFileExternalFileJsonBodyRule ruleFromConfig,
        List<ConfigFileExternalFilePeriodsMappingId> periodMapping)
    {
        // PossibleFall becomes a per-device rule (IsGroup false) and LowActivity a group rule
        // (IsGroup true). Other types leave this null, and null is returned.
        AdlAccountRulesAnalyticsRuleDto? analyticsRule = null;

        switch (ruleFromConfig.RuleType)
        {
            case ConfigFileExternalFileJsonBodyRuleTypeEnum.PossibleFall:
                analyticsRule = new AdlAccountRulesAnalyticsRulePossibleFallDto()
                {
                    IsGroup = false
                };
                break;
            case ConfigFileExternalFileJsonBodyRuleTypeEnum.LowActivity:
                analyticsRule = new AdlAccountRulesAnalyticsRuleLowActivityDto()
                {
                    IsGroup = true
                };
                break;
        }

        if (analyticsRule is not null)
        {
            SetRuleProps(analyticsRule, ruleFromConfig, periodMapping);
        }
        return analyticsRule;
    }

    private static void SetRuleProps(AdlAccountRulesAnalyticsRuleDto rule, ConfigFileExternalFileJsonBodyRule ruleFromConfig, List<ConfigFileExternalFilePeriodsMappingId> periodMapping)
    {
        // The file period id and the period's system GUID are both stored. The Analytics mark is
        // what makes step 3 of FillAccountRules emit the period.
        rule.PeriodId = ruleFromConfig.PeriodId;
        var referencedPeriod = periodMapping.Single(o => o.InputId == ruleFromConfig.PeriodId);
        rule.PeriodExternalId = referencedPeriod.SystemId;
        referencedPeriod.AddRefDefinitionType(AdlRuleDefinitionTypeEnum.Analytics);

        rule.GroupDeviceId = ruleFromConfig.GroupDeviceId;

        // The concrete DTO type decides which fields apply. Only the duration value is copied
        // here, not its units.
        if (rule is IAdlRuleMaxDetections ruleWithMaxDetections)
        {
            ruleWithMaxDetections.NumOfDetectionsValue = ruleFromConfig.NumOfDetectionsValue;
        }

        if (rule is IAdlRuleDuration ruleWithDuration)
        {
            ruleWithDuration.DurationValue = ruleFromConfig.DurationValue;
        }
    }

    [Log]
    private void FillInitData(ConfigFileExternalFileJsonFileData data, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        // The panel service package list from the file is assigned as is.
        initDataExternalFile.PanelServicePackages = data.PanelServicePackages;
    }

    [Log]
    private void FillDevices(ConfigFileExternalFileJsonFileData dataJson, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        foreach (var device in dataJson.Devices)
        {
            var adlConfigFileDataDevice = new AdlConfigFileDataDevice()
            {
                Operation = device.Operation,
                ActivityType = device.ActivityType,
                DeviceFamily = (int)device.DeviceFamily,
                DeviceId = device.DeviceId,
                ClearPossibleFall = device.ClearPossibleFall,
                Bypass = device.Bypass,
                BypassExtremeTemperature = device.BypassExtremeTemperature,
                EnableLeds = device.EnableLeds,
                AnswerCall = device.AnswerCall,
                EnableVoiceTriggering = device.EnableVoiceTriggering,
                VoiceDetectionScoreForOnePhrase = device.VoiceDetectionScoreForOnePhrase,
                VoiceDetectionScoreForBothPhrases = device.VoiceDetectionScoreForBothPhrases,
                Location = device.Location,
                EnableFallDetection = device.EnableFallDetection,
                SafetyStandard = device.SafetyStandard,
            };

            // The file's single AssociatedDeviceId is the only source of associations and always
            // becomes a WALK_OPTION link.
            if (device.AssociatedDeviceId.HasValue)
                adlConfigFileDataDevice.DeviceAssociations.Add(new AdlConfigFileDataDeviceAssociation() { AssociationType = DeviceAssociationTypes.WALK_OPTION, RelatedDeviceId = device.AssociatedDeviceId.Value });

            initDataExternalFile.Devices.Add(adlConfigFileDataDevice);
        }
        // Each device keeps only its associations with other devices of the file.
        foreach (var item in initDataExternalFile.Devices.Where(o => o.DeviceAssociations != null && o.DeviceAssociations.Any()))
        {
            var validAssociations = new List<AdlConfigFileDataDeviceAssociation>();
            // A device associated with itself is dropped. Example: device 5 linked to 9 keeps the
            // link only if some device in the file has id 9.
            foreach (var association in item.DeviceAssociations.Where(o => o.RelatedDeviceId != item.DeviceId))
            {
                // Omit non existent relations
                if (initDataExternalFile.Devices.FirstOrDefault(o => o.DeviceId == association.RelatedDeviceId) is null)
                {
                    continue;
                }

                // Host is always item, related is of the association
                var assoc = new AdlConfigFileDataDeviceAssociation()
                {
                    RelatedDeviceId = association.RelatedDeviceId,
                    AssociationType = association.AssociationType
                };
                validAssociations.Add(assoc);
            }
            // The list is replaced even when no association survives, leaving it empty.
            item.DeviceAssociations = validAssociations;
        }
    }

    [Log]
    private void FillPanelData(ConfigFileExternalFileJsonFileData data, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        // A missing or empty panel info list adds nothing.
        if (data.PanelInfo is null || !data.PanelInfo.Any())
        {
            return;
        }

        foreach (var panelInfoItem in data.PanelInfo)
        {
            // Entries whose name is not a known panel info field are skipped.
            var id = panelInfoItem.Name.TryParsePanelInfoFieldFromString();
            if (!id.HasValue)
            {
                continue;
            }

            string actualValue = id.Value.ParseAttributeValueByType(panelInfoItem.Value);
            // Values that fail parsing for their field's type yield null and are skipped rather
            // than failing the file.
            if (actualValue is null)
            {
                continue;
            }

            // The same parsed value is passed in both value positions.
            initDataExternalFile.PanelData.AddOrUpdate(id.Value, actualValue, actualValue);
        }
    }

    [Log]
    private void FillMobileOperators(ConfigFileExternalFileJsonFileData data, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        if (data.MobileOperators is null || !data.MobileOperators.Any())
        {
            return;
        }

        foreach (var mobileOperator in data.MobileOperators)
        {
            var mobOper = new AdlConfigFileDataMobileOperator()
            {
                Id = mobileOperator.Id,
                NetworkCode = mobileOperator.NetworkCode,
                Apn = mobileOperator.Apn,
                User = mobileOperator.User,
                Password = mobileOperator.Password
            };
            initDataExternalFile.MobileOperators.Add(mobOper);
        }
    }

    [Log]
    private void FillDialerDestinations(ConfigFileExternalFileJsonFileData data, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        // Each destination is converted on its own and appended. A missing or empty list adds
        // nothing.
        if (data.DialingDestinations is null || !data.DialingDestinations.Any())
        {
            return;
        }

        foreach (var dialingDestination in data.DialingDestinations)
        {
            initDataExternalFile.DialingDestinations.Add(dialingDestination.ToAdlConfigFileDataDialingDestination());
        }
    }

    [Log]
    private void FillDialerPlans(ConfigFileExternalFileJsonFileData data, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile)
    {
        // When the file has no dialing plans, the init data's plans are left untouched. Otherwise
        // the whole set is converted in one call and replaces them.
        if (data.DialingPlans is null)
        {
            return;
        }

        initDataExternalFile.DialingPlans = data.DialingPlans.ToAdlConfigFileDataDialingPlan();
    }
}
