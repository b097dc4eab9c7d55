using Newtonsoft.Json;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Interfaces.ServerEvent;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class ServerEventServerMessagePayload : ServerMessagePayloadBase, IServerEventServerMessagePayload
    {
        private IServerEvent _serverEvent;

        public string SerialzedServerEvent { get; set; }

        /// <summary>
        /// Setting the event also sets its JSON, which is what travels; a received payload rebuilds
        /// the event from that JSON.
        /// </summary>
        public IServerEvent ServerEvent
        {
            get => _serverEvent ??= SerialzedServerEvent == null ? null : JsonConvert.DeserializeObject<PanelServerEvent>(SerialzedServerEvent);
            set
            {
                _serverEvent = value;
                SerialzedServerEvent = value == null ? null : JsonConvert.SerializeObject(value);
            }
        }
    }
}
