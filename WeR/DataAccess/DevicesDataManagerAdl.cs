using System;
using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL;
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
