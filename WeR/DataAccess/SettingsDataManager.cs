using System.Collections.Generic;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Settings;

namespace WeR.DataAccess
{
    public class SettingsDataManager : DataAccessBase, ISettingsDataManager
    {
        public IList<TimeZoneData> GetTimeZones()
        {
            var timeZones = new List<TimeZoneData>();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT TimeZoneId, OlsonName FROM TimeZoneTbl").ExecuteReader();
            while (reader.Read())
            {
                timeZones.Add(new TimeZoneData { TimeZoneId = reader.GetInt32(0), OlsonName = reader.GetString(1) });
            }

            reader.Close();
            return timeZones;
        }
    }
}
