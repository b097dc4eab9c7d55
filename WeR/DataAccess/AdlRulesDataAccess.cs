/*
 * Loads and saves a panel's ADL rules and their periods, and reads a vendor package's defaults and
 * the panel's analytics rules. Rules and periods are read on one connection, periods first, and
 * each helper closes its reader before the next command runs. Every rule is created by the rule
 * factory from its logical and definition type and then filled only through the capability
 * interfaces it implements. SaveRules writes back the same capabilities, with NULL where a rule
 * lacks one. Rules refer to their period by the period's SystemId, not its Id, so the link holds
 * for defaults (Id 0) and across saves.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.ServicePackages;

namespace WeR.DataAccess
{
    /// <summary>
    /// A panel's rules and periods (AdlRuleTbl, AdlRulePeriodTbl) with its device type, and the default ones of a
    /// vendor's service package (AdlDefaultRuleTbl, AdlDefaultRulePeriodTbl). Each rule is built by
    /// the rule factory from its logical type and filled through the capabilities its type has.
    /// </summary>
    public class AdlRulesDataAccess : DataAccessBase, IAdlRulesDataAccess
    {
        /// <summary>
        /// The order is the reader's index order in ReadRules (Id is 0, GroupDeviceList is 16) and
        /// the order of the VALUES list in SaveRules, so a column added or moved here has to move
        /// in both places too.
        /// </summary>
        private const string RuleColumns = "Id, SystemId, LogicalRuleType, RuleDefinitionType, Name, Enabled, Editable, PeriodSystemId, DaysOfWeek, " +
                                           "DurationValue, DurationUnits, DelayValue, DelayUnits, NumOfDetectionsValue, IsGroup, GroupDeviceId, GroupDeviceList";
        /// <summary>
        /// The same holds for periods: the order matches the indexes in ReadPeriods (Id 0 to
        /// PeriodDefinitionType 7) and the period insert's VALUES list.
        /// </summary>
        private const string PeriodColumns = "Id, SystemId, Name, Is24Hours, StartTime, EndTime, Editable, PeriodDefinitionType";

        private readonly IRuleFactory _ruleFactory;
        private readonly IServicePackageDataAccess _servicePackageDataAccess;

        public AdlRulesDataAccess(IRuleFactory ruleFactory, IServicePackageDataAccess servicePackageDataAccess)
        {
            _ruleFactory = ruleFactory;
            _servicePackageDataAccess = servicePackageDataAccess;
        }

        public IAdlAccountRules GetRules(string accountIdentifier, int panelId)
        {
            var accountRules = CreateAccountRules(accountIdentifier, panelId);
            // The newest configuration set of the panel is the highest id; when the scalar comes
            // back null, ConfigurationSetId stays null.
            var configurationSetId = ExecuteScalar("SELECT MAX(ConfigurationSetId) FROM AdlConfigurationSetTbl WHERE CpId = @panelId", ("@panelId", panelId));
            accountRules.ConfigurationSetId = configurationSetId == null ? null : Convert.ToInt32(configurationSetId);
            accountRules.PanelInfo = IocManager.Instance.Resolve<IAdlAccountRulesPanelInfo>();
            // With no user account for the panel, the device type falls back to the enum's default
            // value.
            accountRules.PanelInfo.PanelDeviceType = IocManager.Instance.Resolve<IPanelsDataManagerAdl>().GetUserAccount(panelId)?.DeviceType ?? default;
            using var connection = OpenConnection();

            // Each helper closes its reader, because SqlClient without multiple active result sets
            // rejects a second command on a connection that still has an open reader.
            using (var command = CreateCommand(connection, $"SELECT {PeriodColumns} FROM AdlRulePeriodTbl WHERE CpId = @panelId", ("@panelId", panelId)))
            {
                ReadPeriods(command, accountRules, true);
            }

            using (var command = CreateCommand(connection, $"SELECT {RuleColumns} FROM AdlRuleTbl WHERE CpId = @panelId", ("@panelId", panelId)))
            {
                // keepIds true keeps the stored row ids, so SaveRules later writes them back under
                // the same Id.
                ReadRules(command, accountRules, true);
            }

            return accountRules;
        }

        /// <summary>
        /// The defaults come as new rules and periods (Id 0) that keep the SystemId of their
        /// template, under which their localized names are found. No package: no rules.
        /// </summary>
        public IAdlAccountRules GetDefaultRules(string accountIdentifier, int panelId)
        {
            var accountRules = CreateAccountRules(accountIdentifier, panelId);
            var package = _servicePackageDataAccess.GetPackageForAccount(accountIdentifier);
            // The result still carries the account and panel, and no query runs.
            if (package == null)
            {
                return accountRules;
            }

            using var connection = OpenConnection();
            using (var command = CreateCommand(connection, $"SELECT {PeriodColumns} FROM AdlDefaultRulePeriodTbl WHERE VendorId = @vendorId AND PackageCode = @packageCode",
                       ("@vendorId", package.VendorId), ("@packageCode", package.PackageCode)))
            {
                ReadPeriods(command, accountRules, false);
            }

            using (var command = CreateCommand(connection, $"SELECT {RuleColumns} FROM AdlDefaultRuleTbl WHERE VendorId = @vendorId AND PackageCode = @packageCode",
                       ("@vendorId", package.VendorId), ("@packageCode", package.PackageCode)))
            {
                // keepIds false turns every default into a new rule with Id 0, which SaveRules
                // then writes with a NULL Id.
                ReadRules(command, accountRules, false);
            }

            return accountRules;
        }

        /// <summary>
        /// Replaces the panel's stored rules and periods with these ones (a stored one keeps its Id)
        /// and opens a configuration set for them.
        /// </summary>
        public int SaveRules(IAdlAccountRules accountRules)
        {
            using var connection = OpenConnection();
            // The panel's rules and periods are deleted first, so the inserts below replace them
            // completely; any stored row not in accountRules is gone after the call.
            foreach (var table in new[] { "AdlRuleTbl", "AdlRulePeriodTbl" })
            {
                using var delete = CreateCommand(connection, $"DELETE FROM {table} WHERE CpId = @panelId", ("@panelId", accountRules.PanelId));
                delete.ExecuteNonQuery();
            }

            foreach (var period in accountRules.Periods)
            {
                // An Id of 0 or less is written as NULL, as for defaults from GetDefaultRules, and
                // a positive Id is written back unchanged. SystemId is stored as its string form,
                // which ReadPeriods parses back with Guid.Parse.
                using var insert = CreateCommand(connection,
                    $"INSERT INTO AdlRulePeriodTbl (CpId, {PeriodColumns}) VALUES (@panelId, @id, @systemId, @name, @is24Hours, @startTime, @endTime, @editable, @periodDefinitionType)",
                    ("@panelId", accountRules.PanelId), ("@id", period.Id > 0 ? period.Id : null), ("@systemId", period.SystemId.ToString()), ("@name", period.Name),
                    ("@is24Hours", period.Is24Hours), ("@startTime", period.StartTime), ("@endTime", period.EndTime), ("@editable", period.Editable),
                    ("@periodDefinitionType", (int)period.PeriodDefinitionType));
                insert.ExecuteNonQuery();
            }

            foreach (var rule in accountRules.Rules)
            {
                // Each capability value is taken only when the rule implements that interface,
                // otherwise NULL, matching the checks in ReadRules. The period link is the
                // referenced period's SystemId. IsGroup comes from the single-device interface
                // first, then from the list one. The device list is comma-joined, so [3, 7] is
                // stored as "3,7".
                using var insert = CreateCommand(connection,
                    $"INSERT INTO AdlRuleTbl (CpId, {RuleColumns}) VALUES (@panelId, @id, @systemId, @logicalRuleType, @ruleDefinitionType, @name, @enabled, @editable, " +
                    "@periodSystemId, @daysOfWeek, @durationValue, @durationUnits, @delayValue, @delayUnits, @numOfDetectionsValue, @isGroup, @groupDeviceId, @groupDeviceList)",
                    ("@panelId", accountRules.PanelId), ("@id", rule.Id > 0 ? rule.Id : null), ("@systemId", rule.SystemId.ToString()),
                    ("@logicalRuleType", (int)rule.LogicalRuleType), ("@ruleDefinitionType", (int)rule.RuleDefinitionType), ("@name", rule.Name),
                    ("@enabled", rule.Enabled), ("@editable", rule.Editable),
                    ("@periodSystemId", (rule as IAdlRuleBaseWithPeriod)?.PeriodId?.SystemId.ToString()),
                    ("@daysOfWeek", (int?)(rule as IAdlRuleWeekdays)?.DaysOfWeek),
                    ("@durationValue", (rule as IAdlRuleDuration)?.DurationValue), ("@durationUnits", (int?)(rule as IAdlRuleDuration)?.DurationUnits),
                    ("@delayValue", (rule as IAdlRuleDelay)?.DelayValue), ("@delayUnits", (int?)(rule as IAdlRuleDelay)?.DelayUnits),
                    ("@numOfDetectionsValue", (rule as IAdlRuleMaxDetections)?.NumOfDetectionsValue),
                    ("@isGroup", (rule as IAdlRuleGroupDevice)?.IsGroup ?? (rule as IAdlRuleGroupDeviceList)?.IsGroup),
                    ("@groupDeviceId", (rule as IAdlRuleGroupDevice)?.GroupDeviceId),
                    ("@groupDeviceList", (rule as IAdlRuleGroupDeviceList)?.GroupDeviceList is { } groupDeviceList ? string.Join(",", groupDeviceList) : null));
                insert.ExecuteNonQuery();
            }

            // SCOPE_IDENTITY gives the identity this batch just inserted, as a decimal that
            // Convert.ToInt32 turns into the returned set id; GetRules later reads the highest one
            // for the panel.
            using var configurationSet = CreateCommand(connection, "INSERT INTO AdlConfigurationSetTbl (CpId, Created) VALUES (@panelId, @created); SELECT SCOPE_IDENTITY();",
                ("@panelId", accountRules.PanelId), ("@created", DateTime.UtcNow));
            return Convert.ToInt32(configurationSet.ExecuteScalar());
        }

        /// <summary>
        /// The calculated rules (AdlAnalyticsRuleTbl; RuleType names the rule's kind, PossibleFall or
        /// LowActivity) and their periods (AdlAnalyticsPeriodTbl) of the panel.
        /// </summary>
        public AdlAccountRulesAnalyticsDto GetRulesForOldAnalytics(int panelId)
        {
            // Unlike GetRules, nothing here goes through the rule factory or the IoC container:
            // the rows map straight onto the analytics DTOs.
            var analyticsRules = new AdlAccountRulesAnalyticsDto { PanelId = panelId };
            using var connection = OpenConnection();
            using (var command = CreateCommand(connection, "SELECT PeriodId, Name, Is24Hours, StartTime, EndTime, ExternalId FROM AdlAnalyticsPeriodTbl WHERE CpId = @panelId", ("@panelId", panelId)))
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    analyticsRules.Periods.Add(new AdlAccountRulesAnalyticsPeriodDto
                    {
                        PeriodId = reader.GetInt32(0),
                        Name = reader.IsDBNull(1) ? null : reader.GetString(1),
                        Is24Hours = reader.GetBoolean(2),
                        StartTime = reader.GetDateTime(3),
                        EndTime = reader.GetDateTime(4),
                        ExternalId = Guid.Parse(reader.GetString(5))
                    });
                }

                reader.Close();
            }

            using (var command = CreateCommand(connection, "SELECT RuleType, PeriodId, PeriodExternalId, IsGroup, GroupDeviceId, DurationValue, NumOfDetectionsValue FROM AdlAnalyticsRuleTbl WHERE CpId = @panelId", ("@panelId", panelId)))
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Only a RuleType of exactly "PossibleFall" (ordinal, case-sensitive) gives a
                    // possible-fall rule reading DurationValue from column 5; any other string
                    // gives a low-activity rule reading NumOfDetectionsValue from column 6. The
                    // column read for the chosen kind must not be NULL, since GetInt32 throws on
                    // NULL.
                    AdlAccountRulesAnalyticsRuleDto rule = reader.GetString(0) == "PossibleFall"
                        ? new AdlAccountRulesAnalyticsRulePossibleFallDto { DurationValue = reader.GetInt32(5) }
                        : new AdlAccountRulesAnalyticsRuleLowActivityDto { NumOfDetectionsValue = reader.GetInt32(6) };
                    // Columns 1 to 4 are read without NULL checks, and PeriodExternalId must hold
                    // a GUID string, because Guid.Parse throws a FormatException otherwise and
                    // ends the whole read.
                    rule.PeriodId = reader.GetInt32(1);
                    rule.PeriodExternalId = Guid.Parse(reader.GetString(2));
                    rule.IsGroup = reader.GetBoolean(3);
                    rule.GroupDeviceId = reader.GetInt32(4);
                    analyticsRules.Rules.Add(rule);
                }

                reader.Close();
            }

            return analyticsRules;
        }

        private static IAdlAccountRules CreateAccountRules(string accountIdentifier, int panelId)
        {
            // GetRules and GetDefaultRules both start from this, so even an empty result names its
            // account and panel.
            var accountRules = IocManager.Instance.Resolve<IAdlAccountRules>();
            accountRules.AccountIdentifier = accountIdentifier;
            accountRules.PanelId = panelId;
            return accountRules;
        }

        private static void ReadPeriods(SqlCommand command, IAdlAccountRules accountRules, bool keepIds)
        {
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var period = IocManager.Instance.Resolve<IAdlRulePeriod>();
                // With keepIds false the row's Id becomes 0 while its SystemId is kept, so the
                // period is new but still matches its template and the rules that name it.
                period.Id = keepIds ? reader.GetInt32(0) : 0;
                period.SystemId = Guid.Parse(reader.GetString(1));
                period.Name = reader.IsDBNull(2) ? null : reader.GetString(2);
                period.Is24Hours = reader.GetBoolean(3);
                period.StartTime = reader.GetDateTime(4);
                period.EndTime = reader.GetDateTime(5);
                period.Editable = reader.GetBoolean(6);
                period.PeriodDefinitionType = (AdlRuleDefinitionTypeEnum)reader.GetInt32(7);
                accountRules.AddOrUpdate(period, true);
            }

            reader.Close();
        }

        private void ReadRules(SqlCommand command, IAdlAccountRules accountRules, bool keepIds)
        {
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // A stored type that the factory does not know gives no rule, and is left out.
                var rule = _ruleFactory.CreateRule((AdlRuleTypeEnum)reader.GetInt32(2), (AdlRuleDefinitionTypeEnum)reader.GetInt32(3));
                if (rule == null)
                {
                    continue;
                }

                rule.Id = keepIds ? reader.GetInt32(0) : 0;
                rule.SystemId = Guid.Parse(reader.GetString(1));
                rule.Name = reader.IsDBNull(4) ? null : reader.GetString(4);
                rule.Enabled = reader.GetBoolean(5);
                rule.Editable = reader.GetBoolean(6);
                // Each capability block runs only when the rule implements the interface and the
                // value column is not NULL; otherwise the property keeps whatever the factory gave
                // it. The period reference holds only the SystemId read from column 7.
                if (rule is IAdlRuleBaseWithPeriod ruleWithPeriod && !reader.IsDBNull(7))
                {
                    ruleWithPeriod.PeriodId = IocManager.Instance.Resolve<IAdlRuleSystemId>();
                    ruleWithPeriod.PeriodId.SystemId = Guid.Parse(reader.GetString(7));
                }

                if (rule is IAdlRuleWeekdays ruleWeekdays && !reader.IsDBNull(8))
                {
                    ruleWeekdays.DaysOfWeek = (AdlRuleDayOfWeekEnum)reader.GetInt32(8);
                }

                if (rule is IAdlRuleDuration ruleDuration && !reader.IsDBNull(9))
                {
                    ruleDuration.DurationValue = reader.GetInt32(9);
                    // Units are optional: a DurationValue of 30 with NULL DurationUnits gives 30
                    // with the enum's default units, and the delay below works the same way.
                    ruleDuration.DurationUnits = reader.IsDBNull(10) ? default : (AdlRuleDurationUnitsEnum)reader.GetInt32(10);
                }

                if (rule is IAdlRuleDelay ruleDelay && !reader.IsDBNull(11))
                {
                    ruleDelay.DelayValue = reader.GetInt32(11);
                    ruleDelay.DelayUnits = reader.IsDBNull(12) ? default : (AdlRuleDurationUnitsEnum)reader.GetInt32(12);
                }

                if (rule is IAdlRuleMaxDetections ruleMaxDetections && !reader.IsDBNull(13))
                {
                    ruleMaxDetections.NumOfDetectionsValue = reader.GetInt32(13);
                }

                if (rule is IAdlRuleGroupDevice ruleGroupDevice)
                {
                    // Group fields are always set for these rules, with NULL read as false and 0.
                    ruleGroupDevice.IsGroup = !reader.IsDBNull(14) && reader.GetBoolean(14);
                    ruleGroupDevice.GroupDeviceId = reader.IsDBNull(15) ? 0 : reader.GetInt32(15);
                }

                if (rule is IAdlRuleGroupDeviceList ruleGroupDeviceList)
                {
                    ruleGroupDeviceList.IsGroup = !reader.IsDBNull(14) && reader.GetBoolean(14);
                    // The list is read back from the comma-joined text that SaveRules writes:
                    // "3,7" gives [3, 7], an empty string gives an empty array because empty
                    // entries are dropped, and NULL gives null. A non-numeric entry makes
                    // int.Parse throw.
                    ruleGroupDeviceList.GroupDeviceList = reader.IsDBNull(16)
                        ? null
                        : reader.GetString(16).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                }

                accountRules.AddOrUpdate(rule, true);
            }

            reader.Close();
        }
    }
}
