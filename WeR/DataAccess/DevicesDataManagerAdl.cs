using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class DevicesDataManagerAdl : DataAccessBase, IDevicesDataManagerAdl
    {
        public int GetPanelId(string panelAccount)
        {
            var value = ExecuteScalar("SELECT CpId FROM CpTbl WHERE Account = @account", ("@account", panelAccount));
            return value == null ? 0 : Convert.ToInt32(value);
        }

        public List<string> GetMobilePhoneNumbersInLocalFormat(string panelAccount)
        {
            var phoneNumbers = new List<string>();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT PhoneNumberInLocalFormat FROM MobilePhoneTbl INNER JOIN CpTbl ON CpTbl.CpId = MobilePhoneTbl.CpId WHERE CpTbl.Account = @account",
                ("@account", panelAccount)).ExecuteReader();
            while (reader.Read())
            {
                phoneNumbers.Add(reader.GetString(0));
            }

            reader.Close();
            return phoneNumbers;
        }

        public IEnumerable<AdlDevice> GetDevices(string accountIdentifier, int panelId, AdlDevicesFilter filter)
        {
            var families = filter.DeviceFamilyTypes.Select((family, index) => ("@family" + index, (object)family)).ToArray();
            var devices = new List<AdlDevice>();
            using var connection = OpenConnection();
            using (var command = CreateCommand(connection,
                       "SELECT AdlDeviceTbl.Id, AdlDeviceTbl.DeviceId, AdlDeviceTbl.ActivityType, AdlDeviceTbl.DeviceFamily FROM AdlDeviceTbl INNER JOIN CpTbl ON CpTbl.CpId = AdlDeviceTbl.CpId " +
                       "WHERE CpTbl.Account = @account AND AdlDeviceTbl.DeviceFamily IN (" + string.Join(", ", families.Select(family => family.Item1)) + ")",
                       families.Append(("@account", (object)accountIdentifier)).ToArray()))
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    devices.Add(new AdlDevice
                    {
                        Id = reader.GetInt32(0),
                        DeviceId = reader.GetInt32(1),
                        ActivityType = reader.IsDBNull(2) ? ActvtTypes.Unknown : (ActvtTypes)reader.GetInt32(2),
                        DeviceFamily = reader.GetInt32(3)
                    });
                }

                reader.Close();
            }

            using (var command = CreateCommand(connection,
                       "SELECT AdlDeviceAssociationTbl.DeviceId, AssociationType, RelatedDeviceId FROM AdlDeviceAssociationTbl INNER JOIN CpTbl ON CpTbl.CpId = AdlDeviceAssociationTbl.CpId WHERE CpTbl.Account = @account",
                       ("@account", accountIdentifier)))
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var deviceId = reader.GetInt32(0);
                    foreach (var device in devices.Where(o => o.DeviceId == deviceId))
                    {
                        device.DeviceAssociations.Add(new AdlDeviceAssociation
                        {
                            AssociationType = (DeviceAssociationTypes)reader.GetInt32(1),
                            RelatedDevice = new AdlDevice { DeviceId = reader.GetInt32(2) }
                        });
                    }
                }

                reader.Close();
            }

            return devices;
        }

        public string GetAccountNumberByMobilePhone(MobilePhoneNumberDto mobilePhone)
        {
            return (string)ExecuteScalar("SELECT CpTbl.Account FROM MobilePhoneTbl INNER JOIN CpTbl ON CpTbl.CpId = MobilePhoneTbl.CpId WHERE MobilePhoneTbl.PhoneNumberInLocalFormat = @phoneNumber",
                ("@phoneNumber", mobilePhone.PhoneNumberInLocalFormat));
        }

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
