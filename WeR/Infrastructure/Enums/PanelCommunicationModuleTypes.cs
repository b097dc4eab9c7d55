namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The channel a panel talks over.
    /// </summary>
    public enum PanelCommunicationModuleTypes
    {
        MODEM,
        GSM,
        WIFI,
        PSTN,
        GSM_GPRS,
        TCPIP,
        CellularOnModule,
        EthernetOnBoard,
        EthernetOnModule,
        IP200ESeriesModulePstn
    }
}
