/*
 * Declares a factory for panel-test client-update payloads: a generic Build for any payload type,
 * plus one method per test result that takes that payload's values.
 */
using WeR.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

public interface IClientUpdatesServerMessagePayloadFactory
{
    /// <summary>
    /// The constraint limits Build to types based on IClientUpdatesPayloadBase, the same base that
    /// the test payloads below extend.
    /// </summary>
    T Build<T>() where T : IClientUpdatesPayloadBase;
    
    IGsmReceptionTestClientUpdatePayload GetGsmReceptionTestPaylod(int panelId, uint testSequenceId, int rssiLevel);

    IDeviceDetectionTestResultClientUpdatePayload GetDeviceDetectionTestResultPayload(int panelId, uint testSequenceId, int deviceId, bool isTampered, BatteryStatus isBatteryLow, int rfLevel, string activityType);
    IPanelTestModeStartStatusClientUpdatePayload GetPanelTestModeStartStatusPayload(int panelId, int startTrigger, int timeLimit);
    IPanelTestModeEndStatusClientUpdatePayload GetPanelTestModeEndStatusPayload(int panelId);
}
