using System;
using System.Collections.Generic;
using BL.PanelDetections.ParsingMessageConsumer;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Parses the events whose classes read their own data. An event's three-character code picks
    /// the class; for codes that report both the start and the end of a condition, the flag before
    /// the code picks between them ('A' starts, any other flag ends, as in ParseV1Alerts). Codes
    /// that ParseV1Alerts decodes by hand are not known here, so those messages keep their path.
    /// </summary>
    public class EventMessageParserFactory : IEventMessageParserFactory
    {
        private static readonly Dictionary<string, Func<bool, EHCP_EVENT_MESSAGE>> EventsByCode = new Dictionary<string, Func<bool, EHCP_EVENT_MESSAGE>>
        {
            // Devices status, V3 records: the next of the IT0 to IT2 information reports.
            ["IT3"] = isStart => new EHCP_DEVICES_STATUS_INFO_IT3(),
            // Information, raw data: the steps report of an accelerometer device.
            ["IRD"] = isStart => new EHCP_EVENT_Accelerometer_Activity_Information(),
            // Trouble, channel fault, with its restore.
            ["TCF"] = isStart => isStart ? new EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT() : new EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT_RESTORE(),
            // Alarm, fall detected: the fall that APF reports as possible.
            ["AFD"] = isStart => new EHCP_EVENT_FALL_DETECTED(),
            // Status, lock status.
            ["SLS"] = isStart => new EHCP_CHANGE_LOCK_STATUS_INFORMATION(),
            // Trouble, destination unreachable, with its restore.
            ["TDU"] = isStart => isStart ? new EhcpEventDestinationUnreachableOpen() : new EhcpEventDestinationUnreachableRestore(),
        };

        public IAlertMsg Parse(EventMessageParserInputDto input)
        {
            if (!EventsByCode.TryGetValue(input.EventType, out var createEvent))
            {
                return null;
            }

            var specificEvent = createEvent(input.EventTypeAdditionalData == "A");
            specificEvent.FromMessage(input);

            return new AlertMsg
            {
                SpecificEvent = specificEvent,
                DeviceType = ParseTypes.GetDeviceType(input.DeviceTypeString)
            };
        }
    }
}
