/*
 * Runs the ADL alerts handler from the program's container against a real database in two areas:
 * closing a panel's events by event code or attribute, with the refusals for a user who does not
 * belong to the account, and paging and status changes of user notifications. Each test adds its
 * own panels, users, events and notifications through AdlDatabase, then reads columns back with
 * plain SQL. The helpers take new ids from SCOPE_IDENTITY(). PanelTimes records which panels were
 * asked for their time, so a test can check that no lookup was made when a close is refused.
 */
using WeR.Infrastructure.Entites.Alerts;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Entites.Users;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.JsonEntities;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// ADL alerts through the program's registrations. The time-zone handler (TimeZoneEventHandler) is
/// not in the build yet, so a child container gives the alerts handler one that answers a fixed
/// panel time.
/// </summary>
public class AdlAlertsTests
{
    /// <summary>
    /// Every event closed in these tests is expected to get exactly this ClosedTime, which shows
    /// that the close took its time from PanelTimes and not from the clock.
    /// </summary>
    private static readonly DateTime PanelTime = new(2024, 3, 1, 10, 15, 0);
    /// <summary>
    /// xUnit builds a new instance of the test class for each test, so PanelIds starts empty in
    /// every test.
    /// </summary>
    private readonly PanelTimes _panelTimes = new();
    private readonly IAdlAlertsHandler _handler;

    public AdlAlertsTests()
    {
        // The override must be registered before Resolve, so that the resolved handler receives
        // _panelTimes as its time-zone handler.
        var container = ProgramContainer.Instance.CreateChildIocManager();
        container.RegisterInstance<ITimeZoneEventHandler>(_panelTimes);
        _handler = container.Resolve<IAdlAlertsHandler>();
    }

    [Fact]
    public void AdministratorClosesTheAccountsEventsOfTheCodesAsTheCallCenter()
    {
        var panel = AdlDatabase.AddPanel();
        var admin = new AdministratorAdlUser { UserId = AddUser(panel.Account, AdlUserRolesEnum.AdminUser) };
        var doorEvent = AddEvent(panel.PanelId, 10);
        var otherEvent = AddEvent(panel.PanelId, 11);
        // This event has the same code 10 but is on a second panel, so it checks that a close
        // reaches only the named account.
        var otherAccountEvent = AddEvent(AdlDatabase.AddPanel().PanelId, 10);

        var results = _handler.CloseEvents(admin, int.Parse(panel.Account), new CloseEventsFilterParametersDto { FilterEventCodes = { 10 } }, true);

        Assert.Null(results);
        // Only the account's panel is asked for its time, and only once.
        Assert.Equal(new[] { panel.PanelId }, _panelTimes.PanelIds);
        // ClosedEvent gives ClosedTime, ClosedBy and OverrideRequesterName. ClosedBy holds the
        // user id as text. "S_CALL_CENTER" is expected here, where the last argument is true.
        Assert.Equal(new object[] { PanelTime, admin.UserId.ToString(), "S_CALL_CENTER" }, ClosedEvent(doorEvent));
        Assert.Null(ClosedEvent(otherEvent)[0]);
        Assert.Null(ClosedEvent(otherAccountEvent)[0]);
    }

    [Fact]
    public void CareGiverClosesTheEventsOfTheAttribute()
    {
        var panel = AdlDatabase.AddPanel();
        var careGiver = new CareGiverAdlUser { UserId = AddUser(panel.Account, AdlUserRolesEnum.CareGiver) };
        var kitchenEvent = AddEvent(panel.PanelId, 10, (AlertAttributeTypeEnum.DeviceLabel, "kitchen"));
        var hallEvent = AddEvent(panel.PanelId, 10, (AlertAttributeTypeEnum.DeviceLabel, "hall"));
        var filter = new CloseEventsFilterParametersDto { HandlingConclusion = CloseEventHandlingConclusionTypeEnum.SetAutomated };
        // The attribute filter matches on both type and value, so the "hall" event with the same
        // code and type stays open.
        filter.FilterAttirbutes.Add(new CloseEventAttributeFilterParameterDto { Type = AlertAttributeTypeEnum.DeviceLabel, Value = "kitchen" });

        Assert.Null(_handler.CloseEvents(careGiver, int.Parse(panel.Account), filter));

        Assert.Equal(new object[] { PanelTime, careGiver.UserId.ToString(), "" }, ClosedEvent(kitchenEvent));
        // Assert.Equal gets an int and an object, so it compares them as objects. The value read
        // must therefore come back as a boxed int, not a long.
        Assert.Equal((int)CloseEventHandlingConclusionTypeEnum.SetAutomated, AdlDatabase.Execute("SELECT HandlingConclusion FROM AlertTbl WHERE AlertId = @alertId", ("@alertId", kitchenEvent)));
        Assert.Null(ClosedEvent(hallEvent)[0]);
    }

    [Theory]
    [InlineData("AccountWithoutPanel", ResponseCode.PanelNotExist)]
    [InlineData("AdministratorOfAnotherAccount", ResponseCode.NonExistingAccount)]
    [InlineData("CareGiverAsAdministrator", ResponseCode.NonExistingAccount)]
    public void CloseEventsIsRefusedForAUserNotOfTheAccount(string refusedCase, ResponseCode expected)
    {
        var panel = AdlDatabase.AddPanel();
        // For "AccountWithoutPanel" the call names a fresh number instead of the panel's account.
        // The other two cases keep the account and change the user instead.
        var accountNumber = refusedCase == "AccountWithoutPanel" ? AdlDatabase.NextNumber() : int.Parse(panel.Account);
        var userAccount = refusedCase == "AdministratorOfAnotherAccount" ? AdlDatabase.AddPanel().Account : panel.Account;
        var user = new AdministratorAdlUser { UserId = AddUser(userAccount, refusedCase == "CareGiverAsAdministrator" ? AdlUserRolesEnum.CareGiver : AdlUserRolesEnum.AdminUser) };
        var openEvent = AddEvent(panel.PanelId, 10);

        // Each refusal must come before anything is closed: the event stays open and no panel time
        // is looked up.
        var refused = Assert.Throws<CloseEventsValidationException>(() => _handler.CloseEvents(user, accountNumber, new CloseEventsFilterParametersDto(), false));

        Assert.Equal(expected, refused.Response);
        Assert.Null(ClosedEvent(openEvent)[0]);
        Assert.Empty(_panelTimes.PanelIds);
    }

    [Fact]
    public void CloseEventsThatClosesNothingAnswersWhy()
    {
        var panel = AdlDatabase.AddPanel();
        var admin = new AdministratorAdlUser { UserId = AddUser(panel.Account, AdlUserRolesEnum.AdminUser) };
        AddEvent(panel.PanelId, 11);

        // The only event has code 11, so a filter on code 10 matches nothing. The answer is then a
        // JSON array holding one message, not null.
        var results = _handler.CloseEvents(admin, int.Parse(panel.Account), new CloseEventsFilterParametersDto { FilterEventCodes = { 10 } }, false);

        // The account appears as the parsed number, so any leading zeros in panel.Account are
        // dropped from the message.
        Assert.Equal($"[\"No open event of account {int.Parse(panel.Account)} matches the filter\"]", results);
    }

    [Fact]
    public void UserNotificationsPageNewestFirstInTheGroupsAsked()
    {
        var userId = AddUser("00000001", AdlUserRolesEnum.CareGiver);
        // Five notifications are created hourly from 8:00 to 12:00. Even i gives "Alerts" (ids 0,
        // 2, 4) and odd i gives "Reports".
        var ids = Enumerable.Range(0, 5).Select(i => AddNotification(userId, i % 2 == 0 ? "Alerts" : "Reports", new DateTime(2024, 3, 1, 8 + i, 0, 0))).ToList();

        var all = _handler.GetNotifications(userId);
        // The "Alerts" notifications, newest first, are ids[4], ids[2], ids[0]; Skip 1 with Take 1
        // leaves ids[2].
        var page = _handler.GetNotifications(userId, new List<string> { "Alerts" }, new BL.Settings.Adl.Alerts.ItemsFilter { Skip = 1, Take = 1 });

        Assert.Equal(Enumerable.Reverse(ids), all.Select(o => o.NotificationId));
        var notification = Assert.Single(page);
        Assert.Equal(ids[2], notification.NotificationId);
        // These are the constants written by AddUser and AddNotification.
        Assert.Equal(("Alerts", "Carol", "carol@example.org", 2.5f, "Panel"),
            (notification.NotificationGroup, notification.UserName, notification.Email, notification.Location.Latitude, notification.SenderInformation.SenderType));
    }

    [Fact]
    public void UserNotificationsChangeStatusOneByOneOrAllOlderOnes()
    {
        var userId = AddUser("00000001", AdlUserRolesEnum.CareGiver);
        // Four notifications, created from 8:00 to 11:00, all with status "1".
        var ids = Enumerable.Range(0, 4).Select(i => AddNotification(userId, "Alerts", new DateTime(2024, 3, 1, 8 + i, 0, 0))).ToList();

        _handler.SetNotificationsStatus(userId, new List<UserNotificationStatus> { new() { NotificationId = ids[3], Status = (UserNotificationStatusTypes)2 } });
        // Traced from 922, only notifications created strictly before 10:00 change here (ids[0]
        // and ids[1] become 3). ids[2], created at 10:00 exactly, keeps "1".
        _handler.SetAllNotificationsStatus(userId, new DateTime(2024, 3, 1, 10, 0, 0), null, (UserNotificationStatusTypes)3);
        // Traced from 922, only notifications older than ids[1] change here: ids[0] becomes 4, and
        // ids[1] itself stays 3.
        _handler.SetAllNotificationsStatus(userId, null, ids[1], (UserNotificationStatusTypes)4);

        // Newest first, the statuses are ids[3]=2, ids[2]=1, ids[1]=3, ids[0]=4.
        Assert.Equal(new[] { "2", "1", "3", "4" }, _handler.GetNotifications(userId).Select(o => o.Status));
    }

    private static int AddUser(string account, AdlUserRolesEnum role)
    {
        // Every user is named Carol with the same email; only the account and role differ.
        return Convert.ToInt32(AdlDatabase.Execute("INSERT INTO AdlUserTbl (Account, Role, UserName, Email) VALUES (@account, @role, 'Carol', 'carol@example.org'); SELECT SCOPE_IDENTITY();",
            ("@account", account), ("@role", (int)role)));
    }

    /// <summary>
    /// Attributes are optional. Each one becomes a row in AlertAttributeTbl tied to the new alert.
    /// </summary>
    private static int AddEvent(int panelId, int eventCode, params (AlertAttributeTypeEnum Type, string Value)[] attributes)
    {
        var alertId = Convert.ToInt32(AdlDatabase.Execute("INSERT INTO AlertTbl (CpId, EventCode) VALUES (@panelId, @eventCode); SELECT SCOPE_IDENTITY();",
            ("@panelId", panelId), ("@eventCode", eventCode)));
        foreach (var attribute in attributes)
        {
            AdlDatabase.Execute("INSERT INTO AlertAttributeTbl (AlertId, AttributeType, Value) VALUES (@alertId, @type, @value)",
                ("@alertId", alertId), ("@type", (int)attribute.Type), ("@value", attribute.Value));
        }

        return alertId;
    }

    /// <summary> When the event was closed, by whom and for whom; the first is null while it is open. </summary>
    private static object[] ClosedEvent(int alertId)
    {
        // Each column is read with a query of its own. DBNull is turned into null so that
        // Assert.Null can test whether an event is still open.
        return new[] { "ClosedTime", "ClosedBy", "OverrideRequesterName" }
            .Select(column => AdlDatabase.Execute($"SELECT {column} FROM AlertTbl WHERE AlertId = @alertId", ("@alertId", alertId)))
            .Select(value => value is DBNull ? null : value)
            .ToArray();
    }

    private static int AddNotification(int userId, string group, DateTime created)
    {
        // Status is stored as the text '1', which is why 922 compares strings. The fixed Latitude
        // 2.5 and SenderType 'Panel' are checked at 908.
        return Convert.ToInt32(AdlDatabase.Execute(
            "INSERT INTO UserNotificationTbl (UserId, Status, NotificationGroup, Created, Longitude, Latitude, SenderType) VALUES (@userId, '1', @group, @created, 1.5, 2.5, 'Panel'); SELECT SCOPE_IDENTITY();",
            ("@userId", userId), ("@group", group), ("@created", created)));
    }

    /// <summary>
    /// Only the panel-id overload is answered. The other members throw, so a test fails if the
    /// handler calls them.
    /// </summary>
    private sealed class PanelTimes : ITimeZoneEventHandler
    {
        public List<int> PanelIds { get; } = new();

        public TimeInfo HandleEventTimeZone(int panelId)
        {
            // Each call is recorded, so a duplicate lookup for the same panel would show up as a
            // repeated id.
            PanelIds.Add(panelId);
            return new TimeInfo { PanelTime = PanelTime };
        }

        public TimeInfo HandleEventTimeZone(int? offsetFromUtc, DateTime time) => throw new NotSupportedException();

        public int? GetDateTimeOffset(string hexVal) => throw new NotSupportedException();

        public WeR.Infrastructure.Entites.PanelTimeZoneData GetPanelTimeZoneService(int panelId) => throw new NotSupportedException();
    }
}
