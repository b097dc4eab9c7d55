/*
 * Lists each payload interface with its message type and concrete class, and from that list builds
 * the one protobuf model ServerMessage writes and reads with. The payload factory finds a row
 * through Get and creates its class; the model places each interface under its parent interface
 * and each class under its interface, so a received payload comes back as its own class. A new
 * payload type needs a row here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf.Meta;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using ServiceBroker.Infrastructure.Messages.Payloads;

namespace ServiceBroker.Infrastructure.Messages
{
    /// <summary>
    /// The payload interfaces that travel, each with its message type and the class that carries it,
    /// and the protobuf model built from them.
    /// </summary>
    public static class ServerMessagePayloadTypes
    {
        /// <summary>
        /// Each class sits under its own interface with this tag; in protobuf-net it must differ
        /// from the field numbers declared on that interface.
        /// </summary>
        private const int PayloadClassTag = 1000;
        /// <summary>
        /// Base interfaces take 300, 301 and on, in the order the loop first reaches them, so a row
        /// inserted earlier can shift them. Row tags are 100 plus the message type.
        /// </summary>
        private const int FirstBaseInterfaceTag = 300;

        /// <summary>
        /// Get uses Single, so each interface may appear in one row only.
        /// </summary>
        private static readonly ServerMessagePayloadType[] PayloadTypes =
        {
            new(ServerMessageTypes.AdlAlertByte, typeof(IAlertByteServerMessagePayload), typeof(AlertByteServerMessagePayload)),
            new(ServerMessageTypes.Usm, typeof(IUsmProtocolByteServerMessagePayload), typeof(UsmProtocolByteServerMessagePayload)),
            new(ServerMessageTypes.AdlActivities, typeof(IActivitiesServerMessagePayload), typeof(ActivitiesServerMessagePayload)),
            new(ServerMessageTypes.AdlActivitiesByte, typeof(IActivitiesByteServerMessagePayload), typeof(ActivitiesByteServerMessagePayload)),
            new(ServerMessageTypes.PushConfigPanelState, typeof(IPushConfigPanelStateServerMessagePayload), typeof(PushConfigPanelStateServerMessagePayload)),
            new(ServerMessageTypes.AdlAlertRtProc, typeof(IAlertRtProcServerMessagePayload), typeof(AlertRtProcServerMessagePayload)),
            new(ServerMessageTypes.EupHealthCare, typeof(IEupHealthCareServerMessagePayload), typeof(EupHealthCareServerMessagePayload)),
            new(ServerMessageTypes.GsmReception, typeof(IGsmReceptionTestClientUpdatePayload), typeof(GsmReceptionTestClientUpdatePayload)),
            new(ServerMessageTypes.DeviceDetectionTestResultClientUpdate, typeof(IDeviceDetectionTestResultClientUpdatePayload), typeof(DeviceDetectionTestResultClientUpdatePayload)),
            new(ServerMessageTypes.PanelTestModeStartStatus, typeof(IPanelTestModeStartStatusClientUpdatePayload), typeof(PanelTestModeStartStatusClientUpdatePayload)),
            new(ServerMessageTypes.PanelTestModeEndStatus, typeof(IPanelTestModeEndStatusClientUpdatePayload), typeof(PanelTestModeEndStatusClientUpdatePayload)),
            new(ServerMessageTypes.PushConfigPanelFileGeneration, typeof(IPushConfigFileGenerationServerMessagePayload), typeof(PushConfigFileGenerationServerMessagePayload)),
            new(ServerMessageTypes.PanelCommands, typeof(IModifyPanelTimeZoneDataCommandPayload), typeof(ModifyPanelTimeZoneDataCommandPayload)),
            new(ServerMessageTypes.ServerEvent, typeof(IServerEventServerMessagePayload), typeof(ServerEventServerMessagePayload)),
            new(ServerMessageTypes.PanelInformationRecords, typeof(IPanelInformationRecordsByteServerMessagePayload), typeof(PanelInformationRecordsByteServerMessagePayload)),
            new(ServerMessageTypes.KafkaMessage, typeof(IKafkaMessageServerMessagePayload), typeof(KafkaMessageServerMessagePayload)),
            new(ServerMessageTypes.PersMessage, typeof(IPersMessageServerMessagePayload), typeof(PersMessageServerMessagePayload)),
            new(ServerMessageTypes.NotificationMessage, typeof(INotificationMessagePayload), typeof(NotificationMessagePayload)),
            new(ServerMessageTypes.FtpManagerJob, typeof(IFtpManagerJobServerMessagePayload), typeof(FtpManagerJobServerMessagePayload)),
            new(ServerMessageTypes.PanelCommandManager, typeof(IPanelCommandManagerServerMessagePayload), typeof(PanelCommandManagerServerMessagePayload)),
            new(ServerMessageTypes.PostponedEvent, typeof(IPostponedServerMessagePayload), typeof(PostponedServerMessagePayload)),
            new(ServerMessageTypes.EupInternalSubscriberManager, typeof(IEupSubscriberManagerInternalServerMessagePayload), typeof(EupSubscriberManagerInternalServerMessagePayload)),
        };

        /// <summary>
        /// Static initializers run in textual order, so PayloadTypes must stay declared above this
        /// property or BuildModel reads null.
        /// </summary>
        public static RuntimeTypeModel Model { get; } = BuildModel();

        public static ServerMessagePayloadType Get(Type payloadInterface)
        {
            // Throws InvalidOperationException when the interface has no row or several.
            return PayloadTypes.Single(o => o.PayloadInterface == payloadInterface);
        }

        /// <summary>
        /// Each payload interface is a protobuf layer of its own under the interface it extends, and
        /// its class is the last layer, so the field numbers declared on the interfaces are the wire.
        /// Tags follow from this table's order and the message types, so both ends build the same model.
        /// </summary>
        private static RuntimeTypeModel BuildModel()
        {
            var model = RuntimeTypeModel.Create();
            // System.Version (the header's) travels as its text.
            model.AllowParseableTypes = true;
            // These are interfaces on the wire; ConstructType names the class created when reading
            // them.
            model[typeof(IServerMessgeHeader)].ConstructType = typeof(ServerMessageHeader);
            model[typeof(IServerMessagePayloadHeader)].ConstructType = typeof(ServerMessagePayloadHeader);
            model[typeof(IActivitiesServerMessagePayloadSingleActivity)].ConstructType = typeof(ActivitiesServerMessagePayloadSingleActivity);

            // When rows share a base interface, the later walk stops at it instead of adding it
            // again under a new tag.
            var linked = new HashSet<Type>();
            var baseInterfaceTag = FirstBaseInterfaceTag;
            foreach (var payloadType in PayloadTypes)
            {
                model[payloadType.PayloadInterface].AddSubType(PayloadClassTag, payloadType.PayloadClass);
                var child = payloadType.PayloadInterface;
                // Say rows IA and IB, message types 3 and 4, both extend IC, which extends
                // IServerMessagePayload: IA goes under IC with 103 and IC under the root with 300;
                // then IB goes under IC with 104 and the walk stops, IC being already linked.
                while (child != typeof(IServerMessagePayload) && linked.Add(child))
                {
                    // GetInterfaces lists every inherited interface, root included; the nearest
                    // ancestor on a chain inherits the most, so for IA, IC (one) beats
                    // IServerMessagePayload (none).
                    var parent = child.GetInterfaces().Where(typeof(IServerMessagePayload).IsAssignableFrom)
                                      .OrderByDescending(o => o.GetInterfaces().Length).First();
                    // A row's own tag depends only on its message type, e.g. type 7 gives 107.
                    var tag = child == payloadType.PayloadInterface ? 100 + (int)payloadType.MessageType : baseInterfaceTag++;
                    model[parent].AddSubType(tag, child);
                    child = parent;
                }
            }

            return model;
        }
    }

    public record ServerMessagePayloadType(ServerMessageTypes MessageType, Type PayloadInterface, Type PayloadClass);
}
