/*
 * Tests the ADL rules handler, rule factory and rule validators, all resolved from
 * ProgramContainer, against rows that AdlDatabase writes for a new panel in each test. Each test
 * builds an account's rules in memory with AddPeriod and AddRule, saves them, and reloads them
 * through GetRulesForAccount to see what was stored. Saves that pass validation are expected to
 * put a message on the PushConfigFileGenerationService consumer, and refused saves put none.
 * Default rules, vendor rules policies and per-type value ranges are checked the same way, reading
 * tables directly where the handler gives no view of a value.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Entites.ADL.Rules;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.Resources;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.JsonEntities;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// ADL account rules through the program's registrations; a save publishes to the
/// PushConfigFileGenerationService logic unit, which a BrokerTestService takes over.
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public sealed class AdlRulesTests : IDisposable
{
    /// <summary>
    /// The tests read the payloads of saves from this consumer with Next, and treat a null from
    /// Next with a timeout as nothing published.
    /// </summary>
    private readonly BrokerTestService _pushConfigFileGeneration = new("PushConfigFileGenerationService");
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own handler, factory and
    /// broker service.
    /// </summary>
    private readonly IAdlRulesHandler _handler = ProgramContainer.Instance.Resolve<IAdlRulesHandler>();
    private readonly IRuleFactory _ruleFactory = ProgramContainer.Instance.Resolve<IRuleFactory>();

    [Fact]
    public void AccountRulesLoadChangeAndSave()
    {
        // A new vendor, package and account for each test keeps rows of other tests away from this
        // panel, so it starts with no rules.
        var panel = AdlDatabase.AddPanel();
        var rules = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        Assert.Empty(rules.Rules);
        // The period runs from 08:00 to 12:00 and is used by the DoorOpen rule; the OutOfHome rule
        // gets no period from AddRule.
        var period = AddPeriod(rules, 8, 0, 12, 0);
        var openDoor = (IAdlRuleOpenDoor)AddRule(rules, AdlRuleTypeEnum.DoorOpen, period);
        openDoor.DurationValue = 30;
        var outOfHome = (IAdlRuleOutOfHome)AddRule(rules, AdlRuleTypeEnum.OutOfHome, null);
        outOfHome.DelayValue = 60;
        // This save stores both rules and the period, and publishes the first of the two messages
        // read at the end.
        rules.Save();

        // Reloading reads back from the database, so the checks compare stored values with the
        // SystemIds of the in-memory objects.
        var loaded = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        Assert.Equal(2, loaded.Rules.Count);
        var loadedOpenDoor = Assert.Single(loaded.GetRulesOfType<IAdlRuleOpenDoor>());
        // The SystemIds survive the round trip, the rule's period reference comes back as the same
        // period, and the definition type stays Basic as the factory set it.
        Assert.Equal((openDoor.SystemId, 30, period.SystemId, AdlRuleDefinitionTypeEnum.Basic), (loadedOpenDoor.SystemId, loadedOpenDoor.DurationValue, loadedOpenDoor.PeriodId.SystemId, loadedOpenDoor.RuleDefinitionType));
        Assert.Equal(60, Assert.Single(loaded.GetRulesOfType<IAdlRuleOutOfHome>()).DelayValue);
        Assert.Equal(new TimeSpan(12, 0, 0), Assert.Single(loaded.Periods).EndTime.TimeOfDay);

        // The second save changes one rule and removes the other; the kept rule must keep its
        // database Id, so the change is an update of the row and not a new row.
        loadedOpenDoor.DurationValue = 45;
        loaded.RemoveRule(loaded.GetRulesOfType<IAdlRuleOutOfHome>()[0]);
        loaded.Save();

        var reloaded = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        var reloadedOpenDoor = (IAdlRuleOpenDoor)Assert.Single(reloaded.Rules);
        Assert.Equal((loadedOpenDoor.Id, 45), (reloadedOpenDoor.Id, reloadedOpenDoor.DurationValue));
        // After saves, the account's rules report a configuration set.
        Assert.NotNull(reloaded.ConfigurationSetId);
        // One message for each of the two saves, read in order, each naming the account.
        Assert.Equal(panel.Account, Assert.IsAssignableFrom<IPushConfigFileGenerationServerMessagePayload>(_pushConfigFileGeneration.Consumer.Next()).AccountIdentifier);
        Assert.Equal(panel.Account, Assert.IsAssignableFrom<IPushConfigFileGenerationServerMessagePayload>(_pushConfigFileGeneration.Consumer.Next()).AccountIdentifier);
    }

    [Fact]
    public void SavingRulesForAccountOpensANewTaskInPlaceOfThePendingOne()
    {
        var panel = AdlDatabase.AddPanel();
        // The first save leaves one task; SaveRulesForAccount then saves the stored rules again
        // without adding a rule.
        var rules = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        AddRule(rules, AdlRuleTypeEnum.OutOfHome, null);
        rules.Save();

        _handler.SaveRulesForAccount(panel.Account, panel.PanelId);

        Assert.Single(_handler.GetRulesForAccount(panel.Account, panel.PanelId).Rules);
        // Ordering by TaskId puts the first save's task first: it is expected as Replaced and the
        // second one as Pending.
        Assert.Equal(new object[] { "Replaced", "Pending" }, AdlDatabase.Column("SELECT Status FROM AdlTaskTbl WHERE CpId = @panelId ORDER BY TaskId", ("@panelId", panel.PanelId)));
        // The pending task holds the ConfigurationSetId that the account's rules report after the
        // second save.
        Assert.Equal(_handler.GetRulesForAccount(panel.Account, panel.PanelId).ConfigurationSetId,
            Convert.ToInt32(AdlDatabase.Execute("SELECT ConfigurationSetId FROM AdlTaskTbl WHERE CpId = @panelId AND Status = 'Pending'", ("@panelId", panel.PanelId))));
        // Both saves publish, so two messages are expected.
        Assert.NotNull(_pushConfigFileGeneration.Consumer.Next());
        Assert.NotNull(_pushConfigFileGeneration.Consumer.Next());
    }

    // Defaults go to a Regular panel without rules and periods, and to a Commercial one; a Regular
    // panel's own rules are saved back; no other package gets defaults.
    [Theory]
    [InlineData(PanelServicePackages.Regular, false, new[] { "Porte ouverte" }, true)]
    [InlineData(PanelServicePackages.Regular, true, new[] { "Own rule" }, true)]
    [InlineData(PanelServicePackages.Commercial, false, new[] { "Porte ouverte" }, true)]
    [InlineData(PanelServicePackages.CommercialPremium, true, new[] { "Own rule" }, false)]
    [InlineData(PanelServicePackages.Pro, false, new string[0], false)]
    public void DefaultRulesAreSetToAPanelThatHasNone(PanelServicePackages package, bool hasRules, string[] expectedNames, bool published)
    {
        // Each case gets its own vendor package, so the default period and rule rows below belong
        // to this panel's package only.
        var panel = AdlDatabase.AddPanel(package);
        var periodId = Guid.NewGuid();
        var ruleId = Guid.NewGuid();
        // A default 24-hour period, not editable; the default rule below points at it through
        // PeriodSystemId.
        AdlDatabase.Execute("INSERT INTO AdlDefaultRulePeriodTbl (VendorId, PackageCode, SystemId, Name, Is24Hours, StartTime, EndTime, Editable, PeriodDefinitionType) " +
                            "VALUES (@vendorId, @packageCode, @systemId, 'Day', 1, @time, @time, 0, 1)",
            ("@vendorId", panel.VendorId), ("@packageCode", panel.PackageCode), ("@systemId", periodId.ToString()), ("@time", new DateTime(2000, 1, 1)));
        // A default OpenDoor rule named 'Door open', not editable, with duration 30 and device
        // group 2.
        AdlDatabase.Execute("INSERT INTO AdlDefaultRuleTbl (VendorId, PackageCode, SystemId, LogicalRuleType, RuleDefinitionType, Name, Enabled, Editable, PeriodSystemId, DurationValue, IsGroup, GroupDeviceId) " +
                            "VALUES (@vendorId, @packageCode, @systemId, @type, 1, 'Door open', 1, 0, @periodId, 30, 1, 2)",
            ("@vendorId", panel.VendorId), ("@packageCode", panel.PackageCode), ("@systemId", ruleId.ToString()), ("@type", (int)AdlRuleTypeEnum.OpenDoor), ("@periodId", periodId.ToString()));
        // The user's language 2 matches the localized name stored for the default rule's SystemId,
        // which is why the expected name is 'Porte ouverte' and not 'Door open'.
        AdlDatabase.Execute("INSERT INTO AdlUserTbl (Account, Role, LanguageId) VALUES (@account, @role, 2)", ("@account", panel.Account), ("@role", (int)AdlUserRolesEnum.Resident));
        AdlDatabase.Execute("INSERT INTO ResourceLocalizedTbl (LanguageId, EntityType, ResourceKey, Value) VALUES (2, @type, @key, 'Porte ouverte')",
            ("@type", (int)ResourceLocalizedEntityTypesEnum.ADLRuleName), ("@key", ruleId.ToString()));
        if (hasRules)
        {
            // In the cases with own rules, a rule named 'Own rule' is saved first, and its message
            // is read off so the final check sees only what SetDefaultRulesToPanel publishes.
            var rules = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
            AddRule(rules, AdlRuleTypeEnum.OutOfHome, null).Name = "Own rule";
            rules.Save();
            _pushConfigFileGeneration.Consumer.Next();
        }

        _handler.SetDefaultRulesToPanel(panel.Account, panel.PanelId);

        var saved = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        // Worked cases: Regular and Commercial without rules get the localized default; Regular
        // with an own rule keeps it and still publishes; CommercialPremium keeps its own rule and
        // publishes nothing; Pro ends with no rules.
        Assert.Equal(expectedNames, saved.Rules.Select(o => o.Name));
        // Waits up to two seconds; a null means SetDefaultRulesToPanel published nothing.
        Assert.Equal(published, _pushConfigFileGeneration.Consumer.Next(TimeSpan.FromSeconds(2)) != null);
    }

    [Fact]
    public void DefaultRulesStayLockedAndAreNotSetToAPanelWithoutUserAccount()
    {
        var panel = AdlDatabase.AddPanel();
        // A default OutOfHome rule that isn't editable, with delay 60 and no period.
        AdlDatabase.Execute("INSERT INTO AdlDefaultRuleTbl (VendorId, PackageCode, SystemId, LogicalRuleType, RuleDefinitionType, Name, Enabled, Editable, DelayValue) " +
                            "VALUES (@vendorId, @packageCode, @systemId, @type, 1, 'Away', 1, 0, 60)",
            ("@vendorId", panel.VendorId), ("@packageCode", panel.PackageCode), ("@systemId", Guid.NewGuid().ToString()), ("@type", (int)AdlRuleTypeEnum.OutOfHome));
        // A panel id for which no CpTbl row was written here.
        var unknownPanelId = AdlDatabase.NextNumber();

        _handler.SetDefaultRulesToPanel(panel.Account, panel.PanelId);
        _handler.SetDefaultRulesToPanel(panel.Account, unknownPanelId);

        var rules = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        // The default arrives with Editable false, and RemoveRule leaves it in the list, so a
        // locked rule stays.
        var locked = Assert.Single(rules.Rules);
        Assert.False(locked.Editable);
        rules.RemoveRule(locked);
        Assert.Single(rules.Rules);
        // Setting defaults for the unknown panel id stores no rules for it.
        Assert.Empty(_handler.GetRulesForAccount(panel.Account, unknownPanelId).Rules);
    }

    [Fact]
    public void VendorRulesPolicyComesBackForEachOrTheFilteredPackages()
    {
        var panel = AdlDatabase.AddPanel();
        // A second package of the same vendor sharing the first package's rules policy, so there
        // are two packages to return or to filter.
        AdlDatabase.Execute("INSERT INTO ServicePackageTbl (VendorId, PackageCode, RulesPolicyId) VALUES (@vendorId, 'Second', @policyId)",
            ("@vendorId", panel.VendorId), ("@policyId", $"RulePolicy{panel.VendorId}"));

        var all = _handler.GetRulesPolicyForVendor(panel.VendorId);
        // Filtering by package code keeps only 'Second'.
        var filtered = _handler.GetRulesPolicyForVendor(panel.VendorId, new List<string> { "Second" });

        Assert.Equal(panel.VendorId, all.VendorId);
        // Sorted because the order of the returned policies isn't asserted.
        Assert.Equal(new[] { panel.PackageCode, "Second" }, all.AdlRulesPolicies.Select(o => o.ServicePackageCode).Order());
        var policy = Assert.Single(filtered.AdlRulesPolicies);
        // The values of RulesPolicy read back: MaxNumberOfRules 3, MaxNumberOfPeriods 3, Basic
        // rules 4 and Controlled periods 1.
        Assert.Equal((3, 3, 4, 1), (policy.Global.MaxNumberOfRules, policy.Global.MaxNumberOfPeriods,
            policy.Global.MaxValueRuleDefinitionType[AdlRuleDefinitionTypeEnum.Basic], policy.Global.MaxValuePeriodDefinitionType[AdlRuleDefinitionTypeEnum.Controlled]));
        // The single OutOfHome limit of 1 comes back as the specific-quantity limitation type.
        var limit = Assert.IsAssignableFrom<IAdlRulesLimitSpeciifcRuleQuantity>(Assert.Single(policy.Rules.RulesLimitations));
        Assert.Equal((AdlRuleTypeEnum.OutOfHome, 1), (limit.RuleType, limit.Value));
    }

    // The policy allows 3 Controlled rules, 4 Basic ones, 1 OutOfHome rule and 1 Controlled period.
    [Theory]
    [InlineData("FourControlledRules", AdlRuleValidationSubCategoryEnum.MaxLimit)]
    [InlineData("FiveBasicRules", AdlRuleValidationSubCategoryEnum.MaxLimit)]
    [InlineData("TwoOutOfHomeRules", AdlRuleValidationSubCategoryEnum.TypeMaxLimits)]
    [InlineData("TwoControlledPeriods", AdlRuleValidationSubCategoryEnum.PeriodMaxLimit)]
    [InlineData("PeriodStartIsEnd", AdlRuleValidationSubCategoryEnum.StartEndTimeEquality)]
    [InlineData("PeriodOffTheQuarter", AdlRuleValidationSubCategoryEnum.InvalidTime)]
    [InlineData("RuleOfMissingPeriod", AdlRuleValidationSubCategoryEnum.PeriodExist)]
    [InlineData("RuleWithoutWeekday", AdlRuleValidationSubCategoryEnum.UniqueFailure)]
    [InlineData("FourDeviceGroups", AdlRuleValidationSubCategoryEnum.Group)]
    [InlineData("DeviceGroupNotActivity", AdlRuleValidationSubCategoryEnum.Group)]
    [InlineData("DurationOffRange", AdlRuleValidationSubCategoryEnum.DurationValue)]
    public void InvalidRulesAreRefusedWithTheirValidationResults(string invalidCase, AdlRuleValidationSubCategoryEnum expected)
    {
        // Every case starts from a valid Basic period from 08:00 to 12:00 and adds only what
        // breaks one limit, so exactly one failure is expected.
        var panel = AdlDatabase.AddPanel();
        var rules = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        var period = AddPeriod(rules, 8, 0, 12, 0);
        switch (invalidCase)
        {
            case "FourControlledRules":
                // Four Controlled rules against the three the policy allows.
                Enumerable.Range(0, 4).ToList().ForEach(_ => AddRule(rules, AdlRuleTypeEnum.DoorOpen, period).RuleDefinitionType = AdlRuleDefinitionTypeEnum.Controlled);
                break;
            case "FiveBasicRules":
                // Five Basic rules against the Basic limit of 4 in MaxValueRuleDefinitionType.
                Enumerable.Range(0, 5).ToList().ForEach(_ => AddRule(rules, AdlRuleTypeEnum.DoorOpen, period));
                break;
            case "TwoOutOfHomeRules":
                // Two OutOfHome rules against the RulesLimitations value of 1, reported as
                // TypeMaxLimits and not MaxLimit.
                Enumerable.Range(0, 2).ToList().ForEach(_ => AddRule(rules, AdlRuleTypeEnum.OutOfHome, null));
                break;
            case "TwoControlledPeriods":
                // Turning the first period Controlled and adding a second Controlled one exceeds
                // the Controlled period limit of 1.
                period.PeriodDefinitionType = AdlRuleDefinitionTypeEnum.Controlled;
                AddPeriod(rules, 13, 0, 14, 0).PeriodDefinitionType = AdlRuleDefinitionTypeEnum.Controlled;
                break;
            case "PeriodStartIsEnd":
                // Start and end both at 09:00.
                AddPeriod(rules, 9, 0, 9, 0);
                break;
            case "PeriodOffTheQuarter":
                // A start minute of 10 fails as InvalidTime, while the periods starting at 08:00
                // and 13:00 elsewhere pass.
                AddPeriod(rules, 9, 10, 10, 0);
                break;
            case "RuleOfMissingPeriod":
                // The rule refers to a SystemId that no period added to these rules has.
                var missing = ProgramContainer.Instance.Resolve<IAdlRuleSystemId>();
                missing.SystemId = Guid.NewGuid();
                AddRule(rules, AdlRuleTypeEnum.DoorOpen, missing);
                break;
            case "RuleWithoutWeekday":
                ((IAdlRuleWandering)AddRule(rules, AdlRuleTypeEnum.Wandering, period)).DaysOfWeek = AdlRuleDayOfWeekEnum.None;
                break;
            case "FourDeviceGroups":
                ((IAdlRulePresence)AddRule(rules, AdlRuleTypeEnum.Presence, period)).GroupDeviceList = new[] { 1, 2, 3, 4 };
                break;
            case "DeviceGroupNotActivity":
                ((IAdlRulePresence)AddRule(rules, AdlRuleTypeEnum.Presence, period)).GroupDeviceList = new[] { 99 };
                break;
            case "DurationOffRange":
                ((IAdlRuleOpenDoor)AddRule(rules, AdlRuleTypeEnum.DoorOpen, period)).DurationValue = 725;
                break;
        }

        // The save throws, and the checks below show that it neither stored nor published
        // anything.
        var refused = Assert.Throws<RulesValidationException>(() => rules.Save());

        Assert.Equal(ResponseCode.ADL_RULE_VALIDATION_ERROR, refused.Response);
        var failure = Assert.Single(refused.Failures);
        Assert.Equal(expected, failure.ValidationSubCategory);
        // The failure's message is also carried in AdditionalDetails.
        Assert.Contains(failure.Message, refused.AdditionalDetails);
        Assert.Empty(_handler.GetRulesForAccount(panel.Account, panel.PanelId).Rules);
        // No message may arrive within 300 ms.
        Assert.Null(_pushConfigFileGeneration.Consumer.Next(TimeSpan.FromMilliseconds(300)));
    }

    [Fact]
    public void ExceededDefinitionTypeLimitNamesTheTypeAndItsCount()
    {
        var panel = AdlDatabase.AddPanel();
        var rules = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        var period = AddPeriod(rules, 8, 0, 12, 0);
        // Five Basic rules and one Controlled one: only the Basic limit of 4 is exceeded, so the
        // single failure names Basic with 4 allowed and 5 found.
        Enumerable.Range(0, 5).ToList().ForEach(_ => AddRule(rules, AdlRuleTypeEnum.DoorOpen, period));
        AddRule(rules, AdlRuleTypeEnum.DoorOpen, period).RuleDefinitionType = AdlRuleDefinitionTypeEnum.Controlled;

        var failure = Assert.Single(Assert.Throws<RulesValidationException>(() => rules.Save()).Failures);

        Assert.Contains("Basic", failure.Message);
        // Parameters come in the order Maximum, then Actual.
        Assert.Equal(new KeyValuePair<string, string>[] { new("Maximum", "4"), new("Actual", "5") }, failure.Parameters);
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void SingleDeviceRuleOfADeviceNotOnThePanelIsSavedDisabled(bool deviceOnPanel, bool enabled)
    {
        var panel = AdlDatabase.AddPanel();
        if (deviceOnPanel)
        {
            // Device 5 is put on the panel only in the true case.
            AdlDatabase.Execute("INSERT INTO AdlDeviceTbl (CpId, DeviceId) VALUES (@panelId, 5)", ("@panelId", panel.PanelId));
        }

        var rules = _handler.GetRulesForAccount(panel.Account, panel.PanelId);
        // A LongStay rule set to the single device 5 instead of AddRule's group 2.
        var rule = (IAdlRuleLongStay)AddRule(rules, AdlRuleTypeEnum.LongStayLocalTime, AddPeriod(rules, 8, 0, 9, 0));
        rule.IsGroup = false;
        rule.GroupDeviceId = 5;
        rules.Save();

        // The save succeeds in both cases; the stored rule is disabled when device 5 isn't on the
        // panel.
        Assert.Equal(enabled, Assert.Single(_handler.GetRulesForAccount(panel.Account, panel.PanelId).Rules).Enabled);
    }

    // Each rule type by one of its names: the rule class's, the factory's or the config file's.
    [Theory]
    [InlineData(AdlRuleTypeEnum.AdlRuleOutOfHome, typeof(IAdlRuleOutOfHome))]
    [InlineData(AdlRuleTypeEnum.DoorOpen, typeof(IAdlRuleOpenDoor))]
    [InlineData(AdlRuleTypeEnum.Wandering, typeof(IAdlRuleWandering))]
    [InlineData(AdlRuleTypeEnum.Presence, typeof(IAdlRulePresence))]
    [InlineData(AdlRuleTypeEnum.ExcessiveNumberOfDetections, typeof(IAdlRuleExcessiveNumOfDetections))]
    [InlineData(AdlRuleTypeEnum.UnexpectedPresence, typeof(IAdlRuleUnexpectedPresence))]
    [InlineData(AdlRuleTypeEnum.HighNumberOfVisits, typeof(IAdlRuleHighNumOfVisits))]
    [InlineData(AdlRuleTypeEnum.LongStayLocalTime, typeof(IAdlRuleLongStay))]
    [InlineData(AdlRuleTypeEnum.ShortStayLocalTime, typeof(IAdlRuleShortStay))]
    [InlineData(AdlRuleTypeEnum.ShortStayBedroom, typeof(IAdlRuleShortStayBedroom))]
    [InlineData(AdlRuleTypeEnum.LowNumberOfVisits, typeof(IAdlRuleLowNumOfVisits))]
    [InlineData(AdlRuleTypeEnum.LowNumberOfDetections, typeof(IAdlRuleLowNumOfDetections))]
    [InlineData(AdlRuleTypeEnum.NoActivityDetected, typeof(IAdlRuleNoActivityDetected))]
    [InlineData(AdlRuleTypeEnum.Absent, typeof(IAdlRuleAbsent))]
    [InlineData(AdlRuleTypeEnum.Inactivity, typeof(IAdlRuleInactivity))]
    [InlineData(AdlRuleTypeEnum.SustainedActivity, typeof(IAdlRuleSustainedActivity))]
    [InlineData(AdlRuleTypeEnum.UnexpectedExitEntry, typeof(IAdlRuleUnexpectedEntryExit))]
    public void RuleFactoryGivesTheRuleOfEachType(AdlRuleTypeEnum type, Type expected)
    {
        // CreateRule gives a Basic rule of the requested logical type.
        var rule = _ruleFactory.CreateRule(type);

        Assert.IsAssignableFrom(expected, rule);
        Assert.Equal((type, AdlRuleDefinitionTypeEnum.Basic), (rule.LogicalRuleType, rule.RuleDefinitionType));
        // Each call gives a new instance.
        Assert.NotSame(rule, _ruleFactory.CreateRule(type));
    }

    // Every registered validator sees each rule, as a save runs them.
    [Theory]
    [InlineData(AdlRuleTypeEnum.OutOfHome, 0, true)]
    [InlineData(AdlRuleTypeEnum.OutOfHome, 4320, true)]
    [InlineData(AdlRuleTypeEnum.OutOfHome, 4321, false)]
    [InlineData(AdlRuleTypeEnum.OutOfHome, -1, false)]
    [InlineData(AdlRuleTypeEnum.OpenDoor, 5, true)]
    [InlineData(AdlRuleTypeEnum.OpenDoor, 720, true)]
    [InlineData(AdlRuleTypeEnum.OpenDoor, 4, false)]
    [InlineData(AdlRuleTypeEnum.OpenDoor, 12, false)]
    [InlineData(AdlRuleTypeEnum.OpenDoor, 725, false)]
    [InlineData(AdlRuleTypeEnum.Wandering, 3, false)]
    [InlineData(AdlRuleTypeEnum.Inactivity, 730, false)]
    [InlineData(AdlRuleTypeEnum.UnexpectedEntryExit, 0, true)]
    [InlineData(AdlRuleTypeEnum.UnexpectedEntryExit, 1200, true)]
    [InlineData(AdlRuleTypeEnum.UnexpectedEntryExit, 1205, false)]
    [InlineData(AdlRuleTypeEnum.SustainedActivity, 1, true)]
    [InlineData(AdlRuleTypeEnum.SustainedActivity, 239, true)]
    [InlineData(AdlRuleTypeEnum.SustainedActivity, 0, false)]
    [InlineData(AdlRuleTypeEnum.SustainedActivity, 241, false)]
    [InlineData(AdlRuleTypeEnum.ExcessiveNumOfDetections, 1, true)]
    [InlineData(AdlRuleTypeEnum.HighNumOfVisits, 255, true)]
    [InlineData(AdlRuleTypeEnum.LowNumOfVisits, 256, false)]
    [InlineData(AdlRuleTypeEnum.LowNumOfDetectionsType, 0, false)]
    public void ValidatorsCheckTheRangeOfEachRuleKind(AdlRuleTypeEnum type, int value, bool valid)
    {
        var rule = _ruleFactory.CreateRule(type);
        // Sets the one value the rule kind has; a rule matching more than one interface gets only
        // the first matching case, delay before duration before detection count.
        switch (rule)
        {
            case IAdlRuleDelay delay:
                delay.DelayValue = value;
                break;
            case IAdlRuleDuration duration:
                duration.DurationValue = value;
                break;
            case IAdlRuleMaxDetections maxDetections:
                maxDetections.NumOfDetectionsValue = value;
                break;
        }

        // A null from Validate counts as no failures.
        var failures = ProgramContainer.Instance.ResolveAll<IAdlRuleValidatorBase>().SelectMany(o => o.Validate(rule) ?? new List<AdlAccountRulesValidationResults>()).ToList();

        // Exactly three validators are registered, so adding or removing one breaks this check.
        Assert.Equal(3, ProgramContainer.Instance.ResolveAll<IAdlRuleValidatorBase>().Count());
        // Worked cases: OpenDoor passes 5 and 720 and fails 4, 12 and 725; SustainedActivity
        // passes 1 and 239 and fails 0 and 241. A failing value gives one failure across all
        // validators, not one from each.
        Assert.Equal(valid ? 0 : 1, failures.Count);
        // Each failure carries the checked value as its 'Value' parameter.
        Assert.All(failures, o => Assert.Contains(new KeyValuePair<string, string>("Value", value.ToString()), o.Parameters));
    }

    public void Dispose()
    {
        // Ends this test's broker service.
        _pushConfigFileGeneration.Dispose();
    }

    /// <summary>
    /// Adds a Basic period with a new SystemId between the given times on a fixed date; the tests
    /// read back only its time of day.
    /// </summary>
    private static IAdlRulePeriod AddPeriod(IAdlAccountRules rules, int startHour, int startMinute, int endHour, int endMinute)
    {
        var period = ProgramContainer.Instance.Resolve<IAdlRulePeriod>();
        period.SystemId = Guid.NewGuid();
        period.Name = $"From {startHour}";
        period.StartTime = new DateTime(2000, 1, 1, startHour, startMinute, 0);
        period.EndTime = new DateTime(2000, 1, 1, endHour, endMinute, 0);
        period.PeriodDefinitionType = AdlRuleDefinitionTypeEnum.Basic;
        rules.AddOrUpdate(period, false);
        return period;
    }

    /// <summary> A valid enabled rule of the type, on the period when it has one, with a device group. </summary>
    private IAdlRuleBase AddRule(IAdlAccountRules rules, AdlRuleTypeEnum type, IAdlRuleSystemId period)
    {
        var rule = _ruleFactory.CreateRule(type);
        rule.SystemId = Guid.NewGuid();
        rule.Name = type.ToString();
        rule.Enabled = true;
        // Only rules that have a period get one, and the period may be null.
        switch (rule)
        {
            case IAdlRuleBaseWithPeriod ruleWithPeriod:
                ruleWithPeriod.PeriodId = period;
                break;
        }

        switch (rule)
        {
            // Duration 30 and a detection count of 3, values that the successful saves in these
            // tests accept.
            case IAdlRuleDuration duration:
                duration.DurationValue = 30;
                break;
            case IAdlRuleMaxDetections maxDetections:
                maxDetections.NumOfDetectionsValue = 3;
                break;
        }

        switch (rule)
        {
            // Both group shapes get the group id 2, which the device-group cases replace.
            case IAdlRuleGroupDevice groupDevice:
                groupDevice.IsGroup = true;
                groupDevice.GroupDeviceId = 2;
                break;
            case IAdlRuleGroupDeviceList groupDeviceList:
                groupDeviceList.IsGroup = true;
                groupDeviceList.GroupDeviceList = new[] { 2 };
                break;
        }

        // Monday only, so a rule with weekdays has a day set; the RuleWithoutWeekday case clears
        // it.
        if (rule is IAdlRuleWeekdays weekdays)
        {
            weekdays.DaysOfWeek = AdlRuleDayOfWeekEnum.MONDAY;
        }

        rules.AddOrUpdate(rule, false);
        return rule;
    }
}
