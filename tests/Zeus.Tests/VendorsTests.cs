/*
 * Each test builds an unsaved vendor through NewVendor, then either saves it with the handler's
 * AddOrUpdateVendor and reads the result back through the handler, the settings DAL or raw SQL via
 * AdlDatabase, or calls ValidateBeforeSave on it directly without saving. The database persists
 * between tests, so unique external ids and unknown vendor numbers come from
 * AdlDatabase.NextNumber rather than fixed values.
 */
using Newtonsoft.Json.Linq;
using WeR.Infrastructure.Entites.Users;
using WeR.Infrastructure.Entites.Vendors;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.JsonEntities;
using WeR.Infrastructure.TimeZone;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Vendors created and updated through the program's registrations, on the database file of the
/// ADL tests.
/// </summary>
public class VendorsTests
{
    /// <summary>
    /// xUnit creates a new class instance per test, so these are resolved again for each test from
    /// the one shared container.
    /// </summary>
    private readonly IVendorsHandler _handler = ProgramContainer.Instance.Resolve<IVendorsHandler>();
    private readonly IVendorsDal _vendorsDal = ProgramContainer.Instance.Resolve<IVendorsDal>();

    // A new vendor takes the next id after the highest one; a vendor far above the numbers the other
    // tests give their vendors keeps the new ones clear of those.
    static VendorsTests()
    {
        AdlDatabase.Execute("INSERT INTO VendorTbl (VendorId) VALUES (95000000)");
    }

    [Fact]
    public void NewVendorIsSavedWithItsDefaultsAndAdministrator()
    {
        var administrator = new AdministratorAdlUser();

        // The time zone ids 3 and 5 passed here are what the assertion below expects to find in
        // VendorTimeZoneTbl, in ascending order.
        var vendor = _handler.AddOrUpdateVendor(NewVendor("Acme"), administrator, new List<TimeZoneDto> { new() { TimeZoneId = 3 }, new() { TimeZoneId = 5 } });

        // The returned vendor is the saved one, so it is no longer new and carries its assigned
        // VendorId.
        Assert.False(vendor.IsNew);
        Assert.Equal(vendor.VendorId, _handler.TryGetVendor(vendor.VendorId).VendorId);
        Assert.Equal(new Dictionary<int, string> { [1] = "Acme" }, vendor.VendorNames);
        var status = Assert.Single(vendor.AccountStatuses);
        Assert.Equal((1, "Active", true), (status.KeyId, status.DisplayName, status.IsDefault));
        Assert.Equal(new object[] { 3, 5 }, AdlDatabase.Column("SELECT TimeZoneId FROM VendorTimeZoneTbl WHERE VendorId = @vendorId ORDER BY TimeZoneId", ("@vendorId", vendor.VendorId)));

        // Saving links the passed administrator to the new vendor, setting its VendorId as a side
        // effect.
        Assert.Equal(vendor.VendorId, administrator.VendorId);
        // Execute returns the single Role value here, compared with the AdminUser enum value as an
        // int.
        Assert.Equal((int)AdlUserRolesEnum.AdminUser, AdlDatabase.Execute("SELECT Role FROM AdlUserTbl WHERE UserId = @userId AND VendorId = @vendorId", ("@userId", administrator.UserId), ("@vendorId", vendor.VendorId)));
        var preferences = JObject.Parse((string)AdlDatabase.Execute("SELECT Preferences FROM AlertPreferencesDefaultTbl WHERE VendorId = @vendorId AND Role = @role",
            ("@vendorId", vendor.VendorId), ("@role", (int)AdlUserRolesEnum.AdminUser)));
        // The default alert preferences for the administrator role are stored as JSON, with sos on
        // and presence off.
        Assert.Equal((true, false), ((bool)preferences["AlertPreferences"]["sos"], (bool)preferences["AlertPreferences"]["presence"]));

        var settings = _vendorsDal.GetVendorSettings(vendor.VendorId);
        Assert.Equal(("PasswordPolicyDefault", 10), (settings.PasswordPolicy, settings.PanelTimeZoneChangeInterval));
    }

    [Fact]
    public void UpdateThatFailsValidationIsRefused()
    {
        var vendor = _handler.AddOrUpdateVendor(NewVendor("Before"), null, null);
        vendor.VendorName = "After";
        // The display name "ACTIVE" clashes with the default "Active" once case is ignored, so
        // validation must fail.
        vendor.AccountStatuses.AddOrUpdate(new AccountStatus { KeyId = 2, DisplayName = "ACTIVE" });

        // The refused update leaves the stored row untouched: the name is still "Before" and only
        // the default status remains.
        var refusal = Assert.Throws<BaseServerException>(() => _handler.AddOrUpdateVendor(vendor, null, null));

        Assert.Equal(ResponseCode.ValidationError, refusal.Response);
        var stored = _handler.TryGetVendor(vendor.VendorId);
        Assert.Equal("Before", stored.VendorName);
        Assert.Single(stored.AccountStatuses);
    }

    [Fact]
    public void UnknownVendorIsNotFound()
    {
        // A number fresh from NextNumber is not any vendor's id, and TryGetVendor returns null for
        // it rather than throwing.
        Assert.Null(_handler.TryGetVendor(AdlDatabase.NextNumber()));
    }

    // Statuses as "KeyId:DisplayName"; KeyIds must be 0 or more and unique, display names unique
    // whatever their case.
    [Theory]
    [InlineData(true, "0:Open", "1:Closed")]
    [InlineData(false, "-1:Open", "1:Closed")]
    [InlineData(false, "1:Open", "1:Closed")]
    [InlineData(false, "1:Open", "2:OPEN")]
    public void AccountStatusesAreValidated(bool valid, params string[] statuses)
    {
        var vendor = NewVendor("Statuses");
        // For example "1:Open" splits into KeyId 1 and DisplayName "Open"; Add keeps entries with
        // a repeated KeyId so validation can see both.
        foreach (var status in statuses.Select(o => o.Split(':')))
        {
            ((AccountStatuses)vendor.AccountStatuses).Add(new AccountStatus { KeyId = int.Parse(status[0]), DisplayName = status[1] });
        }

        // Record.Exception returns null when validation throws nothing.
        var exception = Record.Exception(vendor.ValidateBeforeSave);

        Assert.Equal(valid, exception == null);
        // An expected failure must be a BaseServerException carrying ValidationError.
        Assert.Equal(valid ? null : ResponseCode.ValidationError, (exception as BaseServerException)?.Response);
    }

    // Only a new vendor's external id is checked against the other vendors'.
    [Fact]
    public void ExternalIdIsUniqueAmongVendors()
    {
        var externalId = $"External{AdlDatabase.NextNumber()}";
        var first = NewVendor("First");
        first.VendorExternalId = externalId;
        first = _handler.AddOrUpdateVendor(first, null, null);
        var second = NewVendor("Second");
        second.VendorExternalId = externalId;

        Assert.Equal(ResponseCode.ValidationError, Assert.Throws<BaseServerException>(second.ValidateBeforeSave).Response);
        // The saved first vendor passes even though its external id is the same as the refused
        // second one's.
        first.ValidateBeforeSave();
    }

    private static IVendor NewVendor(string name)
    {
        var vendor = ProgramContainer.Instance.Resolve<IVendor>();
        vendor.VendorName = name;
        return vendor;
    }
}
