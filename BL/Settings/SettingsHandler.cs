/*
 * Serves settings lookups for languages, countries and time zones by passing each call unchanged
 * to an injected data manager. Every public method follows one pattern: log entry at debug level,
 * return the data manager's result, log and rethrow any exception, and log exit. The only state is
 * the logger and the data manager reference set in the constructor. No filtering or caching
 * happens here.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Settings;

namespace BL.Settings
{
    public class SettingsHandler : WeR.Infrastructure.Interfaces.Settings.ISettingsHandler
    {
        /// <summary>
        /// Each instance gets its own logger, tagged with this type and the Settings logical unit.
        /// </summary>
        private readonly WeR.Infrastructure.Logging.Logger _logger = new WeR.Infrastructure.Logging.Logger(typeof(SettingsHandler), WeR.Infrastructure.Logging.Entites.WeRLogicalUnit.Settings);
        private readonly ISettingsDataManager _settingsDataManager;

        /// <summary>
        /// There is no null check, so a null data manager only shows up inside the first call,
        /// where it is logged and rethrown.
        /// </summary>
        public SettingsHandler(ISettingsDataManager settingsDataManager)
        {
            _settingsDataManager = settingsDataManager;
        }
        
        public WeR.Infrastructure.Entites.Language GetLanguageByCulture(string cultureName, int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(GetLanguageByCulture), cultureName, panelTypeCode);                
                return _settingsDataManager.GetLanguageByCulture(cultureName, panelTypeCode);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, nameof(GetLanguageByCulture), cultureName, panelTypeCode);
                // A bare throw keeps the original stack trace, so callers get the data manager's
                // own exception rather than a wrapped one.
                throw;
            }
            finally
            {
                // The finally block runs after both a return and a rethrow, so every entry log has
                // a matching exit log, even on failure.
                _logger.DebugMethodExit(nameof(GetLanguageByCulture), cultureName, panelTypeCode);
            }
        }
        
        public IList<WeR.Infrastructure.Entites.Language> GetLanguages(int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(GetLanguages), panelTypeCode);                
                return _settingsDataManager.GetLanguages(panelTypeCode);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, nameof(GetLanguages), panelTypeCode);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetLanguages), panelTypeCode);
            }
        }
        
        /// <summary>
        /// A null languageCode is passed on as null, and the data manager decides what it means.
        /// </summary>
        public IList<WeR.Infrastructure.Entites.Country> GetCountries(int? languageCode, int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(GetCountries), languageCode, panelTypeCode);                
                return _settingsDataManager.GetCountries(languageCode, panelTypeCode);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, nameof(GetCountries), languageCode, panelTypeCode);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetCountries), languageCode, panelTypeCode);
            }
        }
        
        /// <summary>
        /// A null languageCode or countryId is forwarded as is, just like in GetCountries.
        /// </summary>
        public IList<WeR.Infrastructure.Entites.TimeZoneData> GetTimeZones(int? languageCode, int? countryId, int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(GetTimeZones), languageCode, countryId, panelTypeCode);                
                return _settingsDataManager.GetTimeZones(languageCode, countryId, panelTypeCode);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, nameof(GetTimeZones), languageCode, countryId, panelTypeCode);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetTimeZones), languageCode, countryId, panelTypeCode);
            }
        }        
    }   
}
