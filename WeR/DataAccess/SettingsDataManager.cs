/*
 * Reads the languages and countries available for a panel type, and the time zones of those
 * countries. Each public method builds its SQL and hands it to one of two private readers. Each
 * reader opens its own connection and maps the rows by column position. Optional filters are
 * passed as nullable parameters and checked with "@x IS NULL OR" in SQL, so a null argument drops
 * that filter.
 */
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Settings;

namespace WeR.DataAccess
{
    /// <summary>
    /// The languages and countries of each panel type (LanguageTbl, CountryTbl) and the countries'
    /// time zones (TimeZoneTbl).
    /// </summary>
    public class SettingsDataManager : DataAccessBase, ISettingsDataManager
    {
        /// <summary>
        /// The base query stops inside its WHERE clause. Callers append further AND conditions or
        /// an ORDER BY, and never put anything between.
        /// </summary>
        private const string LanguagesSelect = "SELECT LanguageId, CultureName, Name FROM LanguageTbl WHERE PanelTypeCode = @panelTypeCode";

        public Language GetLanguageByCulture(string cultureName, int panelTypeCode)
        {
            // Returns the first language with that culture for the panel type, or default when
            // there is none.
            return ReadLanguages(LanguagesSelect + " AND CultureName = @cultureName", ("@panelTypeCode", panelTypeCode), ("@cultureName", cultureName)).FirstOrDefault();
        }

        public IList<Language> GetLanguages(int panelTypeCode)
        {
            return ReadLanguages(LanguagesSelect + " ORDER BY LanguageId", ("@panelTypeCode", panelTypeCode));
        }

        /// <summary>
        /// A null languageCode returns the countries of every language for the panel type, ordered
        /// by CountryId.
        /// </summary>
        public IList<Country> GetCountries(int? languageCode, int panelTypeCode)
        {
            var countries = new List<Country>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT CountryId, Name FROM CountryTbl WHERE PanelTypeCode = @panelTypeCode AND (@languageCode IS NULL OR LanguageId = @languageCode) ORDER BY CountryId",
                ("@panelTypeCode", panelTypeCode), ("@languageCode", languageCode));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                countries.Add(new Country { CountryId = reader.GetInt32(0), Name = reader.GetString(1) });
            }

            reader.Close();
            return countries;
        }

        /// <summary>
        /// The time zones of the countries offered for the panel type (named in the language).
        /// </summary>
        public IList<TimeZoneData> GetTimeZones(int? languageCode, int? countryId, int panelTypeCode)
        {
            // Each filter is optional. A null countryId keeps all countries, and a null
            // languageCode keeps all languages. The subquery still limits the result to countries
            // of the panel type.
            return ReadTimeZones("SELECT TimeZoneId, OlsonName FROM TimeZoneTbl WHERE (@countryId IS NULL OR CountryId = @countryId) " +
                "AND CountryId IN (SELECT CountryId FROM CountryTbl WHERE PanelTypeCode = @panelTypeCode AND (@languageCode IS NULL OR LanguageId = @languageCode)) ORDER BY TimeZoneId",
                ("@countryId", countryId), ("@panelTypeCode", panelTypeCode), ("@languageCode", languageCode));
        }

        public IList<TimeZoneData> GetTimeZones()
        {
            // This overload has no filter and no ORDER BY, so it returns every time zone in
            // whatever order the database gives.
            return ReadTimeZones("SELECT TimeZoneId, OlsonName FROM TimeZoneTbl");
        }

        /// <summary>
        /// The query must select LanguageId, CultureName and Name in that order, because they are
        /// read by position.
        /// </summary>
        private static List<Language> ReadLanguages(string commandText, params (string Name, object Value)[] parameters)
        {
            var languages = new List<Language>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, commandText, parameters);
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                languages.Add(new Language { LanguageId = reader.GetInt32(0), CultureName = reader.GetString(1), Name = reader.GetString(2) });
            }

            reader.Close();
            return languages;
        }

        /// <summary>
        /// The query must select TimeZoneId and then OlsonName, in that order.
        /// </summary>
        private static List<TimeZoneData> ReadTimeZones(string commandText, params (string Name, object Value)[] parameters)
        {
            var timeZones = new List<TimeZoneData>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, commandText, parameters);
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                timeZones.Add(new TimeZoneData { TimeZoneId = reader.GetInt32(0), OlsonName = reader.GetString(1) });
            }

            reader.Close();
            return timeZones;
        }
    }
}
