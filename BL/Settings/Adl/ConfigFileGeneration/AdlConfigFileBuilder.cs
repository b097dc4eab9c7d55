/*
 * Builds the body of a family configuration file from an account's rule set, on top of a base
 * builder that supplies the security zone step, the rule count and the header. FillBodyInternal
 * writes the period slots first and gets back a map from each period's SystemId to its slot index.
 * It then writes security zones and gets a device map, and feeds both maps into the rule entries.
 * The out-of-home section comes last. When a partial file is built, each section is skipped if the
 * account has nothing for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileBuilder : AdlConfigFileBuilderBase<AdlFamilyConfigFileBody>
    {
        #region Constructor
        public AdlConfigFileBuilder(IRulesConfigsetProvider rulesConfigsetProvider) : base(rulesConfigsetProvider) { }
        internal override AdlFamilyConfigFileBody GetBodyNewInstance() => new AdlFamilyConfigFileBody();
        #endregion Constructor

        #region AdlConfigFileBuilderBase Methods
        /// <summary>
        /// Periods and zones must be built before rules, because BuildRules resolves each rule's
        /// period and devices through the mappings these two steps return.
        /// </summary>
        protected override void FillBodyInternal(AdlFamilyConfigFileBody body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
        {
            var periodsMappingIds = BuildPeriods(body, accountRules, configFileBuilderData);
            var deviceMappingIds = BuildSecurityZones(body, accountRules, configFileBuilderData);

            BuildRules(body, accountRules, periodsMappingIds, deviceMappingIds, configFileBuilderData);
            BuildOutOfHome(body, accountRules, configFileBuilderData);
        }

        protected override AdlConfigFileHeaderBase GetFileHeaderInstance(IAdlAccountRulesPanelInfo panelInfo, byte[] bodyLength, byte[] configurationSetId, byte[] crc) => new AdlFamilyConfigFileHeader(panelInfo, bodyLength, configurationSetId, crc);
        #endregion AdlConfigFileBuilderBase Methods

        #region Public Methods
        /// <summary>
        /// Copies at most the first four bytes into a zero-filled buffer and reads them with the
        /// machine's byte order, so short arrays are zero-padded and extra bytes are ignored. For
        /// example, {0x01, 0x02} becomes {1, 2, 0, 0}, which is 513 on a little-endian machine. An
        /// empty array gives 0.
        /// </summary>
        public static int GetIntFromBytes(byte[] bytes)
        {
            var length = bytes.Length;

            if (length > 4)
            {
                length = 4;
            }

            var bytesToProcess = new byte[4];

            for (var i = 0; i < length; i++)
            {
                bytesToProcess[i] = bytes[i];
            }

            return BitConverter.ToInt32(bytesToProcess, 0);
        }
        #endregion Public Methods

        #region Private Methods
        private List<PeriodsMappingId> BuildPeriods(AdlFamilyConfigFileBody body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
        {
            var result = new List<PeriodsMappingId>();

            // In a partial file with no periods, no period slots are written at all and the
            // mapping list stays empty.
            if (configFileBuilderData.IsBuildingPartialFile() && !accountRules.Periods.Any()) return result;

            const int firstBatchId = 1;

            // Every slot up to NumberOfPeriods is written, even when the account has fewer
            // periods, so a full file always has a fixed-size period table.
            for (var i = 0; i < AdlFamilyConfigFileCollectionPeriods.NumberOfPeriods; i++)
            {
                // Slots are grouped into batches numbered from 1. With four periods per batch,
                // slot 5 lands in batch 2 at index 1.
                var batchBasedIndex = i % AdlFamilyConfigFileCollectionPeriods.NumberOfPeriodsPerBatch;
                var period = new AdlFamilyConfigFilePeriod(firstBatchId + i / AdlFamilyConfigFileCollectionPeriods.NumberOfPeriodsPerBatch, batchBasedIndex);

                // Only slots backed by a real account period are marked non-empty and get a
                // mapping entry from the period's SystemId to its slot index.
                if (accountRules.Periods.Count > i)
                {
                    var periodActual = accountRules.Periods[i];

                    period.StartTime = periodActual.StartTime;
                    period.EndTime = periodActual.EndTime;
                    period.Is24Hours = periodActual.Is24Hours;
                    period.IsEmpty = false;

                    result.Add(new PeriodsMappingId(periodActual.SystemId, i, AdlRuleDefinitionTypeEnum.AccountRulePeriod));
                }

                // Only the last slot of each batch carries the section end marker, and the others
                // get an empty suffix.
                period.Suffix = batchBasedIndex == AdlFamilyConfigFileCollectionPeriods.NumberOfPeriodsPerBatch - 1 ? AdlFamilyConfigFileCollectionPeriods.PeriodSectionEnd : string.Empty;

                body.Periods.Add(period);
            }

            return result;
        }

        private void BuildRules(AdlFamilyConfigFileBody body, IAdlAccountRules accountRules, List<PeriodsMappingId> periodsMappingIds, List<DeviceMappingId> deviceMappingIds, IAdlConfigFileBuilderData configFileBuilderData)
        {
            // Only enabled rules that carry a period are exported, and the delayed out-of-home
            // panel rule is left out here.
            var rulesWithPeriod = accountRules.Rules.Where(o => o.LogicalRuleType != AdlRuleTypeEnum.PanelRuleDelayOoh && o.Enabled).OfType<IAdlRuleBaseWithPeriod>();

            //only export the rules when needed
            if (configFileBuilderData.IsBuildingPartialFile() && !rulesWithPeriod.Any()) return;

            var orderNumber = 1;

            // Order numbers start at 1 and follow the filtered order. Single throws unless the
            // rule's PeriodId matches exactly one mapped period.
            foreach (var ruleActual in accountRules.Rules.Where(o => o.LogicalRuleType != AdlRuleTypeEnum.PanelRuleDelayOoh && o.Enabled).OfType<IAdlRuleBaseWithPeriod>())
            {
                var rule = new AdlFamilyConfigFileRule(orderNumber);

                //Add rule Period field
                rule.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleTimeGroup, periodsMappingIds.Single(o => o.SystemId == ruleActual.PeriodId.SystemId).SerializedId, string.Empty, "\\+"));

                //Add rule Type field
                rule.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.RuleLogicalId, ruleActual.LogicalRuleType.GetRuleConfigFileId(), "\\+", "\\+"));

                //Add dynamic fields according to the Rule Type
                rule.DynamicParts.AddIfNotNull(GetDynamicTypesForRule(ruleActual, deviceMappingIds));

                body.Rules.Add(rule);

                orderNumber++;
            }

            //Add remaining empty rules
            for (var i = body.Rules.Count + 1; i <= NumberOfRules; i++)
            {
                body.Rules.Add(BuildEmptyRule(i));
            }
        }

        private void BuildOutOfHome(AdlFamilyConfigFileBody body, IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
        {
            // Takes the first out-of-home rule whether or not it is enabled. Its Enabled flag only
            // decides the values written.
            var rule = accountRules.Rules.OfType<IAdlRuleOutOfHome>().FirstOrDefault();

            //only export the rules when needed
            if (configFileBuilderData.IsBuildingPartialFile() && rule == null) return;

            var outOfHome = new AdlFamilyConfigFileOutOfHome();
            // A missing or disabled rule writes 0 for both the feature flag and the delay, so a
            // full file still has an out-of-home entry. An enabled rule writes 1 and its
            // DelayValue.
            outOfHome.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.OutOfHomeFeatureEnabled, rule == null || !rule.Enabled ? 0 : 1, string.Empty, "\\+") { Order = 1 });
            outOfHome.DynamicParts.Add(new AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum.OutOfHomeActivationTimeDelay, rule == null || !rule.Enabled ? 0 : rule.DelayValue, "\\+", "\\+") { Order = 2 });

            body.OutOfHome.Add(outOfHome);
        }
        #endregion
    }
}
