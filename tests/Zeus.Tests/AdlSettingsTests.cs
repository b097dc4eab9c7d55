/*
 * Tests the ADL settings handler resolved from ProgramContainer against rows written through
 * AdlDatabase: a vendor's packages, password policy and per-package user limits, the SMS switch,
 * and the session token lifetime. Vendor numbers come from AdlDatabase.NextNumber, so stored
 * policies and parameters belong only to the test that wrote them.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Interfaces.Settings.Adl;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Vendor ADL settings through the program's registrations; no test here writes default
/// (vendor-less) SMS settings.
/// </summary>
public class AdlSettingsTests
{
    private readonly IAdlSettingsHandler _handler = ProgramContainer.Instance.Resolve<IAdlSettingsHandler>();

    [Fact]
    public void VendorConfigurationSettingsComeBack()
    {
        var panel = AdlDatabase.AddPanel();
        // The package's user policy is a JSON array of limits, one for each caregiver type, linked
        // through UserPolicyId.
        AdlDatabase.Execute("INSERT INTO ConfigurationPolicyTbl (PolicyId, Policy) VALUES (@policyId, '[{\"CareGiverType\": 1, \"MaxValue\": 3}, {\"CareGiverType\": 2, \"MaxValue\": 5}]')",
            ("@policyId", $"UserPolicy{panel.VendorId}"));
        AdlDatabase.Execute("UPDATE ServicePackageTbl SET UserPolicyId = @policyId WHERE VendorId = @vendorId", ("@policyId", $"UserPolicy{panel.VendorId}"), ("@vendorId", panel.VendorId));
        // The VendorTbl row links the password policy; an empty JSON object is enough for a
        // non-null PasswordPolicy.
        AdlDatabase.Execute("INSERT INTO ConfigurationPolicyTbl (PolicyId, Policy) VALUES (@policyId, '{}')", ("@policyId", $"PasswordPolicy{panel.VendorId}"));
        AdlDatabase.Execute("INSERT INTO VendorTbl (VendorId, PasswordPolicy) VALUES (@vendorId, @policyId)", ("@vendorId", panel.VendorId), ("@policyId", $"PasswordPolicy{panel.VendorId}"));

        var settings = _handler.GetVendorConfigurationSettings(panel.VendorId);

        Assert.Equal(panel.VendorId, settings.VendorId);
        Assert.Equal(new[] { panel.PackageCode }, settings.ServicePackages.Select(o => o.PackageCode));
        Assert.NotNull(settings.PasswordPolicy);
        var limitation = Assert.Single(settings.UsersLimitationForServiceType);
        Assert.Equal((panel.PackageCode, PanelServicePackages.Regular), (limitation.ServicePackageCode, limitation.PanelServicePackage));
        // The MaxValue entries come back in the array's order, 3 then 5.
        Assert.Equal(new[] { 3, 5 }, limitation.UserLimitation.Select(o => o.MaxValue));
        // A vendor with no VendorTbl row gets a null PasswordPolicy.
        Assert.Null(_handler.GetVendorConfigurationSettings(AdlDatabase.NextNumber()).PasswordPolicy);
    }

    // With no SMS setting stored at all, SMS is on.
    [Theory]
    [InlineData(null, true)]
    [InlineData("true", true)]
    [InlineData("false", false)]
    public void VendorSmsSettingDecidesSmsEnabled(string smsEnabled, bool expected)
    {
        // In the cases that store a value, it is keyed by the vendor id as text under the caller
        // name 'AdlVendorSettingsDefaults'.
        var vendorId = AdlDatabase.NextNumber();
        if (smsEnabled != null)
        {
            AdlDatabase.Execute("INSERT INTO SystemParameterTbl (CallerIdentifier, CallerName, ParameterKey, Value) VALUES (@vendorId, 'AdlVendorSettingsDefaults', 'SmsEnabled', @value)",
                ("@vendorId", vendorId.ToString()), ("@value", smsEnabled));
        }

        Assert.Equal(expected, _handler.GetVendorConfigurationSettings(vendorId).SmsEnabled);
    }

    [Fact]
    public void SessionTokenExpirationDaysAreTheStoredOnesElseThirty()
    {
        // Thirty is expected before any row is stored; the row inserted next, under the caller
        // identifier 'default', makes it 7.
        Assert.Equal(30, _handler.GetSessionTokenExpirationDays());

        AdlDatabase.Execute("INSERT INTO SystemParameterTbl (CallerIdentifier, CallerName, ParameterKey, Value) VALUES ('default', 'AdlAuthorizationPolicy', 'SessionTokenExpirationDays', '7')");

        Assert.Equal(7, _handler.GetSessionTokenExpirationDays());
    }
}
