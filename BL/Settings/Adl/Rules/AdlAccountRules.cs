/*
 * Holds one account's ADL rules and periods in memory, checks them against the account's
 * service-package policy, and saves them. Callers set AccountIdentifier and PanelId, fill the
 * collections through AddOrUpdate, RemoveRule and RemovePeriod, and then call Save. Save runs
 * Validate, which gathers every failure from the built-in checks and from each
 * IAdlRuleValidatorBase resolved from the IoC container, and throws one RulesValidationException
 * if there are any. Otherwise the rules are written through the data access layer, a panel task is
 * created from the save result, and a config-file generation message is published. The policy that
 * supplies the limits is loaded on first use and then kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Entites.ADL.Rules;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Interfaces.Task;
using WeR.Infrastructure.JsonEntities;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Serialization;
using WeR.Infrastructure.ServicePackages;

namespace BL.Settings.Adl.Rules
{
    /// <summary>
    /// The two dictionaries hold the working set, and nothing here clears them, so an instance
    /// keeps everything added since it was constructed.
    /// </summary>
    public class AdlAccountRules : IAdlAccountRules
    {
        private readonly IAdlRulesHandler _adlRulesHandler;
        /// <summary>
        /// Acts as the cache marker for RulesPolicy: while it is null, the next read of RulesPolicy
        /// loads both this field and _adlRulesPolicy.
        /// </summary>
        private IAdlRulesPolicyForVendor _adlRulesPolicyForVendor;
        /// <summary>
        /// Package-specific policy taken from the vendor policy; it is read only through
        /// RulesPolicy.
        /// </summary>
        private IAdlRulesPolicy _adlRulesPolicy;
        
        private readonly IServicePackageDataAccess _servicePackageDataAccess;
        private readonly IAdlRulesDataAccess _adlRulesDataAccess;
        private readonly IDevicesDataManagerAdl _devicesDataManagerAdl;
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
        private readonly IServerMessageBuilder _serverMessageBuilder;
        private readonly IAdlTaskHandler _adlTaskHandler;
        /// <summary>
        /// Rules are keyed by SystemId, so adding a rule with an existing SystemId replaces the
        /// earlier entry instead of adding a second one.
        /// </summary>
        private readonly IDictionary<Guid, IAdlRuleBase> _rulesDict = new Dictionary<Guid, IAdlRuleBase>();
        /// <summary>
        /// Periods use the same keying; rules refer to periods by SystemId, which
        /// ValidateRulePeriods checks.
        /// </summary>
        private readonly IDictionary<Guid, IAdlRulePeriod> _periodsDict = new Dictionary<Guid, IAdlRulePeriod>();

        /// <summary>
        /// All collaborators are injected and none are called here, so the instance does no I/O
        /// until validation or Save runs.
        /// </summary>
        public AdlAccountRules(IAdlRulesHandler adlRulesHandler, 
            IAdlRulesDataAccess adlRulesDataAccess,
            IDevicesDataManagerAdl devicesDataManagerAdl,
            IServerMessagePayloadFactory serverMessagePayloadFactory,
            IServerMessageBuilder serverMessageBuilder, 
            IAdlTaskHandler adlTaskHandler,
            IServicePackageDataAccess servicePackageDataAccess)
        {
            _adlRulesHandler = adlRulesHandler;
            _adlRulesDataAccess = adlRulesDataAccess;
            _devicesDataManagerAdl = devicesDataManagerAdl;
            _serverMessagePayloadFactory = serverMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;
            _adlTaskHandler = adlTaskHandler;
            _servicePackageDataAccess = servicePackageDataAccess;
        }
        
        /// <summary>
        /// Used for the service package lookup, the device lookup and the published payload, so it
        /// must be set before Save.
        /// </summary>
        private string _accountIdentifier;

        /// <summary>
        /// Passed to the task handler after saving and to the device lookup in ValidateDeviceGroup.
        /// </summary>
        private int _panelId;

        /// <summary>
        /// Not read by the checks here; it travels with the instance that Save passes to SaveRules.
        /// </summary>
        private int? _configurationSetId;

        private IAdlAccountRulesPanelInfo _panelInfo;

        /// <summary>
        /// Validate uses this to log the validation exception before throwing it.
        /// </summary>
        protected readonly Logger Logger = new Logger(typeof(AdlAccountRules),
            WeR.Infrastructure.Logging.Entites.WeRLogicalUnit.RULE_ENGINE);

        /// <summary>
        /// Loads the limits policy lazily. The account's service package gives a vendor id and a
        /// package code, the handler returns the vendor policy for that one code, and the
        /// package-specific entry is taken from it. The null check is on the vendor object, so once
        /// loaded, the pair is reused even if AccountIdentifier changes later. Reading it before
        /// AccountIdentifier is set sends a null identifier to the package lookup.
        /// </summary>
        private IAdlRulesPolicy RulesPolicy
        {
            get
            {
                if (_adlRulesPolicyForVendor == null)
                {
                    var ospTier = _servicePackageDataAccess.GetPackageForAccount(AccountIdentifier);
                    _adlRulesPolicyForVendor = _adlRulesHandler.GetRulesPolicyForVendor(ospTier.VendorId, new List<string>{ospTier.PackageCode});
                    _adlRulesPolicy = _adlRulesPolicyForVendor.AdlRulesPolicies.GetForServicePackage(ospTier.PackageCode);
                }
                return _adlRulesPolicy;
            }
        }
        

        /// <summary>
        /// Plain wrapper around the backing field. The try/catch in this and the similar members
        /// below rethrows the same exception unchanged, with no logging or wrapping.
        /// </summary>
        public string AccountIdentifier
        {
            get
            {
                try
                {


                    return _accountIdentifier;
                   

                }
                catch (Exception e)
                {
                    throw;
                }
            }
            set
            {
                try
                {


                    _accountIdentifier = value;
                  
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        public int PanelId
        {
            get
            {
                try
                {


                    return _panelId;
                   

                }
                catch (Exception e)
                {
                    throw;
                }
            }
            set
            {
                try
                {

                    _panelId = value;
                    

                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }
        
        public int? ConfigurationSetId
        {
            get
            {
                try
                {


                    return _configurationSetId;
                  

                }
                catch (Exception e)
                {
                    throw;
                }
            }
            set
            {
                try
                {

                    _configurationSetId = value;
                   

                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Stored with the rule set and not read by the checks here; it reaches the data layer only
        /// through the instance passed to SaveRules.
        /// </summary>
        public IAdlAccountRulesPanelInfo PanelInfo
        {
            get
            {
                try
                {


                    return _panelInfo;
                    

                }
                catch (Exception e)
                {
                    throw;
                }
            }
            set
            {
                try
                {

                    _panelInfo = value;
                   

                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a rule, or replaces the stored rule with the same SystemId, depending on
        /// editability. An existing entry with Editable false is locked, and the call returns
        /// without changing it. For a new SystemId with allowNonEditableNewRules false, Editable is
        /// forced to true before storing, so only callers passing true can add a locked rule.
        /// Replacing an editable entry keeps whatever Editable the new object carries, so an update
        /// with Editable false locks the rule from then on.
        /// </summary>
        public void AddOrUpdate<TRUleType>(TRUleType rule, bool allowNonEditableNewRules) where TRUleType : IAdlRuleBase
        {
            try
            {
                // Example: stored rule A has Editable false. A later AddOrUpdate with A's SystemId
                // returns here, and A stays as it was.
                if (_rulesDict.ContainsKey(rule.SystemId) && !_rulesDict[rule.SystemId].Editable)
                {
                    return;
                }

                if (!allowNonEditableNewRules && !_rulesDict.ContainsKey(rule.SystemId))
                {
                    // This changes the caller's object itself, not a copy.
                    rule.Editable = true;
                }

                // Indexer assignment both inserts and overwrites, so no separate add path is
                // needed.
                _rulesDict[rule.SystemId] = rule;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Works like the generic overload, but for periods: locked periods are skipped, and new
        /// periods become editable unless allowNonEditableNewRules is true.
        /// </summary>
        public void AddOrUpdate(IAdlRulePeriod period, bool allowNonEditableNewRules)
        {
            try
            {
                if (_periodsDict.ContainsKey(period.SystemId) && !_periodsDict[period.SystemId].Editable)
                {
                    return;
                }

                if (!allowNonEditableNewRules && !_periodsDict.ContainsKey(period.SystemId))
                {
                    period.Editable = true;
                }

                _periodsDict[period.SystemId] = period;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes a rule only if it exists and is editable. An unknown SystemId or a locked rule
        /// is ignored without error, and there is no return value, so callers cannot tell whether
        /// anything was removed.
        /// </summary>
        public void RemoveRule(IAdlRuleSystemId id)
        {
            try
            {
                if (_rulesDict.ContainsKey(id.SystemId) && _rulesDict[id.SystemId].Editable)
                {
                    _rulesDict.Remove(id.SystemId);
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Same behaviour for periods. Rules that still point at the removed period are left as
        /// they are; ValidateRulePeriods reports them on the next Save.
        /// </summary>
        public void RemovePeriod(IAdlRuleSystemId id)
        {
            try
            {
                if (_periodsDict.ContainsKey(id.SystemId) && _periodsDict[id.SystemId].Editable)
                {
                    _periodsDict.Remove(id.SystemId);
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a new list on every read. Adding to or removing from the result does not change
        /// the stored set, but the elements are the stored objects, so the Enabled flag that
        /// Validate sets reaches the stored rule. Order follows dictionary enumeration.
        /// </summary>
        public IList<IAdlRuleBase> Rules
        {
            get
            {
                try
                {
                    var result = new List<IAdlRuleBase>(_rulesDict.Values);
                    return result;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same snapshot behaviour as Rules, for periods.
        /// </summary>
        public IList<IAdlRulePeriod> Periods
        {
            get
            {
                try
                {
                    var result = new List<IAdlRulePeriod>(_periodsDict.Values);
                    return result;
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Only rules whose definition type is Controlled count toward the global rule maximum;
        /// other definition types are exempt from that check. The list is rebuilt on every read.
        /// </summary>
        private List<IAdlRuleBase> RulesToValidate
        {
            get
            {
                try
                {
                    
                        var result = Rules.Where(x => x.RuleDefinitionType == AdlRuleDefinitionTypeEnum.Controlled).ToList();
                        return result;
                    
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Periods counterpart of RulesToValidate; it feeds both the global period maximum and the
        /// per-type period maximums.
        /// </summary>
        private List<IAdlRulePeriod> PeriodsToValidate
        {
            get
            {
                try
                {
                    
                        var result = Periods.Where(x => x.PeriodDefinitionType == AdlRuleDefinitionTypeEnum.Controlled).ToList();
                        return result;
                    
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// The order of steps matters. Validate throws before anything is written, so an invalid
        /// set leaves storage untouched. After saving, the save result and PanelId go to the task
        /// handler, and then a config-file generation message carrying only AccountIdentifier is
        /// published. A failure after SaveRules, for example in publishing, reaches the caller with
        /// the rules already saved.
        /// </summary>
        public void Save()
        {
            try
            {

                Validate();
                // The whole instance is handed to the data layer, not just the two collections.
                var result = _adlRulesDataAccess.SaveRules(this);
                // Runs before publishing, so a publish failure does not skip the task handling.
                _adlTaskHandler.CreateNewTaskAndHandlePrevTasks(PanelId, result);

                var payload = _serverMessagePayloadFactory.Build<IPushConfigFileGenerationServerMessagePayload>();

                // When the factory returns no payload, the rules are still saved and the task
                // still handled; only the notification is skipped.
                if (payload != null)
                {
                    payload.AccountIdentifier = AccountIdentifier;
                    // The using declaration disposes the proxy at the end of this if block, after
                    // the publish has finished.
                    using var proxy =
                        ServiceBrokerCache.Instance.GetPublisherProxy("PushConfigFileGenerationService");

                    // Reading .Result blocks until the publish task finishes, and the returned
                    // value is discarded. A faulted publish surfaces from Save as an
                    // AggregateException.
                    _ = proxy.Publish(_serverMessageBuilder.Build(payload)).Result;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters the current snapshot by runtime type, so any rule whose object implements or
        /// derives from TRuleType is included. Returns an empty list when nothing matches.
        /// </summary>
        public List<TRuleType> GetRulesOfType<TRuleType>() where TRuleType : IAdlRuleBase
        {
            try
            {   
                var typedRules = Rules.OfType<TRuleType>().ToList();
                return typedRules;
            }
            catch (Exception e)
            {
                throw;
            }
        }
        /// <summary>
        /// Runs the account-wide checks first and then the per-rule checks, gathering everything
        /// into one list so that a single exception reports every problem, not just the first. A
        /// device-group mismatch is the one case handled differently: it adds no failure and
        /// instead disables the rule, so it never blocks Save on its own.
        /// </summary>
        private void Validate()
        {
            try
            {
                // The helpers only append to this list; none of them throws on a failed check.
                var failures = new List<AdlAccountRulesValidationResults>();

                // This is the first check that needs RulesPolicy, so the policy is loaded here if
                // it has not been already.
                ValidateMaximumRulesAndPeriods(failures);
                ValidateUniqueRulesAndPeriods(failures);
                ValidatePerRuleLimits(failures);
                ValidatePeriods(failures);


                // Rules is a snapshot taken once for this loop, while the per-rule helpers read
                // Periods and the device list again themselves.
                foreach (var adlRuleBase in Rules)
                {
                    ValidateRulePeriods(adlRuleBase, failures);
                    ValidateWeekDays(adlRuleBase, failures);
                    // Validators are resolved again for every rule. Each returns failures for the
                    // rule, or null when it has nothing to report.
                    foreach (var validator in IocManager.Instance.ResolveAll<IAdlRuleValidatorBase>())
                    {
                        var validatorResults = validator.Validate(adlRuleBase);

                        if (validatorResults != null)
                        {
                            failures.AddRange(validatorResults);
                        }
                    }

                    // Example: a single-device rule whose GroupDeviceId is not among the panel's
                    // devices makes ValidateDeviceGroup return false. If there is no other
                    // failure, the rule is saved with Enabled false and the caller gets no error
                    // for it.
                    if (!ValidateDeviceGroup(adlRuleBase, failures))
                    {
                        adlRuleBase.Enabled = false;                        
                    }

                    ValidateDeviceGroupList(adlRuleBase, failures);
                }


                // Any failure, of any category, stops the save.
                if (failures.Any())
                {
                    // The failures are serialized so the log entry and the exception both carry
                    // the full detail.
                    var failureReasons = GetValidationErrorString(failures);
                    var e = new RulesValidationException("Rule Validation Failed!")
                    {
                        Failures = failures,
                        Response = ResponseCode.ADL_RULE_VALIDATION_ERROR,
                        AdditionalDetails = failureReasons
                    };

                    // The exception is logged before it is thrown, so callers that catch it still
                    // leave a record.
                    Logger.Error(e, nameof(Validate), e.AdditionalDetails);
                    throw e;
                }

            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the whole failure list as JSON from the shared serializer, with nothing trimmed
        /// or grouped.
        /// </summary>
        private string GetValidationErrorString(List<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
               
                    var result = Serializer.ToJson(failedValidations);
                    return result;
                
            }
            catch (Exception e)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Groups rules and periods by SystemId and adds one failure for each id that occurs more
        /// than once, however many copies share it. Example: three rules with the same id give one
        /// failure with that id. Both kinds of entry use the Periods category with the
        /// UniqueFailure sub-category.
        /// </summary>
        private void ValidateUniqueRulesAndPeriods(IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
                
                        

                        // Only groups with a count above one pass the Where, and the query runs
                        // lazily when the foreach enumerates it.
                        var countPerRuleId = Rules.GroupBy(rule => rule.SystemId)
                            .Select(g => new
                            {
                                SystemId = g.Key,
                                Count = g.Count()
                            })
                            .Where(countPerSystemId => countPerSystemId.Count > 1);
                        foreach (var countPerSystemId in countPerRuleId)
                        {
                            failedValidations.Add(new AdlAccountRulesValidationResults
                            {
                                ValidatedEntity = "Rule",
                                Message = $"More than one rule has System ID {countPerSystemId.SystemId}",
                                Parameters = new List<KeyValuePair<string, string>>()
                                    { new KeyValuePair<string, string>("Id", countPerSystemId.SystemId.ToString()) },
                                ValidationCategory = AdlRuleValidationCategoryEnum.Periods,
                                ValidationSubCategory = AdlRuleValidationSubCategoryEnum.UniqueFailure
                            });
                        }

                        var countPerPeriodId = Periods.GroupBy(period => period.SystemId)
                            .Select(g => new
                            {
                                SystemId = g.Key,
                                Count = g.Count()
                            })
                            .Where(countPerSystemId => countPerSystemId.Count > 1);
                        foreach (var countPerSystemId in countPerPeriodId)
                        {
                            failedValidations.Add(new AdlAccountRulesValidationResults
                            {
                                ValidatedEntity = "Period",
                                Message = $"More than one period has System ID {countPerSystemId.SystemId}",
                                Parameters = new List<KeyValuePair<string, string>>()
                                    { new KeyValuePair<string, string>("Id", countPerSystemId.SystemId.ToString()) },
                                ValidationCategory = AdlRuleValidationCategoryEnum.Periods,
                                ValidationSubCategory = AdlRuleValidationSubCategoryEnum.UniqueFailure
                            });
                        }
                    
                }
                catch (Exception e)
                {
                    throw;
                }
        }
        /// <summary>
        /// Checks counts against RulesPolicy.Global. The overall maximums count only controlled
        /// rules and periods. The per-definition-type maximum for rules counts across all rules,
        /// while the one for periods counts only controlled periods. Each limit that is exceeded
        /// adds one failure with Maximum and Actual parameters.
        /// </summary>
        private void ValidateMaximumRulesAndPeriods(IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
                
                        
                        // Example: with MaxNumberOfRules 10, having 11 controlled rules and 5 of
                        // other types gives one failure with Maximum 10 and Actual 11. Ten
                        // controlled rules plus any number of others passes.
                        if (RulesToValidate.Count() > RulesPolicy.Global.MaxNumberOfRules)
                        {
                            failedValidations.Add(new AdlAccountRulesValidationResults
                            {
                                ValidatedEntity = "Rule",
                                Message = "Maximum number of rules exceeded.",
                                Parameters = new List<KeyValuePair<string, string>>()
                                {
                                    new KeyValuePair<string, string>("Maximum",
                                        RulesPolicy.Global.MaxNumberOfRules.ToString()),
                                    new KeyValuePair<string, string>("Actual", RulesToValidate.Count().ToString())
                                },
                                ValidationCategory = AdlRuleValidationCategoryEnum.Rules,
                                ValidationSubCategory = AdlRuleValidationSubCategoryEnum.MaxLimit
                            });
                        }

                        if (PeriodsToValidate.Count() > RulesPolicy.Global.MaxNumberOfPeriods)
                        {
                            failedValidations.Add(new AdlAccountRulesValidationResults
                            {
                                ValidatedEntity = "Period",
                                Message = "Maximum number of periods exceeded.",
                                Parameters = new List<KeyValuePair<string, string>>()
                                {
                                    new KeyValuePair<string, string>("Maximum",
                                        RulesPolicy.Global.MaxNumberOfPeriods.ToString()),
                                    new KeyValuePair<string, string>("Actual",
                                        PeriodsToValidate.Count().ToString())
                                },
                                ValidationCategory = AdlRuleValidationCategoryEnum.Rules,
                                ValidationSubCategory = AdlRuleValidationSubCategoryEnum.PeriodMaxLimit
                            });
                        }

                        
                        // Each entry maps a definition type to its allowed count. Example: an
                        // entry allowing 5 for Controlled fails when there are six controlled
                        // rules, reporting Actual 6. A type missing from the map has no limit
                        // here.
                        foreach (var kvp in RulesPolicy.Global.MaxValueRuleDefinitionType)
                        {
                            if (Rules.Count(o => o.RuleDefinitionType == kvp.Key) > kvp.Value)
                            {
                                failedValidations.Add(new AdlAccountRulesValidationResults
                                {
                                    ValidatedEntity = "Rule",
                                    Message =
                                        $"Maximum number of rule definition type   {kvp.Key} exceeded.",
                                    Parameters = new List<KeyValuePair<string, string>>()
                                    {
                                        new KeyValuePair<string, string>("Maximum",
                                            kvp.Value.ToString()),
                                        new KeyValuePair<string, string>("Actual",
                                            Rules.Count(o => o.RuleDefinitionType == kvp.Key).ToString())
                                    },
                                    ValidationCategory = AdlRuleValidationCategoryEnum.Rules,
                                    ValidationSubCategory = AdlRuleValidationSubCategoryEnum.MaxLimit
                                });
                            }
                        }

                        // Same per-type check for periods, but counted only among
                        // PeriodsToValidate.
                        foreach (var kvp in RulesPolicy.Global.MaxValuePeriodDefinitionType)
                        {
                            if (PeriodsToValidate.Count(o =>
                                    o.PeriodDefinitionType == kvp.Key) > kvp.Value)
                            {
                                failedValidations.Add(new AdlAccountRulesValidationResults
                                {
                                    ValidatedEntity = "Period",
                                    Message =
                                        $"Maximum number of Period definition type {kvp.Key} exceeded.",
                                    Parameters = new List<KeyValuePair<string, string>>()
                                    {
                                        new KeyValuePair<string, string>("Maximum",
                                            kvp.Value.ToString()),
                                        new KeyValuePair<string, string>("Actual",
                                            PeriodsToValidate.Count(o => o.PeriodDefinitionType == kvp.Key).ToString())
                                    },
                                    ValidationCategory = AdlRuleValidationCategoryEnum.Rules,
                                    ValidationSubCategory = AdlRuleValidationSubCategoryEnum.PeriodMaxLimit
                                });
                            }
                        }

                    
                }
                catch (Exception e)
                {
                    throw;
                }
        }
        /// <summary>
        /// Applies per-logical-type limits from the rules part of the policy. A limit is checked
        /// only when its LimitType is SpecificRuleQuantity and the object also implements the
        /// quantity interface; other limits are skipped. Example: a limit of 2 for one logical type
        /// with three rules of that type gives a failure with Maximum 2, Actual 3 and the type
        /// name.
        /// </summary>
        private void ValidatePerRuleLimits(IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
               
                        foreach (var limit in RulesPolicy.Rules.RulesLimitations)
                        {
                            if (limit.LimitType == AdlRulePolicyLimitTypesEnum.SpecificRuleQuantity)
                            {
                                if (limit is IAdlRulesLimitSpeciifcRuleQuantity concreteLimit)
                                {
                                    // Counts across all rules, not only controlled ones.
                                    var rulesOfType = Rules.Count(r => r.LogicalRuleType == concreteLimit.RuleType);
                                    if (rulesOfType > concreteLimit.Value)
                                    {
                                        failedValidations.Add(new AdlAccountRulesValidationResults
                                        {
                                            ValidatedEntity = "Rule",
                                            Message = $"Maximum number of rule type {concreteLimit.RuleType} exceeded.",
                                            Parameters = new List<KeyValuePair<string, string>>()
                                            {
                                                new KeyValuePair<string, string>("Maximum", concreteLimit.Value.ToString()),
                                                new KeyValuePair<string, string>("Actual", rulesOfType.ToString()),
                                                new KeyValuePair<string, string>("Type", concreteLimit.RuleType.ToString())
                                            },
                                            ValidationCategory = AdlRuleValidationCategoryEnum.Rules,
                                            ValidationSubCategory = AdlRuleValidationSubCategoryEnum.TypeMaxLimits
                                        });
                                    }
                                }
                            }
                        }
                    
                }
                catch (Exception e)
                {
                    throw;
                }
        }
        /// <summary>
        /// Checks each period's times. Equal start and end times are an error only when the period
        /// is not 24 hours. Separately, both times must fall on a quarter hour; only the Minute
        /// component is tested, so seconds are not checked.
        /// </summary>
        private void ValidatePeriods(IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
                
                        foreach (var period in Periods)
                        {
                            if (!period.Is24Hours)
                            {
                                if (period.StartTime == period.EndTime)
                                {
                                    failedValidations.Add(new AdlAccountRulesValidationResults
                                    {
                                        ValidatedEntity = "Period",
                                        Message =
                                            $"Start Time and End Time may not be the same, for period {period.SystemId}",
                                        Parameters = new List<KeyValuePair<string, string>>()
                                        {
                                            new KeyValuePair<string, string>("Id", period.SystemId.ToString()),
                                            new KeyValuePair<string, string>("Start", period.StartTime.ToString()),
                                            new KeyValuePair<string, string>("End", period.EndTime.ToString())
                                        },
                                        ValidationCategory = AdlRuleValidationCategoryEnum.Times,
                                        ValidationSubCategory = AdlRuleValidationSubCategoryEnum.StartEndTimeEquality
                                    });
                                }
                            }

                            // Example: minute 10 gives 10 % 15 = 10, so it is not on a quarter;
                            // minutes 0, 15, 30 and 45 pass.
                            var isStartTimeIsNotQuarter = period.StartTime.Minute % 15 != 0;
                            var isEndTimeIsNotQuarter = period.EndTime.Minute % 15 != 0;

                            // A period adds at most one invalid-time failure, and the start time
                            // is reported first. Start 08:10 with end 09:05 reports only 08:10;
                            // start 08:00 with end 09:20 reports 09:20.
                            var invalidTime = isStartTimeIsNotQuarter
                                ? period.StartTime
                                : (isEndTimeIsNotQuarter ? period.EndTime : (DateTime?)null);

                            if (invalidTime.HasValue)
                            {
                                failedValidations.Add(new AdlAccountRulesValidationResults
                                {
                                    ValidatedEntity = "Period",
                                    Message =
                                        $"Invalid time for period {period.SystemId}",
                                    Parameters = new List<KeyValuePair<string, string>>()
                                    {
                                        new KeyValuePair<string, string>("Id", period.SystemId.ToString()),
                                        new KeyValuePair<string, string>("Time", invalidTime.Value.ToString())
                                    },
                                    ValidationCategory = AdlRuleValidationCategoryEnum.Times,
                                    ValidationSubCategory = AdlRuleValidationSubCategoryEnum.InvalidTime
                                });
                            }
                        }
                    
                }
                catch (Exception e)
                {
                    throw;
                }
        }
        /// <summary>
        /// Checks only rules that carry a period reference. A null PeriodId, or one whose SystemId
        /// matches no stored period, adds a failure; in the null case the message and parameters
        /// show "null". After RemovePeriod, every rule still pointing at that period fails on the
        /// next Save.
        /// </summary>
        private void ValidateRulePeriods(IAdlRuleBase adlRuleBase, IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
                if (adlRuleBase is IAdlRuleBaseWithPeriod ruleWithPeriod)
                {
                    // Periods builds a fresh list for each rule checked, so this is a linear scan
                    // per rule.
                    if (ruleWithPeriod.PeriodId == null || !Periods.Any(p =>
                            p.SystemId == ruleWithPeriod.PeriodId.SystemId))
                    {
                        failedValidations.Add(new AdlAccountRulesValidationResults
                        {
                            ValidatedEntity = "Rule",
                            Message =
                                $"Rule {ruleWithPeriod.SystemId} references a non-existing period {ruleWithPeriod.PeriodId?.SystemId.ToString() ?? "null"}",
                            Parameters = new List<KeyValuePair<string, string>>()
                            {
                                new KeyValuePair<string, string>("Id", ruleWithPeriod.SystemId.ToString()),
                                new KeyValuePair<string, string>("PeriodId", ruleWithPeriod.PeriodId?.SystemId.ToString() ?? "null")
                            },
                            ValidationCategory = AdlRuleValidationCategoryEnum.Devices,
                            ValidationSubCategory = AdlRuleValidationSubCategoryEnum.PeriodExist
                        });
                    }

                }
            }
            catch (Exception e)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Returns false only for a rule that targets a single device (IsGroup false) whose
        /// GroupDeviceId is not among the devices returned for this account and panel. Group rules
        /// and rules without a device target return true. It adds nothing to failedValidations; the
        /// caller disables the rule instead.
        /// </summary>
        private bool ValidateDeviceGroup(IAdlRuleBase adlRuleBase, IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
               
                        if (adlRuleBase is IAdlRuleGroupDevice ruleWithDeviceGroup)
                        {
                            if (!ruleWithDeviceGroup.IsGroup)
                            {
                                // The device list is fetched again for every matching rule,
                                // because this call runs inside the per-rule loop.
                                var groupDevices = _devicesDataManagerAdl.GetDevices(AccountIdentifier, PanelId);

                                if (!groupDevices.Any(d => d.DeviceId == ruleWithDeviceGroup.GroupDeviceId))
                                {
                                    return false;
                                }
                            }
                        }

                        return true;
                    
                }
                catch (Exception e)
                {
                    throw;
                }
        }

        /// <summary>
        /// A rule with weekdays must have at least one day flag set. The loop stops at the first
        /// day whose bit is present in DaysOfWeek.
        /// </summary>
        private void ValidateWeekDays(IAdlRuleBase adlRuleBase, IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
                        if (adlRuleBase is IAdlRuleWeekdays ruleHavingDaysOfWeek)
                        {
                            var found = false;
                            // The bitwise test treats DaysOfWeek as flags, so a rule set to one
                            // weekday matches that day's value. None is left out of the
                            // candidates, so it cannot pass the test by itself, and a rule with no
                            // day bits set gets a failure.
                            foreach (var val in Enum.GetValues(typeof(AdlRuleDayOfWeekEnum)).OfType< AdlRuleDayOfWeekEnum>().Where(d => d != AdlRuleDayOfWeekEnum.None))
                                if ((ruleHavingDaysOfWeek.DaysOfWeek & val) == val)
                                {
                                    found = true;
                                    break;
                                }

                            if (!found)
                            {
                                // Filed under the DaysOfWeek category with the UniqueFailure
                                // sub-category.
                                failedValidations.Add(new AdlAccountRulesValidationResults
                                {
                                    ValidatedEntity = "Rule",
                                    Message =
                                        $"Rule {adlRuleBase.SystemId} must have at least one week day",
                                    Parameters = new List<KeyValuePair<string, string>>()
                                        { new KeyValuePair<string, string>("Id", adlRuleBase.SystemId.ToString()) },
                                    ValidationCategory = AdlRuleValidationCategoryEnum.DaysOfWeek,
                                    ValidationSubCategory = AdlRuleValidationSubCategoryEnum.UniqueFailure
                                });
                            }
                        }
                    
                }
                catch (Exception e)
                {
                    throw;
                }
        }
        /// <summary>
        /// Checks rules that target a list of groups. The IsGroup check, the content checks and the
        /// empty check are independent, so one rule can add several failures; for example, a rule
        /// with IsGroup false and a null list adds two. The content checks run only when IsGroup is
        /// true and the list exists.
        /// </summary>
        private void ValidateDeviceGroupList(IAdlRuleBase adlRuleBase, IList<AdlAccountRulesValidationResults> failedValidations)
        {
            try
            {
                        if (adlRuleBase is IAdlRuleGroupDeviceList ruleWithDeviceGroup)
                        {
                            if (!ruleWithDeviceGroup.IsGroup)
                            {
                             
                                    failedValidations.Add(new AdlAccountRulesValidationResults
                                    {
                                        ValidatedEntity = "Rule",
                                        Message =
                                            $"Rule {adlRuleBase.SystemId} IsGroup property must be set to true",
                                        Parameters =
                                            new List<KeyValuePair<string, string>>()
                                            {
                                                new KeyValuePair<string, string>("Id", adlRuleBase.SystemId.ToString()),
                                                new KeyValuePair<string, string>("Type", "Group")
                                            },
                                        ValidationCategory = AdlRuleValidationCategoryEnum.Group,
                                        ValidationSubCategory = AdlRuleValidationSubCategoryEnum.Group
                                    });

                                
                            }

                            // Example: a list whose entries are all defined ActivityType values
                            // passes. One value outside the enum adds a single failure for the
                            // whole list, not one per bad entry.
                            if (ruleWithDeviceGroup.IsGroup && ruleWithDeviceGroup.GroupDeviceList != null)
                            {
                                // validates that group list entries are valid activity types
                                var deviceList = Enum.GetValues(typeof(ActivityType)).Cast<int>();

                                // Each entry is compared with the enum's values cast to int, so it
                                // is checked by value only.
                                if (ruleWithDeviceGroup.GroupDeviceList.Count(d =>
                                        deviceList.All(act => act != d)) > 0)
                                {
                                    failedValidations.Add(new AdlAccountRulesValidationResults
                                    {
                                        ValidatedEntity = "Rule",
                                        Message =
                                            $"Rule {adlRuleBase.SystemId} device(s) in GroupDeviceList not a valid ActivityType",
                                        Parameters =
                                            new List<KeyValuePair<string, string>>()
                                            {
                                                new KeyValuePair<string, string>("Id", adlRuleBase.SystemId.ToString()),
                                                new KeyValuePair<string, string>("Type", "Group")
                                            },
                                        ValidationCategory = AdlRuleValidationCategoryEnum.Group,
                                        ValidationSubCategory = AdlRuleValidationSubCategoryEnum.Group
                                    });
                                }

                                // A fixed limit, not taken from the policy. Example: four entries
                                // exceed 3 and fail; three entries pass.
                                int groupListMaxSize = 3;

                                if (ruleWithDeviceGroup.GroupDeviceList.Length > groupListMaxSize)
                                {


                                    failedValidations.Add(new AdlAccountRulesValidationResults
                                    {
                                        ValidatedEntity = "Rule",
                                        Message =
                                            $"Rule {adlRuleBase.SystemId}, Maximum number ({groupListMaxSize}) of device groups in list type exceeded.",
                                        Parameters =
                                            new List<KeyValuePair<string, string>>()
                                            {
                                                new KeyValuePair<string, string>("Id", adlRuleBase.SystemId.ToString()),
                                                new KeyValuePair<string, string>("Type", "Group")
                                            },
                                        ValidationCategory = AdlRuleValidationCategoryEnum.Group,
                                        ValidationSubCategory = AdlRuleValidationSubCategoryEnum.Group
                                    });
                                }
                            }

                            // Runs whatever IsGroup is, so a null or empty list always adds a
                            // failure.
                            if (ruleWithDeviceGroup.GroupDeviceList == null || !ruleWithDeviceGroup.GroupDeviceList.Any())
                            {

                                failedValidations.Add(new AdlAccountRulesValidationResults
                                {
                                    ValidatedEntity = "Rule",
                                    Message =
                                        $"Rule {adlRuleBase.SystemId}, device list is empty.",
                                    Parameters =
                                        new List<KeyValuePair<string, string>>()
                                        {
                                            new KeyValuePair<string, string>("Id", adlRuleBase.SystemId.ToString()),
                                            new KeyValuePair<string, string>("Type", "Group")
                                        },
                                    ValidationCategory = AdlRuleValidationCategoryEnum.Group,
                                    ValidationSubCategory = AdlRuleValidationSubCategoryEnum.Group
                                });
                            }
                        }
                    
                }
                catch (Exception e)
                {
                    throw;
                }
        }
    }
}
