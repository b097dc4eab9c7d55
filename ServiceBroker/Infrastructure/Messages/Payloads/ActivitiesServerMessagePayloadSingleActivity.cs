/*
 * One entry in an activities payload; the protobuf model builds received entries as this class,
 * since the list's element type is only the interface. ActivityDate may be null.
 */
using System;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class ActivitiesServerMessagePayloadSingleActivity : IActivitiesServerMessagePayloadSingleActivity
    {
        public int Order { get; set; }

        public DateTime? ActivityDate { get; set; }

        public int DeviceTypeId { get; set; }

        public int SigId { get; set; }

        public int Temperature { get; set; }

        public int PanelDeviceId { get; set; }
    }
}
