/*
 * Turns an account's rules and builder data into an ADL configuration file made of a serialized
 * body and a binary header. CreateConfigFile assigns a configuration set id when the rules lack
 * one, runs the derived validation, fills a fresh body of the derived type and serializes it, then
 * builds the header from that serialized text. The body is filled in a fixed order: panel data,
 * then the additional sections (mobile operators, dialing destinations, dialing plans, safety and
 * SOS devices), then derived content. The protected and internal helpers let derived builders add
 * security zones, placeholder rules and per-rule parameter parts, which join through the device
 * mapping list. Field parts carry a leading separator and a prefix, "\\+" unless
 * GetFieldPrefixOverride supplies "\\@" or "\\#".
 */
namespace BL.Settings.Adl.ConfigFileGeneration;

using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;

[Advice(typeof(LoggingAdvice<>), AdviceType = LoggingAdviceType.LogWithCallerAndTimeMeasurement)]
public abstract partial class AdlConfigFileBuilderBase<TFileBodyType> : IAdlConfigFileBuilder
    where TFileBodyType : AdlConfigFileBodyBase
{
    /// <summary>
    /// Extension appended by GetFileName, so account "A1" yields the file name "A1.lorritor".
    /// </summary>
    protected const string FileExtention = "lorritor";
    protected const int NumberOfRules = 128;

    /// <summary>
    /// Used only by SetConfigsetIfNeeded to allocate a configuration set id for rules that have
    /// none.
    /// </summary>
    private readonly IRulesConfigsetProvider _rulesConfigsetProvider;

    protected Logger Logger = new Logger(typeof (AdlConfigFileBuilderBase<TFileBodyType>), WeRLogicalUnit.BDLTaskManagerBlProject);

    protected AdlConfigFileBuilderBase(IRulesConfigsetProvider rulesConfigsetProvider)
    {
        _rulesConfigsetProvider = rulesConfigsetProvider;
    }

    /// <summary>
    /// Non-virtual entry point for validation. CreateConfigFile calls it after the configuration
    /// set id is assigned and before any body is built, so an override can read the id, and an
    /// exception thrown there stops the file from being built.
    /// </summary>
    protected void Validate(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
        ValidateInternal(accountRules, configFileBuilderData);
    }

    /// <summary>
    /// The base class checks nothing; derived builders override this to reject unsuitable input.
    /// </summary>
    protected virtual void ValidateInternal(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
    }

    /// <summary>
    /// The order of steps matters. The configuration set id must be set before RuleSetId and
    /// BuildHeader read ConfigurationSetId.Value, which would throw on a null nullable. The body
    /// must be serialized before the header, because the header holds the body's length and CRC.
    /// The file name stored here and the header name both come from GetFileName, so they match.
    /// </summary>
    public AdlConfigFile CreateConfigFile(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
        // Mutates the caller's rules object, so the id it assigns stays on the rules after this
        // call returns.
        SetConfigsetIfNeeded(accountRules);
        Validate(accountRules, configFileBuilderData);

        string bodySerialized = GetBodySerialized(accountRules, configFileBuilderData);
        var header = BuildHeader(accountRules, bodySerialized, configFileBuilderData.BatchIdentifier);

        return new AdlConfigFile
        {
            AccountIdentifier = accountRules.AccountIdentifier,
            RuleSetId = accountRules.ConfigurationSetId.Value,
            FileName = GetFileName(accountRules.AccountIdentifier),
            BatchIdentifier = configFileBuilderData.BatchIdentifier,
            PanelId = accountRules.PanelId,
            FileData =
            {
                Header = header.SerializeToBytes(),
                Body = bodySerialized
            }
        };
    }

    /// <summary>
    /// An id that is already present is kept, so rebuilding a file for the same rules reuses its
    /// configuration set. Only a null id makes the provider issue a new one.
    /// </summary>
    private void SetConfigsetIfNeeded(IAdlAccountRules accountRules)
    {
        // Set new configuration set only if it doesn't already exists
        if (accountRules.ConfigurationSetId == null)
        {
            accountRules.ConfigurationSetId = _rulesConfigsetProvider.GetNewConfigSetId();
        }
    }

    /// <summary>
    /// A new body instance is created on each call, so nothing filled by an earlier build carries
    /// over into this one.
    /// </summary>
    private string GetBodySerialized(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
        // Set body
        TFileBodyType body = GetBodyNewInstance();

        // Write body
        FillBody(body, accountRules, configFileBuilderData);

        // Serialize body
        return body.Serialize();
    }

    /// <summary>
    /// Panel data goes first, so on a fresh body the panel id receives Order 1. The derived
    /// FillBodyInternal runs last and sees the panel and additional sections already in place.
    /// </summary>
    internal void FillBody(TFileBodyType body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
        FillBodyPanelData(body, accountRules, configFileBuilderData);
        FillBodyAdditionalData(body, accountRules, configFileBuilderData);
        FillBodyInternal(body, accountRules, configFileBuilderData);
    }
    internal abstract TFileBodyType GetBodyNewInstance();

    protected abstract void FillBodyInternal(TFileBodyType body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData);

    #region Panel Data

    /// <summary>
    /// Writes the panel id part ahead of the other panel fields, with no leading separator. When
    /// panelData is null, GetPanelDataItem returns null and AddIfNotNull skips it. The "0" argument
    /// is the fallback value handed to GetValueForConfigFile.
    /// </summary>
    private void FillBodyPanelData(TFileBodyType body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
        AdlConfigFileDataPanelData panelData = configFileBuilderData.PanelData;

        // The order is the current part count plus one. On an empty PanelSettings the panel id
        // therefore gets Order 1.
        body.PanelSettings.DynamicParts.AddIfNotNull(GetPanelDataItem(panelData, AdlConfigFileFieldIdsEnum.PanelId, panelData?.GetValueForConfigFile(AdlConfigFileFieldIdsEnum.PanelId, "0"), body.PanelSettings.DynamicParts.Count + 1, true));

        FillPanelDataDynamicFieldsFromItemCollection(body, panelData);
    }

    /// <summary>
    /// Appends every other panel field in the collection's enumeration order. Each call recomputes
    /// Count + 1, so the orders run on consecutively (2, 3, … after the panel id).
    /// </summary>
    private void FillPanelDataDynamicFieldsFromItemCollection(TFileBodyType body, AdlConfigFileDataPanelData panelData)
    {
        if (panelData == null) return;

        foreach (AdlConfigFileDataPanelDataItem item in panelData)
        {
            // The panel id has already been placed first.
            if (item.FieldId == AdlConfigFileFieldIdsEnum.PanelId) continue;
            // These items are not marked as first, so each gets "\\+" as its leading separator.
            body.PanelSettings.DynamicParts.AddIfNotNull(GetPanelDataItem(panelData, item.FieldId, item.FieldValueForConfigFileCreation, body.PanelSettings.DynamicParts.Count + 1));
        }
    }

    /// <summary>
    /// Returns null when there is no panel data or the field is absent from it, and callers rely on
    /// AddIfNotNull to drop that null. The prefix comes from GetFieldPrefixOverride and falls back
    /// to "\\+". The only difference for the first item is an empty leading separator in place of
    /// "\\+".
    /// </summary>
    private AdlFamilyConfigFileRulePartField GetPanelDataItem(AdlConfigFileDataPanelData panelData, AdlConfigFileFieldIdsEnum fieldId, string value, int order, bool isFirstItem = false)
    {
        AdlFamilyConfigFileRulePartField panelIdPart = null;
        if (panelData != null && panelData.IsExistsById(fieldId))
        {
            string prefix = GetFieldPrefixOverride(fieldId);
            prefix = string.IsNullOrWhiteSpace(prefix) ? "\\+" : prefix;
            
            if (!isFirstItem)
            {
                panelIdPart = new AdlFamilyConfigFileRulePartField(fieldId, value, "\\+", prefix)
                {
                    Order = order
                };
            }
            else
            {
                panelIdPart = new AdlFamilyConfigFileRulePartField(fieldId, value, string.Empty, prefix)
                {
                    Order = order
                };
            }
        }
        return panelIdPart;
    }

    #endregion

    #region Body Additional Data
    
    /// <summary>
    /// Each section reads its own collection from the builder data and writes its own body list, so
    /// these calls do not depend on one another's results.
    /// </summary>
    private void FillBodyAdditionalData(TFileBodyType body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
        FillBodyAdditionalDataMobileOperators(body, configFileBuilderData);
        FillBodyAdditionalDataDialingDestinations(body, configFileBuilderData);
        FillBodyAdditionalDataDialingPlans(body, configFileBuilderData);
        FillBodyAdditionalDataSafetyAndSos(body, configFileBuilderData);
    }
    /// <summary>
    /// Writes one entry per device that has at least one value set, in DeviceId order. Numbers are
    /// written in uppercase hex without padding (a hardware type of 26 becomes "1A"). Flags become
    /// "1" or "0". Unset values are left out. The parts follow the dictionary's enumeration. The
    /// first part has an empty leading separator, and every part uses the "\\+" prefix with no
    /// per-field override.
    /// </summary>
    private void FillBodyAdditionalDataSafetyAndSos(TFileBodyType body, IAdlConfigFileBuilderData configFileBuilderData)
    {
        if (configFileBuilderData.SafetyAndSos == null || !configFileBuilderData.SafetyAndSos.Any())
            return;

        foreach (AdlConfigFileDataDevice item in configFileBuilderData.SafetyAndSos.OrderBy(o => o.DeviceId).ToList())
        {
            var valueDict = new Dictionary<AdlConfigFileFieldIdsEnum, string>();

            if (item.HardwareType.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.HardwareType, item.HardwareType.Value.ToString("X"));
            if (!string.IsNullOrWhiteSpace(item.SerialNumber)) valueDict.Add(AdlConfigFileFieldIdsEnum.SerialNumber, item.SerialNumber);
            if (item.MglsInputType.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceInputMglsInputType, item.MglsInputType.Value.ToString("X"));

            if (item.Bypass.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceBypass, item.Bypass.Value ? "1" : "0");
            if (item.BypassExtremeTemperature.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceBypassExtremeTemperature, item.BypassExtremeTemperature.Value ? "1" : "0");
            if (item.EnableLeds.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceEnableLeds, item.EnableLeds.Value ? "1" : "0");
            
            if (item.VoiceDetectionScoreForOnePhrase.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceVoiceDetectionScoreForOnePhrase, item.VoiceDetectionScoreForOnePhrase.Value.ToString("X"));
            if (item.VoiceDetectionScoreForBothPhrases.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceVoiceDetectionScoreForBothPhrases, item.VoiceDetectionScoreForBothPhrases.Value.ToString("X"));
            if (item.AnswerCall.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceAnswerCall, item.AnswerCall.Value ? "1" : "0");
            if (item.EnableVoiceTriggering.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceEnableVoiceTriggering, item.EnableVoiceTriggering.Value ? "1" : "0");
            if (item.EnableFallDetection.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceEnableFallDetection, item.EnableFallDetection.Value ? "1" : "0");
            if (item.EnableDebugMode.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceEnableDebugMode, item.EnableDebugMode.Value ? "1" : "0");
            if (item.EnableTelemetryMessages.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceEnableTelemetryMessages, item.EnableTelemetryMessages.Value ? "1" : "0");
            if (item.DetectorDelay.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceDetectorDelay, item.DetectorDelay.Value.ToString("X"));
            // Location is cast to its integer value before hex formatting, so the file holds the
            // enum's number, not its name.
            if (item.Location.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DeviceLocation, ((int)item.Location.Value).ToString("X"));

            // A device whose optional values are all null produces no entry in the safety and SOS
            // section.
            if (valueDict.Any())
            {
                var deviceSafetyAndSos = new AdlConfigFileSafetyAndSos(item.DeviceId);
                foreach (KeyValuePair<AdlConfigFileFieldIdsEnum, string> kvp in valueDict)
                {
                    // Whether the part list is still empty decides which part is the first, and
                    // only that part gets no leading separator.
                    deviceSafetyAndSos.DynamicParts.AddIfNotNull(!deviceSafetyAndSos.DynamicParts.Any()
                        ? new AdlFamilyConfigFileRulePartField(kvp.Key, kvp.Value, string.Empty, "\\+")
                        : new AdlFamilyConfigFileRulePartField(kvp.Key, kvp.Value, "\\+", "\\+"));
                }

                body.SafetyAndSos.Add(deviceSafetyAndSos);
            }
        }
    }

    /// <summary>
    /// Writes one operator per input item in Id order, and every operator is added. The network
    /// code leads with no separator and the "\\+" prefix. The APN, user and password parts each
    /// take their prefix from GetFieldPrefixOverride, which returns "\\@" for all three, so no null
    /// prefix reaches these constructors.
    /// </summary>
    private void FillBodyAdditionalDataMobileOperators(TFileBodyType body, IAdlConfigFileBuilderData configFileBuilderData)
    {
        if (configFileBuilderData.MobileOperators == null) return;
        foreach (AdlConfigFileDataMobileOperator item in configFileBuilderData.MobileOperators.OrderBy(o => o.Id).ToList())
        {
            var mobileOperator = new AdlConfigFileMobileOperator(item.Id);
            mobileOperator.DynamicParts.AddIfNotNull(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.MobileOperatorNetworkCode, item.NetworkCode, string.Empty, "\\+"));
            string prefixOverride = GetFieldPrefixOverride(AdlConfigFileFieldIdsEnum.MobileOperatorApn);
            mobileOperator.DynamicParts.AddIfNotNull(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.MobileOperatorApn, item.Apn, "\\+", prefixOverride));
            prefixOverride = GetFieldPrefixOverride(AdlConfigFileFieldIdsEnum.MobileOperatorUser);
            mobileOperator.DynamicParts.AddIfNotNull(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.MobileOperatorUser, item.User, "\\+", prefixOverride));
            prefixOverride = GetFieldPrefixOverride(AdlConfigFileFieldIdsEnum.MobileOperatorPassword);
            mobileOperator.DynamicParts.AddIfNotNull(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.MobileOperatorPassword, item.Password, "\\+", prefixOverride));

            body.MobileOperators.AddIfNotNull(mobileOperator);
        }
    }

    /// <summary>
    /// Writes one destination per input item in Id order. The protocol and the GPRS mode are
    /// written even when unset ("0" by default; GPRS is "1" only when explicitly true), so every
    /// destination has at least two parts and is always added. Other values are included only when
    /// present. Integers and enums are written as hex, so a port of 8080 is written as "1F90".
    /// </summary>
    private void FillBodyAdditionalDataDialingDestinations(TFileBodyType body, IAdlConfigFileBuilderData configFileBuilderData)
    {
        if (configFileBuilderData.DialingDestinations == null) return;
        foreach (AdlConfigFileDataDialingDestination item in configFileBuilderData.DialingDestinations.OrderBy(o => o.Id).ToList())
        {
            var valueDict = new Dictionary<AdlConfigFileFieldIdsEnum, string>();
            if (item.Protocol != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationProtocol, ((int)item.Protocol.Value).ToString("X"));
            else valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationProtocol, "0");
            if (item.DestinationType != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationDestinationType, ((int) item.DestinationType.Value).ToString("X"));
            if (item.CommunicationInterface != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationCommunicationInterface, ((int) item.CommunicationInterface.Value).ToString("X"));
            if (item.ProtocolFlavor != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationProtocolFlavor, ((int) item.ProtocolFlavor.Value).ToString("X"));
            if (item.AddressType != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationAddressType, ((int) item.AddressType.Value).ToString("X"));
            if (!string.IsNullOrWhiteSpace(item.Address)) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationAddress, item.Address);
            if (item.Port != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationPort, item.Port.Value.ToString("X"));
            if (item.IpProtocol != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationIpProtocol, ((int) item.IpProtocol.Value).ToString("X"));
            if (!string.IsNullOrWhiteSpace(item.EmergencyNumber)) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationEmergencyNumber, item.EmergencyNumber);
            if (item.CallBack.HasValue) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationCallBack, item.CallBack.Value ? "1" : "0");
            valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationGprsModeOfOperation, (item.GprsModeOfOperation.HasValue && item.GprsModeOfOperation.Value) ? "1" : "0");
            if (!string.IsNullOrWhiteSpace(item.UserName)) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationUserName, item.UserName);
            if (item.ScaipOnHoldMrqDelayInSeconds != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationScaipOnHoldMrqDelayInSeconds, item.ScaipOnHoldMrqDelayInSeconds.Value.ToString("X"));
            if (item.ScaipOnHoldMrqDurationInMinutes != null) valueDict.Add(AdlConfigFileFieldIdsEnum.DialingDestinationScaipOnHoldMrqDurationInMinutes, item.ScaipOnHoldMrqDurationInMinutes.Value.ToString("X"));

            var dialingDestination = new AdlConfigFileDialingDestination(item.Id);
            
            foreach (KeyValuePair<AdlConfigFileFieldIdsEnum, string> kvp in valueDict)
            {
                // Fields without an override fall back to the "\\+" prefix. Address, user name and
                // emergency number get "\\@".
                string prefixOverride = GetFieldPrefixOverride(kvp.Key);
                prefixOverride = string.IsNullOrWhiteSpace(prefixOverride) ? "\\+" : prefixOverride;
                dialingDestination.DynamicParts.AddIfNotNull(!dialingDestination.DynamicParts.Any()
                    ? new AdlFamilyConfigFileRulePartField(kvp.Key, kvp.Value, string.Empty, prefixOverride)
                    : new AdlFamilyConfigFileRulePartField(kvp.Key, kvp.Value, "\\+", prefixOverride));
            }

            body.DialingDestinations.AddIfNotNull(dialingDestination);
        }
    }

    /// <summary>
    /// Gives a field its special prefix: "\\@" for the listed text fields (addresses, APN, user
    /// names, emergency number, SMTP names) and "\\#" for the dialing destination password. Every
    /// other field gets null, which the panel and dialing destination callers replace with "\\+".
    /// </summary>
    private string GetFieldPrefixOverride(AdlConfigFileFieldIdsEnum key)
    {
        switch (key)
        {
            case AdlConfigFileFieldIdsEnum.DialingDestinationAddress:
            case AdlConfigFileFieldIdsEnum.MobileOperatorApn:
            case AdlConfigFileFieldIdsEnum.MobileOperatorUser:
            case AdlConfigFileFieldIdsEnum.MobileOperatorPassword:
            case AdlConfigFileFieldIdsEnum.DialingDestinationUserName:
            case AdlConfigFileFieldIdsEnum.DialingDestinationEmergencyNumber:
            case AdlConfigFileFieldIdsEnum.SmtpServerServerName:
            case AdlConfigFileFieldIdsEnum.SmtpClientUser:
                return "\\@";
            case AdlConfigFileFieldIdsEnum.DialingDestinationPassword:
                return "\\#";
            default:
                return null;
        }
    }

    /// <summary>
    /// Writes one plan entry per item in SequenceType order, keyed by the sequence type's integer
    /// value. The sequence type part leads with no separator. The item is then tried as each of the
    /// two plan subclasses: the `as` cast is null for the subclass it is not, and AddIfNotNull
    /// discards a null result.
    /// </summary>
    private void FillBodyAdditionalDataDialingPlans(TFileBodyType body, IAdlConfigFileBuilderData configFileBuilderData)
    {
        if (configFileBuilderData.DialingPlans == null || !configFileBuilderData.DialingPlans.Any()) return;
        
        foreach (AdlConfigFileDataDialingPlanItemBase item in configFileBuilderData.DialingPlans.OrderBy(o => o.SequenceType).ToList())
        {
            var dialingPlan = new AdlConfigFileDialingPlanItem((int)item.SequenceType);

            dialingPlan.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DialingPlanSequenceType, (int)item.SequenceType, string.Empty));
            dialingPlan.DynamicParts.AddIfNotNull(GetBodyAdditionalDataDialingPlansProperties(item as AdlConfigFileDataDialingPlanDialSequence));
            dialingPlan.DynamicParts.AddIfNotNull(GetBodyAdditionalDataDialingPlansProperties(item as AdlConfigFileDataDialingPlanSingleDial));

            body.DialingPlans.AddIfNotNull(dialingPlan);
        }
    }

    /// <summary>
    /// Builds a security zone for each device whose Operation says it should be written, in
    /// DeviceId order. It returns device-to-id mappings, which GetDynamicTypesForRule and the group
    /// helpers later use to turn a rule's device id into a SerializedId. A partial build with
    /// nothing to write returns an empty mapping straight away.
    /// </summary>
    protected List<DeviceMappingId> BuildSecurityZones(AdlConfigFileBodyBase body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
    {
        var deviceMappingResult = new List<DeviceMappingId>();
        var deviceList = configFileBuilderData.Devices.Where(x=> x.Operation.ShouldWriteToFile()).OrderBy(o => o.DeviceId).ToList();

        if (configFileBuilderData.IsBuildingPartialFile() && !deviceList.Any())
        {
            return deviceMappingResult;    
        }

        foreach (AdlConfigFileDataDevice item in deviceList)
        {
            var securityZone = new AdlFamilyConfigFileSecurityZone(item.DeviceId, item.ClearPossibleFall, item.Operation);
            // The activity type leads with no separator, and the associated device part follows
            // with Order 4. The optional parts below carry fixed Order values from 10 to 19
            // whether or not earlier ones are present.
            securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.SecurityZoneActivityType, item.GetSecurityZoneActivityType(), string.Empty));
            securityZone.DynamicParts.Add(GetSecurityZoneAssociatedDevicePart(item));
            if (item.Bypass != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.SecurityZoneBypass, item.Bypass.Value ? "1" : "0") { Order = 10 });
            if (item.BypassExtremeTemperature != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DeviceBypassExtremeTemperature, item.BypassExtremeTemperature.Value ? "1" : "0") { Order = 11 });
            if (item.EnableLeds != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DeviceEnableLeds, item.EnableLeds.Value ? "1" : "0") { Order = 12 });
            if (item.AnswerCall != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.SecurityZoneAnswerCall, item.AnswerCall.Value ? "1" : "0") { Order = 13 });
            if (item.EnableVoiceTriggering != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.SecurityZoneEnableVoiceTriggering, item.EnableVoiceTriggering.Value ? "1" : "0") { Order = 14 });
            if (item.VoiceDetectionScoreForOnePhrase != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DeviceVoiceDetectionScoreForOnePhrase, item.VoiceDetectionScoreForOnePhrase.Value) { Order = 15 });
            if (item.VoiceDetectionScoreForBothPhrases != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DeviceVoiceDetectionScoreForBothPhrases, item.VoiceDetectionScoreForBothPhrases.Value) { Order = 16 });
            // Location and SafetyStandard are written as the hex of their integer values. Flags
            // are written as "1" or "0".
            if (item.Location != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.SecurityZoneLocation,((int)item.Location.Value).ToString("X")){ Order = 17 });
            if (item.EnableFallDetection != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DeviceEnableFallDetection, item.EnableFallDetection.Value ? "1" : "0") { Order = 18 });
            if (item.SafetyStandard != null) securityZone.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DeviceSafetyStandard, ((int)item.SafetyStandard.Value).ToString("X")) { Order = 19 });
            body.SecurityZones.Add(securityZone);
            // Maps the device to its DeviceId. The rule helpers match on the device's family and
            // id and then emit this mapping's SerializedId.
            deviceMappingResult.Add(new DeviceMappingId(item, item.DeviceId));
        }

        return deviceMappingResult;
    }

    #endregion
    
    #region File Headers

    /// <summary>
    /// The body text is encoded as ASCII, and both the CRC and the length are computed over those
    /// bytes. Characters outside ASCII are encoded as '?' first, so the header describes the
    /// encoded bytes rather than the original text. The length, the configuration set id and the
    /// batch id are each four bytes from GetBytes. The derived class supplies the concrete header
    /// type.
    /// </summary>
    private AdlConfigFileHeaderBase BuildHeader(IAdlAccountRules accountRules, string bodySerialized, int batchIdentifier)
    {
        byte[] bodyBytes = System.Text.Encoding.ASCII.GetBytes(bodySerialized);
        byte[] calculatedCrc = AdlConfigFileCrc32.CountCrc(bodyBytes);

        AdlConfigFileHeaderBase header = GetFileHeaderInstance(accountRules.PanelInfo, CalculateLength(bodyBytes), GetBytes(accountRules.ConfigurationSetId.Value), calculatedCrc);
        header.BatchIdentifier = GetBytes(batchIdentifier);
        header.Name = GetFileName(accountRules.AccountIdentifier);
        return header;
    }

    protected string GetFileName(string accountIdentifier)
    {
        return $"{accountIdentifier}.{FileExtention}";
    }

    /// <summary>
    /// Encodes the byte count as a four-byte integer. A 300-byte body gives 2C 01 00 00 on a
    /// little-endian machine.
    /// </summary>
    protected byte[] CalculateLength(byte[] buff)
    {
        return GetBytes(buff.Length);
    }

    protected abstract AdlConfigFileHeaderBase GetFileHeaderInstance(IAdlAccountRulesPanelInfo panelInfo, byte[] bodyLength, byte[] configurationSetId, byte[] crc);

    /// <summary>
    /// BitConverter writes the four bytes of the int in the machine's native byte order.
    /// </summary>
    public static byte[] GetBytes(int val)
    {
        return BitConverter.GetBytes(val);
    }
    #endregion

    /// <summary>
    /// Creates a placeholder rule at ruleIndex with parameters 1 to 4 all set to 0. Only the first
    /// parameter gets an empty leading separator; the others rely on the constructor's default.
    /// </summary>
    protected AdlFamilyConfigFileRule BuildEmptyRule(int ruleIndex)
    {
        return new AdlFamilyConfigFileRule(ruleIndex)
        {
            DynamicParts =
            {
                new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter1, 0, string.Empty),
                new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter2, 0),
                new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter3, 0),
                new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter4, 0),
            }
        };
    }

    /// <summary>
    /// Collects a rule's parts in this order: parameter, schedule, single group device, then device
    /// group list. The `as` casts give null for rules that lack an interface, and the helpers then
    /// return an empty collection. groupDeviceIndex picks the entry used from GroupDeviceList.
    /// </summary>
    internal IEnumerable<AdlFamilyConfigFileRulePartField> GetDynamicTypesForRule(IAdlRuleBaseWithPeriod rule, List<DeviceMappingId> deviceMappingIds, int groupDeviceIndex = 0)
    {
        var result = new AdlFamilyConfigFileCollectionDynamicParts();

        result.AddIfNotNull(GetRuleParameter(rule));
        result.AddIfNotNull(GetRuleSchedule(rule));
        result.AddIfNotNull(GetRuleDeviceGroup(rule as IAdlRuleGroupDevice, deviceMappingIds));
        result.AddIfNotNull(GetRuleDeviceGroupList(rule as IAdlRuleGroupDeviceList, deviceMappingIds, groupDeviceIndex));

        return result;
    }

    #region DynamicTypes

    /// <summary>
    /// The duration case is tested first, so a rule implementing both interfaces is treated as a
    /// duration rule. PossibleFall is fixed at 1. Other durations are divided by the rule type's
    /// step when the step is above 1, using integer division: 90 with a step of 30 gives 3, and 100
    /// gives 3 as well. Both cases write RuleParameter4. A rule matching neither case yields null.
    /// </summary>
    private AdlFamilyConfigFileRulePartField GetRuleParameter(IAdlRuleBaseWithPeriod rule)
    {
        switch (rule)
        {
            case IAdlRuleDuration ruleDuration:
            {
                int durationValue;
                if (rule.LogicalRuleType == AdlRuleTypeEnum.PossibleFall)
                {
                    durationValue = 1;
                }
                else
                {
                    var durationStep = rule.LogicalRuleType.GetRuleDurationStep();
                    durationValue = durationStep > 1 ? ruleDuration.DurationValue / durationStep : ruleDuration.DurationValue;
                }
                return new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter4, durationValue);
            }
            case IAdlRuleMaxDetections ruleMaxDetections:
            {
                int maxDetectionValue;
                // The two safeguard types are forced to 0 and NoPossibleMovement to 1, whatever
                // count the rule holds. Other types use the rule's own count.
                switch (rule.LogicalRuleType)
                {
                    case AdlRuleTypeEnum.BathroomSafeguard:
                    case AdlRuleTypeEnum.BedroomSafeguard:
                        maxDetectionValue = 0;
                        break;
                    case AdlRuleTypeEnum.NoPossibleMovement:
                        maxDetectionValue = 1;
                        break;
                    default:
                        maxDetectionValue = ruleMaxDetections.NumOfDetectionsValue;
                        break;
                }
                return new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter4, maxDetectionValue);
            }
        }

        return null;
    }

    /// <summary>
    /// Only weekday rules get schedule parts: schedule type 1 plus the encoded days of week. Any
    /// other rule returns an empty collection, not null.
    /// </summary>
    private IEnumerable<AdlFamilyConfigFileRulePartField> GetRuleSchedule(IAdlRuleBaseWithPeriod rule)
    {
        var result = new AdlFamilyConfigFileCollectionDynamicParts();
        if (rule is IAdlRuleWeekdays ruleWeekdays)
        {
            result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleScheduleType, 1));
            int ruleWeekdaysValue = ruleWeekdays.DaysOfWeek.ToConfigFileDaysOfWeekValue();
            result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleScheduleDaysOfWeek, ruleWeekdaysValue));
        }
        return result;
    }

    /// <summary>
    /// A group writes its id into RuleParameter5 and sets RuleParameter6 to 1. A single device id
    /// above 100 has 100 subtracted, so 105 becomes 5 while 100 stays 100. It is then looked up
    /// among regular-family mappings, and RuleParameter3 gets that mapping's SerializedId, or 0
    /// when no mapping matches.
    /// </summary>
    internal IEnumerable<AdlFamilyConfigFileRulePartField> GetRuleDeviceGroup(IAdlRuleGroupDevice ruleGroupDevice, List<DeviceMappingId> deviceMappingIds)
    {
        var result = new AdlFamilyConfigFileCollectionDynamicParts();
        if (ruleGroupDevice != null)
        {
            if (ruleGroupDevice.IsGroup)
            {
                result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter5, ruleGroupDevice.GroupDeviceId));
                result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter6, 1));
            }
            else
            {
                int groupDeviceId = ruleGroupDevice.GroupDeviceId > 100 ? ruleGroupDevice.GroupDeviceId - 100 : ruleGroupDevice.GroupDeviceId;
                DeviceMappingId selectedDevice = deviceMappingIds.FirstOrDefault(o => o.Device.DeviceFamily == (int)DeviceFamilyTypes.RegularDevice &&
                                                                                          o.Device.DeviceId == groupDeviceId);
                result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter3, (selectedDevice == null ? 0 : selectedDevice.SerializedId)));
            }
        }
        return result;
    }

    /// <summary>
    /// Same scheme as GetRuleDeviceGroup, but the id is taken from GroupDeviceList at
    /// groupDeviceIndex and is not adjusted by 100. ElementAt throws ArgumentOutOfRangeException
    /// when the index is past the end of the list. SingleOrDefault throws InvalidOperationException
    /// when more than one mapping matches.
    /// </summary>
    internal IEnumerable<AdlFamilyConfigFileRulePartField> GetRuleDeviceGroupList(IAdlRuleGroupDeviceList ruleGroupDevice, List<DeviceMappingId> deviceMappingIds, int groupDeviceIndex = 0)
    {
        var result = new AdlFamilyConfigFileCollectionDynamicParts();
        if (ruleGroupDevice != null)
        {
            if (ruleGroupDevice.IsGroup)
            {
                result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter5, ruleGroupDevice.GroupDeviceList.ElementAt(groupDeviceIndex)));
                result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter6, 1));
            }
            else
            {
                DeviceMappingId selectedDevice = deviceMappingIds.SingleOrDefault(o => o.Device.DeviceFamily == (int)DeviceFamilyTypes.RegularDevice &&
                                                                                       o.Device.DeviceId == ruleGroupDevice.GroupDeviceList.ElementAt(groupDeviceIndex));
                result.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleParameter3, (selectedDevice == null ? 0 : selectedDevice.SerializedId)));
            }
        }
        return result;
    }

    /// <summary>
    /// Takes the device's first association of the requested type (WALK_OPTION by default) and
    /// writes its related device id, or 0 when there is none. The part is fixed at Order 4.
    /// </summary>
    protected AdlFamilyConfigFileRulePartField GetSecurityZoneAssociatedDevicePart(AdlConfigFileDataDevice device, DeviceAssociationTypes associationType = DeviceAssociationTypes.WALK_OPTION)
    {
        AdlConfigFileDataDeviceAssociation associatedDevice = device.DeviceAssociations.FirstOrDefault(o => o.AssociationType == associationType);
        int associatedDeviceId = associatedDevice == null ? 0 : associatedDevice.RelatedDeviceId;
        return new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.DeviceAssociatedDevice, associatedDeviceId) { Order = 4 };
    }
    #endregion
}
