using Newtonsoft.Json;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Interfaces.ServerEvent;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class ServerEventServerMessagePayload : ServerMessagePayloadBase, IServerEventServerMessagePayload
    {
        private IServerEvent _serverEvent;

        public string SerialzedServerEvent { get; set; }

        /// <summary> Setting the event also sets its JSON, which is what travels. </summary>
        public IServerEvent ServerEvent
        {
            get => _serverEvent;
            set
            {
                _serverEvent = value;
                SerialzedServerEvent = value == null ? null : JsonConvert.SerializeObject(value);
            }
        }
    }
}
