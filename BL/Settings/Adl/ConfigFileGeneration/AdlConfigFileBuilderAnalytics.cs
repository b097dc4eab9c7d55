/*
 * Builds the analytics configuration-file body for an ADL panel by merging calculated (analytics)
 * periods and rules with the account's manual ones. FillBodyInternal lays out the period slots
 * first, then the security zones, then the rules. The period and device mapping lists returned by
 * the first two steps are what the rule step uses to turn each rule's period and devices into
 * serialized ids, so that order must hold. Calculated periods and rules take the first positions,
 * manual ones follow, and the rule list is padded or trimmed to NumberOfRules. ValidateInternal
 * only logs when rule counts exceed their limits.
 */
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    /// <summary>
    /// Specializes the base builder for AdlAnalyticsConfigFileBody; the overrides supply the body
    /// instance, the header type, the analytics-specific validation and the fill steps.
    /// </summary>
    public class AdlConfigFileBuilderAnalytics : AdlConfigFileBuilderBase<AdlAnalyticsConfigFileBody>
    {
        /// <summary>
        /// Soft limit on calculated rules alone; exceeding it is only logged in ValidateInternal,
        /// and nothing is cut to this number.
        /// </summary>
        private const int MaximumExpectedRulesCount = 80;

        public AdlConfigFileBuilderAnalytics(IRulesConfigsetProvider rulesConfigsetProvider) : base(rulesConfigsetProvider)
        {
        }

        [LogException]
        protected override void FillBodyInternal(AdlAnalyticsConfigFileBody body, IAdlAccountRules accountRules,
            IAdlConfigFileBuilderData configFileBuilderData)
        {
            // Periods are built first because BuildRules resolves each rule's period through the
            // returned mapping with Single, which throws if a rule's period received no slot or
            // matches more than one entry.
            var periodsMappingIds = BuildPeriods(body, accountRules, configFileBuilderData);
            var deviceMappingIds = BuildSecurityZones(body, accountRules, configFileBuilderData);
            BuildRules(body, accountRules, periodsMappingIds, deviceMappingIds, configFileBuilderData);
        }

        [LogException]
        protected override AdlConfigFileHeaderBase GetFileHeaderInstance(IAdlAccountRulesPanelInfo panelInfo,
            byte[] bodyLength, byte[] configurationSetId, byte[] crc)
        {
            // The analytics body is paired with the pro header layout, built from the panel info
            // and the length, config-set id and CRC passed in as byte arrays.
            return new AdlProConfigFileHeader(panelInfo, bodyLength, configurationSetId, crc);
        }

        [LogException]
        protected override void ValidateInternal(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
        {
            // A partial file without analytics data has nothing to check, so validation ends here;
            // past this point AnalyticRules is dereferenced directly.
            if (configFileBuilderData.IsBuildingPartialFile() && configFileBuilderData.AnalyticRules == null)
            {
                return;
            }
            var analyticsRuleDto = configFileBuilderData.AnalyticRules;
            var calculatedRulesCount = analyticsRuleDto.Rules.Count;

            if (calculatedRulesCount > MaximumExpectedRulesCount)
            {
                var message = string.Format("Panel {0} Has {1} calculated Rules. Config Set Id: {2} . Maximum number of rules: {3}",
                    analyticsRuleDto.PanelId,
                    calculatedRulesCount,
                    analyticsRuleDto.ConfigSetId,
                    MaximumExpectedRulesCount);

                Logger.ErrorWithoutException("ValidateCalculatedRules", analyticsRuleDto.PanelId, message);
            }

            // Counts every manual rule held on the account, before BuildRules drops Always and
            // disabled rules and splits presence rules, so this total can differ from the number
            // of rules actually written.
            var manualRulesCount = accountRules.Rules.Count;
            // Both checks only log; when rules do overflow, BuildRules later removes those past
            // NumberOfRules, which is the data loss the message refers to.
            if (calculatedRulesCount + manualRulesCount > NumberOfRules)
            {
                var message = string.Format("Panel {0} Has {1} calculated rules and {2} manual rules (Total {3}). Calculated rules Config Set Id: {4}. Manual rules config set Id: {5}. Maximum number of rules: {6}. Data loss might occur.",                    
                    analyticsRuleDto.PanelId,
                    calculatedRulesCount,
                    manualRulesCount,
                    calculatedRulesCount + manualRulesCount,
                    analyticsRuleDto.ConfigSetId,
                    accountRules.ConfigurationSetId,
                    NumberOfRules);

                Logger.ErrorWithoutException("ValidateCalculatedRules", analyticsRuleDto.PanelId, message);
            }
        }

        [LogException]
        internal override AdlAnalyticsConfigFileBody GetBodyNewInstance()
        {
            // A new empty body per call; the fill steps append periods and rules to it.
            return new AdlAnalyticsConfigFileBody();
        }

        [LogException]
        private List<PeriodsMappingId> BuildPeriods(AdlAnalyticsConfigFileBody body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
        {
            var periodsMappingId = new List<PeriodsMappingId>();

            var analyticsPeriods = configFileBuilderData.AnalyticRules == null ? new List<AdlAccountRulesAnalyticsPeriodDto>() 
                : configFileBuilderData.AnalyticRules.Periods;

            var manualPeriods = accountRules.Periods.ToList();

            // For a partial file with no periods on either side, body.Periods is left untouched
            // and an empty mapping is returned; otherwise the loop below adds one entry per slot,
            // NumberOfPeriods in all.
            if (configFileBuilderData.IsBuildingPartialFile() && !analyticsPeriods.Any() && !manualPeriods.Any())
            {
                return periodsMappingId;
            }

            // The first 6 periods are reserved
            for (var i = 0; i < 6; i++)
            {
                // Six placeholders are pushed to the front so that manualPeriods[i] lines up with
                // slot i: the first manual period is read at slot 6, the second at slot 7, and so
                // on.
                manualPeriods.Insert(0, IocManager.Instance.Resolve<IAdlRulePeriod>());
            }

            // batchIndex is 1-based and advances after the last slot of each batch; relativeIndex
            // is the slot's position inside its batch.
            var batchIndex = 1;
            for (var i = 0; i < AdlFamilyConfigFileCollectionPeriods.NumberOfPeriods; i++)
            {
                var relativeIndex = i % AdlFamilyConfigFileCollectionPeriods.NumberOfPeriodsPerBatch;
                // Slots that neither branch fills are still added with their constructed values,
                // so every slot has an entry in body.Periods.
                var period = new AdlFamilyConfigFilePeriod(batchIndex, relativeIndex);

                if (batchIndex == 1 && i < 6)
                {
                    if (i < 5)
                    {
                        // Only the first five calculated periods get slots, and any further ones
                        // get no mapping entry. The mapping records the analytics ExternalId,
                        // which BuildRules matches against each calculated rule's
                        // PeriodExternalId.
                        if (analyticsPeriods.Any() && analyticsPeriods.Count > i)
                        {
                            var analyticsPeriod = analyticsPeriods[i];
                            period.StartTime = analyticsPeriod.StartTime;
                            period.EndTime = analyticsPeriod.EndTime;
                            period.Is24Hours = analyticsPeriod.Is24Hours;
                            period.IsEmpty = false;

                            periodsMappingId.Add(new PeriodsMappingId(analyticsPeriod.ExternalId, i, AdlRuleDefinitionTypeEnum.Calculated));
                        }
                    }
                    else if (i == 5)
                    {
                        // skip on 6'th period - only 5 calculated rule periods are used
                        // Leave the 6'th period as is and skip
                    }
                }
                else if (manualPeriods.Count > i)
                {
                    var manualPeriod = manualPeriods[i];
                    period.StartTime = manualPeriod.StartTime;
                    period.EndTime = manualPeriod.EndTime;
                    period.Is24Hours = manualPeriod.Is24Hours;
                    period.IsEmpty = false;
                    // Manual periods map by SystemId, the key BuildAdlFamilyConfigFileRule looks
                    // up from each manual rule's PeriodId; the slot index i already includes the
                    // six-slot offset.
                    periodsMappingId.Add(new PeriodsMappingId(manualPeriod.SystemId, i, AdlRuleDefinitionTypeEnum.Manual));
                }

                // Only the last slot of each batch carries the section-end marker, and the batch
                // counter moves on at that same slot.
                period.Suffix = relativeIndex == AdlFamilyConfigFileCollectionPeriods.NumberOfPeriodsPerBatch - 1 ? 
                    AdlFamilyConfigFileCollectionPeriods.PeriodSectionEnd : string.Empty;

                if (relativeIndex == AdlFamilyConfigFileCollectionPeriods.NumberOfPeriodsPerBatch - 1)
                {
                    batchIndex++;
                }

                body.Periods.Add(period);
            }

            return periodsMappingId;
        }

        [LogException]
        private void BuildRules(AdlAnalyticsConfigFileBody body, IAdlAccountRules accountRules, 
            List<PeriodsMappingId> periodsMappingIds, List<DeviceMappingId> deviceMappingIds, IAdlConfigFileBuilderData configFileBuilderData)
        {
            var analyticsRules = configFileBuilderData.AnalyticRules == null ? new List<AdlAccountRulesAnalyticsRuleDto>() 
                : configFileBuilderData.AnalyticRules.Rules;
            // Always-type and disabled manual rules are not written, and OfType drops any rule not
            // implementing IAdlRuleBaseWithPeriod, since every written rule needs a period.
            var manualRules = accountRules.Rules.Where(o => o.LogicalRuleType != AdlRuleTypeEnum.Always && o.Enabled).OfType<IAdlRuleBaseWithPeriod>().ToList();

            // As with periods, a partial file with no rules leaves body.Rules untouched and skips
            // padding.
            if (configFileBuilderData.IsBuildingPartialFile() && !analyticsRules.Any() && !manualRules.Any())
            {
                return;
            }

            // Convert Calculated rules
            var index = 1;
            // Calculated rules take indexes from 1 upward in list order; each one holds the period
            // field, then the rule-type field, then whatever GetDynamicTypesForRule yields.
            foreach (var analyticsRuleDto in analyticsRules)
            {
                var currentRule = new AdlFamilyConfigFileRule(index);
                currentRule.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.AdlEngineRulePeriodId,
                    periodsMappingIds.Single(o => o.SystemId == analyticsRuleDto.PeriodExternalId).SerializedId, string.Empty, @"\+"));
                currentRule.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.AdlEngineRuleType,
                    analyticsRuleDto.GetRuleConfigFileId(), @"\+", @"\+"));
                currentRule.DynamicParts.AddIfNotNull(GetDynamicTypesForRule(analyticsRuleDto, deviceMappingIds));

                body.Rules.Add(currentRule);
                index++;
            }

            // Convert manual rules
            foreach (var manualRule in manualRules)
            {
                // Presence rules come back cast to their group-device list and are written as one
                // rule per group device, each with its own index and the device's position as
                // groupDeviceIndex. For example, after 3 calculated rules, a presence rule with
                // three devices gets indexes 4, 5 and 6. Other rules give null and take a single
                // index.
                var groupList = IsNeedToSplitGroupDeviceListToSaperateRules(manualRule);
                if (groupList != null)
                {
                    for (int relativeIndex = 0; relativeIndex < groupList.GroupDeviceList.Length; relativeIndex++)
                    {
                        var rule = BuildAdlFamilyConfigFileRule(index, manualRule, periodsMappingIds, deviceMappingIds, relativeIndex);                        
                        body.Rules.Add(rule);
                        index++;
                    }
                }
                else
                {
                    var rule = BuildAdlFamilyConfigFileRule(index, manualRule, periodsMappingIds, deviceMappingIds);
                    body.Rules.Add(rule);
                    index++;
                }
            }

            // Add empty rules if needed
            for (var i = body.Rules.Count + 1; i <= NumberOfRules; i++)
            {
                // Pads with empty rules numbered from the next free index up to NumberOfRules;
                // with 7 rules built, empty rules 8 through NumberOfRules are added.
                body.Rules.Add(BuildEmptyRule(i));
            }
            
            if (body.Rules.Count > NumberOfRules)
            {
                // When more rules were built than fit, those whose header entity id is above
                // NumberOfRules are removed. ToList copies the matches first, because removing
                // from a List while enumerating it would throw.
                foreach (var rule in body.Rules.Where(o => o.Header.EntityId > NumberOfRules).ToList())
                {
                    body.Rules.Remove(rule);
                }
            }
        }

        /// <summary>
        /// Manual counterpart of the calculated-rule loop: the period is found by the rule's
        /// PeriodId.SystemId and the rule type comes from LogicalRuleType. groupDeviceIndex
        /// defaults to 0 for rules that are not split.
        /// </summary>
        [LogException]
        private AdlFamilyConfigFileRule BuildAdlFamilyConfigFileRule(int index, IAdlRuleBaseWithPeriod ruleWithPeriod, 
            List<PeriodsMappingId> periodsMappingIds, List<DeviceMappingId> deviceMappingIds, int groupDeviceIndex = 0)
        {
            var currentRule = new AdlFamilyConfigFileRule(index);
            currentRule.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.AdlEngineRulePeriodId,
                periodsMappingIds.Single(o => o.SystemId == ruleWithPeriod.PeriodId.SystemId).SerializedId, string.Empty, @"\+"));
            currentRule.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.AdlEngineRuleType,
                ruleWithPeriod.LogicalRuleType.GetRuleConfigFileId(), @"\+", @"\+"));
            currentRule.DynamicParts.AddIfNotNull(GetDynamicTypesForRule(ruleWithPeriod, deviceMappingIds, groupDeviceIndex));
            return currentRule;
        }

        /// <summary>
        /// Presence rules are cast to IAdlRuleGroupDeviceList, which throws InvalidCastException if
        /// such a rule does not implement it; any other rule returns null, meaning no split.
        /// </summary>
        [LogException]
        private IAdlRuleGroupDeviceList IsNeedToSplitGroupDeviceListToSaperateRules(IAdlRuleBase rule)
        {
            if (rule is IAdlRulePresence)
            {
                return (IAdlRuleGroupDeviceList)rule;
            }
            return null;
        }

        [LogException]
        private IEnumerable<AdlFamilyConfigFileRulePartField> GetDynamicTypesForRule(AdlAccountRulesAnalyticsRuleDto rule,
            List<DeviceMappingId> deviceMappingIds)
        {
            // The parameter field is added before the device-group field, which sets their order
            // in the written rule.
            var dynamicPart = new AdlFamilyConfigFileCollectionDynamicParts();
            dynamicPart.AddIfNotNull(GetRuleParameter(rule));
            dynamicPart.AddIfNotNull(GetRuleDeviceGroup(rule, deviceMappingIds));

            return dynamicPart;
        }

        /// <summary>
        /// Picks the parameter field by rule kind, checking duration before max detections; a rule
        /// that is neither gets no parameter field (null).
        /// </summary>
        [LogException]
        private AdlFamilyConfigFileRulePartField GetRuleParameter(AdlAccountRulesAnalyticsRuleDto rule)
        {
            var durationRule = rule as IAdlRuleDuration;
            if (durationRule != null)
            {
                // The divider is fixed at 5, so the division branch is always taken: a
                // DurationValue of 60 is written as 12.
                var numOfSamplesBySamplingRateDivider = 5;

                var value = numOfSamplesBySamplingRateDivider > 1
                    ? durationRule.DurationValue / numOfSamplesBySamplingRateDivider
                    : durationRule.DurationValue;

                return new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.AdlEngineParameters, value, @"\+", @"\+");
            }

            var maxDetectionsRule = rule as IAdlRuleMaxDetections;
            if (maxDetectionsRule != null)
            {
                // Max-detection counts are written unchanged.
                var value = maxDetectionsRule.NumOfDetectionsValue;
                return new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.AdlEngineParameters, value, @"\+", @"\+");
            }

            return null;
        } 
    }
}
