/*
 * Holds one user notification as a plain record behind IUserNotification. Each property reads and
 * writes its own private field with no checks or side effects.
 */
using System;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using Newtonsoft.Json;

namespace BL.Settings.Adl.Alerts
{
    /// <summary>
    /// Nothing is validated, so null strings and null interface members are kept as given, and
    /// callers must check them before use.
    /// </summary>
    public class UserNotification : IUserNotification
    {
        private int mNotificationId;
        private int mUserId;
        private string mStatus;
        private string mAccount;
        private string mUserAccountName;
        private string mUserAccountEmailAddress;
        private string mNotificationGroup;
        private string mNotificationType;
        private IAlertAttributeCollection mParameters;
        /// <summary>
        /// Created and Updated stay at DateTime.MinValue until set, because no constructor assigns
        /// them.
        /// </summary>
        private DateTime mCreated;
        private DateTime mUpdated;
        private INotificationLocation mLocation;
        private INotificationSenderInformation mSenderInformation;

        public int NotificationId { get => mNotificationId; set => mNotificationId = value; }
        public int UserId { get => mUserId; set => mUserId = value; }
        public string Status { get => mStatus; set => mStatus = value; }
        public string Account { get => mAccount; set => mAccount = value; }
        /// <summary>
        /// UserName and Email are backed by mUserAccountName and mUserAccountEmailAddress, whose
        /// names differ from the properties.
        /// </summary>
        public string UserName { get => mUserAccountName; set => mUserAccountName = value; }
        public string Email { get => mUserAccountEmailAddress; set => mUserAccountEmailAddress = value; }
        public string NotificationGroup { get => mNotificationGroup; set => mNotificationGroup = value; }
        public string NotificationType { get => mNotificationType; set => mNotificationType = value; }
        /// <summary>
        /// The setter keeps the reference it receives, so later changes to that collection show
        /// through this property.
        /// </summary>
        public IAlertAttributeCollection Parameters { get => mParameters; set => mParameters = value; }
        public DateTime Created { get => mCreated; set => mCreated = value; }
        public DateTime Updated { get => mUpdated; set => mUpdated = value; }
        public INotificationLocation Location { get => mLocation; set => mLocation = value; }
        public INotificationSenderInformation SenderInformation { get => mSenderInformation; set => mSenderInformation = value; }
    }
}
