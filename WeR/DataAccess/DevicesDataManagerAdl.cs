using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.Device;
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
                       "SELECT AdlDeviceTbl.Id, AdlDeviceTbl.DeviceId, AdlDeviceTbl.ActivityType, AdlDeviceTbl.DeviceFamily, AdlDeviceTbl.DeviceIdentifier, AdlDeviceTbl.BaseDeviceType FROM AdlDeviceTbl INNER JOIN CpTbl ON CpTbl.CpId = AdlDeviceTbl.CpId " +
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
                        DeviceFamily = reader.GetInt32(3),
                        DeviceIdentifier = reader.IsDBNull(4) ? null : reader.GetString(4),
                        BaseDeviceType = reader.IsDBNull(5) ? null : (DEVICE_TYPE)reader.GetInt32(5)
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

        public AdlDevice GetDeviceByPanelDeviceNumberFamily(int panelId, int deviceFamily, int deviceNumber)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT Id, DeviceIdentifier FROM AdlDeviceTbl WHERE CpId = @panelId AND DeviceFamily = @deviceFamily AND DeviceId = @deviceNumber",
                ("@panelId", panelId), ("@deviceFamily", deviceFamily), ("@deviceNumber", deviceNumber)).ExecuteReader();
            try
            {
                return reader.Read()
                    ? new AdlDevice { Id = reader.GetInt32(0), DeviceId = deviceNumber, DeviceFamily = deviceFamily, DeviceIdentifier = reader.IsDBNull(1) ? null : reader.GetString(1) }
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public void SaveDeviceState(IDeviceState deviceState)
        {
            if (deviceState.BatteryStatus.Value != null)
            {
                ExecuteNonQuery("UPDATE AdlDeviceTbl SET BatteryStatus = @batteryStatus, BatteryStatusUpdatedUtc = @updatedUtc WHERE Id = @id",
                    ("@batteryStatus", (int)deviceState.BatteryStatus.Value), ("@updatedUtc", deviceState.UpdatedUtc), ("@id", deviceState.DeviceId));
            }
        }

        public void SaveDeviceAttributeData(int panelId, int deviceFamily, int deviceNumber, PanelInformationRecordAttributeTypeEnum attributeType, string value)
        {
            var key = new (string Name, object Value)[] { ("@panelId", panelId), ("@deviceFamily", deviceFamily), ("@deviceNumber", deviceNumber), ("@attributeType", (int)attributeType), ("@value", value) };
            const string Where = "WHERE CpId = @panelId AND DeviceFamily = @deviceFamily AND DeviceNumber = @deviceNumber AND AttributeType = @attributeType";
            if (ExecuteNonQuery("UPDATE DeviceAttributeTbl SET Value = @value " + Where, key) == 0)
            {
                ExecuteNonQuery("INSERT INTO DeviceAttributeTbl (CpId, DeviceFamily, DeviceNumber, AttributeType, Value) VALUES (@panelId, @deviceFamily, @deviceNumber, @attributeType, @value)", key);
            }
        }

        public void UpdateProductionInformation(string panelAccount, string serialNumber, int pcbRevision, string bomRevision, SupportIndicators supportIndication, int radioFrequency, int productionLine, int productionWeek, int productionYear)
        {
            var values = new (string Name, object Value)[]
            {
                ("@account", panelAccount), ("@serialNumber", serialNumber), ("@pcbRevision", pcbRevision), ("@bomRevision", bomRevision), ("@supportIndication", (int)supportIndication),
                ("@radioFrequency", radioFrequency), ("@productionLine", productionLine), ("@productionWeek", productionWeek), ("@productionYear", productionYear)
            };
            if (ExecuteNonQuery("UPDATE PanelProductionInformationTbl SET SerialNumber = @serialNumber, PcbRevision = @pcbRevision, BomRevision = @bomRevision, SupportIndication = @supportIndication, " +
                    "RadioFrequency = @radioFrequency, ProductionLine = @productionLine, ProductionWeek = @productionWeek, ProductionYear = @productionYear WHERE Account = @account", values) == 0)
            {
                ExecuteNonQuery("INSERT INTO PanelProductionInformationTbl (Account, SerialNumber, PcbRevision, BomRevision, SupportIndication, RadioFrequency, ProductionLine, ProductionWeek, ProductionYear) " +
                    "VALUES (@account, @serialNumber, @pcbRevision, @bomRevision, @supportIndication, @radioFrequency, @productionLine, @productionWeek, @productionYear)", values);
            }
        }
    }
}
