using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class DevicesDataManagerAdl : DataAccessBase, IDevicesDataManagerAdl
    {
        public IEnumerable<AdlDevice> GetDevices(string accountIdentifier, int panelId)
        {
            var devices = new List<AdlDevice>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, "SELECT DeviceId FROM AdlDeviceTbl WHERE CpId = @panelId", ("@panelId", panelId));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                devices.Add(new AdlDevice { DeviceId = reader.GetInt32(0) });
            }

            reader.Close();
            return devices;
        }
    }
}
