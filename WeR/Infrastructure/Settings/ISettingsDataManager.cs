using System.Collections.Generic;
using WeR.Infrastructure.Entites;

namespace WeR.Infrastructure.Settings
{
    /// <summary>
    /// Data access for the system's settings lists.
    /// </summary>
    public interface ISettingsDataManager
    {
        /// <returns>every time zone, by id, with its Olson (IANA) name</returns>
        IList<TimeZoneData> GetTimeZones();
    }
}
