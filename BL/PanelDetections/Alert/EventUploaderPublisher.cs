/*
 * Turns a handled alert into an event-uploader payload and publishes it through the broker proxy
 * named by EventUploaderLogicUnit, waiting for the result before returning. A filtered alert
 * produces no message at all.
 */
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Hands a handled real-time alert to the event uploader, unless the event uploader filter keeps
    /// it back.
    /// </summary>
    public class EventUploaderPublisher
    {
        private const string EventUploaderLogicUnit = "EventUploader";
        private readonly IAlertMsgEventUploaderFilter _alertMsgEventUploaderFilter;
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
        private readonly IServerMessageBuilder _serverMessageBuilder;

        public EventUploaderPublisher(IAlertMsgEventUploaderFilter alertMsgEventUploaderFilter, IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
        {
            _alertMsgEventUploaderFilter = alertMsgEventUploaderFilter;
            _serverMessagePayloadFactory = serverMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;
        }

        public void Publish(IAlertMsg alertMsg)
        {
            if (_alertMsgEventUploaderFilter.IsFiltered(alertMsg))
            {
                return;
            }

            var payload = _serverMessagePayloadFactory.Build<IEupHealthCareServerMessagePayload>();
            payload.PanelId = alertMsg.PanelId;
            // The panel account must be decimal digits within int range; otherwise int.Parse
            // throws and nothing is published.
            payload.AccountId = int.Parse(alertMsg.panelAccount);
            // The code is the enum member's name, such as "MOBILE_BLE_STATUS_RESULT", not its
            // number.
            payload.EventCode = alertMsg.SpecificEvent.ehcpEvent.ToString();
            // Set last, so that the serialized alert carries the panel id read above.
            payload.HealthCareEventsMessage = alertMsg;
            // The proxy is disposed when the method returns, after the publish below has
            // completed.
            using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy(EventUploaderLogicUnit);
            // Reading Result blocks until publishing finishes and rethrows a failure to the
            // caller, wrapped in an AggregateException.
            _ = publisher.Publish(_serverMessageBuilder.Build(payload)).Result;
        }
    }
}
