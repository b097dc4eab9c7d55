/*
 * Languages, countries and time zones are inserted for a fresh panel type number, and the
 * handler's lookups are expected to return only what belongs to that panel type. Language ids 1 to
 * 3 are fixed, but French is filed under panelType + 1. Countries and time zones use fresh
 * numbers, and each time zone's id equals its country id.
 */
using WeR.Infrastructure.Interfaces.Settings;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// The settings lookups through the program's registrations, on the database file of the ADL tests;
/// the test offers its languages, countries and time zones for a panel type of its own.
/// </summary>
public class SettingsTests
{
    private readonly ISettingsHandler _handler = ProgramContainer.Instance.Resolve<ISettingsHandler>();

    [Fact]
    public void LookupsReturnWhatThePanelTypeOffers()
    {
        var (panelType, germany, austria, france) = (AdlDatabase.NextNumber(), AdlDatabase.NextNumber(), AdlDatabase.NextNumber(), AdlDatabase.NextNumber());
        AdlDatabase.Execute("INSERT INTO LanguageTbl (LanguageId, CultureName, Name, PanelTypeCode) VALUES (1, 'en-US', 'English', @panelType), (2, 'de-DE', 'Deutsch', @panelType), (3, 'fr-FR', 'Français', @otherPanelType)",
            ("@panelType", panelType), ("@otherPanelType", panelType + 1));
        AdlDatabase.Execute("INSERT INTO CountryTbl (CountryId, LanguageId, Name, PanelTypeCode) VALUES (@germany, 1, 'Germany', @panelType), (@germany, 2, 'Deutschland', @panelType), (@austria, 2, 'Österreich', @panelType)",
            ("@germany", germany), ("@austria", austria), ("@panelType", panelType));
        AdlDatabase.Execute("INSERT INTO TimeZoneTbl (TimeZoneId, OlsonName, CountryId) VALUES (@germany, 'Europe/Berlin', @germany), (@austria, 'Europe/Vienna', @austria), (@france, 'Europe/Paris', @france)",
            ("@germany", germany), ("@austria", austria), ("@france", france));

        Assert.Equal(2, _handler.GetLanguageByCulture("de-DE", panelType).LanguageId);
        // fr-FR exists only for the other panel type, so the lookup returns null.
        Assert.Null(_handler.GetLanguageByCulture("fr-FR", panelType));
        Assert.Equal(new[] { "English", "Deutsch" }, _handler.GetLanguages(panelType).Select(o => o.Name));
        Assert.Equal(new[] { "Deutschland", "Österreich" }, _handler.GetCountries(2, panelType).Select(o => o.Name));
        // With no language given, all three country rows count, Germany being there once per
        // language.
        Assert.Equal(3, _handler.GetCountries(null, panelType).Count);
        // Filtered by language 2 and the Austrian country id, only Vienna remains.
        Assert.Equal(new[] { "Europe/Vienna" }, _handler.GetTimeZones(2, austria, panelType).Select(o => o.OlsonName));
        // Paris is left out: its country id has no row in CountryTbl for this panel type.
        Assert.Equal(new[] { "Europe/Berlin", "Europe/Vienna" }, _handler.GetTimeZones(null, null, panelType).Select(o => o.OlsonName));
    }
}
