using WeR.Infrastructure.Interfaces.Settings;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// The settings lookups through the program's registrations, on the database file of the ADL tests;
/// each test offers its languages, countries and time zones for a panel type of its own.
/// </summary>
public class SettingsTests
{
    private readonly ISettingsHandler _handler = ProgramContainer.Instance.Resolve<ISettingsHandler>();

    [Fact]
    public void LookupsReturnWhatThePanelTypeOffers()
    {
        var panelType = AdlDatabase.NextNumber();
        AdlDatabase.Execute("INSERT INTO LanguageTbl (LanguageId, CultureName, Name, PanelTypeCode) VALUES (1, 'en-US', 'English', @panelType), (2, 'de-DE', 'Deutsch', @panelType), (3, 'fr-FR', 'Français', @otherPanelType)",
            ("@panelType", panelType), ("@otherPanelType", panelType + 1));
        AdlDatabase.Execute("INSERT INTO CountryTbl (CountryId, LanguageId, Name, PanelTypeCode) VALUES (49, 1, 'Germany', @panelType), (49, 2, 'Deutschland', @panelType), (43, 2, 'Österreich', @panelType)",
            ("@panelType", panelType));
        AdlDatabase.Execute("INSERT INTO TimeZoneTbl (TimeZoneId, OlsonName, CountryId, LanguageId, Name, PanelTypeCode) VALUES " +
            "(7, 'Europe/Berlin', 49, 1, 'Berlin', @panelType), (7, 'Europe/Berlin', 49, 2, 'Berlin', @panelType), (8, 'Europe/Vienna', 43, 2, 'Wien', @panelType)",
            ("@panelType", panelType));

        Assert.Equal(2, _handler.GetLanguageByCulture("de-DE", panelType).LanguageId);
        Assert.Null(_handler.GetLanguageByCulture("fr-FR", panelType));
        Assert.Equal(new[] { "English", "Deutsch" }, _handler.GetLanguages(panelType).Select(o => o.Name));
        Assert.Equal(new[] { "Österreich", "Deutschland" }, _handler.GetCountries(2, panelType).Select(o => o.Name));
        Assert.Equal(3, _handler.GetCountries(null, panelType).Count);
        Assert.Equal(new[] { "Europe/Vienna" }, _handler.GetTimeZones(2, 43, panelType).Select(o => o.OlsonName));
        Assert.Equal(new[] { 7, 7, 8 }, _handler.GetTimeZones(null, null, panelType).Select(o => o.TimeZoneId));
    }
}
