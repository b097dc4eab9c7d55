/*
 * Builds an alert server message from a panel id, an alert group type, an alert sub type and a
 * device label.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads;

public interface IServerMessageFactory
{
    IServerMessage BuildAlertServerMessage(int panelId, eAlertGroupType alertGroupType, E_AlertType alertType, string deviceLabel);
}
