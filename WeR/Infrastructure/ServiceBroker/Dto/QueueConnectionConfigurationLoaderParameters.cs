namespace WeR.Infrastructure.ServiceBroker.Dto
{
    /// <summary>
    /// Selects the broker topology of one service.
    /// </summary>
    public class QueueConnectionConfigurationLoaderParameters
    {
        public string ModuleIdentifier { get; set; }

        public string ServiceIdentifier { get; set; }

        public string ServiceName { get; set; }
    }
}
