using System.Collections.Generic;
using WeR.Infrastructure.Entites;

namespace WeR.Infrastructure.Settings
{
    /// <summary>
    /// The languages, countries and time zones offered for each panel type. A null language or
    /// country filters nothing.
    /// </summary>
    public interface ISettingsDataManager
    {
        /// <returns>the language, or null</returns>
        Language GetLanguageByCulture(string cultureName, int panelTypeCode);

        IList<Language> GetLanguages(int panelTypeCode);

        IList<Country> GetCountries(int? languageCode, int panelTypeCode);

        IList<TimeZoneData> GetTimeZones(int? languageCode, int? countryId, int panelTypeCode);

        /// <returns>every time zone, once each</returns>
        IList<TimeZoneData> GetTimeZones();
    }
}
