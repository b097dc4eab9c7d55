/*
 * Lookups of languages, countries and time zones, each limited to one panel type.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Entites;

namespace WeR.Infrastructure.Interfaces.Settings
{
    public interface ISettingsHandler
    {
        Language GetLanguageByCulture(string cultureName, int panelTypeCode);

        IList<Language> GetLanguages(int panelTypeCode);

        IList<Country> GetCountries(int? languageCode, int panelTypeCode);

        /// <summary>
        /// The language and country are each optional, but the panel type code is always required.
        /// </summary>
        IList<TimeZoneData> GetTimeZones(int? languageCode, int? countryId, int panelTypeCode);
    }
}
