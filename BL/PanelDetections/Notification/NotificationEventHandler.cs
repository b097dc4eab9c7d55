using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Notification
{
    /// <summary>
    /// The rules of a device's tamper notifications, kept in the device's notified state. A tamper is
    /// held back and checked when the interval is over; it is sent if the device is still tampered
    /// then, so a tamper that ends within the interval is never sent, nor is its end. The end of a
    /// sent tamper is sent at once. Events older (by sequence) than the device's last notified one
    /// are suppressed.
    /// </summary>
    public class NotificationEventHandler : INotificationEventHandler
    {
        private readonly IDevicesDataManagerAdl _devicesDataManagerAdl;
        private readonly INotificationEventSendValidator _notificationEventSendValidator;
        private readonly INotificationEventParameters _notificationEventParameters;

        public NotificationEventHandler(IDevicesDataManagerAdl devicesDataManagerAdl, INotificationEventSendValidator notificationEventSendValidator,
            INotificationEventParameters notificationEventParameters)
        {
            _devicesDataManagerAdl = devicesDataManagerAdl;
            _notificationEventSendValidator = notificationEventSendValidator;
            _notificationEventParameters = notificationEventParameters;
        }

        /// <summary>
        /// A tamper is postponed (SuppressedAndShouldSupressAlert) unless the device's tamper was
        /// sent already or is waiting for its check (ShouldSupressAlert); an end of tamper is sent
        /// (ShouldSendNotification) only when its tamper was.
        /// </summary>
        public AdlNotificationEventCheckResult IsNeedToSendNotificationFor(string panelAccount, int deviceNumber, EHCP_EVENT eventCode, long sequence)
        {
            var deviceNotifiedState = _devicesDataManagerAdl.GetDeviceNotifiedState(_devicesDataManagerAdl.GetPanelId(panelAccount), deviceNumber);
            var isTamperSent = deviceNotifiedState?.AlertEventType == EHCP_EVENT.EHCP_EVENT_DEVICE_TAMPERED;
            AdlNotificationEventStatesEnum resultStatus;
            if (deviceNotifiedState != null && sequence < deviceNotifiedState.Sequence)
            {
                resultStatus = AdlNotificationEventStatesEnum.ShouldSupressAlert;
            }
            else if (eventCode == EHCP_EVENT.EHCP_EVENT_DEVICE_TAMPERED)
            {
                resultStatus = isTamperSent || deviceNotifiedState?.EventType == EHCP_EVENT.EHCP_EVENT_DEVICE_TAMPERED
                    ? AdlNotificationEventStatesEnum.ShouldSupressAlert
                    : AdlNotificationEventStatesEnum.SuppressedAndShouldSupressAlert;
            }
            else
            {
                resultStatus = isTamperSent ? AdlNotificationEventStatesEnum.ShouldSendNotification : AdlNotificationEventStatesEnum.ShouldSupressAlert;
            }

            return new AdlNotificationEventCheckResult { ResultStatus = resultStatus };
        }

        /// <summary>
        /// A due tamper: while the device is still tampered and that is not sent, its last notified
        /// tamper is sent (NotSevereEvent), or checked again (NotValidEvent) when it is a newer one
        /// that has not lasted the interval yet, or when the state does not hold this one yet. An
        /// ended or sent tamper is dropped (ShouldSupressAlert).
        /// </summary>
        public AdlNotificationEventCheckResult IsNeedToSendLastNotification(DeviceNotifiedState deviceNotifiedState, EHCP_EVENT eventCode, long sequence)
        {
            AdlNotificationEventStatesEnum resultStatus;
            if (deviceNotifiedState == null)
            {
                resultStatus = AdlNotificationEventStatesEnum.ShouldSupressAlert;
            }
            else if (deviceNotifiedState.Sequence < sequence)
            {
                resultStatus = AdlNotificationEventStatesEnum.NotValidEvent;
            }
            else if (deviceNotifiedState.EventType != eventCode || deviceNotifiedState.IsAlertSent)
            {
                resultStatus = AdlNotificationEventStatesEnum.ShouldSupressAlert;
            }
            else if (deviceNotifiedState.Sequence != sequence && deviceNotifiedState.NotifiedUtc > DateTime.UtcNow.AddSeconds(-_notificationEventParameters.DefaultInterval))
            {
                resultStatus = AdlNotificationEventStatesEnum.NotValidEvent;
            }
            else
            {
                resultStatus = AdlNotificationEventStatesEnum.NotSevereEvent;
            }

            return new AdlNotificationEventCheckResult { ResultStatus = resultStatus };
        }

        /// <summary> The event becomes the device's last notified one, unless a newer one is. </summary>
        public void SetNotificationSent(IAlertMsg alertMsg, EHCP_EVENT eventCode)
        {
            var sequence = _notificationEventSendValidator.GetSequence(alertMsg.SpecificEvent, eventCode);
            var deviceNotifiedState = _devicesDataManagerAdl.GetDeviceNotifiedState(alertMsg.PanelId, alertMsg.SpecificEvent.deviceNumber);
            if (deviceNotifiedState != null && sequence < deviceNotifiedState.Sequence)
            {
                return;
            }

            deviceNotifiedState ??= new DeviceNotifiedState { PanelId = alertMsg.PanelId, DeviceId = alertMsg.SpecificEvent.deviceNumber };
            deviceNotifiedState.EventType = eventCode;
            deviceNotifiedState.Sequence = sequence;
            deviceNotifiedState.OriginalMessage = alertMsg.OriginalMessage;
            deviceNotifiedState.NotifiedUtc = DateTime.UtcNow;
            _devicesDataManagerAdl.SaveDeviceNotifiedState(deviceNotifiedState);
        }

        public void SetAlertSent(IAlertMsg alertMsg, EHCP_EVENT eventCode)
        {
            var deviceNotifiedState = _devicesDataManagerAdl.GetDeviceNotifiedState(alertMsg.PanelId, alertMsg.SpecificEvent.deviceNumber);
            deviceNotifiedState.AlertEventType = eventCode;
            deviceNotifiedState.AlertSequence = _notificationEventSendValidator.GetSequence(alertMsg.SpecificEvent, eventCode);
            _devicesDataManagerAdl.SaveDeviceNotifiedState(deviceNotifiedState);
        }
    }
}
