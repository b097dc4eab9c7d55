/*
 * Declares one publish call that carries a panel's account, panel id and vendor id together with
 * the time zone data it gets.
 */
using WeR.Infrastructure.Entites;

namespace WeR.Infrastructure.PayloadPublisher
{
    /// <summary>
    /// Publishes commands to panels.
    /// </summary>
    public interface IPayloadPublisher
    {
        void PublishModifyPanelTimeZoneDataCommandPayload(string panelAccount, PanelTimeZoneData timeZoneData, int panelId, int vendorId);
    }
}
