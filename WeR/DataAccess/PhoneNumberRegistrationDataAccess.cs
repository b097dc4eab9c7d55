/*
 * Stores and reads the PIN codes issued to a vendor's phone numbers in PhoneNumberRegistrationTbl,
 * with rows keyed by vendor and by the number in its local format. SavePinCodeToDB writes a new
 * row. GetAllRegistrationsByPhoneNumbersRows returns every row for that vendor and number, newest
 * first. UpdatePinCodeRetryCounter and SetPinCodeIsUsed then change one row, found by the Id that
 * the read returned.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.TempToken;

namespace WeR.DataAccess
{
    /// <summary>
    /// The PIN codes sent to phone numbers (PhoneNumberRegistrationTbl), into the objects the
    /// container gives for them.
    /// </summary>
    public class PhoneNumberRegistrationDataAccess : DataAccessBase, IPhoneNumberRegistrationDataAccess
    {
        /// <summary>
        /// Rows come newest first, and Id DESC settles ties between PINs with the same IssueTime,
        /// so the highest Id leads. A number with no rows gives an empty list.
        /// </summary>
        public List<IPhoneNumberRegistrationAttemptData> GetAllRegistrationsByPhoneNumbersRows(int vendorId, MobilePhoneNumberDto mobilePhone)
        {
            var attempts = new List<IPhoneNumberRegistrationAttemptData>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT Id, PinCode, IssueTime, RetryCount, IsUsed FROM PhoneNumberRegistrationTbl WHERE VendorId = @vendorId AND PhoneNumber = @phoneNumber ORDER BY IssueTime DESC, Id DESC",
                ("@vendorId", vendorId), ("@phoneNumber", mobilePhone.PhoneNumberInLocalFormat));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var attempt = IocManager.Instance.Resolve<IPhoneNumberRegistrationAttemptData>();
                attempt.Id = reader.GetInt32(0);
                attempt.VendorId = vendorId;
                // The phone number is not read back from the row: every attempt shares the
                // caller's MobilePhoneNumberDto instance, so each one has the full number object.
                attempt.MobilePhoneNumber = mobilePhone;
                // A new token object is resolved for each row, so attempts never share a token.
                attempt.TempToken = IocManager.Instance.Resolve<INumericPinCodeTempToken>();
                attempt.TempToken.Token = reader.GetString(1);
                attempt.TempToken.IssueTime = reader.GetDateTime(2);
                attempt.RetryCount = reader.GetInt32(3);
                attempt.IsUsed = reader.GetBoolean(4);
                attempts.Add(attempt);
            }

            reader.Close();
            return attempts;
        }

        /// <summary>
        /// RetryCount always goes up by one. IsUsed becomes 1 only when the flag is true, and
        /// otherwise keeps its value, so a used row never turns unused here. Example: RetryCount 2
        /// with the flag true gives 3 and IsUsed 1.
        /// </summary>
        public void UpdatePinCodeRetryCounter(int id, bool hasReachedMaxRetries)
        {
            ExecuteNonQuery("UPDATE PhoneNumberRegistrationTbl SET RetryCount = RetryCount + 1, IsUsed = CASE WHEN @hasReachedMaxRetries = 1 THEN 1 ELSE IsUsed END WHERE Id = @id",
                ("@hasReachedMaxRetries", hasReachedMaxRetries), ("@id", id));
        }

        public void SetPinCodeIsUsed(int id)
        {
            ExecuteNonQuery("UPDATE PhoneNumberRegistrationTbl SET IsUsed = 1 WHERE Id = @id", ("@id", id));
        }

        /// <summary>
        /// Only four columns are written, so Id, RetryCount and IsUsed take whatever the table
        /// supplies for a new row.
        /// </summary>
        public void SavePinCodeToDB(int vendorId, MobilePhoneNumberDto phoneNumber, INumericPinCodeTempToken token)
        {
            ExecuteNonQuery("INSERT INTO PhoneNumberRegistrationTbl (VendorId, PhoneNumber, PinCode, IssueTime) VALUES (@vendorId, @phoneNumber, @pinCode, @issueTime)",
                ("@vendorId", vendorId), ("@phoneNumber", phoneNumber.PhoneNumberInLocalFormat), ("@pinCode", token.Token), ("@issueTime", token.IssueTime));
        }
    }
}
