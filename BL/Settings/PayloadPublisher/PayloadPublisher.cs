/*
 * Publishes a command that changes a panel's time zone data through the service broker. It reads
 * the vendor's settings to get the time zone change interval and takes a publisher proxy for the
 * "PanelCommands" channel from the shared broker cache. It then fills a payload built by the
 * injected factory, wraps it in a server message and publishes it. The vendor lookup comes before
 * the proxy is taken, so a failing lookup stops the call before any publishing starts.
 */
namespace BL.Settings.PayloadPublisher
{
    using System;

    using LORRITOR.Core.Contracts.Attributes.Pso.Aop;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.ExecutionTime;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.HandleLogException;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.Parameters;
    using ServiceBroker.Infrastructure.Cache;
    using ServiceBroker.Infrastructure.Interfaces;
    using ServiceBroker.Infrastructure.Interfaces.Payloads;
    using WeR.Infrastructure.Entites;
    using WeR.Infrastructure.Infrastructure.Ioc;
    using WeR.Infrastructure.Interfaces.Vendors;
    using WeR.Infrastructure.PayloadPublisher;

    [Export(typeof(IPayloadPublisher))]
    public class PayloadPublisher : IPayloadPublisher
    {
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
        private readonly IServerMessageBuilder _serverMessageBuilder;
        private readonly IVendorsDal _vendorsDal;

        [InitializeMe(true)]
        public PayloadPublisher(
            IServerMessagePayloadFactory serverMessagePayloadFactory,
            IServerMessageBuilder serverMessageBuilder,
            IVendorsDal vendorsDal
        )
        {
            this._serverMessagePayloadFactory = serverMessagePayloadFactory;
            this._serverMessageBuilder = serverMessageBuilder;
            this._vendorsDal = vendorsDal;
        }

        [LoggingConsiderExecutionTime]
        [LogTaxHandleException]
        [LogTaxParameter]
        public void PublishModifyPanelTimeZoneDataCommandPayload(
            string panelAccount,
            PanelTimeZoneData timeZoneData,
            int panelId,
            int vendorId
        )
        {
            try
            {
                var vendorSettings = this._vendorsDal.GetVendorSettings(vendorId);
                var serverMessagePublisher = ServiceBrokerCache.Instance.GetPublisherProxy(
                    "PanelCommands");

                // The using block disposes the proxy when publishing ends, including when building
                // or publishing throws.
                using (serverMessagePublisher)
                {
                    var payload = this._serverMessagePayloadFactory
                                      .Build<IModifyPanelTimeZoneDataCommandPayload>();
                    payload.PanelAccount = panelAccount;
                    // The change interval comes from the vendor's settings, not from the caller,
                    // so the same panel data can be sent with a different interval for each
                    // vendor.
                    payload.PanelTimeZoneChangeInterval =
                        vendorSettings.PanelTimeZoneChangeInterval;
                    payload.TimeZone = timeZoneData;
                    payload.PanelId = panelId;
                    var serverMessage = this._serverMessageBuilder.Build(payload);
                    var result = serverMessagePublisher.Publish(serverMessage).Result;
                }
            }
            catch (Exception e)
            {
                // Rethrows the original exception unchanged, with its stack trace, so callers see
                // failures from any step.
                throw;
            }
        }
    }
}
